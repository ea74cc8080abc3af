/*
 * Gates the start of a level behind an instruction panel. Awake hides the driving buttons. Each OK
 * handler hides its own panel (tar, roller or paint), shows the buttons, turns on the car's
 * Rotation steering, restarts the GamePlayScript timer and raises the static isGameStart flag.
 */
using UnityEngine;

public class ObjScript : MonoBehaviour {

	/// <summary>
	/// Static, so it keeps its value across scene loads until Start clears it again.
	/// </summary>
	public static bool isGameStart = false;
	public GameObject TarImageObj;
	public GameObject RollerImageObj;
	public GameObject PaintObj;
	public GameObject ObjOKButton;
	public GameObject RaceButton, BreakButton, GearButton, CameraButton, Car1;
	
	void Awake()
	{
		HideAll ();
	}

	void ShowAll() {
		RaceButton.SetActive(true);
		BreakButton.SetActive(true);
		GearButton.SetActive(true);
		CameraButton.SetActive(true);
		Car1.GetComponent<Rotation>().enabled=true;
		Car1.GetComponent<Rotation> ().texture_steering = (Texture2D)Resources.Load ("steering",
		                                                                             typeof(Texture2D));
		// Only in Level5 is a second object, boat1, given working Rotation control.
		if(Application.loadedLevelName == "Level5")
		{
			GameObject.Find("boat1").GetComponent<Rotation>().enabled = true;
		}   
	
	}
	
	public void HideAll() {
		RaceButton.SetActive(false);
		BreakButton.SetActive(false);
		GearButton.SetActive(false);
		CameraButton.SetActive(false);

	}
	public void ObjOK1()
	{
				
				TarImageObj.SetActive(false);
				ShowAll();
				FindObjectOfType<GamePlayScript>().setTime();
				isGameStart = true;
	}
	
	public void ObjOK1R()
	{
		
		ShowAll();
		RollerImageObj.SetActive(false);
		isGameStart = true;
		FindObjectOfType<GamePlayScript>().setTime();
	}
	
	public void ObjOK1P()
	{
		
		ShowAll();
		PaintObj.SetActive(false);
		isGameStart = true;
		FindObjectOfType<GamePlayScript>().setTime();
	}


	// Use this for initialization
	void Start ()
	{
		isGameStart = false;
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
