/*
 * Each frame it casts a ray from hcamera through the mouse. A click that hits camSwitch swaps
 * which of insidecamera and outsidecamera is active. cameraflag starts false, so the first click
 * activates outsidecamera.
 */
using UnityEngine;

public class CameraSwitch : MonoBehaviour {

	public GameObject camSwitch;
	public Camera outsidecamera;
	public Camera insidecamera;
	public Camera hcamera;
	RaycastHit hit;
	bool cameraflag;
	void Start(){
	
	}
	// Update is called once per frame
	void Update () 
	{
		Ray ray = hcamera.ScreenPointToRay(Input.mousePosition);
		
		// Clicks are ignored unless the ray hits some collider.
		if (Physics.Raycast(ray,out hit))
		{
			if (hit.collider.gameObject == camSwitch)
			{
				if(Input.GetMouseButtonDown(0))
				{
					if(cameraflag)
					{
						insidecamera.gameObject.SetActive(true);
						outsidecamera.gameObject.SetActive(false);
						cameraflag=false;
					}
					else
					{
						insidecamera.gameObject.SetActive(false);
						outsidecamera.gameObject.SetActive(true);
						cameraflag=true;
					}
				}
			}
		}
	}
}
