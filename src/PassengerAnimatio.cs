/*
 * Makes this object fade to half alpha over half a second and back, looping without end, using
 * iTween.
 */
using UnityEngine;

public class PassengerAnimatio : MonoBehaviour {

	// Use this for initialization
	void Start () {

		iTween.FadeTo(transform.gameObject,iTween.Hash("alpha", 0.5f,"time",0.5f,"looptype",iTween.LoopType.pingPong));


	}
	
	// Update is called once per frame
	void Update () {

	}

}
