using UnityEngine;

public class NotEnoughCashDialog
{
	public delegate void OnClickEvent();
	
	private GUISkin button_sure;
	
	private Texture2D dialog;
	private Texture2D bg_transparent;
	
	public bool	isShown;
	
	private Rect rect;
	
	public event NotEnoughCashDialog.OnClickEvent NoCash_Button_Ok_OnClick;
	
	public NotEnoughCashDialog ()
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
