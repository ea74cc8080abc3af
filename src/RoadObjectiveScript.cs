/*
 * Each frame, checks four lanes of ten tiles (L1G, L2G, R1G, R2G) and counts a lane as done once
 * all ten MeshRenderers are enabled. When a lane is done, its BoxColliders are turned off and,
 * depending on the scene name, it shows or hides the next patch, the Green markers and
 * ParkingArea, or sets TruckDone on a Detection component. The done checks stay true on later
 * frames, so bool flags keep the one-time steps from repeating. Coroutines wait, switch the camera
 * through GamePlayScript.CarChange, and turn vehicles off. Once the three white lines render,
 * GameOver is set after 3 seconds.
 */
using UnityEngine;
using System.Collections;

public class RoadObjectiveScript : MonoBehaviour {

	public GameObject Car4,Car3, Car2,Green1,Green2,GreenC;
	public GameObject TipperSand;
	/// <summary>
	/// One-shot guards, one per lane stage. The matching lane check stays true every frame after it
	/// is done, so without these flags the level steps would run again each frame.
	/// </summary>
	public bool Condition5Entered,Condition7Entered,Condition7_2Entered,Final_condition,Final_condition2;

	public GameObject ParkingArea;

	public GameObject GP;//used for Camera Change
	public GameObject RoadPatchFinal;

	public GameObject Lane1SmallGray;
	public GameObject WL1;//White Lines for Local Patch
	public GameObject WL2;
	public GameObject WL3;

	public GameObject L1G1;
	public GameObject L1G2;
	public GameObject L1G3;
	public GameObject L1G4;
	public GameObject L1G5;
	public GameObject L1G6;
	public GameObject L1G7;
	public GameObject L1G8;
	public GameObject L1G9;
	public GameObject L1G10;

	public GameObject Lane2SmallGray;
	public GameObject L2G1;
	public GameObject L2G2;
	public GameObject L2G3;
	public GameObject L2G4;
	public GameObject L2G5;
	public GameObject L2G6;
	public GameObject L2G7;
	public GameObject L2G8;
	public GameObject L2G9;
	public GameObject L2G10;

	public GameObject Lane1RollerGray;
	public GameObject R1G1;
	public GameObject R1G2;
	public GameObject R1G3;
	public GameObject R1G4;
	public GameObject R1G5;
	public GameObject R1G6;
	public GameObject R1G7;
	public GameObject R1G8;
	public GameObject R1G9;
	public GameObject R1G10;

	public GameObject Lane2RollerGray;
	public GameObject R2G1;
	public GameObject R2G2;
	public GameObject R2G3;
	public GameObject R2G4;
	public GameObject R2G5;
	public GameObject R2G6;
	public GameObject R2G7;
	public GameObject R2G8;
	public GameObject R2G9;
	public GameObject R2G10;

	/// <summary>
	/// GameOver is set only by DisplayFinalRoadPatch and switches Update to its hide-everything
	/// branch. The two CamChange flags make each camera switch happen at most once.
	/// </summary>
	public bool GameOver,SandDropCheck,DumpTruckCamChangeBool,RoadRollerCheck,RoadRollerCamChangeBool,PainterCheck;

	// Use this for initialization
	void Start () {
	}//end Start fn
	
	/// <summary>
	/// After 2 seconds, finds the object tagged GamePlay and sends it SetGameOverWithCrash with 1.
	/// GameOverFor7 below does exactly the same.
	/// </summary>
	IEnumerator GameOverFor5() {
		yield return new WaitForSeconds (2);
		GameObject.FindGameObjectWithTag("GamePlay").SendMessage("SetGameOverWithCrash", 1);
	}
	
	IEnumerator GameOverFor7() {
		yield return new WaitForSeconds (2);
		GameObject.FindGameObjectWithTag("GamePlay").SendMessage("SetGameOverWithCrash", 1);
	}
	
