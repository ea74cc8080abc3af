/*
 * Shows a no-coins message on a translucent full-screen backdrop with two side-by-side buttons,
 * each reported through its own event. It draws only when another script calls OnGUI and isShown
 * is true; Show and Hide just set that flag.
 */
using UnityEngine;

public class NoCoinsDialog
{
	public delegate void OnClickEvent();
	
	private GUISkin button_morecoins;
	private GUISkin button_later;
	
	private Texture2D dialog;
	private Texture2D bg_transparent;
	
	public bool	isShown;
	
	private Rect rect;
	
	public event NoCoinsDialog.OnClickEvent NoCoins_Button_Morecoins_OnClick;
	
	public event NoCoinsDialog.OnClickEvent NoCoins_Button_Later_OnClick;
	
	public NoCoinsDialog ()
	{
		dialog = (Texture2D) Resources.Load("Dialogs/Dialog_No_Coins", typeof(Texture2D));
		bg_transparent = (Texture2D) Resources.Load("bg_transparent", typeof(Texture2D));
		button_morecoins = (GUISkin) Resources.Load("GUISkins/Selection Screens/Button_MoreCoins", typeof(GUISkin));
		button_later = (GUISkin) Resources.Load("GUISkins/Selection Screens/Button_Later", typeof(GUISkin));
		// Centred once from the screen size at construction, so it does not follow later
		// resolution changes.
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
		
		GUI.skin = button_morecoins;
		if (GUI.Button(new Rect(Utils.getX(320), Utils.getY(370), 
			Utils.getX(button_morecoins.button.active.background.width), 
			Utils.getY(button_morecoins.button.active.background.height)), string.Empty))
		{
			// Neither button hides the dialog, so it stays on screen until a handler calls Hide.
			// Both events need a subscriber, because they are raised without null checks.
			NoCoins_Button_Morecoins_OnClick();
		}
		
		GUI.skin = button_later;
		if (GUI.Button(new Rect(Utils.getX(510), Utils.getY(370), 
			Utils.getX(button_later.button.active.background.width), 
			Utils.getY(button_later.button.active.background.height)), string.Empty))
		{
			NoCoins_Button_Later_OnClick();
		}
	}
}
