/*
 * Times a run from one wheel's ground contact, localizes its UI strings, and shows an end-of-run
 * screen. Update adds frame time while the WheelCollider touches ground and the run is unfinished.
 * Touching a "finish"-tagged collider ends the run only if the tunnel trigger's SoundToggler
 * reports entry. OnGUI then compares pastTime with the best time stored in PlayerPrefs, saves a
 * new record and name, and offers menu, replay and quit buttons. isFinished is static, so Awake
 * and each scene change or quit below clear it.
 */
using UnityEngine;

[System.Serializable]
public class Timer : MonoBehaviour {

	public string levelToLoad;

	public float pastTime = 0;
	public WheelCollider myWC;

	/// <summary>
	/// Static fields keep their value across level loads, which is why Awake and every button below
	/// reset it.
	/// </summary>
	[System.NonSerialized]
	public static bool isFinished = false;

	private bool isTunnelPassed = false;

	public GUIText guiTime;
	public GUIText highScore;
	public GUISkin customSkin;

	public bool showMoreGui = false;
	public bool isVisible = true;
	
	public bool showTextField = true;

	public bool labelEnable = true;

	/// <summary>
	/// Localized UI text; Start copies one of these sets over the English defaults.
	/// </summary>
	private string newRecord_tr = "YENİ REKOR!!";
	private string enterName_tr = "Lütfen İsminizi Giriniz:";
	private string congratulation_tr = "Tebrikler";
	private string ok_tr = "TAMAM";
	private string toMenu_tr = "MENÜ'YE DÖN";
	private string playAgain_tr = "TEKRAR OYNA";
	private string exit_tr = "ÇIKIŞ";
	private string time_tr = "Zaman: ";
	
	private string newRecord_sp = "NUEVO RÉCORD!";
	private string enterName_sp = "Introduce tu nombre:";
	private string congratulation_sp = "Felicitación";
	private string ok_sp = "BUENO";
	private string toMenu_sp = "VOLVER AL MENÚ";	
	private string playAgain_sp = "JUGAR DE NUEVO";
	private string exit_sp = "SALIR";
	private string time_sp = "Tiempo: ";
	
	private string newRecord_fr = "NOUVEAU RECORD!";
	private string enterName_fr = "Entrez votre nom";
	private string congratulation_fr = "Félicitation";
	private string ok_fr = "Bien";
	private string toMenu_fr = "RETOUR AU MENU";	
	private string playAgain_fr = "REJOUER";
	private string exit_fr = "SORTIR";
	private string time_fr = "Temps: ";

	private string newRecord_ru = "НОВЫЙ РЕКОРД!";
	private string enterName_ru = "Введите Ваше Имя";
	private string congratulation_ru = "Поздравляем!";
	private string ok_ru = "OK";
	private string toMenu_ru = "ВЕРНИСЬ К МЕНЮ";	
	private string playAgain_ru = "ИГРАТЬ СНОВА";
	private string exit_ru = "ВЫХОД";
	private string time_ru = "Bремя: ";
	private string bestTime_ru = "Лучшее Bремя: ";
	private string name_ru = "Имя: ";
	
	/// <summary>
	/// English defaults, kept when the system language matches none of the four checks in Start.
	/// </summary>
	private string newRecord = "NEW RECORD!";
	private string enterName = "Enter Your Name:";
	private string congratulation = "Congratulation";
	private string ok = "OK";
	private string toMenu = "TO MENU";
	private string playAgain = "PLAY AGAIN";
	private string exit = "EXIT";
	private string time = "Time: ";

	private string bestTime_tr = "En İyi Skor: ";
	private string bestTime_sp = "Mejor  Tiempo: ";
	private string bestTime_fr = "Meilleur Score: ";	
	private string bestTime = "Best Score: ";

	private string name_tr = "İsim: ";
	private string name_sp = "Nombre: ";
	private string name_fr = "Nom: ";
	private string nameStr = "Name: ";

