using UnityEngine;
using Xunit;

/// The rules and branches that the jobs rest on.
public class RuleTests : SceneTest {
    [Theory]
    [InlineData("abc", 1, true, 1)]
    [InlineData("2", 1, true, 2)]
    [InlineData("1", 3, true, 3)]
    [InlineData("9", 1, true, 3)]
    [InlineData("2", 1, false, 1)]
    public void Level_menu_opens_the_saved_count_raised_by_default_and_clamped(string saved, int defaultUnlocked, bool showLatest, int shown) {
        // Row by row: "abc" is read as 1 and saved back as "1"; "1" is raised to a default of 3;
        // "9" comes down to 3; with showLatest false the menu shows 1 though 2 is saved.
        SecurePlayerPrefs.SetString("unlockLevel", saved, Global.PASSWORD);
        Scenes.Load("MenuLoadLevel");
        LevelMenu menu = Find<LevelMenu>();
        // Set after Load and before the first Step, so the menu already sees these values when it
        // first runs.
        menu.defaultUnlockedLavels = defaultUnlocked;
        menu.showLatestLavel = showLatest;
        Scenes.Step();
        Assert.Equal(shown, menu.counter);
        Assert.Equal(saved == "abc" ? "1" : saved, Saved("unlockLevel"));
    }

    [Fact]
    public void Interstitial_falls_back_from_admob_to_startapp_to_leadbolt() {
        Open("MenuLoadLevel");
        // Clicks the first textless button drawn with style 9.
        Click("", "9");
        Scenes.Wait(2);
        Assert.Contains("AndroidPlugin.ShowAdmobIntertial", Debug.lines);
        Click("EXIT");
        Scenes.Wait(1.5f);
        Assert.Contains("StartAppWrapper.showAd", Debug.lines);
        // The last provider is not loaded while StartApp reports an ad ready.
        Assert.DoesNotContain("AppTrackerAndroid.loadModule inapp", Debug.lines);

        // Clearing the ready flag makes the next interstitial fall through to the last provider.
        StartAppWrapper.isAdLoaded = false;
        Click("No");
        // The Escape press is only handled once a frame runs, hence the Step before waiting.
        Engine.Press(KeyCode.Escape);
        Scenes.Step();
        Scenes.Wait(1.5f);
        Assert.Contains("AppTrackerAndroid.loadModule inapp", Debug.lines);
    }

    [Fact]
    public void Level_menu_dialogs_save_music_share_rate_and_quit() {
        Open("MenuLoadLevel");
        Click("", "9");
        Click("SETTING");
        Click("musicOn");
        // Pressing musicOn pauses audio and saves MusicOn as "False"; musicOff below undoes both.
        Assert.True(AudioListener.pause);
        Assert.Equal("False", Saved("MusicOn"));
        Click("musicOff");
        Assert.False(AudioListener.pause);
        Assert.Equal("True", Saved("MusicOn"));
        Click("Close");
        Click("MOREAPPS");
        Click("LEADER BOARD");
        Click("ACHIVEMENT");
        Assert.Contains("Application.OpenURL https://play.google.com/store/apps/dev?id=0000000000000000000", Debug.lines);
        Assert.Contains("AndroidPlugin.showLeaderboard LEADERBOARD_ID_PLACEHOLDER", Debug.lines);
        Assert.Contains("AndroidPlugin.showAchievements", Debug.lines);

        Click("EXIT");
        Click("SHARE APP");
        Click("RATE APP");
        Click("Yes");
        // Only the start of the share text is checked.
        Assert.Contains(Debug.lines, l => l.StartsWith("AndroidPlugin.Share Modern Commando"));
        Assert.Contains("Application.OpenURL https://play.google.com/store/apps/details?id=action.game.modern.commando.combat.war", Debug.lines);
        Assert.Contains("Application.Quit", Debug.lines);
        // Declining the quit dialog returns to the menu, shown by the SETTING button being drawn
        // again.
        Click("No");
        Assert.True(Drawn("SETTING"));
    }

