// Story level (level01) and tutorial (level0-0) jobs, driven through the host as a player would,
// then the rules they rest on: landing judgement, damage, stars, sticks and hint timers, route, flight.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Step = StepLayer.Step;

/// <summary>
/// Each test starts a scene through Host and drives it with command strings built from the
/// constants below. It then checks component fields, active objects, played clips, saved prefs and
/// the engine log that the constructor collects. Host resets the engine and the game's statics on
/// every Start, and parallel runs are turned off, so each test begins from a fresh run. Dispose
/// removes the log handler so that one test's lines never reach another's list.
/// </summary>
public class LevelTests : IDisposable
{
    const string M = "Player/heliModel";
    /// <summary>
    /// Three positions along z, each held 0.1 s, that pass the apertures in route order. Split on "
    /// ; " it gives six commands, one set and one wait per aperture, so taking apertures * 2 of
    /// them flies only the first ones: 2 gives the first four commands, reaching z 30.
    /// </summary>
    const string Route = "set " + M + " Transform position 0,6,15 ; wait 0.1 ; set " + M + " Transform position 0,8,30 ; wait 0.1 ; set "
        + M + " Transform position 0,6,45 ; wait 0.1";
    /// <summary>
    /// Ends in "; " so it can be joined straight onto Touch and PadStay; Land reads as one command
    /// list.
    /// </summary>
    const string OnPad = "set " + M + " Transform position 0,0.5,60 ; wait 0.1 ; ";
    /// <summary>
    /// A contact from below at speed 2, not over the 5 that the HeliLand rule charges for, so it
    /// counts as touchdown with no hp lost.
    /// </summary>
    const string Touch = "collide " + M + " Ground 0 -2 0 ; ";
    /// <summary>
    /// The stay is sent both ways, model in pad and pad in model, so a handler on either object
    /// gets it.
    /// </summary>
    const string PadStay = "trigger stay " + M + " Parking/Paring_plan ; trigger stay Parking/Paring_plan " + M;
    const string Land = OnPad + Touch + PadStay;
    /// <summary>
    /// Every line the engine logs during this test, read by the checks on calls such as
    /// GC_ReportScore, UM_OpenShare and ApplyDamage.
    /// </summary>
    readonly List<string> log = new List<string>();

    public LevelTests() { EngineHost.Logged += log.Add; }
    public void Dispose() { EngineHost.Logged -= log.Add; }

    static string Do(string c) => Host.Do(c);
    static T Get<T>(string p) where T : Component => Host.Get<T>(p);
    /// <summary>
    /// False for a missing object as well as an inactive one, so it can also check objects that a
    /// scene load leaves out.
    /// </summary>
    static bool Active(string p) => Host.Find(p) is GameObject g && g.activeInHierarchy;
    /// <summary>
    /// HeliPhysics sits on Player, while the flying model and its colliders are the child at M.
    /// </summary>
    static HeliPhysics Heli => Get<HeliPhysics>("Player");
    static Transform Model => Host.Find(M).transform;
    static int Hp => Get<DamageManager>(M).hp;
    static int Played(string clip) => EngineHost.Played.Count(c => c == clip);
    static string Sprite(string p) => Get<UISprite>(p).spriteName;
    static Step TutorialStep => StepLayer.instance.getStep();
    // level01 past its opening shot: controls on, engine at full force.
    static void Level(bool android = false) { Host.Start("level01", android); Do("wait 6"); }

