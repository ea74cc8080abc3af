/*
 * Each frame copies the bus's local yaw onto this camera's local roll and keeps the other two
 * angles, so the map turns with the vehicle.
 */
using UnityEngine;

public class MapCameraScript : MonoBehaviour {
	public Transform bus;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y,bus.localEulerAngles.y);

	}
}
