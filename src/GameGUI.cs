/*
 * Draws the in-game pause button with immediate-mode GUI and reports clicks through an event. It
 * is not a component, so its OnGUI runs only when another script's OnGUI calls it. The constructor
 * loads the button skin from Resources, and the drawing helpers size buttons and textures from
 * their skin or texture dimensions.
 */
using UnityEngine;

public class GameGUI
{
    public delegate void OnClickEvent();
    
    public GUISkin skin_gameplay_button_pause;

    public Texture2D texture_gameplay_field_coin;
    public Texture2D texture_gameplay_field_cash;
    public int timer_offsetX;

    public event OnClickEvent MainMenu_Button_Pause_OnClick;

    public GameGUI()
    {
        skin_gameplay_button_pause = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Pause", typeof(GUISkin));
    }

    public static void ShowPauseButton()
    {
    }

    public static void HidePauseButton()
    {
    }

    public void OnGUI()
    {
        // While the game is paused or over, the button is still drawn but cannot be clicked.
        if (GamePlayScript.isGamePaused || GamePlayScript.isGameOver)
        {
            GUI.enabled = false;
        }
        else
        {
            GUI.enabled = true;
        }

        if (DrawButton(Utils.getX(870), Utils.getY(90), skin_gameplay_button_pause, -10, -10)) {
            // The event is raised without a null check, so a handler must be attached before the
            // button can be clicked.
            MainMenu_Button_Pause_OnClick();
        }

        // Restoring enabled keeps any GUI drawn later in the same pass clickable.
        GUI.enabled = true;

    }

    private bool DrawButton(float x, float y, GUISkin skin_)
    {
        // Sizes the button to the skin's raw background size, with no Utils scaling.
        GUI.skin = skin_;
        return GUI.Button(new Rect(x, y, skin_.button.normal.background.width,
            skin_.button.normal.background.height), string.Empty);
    }

    private void DrawBackground(float x, float y, Texture2D texture_)
    {
        GUI.DrawTexture(new Rect(x, y, texture_.width, texture_.height), texture_);
    }

    private bool DrawButton(float x, float y, GUISkin skin_, float offsetX, float offsetY)
    {
        // Offsets are percentages of the skin's background size: a 200-pixel-wide background with
        // offset -10 becomes 180 before Utils.getX scales it.
        offsetX = skin_.button.normal.background.width * (offsetX / 100.0f);
        offsetY = skin_.button.normal.background.height * (offsetY / 100.0f);
        GUI.skin = skin_;
        return GUI.Button(new Rect(x, y, Utils.getX(skin_.button.normal.background.width + offsetX),
            Utils.getY(skin_.button.normal.background.height + offsetY)), string.Empty);
    }

    private void DrawBackground(float x, float y, Texture2D texture_, float offsetX, float offsetY)
    {
        offsetX = texture_.width * (offsetX / 100.0f);
        offsetY = texture_.height * (offsetY / 100.0f);
        GUI.DrawTexture(new Rect(x, y, Utils.getX(texture_.width + offsetX), Utils.getY(texture_.height + offsetY)),
            texture_);
    }
}