    // ---- one test a job ----
    [Fact]
    public void Start_plays_opening_shot_then_turns_controls_and_engine_on()
    {
        // Started without the 6 s wait of Level, so the opening shot can be checked while it runs.
        Host.Start("level01", true);
        var cam = Get<FollowCamera>("Player/Camera");
        Assert.Equal(FollowCamera.CAMERAMODE.SHOWSCREEN, cam.cameraMode);
        Assert.False(Active("PlayerControllers"));
        Assert.True(Active("UI/GameLayer"));
        var music = Get<AudioSource>("MusicControl");
        Assert.True(music.isPlaying); Assert.Equal("Game", music.clip.name);
        Do("wait 1");
        Assert.InRange(cam.transform.position.z, 20, 50);   // on its way from P0 (z 60) to P1 (z 20)
        // Engine force and engine volume stay at zero until Init; the log only has to show Init by
        // the 5 s mark.
        Assert.Equal(0, Heli.GetEngineForceValue());
        var engine = Get<AudioSource>(M);
        Assert.Equal(0, engine.volume);
        Do("wait 4");
        Assert.Contains("HeliPhysics Init", log);
        Assert.True(Active("PlayerControllers"));
        Assert.NotEqual(FollowCamera.CAMERAMODE.SHOWSCREEN, cam.cameraMode);
        Assert.InRange(Heli.GetEngineForceValue(), 0.3f, 0.99f);   // rising
        // Volume follows the engine force and pitch is volume plus 0.1: at full force that is 1
        // and 1.1, as the throttle test checks.
        Assert.Equal(Heli.GetEngineForceValue(), engine.volume, 3);
        Assert.Equal(0.1f + engine.volume, engine.pitch, 2);
    }

    [Fact]
    public void Throttle_slider_climbs_and_direction_pad_flies_forward_and_turns()
    {
        Level();
        var rotor = Host.Find(M + "/Rotors/MainRotor").transform.localEulerAngles.y;
        // Finger 0 drags the throttle slider from y 290 to y 450, and the climb input is expected
        // to pass 0.5.
        Do("touch start 0 192 290 ; wait 0.1 ; touch down 0 192 450 ; wait 1");
        Assert.True(Heli.upAndDown > 0.5f);
        Do("touch up 0 192 450 ; wait 0.5");
        Assert.Equal(0, Heli.upAndDown);
        Assert.True(Model.position.y > 2);
        Assert.NotEqual(rotor, Host.Find(M + "/Rotors/MainRotor").transform.localEulerAngles.y);
        Do("touch start 1 729 288 ; wait 0.1 ; touch down 1 729 350 ; wait 1");
        // Precision 1 rounds both values to one decimal place, so any input from 0.85 up to just
        // under 0.95 passes.
        Assert.Equal(0.9f, Heli.beforeAndAfterMove, 1);
        Assert.True(Model.position.z > 3);
        // The same finger moves 61 px right of its start with no vertical offset, so the drag is
        // now purely sideways and turns the craft.
        Do("touch down 1 790 288 ; wait 1");
        Assert.True(Heli.horizontalRotate > 0.5f);
        Assert.InRange(Model.eulerAngles.y, 20, 180);
        Do("touch up 1 790 288 ; wait 0.1");
        Assert.Equal(0, Heli.horizontalRotate); Assert.Equal(0, Heli.beforeAndAfterMove);
        var engine = Get<AudioSource>(M);   // the engine sound at full force
        Assert.True(engine.isPlaying);
        Assert.Equal(1f, engine.volume, 2); Assert.Equal(1.1f, engine.pitch, 2);
    }

    [Fact]
    public void Joysticks_climb_fly_forward_and_turn()
    {
        Level();
        Do("stick EasyJoystickLeft 0 1 ; wait 1");
        Assert.True(Model.position.y > 2);
        Do("stick EasyJoystickLeft end ; wait 0.1");
        Assert.Equal(0, Heli.upAndDown);
        Do("stick EasyJoystickRight 0 1 ; wait 1");
        Assert.True(Model.position.z > 3);
        Do("stick EasyJoystickRight 1 0 ; wait 1");
        Assert.InRange(Model.eulerAngles.y, 30, 90);
        Do("stick EasyJoystickRight end ; wait 0.1");
        Assert.Equal(0, Heli.horizontalRotate); Assert.Equal(0, Heli.beforeAndAfterMove);
    }

