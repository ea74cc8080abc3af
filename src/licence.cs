/*
 * Shows a licence dialog image over a translucent full-screen backdrop, with one OK button that
 * raises On_Ok_Click; show and hide toggle ishow. The click does not hide the dialog, so closing
 * it is left to the handler.
 */
using System;
using UnityEngine;

public class licence
{
	public bool ishow;
	private Texture2D dailogue;
	private Texture2D transparent;
	private Texture2D approved;
	private Rect rec;
	private GUISkin ok;

	public event Action On_Ok_Click;
	public licence ()
	{
		dailogue=(Texture2D)Resources.Load("rewards/learner",typeof(Texture2D));
		transparent=(Texture2D)Resources.Load("bg_transparent",typeof(Texture2D));
		approved=(Texture2D)Resources.Load("rewards/approved",typeof(Texture2D));
		ok=(GUISkin)Resources.Load("GUISkins/License_button");

	}
	public void show()
	{
		ishow=true;
	}
	public void hide()
	{
		ishow=false;
	}
	public void OnGUI()
	{
		if(ishow==true)
		{
			// The rect is rebuilt on every pass, so the centring follows the current screen size.
			rec=new Rect((Screen.width/2)-(Utils.getX(dailogue.width)/2),(Screen.height/2)-(Utils.getY(dailogue.height)/2),Utils.getX(dailogue.width),Utils.getY(dailogue.height));
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),transparent);
			GUI.DrawTexture(rec,dailogue);
			GUI.skin=ok;
			if(GUI.Button(new Rect(Utils.getX(240),Utils.getY(285),Utils.getX(ok.button.active.background.width),Utils.getY(ok.button.active.background.height)),string.Empty))
			{
				On_Ok_Click(); 
			}
		}
	}
}
