/*
 * Shows a quit-confirmation pop-up. The constructor loads the dialog image and two button skins
 * and fixes the dialog's centred rectangle. Show and Hide only flip isShown. An owner must call
 * OnGUI on every GUI pass, because the class is not a MonoBehaviour. While shown, OnGUI draws the
 * dialog and buttons and raises the matching event on a click.
 */
using UnityEngine;

public class ConfirmationExitDialog
{
    private GUISkin button_yes;
    private GUISkin button_no;

    private Texture2D dialog;
    public bool isShown;
    private Rect rect;

    public ConfirmationExitDialog()
    {
        dialog = (Texture2D)Resources.Load("Dialogs/Dialog_Exit", typeof (Texture2D));
        button_yes = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Yes", typeof (GUISkin));
        button_no = (GUISkin)Resources.Load("GUISkins/Game Play/Button_No", typeof (GUISkin));

        // Computed once, so it keeps the screen size from construction time. For example, a screen
        // width of 1280 and a scaled width of 400 give x = 640 - 200 = 440.
        rect = new Rect(Screen.width/2 - Utils.getX(dialog.width)/2f, Screen.height/2 - dialog.height/2,
            Utils.getX(dialog.width), dialog.height);
    }

    public event OnClickEvent Exit_Button_Yes_OnClick;
    public event OnClickEvent Exit_Button_No_OnClick;

    public void Show()
    {
        isShown = true;
    }

    public void Hide()
    {
        isShown = false;
    }

    public void OnGUI()
    {
        GUI.depth = 1;
        if (isShown)
        {
            GUI.DrawTexture(rect, dialog);

            // The skin is switched before each button, so each button draws with its own textures.
            GUI.skin = button_yes;
            if (GUI.Button(
                new Rect(Utils.getX(320), Utils.getY(450),
                    Utils.getX(button_yes.button.active.background.width),
                    Utils.getY(button_yes.button.active.background.height)), string.Empty))
            {
                // GUI.Button returns true only on the pass that registers the click, so this event
                // is raised once per click.
                Exit_Button_Yes_OnClick();
            }

            GUI.skin = button_no;
            if (GUI.Button(
                new Rect(Utils.getX(510), Utils.getY(450),
                    Utils.getX(button_yes.button.active.background.width),
                    Utils.getY(button_yes.button.active.background.height)), string.Empty))
            {
                Exit_Button_No_OnClick();
            }
        }
    }

    public delegate void OnClickEvent();
}
