using UnityEngine;

public class UnlockCarDialog
{
	public delegate void OnClickEvent();
	
	private GUISkin button_yes;
	private GUISkin button_no;
	
	private Texture2D dialog;
	private Texture2D bg_transparent;
	
	public bool	isShown;
	
	private Rect rect;
	
	public event UnlockCarDialog.OnClickEvent UnlockCar_Yes_OnClick;
	
	public event UnlockCarDialog.OnClickEvent UnlockCar_No_OnClick;
	
	public UnlockCarDialog ()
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
