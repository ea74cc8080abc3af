/*
 * When the object named boat3 enters this trigger, the same-named small gray piece is hidden and
 * this object's renderer is shown.
 */
using UnityEngine;

public class RS1 : MonoBehaviour {
	public GameObject Lane1SmallGray;
	public GameObject Lane2SmallGray;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	

	
	void OnTriggerEnter(Collider other) {

		print("other name ? " + other);
		
		// Every name except Lane2RollerGray maps to lane 1. FindChild needs a child whose name
		// matches exactly.
		if(other.gameObject.name == "boat3" && this.gameObject.name != "Lane2RollerGray")
		{	
			print("boat3 entered on L1");
			Lane1SmallGray.transform.FindChild(this.gameObject.name).GetComponent<MeshRenderer>().enabled = false;
			this.gameObject.transform.GetComponent<MeshRenderer>().enabled = true;
		}
		
		if(other.gameObject.name == "boat3" && this.gameObject.name == "Lane2RollerGray")
		{	
			Lane2SmallGray.transform.FindChild(this.gameObject.name).GetComponent<MeshRenderer>().enabled = false;
			this.gameObject.transform.GetComponent<MeshRenderer>().enabled = true;
		}
		
	}
}
