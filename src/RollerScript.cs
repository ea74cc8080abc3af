/*
 * When an object named boat3 enters this trigger, hides the child with this object's name under
 * Lane1SmallGray, or under Lane2SmallGray if this object is named Lane2RollerGray. It then turns
 * on this object's own MeshRenderer. A matching child must exist.
 */
using UnityEngine;

public class RollerScript : MonoBehaviour
{
	public GameObject Lane1SmallGray;
	public GameObject Lane2SmallGray;
	// Use this for initialization
	void Start ()
	{   
		print("Roller Script on object ?"+gameObject.name);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void OnTriggerEnter(Collider other) {	
	if (other.gameObject.name == "boat3" && gameObject.name != "Lane2RollerGray")
	{
			print("boat3 entered on L1");
			Lane1SmallGray.transform.FindChild(gameObject.name).GetComponent<MeshRenderer>().enabled = false;
			transform.gameObject.GetComponent<MeshRenderer>().enabled = true;
	}
		
		if (other.gameObject.name == "boat3" && gameObject.name == "Lane2RollerGray") {
			Lane2SmallGray.transform.FindChild(gameObject.name).GetComponent<MeshRenderer>().enabled = false;
			transform.gameObject.GetComponent<MeshRenderer>().enabled = true;
		}
}
	
}
