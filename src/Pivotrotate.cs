/*
 * Turns the camera pivot to fixed yaw angles: 180 looks back, 0 looks forward and -165 looks back
 * and slightly right.
 */
using UnityEngine;

public class Pivotrotate : MonoBehaviour {
	bool CameraMove;
	bool CameraMovefront;
	// Use this for initialization
	void Start () {


	}
	
	// Update is called once per frame
	void Update () {
		if (CameraMove) {

		}
		if (CameraMovefront){
			CameraMovefront=false;


		}

	}

	public void SetcameraFlag()
	{
		// Rotations are set straight on localRotation, so they apply at once with no easing.
		transform.localRotation=Quaternion.Euler(0,180,0);
	}
	public void SetCameraFlagfront()
	{
		transform.localRotation=Quaternion.Euler(0,0,0);
	}
	public void SetCameraSlightRight()
	{
		transform.localRotation=Quaternion.Euler(0,-165,0);
	}
}
