using UnityEngine;

/// <summary>
/// The game's shared values: the save's password, the ad key and the statics of a run.
/// </summary>
public class Global {
    //password of the saved preferences
    public const string PASSWORD="c0mmand0-str1ke-save";

    //Leadbolt app key, set before release
    public static string LeadBoltId="LEADBOLT_APP_KEY_PLACEHOLDER";

    public static int score;
    public static int headShots;
    public static int totalKill;
    public static bool isGameOver;
    public static bool isPause;

    /// <summary>
    /// The saved "totalGold" that the main menu shows and the weapon shop spends, so gold earned on
    /// the field reaches them. A value that can't be parsed reads as 0.
    /// </summary>
    public static int gold {
        get {
            int totalGold;
            if(!int.TryParse(SecurePlayerPrefs.GetString("totalGold","0",PASSWORD),out totalGold))
                totalGold=0;
            return totalGold;
        }
        set {
            SecurePlayerPrefs.SetString("totalGold",value+string.Empty,PASSWORD);
            PlayerPrefs.Save();
        }
    }
}
