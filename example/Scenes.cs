// The scenes, as the Unity editor would hold them: objects, hierarchy, names, tags, layers,
// components and inspector values. Scripts wake once the builder is done (as a loaded scene's do),
// in the order the objects were made, so the order of the roots here is the scene's Awake order.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LL = LanguageLabels.LanguageLabel;

public static class Scenes
{
    /// <summary>
    /// Every registered scene name; Program.Load refuses any name that is not in here.
    /// </summary>
    public static readonly HashSet<string> Names = new HashSet<string>();
    /// <summary>
    /// Replaced by a fresh list before each build, so Make's root lookup sees only the objects that
    /// build made.
    /// </summary>
    static List<GameObject> roots;   // the roots the current builder made

    /// <summary>
    /// The layer table's index is the layer number, so Player is 8, Camera land 9, Camera house 10,
    /// stop 11 and IsTrigger 12; empty entries stay unnamed. The scenes are the menu, loading,
    /// missions, teach, one per space and level, and Demo.
    /// </summary>
    public static void Register()
    {
        string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "", "", "", "Player", "Camera land", "Camera house", "stop", "IsTrigger" };
        for (int i = 0; i < layers.Length; i++) if (layers[i] != "") EngineHost.SetLayerName(i, layers[i]);
        Reg(SceneName.nMain, Menu);
        Reg(SceneName.nLoading, () => Make("Loading", typeof(LoadingScene), typeof(Camera)));
        Reg(SceneName.nLevels, Missions);
        Reg(SceneName.nTeach, () => Level(true));
        // The lambda ignores s and l, so every story level name builds the same objects.
        for (int s = 0; s < GameConfig.nSpaceMax; s++)
            for (int l = 0; l < GameConfig.nLevelMax; l++) Reg(SceneName.nGameLevel(s, l), () => Level(false));
        Reg("Demo", Demo);
    }

    /// <summary>
    /// EngineHost gets a wrapper that resets roots and then runs the builder; a name registered
    /// twice appears once in Names.
    /// </summary>
    static void Reg(string name, Action build)
    {
        Names.Add(name);
        EngineHost.RegisterScene(name, () => { roots = new List<GameObject>(); build(); });
    }

    // ---- helpers ----
    // The object at path, made if missing.
    static GameObject Make(string path, params Type[] comps)
    {
        GameObject go = null;
        foreach (var part in path.Split('/'))
        {
            // A first part is looked up only among this build's roots, and later parts among the
            // current object's children; among several of one name, the first is used.
            var next = go == null ? roots.FirstOrDefault(r => r.name == part) : go.transform.FindChild(part)?.gameObject;
            if (next == null)
            {
                next = new GameObject(part);
                if (go == null) roots.Add(next);
                else
                {
                    next.transform.parent = go.transform;
                    // A new child starts at its parent's origin with no rotation and unit scale,
                    // and takes the parent's layer as it is now; later layer changes reach
                    // children only through SetLayer.
                    next.transform.localPosition = Vector3.zero; next.transform.localRotation = Quaternion.identity; next.transform.localScale = Vector3.one;
                    next.layer = go.layer;
                }
            }
            go = next;
        }
        // Components go on the last part only, and are added even when that object already
        // existed, so Make on an existing path with types adds another of each.
        foreach (var t in comps) go.AddComponent(t);
        return go;
    }
    /// <summary>
    /// Adds a new component on every call and never returns an existing one.
    /// </summary>
    static T Add<T>(string path) where T : Component => Add<T>(Make(path));
    static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();
    static GameObject At(GameObject g, float x, float y, float z) { g.transform.localPosition = new Vector3(x, y, z); return g; }
    static GameObject Scale(GameObject g, float x, float y, float z) { g.transform.localScale = new Vector3(x, y, z); return g; }
    static GameObject Off(GameObject g) { g.SetActive(false); return g; }   // inactive in the scene
    static int Layer(string n) => LayerMask.NameToLayer(n);
    /// <summary>
    /// Sets the layer on g and on every descendant that exists at that moment.
    /// </summary>
    static void SetLayer(GameObject g, int layer) { g.layer = layer; foreach (Transform c in g.transform) SetLayer(c.gameObject, layer); }

    static UISprite Sprite(string path, string name) { var s = Add<UISprite>(path); s.spriteName = name; return s; }
    static UILabel Label(string path, string text = "") { var l = Add<UILabel>(path); l.text = text; return l; }
    /// <summary>
    /// The label starts empty; the LanguageLabels component beside it records which text it is.
    /// </summary>
    static UILabel Lang(string path, LL which) { var l = Label(path); Add<LanguageLabels>(path)._LanguageLabel = which; return l; }
    static BoxCollider Box(string path, bool trigger = false) { var c = Add<BoxCollider>(path); c.isTrigger = trigger; return c; }
    // NGUI image button: collider, UIImageButton and its target sprite "Background".
    static UIImageButton ImageButton(string path, string sprite)
    {
        Box(path);
        var b = Add<UIImageButton>(path);
        b.target = Sprite(path + "/Background", sprite);
        // All four button states use the same sprite.
        b.normalSprite = b.hoverSprite = b.pressedSprite = b.disabledSprite = sprite;
        return b;
    }
    // NGUI button with a tween target "Background" and a "Label" (MyUIButton's kind).
    static UIButton Button(string path, string sprite = "Button")
    {
        Box(path);
        var b = Add<UIButton>(path);
        b.tweenTarget = Sprite(path + "/Background", sprite).gameObject;
        Label(path + "/Label");
        return b;
    }
    /// <summary>
    /// A full button plus T on the same object; returns T.
    /// </summary>
    static T Btn<T>(string path, string sprite = "Button") where T : Component { Button(path, sprite); return Add<T>(path); }
    // An NGUI button whose click the editor wired to target.functionName(button).
    static GameObject Message(string path, GameObject target, string function)
    {
        // The target may be null and set later, as Level does for the view button once the player
        // exists.
        Box(path); Sprite(path + "/Background", "Button"); Label(path + "/Label");
        var m = Add<UIButtonMessage>(path); m.target = target; m.functionName = function;
        // Make without types only finds the object made above.
        return Make(path);
    }
    /// <summary>
    /// Prefabs come from EngineHost rather than Make, so they are never in roots and no path
    /// reaches them.
    /// </summary>
    static GameObject Prefab(string name, params Type[] comps)
    {
        var g = EngineHost.Prefab(name);
        foreach (var t in comps) g.AddComponent(t);
        return g;
    }
    /// <summary>
    /// Blank 64 by 64 textures that only carry a name.
    /// </summary>
    static Texture2D Tex(string name) => new Texture2D(64, 64) { name = name };
    static AudioClip Clip(string name) => new AudioClip { name = name };   // a blank placeholder
    static Material Mat(string name) => new Material(Shader.Find("Diffuse")) { name = name };
    /// <summary>
    /// A box collider and renderer at a local position and scale, optionally on a named layer.
    /// </summary>
    static GameObject Solid(string path, float x, float y, float z, float sx, float sy, float sz, string layer = null)
    {
        var g = Scale(At(Make(path, typeof(BoxCollider), typeof(MeshRenderer)), x, y, z), sx, sy, sz);
        if (layer != null) g.layer = Layer(layer);
        return g;
    }

    // ---- MainScene: the menus ----
    static void Menu()
    {
        var _ = UMengMobclick.instance;   // the analytics object asks for its online parameters at start
        // The UI root holds every menu panel as a child.
        Add<UIRoot>("UI");
        Make("UI/Camera", typeof(Camera), typeof(ScreenAdaptation));
        // The manager is given each panel below through its fields.
        var mgr = Add<MainUIManager>("UI/Manager");

        // Each panel is made inactive and its script is added afterwards; the manager keeps a
        // reference to it.
        var main = mgr._MainScene = Add<MainScene>(Off(Make("UI/Main")));
        var mb = Add<MainButtons>("UI/Main");
        main._Title = Sprite("UI/Main/Title", "Title_ENG").gameObject; Add<LanguageImages>(main._Title);
        main._Title3D = Make("UI/Main/Title3D", typeof(MeshRenderer));
        // MainScene and MainButtons hold the same objects.
        main._Start = mb._Start = MainButton("UI/Main/Start", "Start_ENG", LL.Start);
        main._Tutorial = mb._Help = MainButton("UI/Main/Tutorial", "Tutorial_ENG", LL.Tutorial);
        // Make with MainButtonClick adds that script to the Music object just made and returns
        // that object.
        mb._Music = ImageButton("UI/Main/Music", "MusicOn"); main._Music = Make("UI/Main/Music", typeof(MainButtonClick));
        mb._Sound = ImageButton("UI/Main/Sound", "SoundOn"); main._Sound = Make("UI/Main/Sound", typeof(MainButtonClick));
        Box("UI/Main/LeaderBoard"); Add<LeaderBoardButton>("UI/Main/LeaderBoard");

        var space = mgr._SpaceScene = Add<SpacePanel>(Off(Make("UI/Space")));
        var sb = Add<SpaceButtons>("UI/Space");
        // The map sits 512 units to the left; its chapters are children at local x 200, 500 and
        // 800, so they move with it.
        space._Map = Sprite("UI/Space/Map", "Map"); At(space._Map.gameObject, -512, 0, 0);
        Box("UI/Space/Map"); Add<MapController>("UI/Space/Map")._TransMap = space._Map.transform;
        for (int i = 0; i < 3; i++)
        {
            var p = "UI/Space/Map/Chapter" + (i + 1);
            var si = space._Spaces[i] = Add<SpaceIndex>(At(Make(p), 300 * i + 200, 0, 0));
            // Each chapter keeps its zero-based index.
            si._Index = i; si._ImageButton = ImageButton(p, "Space");
            si._Choice = Sprite(p + "/Choice", "Choice"); si._Num = Sprite(p + "/Num", "Num" + (i + 1) + "_Nor");
        }
        space._LabelMessage = Label("UI/Space/Message");
        sb._Menu = ImageButton("UI/Space/Menu", "Menu"); Add<SpaceButtonClick>("UI/Space/Menu");
        sb._Start = ImageButton("UI/Space/Start", "Start"); Add<SpaceButtonClick>("UI/Space/Start");

        var ms = mgr._MissionScene = Add<MissionsScene>(Off(Make("UI/Missions")));
        for (int i = 0; i < GameConfig.nLevelMax; i++)
        {
            var p = "UI/Missions/Level" + (i + 1);
            // One locked button per level index; _iLevel is zero-based while the object names
            // start at Level1.
            var lb = ms._LevelButtons[i] = Add<LevelButton>(p);
            lb._iLevel = i; lb._ImageButton = ImageButton(p, "LevelLock"); lb._Label = Label(p + "/Label");
            // ToArray runs the Select at once, so the three StarOff sprites Star0 to Star2 are
            // made here, in order.
            lb._Stars = Enumerable.Range(0, 3).Select(k => Sprite(p + "/Star" + k, "StarOff")).ToArray();
        }
        Box("UI/Missions/Close"); Sprite("UI/Missions/Close/Background", "Close"); Add<CloseButton>("UI/Missions/Close");
        Box("UI/Missions/DebugClick"); Add<DebugClick>("UI/Missions/DebugClick");

        var door = mgr._DoorScene = Add<DoorScene>(Off(Make("UI/Door")));
        door._SpriteLeft = Sprite("UI/Door/Left", "DoorLeft"); door._SpriteRight = Sprite("UI/Door/Right", "DoorRight");
        door._SpriteShade = Sprite("UI/Door/Shade", "Shade");
    }

    /// <summary>
    /// An image button with a localized image and label; the button object is returned through
    /// Make.
    /// </summary>
    static GameObject MainButton(string path, string sprite, LL label)
    {
        ImageButton(path, sprite); Add<LanguageImages>(path); Add<MainButtonClick>(path);
        Lang(path + "/Label", label);
        return Make(path);
    }

    // ---- level0-0 (teach) and the story levels ----
    static void Level(bool teach)
    {
        // UI first: its manager finds PlayerControllers before the follow camera turns them off.
        // The root carries the NGUI tag (HeliControlEvent finds GameCallUI by it).
        var ui = At(Make("UI", typeof(UIRoot)), 0, -1000, 0); ui.tag = "NGUI";   // away from the world's boxes
        Make("UI/Camera", typeof(Camera));
        var mgrObj = Make("UI/Manager");
        // The tutorial gets TeachUIManager and story levels get ExamUIManager, both used through
        // GameUIManager.
        GameUIManager mgr = teach ? (GameUIManager)Add<TeachUIManager>(mgrObj) : Add<ExamUIManager>(mgrObj);
        mgr._GameMode = teach ? GameMode.Teach : GameMode.Story;
        // GameCallUI goes on the NGUI-tagged root in the tutorial only.
        if (teach) Add<GameCallUI>(ui);
        // Collects each layer root in the order it is made and becomes _AllUI at the end.
        // Tutorial: GameLayer, OverLayer, StepLayer. Story: GameLayer, OverLayer, LevelUpLayer,
        // WarnLayer, TutorialWarnLayer.
        var all = new List<GameObject>();

        var game = Off(Make("UI/GameLayer")); all.Add(game); Add<GameLayer>(game);
        // Its target is null here and is set to the player once the player exists.
        var view = Message("UI/GameLayer/View", null, "ChangeView");   // cockpit / outside view

        var over = Off(Make("UI/OverLayer")); all.Add(over); Add<OverLayer>(over);
        if (teach) Add<LanguageImages>(Sprite("UI/OverLayer/Message", "Finish_ENG").gameObject);   // the tutorial's end
        else Lang("UI/OverLayer/Message", LL.LandingFail);
        // The end layer gets Retry and Menu only.
        Buttons("UI/OverLayer", false);

        if (teach)
        {
            var step = Off(Make("UI/StepLayer")); all.Add(step);
            Add<StepLayer>(step)._Label_Message = Label("UI/StepLayer/Message");
        }
        else
        {
            var up = Off(Make("UI/LevelUpLayer")); all.Add(up);
            var lu = Add<LevelUpLayer>(up);
            lu._LevelUp = Sprite("UI/LevelUpLayer/LevelUp", "LevelUp");
            lu._InTime = Sprite("UI/LevelUpLayer/InTime", "InTime");
            lu._Purple = Sprite("UI/LevelUpLayer/Purple", "Purple");
            lu._SpriteStars = Enumerable.Range(0, 3).Select(i =>
            {
                var s = Add<LevelUpStar>("UI/LevelUpLayer/Star" + i);
                s._Star = Sprite("UI/LevelUpLayer/Star" + i + "/Sprite", "StarOff");
                return s;
            }).ToArray();
            // The level-up layer also gets Next and Share.
            Buttons("UI/LevelUpLayer", true);

            var warn = Off(Make("UI/WarnLayer")); all.Add(warn);
            // WarnLayer holds the UIPanel on its own layer object.
            Add<WarnLayer>(warn)._Panel = Add<UIPanel>(warn);
            Lang("UI/WarnLayer/Label", LL.Warn);

            var tw = Off(Make("UI/TutorialWarnLayer")); all.Add(tw);
            var twl = Add<TutorialWarnLayer>(tw);
            twl._Panel = Add<UIPanel>(tw); twl._Label = Label("UI/TutorialWarnLayer/Label");
            twl._Layer = Make("UI/TutorialWarnLayer/Layer"); twl._Layer_Label = Label("UI/TutorialWarnLayer/Layer/Label");
        }
        mgr._AllUI = all.ToArray();

        // The helicopter: Player root (PlayerManager, HeliPhysics and its control scripts),
        // heliModel (the body that flies), the follow camera.
        var player = Make("Player");
        var pm = Add<PlayerManager>(player);
        var hp = pm._heliPhysics = Add<HeliPhysics>(player);
        Add<HeliControlEvent>(player).heliPhysics = hp;
        Add<GravityControl>(player);
        var model = At(Make("Player/heliModel", typeof(Rigidbody), typeof(BoxCollider), typeof(HeliLand), typeof(DamageManager), typeof(AudioSource)), 0, 0.5f, 0);
        var engine = model.GetComponent<AudioSource>(); engine.clip = Clip("Engine"); engine.loop = true;   // plays on wake
        hp.heliModel = model;
        // A thin slab with scale y 0.1 at local y -0.45; with the model at 0.5 it spans world y 0
        // to 0.1, and the ground's top is at 0.
        Scale(At(Make("Player/heliModel/WheelsCollider", typeof(BoxCollider), typeof(WheelsCollider)), 0, -0.45f, 0), 1, 0.1f, 1);
        Make("Player/heliModel/BodyCollider", typeof(BoxCollider), typeof(BodyCollider));
        Make("Player/heliModel/COG");
        pm.heli_outer = Make("Player/heliModel/Outer", typeof(MeshRenderer)).transform;
        pm.heli_inner = Make("Player/heliModel/Inner", typeof(MeshRenderer)).transform;
        pm.camera_point = At(Make("Player/heliModel/Inner/CameraPoint"), 0, 0.3f, 0.4f).transform;
        var anim = Add<MyHeliFlyAnimationController>(model);
        anim.heliPhysics = hp;
        // The main rotor sits above the body; the tail rotor sits two units behind.
        anim.mianPropeller = Rotor("Player/heliModel/Rotors/MainRotor", PropellerController.PropellerType.MainRotor, 0, 0.6f, 0);
        anim.secondaryPropeller = Rotor("Player/heliModel/Rotors/TailRotor", PropellerController.PropellerType.TailRotor, 0, 0.3f, -2);
        var smoke = Add<SmokeController>(At(Make("Player/heliModel/Smoke"), 0, -0.45f, 0));
        smoke.heliPhysics = hp;
        // Dust, leaves and spray emitters for the smoke controller; the leaves object also carries
        // HeliLeaves.
        smoke.particleSmoke = Add<ParticleEmitter>("Player/heliModel/Smoke/Dust");
        smoke.particleLeave = Add<ParticleEmitter>(Make("Player/heliModel/Smoke/Leaves", typeof(HeliLeaves)));
        smoke.waterFace = Add<ParticleEmitter>("Player/heliModel/Smoke/Spray");
        var cam = Make("Player/Camera", typeof(Camera));
        // The follow camera is the one tagged MainCamera.
        cam.tag = "MainCamera";
        var fc = pm.followCamera = Add<FollowCamera>(cam);
        fc.target = model.transform;
        // This runs after every Player part exists, so all of them, camera included, end on layer
        // 8; the UI and world objects are not under Player.
        SetLayer(player, Layer("Player"));
        // The view button now sends ChangeView to the Player root.
        view.GetComponent<UIButtonMessage>().target = player;

        // Controls: throttle slider, direction pad, the two sticks (off until the opening shot ends).
        var h = Add<Handle>("PlayerControllers/Handle");
        h.pointx = 1; h.pointy = 1.5f; h.width = 0.4f; h.height = 1.2f; h.showDebugArea = false;
        h.bgTexture = Tex("HandleBack"); h.padelNormalTexture = Tex("Handle"); h.padelDragTexture = Tex("HandleDrag"); h.TeachTex = Tex("HandleTeach");
        var hd = Add<HandleDirection>("PlayerControllers/Handle2");
        hd.pointx = 1.2f; hd.pointy = 1.5f; hd.areaRadius = 1.2f; hd.showDebugArea = false;
        hd.handleBackTex = Tex("PadBack"); hd.handleTex = Tex("Pad"); hd.handleTeachTex = Tex("PadTeach");
        // Each joystick's name is set to its object's name.
        foreach (var n in new[] { "EasyJoystickLeft", "EasyJoystickRight" }) Add<EasyJoystick>("PlayerControllers/" + n).joystickName = n;
        Make("EasyTouch", typeof(EasyTouch));

        // The world: ground, water, the pad, the route, the diamond, hint triggers, the camera path.
        Solid("Ground", 0, -0.5f, 40, 120, 1, 200, "Camera land");
        // The water starts at x 60, where the ground ends, and reaches x 100.
        Add<WaterSurface>(Solid("Water", 80, -0.5f, 40, 40, 1, 200, "Water"));
        // The house stands on the ground, from y 0 to 10.
        Solid("House", -20, 5, 30, 10, 10, 10, "Camera house");
        // The landing pad is 8 by 8 around z 60, from y 0 to 0.2, and is a trigger, not a solid.
        var pad = Solid("Parking/Paring_plan", 0, 0.1f, 60, 8, 0.2f, 8);
        pad.GetComponent<BoxCollider>().isTrigger = true;
        Add<ParkingController>(pad);
        var pmat = Add<ParkingMateria>(pad); pmat.materialstart = Mat("ParkingStart"); pmat.materialend = Mat("ParkingEnd");
        if (!teach)
        {
            Add<RoateControl>("roate");
            // Apertures at z 15, 30 and 45, at heights 6, 8 and 6.
            for (int i = 0; i < 3; i++) At(Make("roate/Aperture" + i, typeof(MeshRenderer)), 0, 6 + 2 * (i % 2), 15 * (i + 1));
            for (int i = 0; i < 4; i++)
            {
                // Step triggers at z 2, 16, 30 and 44, each 10 wide and 6 tall from the ground;
                // _Step is the loop index.
                var st = Solid("Steps/Step" + i, 0, 3, 2 + 14 * i, 10, 6, 1);
                st.GetComponent<BoxCollider>().isTrigger = true;
                Add<TutorialWarnStep>(st)._Step = i;
            }
        }
        // The diamond is at z 30 in the tutorial and z 38 in story levels.
        Add<PurpleDiamond>(Solid("PurpleDiamond", 0, 5, teach ? 30 : 38, 1, 1, 1));
        // Three empty points, P0 to P2; only their positions are set.
        At(Make("ShowScreenLoad/P0"), 20, 25, 60); At(Make("ShowScreenLoad/P1"), 20, 15, 20); At(Make("ShowScreenLoad/P2"), 0, 6, -12);
    }

    /// <summary>
    /// A rotor has audio and a trigger box on the rotor object, plus children for blades, blur and
    /// hit particles.
    /// </summary>
    static Transform Rotor(string path, PropellerController.PropellerType type, float x, float y, float z)
    {
        var g = At(Make(path, typeof(AudioSource)), x, y, z);
        Box(path, true);
        var p = Add<PropellerController>(g);
        p.RotorType = type;
        p.HeliBlades = Make(path + "/Blades", typeof(MeshRenderer));
        p.BladesBlur = Make(path + "/Blur", typeof(MeshRenderer));
        p.HitParticles = Make(path + "/Hit", typeof(ParticleSystem));
        return g.transform;
    }

    // Retry / Menu / Next / Share, wired to the layer's LevelUpButtons.OnButton.
    static void Buttons(string layer, bool next)
    {
        var b = Add<LevelUpButtons>(layer);
        // Each button messages OnButton on this layer's LevelUpButtons; LL.Num means no language
        // label, so Share's label stays empty.
        GameObject B(string n, LL l) { var g = Message(layer + "/" + n, b.gameObject, "OnButton"); if (l != LL.Num) Add<LanguageLabels>(layer + "/" + n + "/Label")._LanguageLabel = l; return g; }
        b._Retry = B("Retry", LL.Retry); b._Menu = B("Menu", LL.Quit);
        if (next) { b._Next = B("Next", LL.Next); b._Share = B("Share", LL.Num); }
    }

    // ---- MissionScene: the older in-level UI ----
    static void Missions()
    {
        // An empty root tagged PlayerController.
        Make("PlayerController").tag = "PlayerController";
        // GameUIController is added before UIRoot on the same UI root.
        var c = Add<GameUIController>("UI");
        Add<UIRoot>("UI");
        c._mainMenu = Make("UI/MainMenu");
        Box("UI/MainMenu/Pause"); Add<PauseButton>("UI/MainMenu/Pause");
        var bt = Add<BigenTitle>("UI/MainMenu");
        bt.titleLabel = Label("UI/MainMenu/Title"); bt.infoLabel = Label("UI/MainMenu/Info");
        // The time label and TimeController share one object.
        c._timeLabel = Make("UI/Time", typeof(UILabel), typeof(TimeController));
        c._infoMenu = Make("UI/Info");
        var pw = Add<PromptWindow>("UI/Info");
        pw._backGroundSprite = Sprite("UI/Info/Background", "Window");
        pw._titleLabel = Label("UI/Info/Title"); pw._infoLabel = Label("UI/Info/Info");
        pw._startButton = Button("UI/Info/OK");
        // BeginGameButton goes on the OK button made just above and points at the controller.
        Add<BeginGameButton>("UI/Info/OK")._gameUIController = c;
        c._pauseMenu = Make("UI/Pause");
        var pmc = Add<PauseMenuController>("UI/Pause");
        Btn<ContinueButton>("UI/Pause/Continue")._pauseMenuCtrl = pmc;
        // The pause button was made before the pause menu, so Make finds it again here to wire it.
        Make("UI/MainMenu/Pause").GetComponent<PauseButton>().pauseMenuController = pmc;
        Btn<RestartButton>("UI/Pause/Restart"); Btn<GameQuitButton>("UI/Pause/Quit");
        Btn<StartButton>("UI/Pause/Start"); Btn<TutorialButton>("UI/Pause/Tutorial");
        Btn<MusicButton>("UI/Pause/Music", "music_on"); Btn<SoundButton>("UI/Pause/Sound", "sound_on");
        c._loseMenu = Make("UI/Lose");
        Sprite("UI/Lose/Text", "lose_txt"); Add<LoseLabel>("UI/Lose/Text");
        Btn<RestartButton>("UI/Lose/Restart"); Btn<GameQuitButton>("UI/Lose/Quit");
        c._winMenu = Make("UI/Win");
        Sprite("UI/Win/Text", "win_txt");

        var tc = Add<TeachControl>("UI/Teach");
        Add<TeachUI>("UI/Teach")._teachControl = tc;
        // The tutorial steps and end panel both start inactive, and TeachControl holds both.
        var steps = tc.teachSteps = Off(Make("UI/Teach/Steps"));
        Add<TitleLable>(steps)._label = Label("UI/Teach/Steps/Label");
        var end = tc.teachEnd = Off(Make("UI/Teach/End"));
        var tl = Add<TutorialLayer>(end);
        tl._closeButton = Button("UI/Teach/End/Close"); tl._practiceButton = Button("UI/Teach/End/Practice"); tl._startButton = Button("UI/Teach/End/Start");
        tl._titleSprite = Sprite("UI/Teach/End/Title", "tutorial_txt"); tl._infoLabel = Label("UI/Teach/End/Info");
        // TestShow and TestHide both point at the tutorial end layer.
        Box("UI/Teach/TestShow"); Add<TestShow>("UI/Teach/TestShow")._tutorialLayer = tl;
        Box("UI/Teach/TestHide"); Add<TestHide>("UI/Teach/TestHide")._tutorialLayer = tl;
    }

    // ---- Demo: weapons and the scene pieces that no game scene holds ----
    static void Demo()
    {
        Make("EasyTouch", typeof(EasyTouch));
        // Prefabs (assets, not in the scene) that the launchers instantiate.
        var bullet = Prefab("Bullet", typeof(Rigidbody), typeof(BoxCollider));
        // Bullets get Lifetime 2, Speed and SpeedMax both 80, and gravity off.
        var mb = Add<MoverBullet>(bullet); mb.Lifetime = 2; mb.Speed = mb.SpeedMax = 80;
        bullet.GetComponent<Rigidbody>().useGravity = false;
        var missile = Prefab("Missile", typeof(Rigidbody), typeof(BoxCollider));
        // Debris is scaled to 0.3 on each axis.
        var debris = Scale(Prefab("Debris", typeof(Rigidbody), typeof(BoxCollider)), 0.3f, 0.3f, 0.3f);
        var eo = Add<ExplosionObject>(Prefab("MissileExplosion"));
        // The missile explosion holds the debris prefab with Num 5 and its Force; an Explosion
        // component goes on the same object.
        eo.Prefab = debris; eo.Num = 5; eo.Scale = 0; eo.Force = new Vector3(200, 300, 200);
        var ex = Add<Explosion>(eo.gameObject); ex.Force = 500; ex.Radius = 10;
        // Missiles carry the explosion object as their Damage effect.
        Add<Damage>(missile).Effect = eo.gameObject;
        // Missiles get no mover speed and Lifetime 5; the rocket launchers below set ForceShoot
        // 800 for them.
        var mm = Add<MoverBullet>(missile); mm.Lifetime = 5; mm.RigidbodyProjectile = true; mm.Speed = 0; mm.SpeedMax = 0;
        missile.GetComponent<Rigidbody>().useGravity = false;

        // The demo helicopter floats at y 5 with gravity off.
        var heli = At(Make("Heli", typeof(Rigidbody), typeof(HeliSystem)), 0, 5, 0);
        heli.GetComponent<Rigidbody>().useGravity = false;
        var wc = Add<WeaponsController>(heli);
        Add<WeaponsFire>(heli).enabled = false;   // the same buttons through WeaponsFire: enable it, disable WeaponsController
        // The guns sit at local x -1 and 1 and the rockets at -2 and 2, all one unit ahead; the
        // centre launcher is the left gun.
        wc.launcherLeft = Launcher("Heli/GunL", -1, bullet, 30, false);
        wc.launcherRight = Launcher("Heli/GunR", 1, bullet, 30, false);
        wc.launcherCenter = wc.launcherLeft;
        wc.launcherLeft2 = Launcher("Heli/RocketL", -2, missile, 4, true);
        wc.launcherRight2 = Launcher("Heli/RocketR", 2, missile, 4, true);
        Add<WeaponController>(heli).WeaponLists = new[] { Launcher("Heli/Gun", 0, bullet, 30, false).gameObject };   // Fire1 of the Input Manager
        wc.canFireTimeText = Add<GUIText>("Hud/Cooldown");
        wc.text_left_2 = Add<GUIText>("Hud/MissilesL"); wc.text_tight_2 = Add<GUIText>("Hud/MissilesR");
        wc.text_left_1 = Add<GUIText>("Hud/BulletsL"); wc.text_right_1 = Add<GUIText>("Hud/BulletsR");
        Add<EasyButton>("Buttons/Fire1").buttonName = "Fire1";
        Add<EasyButton>("Buttons/Fire2").buttonName = "Fire2";
        // Fire2 has both an EasyButton and a Fire2Button.
        Add<Fire2Button>("Buttons/Fire2");
        var cross = Add<Crosshair>(heli);
        cross.camera_transform = Make("Heli/Camera", typeof(Camera)).transform;
        // Make finds the camera made above so it can be tagged.
        Make("Heli/Camera").tag = "MainCamera";
        cross.test = Make("Aim").transform;
        // Make finds the launcher objects already made, in this order; run before them, it would
        // make empty ones.
        cross.weapons = new[] { "GunL", "GunR", "RocketL", "RocketR" }.Select(n => Make("Heli/" + n).transform).ToArray();
        cross.tex = Tex("Crosshair"); cross.Seeker = true;
        // Two targets tagged Enemy: one straight ahead and one off to the side.
        Solid("Enemy1", 0, 8, 80, 2, 2, 2).tag = "Enemy";
        Solid("Enemy2", 60, 8, 150, 2, 2, 2).tag = "Enemy";
        // A crate with a rigidbody and gravity off.
        Add<Rigidbody>(Solid("Crate", 0, 0.5f, 30, 1, 1, 1)).useGravity = false;

        // Boat on a loop of waypoints; a pad moving along ParkingRoate's route.
        for (int i = 0; i < 4; i++) At(Make("WayPoints/W" + i), i % 3 == 0 ? -20 : 20, 0, i < 2 ? 100 : 140);
        // The boat starts at (-20,0,90), just short of W0.
        var boat = Add<BoatMove>(At(Make("Boat", typeof(MeshRenderer)), -20, 0, 90));
        // waypointName takes the waypoints' parent transform, not a name.
        boat.waypointName = Make("WayPoints").transform;
        boat.moveSpeed = 5;   // its turning circle fits the loop
        Add<ParkingRoate>("ParkingRoate");
        // Two route points under ParkingRoate, at z 40 and 60.
        At(Make("ParkingRoate/R0"), 40, 0, 40); At(Make("ParkingRoate/R1"), 40, 0, 60);
        Add<ParkingMove>(At(Make("MovingPad", typeof(MeshRenderer)), 30, 0, 40)).m_speed = 5;
        // The follow camera targets the boat made above.
        Add<CameraSmoothFollow>(Make("FollowCam", typeof(Camera))).target = Make("Boat").transform;
        Make("FlyCam", typeof(Camera), typeof(FlyThrough));
        Make("Body", typeof(MeshRenderer), typeof(TestHeliController));
        for (int i = 1; i <= 3; i++) Make("Body/Rotor0" + i, typeof(MeshRenderer));
        // Layer 10, Camera house, is the only entry of nLayer.
        Add<setCamera>(Make("FarCam", typeof(Camera))).nLayer = new[] { Layer("Camera house") };
        Add<Light>("Flash").intensity = 8; Add<FlashLight>("Flash");
        // The stop zone is on layer stop (11); its renderer is hidden on the next line.
        Add<StopCollider>(Solid("StopZone", 0, 1, 50, 4, 2, 4, "stop"));
        Make("StopZone").GetComponent<MeshRenderer>().enabled = false;
        // The same water block as in the levels.
        Add<WaterSurface>(Solid("Water", 80, -0.5f, 40, 40, 1, 200, "Water"));
        Make("FPS", typeof(GUIText), typeof(FrameFPS));
        Add<GraphicsTest>("Graphics").aTexture = Tex("GraphicsTest");
        // The atlas part is built last.
        Atlas();
    }

    /// <summary>
    /// Each launcher is mounted on an object with audio at local (x,0,1), with current and maximum
    /// ammo equal at the start. Rockets get FireRate 0.5 and ForceShoot 800; guns get 0.1 and 0.
    /// </summary>
    static MyHeliWeaponLauncher Launcher(string path, float x, GameObject prefab, int ammo, bool rockets)
    {
        var l = Add<MyHeliWeaponLauncher>(At(Make(path, typeof(AudioSource)), x, 0, 1));
        l.Missile = prefab; l.Ammo = l.AmmoMax = ammo; l.RigidbodyProjectile = rockets;
        l.FireRate = rockets ? 0.5f : 0.1f; l.ForceShoot = rockets ? 800 : 0;
        return l;
    }

    // MeshAtlas: quads whose UVs go into sprites of one atlas; MeshAtlasExampleScript animates them.
    static void Atlas()
    {
        // A 256 by 256 atlas texture on one material.
        var atlas = Add<UIAtlas>("Atlas");
        atlas.spriteMaterial = Mat("AtlasMaterial");
        atlas.spriteMaterial.mainTexture = new Texture2D(256, 256) { name = "AtlasTexture" };
        string[] names = { "box_texture", "floor_texture", "stairs_texture", "man_texture", "orange_texture", "red_texture" };
        // Sprites are 64-pixel cells, four per row, so index 5 lands at x 64, y 64.
        for (int i = 0; i < names.Length; i++)
            atlas.spriteList.Add(new UISpriteData { name = names[i], x = (i % 4) * 64, y = (i / 4) * 64, width = 64, height = 64 });
        var ex = Add<MeshAtlasExampleScript>("MeshAtlas");
        // Each model is a unit quad in the xy plane with UVs over the whole 0 to 1 range and its
        // own material; MeshAtlas gets the atlas, a sprite name and the atlas material.
        MeshAtlas Model(string n, string sprite)
        {
            var g = Make("MeshAtlas/" + n, typeof(MeshFilter), typeof(MeshRenderer));
            var mesh = new Mesh { name = n + "Mesh" };
            mesh.vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(1, 1, 0) };
            mesh.uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };
            // Two triangles, 0-2-1 and 2-3-1, cover the quad.
            mesh.triangles = new[] { 0, 2, 1, 2, 3, 1 };
            g.GetComponent<MeshFilter>().sharedMesh = mesh;
            g.GetComponent<MeshRenderer>().sharedMaterial = Mat(n + "Material");
            var m = Add<MeshAtlas>(g);
            m.mAtlas = atlas; m.mSpriteName = sprite; m.customMaterial = atlas.spriteMaterial;
            return m;
        }
        ex.box = Model("Box", "box_texture"); ex.floor = Model("Floor", "floor_texture");
        // Only the stairs get colorTintState 1.
        ex.stairs = Model("Stairs", "stairs_texture"); ex.stairs.colorTintState = 1;
        ex.man = Model("Man", "man_texture"); ex.cross = Model("Cross", "orange_texture");
    }
}
