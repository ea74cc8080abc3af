/*
 * Lane 2 swap: when boat3 enters, the same-named child under Lane2SmallGray is hidden and this
 * object's renderer is shown.
 */
using UnityEngine;

public class RS2 : MonoBehaviour {

	public GameObject Lane1SmallGray;
	public GameObject Lane2SmallGray;
	// Use this for initialization
	void Start () {
		print("RS2 script on object ?" + this.gameObject.name);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other) {
		

		
		if(other.gameObject.name == "boat3")
		{	
			print("boat3 entered on L1");
			Lane2SmallGray.transform.FindChild(this.gameObject.name).GetComponent<MeshRenderer>().enabled = false;
			this.gameObject.transform.GetComponent<MeshRenderer>().enabled = true;
		}
		

		
	}
}
