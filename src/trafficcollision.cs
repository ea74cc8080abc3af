/*
 * Destroys this traffic object on any collision except one with the object named polySurface43.
 */
using UnityEngine;

public class trafficcollision : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.name != "polySurface43")
        {
            Destroy(transform.gameObject);
        }
    }
}
