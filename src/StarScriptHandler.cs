/*
 * Sets up level-select star icons from saved ratings. For the entry at index i, the value saved
 * under Level(i+1)Stars enables that many of its first three child sprite renderers. Entries from
 * the unlocked level count onward then have their first six children deactivated.
 */
using UnityEngine;

public class StarScriptHandler : MonoBehaviour {
	public GameObject[] stars;
	void Start () {
		int total_levels = PlayerPrefs.GetInt("levels");

		for (int i = 0 ; i < stars.Length; i++) {
			int temp3 = PlayerPrefs.GetInt("Level" + (i+1) + "Stars");
			if(temp3 == 3){
				stars[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
				stars[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
				stars[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
			}
			else if(temp3 == 2)
			{
				stars[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
				stars[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
			}
			else if(temp3 == 1)
			{
				stars[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
			}
		}

		// An unset levels key reads as 0, so in that case every entry has its children hidden.
		for(int i = total_levels; i< stars.Length ; i++){
			stars[i].transform.GetChild(0).transform.gameObject.SetActive(false);
			stars[i].transform.GetChild(1).transform.gameObject.SetActive(false);
			stars[i].transform.GetChild(2).transform.gameObject.SetActive(false);
			stars[i].transform.GetChild(3).transform.gameObject.SetActive(false);
			stars[i].transform.GetChild(4).transform.gameObject.SetActive(false);
			stars[i].transform.GetChild(5).transform.gameObject.SetActive(false);
			
		}
	}


	void Update () {

	}
}
