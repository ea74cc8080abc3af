/*
 * Prints the name of every collider that enters this object's trigger; contact has no other
 * effect.
 */
using UnityEngine;

public class GrassColissionScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider other)
	{
		print("collison nae ?"+other.gameObject.name);
	}
}
