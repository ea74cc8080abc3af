/*
 * Makes a sprite act as a touch button. A press inside its screen rectangle shows texture2. Any
 * release restores texture1 and raises TouchDown_Click_Event if the pointer is still inside. All
 * input is ignored while MainMenuSceneScript.disableButtons is true, and createRect builds the hit
 * area from the sprite size scaled by Utils.
 */
using UnityEngine;

public class Button : MonoBehaviour {

	public Sprite texture1;
	public Sprite texture2;
	SpriteRenderer render;

	public event System.Action TouchDown_Click_Event;

	void Start () 
	{
		Screen.orientation = ScreenOrientation.Landscape;
		render = (SpriteRenderer)GetComponent<SpriteRenderer>().renderer;
	}
	void Update () 
	{
		if (MainMenuSceneScript.disableButtons == false) 
		{
						// Flips Y so the mouse matches the top-left origin that createRect uses.
						Vector2 mousePos = new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y);

						if (Input.GetMouseButtonDown (0)) 
						{
								if (createRect ().Contains (mousePos)) 
								{
										render.sprite = texture2;
								}
						
						} else if (Input.GetMouseButtonUp (0)) 
						{
								render.sprite = texture1;
								if (createRect ().Contains (mousePos)) 
								{
										if (TouchDown_Click_Event != null) {
												TouchDown_Click_Event ();
										}
								}
					}
		}
	}
	
	Rect createRect()
	{
		// Centres the rectangle on the object's projected position; for example, a 96-wide sprite
		// on a 1920-wide screen becomes 192 px, starting 96 px left of centre.
		return new Rect(Camera.main.WorldToScreenPoint(transform.position).x - Utils.getX(render.sprite.rect.width)/2,
		                Screen.height - Camera.main.WorldToScreenPoint(transform.position).y - Utils.getY(render.sprite.rect.height)/2,
		                Utils.getX(render.sprite.rect.width),
		                Utils.getY(render.sprite.rect.height));
	}
}
