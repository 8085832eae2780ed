/// <summary>
/// Holds global constants and mutable static settings: a grid of 3 spaces by 8 levels, loading and
/// debug flags, a language picked from the system language, and the currently selected space, level
/// and game mode that scene-loading code reads.
/// </summary>
public class GameConfig
{
    //关卡数 / Levels number
    public const int nLevelMax = 8;
    //      最多space          每个space多少关                                       
    public const int nSpaceMax = 3;
    //显示debug
    public const bool    nUI_Debug          = false;

    public const bool nUI_Alone  = false;

    public const bool    nLoadBytes         = true;
    public const bool    nLoadFont = false;
    /// <summary>
    /// Evaluated once when the class is first used; any system language other than Chinese falls
    /// back to English.
    /// </summary>
    public static Language nLanguage = UnityEngine.Application.systemLanguage == UnityEngine.SystemLanguage.Chinese ? Language.Chinese : Language.English;
    //是否是Pro
    public static bool   nPro               = false;
    public static bool   nGyro              = true;
    //游戏帧数
    public static int nFrameRate = 30;
    public static int nLevel;
    public static int nSpace;
    public static GameMode nGameMode;
}

public struct SceneName
{
    public const string nMain = "MainScene";
    public const string nLoading = "LoadingScene";
    public const string nGame = "level";
    public const string nTeach = "level0-0";
    public const string nLevels = "MissionScene";
    /// <summary>
    /// Flattens space and level into one index and appends its 1-based value as two digits, for
    /// example space 1, level 2 gives 8*1+2=10, then 11, so "level11", while space 0, level 0 gives
    /// "level01".
    /// </summary>
    public static string nGameLevel(int space, int level)
    {
        level = GameConfig.nLevelMax * space + level;
        return nGame + ((level + 1) / 10) + ((level + 1) % 10);
    }
}
