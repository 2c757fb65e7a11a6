/*
 * Runs a start countdown: Start picks the go text by system language and launches StartRace, which
 * freezes the cars and timers, shows one number per second, then frees the player car and either
 * the AI cars with the race timer or the plain timer, and hides the text.
 */
using UnityEngine;
using System.Collections;

//Carrera: Controla el tiempo de inicio de carrera
[System.Serializable]
public class CountDown : MonoBehaviour {

   private int countDown;
   public GUIText guiCountDown;
   public int countMax;
   public bool isRace = true;
	
	private string goo_tr = "BAŞLA!!!";
	private string goo_sp = "EMPIEZA!!";
	private string goo_fr = "DÉMARRER!!";
	private string goo_ru = "СТАРТ!!";
	private string goo = "GOOO!!";
	
	public  virtual  void  Start (){
		guiCountDown.enabled=true;	
		if( Application.systemLanguage.ToString() == "Turkish") goo = goo_tr;
		else if(Application.systemLanguage.ToString() == "Spanish") goo = goo_sp;
		else if(Application.systemLanguage.ToString() == "French") goo = goo_fr;
		else if(Application.systemLanguage.ToString() == "Russian") goo = goo_ru;
        StartCoroutine(StartRace());
    }
    public virtual  IEnumerator  StartRace (){
    	// The menu's mode overrides the inspector value of isRace.
    	isRace = MenuController.isRace;
		
		GameObject car = GameObject.Find("Car");
		
		car.GetComponent<Car>().enabled = false;
		GetComponent<TimerForRace>().enabled = false;
		GetComponent<Timer>().enabled = false;
		
		GameObject aiCar = GameObject.Find("AICar");
		GameObject aiCar2 = GameObject.Find("AICar2");
		if(isRace)
		{		
			aiCar.GetComponent<AICar>().enabled = false;
			aiCar2.GetComponent<AICar>().enabled = false;
		}
		else
		{
			// Outside a race the AI cars are destroyed; later steps touch them only when isRace is
			// true.
			Destroy(aiCar);
			Destroy(aiCar2);
		}
		
		
		countDown = countMax;
		// With countMax 3 it shows 3, 2, 1 and the go text, one second each.
		for(; countDown > -1; countDown--)
		{
			if(countDown==0)
			{
				guiCountDown.text = goo;
				yield return new WaitForSeconds(1);
				
				// Control returns only after the go text has been shown for its full second.
				car.GetComponent<Car>().enabled = true;
							
				if(isRace)
				{
					aiCar.GetComponent<AICar>().enabled = true;
					aiCar2.GetComponent<AICar>().enabled = true;
					GetComponent<TimerForRace>().enabled = true;
				}
				else GetComponent<Timer>().enabled = true;
				
			}
			else
			{	
				guiCountDown.text = countDown.ToString();
				yield return new WaitForSeconds(1);
			}
		}		
		guiCountDown.enabled=false;	
    }
    public virtual  void  Update (){
    }
    public virtual  void  Main (){
    }
	
}
