// Main menu jobs (MainScene, driven as a player would) and the rules they rest on.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : IDisposable
{
    /// <summary>
    /// Collects every message EngineHost raises during one test; assertions search it for log lines
    /// and for native calls (see Reported). xUnit builds a new instance for each test, so the list
    /// never carries over.
    /// </summary>
    readonly List<string> log = new List<string>();
    /// <summary>
    /// Logged is reached through the type, so it is static; removing the same method group in
    /// Dispose keeps the lists of finished tests from receiving later messages.
    /// </summary>
    public MenuTests() { EngineHost.Logged += log.Add; }
    public void Dispose() { EngineHost.Logged -= log.Add; }

    // "levelState_onlevel_0_0=2 ..." as a prefs file; "a..b" in the last index part spans levels.
    static string Prefs(string spec) => string.Concat(spec.Split(' ', StringSplitOptions.RemoveEmptyEntries).SelectMany(kv =>
    {
        // Worked example: "levelState_onlevel_0_0..7=2" splits into key and value "2"; the text
        // after the last underscore, "0..7", gives from 0 and to 7, and the stem
        // "levelState_onlevel_0_" is kept. "stars_onlevel_0_0=3" has one part, so from and to are
        // both 0 and the key is used unchanged. Each key must end in an underscore and a number,
        // or int.Parse throws.
        var p = kv.Split('='); var k = p[0]; var r = k.Substring(k.LastIndexOf('_') + 1).Split("..");
        var from = int.Parse(r[0]); var to = int.Parse(r[^1]); var stem = k.Substring(0, k.LastIndexOf('_') + 1);
        // Emits one "key\tint\tvalue\n" line per index, the format the other tests pass to
        // Host.Start by hand, so the range example yields eight lines from levelState_onlevel_0_0
        // to levelState_onlevel_0_7, all with value 2.
        return Enumerable.Range(from, to - from + 1).Select(i => (r.Length > 1 ? stem + i : k) + "\tint\t" + p[1] + "\n");
    }));
    /// <summary>
    /// Chapter 0 fully passed, the first level of chapter 1 open, and stars on its first two
    /// levels; the GameSave tests show Pass is stored as 2 and UnLock as 1.
    /// </summary>
    const string Chapter1Done = "levelState_onlevel_0_0..7=2 levelState_onlevel_1_0=1 stars_onlevel_0_0=3 stars_onlevel_0_1=2";
    /// <summary>
    /// Chapters 0 and 1 passed and the first level of chapter 2 open, so all three chapter buttons
    /// become usable.
    /// </summary>
    const string Chapters12 = "levelState_onlevel_0_0..7=2 levelState_onlevel_1_0..7=2 levelState_onlevel_2_0=1";
    /// <summary>
    /// These helpers read scene objects by hierarchy path. On uses activeInHierarchy, so an object
    /// under an inactive parent counts as off; the leaderboard test uses activeSelf instead.
    /// </summary>
    static string Spr(string path) => Host.Get<UISprite>(path).spriteName;
    static string Text(string path) => Host.Get<UILabel>(path).text;
    static bool On(string path) => Host.Find(path).activeInHierarchy;
    static bool Enabled(string path) => Host.Get<UIImageButton>(path).isEnabled;
    static AudioSource Music => Host.Get<AudioSource>("MusicControl");
    static float X(string path) => Host.Find(path).transform.localPosition.x;
    /// <summary>
    /// Returns -1 for a missing key so an unset pref can be told apart from a saved 0.
    /// </summary>
    static int Pref(string key) => PlayerPrefs.GetInt(key, -1);

    // ---- jobs ----

    [Theory]
    [InlineData(Language.English, "Start", "Tutorial", "_ENG")]
    [InlineData(Language.Chinese, "开始", "教学", "_CN")]
    public void Menu_opens_with_music_and_the_main_layer_in_the_players_language(Language l, string start, string tutorial, string suffix)
    {
        Host.Start("MainScene");
        GameConfig.nLanguage = l;   // what the phone's language gave (see Language_...)
        // The scene is loaded again after the language is set, so the menu labels and sprites are
        // built in that language rather than the one read at start.
        Host.Do("load MainScene ; wait 0.1");
        Assert.True(On("UI/Main/Start") && On("UI/Main/Music") && On("UI/Main/Title"));
        Assert.False(On("UI/Space") || On("UI/Missions") || On("UI/Door"));
        Assert.True(Music.isPlaying); Assert.Equal("Menu", Music.clip.name);
        Assert.Equal(new[] { start, tutorial }, new[] { Text("UI/Main/Start/Label"), Text("UI/Main/Tutorial/Label") });
        // Each language swaps whole sprites by suffix, such as Title_ENG or Title_CN, besides the
        // label text.
        Assert.Equal(new[] { "Title" + suffix, "Start" + suffix, "Tutorial" + suffix },
            new[] { Spr("UI/Main/Title"), Spr("UI/Main/Start/Background"), Spr("UI/Main/Tutorial/Background") });
    }

    [Fact]
    public void Music_button_turns_music_off_and_on_and_saves_it()
    {
        Host.Start("MainScene");
        // Each click flips the choice: the sprite, the AudioSource and the saved music pref (0
        // off, 1 on) must all change together.
        Host.Do("click UI/Main/Music ; wait 0.1");
        Assert.Equal("MusicOff", Spr("UI/Main/Music/Background"));
        Assert.False(Music.isPlaying); Assert.Equal(0, Pref("music"));
        Host.Do("click UI/Main/Music ; wait 0.1");
        Assert.Equal("MusicOn", Spr("UI/Main/Music/Background"));
        Assert.True(Music.isPlaying); Assert.Equal(1, Pref("music"));
        // Starting again with only music set to 0 shows the menu reads the pref at start rather
        // than keeping the last toggle.
        Host.Start("MainScene", false, "music\tint\t0\n");   // the saved choice holds at the next start
        Host.Do("wait 0.1");
        Assert.Equal("MusicOff", Spr("UI/Main/Music/Background")); Assert.False(Music.isPlaying);
    }

    [Fact]
    public void Sound_off_is_saved_and_no_effect_plays()
    {
        Host.Start("MainScene");
        Host.Do("click UI/Main/Sound ; wait 0.1");
        Assert.Equal("SoundOff", Spr("UI/Main/Sound/Background"));
        Assert.Equal(0, Pref("sound"));
        // Loads level01, waits for it to settle, then moves the helicopter model to 0,6,15, where
        // the log records the first aperture as reached.
        Host.Do("load level01 ; wait 6 ; set Player/heliModel Transform position 0,6,15 ; wait 0.1");
        Assert.Contains("Aperture 1/3", log);              // the aperture was flown...
        Assert.DoesNotContain("Aperture", EngineHost.Played); // ...silently
        // Only effects are silenced: the Game music still plays, so the sound and music switches
        // are kept apart.
        Assert.Contains("Game", EngineHost.Played);
    }

    [Fact]
    public void Start_runs_the_door_then_shows_the_chapters_by_progress()
    {
        Host.Start("MainScene", false, Prefs(Chapter1Done));
        Host.Do("click UI/Main/Start ; wait 0.3");
        Assert.True(On("UI/Door"));
        // At 0.3 s the door is mid-animation: both halves lie inside their travel ranges and the
        // shade is partly faded, so the check holds for any frame of the motion rather than one
        // exact position.
        Assert.InRange(X("UI/Door/Left"), -1149, -513); Assert.InRange(X("UI/Door/Right"), 513, 1149);
        Assert.InRange(Host.Get<UISprite>("UI/Door/Shade").alpha, 0.1f, 0.9f);
        Host.Do("wait 2");
        Assert.True(On("UI/Space")); Assert.False(On("UI/Main")); Assert.False(On("UI/Door"));
        // With Chapter1Done, chapter 1 is passed and chapter 2 has an open level, so buttons 1 and
        // 2 are enabled while 3 is disabled with the Dis sprite.
        Assert.Equal(new[] { true, true, false }, new[] { 1, 2, 3 }.Select(i => Enabled("UI/Space/Map/Chapter" + i)));
        Assert.Equal(new[] { "Num1_Nor", "Num2_Nor", "Num3_Dis" }, new[] { 1, 2, 3 }.Select(i => Spr($"UI/Space/Map/Chapter{i}/Num")));
        // The choice marker starts on the first chapter and the map sits at -512, the upper end of
        // its drag range.
        Assert.Equal(new[] { true, false, false }, new[] { 1, 2, 3 }.Select(i => On($"UI/Space/Map/Chapter{i}/Choice")));
        Assert.Equal(-512, X("UI/Space/Map"));
    }

    [Fact]
    public void A_locked_chapter_is_refused_an_open_one_chosen_and_Menu_goes_back_through_the_door()
    {
        Host.Start("MainScene", false, Prefs(Chapter1Done));
        // The click is refused because the collider is off; the send then calls OnClick directly,
        // and since the marker still stays on chapter 1, the handler itself also ignores a locked
        // chapter.
        var said = Host.Do("wait 0.1 ; click UI/Main/Start ; wait 2.2 ; click UI/Space/Map/Chapter3 ; send UI/Space/Map/Chapter3 OnClick ; wait 0.1");
        Assert.Contains("not clickable (collider off): UI/Space/Map/Chapter3", said);
        Assert.True(On("UI/Space/Map/Chapter1/Choice")); Assert.False(On("UI/Space/Map/Chapter3/Choice"));
        Host.Do("click UI/Space/Map/Chapter2 ; wait 0.1");
        Assert.Equal(new[] { false, true }, new[] { 1, 2 }.Select(i => On($"UI/Space/Map/Chapter{i}/Choice")));
        // At 0.3 s the door and the chapter layer are both on, so the door covers the switch back;
        // after 2 s more only the main layer remains.
        Host.Do("click UI/Space/Menu ; wait 0.3");
        Assert.True(On("UI/Door")); Assert.True(On("UI/Space"));
        Host.Do("wait 2");
        Assert.True(On("UI/Main/Start")); Assert.False(On("UI/Space")); Assert.False(On("UI/Door"));
    }

    [Fact]
    public void Level_list_shows_passed_open_and_locked_levels_and_Close_returns()
    {
        Host.Start("MainScene", false, Prefs("levelState_onlevel_0_0..1=2 levelState_onlevel_0_2=1 stars_onlevel_0_0=3 stars_onlevel_0_1=2"));
        Host.Do("click UI/Main/Start ; wait 2.2 ; click UI/Space/Start ; wait 0.1");
        Assert.True(On("UI/Missions"));
        // Renders a level's three stars as text: "-" for a disabled sprite, "*" for StarOn and "o"
        // for any other sprite, so "**o" means two stars earned.
        string Stars(int n) => string.Concat(Enumerable.Range(0, 3).Select(k => Host.Get<UISprite>($"UI/Missions/Level{n}/Star{k}"))
            .Select(s => !s.enabled ? "-" : s.spriteName == "StarOn" ? "*" : "o"));
        // Passed levels show their number and earned stars, the open level 3 shows three empty
        // stars, and locked levels show no number and no stars.
        Assert.Equal(new[] { "1 LevelNormal ***", "2 LevelNormal **o", "3 LevelNormal ooo", " LevelLock ---", " LevelLock ---" },
            new[] { 1, 2, 3, 4, 8 }.Select(n => Text($"UI/Missions/Level{n}/Label") + " " + Spr($"UI/Missions/Level{n}/Background") + " " + Stars(n)));
        Assert.Equal(new[] { true, true, true, false, false, false, false, false }, Enumerable.Range(1, 8).Select(n => Enabled("UI/Missions/Level" + n)));
        Assert.Contains("not clickable", Host.Do("click UI/Missions/Level4"));
        // While the list is open, the chapter layer's buttons lose their colliders, so nothing
        // behind the list can be clicked.
        Assert.All(new[] { "Menu", "Start", "Map/Chapter1" }, b => Assert.False(Host.Get<Collider>("UI/Space/" + b).enabled));
        Host.Do("click UI/Missions/Close ; wait 0.1");
        Assert.False(On("UI/Missions"));
        Assert.All(new[] { "Menu", "Start", "Map/Chapter1" }, b => Assert.True(Host.Get<Collider>("UI/Space/" + b).enabled));
        // Close re-enables only reachable chapters: these prefs give chapter 1 no state, so
        // Chapter2 stays off.
        Assert.False(Host.Get<Collider>("UI/Space/Map/Chapter2").enabled);
    }

    [Fact]
    public void Dragging_the_map_moves_it_within_minus_818_and_minus_512()
    {
        Host.Start("MainScene");
        Host.Do("click UI/Main/Start ; wait 2.2 ; drag UI/Space/Map -200 0");
        // The drag distance is divided by 960/1024, so -200 moves the map about 213.33 units: -512
        // - 213.33 gives -725.33, checked to two decimal places.
        Assert.Equal(-512 - 200 / (960f / 1024), X("UI/Space/Map"), 2);
        // Larger drags clamp: -900 would pass -818 and stops there, and +2000 stops at -512.
        Host.Do("drag UI/Space/Map -900 0"); Assert.Equal(-818, X("UI/Space/Map"));
        Host.Do("drag UI/Space/Map 2000 0"); Assert.Equal(-512, X("UI/Space/Map"));
        Host.Do("click UI/Space/Start ; wait 0.1 ; drag UI/Space/Map -100 0");   // not while the level list is open
        Assert.Equal(-512, X("UI/Space/Map"));
    }

    [Fact]
    public void An_open_level_plays_through_the_loading_scene_with_banner_hidden_and_music_stopped()
    {
        Host.Start("MainScene", true);
        Host.Do("click UI/Main/Start ; wait 2.2 ; click UI/Space/Start ; wait 0.1 ; click UI/Missions/Level1");
        // Music stops and the banner is hidden at the click itself, before any wait; the loading
        // scene and the level follow only afterwards.
        Assert.False(Music.isPlaying);
        Assert.Contains("AndroidJava com.unity3d.player.UnityPlayer.currentActivity.AdsMogo_HideBanner()", log);
        Host.Do("wait 0.1");
        Assert.Contains("LoadingScene : level01", log);
        Assert.Equal("level01", Application.loadedLevelName);
        // The level starts music again with the Game clip, so the stop on the menu does not carry
        // into play.
        Assert.True(Music.isPlaying); Assert.Equal("Game", Music.clip.name);
    }

    [Fact]
    public void A_locked_level_is_unlocked_by_watching_a_video()
    {
        Host.Start("MainScene");
        Host.Do("click UI/Main/Start ; wait 2.2 ; click UI/Space/Start ; wait 0.1");
        // With empty prefs only level 1 is open, so level 2 starts locked and disabled.
        Assert.Equal("LevelLock", Spr("UI/Missions/Level2/Background")); Assert.False(Enabled("UI/Missions/Level2"));
        Host.Do("click UI/Missions/DebugClick ; wait 0.1");   // the ad network: a video is ready
        Assert.Equal("LevelVedio", Spr("UI/Missions/Level2/Background")); Assert.True(Enabled("UI/Missions/Level2"));
        Host.Do("click UI/Missions/Level2 ; wait 0.1");
        // Clicking a video level stops music but stays in MainScene, unlike an open level.
        Assert.False(Music.isPlaying); Assert.Equal("MainScene", Application.loadedLevelName);
        Host.Do("click UI/Missions/DebugClick ; wait 0.1");   // the video played to its end
        Assert.Equal("LevelNormal", Spr("UI/Missions/Level2/Background")); Assert.Equal("2", Text("UI/Missions/Level2/Label"));
        Assert.True(Music.isPlaying);
        // The unlocked level is saved as UnLock (1), not Pass, and the video-unlock pref is set to
        // 1.
        Assert.Equal(1, Pref("UnLockByAdcolony")); Assert.Equal(1, Pref("levelState_onlevel_0_1"));
        // One video opens one level; level 3 keeps offering a video.
        Assert.Equal("LevelVedio", Spr("UI/Missions/Level3/Background"));   // the rest stay locked
    }

    [Fact]
    public void Tutorial_button_opens_level0_0_through_the_loading_scene()
    {
        Host.Start("MainScene");
        GameConfig.nLanguage = Language.English;
        Host.Do("click UI/Main/Tutorial ; wait 0.2");
        Assert.Contains("LoadingScene : level0-0", log);
        Assert.Equal("level0-0", Application.loadedLevelName);
        Assert.True(On("UI/StepLayer"));
        // The step layer opens on the first joystick instruction, in English because of the
        // override above.
        Assert.StartsWith("Drag the right joystick up", Text("UI/StepLayer/Message"));
    }

    [Fact]
    public void Leaderboard_button_is_hidden_on_the_menu_and_asks_Game_Center()
    {
        Host.Start("MainScene", true);
        // The button exists but is inactive on the menu, so a click is reported as not active and
        // does nothing.
        Assert.False(Host.Find("UI/Main/LeaderBoard").activeSelf);
        Assert.Contains("not active", Host.Do("click UI/Main/LeaderBoard"));
        // Activating it through set lets the click reach its handler, which makes the native
        // leaderboard call.
        Host.Do("set UI/Main/LeaderBoard GameObject active true ; click UI/Main/LeaderBoard");
        Assert.Contains("AndroidJava com.unity3d.player.UnityPlayer.currentActivity.GC_ShowLeaderBoard()", log);
    }

    // ---- rules ----

    [Fact]
    public void Chapter_panel_reopens_on_the_chosen_chapter_with_the_map_placed_for_it()
    {
        Host.Start("MainScene", false, Prefs(Chapters12));
        // The -300 drag would reach -832 and clamps at -818; choosing Chapter3, leaving through
        // Menu and reopening shows where the map is placed for the saved choice.
        Host.Do("click UI/Main/Start ; wait 2.2 ; drag UI/Space/Map -300 0 ; click UI/Space/Map/Chapter3 ; click UI/Space/Menu ; wait 2.2 ; click UI/Main/Start ; wait 2.2");
        // Map and marker follow the chosen chapter: chapter 3 places the map at -818, and choosing
        // chapter 2 later puts it back at -512.
        Assert.Equal(-818, X("UI/Space/Map"));
        Assert.Equal(new[] { false, false, true }, new[] { 1, 2, 3 }.Select(i => On($"UI/Space/Map/Chapter{i}/Choice")));
        Host.Do("click UI/Space/Map/Chapter2 ; click UI/Space/Menu ; wait 2.2 ; click UI/Main/Start ; wait 2.2");
        Assert.Equal(-512, X("UI/Space/Map"));
    }

    /// <summary>
    /// Native calls are logged with their full call path; matching only the text after
    /// "currentActivity." still requires the exact arguments.
    /// </summary>
    bool Reported(string call) => log.Any(l => l.EndsWith("currentActivity." + call));

    [Fact]
    public void GameSave_passing_a_level_opens_the_next_keeps_the_best_stars_and_saves()
    {
        Host.Start("MainScene", true, Prefs("stars_onlevel_1_3=3"));   // stars on a level not passed do not count
        var g = GameSave.instance;
        // Empty prefs leave only the very first level open.
        Assert.Equal(new[] { LevelState.UnLock, LevelState.Lock, LevelState.Lock }, new[] { g.getLevelState(0, 0), g.getLevelState(0, 1), g.getLevelState(1, 0) });
        g.setLevelPass(0, 0, 2, 30);
        Assert.Equal(new[] { LevelState.Pass, LevelState.UnLock, LevelState.Lock }, new[] { g.getLevelState(0, 0), g.getLevelState(0, 1), g.getLevelState(0, 2) });
        Assert.Equal(new[] { 2, 1, 2 }, new[] { Pref("levelState_onlevel_0_0"), Pref("levelState_onlevel_0_1"), Pref("stars_onlevel_0_0") });
        // Passing reports the count of passed levels and the star total.
        Assert.True(Reported("GC_ReportScore(1, \"Level\", 0)") && Reported("GC_ReportScore(2, \"Star\", 0)"));
        g.setLevelPass(0, 0, 1, 30);   // a worse run keeps the best
        Assert.Equal(2, g.getStar(0, 0)); Assert.Equal(2, Pref("stars_onlevel_0_0"));
        g.setLevelPass(0, 0, 3, 30);
        Assert.Equal(3, Pref("stars_onlevel_0_0"));
        g.setLevelPass(0, 1, 1, 30);
        // The total 4 is 3 stars from level 0_0 plus 1 from level 0_1; the 3 stars stored on
        // unpassed level 1_3 are left out.
        Assert.Equal(4, g.getAllLevelStar());
        Assert.True(Reported("GC_ReportScore(2, \"Level\", 0)") && Reported("GC_ReportScore(4, \"Star\", 0)"));
        // Passing levels inside chapter 0 does not move the open chapter index from 0.
        Assert.Equal(0, g.getOpenSpace());
    }

    [Theory]
    [InlineData("levelState_onlevel_0_0..6=2 levelState_onlevel_0_7=1", LevelState.UnLock, 1)]   // all passed: next chapter opens
    [InlineData("levelState_onlevel_0_0=2 levelState_onlevel_0_7=1", LevelState.Lock, 0)]         // 8th reached by video, others locked
    [InlineData("levelState_onlevel_0_0..7=2 levelState_onlevel_1_0=2", LevelState.Pass, 1)]      // already passed stays passed
    public void GameSave_the_8th_level_opens_the_next_chapter_only_when_no_level_of_it_is_locked(string prefs, LevelState next, int open)
    {
        Host.Start("MainScene", false, Prefs(prefs));
        GameSave.instance.setLevelPass(0, 7, 1, 30);
        Assert.Equal(LevelState.Pass, GameSave.instance.getLevelState(0, 7));
        Assert.Equal(next, GameSave.instance.getLevelState(1, 0));
        // A missing pref reads -1 and is mapped to 0, the value expected when the next level stays
        // Lock.
        Assert.Equal((int)next, Pref("levelState_onlevel_1_0") == -1 ? 0 : Pref("levelState_onlevel_1_0"));
        Assert.Equal(open, GameSave.instance.getOpenSpace());
    }

    [Fact]
    public void GameSave_video_unlock_of_the_last_locked_level_opens_the_next_chapter_and_the_last_chapter_ends_cleanly()
    {
        Host.Start("MainScene", false, Prefs("levelState_onlevel_0_0..6=2"));
        GameSave.instance.setUnLock(0, 7);
        // With 0_0 to 0_6 passed, the video unlock of 0_7 leaves no locked level, so the first
        // level of chapter 1 is opened and saved as 1 at once.
        Assert.Equal(new[] { 1, 1 }, new[] { Pref("levelState_onlevel_0_7"), Pref("levelState_onlevel_1_0") });
        // Chapter 2 has levels 0 to 5 passed, level 7 open and level 6 still locked.
        Host.Start("MainScene", true, Prefs(Chapters12 + " levelState_onlevel_2_1..5=2 levelState_onlevel_2_0=2 levelState_onlevel_2_7=1"));
        GameSave.instance.setUnLock(2, 6);   // the last chapter now has no locked level: there is no next one to open
        GameSave.instance.setLevelPass(2, 7, 3, 30);
        // Level 2_6 stays UnLock because a video unlock does not count as a pass.
        Assert.Equal(new[] { LevelState.UnLock, LevelState.Pass }, new[] { GameSave.instance.getLevelState(2, 6), GameSave.instance.getLevelState(2, 7) });
        Assert.Equal(2, GameSave.instance.getOpenSpace());
        // The count is 8 + 8 passed levels from chapters 0 and 1, plus levels 0 to 5 and 7 of
        // chapter 2, giving 23.
        Assert.True(Reported("GC_ReportScore(23, \"Level\", 0)"));
        Assert.DoesNotContain(log, l => l.StartsWith("Error"));
    }

    [Theory]
    [InlineData(0, 0, "level01")]
    [InlineData(1, 0, "level09")]
    [InlineData(1, 1, "level10")]
    [InlineData(2, 7, "level24")]
    public void SceneName_numbers_story_levels_across_chapters(int space, int level, string name) =>
        Assert.Equal(name, SceneName.nGameLevel(space, level));

    [Theory]
    [InlineData(0, "level0-0")]
    [InlineData(5, "level05")]
    [InlineData(12, "level12")]
    public void RestartButton_loads_the_scene_named_after_the_level(int level, string scene)
    {
        Host.Start("MissionScene");
        GameConfig.nLevel = level;
        // The wait and the OK click get past the info panel before pausing; level 0 restarts into
        // level0-0, other levels into two-digit names.
        Host.Do("wait 3.1 ; click UI/Info/OK ; wait 0.1 ; click UI/MainMenu/Pause ; wait 0.1 ; click UI/Pause/Restart ; wait 0.1");
        Assert.Equal(scene, Application.loadedLevelName);
    }

    [Theory]
    [InlineData("1", 1)]
    [InlineData("true", 1)]
    [InlineData("True", 1)]
    [InlineData("TRUE", 1)]
    [InlineData("tRue", 0)]
    [InlineData("0", 0)]
    public void UMeng_online_switch_is_on_only_for_1_or_true(string value, int on)
    {
        // The pref starts opposite to the expected result, so the assert shows the parameter wrote
        // a new value rather than leaving the old one.
        Host.Start("MainScene", true, "UMBanner\tint\t" + (1 - on) + "\n");
        var _ = PluginSave.instance; log.Clear();   // loading the saved switches inits the ads too
        // Only "1" and the casings "true", "True" and "TRUE" turn the switch on; a mixed casing
        // such as "tRue" counts as off.
        Host.Do("send UMengMobclick SetConfigParams adsmogoBanner|" + value);
        Assert.Equal(on, Pref("UMBanner"));
        Assert.Equal(on == 1, Reported("AdsMogo_InitBanner()"));
    }

    [Fact]
    public void UMeng_online_parameters_need_one_bar_map_their_keys_and_keep_the_first_value()
    {
        Host.Start("MainScene", true, "UMBanner\tint\t0\nUMInsert\tint\t0\nUMWebCPA\tint\t0\nUMRecommend\tint\t0\n");
        var um = UMengMobclick.instance;
        // A value must follow exactly one bar: "adsmogoBanner1" has none and "adsmogoBanner|1|1"
        // has two, and both leave the switch off.
        Host.Do("send UMengMobclick SetConfigParams adsmogoBanner1 ; send UMengMobclick SetConfigParams adsmogoBanner|1|1");
        Assert.False(um.isEnableForKey("adsmogoBanner")); Assert.Equal(0, Pref("UMBanner"));
        // Each known key writes its own pref, adwoWebCPA to UMWebCPA and MobiSageRecommend to
        // UMRecommend; verifyVersion writes none but is still reported enabled.
        Host.Do("send UMengMobclick SetConfigParams adwoWebCPA|1 ; send UMengMobclick SetConfigParams MobiSageRecommend|true ; send UMengMobclick SetConfigParams verifyVersion|1");
        Assert.Equal(new[] { 1, 1, 0, 0 }, new[] { "UMWebCPA", "UMRecommend", "UMInsert", "UMBanner" }.Select(Pref));
        Assert.True(um.isEnableForKey("verifyVersion")); Assert.False(um.isEnableForKey("nothing"));
        Assert.False(Reported("AdsMogo_InitInsert()"));
        Host.Do("send UMengMobclick SetConfigParams adsmogoInsert|0 ; send UMengMobclick SetConfigParams adsmogoInsert|1");
        Assert.Equal(0, Pref("UMInsert"));   // the first value for a key is the one read
        // The banner can still be set because both earlier banner messages were rejected, so this
        // is its first accepted value; accepting it also starts the banner.
        Host.Do("send UMengMobclick SetConfigParams adsmogoBanner|1");
        Assert.Equal(1, Pref("UMBanner")); Assert.True(Reported("AdsMogo_InitBanner()"));
    }

    [Fact]
    public void PopUpRate_asks_from_level_3_on_odd_calls_only_until_this_version_is_rated()
    {
        Host.Start("MainScene");
        var r = PopUpRate.instance;
        GameConfig.nLevel = 2;
        Assert.DoesNotContain(true, Enumerable.Range(0, 21).Select(_ => r.isOpenRate()).ToList());   // an odd count: must not shift the turn
        GameConfig.nLevel = 3;
        // From level 3 on, asks may come only on even-indexed calls of this run, so at most every
        // other call asks.
        var asks = Enumerable.Range(0, 300).Select(_ => r.isOpenRate()).ToList();
        Assert.Contains(true, asks);
        Assert.DoesNotContain(true, asks.Where((a, i) => i % 2 == 1));
        // Rating stores the flag and the current app version, here 1.0.1.
        r.Rated("5");
        Assert.Equal(1, Pref("rated")); Assert.Equal("1.0.1", PlayerPrefs.GetString("ratedVersion"));
        Assert.DoesNotContain(true, Enumerable.Range(0, 100).Select(_ => r.isOpenRate()).ToList());
        // A newer version makes the stored rating stale, so asks resume.
        r.setVersion("1.0.2");
        Assert.Contains(true, Enumerable.Range(0, 100).Select(_ => r.isOpenRate()).ToList());
    }

    [Theory]
    [InlineData(1, "1.0.1", true)]
    [InlineData(0, "1.0.1", false)]
    [InlineData(1, "1.0.0", false)]
    public void PopUpRate_counts_as_rated_only_with_the_flag_and_this_version(int rated, string version, bool isRated)
    {
        Host.Start("MainScene", false, "rated\tint\t" + rated + "\nratedVersion\tstring\t" + version + "\n");
        // Only flag 1 together with the stored version 1.0.1 counts as rated.
        Assert.Equal(isRated, PopUpRate.instance.isRated());
    }

    [Theory]
    [InlineData(Language.Chinese, "lose_cn_txt", "向上拖动右摇杆", "关卡2-3")]
    [InlineData(Language.English, "lose_txt", "Drag the right joystick up", "level 2-3, I got 0stars")]
    public void Language_is_the_system_language_and_picks_the_texts(Language l, string lose, string tutorial, string share)
    {
        Host.Start("MissionScene");
        // Before any override, the language is Chinese only for a Chinese system language and
        // English for every other one.
        Assert.Equal(Application.systemLanguage == SystemLanguage.Chinese ? Language.Chinese : Language.English, GameConfig.nLanguage);
        GameConfig.nLanguage = l;
        // Reloading after the override builds the scene in that language; after 10.5 s with no
        // input the lose panel shows.
        Host.Do("load MissionScene ; wait 3.1 ; click UI/Info/OK ; wait 10.5");
        Assert.True(On("UI/Lose")); Assert.Equal(lose, Spr("UI/Lose/Text"));
        Assert.StartsWith(tutorial, LanguageText.instance.messageOfTutorial(StepLayer.Step.Forward));
        // The share text numbers chapter and level from 1, so nSpace 1 and nLevel 2 give "2-3".
        GameConfig.nSpace = 1; GameConfig.nLevel = 2;
        Assert.Contains(share, LanguageText.instance.messageOfSocial(SocialMode.LevelUp));
    }
}
