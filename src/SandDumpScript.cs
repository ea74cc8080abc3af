using UnityEngine;

public class SandDumpScript : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	void OnTriggerEnter (Collider other){
		if (other.gameObject.name == "boat2") {
			
			
			
			
			print("boat 2 in this B");
			
			gameObject.transform.parent.GetComponent<MeshRenderer>().enabled = true;
			
			
			
			
		}
	}
}
