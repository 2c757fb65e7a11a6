/*
 * Plays a crash sound on collision, louder for faster and more head-on hits; sound must be set, by
 * Main or the inspector, before a collision arrives.
 */
using UnityEngine;

[System.Serializable]
public class CrashController : MonoBehaviour {

    public SoundController sound;
    private Car car;
	

    public virtual  void  OnCollisionEnter (Collision collInfo){
        if (this.enabled && collInfo.contacts.Length > 0) {
            float intensity = Mathf.Clamp01 (collInfo.relativeVelocity.magnitude * 0.08f);
            intensity *= Mathf.Clamp01 (0.3f + Mathf.Abs (Vector3.Dot (collInfo.relativeVelocity.normalized, collInfo.contacts[0].normal)));
            // Example: speed 10 head-on gives 0.8, times 1, then 0.9; the result stays within 0.5
            // to 1.
            intensity = intensity * 0.5f + 0.5f;
			
			StartCoroutine(sound.Crash(intensity));
        }
    }
    public virtual  void  Main (){
        sound = (SoundController) transform.root.GetComponent(typeof(SoundController));
        car = (Car) transform.GetComponent(typeof(Car));
    }

}
