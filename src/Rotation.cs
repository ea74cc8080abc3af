/*
 * Turns an on-screen steering wheel into the car controller's steer value. Keyboard axis, mouse
 * drag or a touch in the wheel's hit area change total, a wheel angle in degrees, and each change
 * writes total divided by the controller's divider to steer. After OnUp, Update eases total back
 * to zero each frame. OnGUI clamps total to ±270 and draws the wheel rotated by it.
 */
using UnityEngine;

public class Rotation : MonoBehaviour {
	public Camera hcamera;
	private bool flag=false;
	private bool isMouseUp=false;
	private Rect steeringRect;
	private Rect steeringRect2;
	public Texture2D texture_steering;
	float stx;
	float sty;
	CarController carScript;
	Vector2 p1, p2;
	float angle2;
	float angle1;
	float total =0;
	float prevtotal = 0;
	bool isClockwise = false;
	bool isPaused;
	/// <summary>
	/// While paused, Update does nothing, but OnGUI still draws the wheel.
	/// </summary>
	void Pause(bool val){
		isPaused=val;
	}
	void Start () {
		
		texture_steering = (Texture2D)Resources.Load("steering",typeof(Texture2D));
		
		sty = Utils.getY (360);
		stx = Utils.getX (20);
		
		flag = false;
		carScript = (CarController)( transform.GetComponent("CarController"));
		steeringRect = new Rect(stx, sty, Utils.getX(texture_steering.width),Utils.getX(texture_steering.height));
		// steeringRect is where the wheel is drawn; steeringRect2 is the larger touch area that
		// isInBounds tests.
		steeringRect2 = new Rect(0, sty - 20, Utils.getX(texture_steering.width + 60), Utils.getY(texture_steering.height + 140));
		
		Platform = (int)Application.platform;
		
		
		carScript = (CarController)( transform.GetComponent("CarController"));
		sty = Utils.getY (360);
		stx = Utils.getX (20);
		for(int m = 0; m < Camera.allCameras.Length; m++)
		{
			if (Camera.allCameras[m].name == "hcamera")
			{
				hcamera = Camera.allCameras[m];
			}
		}
	}
	
