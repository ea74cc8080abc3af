/*
 * Makes a sprite behave as a pressable button driven by camera raycasts, with the same press,
 * release and event flow as DialogButton but differing in detail. The touch loop runs only on
 * Android, and a touch press there counts only if the nearest collider hit carries the Button tag
 * and belongs to this object; every other platform uses the left mouse button. Start locks
 * landscape orientation, resolves the camera and applies the resolution adjustment, which here
 * rescales only x. It then stores the result as the released size. Press tracking lives in
 * isTouchDown, selected and touchFinger, while SetDisable and SetActive gate visuals, events and
 * input handling.
 */
using UnityEngine;

public class DialogButton2 : MonoBehaviour 
{
    //textures to draw dialog button
    public Sprite texture1;
    public Sprite texture2;

    //is button touch down
    bool isTouchDown;

    //finger that pressed the button
    int touchFinger;

    //is button has texture or not
    public	bool	hasTexture;

    //is already disabled
    bool disabled;

    //sprite renderer
    SpriteRenderer render;

    //main camera
    public Camera cam;

    //transform of the selected button
    Transform selected;

    //default scale variables
    float px;
    float py;

    //is button active or not
    bool isActive =true;



    public int Tagging;
    //to handle event
    public event System.Action<GameObject> TouchDown_Click_Event;
    public event System.Action<GameObject> TouchUp_Click_Event;

    //default resolution
    public int DefaultScreenHeight = 640;
    public int DefaultScreenWidth = 960;

    //multiresolution settings
    public float offsetX = 0.5f;
    public float offsetY = 0.5f;
    public bool MultiresPosition = true;
    public bool MultiresScale = true;


	void Start ()
	{
        UnityEngine.Screen.orientation = ScreenOrientation.Landscape;
		
		//if camera is null then try to find manually
		if(cam == null)
		{
			// Needs cam assigned or an object tagged HUDCamera; otherwise the GetComponent call
			// throws.
			cam = GameObject.FindGameObjectWithTag("HUDCamera").GetComponent<Camera>();
		}
		

        //do pixel to unity scale if you want to zoom button
        if(MultiresScale && MultiresPosition)
        {
            makeMultiresolution(true, true);
        }
        else{
            if(MultiresPosition)
                makeMultiresolution(false, true);
            else if(MultiresScale)
                makeMultiresolution(true, false);
        }
		//set default scale
		px = transform.localScale.x;
		// Stored after the x-only rescale, so pressed and released sizes are relative to the
		// adjusted x scale and the untouched y scale.
		py = transform.localScale.y;
		// render stays null until this line, so Normal and Selected depend on Start having run.
		render = gameObject.GetComponent<SpriteRenderer>().renderer as SpriteRenderer;
    }


    //show or hide button
    public void SetActive(bool s)
    {
        isActive = s;
    }

    public bool GetActive()
    {
        return isActive;
    }


    //disable button or enable it
    public void SetDisable(bool s)
    {
        disabled = s;
    }
    
    //get if button is disabled or not
    public bool isDisabled()
    {
        return disabled;
    }

    //call this function to draw normal dialog button
    public void Normal()
    {
        if(hasTexture)
		    render.sprite  = texture1;
    }

    //call this function to draw selected dialog button
    public void Selected()
    {
        if(hasTexture)
            render.sprite = texture2;
    }


