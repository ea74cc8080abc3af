/*
 * Prints the colliding object's tag whenever a collision begins; Start and Update do
 * nothing.
 */
using UnityEngine;

public class colliderTesting : MonoBehaviour {

	// Use this for initialization
	void Start () {
	        
    }

    void OnCollisionEnter(Collision other)
    {
        print("Testing : " + other.collider.tag);
    }
	// Update is called once per frame
	void Update () {


	}
}
