// Stand-in for the Android bridge to the ad (AdMob) and Play Games services. Nothing is shown or
// sent: each call is logged through Debug.Log, and the stand-in keeps the state the menus ask for.
using UnityEngine;

public interface ILeaderboardListener {
    void loginSuccessfully();
    void loginCanceled();
    void noNetwork();
    void onConnected(string displayName, bool hasHiResImage, string hiResImageUrl, bool hasIconImage, string iconImageUrl);
}

public class AndroidPlugin : MonoBehaviour {
    bool intertialLoaded, loginInProcess, signedIn;
    ILeaderboardListener leaderboardListener;

    public void ShowAdmobBanner() {
        Debug.Log("AndroidPlugin.ShowAdmobBanner");
    }

    public void LoadAdmobIntertial() {
        Debug.Log("AndroidPlugin.LoadAdmobIntertial");
        intertialLoaded = true;
    }

    /// Uses up the loaded interstitial.
    public void ShowAdmobIntertial() {
        Debug.Log("AndroidPlugin.ShowAdmobIntertial" + (intertialLoaded ? "" : ": none loaded"));
        intertialLoaded = false;
    }

    public bool IsAdmobIntertialLoaded() {
        return intertialLoaded;
    }

    public void Share(string subject, string text) {
        Debug.Log("AndroidPlugin.Share " + subject + ": " + text);
    }

    public void setLeaderboardListener(ILeaderboardListener listener) {
        leaderboardListener = listener;
    }

    public bool isLoginInProcess() {
        return loginInProcess;
    }

    public bool isSignedIn() {
        return signedIn;
    }

    /// The sign-in completes a second later and tells the listener.
    public void signIn() {
        Debug.Log("AndroidPlugin.signIn");
        loginInProcess = true;
        Invoke("Connected", 1f);
    }

    void Connected() {
        loginInProcess = false;
        signedIn = true;
        if (leaderboardListener != null) leaderboardListener.onConnected("Player", false, "", false, "");
    }

    public void signOut() {
        Debug.Log("AndroidPlugin.signOut");
        signedIn = false;
    }

    public void showLeaderboard(string id) {
        Debug.Log("AndroidPlugin.showLeaderboard " + id);
    }

    public void showAchievements() {
        Debug.Log("AndroidPlugin.showAchievements");
    }

    public void submitScore(string leaderboardId, long score) {
        Debug.Log("AndroidPlugin.submitScore " + leaderboardId + " " + score);
    }
}
