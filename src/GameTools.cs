/*
 * Static helpers for scene switching, NGUI button setup and font loading. LoadLevel sends every
 * scene change through the loading scene, handing over the target name in LoadingScene.curScene.
 * Before that it sets the main UI flag, the banner ad, the time scale and the music. Fonts load
 * from Resources on first request and are cached per language.
 */
using System;
using System.Linq;
using UnityEngine;

public class GameTools
{
    private static UIFont uiFont_CN = null;
    private static UIFont uiFont_ENG;

    public static void LoadGameLevel()
    {
        int a = GameConfig.nSpace * GameConfig.nLevelMax + GameConfig.nLevel;
        string levelScene = SceneName.nLevels + (a / 10) + (a % 10);
    }

    /// <summary>
    /// 加载场景
    /// </summary>
    /// <param name="name"></param>
    public static void LoadLevel(string name)
    {
        bool isGameRunning = false;
        // In Story mode, leaving a scene whose name contains the game prefix counts as the game
        // running, which sets MainUIManager._MainUI to false.
        if (GameConfig.nGameMode == GameMode.Story)
        {
            if (Application.loadedLevelName.Contains(SceneName.nGame))
            {
                isGameRunning = true;
            }
        }
        MainUIManager._MainUI = !isGameRunning;

        // Target names containing "level" hide the banner, and all other names show it.
        if (name.Contains("level"))
        {
            AdsMogoBanner.instance.hideBanner();
        }
        else
        {
            AdsMogoBanner.instance.showBanner();
        }

        // Time.timeScale persists across scene loads, so it is restored here so that a paused
        // scene does not carry a zero time scale into the next one.
        Time.timeScale = 1f;
        MusicControl.instance.StopMusic();
        LoadingScene.curScene = name;
        // Always loads the loading scene; the requested name is passed on only through
        // LoadingScene.curScene.
        Application.LoadLevel(SceneName.nLoading);
    }


    /// <summary>
    /// Turns on or off the colliders of every UIImageButton under parentObj, which decides whether
    /// they get input. With update set, it resets each button's sprite from that button's own
    /// isEnabled flag.
    /// </summary>
    public static void setButtonsEnable(GameObject parentObj, bool enable, bool update = false)
    {
        UIImageButton[] uibtns = parentObj.GetComponentsInChildren<UIImageButton>();

        for (int i = 0; i < uibtns.Length; ++i)
        {
            Collider tCollider = uibtns[i].GetComponent<Collider>();
            if (tCollider != null)
            {
                tCollider.enabled = enable;
            }

            uibtns[i].isEnabled = uibtns[i].isEnabled;
            if (update)
            {
                if (uibtns[i].isEnabled)
                {
                    uibtns[i].target.spriteName = uibtns[i].normalSprite;
                }
                else
                {
                    uibtns[i].target.spriteName = uibtns[i].disabledSprite;
                }
            }
        }
    }


    public static void setButtonImages(UIImageButton imagebutton, string normal)
    {
        setButtonImages(imagebutton, normal, normal, normal);
    }

    /// <summary>
    /// The overloads fill in missing sprites: one name serves every state, and with two names the
    /// pressed sprite also serves as disabled.
    /// </summary>
    public static void setButtonImages(UIImageButton imagebutton, string normal, string pressed)
    {
        setButtonImages(imagebutton, normal, pressed, pressed);
    }

    public static void setButtonImages(UIImageButton imagebutton, string normal, string pressed, string disabled)
    {
        // A null button is ignored.
        if (imagebutton == null)
        {
            return;
        }

        imagebutton.normalSprite = normal;
        // Hover shares the normal sprite.
        imagebutton.hoverSprite = normal;
        imagebutton.pressedSprite = pressed;
        imagebutton.disabledSprite = disabled;

        imagebutton.target.spriteName = normal;
    }

    /// <summary>
    /// Each language's font is loaded once and reused; a failed load leaves the cache null, so it
    /// is tried again on the next call.
    /// </summary>
    public static UIFont updateFont()
    {
        if (GameConfig.nLanguage == Language.Chinese)
        {
            if (uiFont_CN == null)
            {
                uiFont_CN = getFont("Fonts/Chinese_Font");
            }

            return uiFont_CN;
        }
        else
        {
            if (uiFont_ENG == null)
            {
                uiFont_ENG = getFont("Fonts/English_Font");
            }

            return uiFont_ENG;
        }
    }

    /// <summary>
    /// Returns null and logs the path when the Resources asset is missing or is not a GameObject.
    /// </summary>
    private static UIFont getFont(string path)
    {
        UIFont font = null;
        GameObject fontAlbum = null;
        fontAlbum = Resources.Load(path) as GameObject;

        if (fontAlbum)
        {
            font = fontAlbum.GetComponent<UIFont>();
        }
        else
        {
            Debug.Log("******************************** no fond :" + path);
        }

        return font;
    }
}
