/*
 * Runs in the Loading scene. It passes its bar rectangle through Utils.getX and getY, then
 * synchronously loads the scene named in GameConstants.sceneToLoad, which callers set before they
 * load this scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingScript : MonoBehaviour
{
	private int blockNum;
	public Texture2D emptyProgressBar;
	public Texture2D fullProgressBar;
	public float x;
	public float y;
	public float width;
	public float height;
	private AsyncOperation async;
	private float val = 0.1f;
	// Use this for initialization
	void Start ()
	{
				x = Utils.getX (x);
				y = Utils.getY (y);
				width = Utils.getX (width);
				height = Utils.getY (height);
				SyncLoadLevel (GameConstants.sceneToLoad);
	}

	public void SyncLoadLevel(string levelName)
	{
		Application.LoadLevel (levelName);
	}
}