    [Fact]
    public void Shop_reads_unparsable_gold_as_none_and_hides_weapons_not_for_sale() {
        // Unparsable saved gold shows as Gold:0.
        SecurePlayerPrefs.SetString("totalGold", "lots", Global.PASSWORD);
        Open("GetWeapon");
        Assert.True(Drawn("Gold:0"));
        Click("", "3");
        Click("", "2");
        Assert.Contains(GUI.drawn, d => d.text.StartsWith("Insufficient gold."));
        // A refused purchase saves no weapon list at all.
        Assert.Null(Saved("PurchasedWeapons"));
        Click("", "3");
        Assert.True(Drawn("sniper"));
        // Once reopened, no style-3 button is drawn for the weapon not for sale.
        Assert.False(GUI.drawn.Exists(d => d.kind == "button" && d.style == "3"));
    }

    [Theory]
    [InlineData("hit_body", 10, 3, false)]
    [InlineData("prisoner", 0, 0, true)]
    [InlineData("Heli", 0, 0, false)]
    [InlineData("Untagged", 5, 2, false)]
    public void Kill_pays_by_the_tag_of_the_part_hit(string tag, int score, int gold, bool gameOver) {
        // Rows: a body hit pays 10 score and 3 gold, a prisoner ends the game with no pay, Heli
        // pays nothing, any other tag pays 5 and 2; every row counts one kill and no headshot.
        Open("Field");
        Scenes.enemy.ApplyDamage(100, Vector3.up, tag);
        Assert.Equal(score, Global.score);
        Assert.Equal(gold, Global.gold);
        Assert.Equal(gameOver, Global.isGameOver);
        Assert.Equal(0, Global.headShots);
        Assert.Equal(1, Global.totalKill);
    }

    [Fact]
    public void Semi_auto_chambers_from_the_clip_at_once() {
        // The first shot takes the clip from 30 to 29 and the immediate second does nothing; after
        // 0.25 s the third takes it to 28.
        Gun gun = FieldGun(g => g.SemiAuto = true);
        gun.Shoot();
        gun.Shoot();
        Assert.Equal(29, gun.Clip);
        Assert.Equal(1, Live("Shell(Clone)"));
        Scenes.Wait(0.25f);
        gun.Shoot();
        Assert.Equal(28, gun.Clip);
        Assert.Equal(2, Live("Bullet(Clone)"));
    }

    [Theory]
    [InlineData(false, 10, 0)]
    [InlineData(true, 30, 10)]
    public void Empty_clip_reloads_from_a_short_ammo_pack(bool infinity, int clip, int pack) {
        // Without infinity the 10-round pack fills the clip to 10 and empties, so one shot leaves
        // 9; with infinity the clip refills to 30 and the pack stays 10.
        Gun gun = FieldGun(g => { g.currentBulletsInMagazine = 0; g.AmmoPackMax = 10; g.InfinityAmmo = infinity; });
        gun.Shoot();
        Scenes.Wait(1.2f);
        Assert.Equal(pack, gun.AmmoPack);
        Assert.Equal(clip - 1, gun.Clip);
    }

    [Fact]
    public void Out_of_ammo_clicks_and_waits_for_the_fire_rate() {
        Gun gun = FieldGun(g => { g.currentBulletsInMagazine = 0; g.AmmoPackMax = 0; });
        gun.Shoot();
        Scenes.Wait(1);
        // Cleared so only the two shots below are counted: the second comes before the fire rate
        // allows another click.
        Debug.lines.Clear();
        gun.Shoot();
        gun.Shoot();
        Assert.Single(Debug.lines, l => l == "AudioSource.PlayOneShot empty 1");
        Assert.Equal(1, Live("Bullet(Clone)"));
    }

    [Fact]
    public void No_slow_motion_while_two_enemies_live() {
        Open("Field");
        // A second live Enemy-tagged object with Status; with it present the shot leaves time
        // scale at 1.
        GameObject second = new GameObject("Enemy2");
        second.tag = "Enemy";
        second.AddComponent<Status>();
        Engine.objects.Add(second);
        Scenes.Wait(0.3f);
        Scenes.gun.Shoot();
        Scenes.Step();
        Assert.Equal(1, Time.timeScale);
    }
}
