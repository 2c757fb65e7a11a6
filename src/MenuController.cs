/*
 * Draws the main menu with the immediate-mode GUI, picks its labels from the system language at
 * start, and loads the race scene in one of two modes chosen by the static isRace flag. The object
 * survives scene loads, so once a mode is picked it stays hidden but still draws a loading image
 * while a level loads.
 */
using UnityEngine;

public class MenuController : MonoBehaviour {

	public GUISkin customSkin;
	
	public static bool isRace;

	public bool isShow = true;

	// LANGUAGE
	string quickRace_tr = "HEMEN YARIŞ";
	string againtTime_tr= "ZAMANA KARŞI";
	string exit_tr		= "ÇIKIŞ";
	string rateUs_tr	= "OYLA BİZİ";

	string quickRace_sp = "CARRERA RÁPIDA";
	string againtTime_sp= "CONTRA EL TIEMPO";
	string exit_sp		= "SALIR";
	string rateUs_sp	= "PUNTUA ESTE";

	string quickRace_fr = "COURSE RAPIDE";
	string againtTime_fr= "CONTRE LE TEMPS";
	string exit_fr		= "SORTIR";
	string rateUs_fr	= "NOUS TAUX";

	string quickRace = "QUICK RACE";
	string againtTime= "AGAINST TIME";
	string exit		= "EXIT";
	string rateUs	= "RATE US";

	string quickRace_ru = "БЫСТРАЯ ГОНКА";
	string againtTime_ru= "ПРОТИВ ВРЕМЕНИ";
	string exit_ru		= "ВЫХОД";
	string rateUs_ru	= "RATE US";

	public Texture twitterTexture;
	public Texture facebookTexture;
	public Texture googleTexture;

	public Texture loadingTexture;

	string appStoreLink = "https://play.google.com/store/apps/details?id=com.eldelia.CarGame3DRacer";
	bool loading = false;
	void Start () {
		DontDestroyOnLoad (this);
		// A menu kept from an earlier visit gives way to this one.
		foreach (MenuController other in FindObjectsOfType (typeof(MenuController)))
			if (other != this)
				Destroy (other.gameObject);

		// The language enum's name is compared here, and any language not matched keeps the
		// English defaults.
		if(Application.systemLanguage.ToString() == "Turkish"){
			quickRace 	= quickRace_tr;
			againtTime	= againtTime_tr;
			exit		= exit_tr;
			rateUs		= rateUs_tr;
		}else if(Application.systemLanguage.ToString() == "Spanish"){
			quickRace 	= quickRace_sp;
			againtTime	= againtTime_sp;
			exit		= exit_sp;
			rateUs		= rateUs_sp;
		}else if(Application.systemLanguage.ToString() == "French"){
			quickRace 	= quickRace_fr;
			againtTime	= againtTime_fr;
			exit		= exit_fr;
			rateUs		= rateUs_fr;
		}else if(Application.systemLanguage.ToString() == "Russian"){
			quickRace 	= quickRace_ru;
			againtTime	= againtTime_ru;
			exit		= exit_ru;
			rateUs		= rateUs_ru;
		}
	}
	
	/// <summary>
	/// Awake runs before Start, so isShow is already true when the first OnGUI call comes.
	/// </summary>
	void Awake () {
		isShow = true;
	}

	void Update () {
		// Mirrors the load state each frame so that OnGUI knows when to draw the loading image.
		if(Application.isLoadingLevel)
			loading = true;
		else 
			loading = false;
	}

	void OnGUI(){

		GUI.skin = customSkin;

		// The image is inset 300 pixels on every side, so a 1280 by 720 screen gets a 680 by 120
		// rectangle.
		if(loading)
			GUI.DrawTexture(new Rect(300, 300, Screen.width-600, Screen.height-600), loadingTexture);

		if (isShow == true) {
			if(GUI.Button(new Rect (100, 100, 500, 50), quickRace))
			{
				// Both race buttons load the same scene and differ only in the isRace value set
				// before the load.
				isRace 	= true;
				// Hiding the buttons here matters because this object outlives the load.
				isShow = false;

				Application.LoadLevel("CompleteScene");
			}
			if(GUI.Button(new Rect (100, 180, 500, 50), againtTime))
			{
				isRace 	= false;
				isShow = false;
				
				Application.LoadLevel("CompleteScene");
			}
			
			if(GUI.Button(new Rect (100, 260, 500, 50), exit))
			{
				Application.Quit();
			}

			// The icon buttons sit in a column 150 pixels from the right edge, and the social ones
			// open share pages with the store link appended.
			if(GUI.Button (new Rect (Screen.width-150, 420, 100, 100), googleTexture, "")){
				Application.OpenURL(appStoreLink);
			}
			
			if(GUI.Button (new Rect (Screen.width-150, 310, 100, 100), facebookTexture, "")){
				string link = "https://www.facebook.com/sharer/sharer.php?u=" + appStoreLink;
				Application.OpenURL(link);
			}
			
			if(GUI.Button (new Rect (Screen.width-150, 200, 100, 100), twitterTexture, "")){
				string link = "http://twitter.com/home?status=" + appStoreLink;
				Application.OpenURL(link);
			}
		}
	}
}
