/*
 * Shows a not-enough-cash message over a translucent backdrop, with an OK button that closes it
 * and then raises NoCash_Button_Ok_OnClick. OnGUI draws nothing unless isShown has been set
 * through Show.
 */
using UnityEngine;

public class NotEnoughCashDialog
{
	public delegate void OnClickEvent();
	
	private GUISkin button_sure;
	
	private Texture2D dialog;
	private Texture2D bg_transparent;
	
	public bool	isShown;
	
	private Rect rect;
	
	public event NotEnoughCashDialog.OnClickEvent NoCash_Button_Ok_OnClick;
	
	public NotEnoughCashDialog ()
	{
		dialog = (Texture2D) Resources.Load("Dialogs/Dialog_Not_Enough_Cash", typeof(Texture2D));
		bg_transparent = (Texture2D) Resources.Load("bg_transparent", typeof(Texture2D));
		button_sure = (GUISkin) Resources.Load("GUISkins/Selection Screens/Button_Ok", typeof(GUISkin));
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
		
		GUI.skin = button_sure;
		// This button is centred horizontally rather than placed at a fixed design x: its x is
		// half the screen width minus half its scaled width.
		if (GUI.Button(new Rect((Screen.width/2) - Utils.getX(button_sure.button.active.background.width)/2, Utils.getY(305), 
			Utils.getX(button_sure.button.active.background.width), 
			Utils.getY(button_sure.button.active.background.height)), string.Empty))
		{
			// Hide runs before the event, so a handler that calls Show again leaves the dialog
			// visible.
			Hide();
			NoCash_Button_Ok_OnClick();
		}
	}
}
