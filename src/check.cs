using UnityEngine;

public class check : MonoBehaviour
{
	public check ()
	{
	}
	
	void Start()
	{
		GameObject.Find("Mainmenu").GetComponent<Dailogesbutton>().Touch_down_click += this.Play_ButtonClick;	
	}
	
	void Play_ButtonClick()
	{
		Debug.Log("works");
	}
	// Update is called once per frame
	void Update ()
	{
	
	}
}
