using UnityEngine;

public class GreenAnimationClose : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		print("in collider");
		if(other.gameObject.transform.root.name=="Cars")
		{	print("in collider loop");	
			gameObject.SetActive(false);
				
		}
	}
}
