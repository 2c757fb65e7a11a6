/*
 * Waypoints form a chain through next, and the one marked isStart becomes the shared start.
 * CalculateTargetPosition aims at this waypoint until within 6 units of it, then at the next.
 */
using UnityEngine;

public class Waypoint : MonoBehaviour {

	public static Waypoint start;
	public Waypoint next;

	public bool isStart = false;

	public Vector3 CalculateTargetPosition (Vector3 position)
	{
		return Vector3.Distance(transform.position, position)>=6 ? transform.position : next.transform.position;
	}

	void Awake () {
	
		if(!next){
			Debug.Log("This waypoint is not connected,you need to set the next waypoint!",this);
		}
		
		if(isStart == true){
			start = this;
		}
	}
	
	void OnDrawGizmos () {
		
		Gizmos.color = new Color(1,0f,0f,0.3f);
		Gizmos.DrawCube(transform.position,new Vector3(5,5,5));
		
		if(next){
			Gizmos.color = Color.green;
			Gizmos.DrawLine(transform.position,next.transform.position);
		}
	}

}