	public virtual void  Start () {
		
		// Compares the SystemLanguage enum's name as text; any other language leaves the English
		// strings in place.
		if (Application.systemLanguage.ToString () == "Turkish") {
			
			newRecord = newRecord_tr;		
			enterName = enterName_tr;
			congratulation = congratulation_tr;
			ok = ok_tr;
			toMenu = toMenu_tr;
			playAgain = playAgain_tr;
			exit = exit_tr;
			time = time_tr;
			bestTime = bestTime_tr;
			nameStr = name_tr;
			
		} else if (Application.systemLanguage.ToString () == "Spanish") {
			newRecord = newRecord_sp;		
			enterName = enterName_sp;
			congratulation = congratulation_sp;
			ok = ok_sp;
			toMenu = toMenu_sp;
			playAgain = playAgain_sp;
			exit = exit_sp;
			time = time_sp;
			bestTime = bestTime_sp;
			nameStr = name_sp;
		} else if (Application.systemLanguage.ToString () == "French") { 			
			newRecord = newRecord_fr;		
			enterName = enterName_fr;
			congratulation = congratulation_fr;
			ok = ok_fr;
			toMenu = toMenu_fr;
			playAgain = playAgain_fr;
			exit = exit_fr;
			time = time_fr;		
			bestTime = bestTime_fr;	
			nameStr = name_fr;		
		} else if (Application.systemLanguage.ToString () == "Russian") { 			
			newRecord = newRecord_ru;		
			enterName = enterName_ru;
			congratulation = congratulation_ru;
			ok = ok_ru;
			toMenu = toMenu_ru;
			playAgain = playAgain_ru;
			exit = exit_ru;
			time = time_ru;	
			bestTime = bestTime_ru;		
			nameStr = name_ru;		
		}
	}
	
	public virtual void  Update () {
		
		WheelHit hit = new WheelHit ();
		// GetGroundHit is false while the wheel is airborne, so the clock neither advances nor
		// redraws during jumps.
		if (myWC.GetGroundHit(out hit)) {
			if(hit.collider.gameObject.tag == "finish") {				
					
					

					// Looked up by name on every frame the wheel sits on the finish; crossing it
					// without having entered the tunnel leaves the clock running.
					GameObject tunnel = GameObject.Find("TunnelSoundTrigger");					
					isTunnelPassed = tunnel.GetComponent<SoundToggler>().isTunnelEntered;
					
					if(isTunnelPassed){
						isFinished = true;
					}
					
			}
			if (isFinished == false) {
				pastTime = pastTime + Time.deltaTime;
			}
			// Rounds to two decimals: 12.3456 becomes Round(1234.56) = 1235, divided by 100 gives
			// 12.35.
			guiTime.text = time + ((Mathf.Round(pastTime*100))/100).ToString();
		}

		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel ("menu");
			isFinished = false;			
		}	
	}

	public virtual void  Awake () {
		pastTime = 0;
		isFinished = false;
		isTunnelPassed = false;
	}

	public virtual void  OnGUI () {
		GUI.skin = customSkin;

		if (isFinished) {

			// Shows the stored values, which from the second GUI call on already include this
			// run's saved time and name.
			highScore.text = bestTime + PlayerPrefs.GetFloat ("BestTime001") + "\n" + nameStr + PlayerPrefs.GetString ("PlayerName");

			// With no stored best, 1000000 acts as the record, so a first finish counts as a new
			// record.
			float record = 1000000;
			string playerName = "Player";
			if (PlayerPrefs.HasKey ("BestTime001")) {
				record = PlayerPrefs.GetFloat ("BestTime001");				
			}	
			if(PlayerPrefs.HasKey ("PlayerName")) {
				playerName = PlayerPrefs.GetString ("PlayerName");				
			}		
			
			// Ties also count as a record. This runs on every GUI call: after the first save the
			// stored best equals pastTime, so later calls stay in this branch.
			if (!(pastTime > record)) {
				PlayerPrefs.SetFloat ("BestTime001", pastTime);
				if (labelEnable) {
					GUI.Label (new Rect (100, 160, 800, 50), newRecord);
					GUI.Label (new Rect (100, 250, 800, 50), enterName);
				}
				if (showTextField == true) {

					// Limited to 25 characters; the name is written to PlayerPrefs on every GUI
					// call while the field is shown.
					playerName = GUI.TextField (new Rect (100, 340, 200, 50), playerName, 25);
					PlayerPrefs.SetString ("PlayerName", playerName);

					// Pressing Return hides the field and stops further name writes.
					if (Event.current.keyCode == KeyCode.Return) {
						showTextField = false;
					}
				}
			}else {
				if(labelEnable)
					GUI.Label (new Rect (100, 200, 800, 50), congratulation);
			}

			if (isVisible == true) {
				// OK hides the labels, name field and itself, and reveals the three navigation
				// buttons.
				if (GUI.Button (new Rect (100, 410, 300, 50), ok)) {
					
					showMoreGui = true;
					isVisible = false;
					showTextField = false;
					labelEnable = false;
				}
			}
			if (showMoreGui == true) {

				if (GUI.Button (new Rect (350, 240, 700, 50), toMenu)) {
					Application.LoadLevel ("menu");
					isFinished = false;			
				}
				if (GUI.Button (new Rect (350, 330, 700, 50), playAgain)) {
					isFinished = false;
					// Reloads the current scene by index, restarting the run.
					Application.LoadLevel (Application.loadedLevel);
				}
				if (GUI.Button (new Rect (350, 420, 700, 50), exit)) {
					isFinished = false;
					Application.Quit ();
				}
			}
		}
	}
}
