/*
 * Reads the stored level choice once in Awake, activates the matching child of the LevelsPositions
 * object and moves the truck to that level's marker object.
 */
using UnityEngine;

public class LevelsInitPos : MonoBehaviour {


	public GameObject Truck;
	public GameObject[] BackWheels;
	public GameObject[] Tyres;
	int levelNumber;


	//initializes the selected level from the level menu
	void Awake () 
	{	
		//set the truck initial pos to selected pos
		this.levelNumber = PlayerPrefs.GetInt("Selected Level");             

		// Levels are numbered from 1, so level 3 turns on child index 2.
		GameObject.Find ("LevelsPositions").transform.GetChild (levelNumber - 1).gameObject.SetActive(true);

		print ("selected Level is ?? " + this.levelNumber);
		// The marker is found by name, so level 3 uses CubeLevel3.
		Truck.transform.position = GameObject.Find ("CubeLevel"+levelNumber).transform.position;

		if (levelNumber == 3)     // level 3
		{
			Truck.transform.localRotation = Quaternion.Euler (Truck.transform.localEulerAngles.x, 
			                                                  Truck.transform.localEulerAngles.y,Truck.transform.localEulerAngles.z);

		}
		
	}



	// Use this for initialization
	void Start () {
		           
	}
	

	// Update is called once per frame
	void Update () {
	

	}


}
