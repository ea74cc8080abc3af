using UnityEngine;

public class CamSwitch : MonoBehaviour {

	public GameObject InsideCam, OutsideCam, MainCamera, CameraButton;

	// Use this for initialization
	void Start () {
	}

	void CameraButtonClickListener() {
	}

	void CameraButtonUpClickListener() {
	}

	// Update is called once per frame
	void Update () {}
}
