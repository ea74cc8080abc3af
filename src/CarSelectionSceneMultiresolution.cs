/*
 * Forces landscape-left and stretches the GUITexture tagged bg1 to the screen size. The negative
 * half-screen offset centres that rectangle on the object's position.
 */
using UnityEngine;
 
public class CarSelectionSceneMultiresolution : MonoBehaviour
{

	private GUITexture texture1;
	private GUITexture texture2;
	// Use this for initialization
	void Start ()
	{

		Screen.orientation = ScreenOrientation.LandscapeLeft;
		texture1 = GameObject.FindGameObjectWithTag("bg1").guiTexture;
		Rect rect = new Rect(-(Screen.width / 2), -(Screen.height / 2), Screen.width, Screen.height);
		texture1.pixelInset = rect;

	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
