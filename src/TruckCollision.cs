/*
 * Freezes the parent's rigidbody one second after start; entering this level's destination trigger
 * once waits two seconds, sends SetGameOverWithCrash with 1 to the GamePlay-tagged object and may
 * unlock another level.
 */
using UnityEngine;
using System.Collections;
using TorlaRa;

public class TruckCollision : MonoBehaviour {


	bool isGameComplete;

	public int LevelNumber;

	
	// Use this for initialization
	void Start () {
	
		Invoke("StopTruck",1);
		
		LevelNumber = PlayerPrefs.GetInt("Selected Level");
	
		
	}

	void StopTruck(){
	
		transform.parent.transform.GetComponent<Rigidbody>().isKinematic=true;

	}

	IEnumerator callGameComplete(){
		yield return new WaitForSeconds(2);

		GameObject.FindGameObjectWithTag("GamePlay").SendMessage("SetGameOverWithCrash",1);

		print ("game completed !!!!!!!!!!!!!!!!!!!!!!!");



		// Only levels up to 3 unlock more: Selected Level 2 with Levels Unlocked 2 gives 3.
		if(PlayerPrefs.GetInt("Selected Level")<=3 && PlayerPrefs.GetInt("Selected Level")+1 >  PlayerPrefs.GetInt("Levels Unlocked")){
			
			PlayerPrefs.SetInt("Levels Unlocked", PlayerPrefs.GetInt("Levels Unlocked",1)+1); 

		}


	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter(Collider other){
		Debug.Log("collider name in trigger detection "+other.collider.name);

		// Level 2 matches only CubeLevelDest2.
		if(other.collider.name=="CubeLevelDest"+LevelNumber && !isGameComplete){
		
			isGameComplete=true;
			StartCoroutine(callGameComplete());
		}

	}

}
