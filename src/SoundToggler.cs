/*
 * Flags tunnel entry and drives the scene's SoundController: entering the trigger starts its
 * ControlSound coroutine with true, leaving starts it with false, both passing fadeTime.
 */
using UnityEngine;

[System.Serializable]
public class SoundToggler : MonoBehaviour {

	public float fadeTime = 1f; // time in seconds
	SoundController soundScript;

	public bool isTunnelEntered;

	// Use this for initialization
	public virtual void  Start () {

		// find this SoundController script instance
		soundScript = (SoundController) FindObjectOfType (typeof(SoundController));		

	}
	
	public virtual void  Awake () {
		isTunnelEntered = false;
	}
	
	public virtual void  OnTriggerEnter () {

		// Only Awake clears this, so it stays true after exit; Timer reads it to accept the
		// finish.
		isTunnelEntered = true;
		StartCoroutine  (soundScript.ControlSound (true, fadeTime));
	}

	public virtual void  OnTriggerExit () {
		StartCoroutine  (soundScript.ControlSound (false, fadeTime));
	}
}
