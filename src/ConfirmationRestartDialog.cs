/*
 * Shows a restart-confirmation pop-up. It loads the restart dialog image and the shared yes/no
 * button skins, and centres the image once at construction. Show and Hide set isShown. The owner
 * calls OnGUI on each GUI pass. When isShown is true, OnGUI draws the image and buttons and raises
 * the yes or no event for whichever button is clicked.
 */
using UnityEngine;

public class ConfirmationRestartDialog
{
    private GUISkin button_yes;
    private GUISkin button_no;

    private Texture2D dialog;
    public bool isShown;
    private Rect rect;

    public ConfirmationRestartDialog()
    {
        dialog = (Texture2D) Resources.Load("Dialogs/Dialog_Restart", typeof (Texture2D));
        button_yes = (GUISkin) Resources.Load("GUISkins/Game Play/Button_Yes", typeof (GUISkin));
        button_no = (GUISkin) Resources.Load("GUISkins/Game Play/Button_No", typeof (GUISkin));

        // Integer division is used for the vertical position. For example, a screen height of 768
        // and a dialog height of 301 give y = 384 - 150 = 234.
        rect = new Rect(Screen.width/2 - Utils.getX(dialog.width)/2f, Screen.height/2 - dialog.height/2,
            Utils.getX(dialog.width), dialog.height);
    }

    public event OnClickEvent Restart_Button_Yes_OnClick;
    public event OnClickEvent Restart_Button_No_OnClick;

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
        // Depth is set on every pass, whether or not the dialog is shown.
        GUI.depth = 1;
        if (isShown)
        {
            GUI.DrawTexture(rect, dialog);

            // Assigning the skin first makes the next button draw with the yes textures, since the
            // button text is empty.
            GUI.skin = button_yes;
            if (GUI.Button(
                new Rect(Utils.getX(320), Utils.getY(470),
                    Utils.getX(button_yes.button.active.background.width),
                    Utils.getY(button_yes.button.active.background.height)), string.Empty))
            {
                Restart_Button_Yes_OnClick();
            }

            GUI.skin = button_no;
            if (GUI.Button(
                new Rect(Utils.getX(510), Utils.getY(470),
                    Utils.getX(button_yes.button.active.background.width),
                    Utils.getY(button_yes.button.active.background.height)), string.Empty))
            {
                // Raised only on the pass that registers the click on the no button.
                Restart_Button_No_OnClick();
            }
        }
    }

    public delegate void OnClickEvent();
}