    [Fact]
    public void Tilt_from_the_pose_at_start_and_after_recalibration_turns_and_flies_back()
    {
        Host.Start("MainScene");
        Do("tilt 0 -1 0 ; load level01 ; wait 6 ; tilt 0.5 -0.866 0 ; wait 0.5");   // the pose at start is the neutral one
        // The new pose, 0.5 -0.866 0, is 30 degrees off the neutral 0 -1 0 (sin 30 is 0.5), and
        // the full turn input of 1 is expected from it.
        Assert.Equal(1, Heli.horizontalRotate, 2);
        Assert.InRange(Model.eulerAngles.y, 10, 90);
        Do("guiclick 10 130 ; wait 0.1");   // Start: the tilted pose is neutral now
        Assert.Equal(0, Heli.horizontalRotate, 2);
        Do("tilt 0.5 -0.866 0.5 ; wait 1");
        Assert.Equal(-1, Heli.beforeAndAfterMove, 2);
        Assert.Equal(0, Heli.horizontalRotate, 2);
        Assert.True(Vector3.Dot(Host.Find(M).rigidbody.velocity, Model.forward) < -3);
    }

    [Fact]
    public void Camera_orbits_zooms_follows_gyro_and_switches_to_cockpit()
    {
        Level();
        var cam = Get<FollowCamera>("Player/Camera");
        // Finger 2 starts away from both sticks and moves by (100, -50) px before lifting, which
        // is expected to orbit the camera on both axes.
        Do("touch start 2 480 500 ; wait 0.1 ; touch down 2 580 450 ; wait 0.1 ; touch up 2 580 450 ; wait 0.1");
        Assert.True(cam.x > 10 && cam.y > 5);
        Do("pinch out 60 ; wait 0.1");
        Assert.Equal(13, cam.distance, 3);
        Do("pinch out 600 ; pinch in 60 ; wait 0.1");
        Assert.Equal(7, cam.distance, 3);
        var x = cam.x;
        // A small turn about y: 0.1 squared plus 0.995 squared is 1.000025, close to unit length.
        Do("gyro 0 0.1 0 0.995 ; wait 0.1");
        Assert.NotEqual(x, cam.x);
        Do("click UI/GameLayer/View ; wait 0.5");
        Assert.False(Get<MeshRenderer>(M + "/Outer").enabled);
        Assert.True(Active(M + "/Inner"));
        Assert.Equal("CameraPoint", cam.transform.parent.name);
        Do("click UI/GameLayer/View ; wait 0.5");
        Assert.True(Get<MeshRenderer>(M + "/Outer").enabled);
        Assert.False(Active(M + "/Inner"));
        Assert.Equal("Player", cam.transform.parent.name);
    }

    [Fact]
    public void Flying_the_apertures_in_order_turns_the_pad()
    {
        Level();
        var pad = Get<MeshRenderer>("Parking/Paring_plan");
        Assert.Equal("ParkingStart", pad.sharedMaterial.name);
        Do(Route);
        // One entry is recorded for each aperture flown, with one Aperture clip per pass.
        Assert.Equal(3, Get<RoateControl>("roate").m_array.Count);
        Assert.Equal(3, Played("Aperture"));
        Assert.Equal("ParkingEnd", pad.sharedMaterial.name);
    }

    [Fact]
    public void Landing_after_route_completes_level_lights_stars_saves_and_reports()
    {
        Level(true);
        Do(Route + " ; trigger enter PurpleDiamond " + M + " ; " + Land);
        Assert.True(Active("UI/LevelUpLayer"));
        Assert.False(Active("UI/GameLayer")); Assert.False(Active("PlayerControllers"));
        // Landing leaves heliModel under Parking, found there by path, with its Rigidbody gone.
        Assert.Null(Host.Find("Parking/heliModel").rigidbody);   // parked: no longer flies
        Do("wait 0.6");
        // The stars light one at a time: at 0.6 s only the first is on, and at 1.2 s all three are
        // on, with one Star clip each.
        Assert.Equal(new[] { "StarOn", "StarOff", "StarOff" }, new[] { 0, 1, 2 }.Select(i => Sprite("UI/LevelUpLayer/Star" + i + "/Sprite")));
        Do("wait 0.6");
        Assert.All(new[] { 0, 1, 2 }, i => Assert.Equal("StarOn", Sprite("UI/LevelUpLayer/Star" + i + "/Sprite")));
        Assert.Equal(3, Played("Star"));
        // level01 is stored under the suffix 0_0 and level02 under 0_1: the finished level's state
        // becomes 2 and the next level's becomes 1.
        Assert.Equal(2, PlayerPrefs.GetInt("levelState_onlevel_0_0"));
        Assert.Equal(1, PlayerPrefs.GetInt("levelState_onlevel_0_1"));
        Assert.Equal(3, PlayerPrefs.GetInt("stars_onlevel_0_0"));
        Assert.Contains(log, l => l.EndsWith("GC_ReportScore(1, \"Level\", 0)"));
        Assert.Contains(log, l => l.EndsWith("GC_ReportScore(3, \"Star\", 0)"));
    }

