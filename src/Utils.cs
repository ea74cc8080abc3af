/*
 * Static helpers map sizes and positions laid out for a 960x640 screen onto the current screen,
 * and also check input and the network. getX/percX and getY/percY scale linearly by the screen
 * width and height. The MultiRes and MultiObject helpers instead multiply X by the current aspect
 * ratio divided by 960:640, and Y by its inverse.
 */
using UnityEngine;

public class Utils
{
	/*
	 * scale the x with the current device screen width and the resolution 960x640 (1.5)
	 */

	public static float getX(float valX)
	{
		// Example: valX 480 on a 1280-wide screen gives perc 50, so the result is 640.
		float perc = (valX / 960f) * 100f;
		return (perc / 100f) * Screen.width;
	}

	/*
	 * get the multi-resolution scale[width] for a particular GUITexture
	 */
	public static float getMultiResX(float valX)
	{
		// Example: 100 on 1920x1080 gives 100 × 0.667 × 1.778, about 118.5.
		float newX = (valX * 640f / 960f) * Screen.width / Screen.height;
		return newX;
	}
	
	
	/*
	* get the multi-resolution scale[height] for a particular GUITexture
	*/
	public static float getMultiResY(float valY)
	{
		// This uses the inverse factor, so on any 3:2 screen both MultiRes methods return their
		// input unchanged.
		float newY = (valY * 960f / 640f) * Screen.height / Screen.width;
		return newY;
	}

	public static float getY(float valY)
	{
		float perc = (valY / 640f) * 100f;
		return (perc / 100f) * Screen.height;
	}

	/*
	* catch the key event if its a back key(android)
	*/
	public bool isBackKeyPressed()
	{
		// Unlike the other helpers, this is an instance method, so it needs a Utils object.
		return Input.GetKeyDown(KeyCode.Escape);
	}

	public static float percX(float valX)
	{
		float perc = (valX / 960f) * 100f;
		return (perc / 100f) * Screen.width;
	}

	public static float percY(float valY)
	{
		float perc = (valY / 640f) * 100f;
		return (perc / 100f) * Screen.height;
	}

	public static Vector3 getVector3(Vector3 vect)
	{
		// Only x is adjusted; y and z pass through unchanged.
		vect.x = (vect.x * 640f / 960f) * Screen.width / Screen.height;
		return vect;
	}

	public static void makeMultiresObject(Transform obj)
	{
		// Changes the transform in place, applying the same aspect factor to local scale x and
		// then local position x.
		float newScaleX = (obj.localScale.x * 640f / 960f) * Screen.width / Screen.height;

		obj.localScale = new Vector3(newScaleX, obj.localScale.y, obj.localScale.z);

		float newPosX = (obj.localPosition.x * 640f / 960f) * Screen.width / Screen.height;

		obj.localPosition = new Vector3(newPosX, obj.localPosition.y, obj.localPosition.z);
	}

	public static float getMultiObjectX(Transform obj)
	{
		float newScaleX = (obj.localScale.x * 640f / 960f) * Screen.width / Screen.height;
		return newScaleX;
	}

	public static float getMultiObjectY(Transform obj)
	{
		float newScaleY = (obj.localScale.y * 960f / 640f) * Screen.height / Screen.width;
		return newScaleY;
	}

	public static float getMultiObjPosX(float x)
	{
		float newPosX = (x * 640f / 960f) * Screen.width / Screen.height;
		return newPosX;
	}

	public static bool isInternetConnected()
	{
		// Either carrier data or a local network counts as connected.
		return Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork;
	}
}
