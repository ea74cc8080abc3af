/*
 * Draws a pause panel with Unity's immediate-mode GUI and raises one of three events when its
 * buttons are clicked. The constructor loads the panel texture and three button skins from
 * Resources and fixes the panel's centered rectangle once. Show and Hide only flip isShown, which
 * OnGUI checks on every call, so nothing draws unless a caller forwards its own OnGUI here.
 */
using UnityEngine;

public class GamePauseDialog
{
    public delegate void OnClickEvent();
    private GUISkin button_restart;
    private GUISkin button_mainmenu;
    private GUISkin button_resume;
    private Texture2D dialog;
    public bool isShown;
    private Rect rect;

    public GamePauseDialog()
    {
        dialog = (Texture2D)Resources.Load("Dialogs/Dialog_Pause", typeof(Texture2D));
        button_restart = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Restart", typeof(GUISkin));
        button_mainmenu = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Menu", typeof(GUISkin));
        button_resume = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Resume", typeof(GUISkin));
        // Computed once from the screen size at construction. For example, a width of 800 and a
        // scaled panel width of 400 give x = 400 - 200 = 200.
        rect = new Rect(Screen.width / 2 - Utils.getX(dialog.width) / 2f, Screen.height / 2 - Utils.getY(dialog.height) / 2f, Utils.getX(dialog.width), Utils.getY(dialog.height));
    }
    public event OnClickEvent Button_Restart_OnClick;
    public event OnClickEvent Button_MainMenu_OnClick;
    public event OnClickEvent Button_Resume_OnClick;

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
        if (isShown)
        {
            GUI.DrawTexture(rect, dialog);
            // Each skin stays assigned to GUI.skin after this method returns, so the last one,
            // button_resume, remains active.
            GUI.skin = button_mainmenu;
            // Each button's size comes from its skin's active background texture, and its position
            // is a fixed scaled point. The label is empty, so the skin supplies the image.
            if (GUI.Button(new Rect(Utils.getX(350f), Utils.getY(250f), Utils.getX(button_mainmenu.button.active.background.width), Utils.getY(button_mainmenu.button.active.background.height)), string.Empty))
            {
                Button_MainMenu_OnClick();
            }
            GUI.skin = button_restart;
            if (GUI.Button(new Rect(Utils.getX(350f), Utils.getY(310f), Utils.getX(button_restart.button.active.background.width), Utils.getY(button_restart.button.active.background.height)), string.Empty))
            {
                Button_Restart_OnClick();
            }
            GUI.skin = button_resume;
            if (GUI.Button(new Rect(Utils.getX(350f), Utils.getY(360f), Utils.getX(button_resume.button.active.background.width), Utils.getY(button_resume.button.active.background.height)), string.Empty))
            {
                Button_Resume_OnClick();
            }
        }
    }
}
