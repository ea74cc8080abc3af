/*
 * Fills road patches as the truck drives over them. Patch1 and Patch2 are lift stops: when boat2
 * enters one, lift controls turn on and the truck snaps onto the patch. Once the lift-up animation
 * has played, the patch plays the road-fill animation and turns the controls off. Every other
 * patch fills on contact. Each contact also shrinks the sand pile's y scale, snapping it to zero
 * below a threshold.
 */
using UnityEngine;

public class OnRoadPatchHit : MonoBehaviour {

	private bool isAnimationPlayed;
	/// <summary>
	/// Static, so it is shared by every patch. Each instance's Start clears it, and the LastPatch
	/// trigger sets it so Patch2 can fill.
	/// </summary>
	private static bool isLastElementOfFirstLaneChecked;
	public GameObject sand;
	// Use this for initialization
	void Start () {
		isAnimationPlayed = false;
		isLastElementOfFirstLaneChecked = false;
	}
	
	// Update is called once per frame
	void Update () {
		if ( FindObjectOfType<TruckLiftControls>().isUpAnimationPlayed == true && isAnimationPlayed == false && transform.name == "Patch1" ) {
			print ("In Patch 1");
			playRoadFillAnim();
			FindObjectOfType<TruckLiftControls>().DisableTruckLiftControls();
		}
		// Patch2 fills only in these levels and only after the truck has reached LastPatch.
		if (Application.loadedLevelName == "Level4" || Application.loadedLevelName == "Level7" || Application.loadedLevelName == "Level9" || Application.loadedLevelName == "Level8" || Application.loadedLevelName == "Level11") {
			if ( FindObjectOfType<TruckLiftControls>().isUpAnimationPlayed == true && isAnimationPlayed == false && transform.name == "Patch2" && isLastElementOfFirstLaneChecked == true ) {
				print ("In Patch 2");
				playRoadFillAnim ();
				FindObjectOfType<TruckLiftControls> ().DisableTruckLiftControls ();
			}
		}
		if (Application.loadedLevelName == "Level3") {
			if(sand != null)
			{
				// In Level3 each contact removes 0.15. Starting from a y of 1, six contacts leave
				// 0.1, below 0.2, and the MySand-tagged object is then flattened rather than sand
				// itself.
				if(sand.transform.localScale.y < 0.2f)
				{
					GameObject.FindGameObjectWithTag ("MySand").transform.localScale = new Vector3(sand.transform.localScale.x,0,sand.transform.localScale.z);
				}
			}
				
		} 
		if (Application.loadedLevelName == "Level4" || Application.loadedLevelName == "Level7" || Application.loadedLevelName == "Level8" || Application.loadedLevelName == "Level9" || Application.loadedLevelName == "Level11" ) {
			if(sand != null)
			{
				// In the other listed levels each contact removes 0.07. From a y of 1, thirteen
				// contacts leave 0.09, below 0.1, so y snaps to 0.
				if(sand.transform.localScale.y < 0.1f)
				{
					sand.transform.localScale = new Vector3(sand.transform.localScale.x,0,sand.transform.localScale.z);
				}
			}
		}
    }

	void OnTriggerEnter ( Collider other ) {
		if ( other.gameObject.name == "boat2" && FindObjectOfType<TruckLiftControls>().isTruckLiftControlsEnabled == false && transform.name == "Patch1" ) {
			FindObjectOfType<TruckLiftControls>().EnableTruckLiftControls();
			AssignTruckPosition();
		}
		else if (other.gameObject.name == "boat2" && FindObjectOfType<TruckLiftControls>().isTruckLiftControlsEnabled == false && transform.name == "Patch2") {
			FindObjectOfType<TruckLiftControls>().EnableTruckLiftControls();
			AssignTruckPosition();
		}
		else if ( other.gameObject.name == "boat2" && isAnimationPlayed == false ) {
			playRoadFillAnim();
			transform.GetComponent<OnRoadPatchHit>().enabled = false;
		}
		if ( other.gameObject.name == "boat2" && FindObjectOfType<TruckLiftControls>().isTruckLiftControlsEnabled == false && transform.name == "LastPatch" ) {
			isLastElementOfFirstLaneChecked = true;
		}
		if (Application.loadedLevelName == "Level3") {
			if(sand != null)
			sand.transform.localScale = new Vector3(sand.transform.localScale.x,sand.transform.localScale.y-0.15f,sand.transform.localScale.z);
		}
		if (Application.loadedLevelName == "Level4" || Application.loadedLevelName == "Level7" || Application.loadedLevelName == "Level8" || Application.loadedLevelName == "Level9" || Application.loadedLevelName == "Level11") {
			if(sand != null)
			sand.transform.localScale = new Vector3(sand.transform.localScale.x,sand.transform.localScale.y-0.07f,sand.transform.localScale.z);
		}
		// The collider is turned off after any trigger entry, so each patch reacts to only one
		// contact.
		GetComponent<BoxCollider> ().enabled = false;
	}

	public void playRoadFillAnim() {
		print ("playRoadFillAnim()");
		// The fill animation lives on the parent and plays at three times normal speed.
		transform.parent.animation["FullRoadAnim"].speed = 3f;
		transform.parent.animation.Play("FullRoadAnim");
		isAnimationPlayed = true;
	}

	public void AssignTruckPosition() {
		print ("AssignTruckPosition()(");
		// boat2 is made kinematic before it is moved, so physics does not fight the snap. x and z
		// come from the patch, and y comes from the car named by the selected_car setting.
		GameObject.Find ("boat2").GetComponent<Rigidbody> ().isKinematic = true;
		FindObjectOfType<TruckLiftControls>().Truck.transform.parent.transform.position = new Vector3(transform.position.x, 
		                                                                                              GameObject.Find (PlayerPrefs.GetString ("selected_car")).transform.position.y, transform.position.z);
	}
}