    void Update()
    {

        if (isActive)
        {
            Ray ray = cam.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            // Only Android takes the touch loop; iPhone and every other platform, including the
            // editor, go through the mouse branch below.
            if (UnityEngine.Application.platform == RuntimePlatform.Android)
            {
                for (int i = 0; i < Input.touchCount; i++)
                {
                    var touch = Input.GetTouch(i);
                    ray = cam.ScreenPointToRay(touch.position);
                    // button down event
                    if (touch.phase == TouchPhase.Began)
                    {

                        if (Physics.Raycast(ray, out hit, 100))
                        {
                            // Touch presses are considered only when the nearest collider hit is
                            // tagged Button, so an untagged collider on this object never starts a
                            // touch press, while the mouse branch below does not check the tag at
                            // all.
                            if(hit.collider.tag=="Button"){
                                print("jump");
                            if (hit.collider.transform == this.transform)
                            {
                                
                                
                                selected = transform;
                                isTouchDown = true;
                                touchFinger = touch.fingerId;
                                
                                if (!disabled)
                                {
                                    if (hasTexture)
                                    {
                                        render.sprite = texture2;
                                    }
                                    // Shrinks to px - offsetX by py - offsetY over 0.4 seconds;
                                    // for example, a released size of 1.185 by 1 with the 0.5
                                    // defaults gives about 0.685 by 0.5.
                                    iTween.ScaleTo(gameObject, iTween.Hash("x", px - offsetX, "y", py - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
                                    
                                    //fire event
                                    if (TouchDown_Click_Event != null)
                                        TouchDown_Click_Event(transform.gameObject);
                                }
                            }
                        }
                        
                        
                        }
                        //touch up event
                    }
                    else if (touch.phase == TouchPhase.Ended)
                    {
                        // No raycast on release: the up event fires wherever the matching finger
                        // is lifted.
                        if (isTouchDown && touch.fingerId == touchFinger)
                        {
                            isTouchDown = false;
                            
                            if (!disabled)
                            {
                                iTween.ScaleTo(gameObject, iTween.Hash("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
                                
                                if (hasTexture)
                                {
                                    render.sprite = texture1;
                                }
                                
                                //fire event
                                if (TouchUp_Click_Event != null)
                                    TouchUp_Click_Event(transform.gameObject);
                                
                            }
                        }
                        
                        // Cleared when any touch ends this frame, whichever finger it was.
                        selected = null;
                        
                    }
                }
            }

            else
            {

                //touch down event
                if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit, 100) && hit.collider.transform == this.transform)
                {


                    // The mouse branch keeps no finger id and only checks that the hit transform
                    // is this one.
                    selected = transform;
                    isTouchDown = true;

                    if (!disabled)
                    {
                        if (hasTexture)
                        {
                            render.sprite = texture2;
                        }
                        iTween.ScaleTo(gameObject, iTween.Hash("x", px - offsetX, "y", py - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
                        //fire event
                        if (TouchDown_Click_Event != null)
                            TouchDown_Click_Event(transform.gameObject);
                    }
                }

                //if finger is holding
                if (Input.GetMouseButton(0) && selected && !disabled)
                {
                    // A hold re-issues the pressed sprite and animation only while the ray still
                    // hits the pressed button; moving off changes nothing until release.
                    if (Physics.Raycast(ray, out hit, 100))
                    {
                        if (selected == hit.collider.transform)
                        {
                            if (isTouchDown)
                            {
                                if (hasTexture)
                                {
                                    render.sprite = texture2;
                                }
                                iTween.ScaleTo(gameObject, iTween.Hash("x", px - offsetX, "y", py - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
                            }
                            else
                            {
                                iTween.ScaleTo(gameObject, iTween.Hash("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
                            }
                        }
                    }
                }//touch up event
                else if (Input.GetMouseButtonUp(0) && selected)
                {
                    // Reached on the frame the button comes up; the up event needs the press to
                    // have started on this button and the button to be enabled.
                    if (isTouchDown)
                    {
                        isTouchDown = false;

                        if (!disabled)
                        {
                            iTween.ScaleTo(gameObject, iTween.Hash("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
                            if (hasTexture)
                            {
                                render.sprite = texture1;
                            }
                        }

                        //fire event
                        if (!disabled && TouchUp_Click_Event != null)
                            TouchUp_Click_Event(transform.gameObject);

                    }
                    selected = null;
                    }
                }

        }
    }



    private Rect createRect()
    {
        // GUI-space rect centred on the sprite's screen position, with y flipped because screen
        // coordinates start at the bottom and GUI coordinates at the top.
        return new Rect(cam.WorldToScreenPoint(transform.position).x - Utils.getX(render.sprite.rect.width) / 2, Screen.height - cam.WorldToScreenPoint(transform.position).y - Utils.getY(render.sprite.rect.height) / 2, Utils.getX(render.sprite.textureRect.width), Utils.getY(render.sprite.textureRect.height));
    }



    //to position it in any resolution screen
    public void makeMultiresolution(bool MultiresScale, bool MultiresPosition)
    {

        // Uses the screen size at call time; repeated calls multiply the x scale and x position by
        // the factor again, while px and py keep their Start values.
        float screenWidth = Screen.width;
        float screenHeight = Screen.height;

        float originalScaleX = transform.localScale.x;
        float originalScaleY = transform.localScale.y;

        // The factor is (DefaultScreenHeight / DefaultScreenWidth) times the screen aspect,
        // evaluated in float because the scale value leads the expression; on a 960 by 640 screen
        // it is exactly 1.
        float widthInPixel = (originalScaleX * DefaultScreenHeight / DefaultScreenWidth * screenWidth / screenHeight);
        float heightnPixel = (originalScaleY * DefaultScreenWidth / DefaultScreenHeight * screenWidth / screenHeight);

        //do transformation on scale if you if requested
        if (MultiresScale)
        {
            // Only the x scale is adjusted, so width follows the aspect factor while height keeps
            // its authored value; on 1280 by 720 an x scale of 1 becomes about 1.185 and y stays
            // 1.
            transform.localScale = new Vector3(widthInPixel, transform.localScale.y, transform.localScale.z);
        }

        //do transformation on position if you if requested
        if (MultiresPosition)
        {
            // Only local x moves; for example, 3 becomes about 3.56 on a 1280 by 720 screen.
            float pixelx = transform.localPosition.x * DefaultScreenHeight / DefaultScreenWidth * screenWidth / screenHeight;
            transform.localPosition = new Vector3(pixelx, transform.localPosition.y, transform.localPosition.z);
        }

    }

}
