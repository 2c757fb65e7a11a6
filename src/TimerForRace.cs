/*
 * Times a player car and two AI cars over a race, decides the player's place and shows a result
 * menu in the system language. Start swaps the display strings for the detected language, and
 * Awake resets the timers and finds the AI car objects. Update adds frame time to each car's timer
 * while its wheel touches ground and latches that car's finish. Once the player finishes, OnGUI
 * stops the AI cars, ranks the times and offers menu, replay and exit buttons. The static finish
 * flag outlives scene loads, so each way out of the race clears it.
 */
using System;
using UnityEngine;

[Serializable]
public class TimerForRace : MonoBehaviour
{
	public string levelToLoad;

	public float pastTime;

	public WheelCollider myWC;

	/// <summary>
	/// Static, so one value is shared by all instances and survives a level reload until Awake or a
	/// menu button clears it.
	/// </summary>
	[NonSerialized]
	public static bool isFinished;

	public GUIText guiTime;

	public GUIText highScore;

	public GUISkin customSkin;

	public bool showMoreGui;

	public bool isVisible = true;

	public bool showTextField = true;

	public bool labelEnable = true;

	public float aiCarPastTime;

	public float aiCar2PastTime;

	public WheelCollider aiCarWC;

	public WheelCollider aiCar2WC;

	private bool aiCarFinished;

	private bool aiCar2Finished;

	/// <summary>
	/// Copied from the tunnel trigger's state on each frame the player's wheel rests on a
	/// finish-tagged collider.
	/// </summary>
	private bool isTunnelPassed;

	private string youWon_tr = "SEN KAZANDIN!";

	private string you2nd_tr = "İKİNCİ OLDUN";

	private string youLost_tr = "KAYBETTİN";

	private string ok_tr = "TAMAM";

	private string toMenu_tr = "MENÜ'YE DÖN";

	private string playAgain_tr = "TEKRAR OYNA";

	private string exit_tr = "ÇIKIŞ";

	private string time_tr = "Zaman: ";

	private string youWon_sp = "Te has ganado!";

	private string you2nd_sp = "You are Second";

	private string youLost_sp = "Has perdido";

	private string ok_sp = "BUENO";

	private string toMenu_sp = "VOLVER AL MENÚ";

	private string playAgain_sp = "JUGAR DE NUEVO";

	private string exit_sp = "SALIR";

	private string time_sp = "Tiempo: ";

	private string youWon_fr = "Vous avez gagné!";

	private string you2nd_fr = "Vous êtes deuxième";

	private string youLost_fr = "Tu as perdu";

	private string ok_fr = "Bien";

	private string toMenu_fr = "RETOUR AU MENU";

	private string playAgain_fr = "REJOUER";

	private string exit_fr = "SORTIR";

	private string time_fr = "Temps: ";

	private string youWon_ru = "Вы Bыиграли!";

	private string you2nd_ru = "Ты Второй";

	private string youLost_ru = "Вы Проиграли!";

	private string ok_ru = "OK";

	private string toMenu_ru = "ВЕРНИСЬ К МЕНЮ";

	private string playAgain_ru = "ИГРАТЬ СНОВА";

	private string exit_ru = "ВЫХОД";

	private string time_ru = "Bремя: ";

	/// <summary>
	/// English defaults, kept when the system language is none of the four checked in Start.
	/// </summary>
	private string youWon = "YOU WON!";

	private string you2nd = "YOU'RE 2nd!";

	private string youLost = "YOU LOST";

	private string ok = "OK";

	private string toMenu = "TO MENU";

	private string playAgain = "PLAY AGAIN";

	private string exit = "EXIT";

	private string time = "Time: ";

	private GameObject aiCar;

	private GameObject aiCar2;

	/// <summary>
	/// The language name is compared as a string, and only the eight display strings read by OnGUI
	/// are replaced.
	/// </summary>
	public virtual void Start()
	{
		if (Application.systemLanguage.ToString() == "Turkish")
		{
			youWon = youWon_tr;
			you2nd = you2nd_tr;
			youLost = youLost_tr;
			ok = ok_tr;
			toMenu = toMenu_tr;
			playAgain = playAgain_tr;
			exit = exit_tr;
			time = time_tr;
		}
		else if (Application.systemLanguage.ToString() == "Spanish")
		{
			youWon = youWon_sp;
			you2nd = you2nd_sp;
			youLost = youLost_sp;
			ok = ok_sp;
			toMenu = toMenu_sp;
			playAgain = playAgain_sp;
			exit = exit_sp;
			time = time_sp;
		}
		else if (Application.systemLanguage.ToString() == "French")
		{
			youWon = youWon_fr;
			you2nd = you2nd_fr;
			youLost = youLost_fr;
			ok = ok_fr;
			toMenu = toMenu_fr;
			playAgain = playAgain_fr;
			exit = exit_fr;
			time = time_fr;
		}
		else if (Application.systemLanguage.ToString() == "Russian")
		{
			youWon = youWon_ru;
			you2nd = you2nd_ru;
			youLost = youLost_ru;
			ok = ok_ru;
			toMenu = toMenu_ru;
			playAgain = playAgain_ru;
			exit = exit_ru;
			time = time_ru;
		}
	}