    [Fact]
    public void Landing_before_route_warns_then_fades()
    {
        Level();
        Do(Land + " ; wait 0.1");
        Assert.True(Active("UI/WarnLayer"));
        Assert.StartsWith("No Stopping", Get<UILabel>("UI/WarnLayer/Label").text);
        Assert.False(Active("UI/LevelUpLayer"));
        Do("wait 4");
        // At 4.1 s after landing the panel is part-way through its fade, and at 5.2 s it is
        // hidden.
        Assert.InRange(Get<UIPanel>("UI/WarnLayer").alpha, 0.01f, 0.9f);
        Do("wait 1.1");
        Assert.False(Active("UI/WarnLayer"));
    }

    [Fact]
    public void Hard_landing_rotor_strike_and_side_hit_end_the_game()
    {
        Level();
        Do("collide " + M + " Ground 0 -8 0");
        // Twice the truncated speed of 8 is 16, so 100 becomes 84, and the craft is now Damaged.
        Assert.Equal(84, Hp);
        // A rotor touching the house plays the rotor's Hit particles and costs more hp, but not
        // enough to end the game.
        Do("trigger stay " + M + "/Rotors/MainRotor House 0.5");
        Assert.True(Get<ParticleSystem>(M + "/Rotors/MainRotor/Hit").isPlaying);
        Assert.True(Hp < 84);
        Assert.False(Active("UI/OverLayer"));
        // A contact not on the underside costs 100, taking hp from below 84 to 0, which ends the
        // game once.
        Do("collide " + M + " House 10 0 0 ; wait 0.1");
        Assert.Equal(0, Hp);
        Assert.True(Active("UI/OverLayer")); Assert.False(Active("UI/GameLayer"));
        Assert.Equal(1, Played("GameOver"));
        Assert.False(Get<AudioSource>("MusicControl").isPlaying);
    }

    [Fact]
    public void After_the_level_Share_sends_message_and_Next_loads_next_level()
    {
        Level(true);
        Do(Route + " ; trigger enter PurpleDiamond " + M + " ; " + Land + " ; wait 1.5 ; click UI/LevelUpLayer/Share");
        // The share text names the game and the level in chapter-level form with the star count.
        Assert.Contains(log, l => l.Contains("UM_OpenShare(\"<Emergency Landing 3D>") && l.Contains("level 1-1, I got 3stars"));
        Do("click UI/LevelUpLayer/Next ; wait 0.1");
        Assert.Equal("level02", Application.loadedLevelName);
        Assert.True(Active("UI/GameLayer"));
    }

    [Fact]
    public void Hint_step_shows_level_message_and_stick_hint_then_fades()
    {
        Level();
        Do("trigger enter Steps/Step1 " + M + " ; wait 0.1");
        Assert.True(Active("UI/TutorialWarnLayer"));
        Assert.Equal("Sliding 'right stick' upwards to speed up.", Get<UILabel>("UI/TutorialWarnLayer/Label").text);
        Assert.False(Active("Steps/Step1"));
        // The host's show command prints the GUI that was drawn, and the stick hint is expected
        // among it.
        Assert.Contains("PadTeach", Do("show"));
        Do("wait 3.5");
        // At 3.6 s the panel is fading, and by 5.6 s it is hidden.
        Assert.InRange(Get<UIPanel>("UI/TutorialWarnLayer").alpha, 0.01f, 0.95f);
        Do("wait 2");
        Assert.False(Active("UI/TutorialWarnLayer"));
    }

