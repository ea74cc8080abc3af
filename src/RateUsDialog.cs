/*
 * Shows a rate-us prompt on a translucent full-screen backdrop with a Sure button and a Not Now
 * button, each raising its own event. Show and Hide toggle isShown, and OnGUI, called from another
 * script's GUI pass, draws only while it is set. The dialog never hides itself.
 */
using UnityEngine;

public class RateUsDialog
{
	public delegate void OnClickEvent();

	private GUISkin button_sure;
	private GUISkin button_notNow;
	
	private Texture2D dialog;
	private Texture2D bg_transparent;
	
	public bool	isShown;

    private Rect rect;

	public event RateUsDialog.OnClickEvent RateUs_Button_Sure_OnClick;

    public event RateUsDialog.OnClickEvent RateUs_Button_Later_OnClick;

	public RateUsDialog ()
	{
        dialog = (Texture2D)Resources.Load("Dialogs/Dialog_Rateus", typeof(Texture2D));
        bg_transparent = (Texture2D)Resources.Load("bg_transparent", typeof(Texture2D));
        button_sure = (GUISkin)Resources.Load("GUISkins/RateUs/Button_Sure", typeof(GUISkin));
        button_notNow = (GUISkin)Resources.Load("GUISkins/RateUs/Button_NotNow", typeof(GUISkin));

        // Centred from the screen size at construction time and from the image size after Utils
        // scaling.
        rect = new Rect((Screen.width / 2) - Utils.getX(dialog.width) / 2, (Screen.height / 2) - Utils.getY(dialog.height) / 2,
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
        // Both buttons sit at fixed design positions, 320 and 510 across at 370 down, and take
        // their size from their own skin's active background texture.
        if (GUI.Button(new Rect(Utils.getX(320), Utils.getY(370),
            Utils.getX(button_sure.button.active.background.width),
            Utils.getY(button_sure.button.active.background.height)), string.Empty))
        {
            RateUs_Button_Sure_OnClick();
        }

        GUI.skin = button_notNow;
        if (GUI.Button(new Rect(Utils.getX(510), Utils.getY(370),
            Utils.getX(button_notNow.button.active.background.width),
            Utils.getY(button_notNow.button.active.background.height)), string.Empty))
        {
            // The Not Now button raises the event named Later.
            RateUs_Button_Later_OnClick();
        }
	}
}
