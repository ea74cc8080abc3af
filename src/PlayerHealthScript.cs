/*
 * Fills a damage bar by 0.05 of x scale per hit, so a bar starting from 0 reaches 1 after about
 * twenty hits. At 1 the bus is frozen, replaced by an explosion and hidden, and the game over
 * dialog follows four seconds later.
 */
using UnityEngine;
using System.Collections;

public class PlayerHealthScript : MonoBehaviour {

	public Transform healthBar;

	public GameObject gameOverDialog;
	float scaleReduceVal;

	void Start () 
	{
		scaleReduceVal=0.05f;
	}
	
	public void ReduceHealth () 
	{

		audio.Play();
		Vector2 barScale;
		barScale= healthBar.localScale;
		barScale.x+=scaleReduceVal;
		healthBar.localScale=barScale;
		
		if(healthBar.localScale.x >=1)
		{	
			barScale.x=1;
			healthBar.localScale=barScale;
			
			GameObject playerObj=GameObject.Find("Bus");
			playerObj.GetComponent<Rigidbody>().isKinematic = true;
			GameObject	bomb = Instantiate(Resources.Load("Prefab/explosion", typeof(GameObject))) as GameObject;
				bomb.transform.position = playerObj.transform.position; 
			// The coroutine runs on this component, so hiding the bus on the next line does not
			// stop the delayed dialog.
			StartCoroutine(ShowGameOverDialog(4));
			playerObj.SetActive (false);
		}
				
	}
	
	IEnumerator ShowGameOverDialog(float delay)
	{
		yield return new WaitForSeconds(delay);
		gameOverDialog.SetActive(true);
		SelteMex.TenlogixAds.showUnityVideo();
	}



}
