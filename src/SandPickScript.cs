/*
 * Loads sand into a bucket in up to three steps while the gameplay script reports the vehicle as
 * docked. count selects which step a bucket entering the trigger runs. Each step plays its own
 * down animation once, guarded by its pick flag and UpCheckforLift, and shows the bucket's sand.
 */
using UnityEngine;
using System.Collections;

public class SandPickScript : MonoBehaviour {
	
	public GameObject Sand;
	public GameObject BuckSand;
	public GameObject TruckSand;
	public bool SandPickDone;
	public GameObject Car1;
	public GameObject Car2;
	public GameObject GP;
	public GameObject SWCS;
	public GameObject Character;
	public bool UpCheckforLift;
	public int count;
	public bool pick1, pick2, pick3;

	// Use this for initialization
	void Start () {
		
		// count is public; with the value set here, only the third branch can match, and that
		// branch also starts SandPickEject.
		count = 2;
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider other) {
		if(other.collider.tag=="Bucket" && GP.GetComponent<GamePlayScript>().isDocked){
			if(count == 0 && !pick1 && UpCheckforLift) {
				print ("Down1");
				Sand.animation.Play("down1");
				pick1 = true;
				BuckSand.SetActive(true);
			}
			else if(count == 1 && !pick2 &&  UpCheckforLift) {
				print ("Down2");
				Sand.animation.Play("down2");
				pick2 = true;
				BuckSand.SetActive(true);
			}
			else if(count == 2 && !pick3 && UpCheckforLift) {
				print ("Down3");
				Sand.animation.Play("down3");
				pick3 = true;
				BuckSand.SetActive(true);
				StartCoroutine(SandPickEject());
			}
		}
		
		
	}
	/// <summary>
	/// Runs two seconds after the last step. It clears both rotate flags and sets CheckCounter on
	/// the switch-car script before calling MoveBase, then vibrates and marks the pick as done.
	/// </summary>
	IEnumerator SandPickEject () {
		yield return new WaitForSeconds(2f);
		
		SWCS.GetComponent<SwitchCarScript>().LeftBase.SetActive(false);
		SWCS.GetComponent<SwitchCarScript>().RightBase.SetActive(false);
		SWCS.GetComponent<SwitchCarScript>().isRotateLeft = false;
		SWCS.GetComponent<SwitchCarScript>().isRotateRight = false;
		SWCS.GetComponent<SwitchCarScript>().CheckCounter = 2;	
		BuckSand.SetActive(true);
		SWCS.GetComponent<SwitchCarScript>().MoveBase();
		Handheld.Vibrate();
		SandPickDone = true;
		
	}
}
