using UnityEngine;

public class MenuSound : MonoBehaviour
{

	private AudioSource backgroundMusic;
	public AudioClip BackgroundMusic;

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void Awake(){
		// The source is created in code, so nothing needs to be set up in the inspector except the
		// clip.
		backgroundMusic = gameObject.AddComponent (typeof(AudioSource)) as AudioSource;
		backgroundMusic.loop = true;
		backgroundMusic.clip = BackgroundMusic;
		backgroundMusic.volume = 0.4f;
		backgroundMusic.Play ();

	}
}