	// Update is called once per frame
	void Update () {
	// Once the level is over, the lane checks below are no longer polled, and the white lines and
	// lane overlays are hidden again on every frame.
	if (GameOver) //Level Over condition
		{
			WL1.SetActive (false);
			WL2.SetActive (false);
			WL3.SetActive (false);
			Lane1SmallGray.SetActive(false);
			Lane2SmallGray.SetActive(false);
			Lane1RollerGray.SetActive(false);
			Lane2RollerGray.SetActive(false);
		} else {
			//BEFORE FINAL ROAD PATCH.

			//Small Gray Roadpatch on L1
			if ((L1G1.transform.GetComponent<MeshRenderer> ().enabled) &&
			    (L1G2.transform.GetComponent<MeshRenderer> ().enabled) &&
			    (L1G3.transform.GetComponent<MeshRenderer> ().enabled) &&
			    (L1G4.transform.GetComponent<MeshRenderer> ().enabled) &&
			    (L1G5.transform.GetComponent<MeshRenderer> ().enabled) &&
			    (L1G6.transform.GetComponent<MeshRenderer> ().enabled) &&
			    (L1G7.transform.GetComponent<MeshRenderer> ().enabled) &&
			    (L1G8.transform.GetComponent<MeshRenderer> ().enabled) &&
			    (L1G9.transform.GetComponent<MeshRenderer> ().enabled) &&
			    (L1G10.transform.GetComponent<MeshRenderer> ().enabled)) {
			
				// This block runs again every frame while all ten tiles render, so anything after
				// it that must run once is guarded by Condition5Entered.
				L1G1.GetComponent<BoxCollider> ().enabled = false;
				L1G2.GetComponent<BoxCollider> ().enabled = false;
				L1G3.GetComponent<BoxCollider> ().enabled = false;
				L1G4.GetComponent<BoxCollider> ().enabled = false;
				L1G5.GetComponent<BoxCollider> ().enabled = false;
				L1G6.GetComponent<BoxCollider> ().enabled = false;
				L1G7.GetComponent<BoxCollider> ().enabled = false;
				L1G8.GetComponent<BoxCollider> ().enabled = false;
				L1G9.GetComponent<BoxCollider> ().enabled = false;
				L1G10.GetComponent<BoxCollider> ().enabled = false;
			
				//Display "Small gray road patch (lane 2) " on the road
				if (!Condition5Entered)
					Lane2SmallGray.SetActive (true);
			
				// For Level3 and Level5, the line above first shows Lane2SmallGray, and the
				// guarded block then hides it in the same frame. So the net effect is that it
				// stays hidden, while ParkingArea is shown.
				if (Application.loadedLevelName == "Level3") { 
					if (!Condition5Entered) {
						Condition5Entered = true;
						Lane2SmallGray.SetActive (false);
						ParkingArea.SetActive (true);
					}
				}
				if (Application.loadedLevelName == "Level4" || Application.loadedLevelName == "Level9") {
					if (!Condition5Entered) {
						Green2.SetActive (true);
						Condition5Entered = true;
					}
				}
				if (Application.loadedLevelName == "Level5") {
					if (!Condition5Entered) {
						Lane2SmallGray.SetActive (false);
						Green2.SetActive (false);
						Green1.SetActive (false);
						Condition5Entered = true;
						print ("TipperSand Animation Call");
						ParkingArea.SetActive(true);
						Lane1RollerGray.SetActive(false);
						Lane2RollerGray.SetActive(false);
					}
				}//end if Level5 loop
				if (Application.loadedLevelName == "Level6" || Application.loadedLevelName == "Level10") {
					if (!Condition5Entered) {
						Green2.SetActive (true);
						Green1.SetActive (false);
						Condition5Entered = true;
					}
				}//end if Level6 loop
			// Level7, Level8 and Level11 share Level6's steps: show Green2, hide Green1, and set
			// the flag.
			if(Application.loadedLevelName == "Level11" || Application.loadedLevelName == "Level8" || Application.loadedLevelName == "Level7")
			{
					if (!Condition5Entered) {
							Green2.SetActive (true);
							Green1.SetActive (false);
							Condition5Entered = true;
					}
			}//end if Level7 loop
		}//end if Condition 5

			//END Small Gray Road Patch (lane1)

			//Small Gray Roadpatch on L2
			if ((L2G1.transform.GetComponent<MeshRenderer> ().enabled) &&
			(L2G2.transform.GetComponent<MeshRenderer> ().enabled) &&
			(L2G3.transform.GetComponent<MeshRenderer> ().enabled) &&
			(L2G4.transform.GetComponent<MeshRenderer> ().enabled) &&
			(L2G5.transform.GetComponent<MeshRenderer> ().enabled) &&
			(L2G6.transform.GetComponent<MeshRenderer> ().enabled) &&
			(L2G7.transform.GetComponent<MeshRenderer> ().enabled) &&
			(L2G8.transform.GetComponent<MeshRenderer> ().enabled) &&
			(L2G9.transform.GetComponent<MeshRenderer> ().enabled) &&
			(L2G10.transform.GetComponent<MeshRenderer> ().enabled) ) {
			
				L2G1.GetComponent<BoxCollider> ().enabled = false;
				L2G2.GetComponent<BoxCollider> ().enabled = false;
				L2G3.GetComponent<BoxCollider> ().enabled = false;
			L2G4.GetComponent<BoxCollider> ().enabled = false;
			L2G5.GetComponent<BoxCollider> ().enabled = false;
			L2G6.GetComponent<BoxCollider> ().enabled = false;
			L2G7.GetComponent<BoxCollider> ().enabled = false;
			L2G8.GetComponent<BoxCollider> ().enabled = false;
			L2G9.GetComponent<BoxCollider> ().enabled = false;
			L2G10.GetComponent<BoxCollider> ().enabled = false;
			
				// This branch has no flag, so while lane 2 is complete it sets Green2 off and
				// ParkingArea on every frame.
				if (Application.loadedLevelName == "Level4" || Application.loadedLevelName == "Level9") {
					//Condition for disabling due to skid steer loader.
						Green2.SetActive (false);
						ParkingArea.SetActive (true);
					}
				if (Application.loadedLevelName == "Level5") {
						if (!Condition7Entered) {
							Green2.SetActive (false);
							Green1.SetActive (true);
							Lane1RollerGray.SetActive (true);
							// After 2 seconds, DelayDTCC switches the camera once and turns Car2
							// off. Condition7Entered, set just below, makes sure this coroutine is
							// started only once.
							StartCoroutine(DelayDTCC());
						Condition7Entered = true;
						}
				}
				 if (Application.loadedLevelName == "Level6" || Application.loadedLevelName == "Level10") {
					if (!Condition7Entered) {
						Green2.SetActive (false);
						Green1.SetActive (true);
						Lane1RollerGray.SetActive (true);
						StartCoroutine(DelayDTCC());
						Condition7Entered = true;
					}
				 }
				 if(Application.loadedLevelName == "Level11" || Application.loadedLevelName == "Level7" || Application.loadedLevelName == "Level8") {
					if (!Condition7Entered) {
							Green2.SetActive (false);
							Green1.SetActive (true);
							Lane1RollerGray.SetActive (true);
							StartCoroutine(DelayDTCC());
						Condition7Entered = true;
					}
				}
			}//end if Condition7
		
	
	//END Small Gray Road Patch (lane2)

	//ROLLER Graded(Condition-7)
			//Small Gray Roadpatch on R1
			if ((R1G1.transform.GetComponent<MeshRenderer> ().enabled) &&
			    	(R1G2.transform.GetComponent<MeshRenderer> ().enabled) &&
			    	(R1G3.transform.GetComponent<MeshRenderer> ().enabled) &&
			    	(R1G4.transform.GetComponent<MeshRenderer> ().enabled) &&
			    	(R1G5.transform.GetComponent<MeshRenderer> ().enabled) &&
			    	(R1G6.transform.GetComponent<MeshRenderer> ().enabled) &&
			    	(R1G7.transform.GetComponent<MeshRenderer> ().enabled) &&
			    	(R1G8.transform.GetComponent<MeshRenderer> ().enabled) &&
			    	(R1G9.transform.GetComponent<MeshRenderer> ().enabled) &&
			    	(R1G10.transform.GetComponent<MeshRenderer> ().enabled)) {
			
				R1G1.GetComponent<BoxCollider> ().enabled = false;
				R1G2.GetComponent<BoxCollider> ().enabled = false;
				R1G3.GetComponent<BoxCollider> ().enabled = false;
				R1G4.GetComponent<BoxCollider> ().enabled = false;
				R1G5.GetComponent<BoxCollider> ().enabled = false;
				R1G6.GetComponent<BoxCollider> ().enabled = false;
				R1G7.GetComponent<BoxCollider> ().enabled = false;
				R1G8.GetComponent<BoxCollider> ().enabled = false;
				R1G9.GetComponent<BoxCollider> ().enabled = false;
				R1G10.GetComponent<BoxCollider> ().enabled = false;
			
				// Has no guard flag, so each frame the roller lane stays complete in Level5, it
				// shows ParkingArea again and sets Car3's Detection.TruckDone to true.
				if(Application.loadedLevelName == "Level5") {
					ParkingArea.SetActive(true);
					Car3.GetComponent<Detection>().TruckDone = true;
					
			}//end if Level5 loop
				// In Levels 6 and 10, finishing roller lane 1 shows the second roller lane and
				// Green2 one time.
				if(Application.loadedLevelName == "Level6" || Application.loadedLevelName == "Level10") {
					if (!Condition7_2Entered) {
						Lane2RollerGray.SetActive (true);
						Green2.SetActive (true);
						Condition7_2Entered = true;
					}
				}//end if Level6 loop
				if(Application.loadedLevelName == "Level11" || Application.loadedLevelName == "Level7" || Application.loadedLevelName == "Level8") {
					if (!Condition7_2Entered) {
						Lane2RollerGray.SetActive (true);
						Green2.SetActive (true);
						Condition7_2Entered = true;
					}
				}
		}//end if Rolled Gray
		
			//END Roller Graded Road Patch (lane1)


			//Small Gray Roadpatch on R2
			if ((R2G1.transform.GetComponent<MeshRenderer> ().enabled) &&
			(R2G2.transform.GetComponent<MeshRenderer> ().enabled) &&
			(R2G3.transform.GetComponent<MeshRenderer> ().enabled) &&
			(R2G4.transform.GetComponent<MeshRenderer> ().enabled) &&
			(R2G5.transform.GetComponent<MeshRenderer> ().enabled) &&
			(R2G6.transform.GetComponent<MeshRenderer> ().enabled) &&
			(R2G7.transform.GetComponent<MeshRenderer> ().enabled) &&
			(R2G8.transform.GetComponent<MeshRenderer> ().enabled) &&
			(R2G9.transform.GetComponent<MeshRenderer> ().enabled) &&
			(R2G10.transform.GetComponent<MeshRenderer> ().enabled) ) {
			
			R2G1.GetComponent<BoxCollider> ().enabled = false;
			R2G2.GetComponent<BoxCollider> ().enabled = false;
			R2G3.GetComponent<BoxCollider> ().enabled = false;
			R2G4.GetComponent<BoxCollider> ().enabled = false;
			R2G5.GetComponent<BoxCollider> ().enabled = false;
			R2G6.GetComponent<BoxCollider> ().enabled = false;
			R2G7.GetComponent<BoxCollider> ().enabled = false;
			R2G8.GetComponent<BoxCollider> ().enabled = false;
			R2G9.GetComponent<BoxCollider> ().enabled = false;
			R2G10.GetComponent<BoxCollider> ().enabled = false;
			
				// The second roller lane finishes the roadwork for Levels 6 and 10: the gray
				// overlays and Green2 are hidden, and the three white lines are shown. DelayRRCC
				// then switches the camera after 2 seconds.
				if (Application.loadedLevelName == "Level6" || Application.loadedLevelName == "Level10") {
					if (!Final_condition){
						Lane1SmallGray.SetActive (false);
						Lane2SmallGray.SetActive (false);
						Green2.SetActive (false);
						WL1.SetActive(true);
						WL2.SetActive(true);
						WL3.SetActive(true);
						StartCoroutine(DelayRRCC());
						Final_condition = true;
					}
				}
				// For these levels, the truck is marked done and ParkingArea is shown, without the
				// white lines being turned on here.
				if(Application.loadedLevelName == "Level11" || Application.loadedLevelName == "Level7" || Application.loadedLevelName == "Level8") {
					if (!Final_condition){
						Car3.GetComponent<Detection>().TruckDone = true;
						ParkingArea.SetActive(true);
						
					}
				}
		}// end if Road Gray
		
			//END Road Graded Road Patch (lane2)
		
		//END BEFORE FINAL ROAD PATCH.
		//AFTER FINAL ROAD PATCH - INDUCED VEHICLE. CAMERA CHANGE TO PAINTER #8

			if ((WL1.transform.GetComponent<MeshRenderer> ().enabled) &&
			    	    (WL2.transform.GetComponent<MeshRenderer> ().enabled) &&
			    	    (WL3.transform.GetComponent<MeshRenderer> ().enabled) ) {
			
				// A new coroutine starts on each frame all three white lines render, until the
				// first one sets GameOver 3 seconds later and this block stops running.
				StartCoroutine(DisplayFinalRoadPatch());
				// The final step happens once per level through Final_condition2: GreenC is
				// hidden, ParkingArea is shown and Car4's Detection is marked TruckDone.
				if (Application.loadedLevelName == "Level6" || Application.loadedLevelName == "Level10") {
					if (!Final_condition2){
						GreenC.SetActive (false);
						Final_condition2 = true;
						ParkingArea.SetActive (true);
						Car4.GetComponent<Detection>().TruckDone = true;
					}
				}
				if(Application.loadedLevelName == "Level11" || Application.loadedLevelName == "Level7" || Application.loadedLevelName == "Level8") {
					if (!Final_condition2){
						GreenC.SetActive (false);
						Final_condition2 = true;
						ParkingArea.SetActive (true);
						Car4.GetComponent<Detection>().TruckDone = true;
					}
				}
		}		
	}//END ELSE fn
	
	}//END Update fn
	
