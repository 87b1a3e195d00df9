/*
 * Runs a title screen, a level picker, a settings panel and an exit dialog through Unity's OnGUI,
 * picking one each call from the asyncObj, showLevelMenu, showQuiteDialog and isSettings flags.
 * Awake must run before anything is drawn: it reads the music and unlocked-level values from
 * SecurePlayerPrefs, clamps the unlock count and builds every layout Rect from the screen size.
 * Start then shows the banner, preloads interstitials and subscribes to the AppTrackerAndroid
 * events that OnDestroy removes. Choosing an unlocked level saves its number under "selectedLevel"
 * and starts loading its scene, after which OnGUI only draws a blinking progress message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Implements the ad and leaderboard listener interfaces so the plugins can call back into it; of
/// those callbacks only onConnected does any work.
/// </summary>
public class LevelMenu : MonoBehaviour, StartAppWrapper.AdEventListener, StartAppWrapper.AdDisplayListener, ILeaderboardListener
{
    /// <summary>
    /// One-based number of the level shown in the picker; MenuLevelScreen reads levels[counter -
    /// 1], and the next and back buttons keep it between 1 and levels.Count.
    /// </summary>
    public int counter = 1;
    public Texture2D startBG, TitleImg,musicOnText,musicoffText,dialogBg;
    public Texture bg;
    
    /// <summary>
    /// Ordered level list; a level's position plus one is the number that counter, unlockedLevels
    /// and the saved "selectedLevel" value use.
    /// </summary>
    public List<Levels> levels;
	public Texture2D LevelLocked;
    public GUISkin skins;
    
    /// <summary>
    /// When set, Awake opens the picker at the highest unlocked level instead of level 1.
    /// </summary>
    public bool showLatestLavel;
    /// <summary>
    /// Only values above 1 have an effect; they raise the unlock count in memory but are not
    /// written back to prefs.
    /// </summary>
    [Tooltip("Should be greater than 0")]public int defaultUnlockedLavels = 1;
	
	public GameObject halimanu;
	public GameObject ManuFire;
	public AudioClip buttonClick;
	public AndroidPlugin androidPlugin;
	public float localSpeed= 5.0f;
	public string ExitText;
    [System.Serializable]
    public class Levels
    {
        public string sceneNameToLoad;
        public Texture2D levelTexture, levelBackground,PlayBackground;
        public string missionObjective;
	}

    /// <summary>
    /// Awake overwrites both with the current screen size before any Rect is built; every layout
    /// Rect is a fraction of these values plus a few fixed pixel offsets.
    /// </summary>
    private float SW = Screen.width;
    private float SH = Screen.height;
    public bool showLevelMenu;
    private bool showQuiteDialog;
    private bool isMusicOn;
    private bool isSettings;    
    /// <summary>
    /// Highest playable level number; a level is playable when its number is at most this value.
    /// </summary>
    private int unlockedLevels=1;
    
    public float playBtnWidth = 0.14f;
    public float playBtnHeight = 0.26f;
    public float levelBtnWidth = 0.14f; 
    public float levelBtnHeight = 0.26f;
    public float backBtnWidth = 0.26f;
    public float backBtnHeight = 0.26f;
    
    private Rect rectPlay;
    private Rect rectLavelBg;
    private Rect PlayBg;
    private Rect rectLavelTexture;
    private Rect misObj;
    private Rect rectLogin;
    private Rect rectFulBg;
    private Rect rectTitlImg;
  
    private Rect rectStartLevel;
    private Rect rectmsg;
    private Rect rectQuiteDialog;
    private Rect rectExitText,rectYesTxt,rectNo;
    private Rect rectShareapp,rectRateBtn,rectSettingDialog,rectMusicOn,rectMusicOff,rectSettingClose;
    private Rect rectExitGame;
    private Rect rectMoreApp;
	private Rect rectSettingBtn;
    
    private Rect rectLeaderBoard;
	private Rect rectAchivement;
    
    private Rect rectNextbtn;
	private Rect rectBackbtn;
    private Rect rectBg,rectLevelCont;

    /// <summary>
    /// Stays null until a level scene starts loading; once set, OnGUI draws only the loading
    /// message and returns.
    /// </summary>
    private AsyncOperation asyncObj;
    private bool  showLoadinText = true, isAdmobIntersialIsShowingOnEnd, isLeadboltLoaded;
    /// <summary>
    /// Blink timing for the loading text: loadSceneBlinkShowTime starts a roughly three-second
    /// cycle, and loadSceneProgressHide holds the percentage seen during its visible first second.
    /// </summary>
    private float loadSceneProgress, loadSceneProgressShow, loadSceneProgressHide, loadSceneBlinkShowTime = 0f, loadSceneBlinkShowTimeTemp;
	private Levels level;
	private int cont;
    
    
    void ILeaderboardListener.loginSuccessfully()
    {
    }

    void ILeaderboardListener.loginCanceled()
    {
    }

    void ILeaderboardListener.noNetwork()
    {
    }
    /// <summary>
    /// The profile arguments are ignored; a connection only triggers the leaderboard update with
    /// this menu's plugin.
    /// </summary>
    void ILeaderboardListener.onConnected(string displayName, bool hasHiResImage, string hiResImageUrl, bool hasIconImage, string iconImageUrl)
    {
        GamePlay.UPDATE_LEADERBOARD(androidPlugin);
    }

    void StartAppWrapper.AdEventListener.onReceiveAd()
    {
    }

    void StartAppWrapper.AdEventListener.onFailedToReceiveAd()
    {
    }

    void StartAppWrapper.AdDisplayListener.adHidden()
    {
    }

    void StartAppWrapper.AdDisplayListener.adDisplayed()
    {
    }

    void StartAppWrapper.AdDisplayListener.adClicked()
    {
    }

    void Awake()
    {
        SW = Screen.width;
        SH = Screen.height;
        // The setting is stored as the strings "True" or "False"; any other stored value reads as
        // music off.
        isMusicOn = SecurePlayerPrefs.GetString("MusicOn", "True", Global.PASSWORD) == "True";
        // A missing value defaults to "1"; text that does not parse, such as "abc", also falls
        // back to 1.
        if (!int.TryParse(SecurePlayerPrefs.GetString("unlockLevel", "1", Global.PASSWORD), out unlockedLevels))
            unlockedLevels = 1;
        // Values of 1 or less, including zero and negatives, are reset to 1 and written back, so
        // the stored entry always exists after the first launch.
        if (unlockedLevels <= 1)
        {
            SecurePlayerPrefs.SetString("unlockLevel", "1", Global.PASSWORD);
            PlayerPrefs.Save();
            unlockedLevels = 1;
        }
        // Example: stored 2 and defaultUnlockedLavels 4 gives 4; stored 5 and default 4 keeps 5.
        if (defaultUnlockedLavels > 1 && defaultUnlockedLavels > unlockedLevels)
        {
            unlockedLevels = defaultUnlockedLavels;
        }
        // Caps the count at the list size, e.g. a stored 7 with five levels gives 5, so counter
        // set from it below indexes inside the list.
        if (unlockedLevels > levels.Count)
        {
            unlockedLevels = levels.Count;
        }
		counter=1;
        if (showLatestLavel)
            counter = unlockedLevels;
       
        rectPlay = new Rect(SW * 0.50f, SH * 0.44f, SW * 0.15f, SH * 0.26f);
		rectLavelTexture = new Rect(SW * 0.526f, SH * 0.16f, SW * 0.100f, SH * 0.22f);
		
		// Centres a 0.045 by 0.125 screen-fraction box inside a 0.09 by 0.25 area whose corner is
		// at (0.526, 0.15); with a 1000 by 600 screen that gives x = 526 + 45 - 22.5 = 548.5 and y
		// = 90 + 75 - 37.5 = 127.5.
		rectLevelCont = new Rect((SW *0.526f) + (SW * 0.09f / 2f) - (SW * 0.045f / 2f), (SH * 0.15f) +(SH * 0.25f / 2f) - (SH * 0.125f / 2f) ,  SW * 0.045f,  SH * 0.125f);
		
        PlayBg = new Rect(SW / 2 - SW * 0.020f / 2, (SH * 0.25f / 2) - 5f, SW * 0.3f, SH * 0.3f);
        misObj = new Rect(SW / 2 - SW * 0.020f / 2, (SH * 0.30f) + (SH * 0.30f) / 2, SW * 0.3f, SH * 0.3f);
        rectLavelBg = new Rect(SW * 0.35f, 10f, SW * 0.46f, SH * 0.75f);
        rectLogin = new Rect(SW * 0.05f, 20f + SH * 0.42f, SW * 0.2f, SH * 0.14f);
        rectTitlImg = new Rect(SW * 0.30f, SH * 0.55f, SW*0.69f, SH*  0.36f);
        rectStartLevel = new Rect(SW * 0.50f, SH * 0.32f, SW * 0.11f, SH * 0.2f);
        rectmsg = new Rect(SW * 0.35f, SH * 0.30f, SW * 0.40f, SH * 0.10f);
        rectExitText = new Rect(SW * 0.36f, SH * 0.14f, SW * 0.44f, SH * 0.11f);
        rectYesTxt = new Rect(SW * 0.35f, SH * 0.31f, SW * 0.15f, SH * 0.17f);
        rectNo = new Rect(SW * 0.65f, SH * 0.31f, SW * 0.15f, SH * 0.17f);
        rectShareapp = new Rect(SW * 0.36f, SH * 0.49f, SW * 0.20f, SH * 0.15f);
        rectRateBtn = new Rect(SW * 0.6f, SH * 0.49f, SW * 0.20f, SH * 0.15f);
        // Horizontally centred on the dialog background rectLavelBg, whose centre is 0.35 + 0.46 /
        // 2 = 0.58 of the screen width; rectMusicOff uses the same corner with a larger size.
        rectMusicOn = new Rect((SW * 0.35f + SW*0.46f/2f) - (SW * 0.15f/2), (10f + SH*0.6f/2) - (SH*0.2f/2) , SW * 0.15f, SH * 0.3f);
        rectMusicOff = new Rect((SW * 0.35f + SW * 0.46f / 2f) - (SW * 0.15f / 2), (10f + SH*0.6f / 2) - (SH*0.2f / 2), SW * 0.2f, SH * 0.4f);
        rectSettingClose = new Rect((SW * 0.35f + SW * 0.46f / 2f) - (SW*0.14f / 2), SH * 0.65f, SW * 0.14f, SH * 0.07f);
        // The right edge sits at SW / 2 - 0.15 SW + 0.6 SW = 0.95 SW, so with backBtnWidth 0.26
        // the button starts at 0.69 SW; the button below is one more button width plus 40 pixels
        // further left.
        rectExitGame = new Rect((SW/2 - (SW*0.3f/2)) + (SW*0.6f) - SW * backBtnWidth, SH*0.6f + 50f, SW * backBtnWidth, SH * backBtnHeight);
        rectMoreApp = new Rect((SW/2 - (SW*0.3f/2)) + (SW*0.6f) - SW * backBtnWidth - SW * backBtnWidth - 40f, SH*0.6f + 50f, SW * backBtnWidth, SH * backBtnHeight);
        rectSettingBtn = new Rect(SW * 0.05f, 20f + SH * 0.28f, SW * 0.2f, SH * 0.14f);
        rectLeaderBoard = new Rect(SW * 0.05f, 20f , SW  * 0.25f, SH  * 0.14f);
        rectAchivement = new Rect(SW * 0.05f, 20f + SH * 0.14f, SW  * 0.23f, SH  * 0.14f);
        
        rectNextbtn = new Rect(SW * 0.71f, SH * 0.44f, SW  * 0.07f, SH  * 0.25f);
		rectBackbtn = new Rect(SW * 0.37f, SH * 0.44f, SW  * 0.07f, SH  * 0.25f);
        rectBg = new Rect(0, 0,SW,SH);
    }
    void Start()
    {
        // Shows the banner and preloads an interstitial so ShowAdmobInstertitial can find one
        // ready later.
        androidPlugin.ShowAdmobBanner();
        androidPlugin.LoadAdmobIntertial();
        // Registers this menu as the leaderboard listener so onConnected is called back after
        // sign-in.
        androidPlugin.setLeaderboardListener(this);
        StartAppWrapper.loadAd(this);

        // These handlers are attached to static events, so every subscription here needs the
        // matching removal in OnDestroy.
        AppTrackerAndroid.startSession(Global.LeadBoltId);       
        AppTrackerAndroid.onModuleClosedEvent += onModuleClosedEvent;
        AppTrackerAndroid.onModuleFailedEvent += onModuleFailedEvent;
        AppTrackerAndroid.onModuleLoadedEvent += onModuleLoadedEvent;
        AppTrackerAndroid.onModuleCachedEvent += onModuleCachedEvent;
    }

    // The Leadbolt events are static: the menu leaves them when its scene is unloaded.
    void OnDestroy()
    {
        AppTrackerAndroid.onModuleClosedEvent -= onModuleClosedEvent;
        AppTrackerAndroid.onModuleFailedEvent -= onModuleFailedEvent;
        AppTrackerAndroid.onModuleLoadedEvent -= onModuleLoadedEvent;
        AppTrackerAndroid.onModuleCachedEvent -= onModuleCachedEvent;
    }

    /// <summary>
    /// Stretches planTexture to fill the camera view exactly, which can change its aspect ratio.
    /// </summary>
    private void ResizeSpriteToScreen()
    {
        // Resetting the scale first makes the renderer bounds report the unscaled sprite size used
        // in the division below.
        planTexture.transform.localScale = new Vector3(1, 1, 1);

        var width = planTexture.renderer.bounds.size.x;
        var height = planTexture.renderer.bounds.size.y;

        // Uses the main camera's orthographicSize, so the fit matches what an orthographic camera
        // shows: size 5 gives a view 10 units high, and a 1920 by 1080 screen makes it 10 / 1080 *
        // 1920 = 17.78 units wide; a 10 by 5 sprite then gets scale 1.778 by 2.
        var worldScreenHeight = Camera.main.orthographicSize * 2.0f;
        var worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

        Vector3 tempScale = planTexture.transform.localScale;
        tempScale.x = worldScreenWidth / width;
        tempScale.y = worldScreenHeight / height;
        planTexture.transform.localScale = tempScale;
    }
	public GameObject planTexture;
	bool isPlanTextureResized;
    void Update()
    {
        // Escape toggles the exit dialog on either the title screen or the level picker, and
        // pressing it again closes the dialog.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            showQuiteDialog = !showQuiteDialog;
        }
		
		// The resize runs once, on the first Update, guarded by the flag.
		if(!isPlanTextureResized){
			isPlanTextureResized = true;
			ResizeSpriteToScreen();
		}
    }
		private float downloadErrorTime;
    private void OnGUI()
    {
        // Screens are chosen in priority order: loading first, then the level picker, then the
        // title screen; the early return keeps every other button hidden while a scene loads.
        if (asyncObj != null)
        {
            loadSceneProgress = Mathf.Round(asyncObj.progress * 100);
            // For the first second of each cycle the text shows and the current percentage is
            // recorded; from two seconds on it hides only if progress has not moved since then;
            // after three seconds the cycle restarts. Example: cycle at 10 s, progress 40 at 10.5
            // s, still 40 at 12.5 s, so the text is hidden until a new cycle begins just past 13
            // s.
            if (loadSceneBlinkShowTime + 1f > Time.time)
            {
                loadSceneProgressHide = loadSceneProgress;
                showLoadinText = true;
            }
            else
            {
                if (loadSceneBlinkShowTime + 2f < Time.time)
                {
                    if (loadSceneBlinkShowTime + 3f < Time.time)
                        loadSceneBlinkShowTime = Time.time;
                    if (loadSceneProgressHide == loadSceneProgress)
                        showLoadinText = false;
                }
            }
            
            LoadingGUI("Loading Level " + loadSceneProgress + "%\nWait few moments please...", showLoadinText);
            return;
        }
         else
         if(showLevelMenu)
         {
            LevelMenuGUI();
         }
        else
        {
			GUI.DrawTexture(rectTitlImg, TitleImg);
            if (showQuiteDialog)
            {
                // OnGUI runs several times per frame, so this latch schedules only one
                // interstitial each time the dialog opens; it is cleared whenever the dialog is
                // not shown.
                if (!isAdmobIntersialIsShowingOnEnd)
                {
                    isAdmobIntersialIsShowingOnEnd = true;
                    Invoke("ShowAdmobInstertitial",UnityEngine.Random.Range(0.5f, 1.5f));
                }
                QuiteDialogGUI();
                isSettings = false;
            }
            else
            {
                isAdmobIntersialIsShowingOnEnd = false;

                // The title's start button leaves the title screen for the level picker; the title
                // image drawn above stays behind it only on this screen.
                if (GUI.Button(rectStartLevel, string.Empty, skins.customStyles[9]))
                {
                    if (isMusicOn)
                        audio.PlayOneShot(buttonClick,1f);
                        // Not under the music check despite its indentation, so the cache request
                        // runs on every press.
                        AppTrackerAndroid.loadModuleToCache("inapp");

						// Hands the character over to WalkHandle by enabling it and removing the
						// Animator; ManuFire is removed at the same time.
						WalkHandle walk = halimanu.GetComponent<WalkHandle>();
						if(walk){
							walk.enabled = true;
							}
						Destroy(halimanu.GetComponent<Animator>());
					Destroy(ManuFire);
                    Invoke("ShowAdmobInstertitial", UnityEngine.Random.Range(0.1f, 2.0f));
                    showLevelMenu = true;
                }
            }
        }
    }
    /// <summary>
    /// Tries the ad sources in a fixed order: a loaded AdMob interstitial, then a loaded StartApp
    /// ad, and otherwise an "inapp" AppTrackerAndroid module.
    /// </summary>
    private void ShowAdmobInstertitial()
    {
        if (androidPlugin.IsAdmobIntertialLoaded())
        {
            androidPlugin.ShowAdmobIntertial();
        }
        else if (StartAppWrapper.isAdLoaded)
        {
            // Requests an ad before and after showing, with this menu as the listener for both
            // event and display callbacks.
            StartAppWrapper.loadAd(this);
            StartAppWrapper.showAd(this);
            
			StartAppWrapper.loadAd(this);
		}
        else
        {
			AppTrackerAndroid.loadModule("inapp");
        }
    }

    void LoadingGUI(string msg, bool showText)
    {
        GUI.DrawTexture(rectTitlImg, TitleImg);
        if (showText)
        {
          GUI.Label(rectmsg, msg, skins.customStyles[30]);
        }
    } 

    /// <summary>
    /// The exit dialog takes precedence over settings and closes the settings panel, so closing the
    /// exit dialog returns to the level list.
    /// </summary>
    public void LevelMenuGUI()
    {
        if (showQuiteDialog)
        {
            if (!isAdmobIntersialIsShowingOnEnd)
            {
                isAdmobIntersialIsShowingOnEnd = true;
                Invoke("ShowAdmobInstertitial",UnityEngine.Random.Range(.5f,1.5f));
            }
            QuiteDialogGUI();
            isSettings = false;
        }
        else
        {
            isAdmobIntersialIsShowingOnEnd = false;
            if(isSettings)
            {
                SettingsDialog();
            }else
            {
                MenuLevelScreen();
            }
        }

    }
    void QuiteDialogGUI()
    {
        GUI.DrawTexture(rectLavelBg, dialogBg);

        
        GUI.Label(rectExitText, ExitText, skins.customStyles[23]);

        // Yes starts the activity indicator coroutine and then quits.
        if (GUI.Button(rectYesTxt, "Yes", skins.customStyles[27]))
        {
			StartCoroutine(Load());
            if (isMusicOn)
            {
                audio.PlayOneShot(buttonClick, 1f);
            }
            Application.Quit();
        }
        if (GUI.Button(rectNo, "No", skins.customStyles[27]))
        {
            if (isMusicOn)
            {
                audio.PlayOneShot(buttonClick, 1f);
            }
            showQuiteDialog = false;
        }
        // Share and rate send the player to the app's store page with a fixed message and link.
        if (GUI.Button(rectShareapp, "SHARE APP", skins.customStyles[25]))
        {
            androidPlugin.Share("Modern Commando Combat War", "Hi, check this Commando Combat War 3D Game. https://play.google.com/store/apps/details?id=action.game.modern.commando.combat.war");
        }
        if (GUI.Button(rectRateBtn, "RATE APP", skins.customStyles[25]))
        {            
            Application.OpenURL("https://play.google.com/store/apps/details?id=action.game.modern.commando.combat.war");
        }
    }

    void SettingsDialog()
    {
        GUI.DrawTexture(rectLavelBg, dialogBg);
        if (isMusicOn)
        {
            // Muting pauses the global AudioListener and persists "False", which Awake reads on
            // the next launch.
            if (GUI.Button(rectMusicOn, musicOnText, skins.customStyles[0]))
            {
                AudioListener.pause = true;
                SecurePlayerPrefs.SetString("MusicOn", "False", Global.PASSWORD);
                PlayerPrefs.Save();
                isMusicOn = false;
            }
        }
        else
        {
            if (GUI.Button(rectMusicOff, musicoffText, skins.customStyles[0]))
            {
                AudioListener.pause = false;
                // The listener is unpaused before the click plays, so the click is heard.
                audio.PlayOneShot(buttonClick, 1f);
                SecurePlayerPrefs.SetString("MusicOn", "True", Global.PASSWORD);
                PlayerPrefs.Save();
                isMusicOn = true;
            }
        }
        if (GUI.Button(rectSettingClose, "Close", skins.customStyles[22]))
        {
            isSettings = false;
        }
    }

    private void MenuLevelScreen()
    {
        if (GUI.Button(rectExitGame, "EXIT", skins.customStyles[24]))
        {
            if (isMusicOn)
                audio.PlayOneShot(buttonClick, 1f);
            showQuiteDialog = true;
        }
        if (GUI.Button(rectMoreApp, "MOREAPPS", skins.customStyles[24]))
        {
            if (isMusicOn)
                audio.PlayOneShot(buttonClick,1f);
            Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
        }
        if (GUI.Button(rectSettingBtn, "SETTING", skins.customStyles[26]))
        {
            if (isMusicOn)
                audio.PlayOneShot(buttonClick, 1f);
            isSettings = true;
        }
        
        // The login button has three states: while sign-in is in progress it still calls signIn,
        // once signed in it signs out, and otherwise it signs in.
        if (androidPlugin.isLoginInProcess())
        { 
           if (GUI.Button(rectLogin, "PROCESSING...", skins.customStyles[26]))
            {
                if (isMusicOn)
                    audio.PlayOneShot(buttonClick, 1f);
                androidPlugin.signIn();
            }
        }         
        else if(androidPlugin.isSignedIn())
        {
            if (GUI.Button(rectLogin, "SIGN OUT", skins.customStyles[26]))
            {
                if (isMusicOn)
                    audio.PlayOneShot(buttonClick, 1f);
                androidPlugin.signOut();
            }
        }
        else
        {
            if (GUI.Button(rectLogin, "SIGN IN", skins.customStyles[26]))
            {
                if (isMusicOn)
                    audio.PlayOneShot(buttonClick, 1f);
                androidPlugin.signIn();
            }
        }

        if (GUI.Button(rectLeaderBoard, "LEADER BOARD", skins.customStyles[26]))
        {
            if (isMusicOn)
                audio.PlayOneShot(buttonClick, 1f);
            androidPlugin.showLeaderboard("LEADERBOARD_ID_PLACEHOLDER");
        }

        if (GUI.Button(rectAchivement, "ACHIVEMENT", skins.customStyles[26]))
        {
            if (isMusicOn)
                audio.PlayOneShot(buttonClick, 1f);
            androidPlugin.showAchievements();
        }

        // With no levels configured the picker shows only the side buttons and logs a message each
        // GUI call.
        if (levels == null || levels.Count==0 || counter < 1)
        {
            print("Please set levels.");
            return;
        }
        level = levels[counter - 1];

        GUI.DrawTexture(rectLavelBg, level.levelBackground);
        GUI.DrawTexture(PlayBg, level.PlayBackground);
        GUI.DrawTexture(rectLavelTexture, level.levelTexture);
		// A button used only to draw the level number in style 29; its click result is ignored.
		GUI.Button(rectLevelCont,counter+string.Empty,skins.customStyles[29]);
        GUI.Label(misObj, level.missionObjective, skins.customStyles[20]);

        // Example: with 3 levels unlocked, levels 1 to 3 get a play button and level 4 shows the
        // lock texture.
        if (unlockedLevels >= counter)
        {
            if (GUI.Button(rectPlay, string.Empty, skins.customStyles[9]))
            {
                if(isMusicOn)
                    audio.PlayOneShot(buttonClick, 1f);
                SetSelectedLevel(counter);
                // The coroutine is started by name so it receives the scene name; the selected
                // level is saved before loading so the loaded scene can read it.
                StartCoroutine("AsyncLoadLevel", level.sceneNameToLoad);
            }
        }
        else
        {
            GUI.DrawTexture(rectPlay, LevelLocked);
        }
       

        // Next appears only below the last level and back only above the first, which keeps
        // counter within 1 to levels.Count.
        if (counter < levels.Count)
        {
			if (GUI.Button(rectNextbtn, string.Empty, skins.customStyles[8]))
			{
                if (isMusicOn)
                    audio.PlayOneShot(buttonClick, 1f);
                counter++;
			}
        }
        if (counter > 1)
        {
            if (GUI.Button(rectBackbtn, string.Empty, skins.customStyles[10]))
            {
                if (isMusicOn)
                    audio.PlayOneShot(buttonClick, 1f);
                counter--;
				if(counter < 1)
				{
					StartCoroutine(Load());
                    Application.LoadLevel("Menu");
				}
            }
        }
    }

    // asynchronously load a scene
    IEnumerator AsyncLoadLevel(string levelName)
    {
        // Storing the operation here is what switches OnGUI into loading mode on its next call.
        asyncObj = Application.LoadLevelAsync(levelName);
        yield return asyncObj;
    }

    /// <summary>
    /// Saves the one-based level number as text, e.g. level 4 is stored as "4".
    /// </summary>
    void SetSelectedLevel(int level)
    {
        SecurePlayerPrefs.SetString("selectedLevel", level + string.Empty, Global.PASSWORD);
        PlayerPrefs.Save();
    }
    void onModuleClosedEvent(string placement)
    {
    }

    /// <summary>
    /// Failure clears the flag; loaded and cached events set it.
    /// </summary>
    void onModuleFailedEvent(string placement, string error, bool cached)
    {
        isLeadboltLoaded = false;
    }

    private void onModuleLoadedEvent(string placement)
    {
        isLeadboltLoaded = true;
    }

    private void onModuleCachedEvent(string placement)
    {
        isLeadboltLoaded = true;
    }

   /// <summary>
   /// Shows the large platform activity indicator; the zero-second wait only makes this a coroutine
   /// so it can be started with StartCoroutine.
   /// </summary>
   IEnumerator Load()
   {
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator ();
		yield return new WaitForSeconds(0f);
   }
	
}
