/*
 * Draws the main menu with OnGUI: a background, buttons that load other scenes, open a store page
 * or share the game, a sound panel and a quit screen. Start applies the saved music setting by
 * pausing or unpausing the global AudioListener and reads the stored gold total shown on screen.
 * Escape toggles the static isQuit flag, which swaps the whole menu for the quit screen and shows
 * an interstitial once each time it opens.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public Texture musicOnText, musicOfText, texQuit;
    private Texture texTryMe;
    public Texture BG, soundPop;
    bool istexTryMe=true;
    public GUISkin mySkin;
    /// <summary>
    /// Captured once when the component is created; every Rect in OnGUI is a fraction of these two
    /// values.
    /// </summary>
    private float SW = Screen.width;
    private float SH = Screen.height;
    public float left = 0.07f;
    public float top = 0.08f;
    public float width = 0.30f;
    public float height = 0.11f;
   /// <summary>
   /// Static, so its value is shared by all instances and persists across scene loads within one
   /// run.
   /// </summary>
   public static bool isQuit = false;

    public AudioClip buttonClick;
	public AndroidPlugin androidPlugin;
    bool soundSetting, closeDialog = true;
    private bool isAdmobIntersialIsShowingOnEnd;
	private int totalGold;
    private bool isMusicOn;

    void Start()
    {
		androidPlugin.ShowAdmobBanner();
        // Music is on unless the stored string is not "True", and the listener pause state is set
        // to match it before anything plays.
        isMusicOn = SecurePlayerPrefs.GetString("MusicOn","True", Global.PASSWORD) == "True";
		if(isMusicOn)
		{
   		   AudioListener.pause = false;
		}else{
		   AudioListener.pause = true;	
		}
		
		// A missing entry reads as "0" and unparsable text falls back to 0.
		if(!int.TryParse(SecurePlayerPrefs.GetString("totalGold","0", Global.PASSWORD),out totalGold))
			totalGold = 0;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Pressing Escape again closes the quit screen.
            isQuit = !isQuit; 
        }
    }
    void OnGUI()
    {
        GUI.skin = mySkin;
        GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), BG);
        // The sound panel replaces the main buttons while soundSetting and closeDialog are both
        // true; its close button clears both.
        if (!isQuit)
        {
            if (soundSetting)
            {
                if (closeDialog)
                {
                    GUI.DrawTexture(new Rect(SW * 0.2f, SH * 0.2f, SW * 0.60f, SH * 0.60f), soundPop);
                    if (isMusicOn)
                    {
                        // The toggle sits at 0.17 + 0.6 / 2 = 0.47 of each screen dimension, e.g.
                        // x = 601.6 on a 1280-pixel-wide screen.
                        if (GUI.Button(new Rect(SW * 0.17f + SW * 0.6f / 2, SH * 0.17f + SH * 0.6f / 2, SW * 0.075f, SH * 0.15f), musicOnText, mySkin.customStyles[0]))
                        {
                            AudioListener.pause = true;
                            SecurePlayerPrefs.SetString("MusicOn", "False", Global.PASSWORD);
                            PlayerPrefs.Save();
                            isMusicOn = false;
                        }
                    }
                    else    if (GUI.Button(new Rect(SW * 0.17f + SW * 0.6f/2, SH * 0.17f+SH*0.6f/2, SW*0.075f, SH*0.15f), musicOfText, mySkin.customStyles[0]))
                    {
                        AudioListener.pause = false;
                        audio.PlayOneShot(buttonClick, 0.1f);
                        SecurePlayerPrefs.SetString("MusicOn", "True", Global.PASSWORD);
                        PlayerPrefs.Save();
                        isMusicOn = true;
                    }

                    if (closeDialog && GUI.Button(new Rect(SW * 0.7f, SH * 0.23f, SW * 0.07f, SH * 0.11f), string.Empty , mySkin.customStyles[0]))
                    {
                        closeDialog = false;
                        soundSetting = false;
                    }
                }
            }
            else
            {
                //MainMenu Screen
                if (GUI.Button(new Rect(SW * 0.11f, SH * 0.08f, SW * width, SH * height), string.Empty, mySkin.customStyles[6]))
                {
                    if (isMusicOn)
                        audio.PlayOneShot(buttonClick, 0.1f);
                    // Starts the activity indicator before the synchronous scene load.
                    Load();
                    Application.LoadLevel("MenuLoadLevel");
                }

                if (GUI.Button(new Rect(SW * 0.11f, SH * 0.13f + SH * 0.11f, SW * 0.30f, SH * 0.11f), string.Empty, mySkin.customStyles[4]))
                {
                    if (isMusicOn)
                        audio.PlayOneShot(buttonClick, 0.1f);
                    Application.OpenURL("https://play.google.com/store/apps/developer?id=SampleStudio");
                }
                if (GUI.Button(new Rect(SW * 0.11f, SH * 0.28f + SH * 0.11f, SW * 0.30f, SH * 0.11f), string.Empty, mySkin.customStyles[7]))
                {
                    if (isMusicOn)
                        audio.PlayOneShot(buttonClick, 0.1f);
                    Load();
                    Application.LoadLevel("GetWeapon");
                }

                if (GUI.Button(new Rect(SW * 0.07f, SH * 0.8f, SW * 0.09f, SH * 0.11f), string.Empty, mySkin.customStyles[2]))
                {
                    if (isMusicOn)
                        audio.PlayOneShot(buttonClick, 0.1f);
                    soundSetting = true;
                    closeDialog = true;
                }
                if (GUI.Button(new Rect(SW * 0.10f + SW * 0.09f, SH * 0.8f, SW * 0.09f, SH * 0.11f), string.Empty, mySkin.customStyles[3]))
                {
                    if (isMusicOn)
                        audio.PlayOneShot(buttonClick, 0.1f);
					// Skipped in the Windows editor, where the sharing call is not made.
					if(Application.platform != RuntimePlatform.WindowsEditor){
                    	androidPlugin.Share("Modern Combat : Commando Strike", "Hi, check this Commando Strike Game.<br/>https://play.google.com/store/apps/details?id=samplestudio.modern.combat.commando.strike");
					}
                }
				
				// Anchored 100 pixels from the right screen edge.
				GUI.Label(new Rect(SW-100f, SH*0.19f, SW * 0.30f, SH * 0.11f),"Gold:"+totalGold, mySkin.customStyles[8]);
            }
            // Clearing the latch outside the quit screen lets the next opening show a new
            // interstitial.
            isAdmobIntersialIsShowingOnEnd = false;
        }
        else
        {
            GUI.DrawTexture(new Rect(SW * 0.25f, SH * 0.3f, SW * 0.5f, SH * 0.421f), texQuit);

            // quiting Screen
            if (!isAdmobIntersialIsShowingOnEnd)
            {
                // Set before the call, so repeated OnGUI passes while the quit screen stays open
                // do not request another ad.
                isAdmobIntersialIsShowingOnEnd = true;
                androidPlugin.ShowAdmobIntertial();
            }

            if (GUI.Button(new Rect(SW * 0.33f, SH * 0.52f, SH * 0.20f, SH * 0.16f), string.Empty, mySkin.customStyles[0]))
            {
                if (isMusicOn)
                    audio.PlayOneShot(buttonClick, 0.1f);
                Load();
                Application.Quit();
            }
            if (GUI.Button(new Rect(SW * 0.58f, SH * 0.52f, SH * 0.20f, SH * 0.16f), string.Empty, mySkin.customStyles[0]))
            {
                if(isMusicOn)
                    audio.PlayOneShot(buttonClick, 0.1f);
                isQuit = false;
            }
        }
    }
	/// <summary>
	/// Starts the large platform activity indicator.
	/// </summary>
	void Load ()
	{
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator ();
	}
}
