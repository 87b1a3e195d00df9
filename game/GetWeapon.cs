using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

/// <summary>
/// Code responsible for weapon purchasing 
/// </summary>
public class GetWeapon : MonoBehaviour
{
	//declare your game background texture
	public Texture bg;

	//declare your weapon locked image
	public Texture lockedTexture;

	//declare your game skins
	public GUISkin skins;

	//declare your your weapon serial number
	public int counter;

	//declare your button click sound
	public AudioClip buttonClick;

	//declare android plugin
	public AndroidPlugin androidPlugin;


	private float SW=Screen.width;

	private float SH=Screen.height;

	private bool isMusicOn;

	private Texture2D weaponImg;

	public float localSpeed=5;

	//declare the width
	public float purchaseBtnWidth =0.12f;
	//declare the height
	public float purchaseBtnHeight =0.19f;
	
	//declare weapon menu width
	public float weaponImgWidth =0.3f;

	//declare weapon menu height
	public float weaponImgHeight =0.35f;

	public float top =0.18f;

	public float left =0.4f;

	//declare gun lock rectangle
	private Rect rectLock;


	//declare purchase rectangle
	private Rect rectPurchase;


	//declare gun to purchase rectangle
	private Rect rectGoldToPurchase;


	//total collected gold count
	private int totalGold=0;


	private List<Weapon> weponDetailToShow=new List<Weapon> ();

	[Tooltip("Don't delete any weapon after any release, just set availableToPurchase=false")]
	public List<Weapon> weaponDetail;

	private bool showErrorLabel;

	private string errorMsg;
	

	void Awake ()
	{
		// counter is 1-based and indexes weponDetailToShow[counter - 1], so it must stay in
		// 1..Count while the list is not empty.
		counter = 1;
		// Re-read here so the layout uses the screen size at scene load.
		SW = Screen.width;
		SH = Screen.height;
	}

	void Start ()
	{

		androidPlugin.LoadAdmobIntertial ();
		androidPlugin.ShowAdmobIntertial ();
        StartAppWrapper.loadAd();



		// The lock is centred on the weapon image. With SW=1000 and weaponImgWidth 0.3, x = 400 +
		// 150 - 50 = 500. The 0.4 and 0.18 must match the image rect drawn in OnGUI.
		rectLock = new Rect (SW * 0.4f + SW * weaponImgWidth / 2f - (SW * 0.1f / 2),
		                    SH * 0.18f + SH * weaponImgHeight / 2f - (SH * 0.13f / 2), 
		                    SW * 0.1f, SH * 0.13f);

		// The button is centred under the image. With SH=600: y = 168 + 210 - 57 = 321.
		rectPurchase = new Rect (SW * 0.4f + SW * weaponImgWidth / 2f - SW * purchaseBtnWidth / 2f,
		                        SH * 0.28f + SH * weaponImgHeight - SH * purchaseBtnHeight / 2f,
		                        SW * purchaseBtnWidth, 
		                        SH * purchaseBtnHeight);

		rectGoldToPurchase = new Rect (SW * 0.37f + SW * weaponImgWidth / 2f - (SW * 0.1f / 2),
		                              SH * 0.35f + SH * weaponImgHeight / 2f - (SH * 0.13f / 2), 
		                              SW * 0.1f, SH * 0.13f);

		

		isMusicOn = SecurePlayerPrefs.GetString ("MusicOn", "True", Global.PASSWORD) == "True";


		List<Weapon> purchasedWeapons= WeaponsFromPreferences ();

		foreach (Weapon item in weaponDetail) {
			
			if (purchasedWeapons != null && purchasedWeapons.Count > 0) {
				foreach (var wep in purchasedWeapons) {
					// Saved purchases are matched by gunIndex only, so a weapon's gunIndex must
					// never change between releases.
					if (wep.gunIndex == item.gunIndex) {
						item.isPurchased = true; 
						break;
					}
				}
				
			}
			//List prepared which will be shown in menu
			if (item.availableToPurchase) {
				weponDetailToShow.Add(item);
			}
		}
		//load very first image of weapon
		if (weponDetailToShow.Count > 0) {
			weaponImg = (Texture2D)Resources.Load (weponDetailToShow [counter - 1].imageName, typeof(Texture2D));
		}
		
		if (!int.TryParse (SecurePlayerPrefs.GetString ("totalGold", "0", Global.PASSWORD), out totalGold)) {
			//something went wrong
			//only possible reason is user has changed generated save file
			//let him play with zero gold
			totalGold = 0;
		}
		
	}
	
	// Update is called once per frame
	void Update ()
	{

		// Escape is the Android back key.
		if(Input.GetKeyDown(KeyCode.Escape)){
			Load();
			Application.LoadLevel("Menu");
		}
	}

