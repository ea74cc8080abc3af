/*
 * Asks the player to confirm unlocking a car, drawing a translucent full-screen backdrop, the
 * dialog image and Yes and No buttons while isShown is true. Each button raises its own event and
 * leaves the dialog visible, so the handlers must close it through Hide.
 */
using UnityEngine;

public class UnlockCarDialog
{
	public delegate void OnClickEvent();
	
	private GUISkin button_yes;
	private GUISkin button_no;
	
	private Texture2D dialog;
	private Texture2D bg_transparent;
	
	public bool	isShown;
	
	private Rect rect;
	
	public event UnlockCarDialog.OnClickEvent UnlockCar_Yes_OnClick;
	
	public event UnlockCarDialog.OnClickEvent UnlockCar_No_OnClick;
	
	public UnlockCarDialog ()
	{
		dialog = (Texture2D) Resources.Load("Dialogs/Dialog_Unlock_Car", typeof(Texture2D));
		bg_transparent = (Texture2D) Resources.Load("bg_transparent", typeof(Texture2D));
		button_yes = (GUISkin) Resources.Load("GUISkins/Game Play/Button_Yes", typeof(GUISkin));
		button_no = (GUISkin) Resources.Load("GUISkins/Game Play/Button_No", typeof(GUISkin));
		// The rect is centred once at construction, from the screen size and the scaled image
		// size.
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
		
		GUI.skin = button_yes;
		if (GUI.Button(new Rect(Utils.getX(320), Utils.getY(370), 
			Utils.getX(button_yes.button.active.background.width), 
			Utils.getY(button_yes.button.active.background.height)), string.Empty))
		{
			// Both events are raised without null checks, so each needs a subscriber before the
			// dialog is shown.
			UnlockCar_Yes_OnClick();
		}
		
		GUI.skin = button_no;
		if (GUI.Button(new Rect(Utils.getX(510), Utils.getY(370), 
			Utils.getX(button_no.button.active.background.width), 
			Utils.getY(button_no.button.active.background.height)), string.Empty))
		{
			UnlockCar_No_OnClick();
		}
	}
}
