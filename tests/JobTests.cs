/*
 * Runs each game scene or public call through the engine loop and checks what it draws, logs,
 * saves or spawns. A test opens a scene with Open or FieldGun, moves the clock with Scenes.Step
 * and Scenes.Wait, and sends input with the click helpers and Engine.Press between steps. Results
 * are read through Drawn, Saved and Live, and from Debug.lines, Engine.objects and Global's
 * counters. Each assertion depends on the steps made before it in the same test.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// One test for each thing the game does, run from its scene or its public call.
public class JobTests : SceneTest {
    [Fact]
    public void MainMenu_shows_gold_mutes_shares_quits_and_plays() {
        Global.gold = 120;
        Open("Menu");
        Assert.True(Drawn("Gold:120"));
        Scenes.Click(2);
        Assert.Contains("Application.OpenURL https://play.google.com/store/apps/developer?id=SampleStudio", Debug.lines);
        Scenes.Click(4);
        Click("musicOn");
        Assert.True(AudioListener.pause);
        Assert.Equal("False", Saved("MusicOn"));
        Click("", "0");
        Scenes.Click(5);
        Assert.Contains(Debug.lines, l => l.StartsWith("AndroidPlugin.Share Modern Combat"));

        // Two steps follow the Escape press before the quit dialog is expected. Assert.Single then
        // requires exactly one interstitial ad call in the whole log so far.
        Engine.Press(KeyCode.Escape);
        Scenes.Step();
        Scenes.Step();
        Assert.True(Drawn("quit"));
        Assert.Single(Debug.lines, l => l.StartsWith("AndroidPlugin.ShowAdmobIntertial"));
        Scenes.Click(1);
        Assert.Contains("Application.Quit", Debug.lines);
        Scenes.Click(2);
        Scenes.Click(1);
        Assert.Equal("MenuLoadLevel", Scenes.current);
    }

    [Fact]
    public void LevelMenu_opens_browses_locks_and_loads_the_level() {
        Open("MenuLoadLevel");
        LevelMenu menu = Find<LevelMenu>();
        Click("", "9");
        // After style 9 the menu character must have no Animator left, since the implicit bool is
        // false for a missing or destroyed one. Its WalkHandle must be enabled.
        Assert.False(menu.halimanu.GetComponent<Animator>());
        Assert.True(menu.halimanu.GetComponent<WalkHandle>().enabled);
        Assert.False(menu.ManuFire);
        Assert.True(Drawn("EXIT"));
        // The interstitial ad is expected within two seconds of opening the panel.
        Scenes.Wait(2);
        Assert.Contains("AndroidPlugin.ShowAdmobIntertial", Debug.lines);

        Click("", "8");
        Assert.True(Drawn("Mission 2: clear the camp"));
        Assert.True(Drawn("locked"));
        // A locked level shows no button styled 9, so it cannot be started from there.
        Assert.False(GUI.drawn.Exists(d => d.kind == "button" && d.style == "9"));
        // Styles 10 then 9 must choose and start the level saved as selectedLevel 1.
        Click("", "10");
        Click("", "9");
        Assert.Equal("1", Saved("selectedLevel"));
        Scenes.Wait(0.5f);
        // Half a second into loading, the label must have moved off 0%. A second later the host
        // logs that Level1 has no built scene, which ends the load.
        Assert.Contains(GUI.drawn, d => d.text.StartsWith("Loading Level ") && d.text != "Loading Level 0%\nWait few moments please...");
        Scenes.Wait(1);
        Assert.Contains("scene Level1 is not built here", Debug.lines);
    }

    [Fact]
    public void Connecting_to_play_games_submits_the_score() {
        Global.score = 40;
        Open("MenuLoadLevel");
        Click("", "9");
        Click("SIGN IN");
        Assert.True(Drawn("PROCESSING..."));
        // Within a second the sign-in submits Global.score, 40, to the leaderboard and turns the
        // button into SIGN OUT.
        Scenes.Wait(1);
        Assert.Contains("AndroidPlugin.submitScore LEADERBOARD_ID_PLACEHOLDER 40", Debug.lines);
        Assert.True(Drawn("SIGN OUT"));
    }

    [Fact]
    public void Weapon_shop_sells_for_saved_gold_and_leads_back() {
        Global.gold = 200;
        Open("Menu");
        Scenes.Click(3);
        Assert.Equal("GetWeapon", Scenes.current);
        Assert.Contains("AndroidPlugin.ShowAdmobIntertial", Debug.lines);
        Assert.True(Drawn("m21"));
        Assert.False(Drawn("locked"));
        // Gold of 200 minus the 150 price leaves 50, saved as totalGold. The bought gun is stored
        // as gunIndex 1.
        Click("", "3");
        Assert.True(Drawn("Gold to purchase:150"));
        Click("", "2");
        Assert.Contains("\"gunIndex\":1", Saved("PurchasedWeapons"));
        Assert.Equal("50", Saved("totalGold"));
        Assert.True(Drawn("Gold:50"));
        Assert.False(Drawn("locked"));

        // A second purchase with 50 gold, below the 150 price, is refused. The message is gone
        // within 8 seconds and the saved gold stays 50.
        Click("", "3");
        Click("", "2");
        Assert.Contains(GUI.drawn, d => d.text.StartsWith("Insufficient gold."));
        Scenes.Wait(8);
        Assert.DoesNotContain(GUI.drawn, d => d.text.StartsWith("Insufficient gold."));
        Assert.Equal("50", Saved("totalGold"));

        Click("", "1");
        Assert.Equal("Menu", Scenes.current);
        Scenes.Click(3);
        // Escape from the shop leads back to Menu after one step.
        Engine.Press(KeyCode.Escape);
        Scenes.Step();
        Assert.Equal("Menu", Scenes.current);
    }

    [Fact]
    public void Saved_weapons_fall_back_to_the_default_ak47() {
        // With no saved list, the default Ak-47 is the single entry, already purchased.
        List<Weapon> weapons = GetWeapon.WeaponsFromPreferences();
        Assert.Equal("Ak-47", Assert.Single(weapons).name);
        Assert.True(weapons[0].isPurchased);

        // A saved list keeps its order, so entry 1 has gunIndex 2. An empty JSON array falls back
        // to the default gunIndex 0, as a missing list does.
        SecurePlayerPrefs.SetString("PurchasedWeapons", "[{\"gunIndex\":0},{\"gunIndex\":2}]", Global.PASSWORD);
        Assert.Equal(2, GetWeapon.WeaponsFromPreferences()[1].gunIndex);
        SecurePlayerPrefs.SetString("PurchasedWeapons", "[]", Global.PASSWORD);
        Assert.Equal(0, Assert.Single(GetWeapon.WeaponsFromPreferences()).gunIndex);
    }

    [Fact]
    public void Gun_fires_kicks_flashes_then_bolts_the_next_round() {
        // A totalBulletsFireInSingleShoot of 3 makes one shot spawn three Bullet clones, and a
        // second Shoot straight after adds none.
        Gun gun = FieldGun(g => g.totalBulletsFireInSingleShoot = 3);
        gun.Shoot();
        gun.Shoot();
        Assert.Equal(3, Live("Bullet(Clone)"));
        Assert.True(gun.Flash.renderer.enabled);
        Assert.Equal(gun.KickPower, gun.FPSmotor.stun);
        // The flash stays lit for one step and is off after the second.
        Scenes.Step();
        Assert.True(gun.Flash.renderer.enabled);
        Scenes.Step();
        Assert.False(gun.Flash.renderer.enabled);

        // Half a second later a shot is still refused and the clip still reads 30. The round
        // leaves the clip, down to 29, only a second later, with one Shell ejected. Only then does
        // Shoot add three more bullets, six in all.
        Scenes.Wait(0.5f);
        gun.Shoot();
        Assert.Equal(3, Live("Bullet(Clone)"));
        Assert.Equal(30, gun.Clip);
        Scenes.Wait(1);
        Assert.Equal(29, gun.Clip);
        Assert.Equal(1, Live("Shell(Clone)"));
        gun.Shoot();
        Assert.Equal(6, Live("Bullet(Clone)"));
    }

    [Fact]
    public void Gun_reload_refills_the_clip_from_the_ammo_pack() {
        // With InfinityAmmo off, the shot round is gone from the clip by 1.5 seconds. Reload plays
        // its animation from the next step and within half a second refills the clip to 30. The
        // one round comes from the pack, which ends at 89.
        Gun gun = FieldGun(g => g.InfinityAmmo = false);
        gun.Shoot();
        Scenes.Wait(1.5f);
        Assert.Equal(29, gun.Clip);
        gun.Reload();
        Scenes.Step();
        Assert.True(gun.animation.IsPlaying("Reload"));
        Scenes.Wait(0.5f);
        Assert.Equal(30, gun.Clip);
        Assert.Equal(89, gun.AmmoPack);
    }

    [Fact]
    public void Gun_zoom_steps_eases_the_view_and_shows_the_scope() {
        Open("Field");
        Gun gun = Scenes.gun;
        // The zoom index rises once and no further: two steps of +1 leave it at 1, and two of -1
        // leave it at 0.
        gun.Zoom();
        gun.ZoomDelta(1);
        gun.ZoomDelta(1);
        Assert.Equal(1, gun.IndexZoom);
        // After a second the view has eased to about 20 degrees and the X sensitivity multiplier
        // is 0.32, checked to three places. The gun model is hidden and the scope is drawn.
        Scenes.Wait(1);
        Assert.InRange(gun.NormalCamera.fieldOfView, 20, 20.5f);
        Assert.Equal(0.32f, gun.FPSmotor.sensitivityXMult, 3);
        Assert.False(gun.FPSmotor.gunShown);
        Assert.True(Drawn("scope"));
        gun.ZoomDelta(-1);
        gun.ZoomDelta(-1);
        Assert.Equal(0, gun.IndexZoom);

        // Zooming out eases the view back toward 60 within a second and restores MouseSensitive,
        // the gun model and the crosshair.
        gun.Zoom();
        Scenes.Wait(1);
        Assert.InRange(gun.NormalCamera.fieldOfView, 59.5f, 60);
        Assert.Equal(gun.MouseSensitive, gun.FPSmotor.sensitivityXMult);
        Assert.True(gun.FPSmotor.gunShown);
        Assert.True(Drawn("crosshair"));
    }

    [Fact]
    public void Gun_swap_resets_zoom_view_and_raise_pose() {
        Open("Field");
        Gun gun = Scenes.gun;
        // Raised, the gun sits near y -0.2. SetActive(false) clears the zoom and sets the view to
        // 60 at once, and it lowers the gun by one unit, to near -1.2. Enabling the gun again
        // raises it over two seconds.
        gun.Zoom();
        gun.ZoomDelta(1);
        Scenes.Wait(2);
        Assert.InRange(gun.transform.localPosition.y, -0.25f, -0.15f);
        gun.SetActive(false);
        Assert.False(gun.Zooming);
        Assert.Equal(0, gun.IndexZoom);
        Assert.Equal(60, gun.NormalCamera.fieldOfView);
        Assert.InRange(gun.transform.localPosition.y, -1.25f, -1.15f);
        gun.SetActive(true);
        Scenes.Wait(2);
        Assert.InRange(gun.transform.localPosition.y, -0.25f, -0.15f);
    }

    [Fact]
    public void Gun_sways_with_speed_and_slows_time_at_the_last_enemy() {
        Open("Field");
        Gun gun = Scenes.gun;
        // After two seconds standing still the gun's x barely moves, while a sideways controller
        // speed of 6 makes it sway.
        Scenes.Wait(2);
        Assert.True(SwayOver(1) < 0.001f);
        gun.FPSmotor.motor.controller.velocity = new Vector3(6, 0, 0);
        Assert.True(SwayOver(1) > 0.01f);

        // One shot in the field scene slows time by the next step, and time is back to full speed
        // within a second.
        gun.Shoot();
        Scenes.Step();
        Assert.True(Time.timeScale < 1);
        Scenes.Wait(1);
        Assert.Equal(1, Time.timeScale);
    }

    /// How far the gun's x moves over that many seconds.
    static float SwayOver(float seconds) {
        // min and max start at the opposite float extremes, so the first sample sets both. With
        // seconds of zero or less the loop never runs and the result is negative infinity. The
        // loop ends only because each Scenes.Step moves Time.time on.
        float min = float.MaxValue, max = float.MinValue, end = Time.time + seconds;
        while (Time.time < end) {
            Scenes.Step();
            min = System.Math.Min(min, Scenes.gun.transform.localPosition.x);
            max = System.Math.Max(max, Scenes.gun.transform.localPosition.x);
        }
        return max - min;
    }

    [Fact]
    public void Body_part_hits_pass_scaled_truncated_damage_with_their_tag() {
        Open("Field");
        // One rifle bullet to the head leaves the enemy at 63 hp.
        Scenes.Wait(0.3f);
        Scenes.gun.Shoot();
        AS_Bullet bullet = Engine.objects.Find(g => g.name == "Bullet(Clone)").GetComponent<AS_Bullet>();
        Transform head = Scenes.enemy.transform.Find("head");
        head.GetComponent<Hit_Body>().OnHit(new RaycastHit { collider = head.GetComponent<Collider>(), point = head.position }, bullet);
        Assert.Equal(63, Scenes.enemy.hp);

        AS_Bullet_RL rocket = new GameObject("Rocket").AddComponent<AS_Bullet_RL>();
        // The rocket's 60.9 damage lands as 91, since 63 - 91 = -28, so it is scaled up and its
        // fraction dropped. The kill raises Global.score to 20.
        head.GetComponent<Hit_Body>().OnHit(head.position, "hit_head", 60.9f, rocket);
        Assert.Equal(-28, Scenes.enemy.hp);
        Assert.Equal(20, Global.score);
    }

    [Fact]
    public void Enemy_status_pays_a_kill_plays_death_and_removes_the_enemy() {
        Open("Field");
        Status enemy = Scenes.enemy;
        // A body hit of 30 leaves 70 hp and plays hit, which gives way to idle by 1.6 seconds.
        enemy.ApplyDamage(30, Vector3.up, "hit_body");
        Assert.Equal(70, enemy.hp);
        Assert.True(enemy.animation.IsPlaying("hit"));
        Scenes.Wait(1.6f);
        Assert.True(enemy.animation.IsPlaying("idle"));

        // Two head hits of 80 kill the enemy, yet headShots and totalKill each end at 1. The kill
        // pays 20 score and saves 10 gold, and one Blood clone appears.
        enemy.ApplyDamage(80, Vector3.up, "hit_head");
        enemy.ApplyDamage(80, Vector3.up, "hit_head");
        Assert.Equal(20, Global.score);
        Assert.Equal(1, Global.headShots);
        Assert.Equal(1, Global.totalKill);
        Assert.Equal("10", Saved("totalGold"));
        Assert.True(enemy.animation.IsPlaying("death"));
        Assert.Equal(1, Live("Blood(Clone)"));
        // The enemy and its blood are removed between 5.9 and 6.1 seconds after the kill. The
        // implicit bool turns false once the enemy is destroyed.
        Scenes.Wait(5.9f);
        Assert.True(enemy.gameObject);
        Scenes.Wait(0.2f);
        Assert.False(enemy.gameObject);
        Assert.Equal(0, Live("Blood(Clone)"));
    }

    [Fact]
    public void Ragdoll_copy_follows_children_that_match_by_name() {
        // The Status needs no scene, because CopyTransformsRecurse is called straight on two bone
        // trees.
        Status status = new GameObject("Enemy").AddComponent<Status>();
        Transform src = Bones("src", new Vector3(1, 2, 3), new Vector3(10, 20, 30));
        Transform dst = Bones("dst", Vector3.up, new Vector3(0, 0, 0));
        Transform other = new GameObject("other").transform;
        other.parent = dst;
        other.localPosition = Vector3.up;
        // Comparing the two-decimal ToString text lets small float noise in the copied pose pass.
        // other has no namesake under src, so its local position must stay as it was.
        status.CopyTransformsRecurse(src, dst.gameObject);
        Transform from = src.Find("spine").Find("head"), to = dst.Find("spine").Find("head");
        Assert.Equal(from.position.ToString(), to.position.ToString());
        Assert.Equal(from.rotation.eulerAngles.ToString(), to.rotation.eulerAngles.ToString());
        Assert.Equal(Vector3.up.ToString(), other.localPosition.ToString());
    }

    /// A root with spine and head below it, each moved and turned by the step.
    static Transform Bones(string name, Vector3 step, Vector3 turn) {
        // Each bone's offset and turn stack on its parent's, so head's world pose combines the
        // root with two steps and two turns.
        Transform root = new GameObject(name).transform;
        Transform parent = root;
        foreach (string bone in new string[] { "spine", "head" }) {
            Transform t = new GameObject(bone).transform;
            t.parent = parent;
            t.localPosition = step;
            t.localRotation = Quaternion.Euler(turn.x, turn.y, turn.z);
            parent = t;
        }
        return root;
    }

    [Fact]
    public void Water_splash_spawns_below_and_clears_itself() {
        Open("Field");
        // A head collider spawns no splash. The water collider spawns one 0.6 below the feet, gone
        // by 1.6 seconds, and with waterWalkParticles null nothing spawns.
        Scenes.feet.OnTriggerEnter(Scenes.enemy.transform.Find("head").GetComponent<Collider>());
        Assert.Equal(0, Live("Splash(Clone)"));
        Scenes.feet.OnTriggerEnter(Scenes.water);
        GameObject splash = Engine.objects.Find(g => g.name == "Splash(Clone)");
        Assert.Equal(Scenes.feet.transform.position.y - 0.6f, splash.transform.position.y);
        Scenes.Wait(1.6f);
        Assert.Equal(0, Live("Splash(Clone)"));
        Scenes.feet.waterWalkParticles = null;
        Scenes.feet.OnTriggerEnter(Scenes.water);
        Assert.Equal(0, Live("Splash(Clone)"));
    }
}
