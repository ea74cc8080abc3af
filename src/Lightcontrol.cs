using UnityEngine;

public class Lightcontrol : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
		transform.light.intensity=0;

	}
	
	// Update is called once per frame
	void Update () {
	
		if(transform.light.intensity<0.9f)
		{
			transform.light.intensity=transform.light.intensity+0.001f;
		}
	}
}
