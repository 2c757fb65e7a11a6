using UnityEngine;

public class AICar : MonoBehaviour {

	public float speed = 10;
	private Waypoint current;

	void Start () {
		current = Waypoint.start;
	}

	// Enabled by CountDown at Go and disabled by TimerForRace once the player finishes.
	void FixedUpdate () {
		Vector3 target = current.CalculateTargetPosition (transform.position);
		// Within 6 units the waypoint answers with the next one's position: that one leads now.
		if (target != current.transform.position)
			current = current.next;
		transform.position = Vector3.MoveTowards (transform.position, target, speed * Time.deltaTime);
	}
}