    [Fact]
    public void Rotor_wash_raises_dust_near_ground_and_spray_over_water()
    {
        Level();
        ParticleEmitter E(string n) => Get<ParticleEmitter>(M + "/Smoke/" + n);
        Do("stick EasyJoystickLeft 0 1 ; wait 0.5 ; stick EasyJoystickLeft end ; wait 0.3");
        // Just after a low climb, dust and leaves emit over land while spray stays off.
        Assert.True(E("Dust").minEmission > 0 && E("Leaves").maxEmission > 0);
        Assert.Equal(0, E("Spray").maxEmission);
        // At x 80 the model is over water: spray emits and is placed on the water surface at y 0.
        Do("set " + M + " Transform position 80,3,40 ; wait 0.2");
        Assert.True(E("Spray").minEmission > 40);
        Assert.Equal(0, E("Spray").transform.position.y, 1);
        Do("set " + M + " Transform position 0,30,40 ; wait 0.2");
        Assert.All(new[] { "Dust", "Leaves", "Spray" }, n => Assert.Equal(0, E(n).maxEmission));
        // With waterFace cleared, low flight still raises dust, and climbing out of range must not
        // log a NullReference.
        Do("set " + M + "/Smoke SmokeController waterFace null ; set " + M + " Transform position 0,3,40 ; wait 0.2");   // no spray emitter
        Assert.True(E("Dust").minEmission > 0);
        Do("set " + M + " Transform position 0,30,40 ; wait 0.2");
        Assert.DoesNotContain(log, l => l.Contains("NullReference"));
    }

    [Fact]
    public void Tutorial_steps_through_sticks_diamond_and_pad_to_finish_and_retry()
    {
        Host.Start("level0-0");
        Do("wait 6");
        Assert.Equal(Step.Forward, TutorialStep);
        Assert.Contains("right joystick up", Get<UILabel>("UI/StepLayer/Message").text);
        // Each hold lasts 1.7 s, past the 1.5 s hint timer. The release and 0.6 s wait give the
        // tutorial time to move to the listed next step.
        foreach (var (stick, axis, next) in new[] { ("Right", "0 1", Step.Back), ("Right", "0 -1", Step.Left), ("Right", "-1 0", Step.Right),
            ("Right", "1 0", Step.Down), ("Left", "0 -1", Step.PickUp) })
        {
            Do($"stick EasyJoystick{stick} {axis} ; wait 1.7 ; stick EasyJoystick{stick} end ; wait 0.6");
            Assert.Equal(next, TutorialStep);
        }
        Do("trigger enter PurpleDiamond " + M + " ; wait 0.6");
        Assert.Equal(Step.Landing, TutorialStep);
        Assert.Equal("ParkingEnd", Get<MeshRenderer>("Parking/Paring_plan").sharedMaterial.name);
        // The pad only needs to be entered here: in the tutorial no touchdown contact is sent.
        Do("trigger stay Parking/Paring_plan " + M + " ; wait 0.6");
        Assert.True(Active("UI/OverLayer")); Assert.False(Active("UI/StepLayer"));
        Assert.Equal("Finish_ENG", Sprite("UI/OverLayer/Message"));
        Do("click UI/OverLayer/Retry ; wait 0.2");
        Assert.Equal("level0-0", Application.loadedLevelName);
        Assert.Contains(log, l => l == "LoadingScene : level0-0");
    }

    // ---- the rules ----
    // ParkingController: the pad completes the level only once the route is flown and the craft has touched down.
    [Theory]
    [InlineData(3, true, true, false)]
    [InlineData(3, false, false, false)]
    [InlineData(2, true, false, true)]
    public void Landing_on_pad_completes_level_only_after_full_route_and_touchdown(int apertures, bool touched, bool levelUp, bool warn)
    {
        // Three cases: the full route with touchdown gives level up; the full route without
        // touchdown gives neither layer and keeps the controls; two apertures with touchdown gives
        // the warning.
        Level();
        Do(string.Join(" ; ", Route.Split(" ; ").Take(apertures * 2)));
        Do(OnPad + (touched ? Touch : "") + PadStay + " ; wait 0.1");
        Assert.Equal(levelUp, Active("UI/LevelUpLayer"));
        Assert.Equal(warn, Active("UI/WarnLayer"));
        Assert.Equal(!levelUp, Active("PlayerControllers"));
    }

