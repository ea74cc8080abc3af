/*
 * Shows a level-locked message over a translucent full-screen backdrop, with one button that
 * closes it. Show and Hide only flip isShown, and OnGUI does all the drawing when another script
 * calls it during a GUI pass.
 */
using System;
using UnityEngine;

public class LevelLockedDialog
{
    private GUISkin button_sure;
    private Texture2D dialog;
    private Texture2D bg_transparent;
    public bool isShown;
    private Rect rect;

    public LevelLockedDialog()
    {
        dialog = (Texture2D) Resources.Load("Dialogs/Dialog_Level_Locked", typeof (Texture2D));
        bg_transparent = (Texture2D) Resources.Load("bg_transparent", typeof (Texture2D));
        button_sure = (GUISkin) Resources.Load("GUISkins/Selection Screens/Button_Ok", typeof (GUISkin));
        // The rect is centred once, from the screen size at construction: a 1280-wide screen and a
        // 600-wide scaled image give x 640 minus 300, or 340.
        rect = new Rect((Screen.width/2) - Utils.getX(dialog.width)/2, (Screen.height/2) - Utils.getY(dialog.height)/2,
            Utils.getX(dialog.width), Utils.getY(dialog.height));
    }

    public event Action sound_click;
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
        if (!isShown) return;

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
        GUI.DrawTexture(rect, dialog);

        GUI.skin = button_sure;
        if (GUI.Button(
            new Rect(Utils.getX(350), Utils.getY(310),
                Utils.getX(button_sure.button.active.background.width),
                Utils.getY(button_sure.button.active.background.height)), string.Empty))
        {
            // Hiding first stops the dialog from drawing on the next pass. sound_click must have a
            // subscriber, or the call throws.
            Hide();
            Debug.Log("HIDE");
            sound_click();
        }
    }
}
