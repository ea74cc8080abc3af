/*
 * Loads the level selection scene on any mouse press or tap.
 */
using UnityEngine;

public class PlayClick : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
						Application.LoadLevel ("LevelSelectionScene");
				}
	
	}
}
