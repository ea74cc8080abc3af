using UnityEngine;

public class lookAtDestination : MonoBehaviour {

	public GameObject destination;
	// Use this for initialization
	void Start () 
	{
		int level = PlayerPrefs.GetInt ("Selected Level");
		foreach (Transform ts in GameObject.Find ("LevelsPositions").transform) {
			if (ts.gameObject.activeSelf == true) 
			{
				destination = ts.transform.GetChild(0).gameObject;
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.LookAt (destination.transform.position);
	}
}
