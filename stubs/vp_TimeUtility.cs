// Stand-in for the time helper of the kit the gun sits on.
using UnityEngine;

public class vp_TimeUtility {
    /// Moves the time scale toward the target by at most fadeSpeed a call, never past it.
    public static void FadeTimeScale(float targetTimeScale, float fadeSpeed) {
        Time.timeScale = Mathf.Clamp(targetTimeScale, Time.timeScale - fadeSpeed, Time.timeScale + fadeSpeed);
    }
}
