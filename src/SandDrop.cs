/*
 * Reacts when an object named boat2 enters this trigger. Depending on this object's name and its
 * parent lane, it shows or hides the dust renderer and may play the tipper's Down animation, then
 * makes its own mesh visible.
 */
using UnityEngine;

public class SandDrop : MonoBehaviour {
	
	public GameObject boat2Tipper;
	public GameObject Dust;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		
		
	
	}
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.name == "boat2")
		{
			// The lanes swap roles: Gray10 shows dust in Lane1 but plays Down in Lane2, and Gray5
			// does the reverse.
			if(gameObject.name == "Gray10" && gameObject.transform.parent.name == "Lane1SmallGray")
			{
				
				Dust.GetComponent<Renderer>().enabled = true;
			}
			if(gameObject.name == "Gray5" && gameObject.transform.parent.name == "Lane1SmallGray")
			{
				boat2Tipper.animation.Play("Down");
				Dust.GetComponent<Renderer>().enabled = false;
				
			}
			if(gameObject.name == "Gray10" && gameObject.transform.parent.name == "Lane2SmallGray")
			{
				boat2Tipper.animation.Play("Down");
				Dust.GetComponent<Renderer>().enabled = false;
				
			}
			if(gameObject.name == "Gray5" && gameObject.transform.parent.name == "Lane2SmallGray")
			{
				Dust.GetComponent<Renderer>().enabled = true;
				
			}
			gameObject.transform.GetComponent<MeshRenderer>().enabled = true;
		}
		
		
	}
	
	void OnTriggerExit (Collider other){
		
		if (other.gameObject.name == "boat2") {
			
			
		}
	}
	
	
}
