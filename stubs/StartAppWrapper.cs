// Stand-in for the StartApp ad SDK's wrapper. No ad is fetched or shown: each call is logged
// through Debug.Log, and one ad is held between a load and a show.
using UnityEngine;

public class StartAppWrapper {
    public interface AdEventListener {
        void onReceiveAd();
        void onFailedToReceiveAd();
    }

    public interface AdDisplayListener {
        void adHidden();
        void adDisplayed();
        void adClicked();
    }

    public static bool isAdLoaded;

    public static void loadAd() {
        Debug.Log("StartAppWrapper.loadAd");
        isAdLoaded = true;
    }

    public static void loadAd(AdEventListener listener) {
        loadAd();
        listener.onReceiveAd();
    }

    public static void showAd(AdDisplayListener listener) {
        Debug.Log("StartAppWrapper.showAd");
        isAdLoaded = false;
        listener.adDisplayed();
    }
}
