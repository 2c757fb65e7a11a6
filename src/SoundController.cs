using UnityEngine;
using System.Collections;

public class SoundController : MonoBehaviour {

	public AudioClip crashClip;
	public AudioClip tunnelClip;

	private AudioSource crashSound;
	private AudioSource tunnelSound;
	private bool inTunnel;

	void Awake () {
		// The sources are created in code, so only the clips are set in the inspector.
		crashSound = gameObject.AddComponent (typeof(AudioSource)) as AudioSource;
		crashSound.clip = crashClip;
		tunnelSound = gameObject.AddComponent (typeof(AudioSource)) as AudioSource;
		tunnelSound.clip = tunnelClip;
		tunnelSound.loop = true;
		tunnelSound.volume = 0;
	}

	public IEnumerator Crash (float intensity) {
		crashSound.volume = intensity;
		crashSound.Play ();
		yield break;
	}

	// Fades the tunnel sound in (entered) or out over fadeTime seconds, a step a frame; a newer
	// call takes over from a fade still running.
	public IEnumerator ControlSound (bool entered, float fadeTime) {
		inTunnel = entered;
		if (entered)
			tunnelSound.Play ();
		while (inTunnel == entered && tunnelSound.volume != (entered ? 1 : 0)) {
			tunnelSound.volume = Mathf.Clamp01 (tunnelSound.volume + (entered ? 1 : -1) * Time.deltaTime / fadeTime);
			yield return null;
		}
		if (!entered && !inTunnel)
			tunnelSound.Stop ();
	}
}
