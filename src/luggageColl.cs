/*
 * Sets up a cargo rigidbody for fast, smooth collisions and ends the game with a crash sound when
 * it hits another luggage-tagged object. The static rotateCam flag is set on that crash for other
 * scripts to read and is never cleared here.
 */
using UnityEngine;

public class luggageColl : MonoBehaviour
{
    public static bool rotateCam=false;

	AudioClip crash;

	// Use this for initialization
	void Start () 
	{
		// Continuous dynamic detection and interpolation keep fast-moving cargo from passing
		// through colliders or jittering between physics steps.
		transform.rigidbody.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
		transform.rigidbody.drag=0.1f;
		transform.rigidbody.interpolation=RigidbodyInterpolation.Interpolate;
		
		crash = Resources.Load("Sounds/crash",typeof(AudioClip)) as AudioClip;
		transform.gameObject.AddComponent<AudioSource>();
		transform.gameObject.GetComponent<AudioSource>().playOnAwake=false;			
		transform.gameObject.GetComponent<AudioSource>().rolloffMode=AudioRolloffMode.Linear;		
            // When boat1 is the selected vehicle, cargo tagged BoxLuggage is hidden.
            if(PlayerPrefs.GetString("selected_car")=="boat1"){
                if (transform.gameObject.tag == "BoxLuggage")
                {
                    transform.gameObject.SetActive(false);
                }
            }
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	void OnCollisionEnter(Collision coll)
	{
		Debug.Log("before Entered");
		Debug.Log(Detection.achieve);
		if(coll.collider.tag=="luggage" && Detection.achieve==false && GamePlayScript.isGameOver == false)
		{
			Debug.Log("enterd");
			GameObject GP=GameObject.FindGameObjectWithTag("GamePlay");
			GamePlayScript gp =GP.GetComponent<GamePlayScript>();
			gp.SetGameOverWithCrash(0);
			audio.PlayOneShot(crash);
            rotateCam = true;
		}
	}
}
