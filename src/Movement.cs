/*
 * Moves a traffic car forward until something blocks it. Each frame three 8-unit rays go along the
 * car's forward direction from points offset -0.4, 0 and 0.4 on world z. A hit on a
 * Collider-tagged object tells the Taffic component on Main Camera to stop traffic, and a hit on a
 * destroy-tagged object removes the car. Only when no ray hits does it report a clear road and
 * move 0.1 units forward.
 */
using UnityEngine;

public class Movement : MonoBehaviour {

	RaycastHit raycast;
	GameObject obj;
	Taffic taffic;
	bool control;
	// Use this for initialization
	void Start () {
		obj = GameObject.Find ("Main Camera");
	}
	// Update is called once per frame
	void Update () {
		// Taffic is fetched again every frame from the object found in Start.
		taffic = obj.GetComponent<Taffic> ();
		Vector3 fwd = transform.TransformDirection (Vector3.forward);
		// control starts true and any ray hit clears it, so the move below runs only when all
		// three rays miss.
		control = true;


		if (Physics.Raycast (transform.position + new Vector3 (0, 0, 0.4f), fwd, out raycast, 8f)) {
			control = false;
			if(raycast.collider.tag == "Collider")
			{
				Debug.DrawLine (transform.position + new Vector3 (0, 0, 0.4f), raycast.point, Color.red);
				taffic.notcondition (false);
			}
			if(raycast.collider.tag == "destroy")
			{
				Destroy(transform.gameObject);
			}
		}
		if (Physics.Raycast (transform.position + new Vector3 (0, 0, 0),fwd, out raycast, 8f)) {
			control = false;
			if(raycast.collider.tag == "Collider")
			{
				Debug.DrawLine (transform.position + new Vector3 (0, 0, 0), raycast.point, Color.red);
				taffic.notcondition (false);
			}
			if(raycast.collider.tag == "destroy")
			{
				Destroy(transform.gameObject);
			}
		}
		if (Physics.Raycast (transform.position + new Vector3 (0, 0, -0.4f), fwd, out raycast, 8f)) {
			control = false;
			if(raycast.collider.tag == "Collider")
			{
				Debug.DrawLine (transform.position + new Vector3 (0, 0, -0.4f), raycast.point, Color.red);
				taffic.notcondition (false);
			}
			if(raycast.collider.tag == "destroy")
			{
				Destroy(transform.gameObject);
			}

			
		}

		else if (control == true) {
			taffic.notcondition(true);
			transform.Translate (0.0f, 0f, 0.1f);
		}
	}


	/// <summary>
	/// Any trigger contact removes the car, whatever the other collider is.
	/// </summary>
	void OnTriggerEnter(Collider c)
	{
		Debug.Log ("Enter" + c.gameObject.name);
		Destroy (this.transform.gameObject);
	}
}
