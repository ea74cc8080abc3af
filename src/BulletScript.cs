/*
 * Launches the bullet forward each time it is enabled, then deactivates it after three seconds or
 * on its first collision.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour {

	public float shootForce=100;
	// Use this for initialization
	void OnEnable () {
		Invoke("Destroy",3);	
		rigidbody.AddForce(transform.forward*shootForce);
	}
	
	void Destroy()
	{
		gameObject.SetActive(false);
	}
	
	void OnDisable()
	{
		CancelInvoke();
	}
	
	void OnCollisionEnter(Collision col)
	{
		gameObject.SetActive(false);
	}
}