	void OnGUI ()
	{

		GUI.DrawTexture (new Rect (0, 0, SW, SH), this.bg);
		
		GUI.Label (new Rect (SW - 100, SH * 0.19f, SW * 0.3f, SH * 0.11f), "Gold:" + totalGold, skins.customStyles [5]);


		// SW is used for both offsets, so the back button's margin is the same on x and y.
		if (GUI.Button (new Rect (SW * 0.007f, SW * 0.007f, SW * purchaseBtnWidth, SH * purchaseBtnHeight), string.Empty, skins.customStyles[1])) {
			if (isMusicOn)
				this.audio.PlayOneShot (buttonClick, 0.1f);	
			Load();
			Application.LoadLevel ("Menu");
		
		}
		//we will return as there is no weapon to display
		if (weponDetailToShow.Count == 0)
			return;


		if (counter < 1)
			return;

		Weapon weapon = weponDetailToShow [counter - 1];
		GUI.DrawTexture (new Rect (
			SW * 0.4f,
			SH * 0.18f,
			SW * weaponImgWidth, SH * weaponImgHeight),
		                 this.weaponImg);
	
		//if weapon is not purchased then show purchase button
		if (!weapon.isPurchased) {	            
			if (GUI.Button (rectPurchase, string.Empty, skins.customStyles [2])) {

				if (isMusicOn)
					this.audio.PlayOneShot (buttonClick, 0.1f);	
				
				if(totalGold>=weapon.pointsToPurchase)
				{
					//load already purchased weapons into list
					List<Weapon> purchasedWeapons= WeaponsFromPreferences ();

					//add new weapon
					weapon.isPurchased=true;
					// The entry added here is the same object as in weaponDetail, so it is saved
					// with isPurchased already true. This branch runs only for unpurchased
					// weapons, so each weapon is added to the saved list once.
					purchasedWeapons.Add(weapon);

					//save into player preferences
					SecurePlayerPrefs.SetString ("PurchasedWeapons", JsonConvert.SerializeObject(purchasedWeapons), Global.PASSWORD);

					//refresh gold count
					totalGold=totalGold-weapon.pointsToPurchase;
					// Gold is saved as a string so that the int.TryParse in Start can read it
					// back.
					SecurePlayerPrefs.SetString("totalGold", totalGold+string.Empty, Global.PASSWORD);
					PlayerPrefs.Save ();

				}
				else{
					errorMsg="Insufficient gold. Play game successfull missions to get gold, Hit on head for maximum gold.";
					showErrorLabel=true;
					//hide error message after 8 seconds
					Invoke("HideErrorLabel",8f);
				}
				
			}
			//draw lock texture
			GUI.DrawTexture (rectLock, this.lockedTexture);
			//required coins to purchase
			GUI.Label (rectGoldToPurchase,
			           "Gold to purchase:" +  weapon.pointsToPurchase,
			           skins.customStyles [5]);

	        
		}
		if (showErrorLabel) {
			GUI.Label (new Rect(Screen.width/2-100,Screen.height/2-10,400,50),errorMsg);
		}
		
		// The next button is hidden at the last weapon, so counter cannot go past Count.
		if (counter >= weponDetailToShow.Count) {
			//do nothing at the moment
			
		} else {
		
			if (GUI.Button (new Rect (SW * 0.873f, SH * 0.75f, SW * 0.12f, SH * 0.17f),string.Empty, skins.customStyles [3])) {

				if (isMusicOn)
					this.audio.PlayOneShot (buttonClick, 0.1f);

				showErrorLabel=false;
				counter+=1;
				weaponImg = (Texture2D)Resources.Load (weponDetailToShow [counter-1].imageName, typeof(Texture2D));

				

			}//end inner if
			
		}//end top if
		

		// The previous button needs counter above 1, so counter stays at 1 or more after it is
		// decremented.
		if(counter<=1)
		{
			//do nothing
		}
		else
		{	
			if (GUI.Button (new Rect (SW * 0.007f, SH * 0.75f, SW * 0.12f, SH * 0.17f),string.Empty, skins.customStyles [4])) {
				
				if (isMusicOn)
					this.audio.PlayOneShot (buttonClick, 0.1f);

				showErrorLabel=false;
				counter-=1;

				weaponImg=(Texture2D)Resources.Load(weponDetailToShow[counter-1].imageName,typeof(Texture2D));

				if(counter<1)
				{
					//no weapons found to display
					Load();
					Application.LoadLevel("Menu");
				}

			}//end inner if
			
		}//end top if

	}

	

	private void HideErrorLabel()
	{
		showErrorLabel = false;
	}

	/// <summary>
	/// Shows the spinner before Application.LoadLevel, so call it first.
	/// </summary>
	private void Load()
	{
		//load
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
	}
	
	/// <summary>
	/// Default weapons list (already purchased)
	/// </summary>
	public static List<Weapon> DefaultWepons ()
	{
		//default weapon which is always purchased
		Weapon weaponDefault_1 = new Weapon ();
		weaponDefault_1.gunIndex = 0;
		weaponDefault_1.name = "Ak-47";
		weaponDefault_1.imageName = "m21";
		weaponDefault_1.isPurchased = true;
		
		List<Weapon> weaponDefaultList = new List<Weapon> ();
		weaponDefaultList.Add(weaponDefault_1);
		
		return weaponDefaultList;
	}
	
	/// <summary>
	/// Gets already purchased weapons from preferences
	/// </summary>
	/// <returns>The weapons from preferences.</returns>
	public static List<Weapon> WeaponsFromPreferences ()
	{
		//load already purchased weapons into list
		List<Weapon> purchasedWeapons= JsonConvert.DeserializeObject
			<List<Weapon>> (
				SecurePlayerPrefs.GetString (
					"PurchasedWeapons", 
					JsonConvert.SerializeObject (DefaultWepons ()), 
					Global.PASSWORD
				)
			);
		if (purchasedWeapons == null || purchasedWeapons.Count == 0) {
			purchasedWeapons=DefaultWepons();
		}
		return purchasedWeapons;
	}
}
