/*
 * Completes the grass levels once every patch is cleared. Touching a level's flower object
 * destroys it, then any patch left with no children is destroyed, and Update watches the farm root
 * until it has no children. Only Level1, Level5 and Level7 are handled: Level1 and Level7 use the
 * farm root "farm 1 grass" and the flower "floral04", Level5 "farm 4 grass" and "floral06".
 */
using UnityEngine;
using System.Collections;

public class TruckCollsionGrass : MonoBehaviour {

	/// <summary>
	/// Latches once completion starts, so the coroutine is not started again on later frames while
	/// the farm stays empty.
	/// </summary>
	private bool isGameComplete = false;

	// Use this for initialization
	void Start () {
	
	}
	IEnumerator callGameComplete()
	{
		yield return new WaitForSeconds(2);
		GameObject.FindGameObjectWithTag ("GamePlay").SendMessage ("SetGameOverWithCrash", 1);
		print ("game completed !!!!!!!!!!!!!!!!!!!!!!!");


	}
	// Update is called once per frame
	void Update () {

		if (Application.loadedLevelName == "Level1") {
			if (GameObject.Find ("farm 1 grass").transform.childCount == 0 && !isGameComplete) {
						isGameComplete = true;
						StartCoroutine (callGameComplete ());
				}
		}

		if (Application.loadedLevelName == "Level5") {
			if (GameObject.Find ("farm 4 grass").transform.childCount == 0 && !isGameComplete) {
				isGameComplete = true;
				StartCoroutine (callGameComplete ());
			}
		}
		if (Application.loadedLevelName == "Level7") {
			if (GameObject.Find ("farm 1 grass").transform.childCount == 0 && !isGameComplete) {
				isGameComplete = true;
				StartCoroutine (callGameComplete ());
			}
		}

	
	}
	void OnTriggerEnter(Collider other)
	{
		if (Application.loadedLevelName == "Level1") {
						if (other.gameObject.name == "floral04") {
			
								Destroy (other.gameObject);
			
						}
						// Destroy takes effect at the end of the frame, so a patch whose last
						// flower was just destroyed still counts it here and is removed on a later
						// trigger.
						foreach(Transform tr in GameObject.Find("farm 1 grass").transform)
				{
					if(tr.childCount == 0){
						Destroy(tr.gameObject);
					}
				}
				}


		if (Application.loadedLevelName == "Level5") {
			if (other.gameObject.name == "floral06") {
				
				Destroy (other.gameObject);
				
			}
			foreach(Transform tr in GameObject.Find("farm 4 grass").transform)
			{
				if(tr.childCount == 0){
					Destroy(tr.gameObject);
				}
			}
		}

		if (Application.loadedLevelName == "Level7") {
			if (other.gameObject.name == "floral04") {
				
				Destroy (other.gameObject);
				
			}
			foreach(Transform tr in GameObject.Find("farm 1 grass").transform)
			{
				if(tr.childCount == 0){
					Destroy(tr.gameObject);
				}
			}
		}
	}
}