    [Fact]
    public void Landing_in_a_level_without_a_route_completes_it()
    {
        Level();
        // Turning roate off and adding a ParkingController on a new Parking/Pad2 gives a pad with
        // no route to wait for.
        Do("set roate GameObject active false ; new Parking/Pad2 ParkingController ; wait 0.1 ; " + OnPad + Touch + "trigger stay Parking/Pad2 " + M + " ; wait 0.1");
        Assert.True(Active("UI/LevelUpLayer"));
    }

    // HeliLand: underside contacts over 5 cost twice the truncated speed; slower ones end the game only when
    // Damaged and off the pad; a contact not on the underside costs 100.
    [Theory]
    [InlineData("collide M Ground 0 -7.9 0", 86, false)]
    [InlineData("collide M Ground 0 -5 0", 100, false)]
    [InlineData("collide M Ground 0 -8 0 ; collide M Ground 0 -2 0", 84, true)]
    [InlineData("collide M Ground 0 -8 0 ; trigger stay M Parking/Paring_plan ; collide M Ground 0 -2 0", 84, false)]
    [InlineData("collide M Ground 0 -8 0 ; trigger stay M Parking/Paring_plan ; trigger exit M Parking/Paring_plan ; collide M Ground 0 -2 0", 84, true)]
    [InlineData("collide M House 3 0 0", 0, true)]
    public void HeliLand_judges_touchdown_speed_pad_and_side(string hits, int hp, bool over)
    {
        Level();
        // Each " M " is replaced by the model path. Worked: -7.9 truncates to 7 and costs 14,
        // giving 86; -5 is not over 5, so hp stays 100; -8 costs 16 and marks Damaged, so a later
        // slow touch ends the game off the pad but not on it, and does again after the exit. A
        // side contact costs 100.
        Do(hits.Replace(" M ", " " + M + " ") + " ; wait 0.1");
        Assert.Equal(hp, Hp);
        Assert.Equal(over, Active("UI/OverLayer"));
        // Every case, damaging or not, is expected to set the hit flag.
        Assert.True(Get<HeliLand>(M).hit);
    }

    // DamageManager: every hit marks the craft Damaged; at zero the game ends, once, and later hits do nothing.
    [Fact]
    public void DamageManager_marks_damaged_and_ends_game_once_at_zero()
    {
        Level();
        Assert.Equal(HeliPhysics.HeliState.Normal, Heli.heliState);
        const string Body = "collide " + M + "/BodyCollider House 5 0 0 ; ";
        Do(Body + "wait 0.1");
        // Each body hit costs 20: one hit takes 100 to 80, three more take it to 20, and the fifth
        // reaches 0.
        Assert.Equal(80, Hp);
        Assert.Equal(HeliPhysics.HeliState.Damaged, Heli.heliState);
        Do(Body + Body + Body + "wait 0.1");
        Assert.Equal(20, Hp);
        Assert.False(Active("UI/OverLayer"));
        Do(Body + "wait 0.1");
        Assert.Equal(0, Hp);
        Assert.True(Active("UI/OverLayer"));
        Do(Body + "trigger stay " + M + " Water ; wait 0.1");
        Assert.Equal(0, Hp);
        Assert.Equal(1, Played("GameOver"));
        // Six body hits and a water contact are sent in all, but only five ApplyDamage lines are
        // expected.
        Assert.Equal(5, log.Count(l => l.StartsWith("ApplyDamage")));
    }

    // LevelUpLayer: one star for landing, one for the purple diamond, one for finishing in time; that many light and are saved.
    [Theory]
    [InlineData(false, true, 2)]
    [InlineData(true, false, 2)]
    [InlineData(false, false, 1)]
    public void LevelUpLayer_counts_base_diamond_and_in_time_stars(bool diamond, bool inTime, int stars)
    {
        Level();
        Do("set UI/LevelUpLayer LevelUpLayer finishInTime " + inTime);
        // Stars are one for landing, plus one for the diamond and one for finishing in time: a
        // diamond without in-time gives 2, in-time alone gives 2, neither gives 1.
        Do(Route + (diamond ? " ; trigger enter PurpleDiamond " + M : "") + " ; " + Land + " ; wait 1.5");
        Assert.Equal(diamond, Get<UISprite>("UI/LevelUpLayer/Purple").enabled);
        Assert.Equal(inTime, Get<UISprite>("UI/LevelUpLayer/InTime").enabled);
        Assert.Equal(stars, new[] { 0, 1, 2 }.Count(i => Sprite("UI/LevelUpLayer/Star" + i + "/Sprite") == "StarOn"));
        Assert.Equal(stars, PlayerPrefs.GetInt("stars_onlevel_0_0"));
    }

