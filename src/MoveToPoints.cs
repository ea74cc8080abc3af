/*
 * Moves this object through the listed waypoints one after another. Each leg lasts timeToTake
 * seconds and spawns a trail copy every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MoveToPoints : MonoBehaviour {


	public float timeToTake = 1.0f; // time in seconds for the movement to take
	public List<Transform> locations;    // any number of waypoints that can be entered in the Inspector
	public GameObject trail;
	private Transform _transform;   
	private bool hasReachedTarget = false;
	
	void Awake()
	{
		_transform = transform;
	}
	
	IEnumerator Start()
	{
		foreach( Transform t in locations )
		{
			StartCoroutine( MoveTo( _transform, t.position, timeToTake ) ); //move the item
			
			while( !hasReachedTarget )//wait until the item has moved
			{
				yield return null;
			}
		}
	}
	
	IEnumerator MoveTo( Transform objectToMove, Vector3 targetPosition, float timeToTake )
	{
		float t = 0.0f;
		Vector3 originalPosition = objectToMove.position;
		// This is reset here, before the first yield, so the waiting loop in Start sees false for
		// the new leg instead of the previous leg's true.
		hasReachedTarget = false;
		while( t < 1.0f )
		{
			// With timeToTake 1 at 60 frames per second, t reaches 1 after about 60 frames. Lerp
			// clamps t, so the last step lands on the target.
			t += Time.deltaTime / timeToTake;
			objectToMove.position = Vector3.Lerp( originalPosition, targetPosition, t );       // interpolate the position over time
			
			Instantiate(trail,_transform.position,Quaternion.identity);
			yield return null;

		}
		hasReachedTarget = true;
	}
}
