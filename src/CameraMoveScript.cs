/*
 * Plays an intro camera move when the scene starts. The coroutine hides the driving controls and
 * steering texture, then moves this object to HelpPos with iTween. After three seconds it shows
 * GP. Outside Level4, Level5 and Level10 it also restores the controls and reloads the steering
 * texture, then it deactivates this object.
 */
using UnityEngine;
using System.Collections;

public class CameraMoveScript : MonoBehaviour {

	public GameObject  Gas;
	public GameObject  Brake;
	public GameObject  Gear;
	public GameObject CameraButton;

	public GameObject  GP;
	public GameObject Car1;
	public GameObject HelpPos;
	public GameObject HelpSound;

	// Use this for initialization
	void Start () {
		StartCoroutine(HelpScene());
	}

	IEnumerator HelpScene()
	{
		Gas.SetActive (false);
		Brake.SetActive (false);
		Gear.SetActive (false);
		CameraButton.SetActive (false);
		Car1.GetComponent<Rotation> ().texture_steering = null;

		// Waiting zero seconds still resumes on a later frame before the move starts.
		yield return new WaitForSeconds (0);
		iTween.MoveTo(gameObject,iTween.Hash("position",HelpPos.transform.position,"easeType","linear","speed",5f));
		// This fixed wait is not tied to when the iTween move actually finishes.
		yield return new WaitForSeconds (3);

		GP.SetActive (true);
		
		if(Application.loadedLevelName !="Level4"  && Application.loadedLevelName!="Level5" && Application.loadedLevelName!="Level10")
		{
		Gas.SetActive (true);
		Brake.SetActive (true);
		Gear.SetActive (true);
		CameraButton.SetActive (true);
		Car1.GetComponent<Rotation> ().texture_steering = Resources.Load ("steering", typeof(Texture2D)) as Texture2D;

		}

		// Deactivating this object ends the intro, and the controls stay as set above.
		gameObject.SetActive (false);
	}

	// Update is called once per frame
	void Update () {

	}
}