    // LevelUpButtons: Retry (after a crash) replays the level, Menu (after finishing) returns to the chapter panel, via LoadingScene.
    [Theory]
    [InlineData("collide " + M + " House 10 0 0", "UI/OverLayer/Retry", "level01", "UI/GameLayer")]
    [InlineData(Route + " ; " + Land + " ; wait 1.5", "UI/LevelUpLayer/Menu", "MainScene", "UI/Space")]
    public void LevelUpButtons_Retry_replays_and_Menu_returns_to_chapter_panel(string play, string button, string scene, string shown)
    {
        Level();
        // The click waits until the crash or landing has shown its layer, and the scene change
        // goes through LoadingScene.
        Do(play + " ; wait 0.1 ; click " + button + " ; wait 0.1");
        Assert.Equal(scene, Application.loadedLevelName);
        Assert.True(Active(shown));
        Assert.Contains("LoadingScene : " + scene, log);
    }

    // HeliControlEvent: an axis wins when it is over twice the other, else both act; the left stick zeroes the
    // losing axis, the right stick leaves it; releasing a stick zeroes its two inputs.
    [Theory]
    [InlineData("EasyJoystickLeft", 0.8f, 0.3f, 0.8f, 0f)]
    [InlineData("EasyJoystickLeft", 0.3f, -0.8f, 0f, -0.8f)]
    [InlineData("EasyJoystickLeft", -0.6f, 0.5f, -0.6f, 0.5f)]
    [InlineData("EasyJoystickRight", 0.8f, 0.3f, 0.8f, 1f)]
    [InlineData("EasyJoystickRight", 0.3f, -0.8f, 0f, -0.8f)]
    [InlineData("EasyJoystickRight", -0.6f, 0.5f, -0.6f, 0.5f)]
    public void HeliControlEvent_stick_dominance_and_release(string stick, float x, float y, float sideOrTurn, float upOrForward)
    {
        Level();
        bool left = stick == "EasyJoystickLeft";
        (float, float) Inputs() => left ? (Heli.horizontalMove, Heli.upAndDown) : (Heli.horizontalRotate, Heli.beforeAndAfterMove);
        // Pushing 0 1 first leaves a known earlier value. Worked: 0.8 is over twice 0.3, so x
        // wins; the left stick zeroes y, giving (0.8, 0), while the right stick keeps the earlier
        // 1. With 0.6 against 0.5 neither axis wins, so both act.
        Do($"stick {stick} 0 1 ; wait 0.1 ; stick {stick} {x} {y} ; wait 0.1");
        Assert.Equal((sideOrTurn, upOrForward), Inputs());
        Do($"stick {stick} end ; wait 0.1");
        Assert.Equal((0f, 0f), Inputs());
    }

