using UnityEngine;
using System.Collections;

public class SandAnimationScipt : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
		StartCoroutine (AnimationCalls () );
	}
	
	IEnumerator AnimationCalls () {
		yield return new WaitForSeconds (5f);
		gameObject.animation.Play("down");
		
		
	}
	
	
	
	// Update is called once per frame
	void Update () {
	
	}
}
