/*
 * Spins this object about its own Y axis at speed degrees per second; at 50, one full turn takes
 * 7.2 seconds.
 */
using UnityEngine;

public class RotationScript : MonoBehaviour {
	public float speed= 50;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (0, 1*speed*Time.deltaTime,0 ,Space.Self);
	}
}