    // HeliControlEvent: a direction held 1.5 s in all (released gaps not counted) fires its GameCallUI hint,
    // which moves the tutorial on; holding the opposite way or the other axis restarts it; a diagonal runs both timers.
    [Theory]
    [InlineData("stick EasyJoystickRight 0 1 ; wait 1.3", Step.Forward)]
    [InlineData("stick EasyJoystickRight 0 1 ; wait 1.6", Step.Back)]
    [InlineData("stick EasyJoystickRight 0 1 ; wait 0.8 ; stick EasyJoystickRight end ; wait 2 ; stick EasyJoystickRight 0 1 ; wait 0.5", Step.Forward)]
    [InlineData("stick EasyJoystickRight 0 1 ; wait 0.8 ; stick EasyJoystickRight end ; wait 0.5 ; stick EasyJoystickRight 0 1 ; wait 0.8", Step.Back)]
    [InlineData("stick EasyJoystickRight 0 1 ; wait 1 ; stick EasyJoystickRight 0 -1 ; wait 0.2 ; stick EasyJoystickRight 0 1 ; wait 1", Step.Forward)]
    [InlineData("stick EasyJoystickRight 0.6 0.5 ; wait 1.6", Step.Back)]
    [InlineData("stick EasyJoystickRight 0 1 ; wait 1 ; stick EasyJoystickRight 0.8 0.3 ; wait 0.2 ; stick EasyJoystickRight 0 1 ; wait 1", Step.Forward)]
    public void HeliControlEvent_hold_timer_fires_hint_after_one_and_a_half_seconds(string holds, Step after)
    {
        Host.Start("level0-0");
        // Worked: 1.3 s is short of 1.5; 0.8 + 0.8 across a release reaches 1.6 and fires; a 0.2 s
        // opposite push or a sideways-dominant 0.8 0.3 restarts the count, leaving only 1 s; the
        // 0.6 0.5 diagonal runs both timers for 1.6 s.
        Do("wait 6 ; " + holds);
        Assert.Equal(after, TutorialStep);
    }

    // RoateControl: only the next aperture counts, within reach; with no apertures the route is done from the start.
    [Fact]
    public void RoateControl_counts_only_the_next_aperture_within_reach()
    {
        Level();
        var route = Get<RoateControl>("roate");
        // Moves the model, gives the route a tick, and returns how many apertures it has counted.
        int After(string pos) { Do("set " + M + " Transform position " + pos + " ; wait 0.1"); return route.m_array.Count; }
        Assert.Equal(0, After("0,8,30"));    // Aperture1 first: not yet
        Assert.Equal(0, After("0,6,11"));    // 4 m short of Aperture0
        Assert.Equal(1, After("0,6,13"));
        Assert.Equal(1, After("0,6,45"));    // Aperture2 before Aperture1
        Assert.Equal(2, After("0,8,30"));
        Assert.Equal("ParkingStart", Get<MeshRenderer>("Parking/Paring_plan").sharedMaterial.name);
        Assert.Equal(3, After("0,6,45"));
        // A RoateControl with no apertures has m_num 0 and an empty list, so its route is complete
        // at once and logs no error.
        Do("new Empty RoateControl ; wait 0.1");
        var none = Get<RoateControl>("Empty");
        Assert.Equal(0, none.m_num);
        Assert.Equal(none.m_num, none.m_array.Count);
        Assert.DoesNotContain(log, l => l.StartsWith("Error"));
    }

    // HeliPhysics: nothing moves before Init; the engine force then rises to full, which hovers; OnLevelUp
    // stops the engine, drops the inputs and the craft sinks.
    [Fact]
    public void HeliPhysics_engine_starts_at_Init_hovers_at_full_force_and_stops_at_level_up()
    {
        Host.Start("level01");
        // Before Init, a full climb input leaves the force at 0 and the model resting at y 0.5.
        Do("set Player HeliPhysics upAndDown 1 ; wait 2");
        Assert.Equal(0, Heli.GetEngineForceValue());
        Assert.Equal(0.5f, Model.position.y, 2);
        Do("set Player HeliPhysics upAndDown 0 ; wait 2");
        Assert.InRange(Heli.GetEngineForceValue(), 0.1f, 0.9f);
        Do("wait 2 ; set " + M + " Transform position 0,10,0 ; wait 2");
        // At full force the model, placed at y 10, holds its height to the nearest metre.
        Assert.Equal(1, Heli.GetEngineForceValue());
        Assert.Equal(10, Model.position.y, 0);
        Do("send Player OnLevelUp ; set Player HeliPhysics upAndDown 1 ; wait 1");
        // After OnLevelUp the force falls to about half within 1 s, and the craft sinks despite
        // the climb input.
        Assert.InRange(Heli.GetEngineForceValue(), 0.4f, 0.6f);
        Assert.True(Model.position.y < 9.5f);
        Do("send Player Init ; wait 0.5");
        Assert.True(Heli.GetEngineForceValue() < 0.4f);
    }
}
