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
	}

	public void Show ()
	{
	}

	public void Hide ()
	{

	}

	public void OnGUI ()
	{

	}
}