	/// <summary>
	/// After 2 seconds, does the road-roller camera switch and turns Car3 off. It then shows GreenC
	/// in Levels 6, 7, 8, 10 and 11, which are the only levels that start this coroutine.
	/// </summary>
	IEnumerator DelayRRCC(){
		yield return new WaitForSeconds(2);
		RoadRollerCamChange ();
		Car3.SetActive (false);
		if (Application.loadedLevelName == "Level6" || Application.loadedLevelName == "Level10") {
			GreenC.SetActive (true);
		}
		
		if(Application.loadedLevelName == "Level7"){
			GreenC.SetActive (true);
		}
		
		if(Application.loadedLevelName == "Level8" || Application.loadedLevelName == "Level11"){
			GreenC.SetActive (true);
		}
	}
	
	/// <summary>
	/// Started from the lane 2 completion in Levels 5, 6, 7, 8, 10 and 11, so the camera moves on
	/// from the dump truck before Car2 is turned off.
	/// </summary>
	IEnumerator DelayDTCC(){
		yield return new WaitForSeconds(2);
		DumpTruckCamChange();
		Car2.SetActive(false);
	}
	
	/// <summary>
	/// The flag keeps this to a single CarChange call, even if several DelayDTCC coroutines were to
	/// finish.
	/// </summary>
	void DumpTruckCamChange() {
		if (!DumpTruckCamChangeBool) {
			GP.GetComponent<GamePlayScript> ().CarChange ();
			DumpTruckCamChangeBool = true;
		}
	}
	/// <summary>
	/// Calls CarChange three times in one frame, and only once per level thanks to the flag.
	/// Together with DumpTruckCamChange, this gives at most four CarChange calls.
	/// </summary>
	void RoadRollerCamChange() {
		if (!RoadRollerCamChangeBool) {
			GP.GetComponent<GamePlayScript> ().CarChange ();//Loader
			GP.GetComponent<GamePlayScript> ().CarChange ();//Dump Truck
			GP.GetComponent<GamePlayScript> ().CarChange ();//Road
			RoadRollerCamChangeBool = true;
		}
	}
	
	/// <summary>
	/// The 3-second wait lets the white lines show before GameOver makes the next Update hide them
	/// and the lane overlays, and RoadPatchFinal is shown in their place.
	/// </summary>
	IEnumerator DisplayFinalRoadPatch() {
		yield return new WaitForSeconds (3);
		GameOver = true;
		RoadPatchFinal.SetActive (true);
	}

}//end Class
