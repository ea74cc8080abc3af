/*
 * Blinks a life-box image between two textures for a set number of rounds. Animate replaces any
 * earlier timer with a new one from the given prefab, ticking every 0.2 seconds. Update swaps the
 * texture on each tick, and OnGUI draws the current texture whenever isActive is true.
 */
using UnityEngine;

public class SpritesheetAnimation : MonoBehaviour {

	private Texture2D texture1;
	private Texture2D texture2;

	private Texture2D mainTexture;

	private Timer time;
	private GameObject timeGameObject;

	private int index;
	private int totalAnimationRounds;
	private int currentAnimationRound;
	private bool start = false;
	
	private bool isActive = true;

	void Start () 
	{
		texture1 =(Texture2D) Resources.Load("GamePlay/life box",typeof(Texture2D));
		texture2 =(Texture2D) Resources.Load("GamePlay/life box2",typeof(Texture2D));

		mainTexture = texture1;

		start = false;
	}

	public void SetActive (bool isActive_)
	{
		isActive = isActive_;
	}

	public bool IsActive ()
	{
		return isActive;
	}

	public void Animate (int animation_round, GameObject prefab_timer)
	{
		totalAnimationRounds = animation_round;
		if (timeGameObject)
			Destroy (timeGameObject);
		timeGameObject = (GameObject) Instantiate (prefab_timer, Vector3.zero, Quaternion.identity);
		time = (Timer ) timeGameObject.GetComponent("Timer");
		time.SetTimeDuration (0.2f);
		index = 0;
		currentAnimationRound = 0;

		start = true;
	}
	void Update () 
	{
		if (time != null) 
		{
			if (isActive) 
			{
				if (time.Toggle ()) 
				{
					if (index == 0) 
					{
						index = 1;
						mainTexture = texture2;
						// A round is counted on each switch to the second texture. With
						// animation_round 2, the third such switch ends the run, resets the image
						// to the first texture and destroys the timer, which stops Update.
						currentAnimationRound ++;
					}
					else
					{
						index = 0;
						mainTexture = texture1;
					}

					if (currentAnimationRound > totalAnimationRounds)
					{
						start = false;
						mainTexture = texture1;
						Destroy (timeGameObject);
					}
				}
			}
		}
	}

	void OnGUI () 
	{
		if (isActive) 
		{
			GUI.depth = 2;
			GUI.DrawTexture (new Rect(getX ( 580), getY (55), getX ( 101), getY (37)),mainTexture);
		}
	}

	
	 /// <summary>
	 /// Maps a coordinate on an 800x480 layout to the current screen: getX(580) on a 1600-wide
	 /// screen gives 1160.
	 /// </summary>
	 private float getX(float valX)
	{
		float width = (valX/800) * 100;
		return ((width/100) * Screen.width);
	}
	
	private float getY(float valY)
	{
	  	float height = (valY/480) * 100;
		return ((height/100) * Screen.height);
	}

}
