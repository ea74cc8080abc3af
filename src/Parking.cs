/*
 * Ends a level once the vehicle stays parked. Entering a GameOver-tagged trigger starts a
 * two-second countdown, and leaving it stops the countdown. When it runs out, the static Isparked
 * flag is set and SetGameOverWithCrash is sent with 1 to the GamePlay-tagged object.
 */
using UnityEngine;

public class Parking : MonoBehaviour {
	bool StartDetection;
	public static bool Isparked;
	/// <summary>
	/// Reset when the vehicle leaves the trigger, so the countdown starts over on its next entry.
	/// </summary>
	float Totaltime=2f;
	// Use this for initialization
	void Start () {

		Isparked = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (StartDetection) {
			if (Totaltime>0){
				Totaltime-=Time.deltaTime;
			}else{
				Isparked=true;
				GameObject.FindGameObjectWithTag("GamePlay").SendMessage("SetGameOverWithCrash",1);
				StartDetection=false;


			}
		}
		
	}

	void OnTriggerEnter(Collider collider)
	{
		if(collider.gameObject.tag=="GameOver"){
			StartDetection=true;
			
		}

	}

	void OnTriggerExit(Collider collider)
	{
		if(collider.gameObject.tag=="GameOver"){
			StartDetection=false;
			Totaltime=2f;
		}
	}
}
