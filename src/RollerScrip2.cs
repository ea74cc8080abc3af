using UnityEngine;

public class RollerScrip2 : MonoBehaviour
{
	public GameObject Lane1SmallGray;
	public GameObject Lane2SmallGray;
	// Use this for initialization
	void Start ()
	{   
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void OnTriggerEnter(Collider other) {	
		if (other.gameObject.name == "boat3") {
			print ("boat3 entered on L1");
			Lane2SmallGray.transform.FindChild (gameObject.name).GetComponent<MeshRenderer> ().enabled = false;
			transform.gameObject.GetComponent<MeshRenderer> ().enabled = true;
	}
}
	
}
