/*
 * Runs an endless coroutine, started once from Start, that steps through six assigned light
 * objects in a fixed order to make a chasing strobe. Each light is switched on, waits, jumps to
 * intensity 8, waits again, then is dimmed back to 1 and switched off before the sequence moves to
 * the next one.
 */
using UnityEngine;
using System.Collections;

public class DiscoLightScript : MonoBehaviour 
{
	
	//Declares variables		
	
	public GameObject Light1;
	public GameObject Light2;
	public GameObject Light3;
	
	public GameObject Light4;
	public GameObject Light5;
	public GameObject Light6;
	
	// change for faster/slower transitions
	public float timeVar = 0.05f;
	
	void Start()
	{
		//Begin coroutine effect	
		StartCoroutine(StrobeLights());
	}
	
	//Define coroutine for strobing lights
	IEnumerator StrobeLights() 
	{
		//Set while loop to always be true for continual effect
		
		int x = 1;
		
		while (x > 0)
		{
			Light1.SetActive(true);
			yield return new WaitForSeconds(timeVar);
			Light1.light.intensity = 8;
			yield return new WaitForSeconds(timeVar);
			// Resetting to 1 before deactivating means that on every later pass the light comes on
			// dim before its intensity-8 flash.
			Light1.light.intensity = 1;
			Light1.SetActive(false);
			
			Light2.SetActive(true);
			yield return new WaitForSeconds(timeVar);
			Light2.light.intensity = 8;
			yield return new WaitForSeconds(timeVar);
			Light2.light.intensity = 1;
			Light2.SetActive(false);
			
			Light3.SetActive(true);
			yield return new WaitForSeconds(timeVar);
			Light3.light.intensity = 8;
			yield return new WaitForSeconds(timeVar);
			Light3.light.intensity = 1;
			Light3.SetActive(false);
			
			Light4.SetActive(true);
			yield return new WaitForSeconds(timeVar);
			Light4.light.intensity = 8;
			yield return new WaitForSeconds(timeVar);
			Light4.light.intensity = 1;
			Light4.SetActive(false);
			
			Light5.SetActive(true);
			yield return new WaitForSeconds(timeVar);
			Light5.light.intensity = 8;
			yield return new WaitForSeconds(timeVar);
			Light5.light.intensity = 1;
			Light5.SetActive(false);
			
			Light6.SetActive(true);
			yield return new WaitForSeconds(timeVar);
			Light6.light.intensity = 8;
			yield return new WaitForSeconds(timeVar);
			Light6.light.intensity = 1;
			Light6.SetActive(false);
			
			x++;
		}

	}
	
	void Update()
	{
	}
	
}
