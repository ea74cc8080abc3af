/*
 * Each call to change switches between a dashboard view and a follow view. In dashboard mode the
 * main camera is parented to the truck at DriverPos's pose with SmoothFollow off. Otherwise it is
 * unparented and SmoothFollow is turned back on.
 */
using UnityEngine;

public class CameraChangeBtn : MonoBehaviour {

	public GameObject DashBoardimage;
	public GameObject MainCam;
	public GameObject Truck;
	bool toggle=false;


	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void change(){
		toggle=!toggle;
		print("camera clicked");
		if(toggle){
			DashBoardimage.SetActive(true);
			MainCam.transform.SetParent(Truck.transform);
			MainCam.transform.position = GameObject.Find("DriverPos").transform.position;
			MainCam.transform.rotation = GameObject.Find("DriverPos").transform.rotation;
			MainCam.GetComponent<SmoothFollow>().enabled =false;

		}else{
			DashBoardimage.SetActive(false);
			// Setting parent to null keeps the camera's current world pose, and SmoothFollow moves
			// it from there.
			MainCam.transform.parent = null;
			MainCam.GetComponent<SmoothFollow>().enabled =true;

		}
	}
}
