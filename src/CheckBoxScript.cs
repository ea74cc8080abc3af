using UnityEngine;

public class CheckBoxScript : MonoBehaviour {
	
	
	public GameObject Sand;
	public GameObject SWCS;
	// Use this for initialization
	void Start () {
	
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	void OnTriggerExit(Collider other){
		
		if(other.collider.tag=="Bucket"){
			
			Sand.GetComponent<SandPickScript>().UpCheckforLift=true;
			MonoBehaviour.print("UpforCheckLift");
		}
		
	}
}