	public virtual void Update()
	{
		// The same hit struct is reused for the player's wheel and both AI wheels in turn.
		WheelHit hit = default(WheelHit);
		float deltaTime = Time.deltaTime;
		// A timer advances only on frames where its wheel reports a ground hit, so airborne frames
		// add no time.
		if (myWC.GetGroundHit(out hit))
		{
			if (hit.collider.gameObject.tag == "finish")
			{
				GameObject tunnel = GameObject.Find("TunnelSoundTrigger");
				isTunnelPassed = tunnel.GetComponent<SoundToggler>().isTunnelEntered;
				// Touching the finish counts only after the tunnel has been entered; before that
				// the timer keeps running.
				if (isTunnelPassed)
				{
					isFinished = true;
				}
			}
			if (!isFinished)
			{
				pastTime += deltaTime;
			}
			// Rounds to two decimals: a pastTime of 12.3456 becomes 1234.56, then 1235, then
			// 12.35, shown as "Time: 12.35".
			guiTime.text = time + (Mathf.Round(pastTime * 100f) / 100f);
		}
		// The AI finishes have no tunnel check, and once latched their timers stop.
		if (aiCarWC.GetGroundHit(out hit))
		{
			if (hit.collider.gameObject.tag == "finish")
			{
				aiCarFinished = true;
			}
			if (!aiCarFinished)
			{
				aiCarPastTime += deltaTime;
			}
		}
		if (aiCar2WC.GetGroundHit(out hit))
		{
			if (hit.collider.gameObject.tag == "finish")
			{
				aiCar2Finished = true;
			}
			if (!aiCar2Finished)
			{
				aiCar2PastTime += deltaTime;
			}
		}
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("menu");
			isFinished = false;
		}
	}

	public virtual void Awake()
	{
		// Runs before Start, clearing the static flag left over from an earlier race.
		pastTime = 0;
		aiCarPastTime = 0;
		aiCar2PastTime = 0;
		isFinished = false;
		isTunnelPassed = false;
		aiCar = GameObject.Find("AICar");
		aiCar2 = GameObject.Find("AICar2");
	}

	public virtual void OnGUI()
	{
		GUI.skin = customSkin;
		if (isFinished)
		{
			// Disabling the AICar components does not stop Update, so an unfinished AI timer still
			// grows while that wheel is grounded.
			aiCar.GetComponent<AICar>().enabled = false;
			aiCar2.GetComponent<AICar>().enabled = false;
			// Ties count as not faster. With pastTime 50, aiCarPastTime 48 and aiCar2PastTime 55,
			// the first test fails and the second passes, so the second-place label shows.
			if (pastTime < aiCarPastTime && pastTime < aiCar2PastTime)
			{
				if (labelEnable)
				{
					GUI.Label(new Rect(100f, 170f, 800f, 80f), youWon);
				}
			}
			else if (pastTime < aiCarPastTime || pastTime < aiCar2PastTime)
			{
				if (labelEnable)
				{
					GUI.Label(new Rect(100f, 170f, 800f, 80f), you2nd);
				}
			}
			else if (labelEnable)
			{
				GUI.Label(new Rect(100f, 200f, 800f, 80f), youLost);
			}
			// Pressing OK hides the result label and this button, then reveals the three buttons
			// below.
			if (isVisible && GUI.Button(new Rect(100f, 340f, 300f, 50f), ok))
			{
				showMoreGui = true;
				isVisible = false;
				labelEnable = false;
			}
			if (showMoreGui)
			{
				if (GUI.Button(new Rect(350f, 240f, 700f, 50f), toMenu))
				{
					aiCar2Finished = false;
					aiCarFinished = false;
					isFinished = false;
					Application.LoadLevel("menu");
				}
				if (GUI.Button(new Rect(350f, 330f, 700f, 50f), playAgain))
				{
					isFinished = false;
					aiCar2Finished = false;
					aiCarFinished = false;
					// Reloads the current scene by index, and Awake then resets the timers.
					Application.LoadLevel(Application.loadedLevel);
				}
				if (GUI.Button(new Rect(350f, 420f, 700f, 50f), exit))
				{
					isFinished = false;
					aiCar2Finished = false;
					aiCarFinished = false;
					Application.Quit();
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
