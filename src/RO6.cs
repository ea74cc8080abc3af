/*
 * Each frame, checks whether all ten roller pieces of a lane have their mesh renderers shown, then
 * locks those pieces and switches lane and area objects on or off. When lane 1 is complete, the
 * code either turns on the parking area (in the scene named Level5) or opens lane 2 with its green
 * marker. When lane 2 is complete, both small gray lanes and the green marker are hidden and the
 * parking area is turned on. This class only reads the renderer flags.
 */
using UnityEngine;

public class RO6 : MonoBehaviour {
	
	/// <summary>
	/// Parent of the small lane 1 pieces. It is hidden once lane 2 is complete.
	/// </summary>
	public GameObject Lane1SmallGray;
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
	/// <summary>
	/// R1G1 to R1G10 are the pieces whose renderers must all be enabled for lane 1 to count as
	/// complete.
	/// </summary>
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
	
	public bool Condition7_2Entered;
	/// <summary>
	/// Set when lane 1 opens lane 2, so that block does not run again on later frames.
	/// </summary>
	public bool Condition7Entered;
	public GameObject Green2;
	public GameObject ParkingArea;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// Runs every frame. The && chain stops at the first hidden piece. Once the flag is set,
		// the whole test is false.
		if(
			R1G1.transform.GetComponent<MeshRenderer>().enabled == true &&
			R1G2.transform.GetComponent<MeshRenderer>().enabled == true &&
			R1G3.transform.GetComponent<MeshRenderer>().enabled == true &&
			R1G4.transform.GetComponent<MeshRenderer>().enabled == true &&
			R1G5.transform.GetComponent<MeshRenderer>().enabled == true &&
			R1G6.transform.GetComponent<MeshRenderer>().enabled == true &&
			R1G7.transform.GetComponent<MeshRenderer>().enabled == true &&
			R1G8.transform.GetComponent<MeshRenderer>().enabled == true &&
			R1G9.transform.GetComponent<MeshRenderer>().enabled == true &&
			R1G10.transform.GetComponent<MeshRenderer>().enabled == true &&
		    Condition7Entered == false
		 ){
			// Disabled colliders raise no more trigger events, so the finished pieces stop
			// reacting to contact.
			R1G1.GetComponent<BoxCollider>().enabled = false;
			R1G2.GetComponent<BoxCollider>().enabled = false;
			R1G3.GetComponent<BoxCollider>().enabled = false;
			R1G4.GetComponent<BoxCollider>().enabled = false;
			R1G5.GetComponent<BoxCollider>().enabled = false;
			R1G6.GetComponent<BoxCollider>().enabled = false;
			R1G7.GetComponent<BoxCollider>().enabled = false;
			R1G8.GetComponent<BoxCollider>().enabled = false;
			R1G9.GetComponent<BoxCollider>().enabled = false;
			R1G10.GetComponent<BoxCollider>().enabled = false;
			
			// In Level5 the flag is not set. While all ten pieces stay shown, this branch runs
			// again each frame, setting the same state again.
			if(Application.loadedLevelName == "Level5")
			{
				ParkingArea.SetActive(true);
			}
			else
			{
				// In other scenes, finishing lane 1 shows the lane 2 roller and the green marker.
				Lane2RollerGray.SetActive(true);
				Green2.SetActive(true);	
				Condition7Entered = true;
			}
		}
		
		// This test has no flag, so once lane 2 is full it repeats every frame with the same
		// result.
		if(
			R2G1.transform.GetComponent<MeshRenderer>().enabled == true &&
			R2G2.transform.GetComponent<MeshRenderer>().enabled == true &&
			R2G3.transform.GetComponent<MeshRenderer>().enabled == true &&
			R2G4.transform.GetComponent<MeshRenderer>().enabled == true &&
			R2G5.transform.GetComponent<MeshRenderer>().enabled == true &&
			R2G6.transform.GetComponent<MeshRenderer>().enabled == true &&
			R2G7.transform.GetComponent<MeshRenderer>().enabled == true &&
			R2G8.transform.GetComponent<MeshRenderer>().enabled == true &&
			R2G9.transform.GetComponent<MeshRenderer>().enabled == true &&
			R2G10.transform.GetComponent<MeshRenderer>().enabled == true
		){
			R2G1.GetComponent<BoxCollider>().enabled = false;
			R2G2.GetComponent<BoxCollider>().enabled = false;
			R2G3.GetComponent<BoxCollider>().enabled = false;
			R2G4.GetComponent<BoxCollider>().enabled = false;
			R2G5.GetComponent<BoxCollider>().enabled = false;
			R2G6.GetComponent<BoxCollider>().enabled = false;
			R2G7.GetComponent<BoxCollider>().enabled = false;
			R2G8.GetComponent<BoxCollider>().enabled = false;
			R2G9.GetComponent<BoxCollider>().enabled = false;
			R2G10.GetComponent<BoxCollider>().enabled = false;
			// Hides both small lanes and the green marker, leaving the parking area active.
			Lane1SmallGray.SetActive(false);
			Lane2SmallGray.SetActive(false);
			Lane2RollerGray.SetActive(true);
			Green2.SetActive(false);
			ParkingArea.SetActive(true);
			
		}
		
	}
}