	public static bool stopsteer = true;
	int Platform;	
	RaycastHit hit;
	RaycastHit hit2;	
	private int steeringFingerId;
	void Update () {
		
		if (!isPaused)
		{
			int touchCount = Input.touchCount; 
			
			Ray ray = hcamera.ScreenPointToRay(Input.mousePosition);
			// Platform values 0 and 7 read keyboard and mouse; all others read touches.
			if(Platform == 0 || Platform == 7)
			{		
				if(Input.GetAxis("Horizontal")>0)
				{
					isMouseUp=false;
					// Adds 8 degrees per unit of axis each frame; only OnDrag and OnGUI clamp
					// total on this path.
					total += Input.GetAxis ("Horizontal") * 8f;
					carScript.steer = total / carScript.divider;
				}
				
				
				if(Input.GetAxis("Horizontal")< 0)
				{
					isMouseUp=false;
					total += Input.GetAxis ("Horizontal") * 8f;
					carScript.steer = total / carScript.divider;
					
				}
				else if(Input.GetAxis("Horizontal")== 0)
				{	
				}
				
				if (Input.GetMouseButtonDown(0))
				{
					OnDown(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
				}
				if (Input.GetMouseButton(0))
				{
					OnDrag(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
					
				}
				else if (Input.GetMouseButtonUp(0))
				{
					OnUp();
				}
			}
			else
			{
				
				if(touchCount == 0)
				{	
					OnUp ();
				}
				for(int i = 0; i < Input.touchCount; ++i)
				{	
					Touch touch = Input.GetTouch(i);   
					ray = hcamera.ScreenPointToRay(touch.position);
					// The starting finger's id is kept so only that finger's end or cancel
					// releases the wheel; the Moved check below isn't filtered by id.
					if (touch.phase == TouchPhase.Began && isInBounds(touch.position) && flag == false)
					{
						

						OnDown(touch.position);
						steeringFingerId = touch.fingerId;
					}
					
					if (touch.phase == TouchPhase.Moved && isInBounds(touch.position) && flag == false)
					{

						OnDrag(touch.position);
						
						
					}
					else if (touch.phase == TouchPhase.Ended)
					{
						if (touch.fingerId == steeringFingerId)	
						{					
							OnUp();
						}
					}
					else if (touch.phase == TouchPhase.Canceled)
					{

						if (touch.fingerId == steeringFingerId)	
							OnUp();		 		
					}
					
				}
			}
			
			// Steps total toward zero and snaps to zero when a step would cross it: with a step of
			// 14, a total of 20 goes to 6, then 0, and the easing stops.
			if(isMouseUp)
			{
				
				if(total>0)
				{
					total -= Utils.getX (14f  );
					if(total<0) 
					{
						total = 0f;
						isMouseUp=false;
					}
					carScript.steer = total / carScript.divider;
					
				}
				else if(total <0)
				{
					total += Utils.getX (14f  );
					if(total>0) 
					{
						total = 0f;
						isMouseUp=false;
					}
					carScript.steer = total / carScript.divider;
				}
			}
		}
	}
	
	
	private bool isInBounds (Vector2 position)
	{
		// Input counts y from the bottom while the GUI rectangle counts from the top, so y is
		// flipped before the test.
		Vector2 inversedPos = new Vector2 (position.x, Screen.height  - position.y);

		return steeringRect2.Contains(inversedPos);
		
		
	}
	
	void OnDown(Vector2 touch)
	{
		
		isMouseUp = false;
		p1 = touch;
		angle1 = GetAngleOfLineBetweenTwoPoints(new Vector2(stx + steeringRect.width / 2, Screen.height - sty - steeringRect.height / 2), p1);
		
	}
	
	void OnDrag(Vector2 touch)
	{
		
		angle2 = GetAngleOfLineBetweenTwoPoints(new Vector2(stx + steeringRect.width / 2, Screen.height - sty - steeringRect.height / 2), touch);
		// Clamping comes before this call's change is added, so total can pass ±270 until the next
		// clamp.
		if (total > 270f)
		{
			total = 270f;
		}
		if (total < -270f)
		{
			total = -270f;
		}
		
		int a = (int)angle1;
		int b = (int)angle2;
		if (a != b)
		{	
			// Angles are truncated to whole degrees, and a change counts only when both lie on the
			// same side of the centre's horizontal. Moving from 30 to 20, or from -30 to -40, adds
			// +10, so clockwise motion raises total.
			if (a < 0 && b < 0)	
			{
				total = total + Mathf.Abs(b) - Mathf.Abs(a);
				carScript.steer = total / carScript.divider;
				
			}
			
			if (a > 0 && b > 0)	
			{
				total = total + Mathf.Abs(a) - Mathf.Abs(b);
				carScript.steer = total / carScript.divider;
				
			}
			if (total >= prevtotal)
			{
				isClockwise = true;
			}
			else if (total <= prevtotal)
			{
				isClockwise = false;
			}
			
			prevtotal = total;
		}
		{
			// The reference angle advances even when no change was added, so a skipped step is
			// never counted later.
			angle1 = angle2;
			p1 = touch;
		}
		
	}
	
	
	void OnUp()
	{
		
		angle1 = angle2;
		isMouseUp = true;
		
	}
	
	float GetAngleOfLineBetweenTwoPoints(Vector2 p1, Vector2 p2)
	{
		float xDiff = p2.x - p1.x;
		float yDiff = p2.y - p1.y;
		// Degrees from -180 to 180, measured counterclockwise in y-up coordinates.
		return Mathf.Atan2(yDiff, xDiff) * (180 / Mathf.PI);
	}
	
	
	void OnGUI()
	{
		if (transform != null)
		{
			if (total > 270f)
			{
				total = 270f;
			}
			if (total < -270f)
			{
				total = -270f;
			}
			
			GUI.color = new Color32(255, 255, 255, 150);
			GUI.depth = 2;
			
			GUI.color = new Color32(255, 255, 255, 255);            
			// GUI coordinates run top-down, so a positive total draws the wheel turned clockwise.
			GUIUtility.RotateAroundPivot(total, new Vector2(stx + steeringRect.width * 0.5f, sty + steeringRect.height * 0.5f));
			
			if(stopsteer)
				GUI.DrawTexture(steeringRect, texture_steering);
		}
	}
}
