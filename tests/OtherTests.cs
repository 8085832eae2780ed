// Older in-level UI (MissionScene), weapons and scene pieces (host-only scene "Demo").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class OtherTests
{
    /// <summary>
    /// Each helper reads the scene by path at the moment it is called, so every assertion sees the
    /// state left by the last Host.Do.
    /// </summary>
    static string Label(string path) => Host.Get<UILabel>(path).text;
    static string Sprite(string path) => Host.Get<UISprite>(path).spriteName;
    /// <summary>
    /// A path that resolves to nothing yields false rather than throwing, so a missing panel counts
    /// as hidden.
    /// </summary>
    static bool Shown(string path) => Host.Find(path)?.activeInHierarchy == true;
    /// <summary>
    /// Names must match exactly, so spawned copies are counted by their "(Clone)" suffix.
    /// </summary>
    static int Count(string name) => EngineHost.Objects.Count(g => g.name == name);
    static string Hud(string name) => Host.Get<GUIText>("Hud/" + name).text;
    static MyHeliWeaponLauncher Gun(string name) => Host.Get<MyHeliWeaponLauncher>("Heli/" + name);
    /// <summary>
    /// The "R" round-trip format with the invariant culture makes the wait command receive exactly
    /// one frame length, with a dot separator whatever the machine culture.
    /// </summary>
    static readonly string Frame = EngineHost.FrameTime.ToString("R", CultureInfo.InvariantCulture);
    /// <summary>
    /// One full Fire2 press: down, held 0.1 s, then up.
    /// </summary>
    const string Fire2 = "button Fire2 down ; wait 0.1 ; button Fire2 up";

    // ---- jobs ----

    [Fact]
    public void Info_window_freezes_time_then_OK_counts_down_from_9_to_the_lose_menu()
    {
        Host.Start("MissionScene");
        // At 0.1 s the info window is not up yet; after 5.1 s in total it is.
        Host.Do("wait 0.1");
        Assert.False(Shown("UI/Info"));
        Host.Do("wait 3 ; wait 2");
        Assert.True(Shown("UI/Info"));
        Assert.Equal("Level - 0", Label("UI/Info/Title"));
        // While the window is open time is frozen, so the counter still shows its start value of
        // 9.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("9", Label("UI/Time"));
        // Two whole seconds pass after OK, so 9 drops two ticks to 7.
        Host.Do("click UI/Info/OK ; wait 2.1");
        Assert.False(Shown("UI/Info"));
        Assert.True(Shown("PlayerController"));
        Assert.Equal("7", Label("UI/Time"));
        // The remaining 7 ticks bring the counter to 0, and the lose menu replaces the main menu.
        Host.Do("wait 7");
        Assert.True(Shown("UI/Lose"));
        Assert.False(Shown("UI/MainMenu"));
        Assert.Equal("0", Label("UI/Time"));
    }

    [Fact]
    public void Pause_stops_the_countdown_Continue_resumes_buttons_speak_Chinese_and_load_their_scenes()
    {
        Host.Start("MissionScene");
        // The language is set before the reload so the freshly loaded pause buttons take the
        // Chinese texts.
        GameConfig.nLanguage = Language.Chinese;   // a phone in Chinese
        // About one second runs after OK, giving 8; the 2 s spent paused must not tick, and the
        // time label is hidden meanwhile.
        Host.Do("load MissionScene ; wait 3.1 ; click UI/Info/OK ; wait 1.1 ; click UI/MainMenu/Pause ; wait 2");
        Assert.True(Shown("UI/Pause"));
        Assert.False(Shown("UI/Time"));
        Assert.Equal("8", Label("UI/Time"));
        Assert.Equal(new[] { "继续", "重玩", "退出", "开始游戏", "教    学" },
            new[] { "Continue", "Restart", "Quit", "Start", "Tutorial" }.Select(b => Label("UI/Pause/" + b + "/Label")));
        // After Continue, 1.1 s brings one more tick, 8 to 7.
        Host.Do("click UI/Pause/Continue ; wait 1.1");
        Assert.False(Shown("UI/Pause"));
        Assert.Equal("7", Label("UI/Time"));
        // Quit and Start reload MissionScene, while Restart and Tutorial load level0-0.
        foreach (var (button, scene) in new[] { ("Quit", "MissionScene"), ("Restart", "level0-0"), ("Start", "MissionScene"), ("Tutorial", "level0-0") })
        {
            // Every round reloads the mission, so each button starts from the same paused state.
            Host.Do("load MissionScene ; wait 3.1 ; click UI/Info/OK ; wait 1.1 ; click UI/MainMenu/Pause ; wait 0.1 ; click UI/Pause/" + button + " ; wait 0.1");
            Assert.Equal(scene, Application.loadedLevelName);
            Assert.False(Shown("UI/Pause"));
        }
    }

    [Fact]
    public void Teaching_prompts_follow_the_matching_calls_to_the_end_layer_shown_and_hidden_by_TestShow_TestHide()
    {
        Host.Start("MissionScene");
        Host.Do("wait 3.1");
        // The step prompts stay hidden until OK is clicked.
        Assert.False(Shown("UI/Teach/Steps"));
        Host.Do("click UI/Info/OK ; wait 1.1");
        Assert.Equal("teach1", Label("UI/Teach/Steps/Label"));
        var calls = new[] { "MoveUpCallUI", "MoveForwardCallUI", "MoveBackCallUI", "RotateToLeftCallUI", "RotateToRightCallUI", "MoveDownCallUI", "ObtainPurpleDiamond", "ToCertainPosition" };
        // Call i moves the prompt to teach(i+2), e.g. MoveUpCallUI at i = 0 gives teach2; the
        // eighth call (i = 7) shows TEACH_Max.
        for (int i = 0; i < calls.Length; i++)
        {
            Host.Do("send UI/Teach " + calls[i]);
            Assert.Equal(i == 7 ? "TEACH_Max" : "teach" + (i + 2), Label("UI/Teach/Steps/Label"));
        }
        // Destroying the target closes the step prompts and opens the end layer.
        Host.Do("send UI/Teach OnTargetDestroyedCallUI");
        Assert.False(Shown("UI/Teach/Steps"));
        Assert.True(Shown("UI/Teach/End"));
        Assert.Equal("Congratulations, you have\n learned all the operations.", Label("UI/Teach/End/Info"));
        Assert.Equal("Practice", Label("UI/Teach/End/Practice/Label"));
        Host.Do("click UI/Teach/TestHide");
        Assert.False(Shown("UI/Teach/End"));
        Host.Do("click UI/Teach/TestShow");
        Assert.True(Shown("UI/Teach/End"));
    }

    [Fact]
    public void Music_and_sound_buttons_swap_their_images()
    {
        Host.Start("MissionScene");
        // One click on Music turns only the music image off.
        Host.Do("wait 3.1 ; click UI/Info/OK ; click UI/MainMenu/Pause ; wait 0.1 ; click UI/Pause/Music");
        Assert.Equal(("music_off", "sound_on"), (Sprite("UI/Pause/Music/Background"), Sprite("UI/Pause/Sound/Background")));
        // Each button toggles only its own image, so Sound then Music gives music on and sound
        // off.
        Host.Do("click UI/Pause/Sound ; click UI/Pause/Music");
        Assert.Equal(("music_on", "sound_off"), (Sprite("UI/Pause/Music/Background"), Sprite("UI/Pause/Sound/Background")));
    }

    [Fact]
    public void Guns_fire_while_held_a_missile_flies_after_the_cool_down_reload_refills_explosions_push_and_scatter()
    {
        Host.Start("Demo");
        // Fire1 is held for 0.5 s.
        Host.Do("wait 0.1 ; button Fire1 down ; wait 0.5 ; button Fire1 up ; wait 0.1");
        // Each side drops from 30 to 27, three shots per gun, which is why six bullets exist.
        Assert.Equal(("左边子弹数量还剩：27", "右边子弹数量还剩：27"), (Hud("BulletsL"), Hud("BulletsR")));
        var bullets = EngineHost.Objects.Where(g => g.name == "Bullet(Clone)").ToList();
        Assert.Equal(6, bullets.Count);
        // Every bullet is ahead of the heli and flying forward at over 70 units per second.
        Assert.All(bullets, b => Assert.True(b.transform.position.z > 5 && b.rigidbody.velocity.z > 70));
        // Fire2 right after the start does nothing because the missile cool-down has not run out.
        Host.Do(Fire2);
        Assert.Equal(0, Count("Missile(Clone)"));
        // After 3 s the first missile leaves from the left launcher.
        Host.Do("wait 3 ; " + Fire2 + " ; wait 0.5");
        Assert.Equal("左边导弹数量还剩：3", Hud("MissilesL"));
        // The shared missile count drops by one to 49.
        Assert.Equal(49, HeliSystem.missilesNumber);
        var missile = EngineHost.Objects.Single(g => g.name == "Missile(Clone)");
        Assert.True(missile.rigidbody.velocity.z > 10 && missile.transform.position.z > 5);
        // Reload refills the left gun to 30 after about a second.
        Host.Do("send Heli/GunL Reload ; wait 1.1");
        Assert.Equal("左边子弹数量还剩：30", Hud("BulletsL"));
        // The missile is destroyed on contact, the explosion pushes the crate and throws five
        // debris pieces, which are gone within 2 s.
        Host.Do("collide Missile(Clone) Enemy1 0 0 16 ; wait 0.1");   // the missile hits near the Crate
        Assert.Equal(0, Count("Missile(Clone)"));
        Assert.True(Host.Get<Rigidbody>("Crate").velocity.magnitude > 1);
        Assert.Equal(5, Count("Debris(Clone)"));
        Host.Do("wait 2");
        Assert.Equal(0, Count("Debris(Clone)"));
    }

    [Fact]
    public void Fire2_through_WeaponsFire_and_Fire1_of_the_Input_Manager_through_WeaponController()
    {
        Host.Start("Demo");
        // With WeaponsController off and WeaponsFire on, Fire2 still fires the left rocket first,
        // leaving (3, 4).
        Host.Do("set Heli WeaponsController enabled false ; set Heli WeaponsFire enabled true ; wait 3 ; " + Fire2 + " ; wait 0.1");
        Assert.Equal((3, 4), (Gun("RocketL").Ammo, Gun("RocketR").Ammo));
        // Holding LeftControl for 0.5 s at one shot per 0.1 s fires five times, 30 down to 25.
        Host.Do("key LeftControl down ; wait 0.5 ; key LeftControl up ; wait 0.1");
        Assert.Equal(25, Gun("Gun").Ammo);   // FireRate 0.1
    }

    [Fact]
    public void Crosshair_aims_the_weapons_and_locks_the_nearest_enemy_in_range()
    {
        Host.Start("Demo");
        Host.Do("wait 0.1");
        // The aim point is well ahead of and above the heli.
        var aim = Host.Find("Aim").transform.position;
        Assert.True(aim.z > 40 && aim.y > 5);
        foreach (var w in new[] { "GunL", "GunR", "RocketL", "RocketR" })
        {
            var t = Host.Find("Heli/" + w).transform;
            // A dot product above 0.999 means each weapon points within about 2.6 degrees of the
            // aim point.
            Assert.True(Vector3.Dot(t.forward, (aim - t.position).normalized) > 0.999f, w);
            Assert.Equal("Enemy1", Gun(w).Target?.name);
        }
        // The locked target is labelled on screen with its name and distance.
        Assert.Contains(GUI.drawn, s => s.EndsWith("Enemy1 80m."));
        // Moving Enemy1 out to z 300 takes it out of range, so the lock passes to Enemy2 at 161 m.
        Host.Do("set Enemy1 Transform position 0,8,300 ; wait 0.1");
        Assert.Equal("Enemy2", Gun("GunL").Target?.name);
        Assert.Contains(GUI.drawn, s => s.EndsWith("Enemy2 161m."));
    }

    [Fact]
    public void Scene_pieces_boat_loops_pad_moves_camera_follows_keys_fly_zone_shows_config_and_rating_saved()
    {
        Host.Start("Demo", android: true);
        // Log lines are collected for the ad checks and the handler is removed in finally, so
        // later tests are not affected.
        var log = new List<string>();
        Action<string> h = log.Add;
        EngineHost.Logged += h;
        try
        {
            var boat = Host.Get<BoatMove>("Boat"); var pad = Host.Find("MovingPad").transform;
            var wps = new List<int> { boat.currentWpNum }; var corners = new List<int>();
            var route = new[] { new Vector3(30, 0, 40), new Vector3(40, 0, 40), new Vector3(40, 0, 60) };   // its start, then ParkingRoate's R0, R1
            // 600 steps of 0.1 s simulate 60 seconds while the boat's waypoint changes and the
            // pad's corners are recorded.
            for (int i = 0; i < 600; i++)
            {
                Host.Do("wait 0.1");
                if (boat.currentWpNum != wps.Last()) wps.Add(boat.currentWpNum);
                // At about 5 s the follow camera sits within 1.5 units of the point 3 up and 3
                // behind the boat in its own space.
                if (i == 50) Assert.InRange(Vector3.Distance(Host.Find("FollowCam").transform.position, boat.transform.TransformPoint(0, 3, -3)), 0, 1.5f);
                // A corner counts as reached when the pad is within 0.6 units of it, and a corner
                // is recorded only when it differs from the last one.
                var c = Array.FindIndex(route, r => Vector3.Distance(r, pad.position) < 0.6f);
                if (c >= 0 && (corners.Count == 0 || corners.Last() != c)) corners.Add(c);
            }
            // The boat passes waypoints 0 to 3 and then wraps back to 0.
            Assert.Equal(new[] { 0, 1, 2, 3, 0 }, wps.Take(5));
            // The pad goes R0, R1, back to its start and round again.
            Assert.Equal(new[] { 1, 2, 0, 1, 2 }, corners.Take(5));
            var body = Host.Find("Body").transform; var rotor = Host.Find("Body/Rotor01").transform.localRotation;
            // W held for 1 s moves the body about 5 units forward and turns the rotor.
            Host.Do("key W down ; wait 1 ; key W up ; wait 0.1");
            Assert.InRange(body.position.z, 4.5f, 5.5f);
            Assert.NotEqual(rotor, Host.Find("Body/Rotor01").transform.localRotation);
            // A half-second touch moves the fly camera forward past z 10.
            Host.Do("touch start 0 800 300 ; wait 0.5 ; touch up 0 800 300");
            Assert.True(Host.Find("FlyCam").transform.position.z > 10);
            // The stop zone's mesh is shown only while the crate is inside the trigger.
            Host.Do("trigger enter StopZone Crate");
            Assert.True(Host.Get<MeshRenderer>("StopZone").enabled);
            Host.Do("trigger exit StopZone Crate");
            Assert.False(Host.Get<MeshRenderer>("StopZone").enabled);
            // The banner setting is sent first and the log cleared, so only the insert call's
            // output is checked.
            Host.Do("new UMengMobclick UMengMobclick ; send UMengMobclick SetConfigParams adsmogoBanner|0");
            log.Clear();
            Host.Do("send UMengMobclick SetConfigParams adsmogoInsert|1");
            // A default of 9 tells a missing key apart from a stored 0.
            Assert.Equal((0, 1), (PlayerPrefs.GetInt("UMBanner", 9), PlayerPrefs.GetInt("UMInsert", 9)));
            Assert.Contains(log, l => l.EndsWith("AdsMogo_InitInsert()"));
            Assert.DoesNotContain(log, l => l.EndsWith("AdsMogo_InitBanner()"));
            // Rating stores the version and sets rated to 1.
            Host.Do("new PopUpRate PopUpRate ; send PopUpRate Rated yes");
            Assert.Equal(("1.0.1", 1), (PlayerPrefs.GetString("ratedVersion"), PlayerPrefs.GetInt("rated")));
        }
        finally { EngineHost.Logged -= h; }
    }

    // ---- rules ----

    [Fact]
    public void TimeController_waits_for_OK_ticks_once_a_second_however_often_begun_restarts_its_second_on_continue()
    {
        Host.Start("MissionScene");
        // With no OK, 10 s go by without a single tick.
        Host.Do("wait 10");
        Assert.Equal("9", Label("UI/Time"));
        // A second beginTimeReduce does not double the rate: 2.1 s still gives exactly two ticks.
        Host.Do("click UI/Info/OK ; send UI/Time beginTimeReduce ; wait 2.1");
        Assert.Equal("7", Label("UI/Time"));
        // Half a second of the running second is thrown away at pause; after Continue a full new
        // second is needed, so 0.8 s shows 7 and 1.1 s shows 6.
        Host.Do("wait 0.5 ; click UI/MainMenu/Pause ; wait 5 ; click UI/Pause/Continue ; wait 0.8");
        Assert.Equal("7", Label("UI/Time"));
        Host.Do("wait 0.3");
        Assert.Equal("6", Label("UI/Time"));
        // The last six ticks reach 0, the lose panel opens and the counter stays at 0.
        Host.Do("wait 9");
        Assert.Equal("0", Label("UI/Time"));
        Assert.True(Shown("UI/Lose"));
    }

    [Fact]
    public void TeachUI_each_prompt_advances_only_on_its_own_call()
    {
        Host.Start("MissionScene");
        Host.Do("wait 3.1 ; click UI/Info/OK ; wait 1.1");
        var calls = new[] { "MoveUpCallUI", "MoveForwardCallUI", "MoveBackCallUI", "RotateToLeftCallUI", "RotateToRightCallUI", "MoveDownCallUI", "ObtainPurpleDiamond", "ToCertainPosition", "OnTargetDestroyedCallUI" };
        for (int step = 0; step < calls.Length; step++)
        {
            var text = Label("UI/Teach/Steps/Label");
            // Every wrong call is sent before the right one, and none may change the text or hide
            // the prompts.
            foreach (var other in calls.Where((c, i) => i != step))
            {
                Host.Do("send UI/Teach " + other);
                Assert.Equal(text, Label("UI/Teach/Steps/Label"));
                Assert.True(Shown("UI/Teach/Steps"), other);
            }
            Host.Do("send UI/Teach " + calls[step]);
            // The ninth call closes the prompts for the end layer, so the text is only compared
            // for the first eight.
            if (step < 8) Assert.NotEqual(text, Label("UI/Teach/Steps/Label"));
        }
        Assert.True(Shown("UI/Teach/End"));
    }

    [Fact]
    public void MyHeliWeaponLauncher_fires_once_per_fire_period_from_its_outer_points_stops_when_empty_and_reload_refills_after_ReloadTime()
    {
        Host.Start("Demo");
        // An extra muzzle point at (-5, 9, 3) becomes the launcher's only outer point, so the
        // first missile appears there.
        Host.Do("wait 0.1 ; new Heli/RocketL/Outer0 ; set Heli/RocketL/Outer0 Transform position -5,9,3 ; set Heli/RocketL MyHeliWeaponLauncher MissileOuter Heli/RocketL/Outer0 ; send Heli/RocketL Shoot");
        Assert.Equal(new Vector3(-5, 9, 3), Host.Find("Missile(Clone)").transform.position);
        var l = Gun("RocketL");   // FireRate 0.5, Ammo 4
        // Shoot is sent every frame at 30 frames per second, e.g. 1.2 s gives 36 sends.
        void Hold(double s) { for (int i = 0; i < Math.Round(s * 30); i++) Host.Do("send Heli/RocketL Shoot ; wait " + Frame); }
        // After the first shot, the 0.5 s period allows two more in 1.2 s: three missiles and 4 -
        // 3 = 1 left.
        Hold(1.2);
        Assert.Equal((3, 1), (Count("Missile(Clone)"), l.Ammo));
        // One more shot empties the launcher and further sends fire nothing.
        Hold(2);
        Assert.Equal((4, 0), (Count("Missile(Clone)"), l.Ammo));
        // Half a second after Reload the ammo is still 0; by 1.1 s it has been refilled to 4, and
        // one shot leaves 3.
        Host.Do("send Heli/RocketL Reload ; wait 0.5 ; send Heli/RocketL Shoot");
        Assert.Equal((4, 0), (Count("Missile(Clone)"), l.Ammo));
        Host.Do("wait 0.6 ; send Heli/RocketL Shoot");
        Assert.Equal(3, l.Ammo);
        // An empty launcher does not fire unless InfinityAmmo is set, which lets it fire at 0.
        Host.Do("set Heli/RocketR MyHeliWeaponLauncher Ammo 0 ; send Heli/RocketR Shoot");
        Assert.Equal(0, Gun("RocketR").Ammo);
        var n = Count("Missile(Clone)");
        Host.Do("set Heli/RocketR MyHeliWeaponLauncher InfinityAmmo true ; send Heli/RocketR Shoot");
        Assert.Equal(n + 1, Count("Missile(Clone)"));
    }

    [Fact]
    public void WeaponsController_Fire2_alternates_sides_once_per_3s_cool_down_until_the_missiles_run_out()
    {
        Host.Start("Demo");
        (int, int) Ammo() => (Gun("RocketL").Ammo, Gun("RocketR").Ammo);
        // At 2.8 s the 3 s cool-down since the start is not over.
        Host.Do("wait 2.8 ; " + Fire2);
        Assert.Equal((4, 4), Ammo());
        // At about 3.2 s the left launcher fires and the cool-down HUD restarts just under 3.
        Host.Do("wait 0.3 ; " + Fire2);
        Assert.Equal((3, 4), Ammo());
        Assert.InRange(float.Parse(Hud("Cooldown"), CultureInfo.InvariantCulture), 2.7f, 3f);
        // 2.5 s later it is still cooling; after 3.1 s the right launcher fires, so the sides
        // alternate.
        Host.Do("wait 2.5 ; " + Fire2);
        Assert.Equal((3, 4), Ammo());
        Host.Do("wait 0.6 ; " + Fire2);
        Assert.Equal((3, 3), Ammo());
        Host.Do("wait 3.1 ; " + Fire2);
        Assert.Equal((2, 3), Ammo());
        // Three missiles fired take the shared count from 50 to 47.
        Assert.Equal(47, HeliSystem.missilesNumber);
        // With the shared count at zero, Fire2 no longer fires and its button is switched off.
        HeliSystem.missilesNumber = 0;
        Host.Do("wait 3.1 ; " + Fire2);
        Assert.Equal((2, 3), Ammo());
        Assert.False(Host.Get<EasyButton>("Buttons/Fire2").isActivated);
    }

    [Fact]
    public void A_missile_hit_explodes_on_anything_and_damages_only_a_target_tag()
    {
        Host.Start("Demo");
        // A hit on the untagged crate still explodes but leaves its hp at 100.
        Host.Do("new Enemy1 DamageManager ; new Crate DamageManager ; wait 3 ; " + Fire2 + " ; wait 0.5 ; collide Missile(Clone) Crate 0 0 16 ; wait 0.1");
        Assert.Equal((0, 1, 100), (Count("Missile(Clone)"), Count("MissileExplosion(Clone)"), Host.Get<DamageManager>("Crate").hp));
        // A hit on Enemy1 explodes too and takes 20 hp, leaving 80.
        Host.Do("wait 3 ; " + Fire2 + " ; wait 0.5 ; collide Missile(Clone) Enemy1 0 0 16 ; wait 0.1");
        Assert.Equal((0, 2, 80), (Count("Missile(Clone)"), Count("MissileExplosion(Clone)"), Host.Get<DamageManager>("Enemy1").hp));
    }

    [Fact]
    public void Crosshair_locks_the_nearest_tagged_target_inside_its_cone_and_range_and_lets_go_of_the_rest()
    {
        Host.Start("Demo");
        string Locked() => Gun("GunL").Target?.name;
        Host.Do("wait 0.1");
        Assert.Equal("Enemy1", Locked());   // 80 away; Enemy2, 161 away, is in range too
        Host.Do("set Enemy2 Transform position 0,8,60 ; wait 0.1");
        Assert.Equal("Enemy2", Locked());   // nearer than Enemy1 at 80
        Host.Do("set Enemy2 Transform position 45,8,40 ; wait 0.1");
        Assert.Equal("Enemy1", Locked());   // 60 away but 49 degrees off the view
        Host.Do("set Crate Transform position 0,8,20 ; wait 0.1");
        Assert.Equal("Enemy1", Locked());   // untagged
        // At 250 Enemy1 is out of range, so nothing is locked and no label is drawn.
        Host.Do("set Enemy1 Transform position 0,8,250 ; wait 0.1");
        Assert.Null(Locked());
        Assert.DoesNotContain(GUI.drawn, s => s.StartsWith("Label"));
    }

    [Fact]
    public void MeshAtlas_maps_UVs_into_the_sprite_rect_keeps_them_for_an_unknown_sprite_and_restores_the_original_when_disabled()
    {
        Host.Start("Demo");
        Host.Do("wait 0.1");
        // Uv(x, y) gives the four corners of a quarter-size square, since a 64-pixel sprite is
        // 0.25 of a 256-pixel atlas.
        var mf = Host.Get<MeshFilter>("MeshAtlas/Floor");
        Vector2[] Uv(float x, float y) => new[] { new Vector2(x, y), new Vector2(x + 0.25f, y), new Vector2(x, y + 0.25f), new Vector2(x + 0.25f, y + 0.25f) };
        // 64-pixel sprites in a 256 atlas, NGUI's y counted from the top: floor at (64,0), red at (64,64).
        Assert.Equal(Uv(0.25f, 0.75f), mf.sharedMesh.uv);
        // Red at y = 64 from the top maps to v = 1 - (64 + 64) / 256 = 0.5.
        Host.Do("set MeshAtlas/Floor MeshAtlas spriteName red_texture");
        Assert.Equal(Uv(0.25f, 0.5f), mf.sharedMesh.uv);
        // An unknown sprite name keeps the last UVs and the atlas material.
        Host.Do("set MeshAtlas/Floor MeshAtlas spriteName no_such_sprite");
        Assert.Equal(Uv(0.25f, 0.5f), mf.sharedMesh.uv);
        Assert.Equal("AtlasMaterial", mf.renderer.sharedMaterial.name);
        // Disabling puts back the original mesh, material and full 0-to-1 UVs.
        Host.Do("set MeshAtlas/Floor MeshAtlas spriteName box_texture ; set MeshAtlas/Floor MeshAtlas enabled false");
        Assert.Equal(("FloorMesh", "FloorMaterial"), (mf.sharedMesh.name, mf.renderer.sharedMaterial.name));
        Assert.Equal(Uv(0, 0).Select(v => v * 4), mf.sharedMesh.uv);
        // Enabling again applies box_texture, the sprite at (0, 0), so v = 1 - 64 / 256 = 0.75.
        Host.Do("set MeshAtlas/Floor MeshAtlas enabled true");
        Assert.Equal(Uv(0, 0.75f), mf.sharedMesh.uv);
        Assert.Equal("AtlasMaterial", mf.renderer.sharedMaterial.name);
        // set while disabled: kept for the next enable
        Assert.Empty(Host.Do("set MeshAtlas/Floor MeshAtlas enabled false ; set MeshAtlas/Floor MeshAtlas spriteName red_texture ; set MeshAtlas/Floor MeshAtlas enabled true"));
        Assert.Equal(Uv(0.25f, 0.5f), mf.sharedMesh.uv);
        // A colour set while disabled is written to every vertex colour once the atlas is enabled.
        Assert.Empty(Host.Do("set MeshAtlas/Stairs MeshAtlas enabled false ; set MeshAtlas/Stairs MeshAtlas color 1,0,0 ; set MeshAtlas/Stairs MeshAtlas enabled true"));
        Assert.All(Host.Get<MeshFilter>("MeshAtlas/Stairs").sharedMesh.colors, c => Assert.Equal(new Color(1, 0, 0), c));
    }
}
