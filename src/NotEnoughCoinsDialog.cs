/*
 * Shows a not-enough-coins message over a translucent full-screen backdrop with a single OK
 * button. It raises no events: clicking OK only clears isShown, so callers can learn that it
 * closed only by reading that flag.
 */
using UnityEngine;

public class NotEnoughCoinsDialog
{
	private GUISkin button_ok;
	
	private Texture2D dialog;
	private Texture2D bg_transparent;
	
	public bool	isShown;
	
	private Rect rect;
	
	public NotEnoughCoinsDialog ()
	{
		dialog = (Texture2D) Resources.Load("Dialogs/Dialog_Not_Enough_Coins", typeof(Texture2D));
		bg_transparent = (Texture2D) Resources.Load("bg_transparent", typeof(Texture2D));
		button_ok = (GUISkin) Resources.Load("GUISkins/Selection Screens/Button_Ok", typeof(GUISkin));
		rect = new Rect((Screen.width/2) - Utils.getX(dialog.width)/2, (Screen.height/2) - Utils.getY(dialog.height)/2,
			Utils.getX(dialog.width), Utils.getY(dialog.height));
	}

	public void Show ()
	{
		isShown = true;
	}

	public void Hide ()
	{
		isShown = false;
	}

	public void OnGUI ()
	{
		if (!isShown)
			return;

		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
		GUI.DrawTexture(rect, dialog);
		
		GUI.skin = button_ok;
		// The button is centred horizontally, placed at design y 305 and sized from its skin's
		// active background.
		if (GUI.Button(new Rect((Screen.width/2) - Utils.getX(button_ok.button.active.background.width)/2, Utils.getY(305), 
			Utils.getX(button_ok.button.active.background.width), 
			Utils.getY(button_ok.button.active.background.height)), string.Empty))
		{
			Hide();

		}
	}
}
