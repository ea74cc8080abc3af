/*
 * Runs a loading arm during two docking stops, then hands control from Car1 to Car2. A trigger on
 * an object named SwitchCar or SwitchCar2 docks a collider tagged Excavator: it makes the selected
 * car kinematic at SandPos or TruckPos, sets a per-level heading, swaps the driving buttons for
 * the arm buttons and sets isDocked on the GamePlayScript held by GP. Button listeners mostly set
 * flags (isRotateLeft, isRotateRight, isLift, isDrop), and Update turns those flags into Base
 * rotation and one iTween swing per press. Two-second coroutines then swap each beam button back.
 * MoveBase and Boat2Start end the arm stage: the first undocks after one second, and the second
 * ends the game in Level1 and Level3 or otherwise moves control to Car2.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Each instance keeps its own flags. The branch taken in OnTriggerEnter, OnTriggerExit and Update
/// depends on whether this GameObject is named SwitchCar or SwitchCar2.
/// </summary>
public class SwitchCarScript : MonoBehaviour {

    public GameObject Green1;
    public GameObject Green2;
    public GameObject ObjTar;
    /// <summary>
    /// Set while the left base button is held and cleared on release; Update rotates Base only
    /// while GamePlayScript.isDocked is also true.
    /// </summary>
    public bool isRotateLeft = false;
    public bool isRotateRight = false;
    /// <summary>
    /// Latched true by the first OnTriggerExit on a SwitchCar object and never cleared in this
    /// class, so the SwitchCar branch of OnTriggerEnter runs only until something first leaves the
    /// trigger.
    /// </summary>
    public bool SWC1_enter = false;
    public bool SWC2_enter = false;
	public GameObject Character;
    public GameObject SandPos;
    public GameObject TruckPos;
    /// <summary>
    /// While true, Update clears both rotation flags every frame; MoveBase sets it and Car1Start
    /// clears it one second later.
    /// </summary>
    public bool BaseReset = false;
    public GameObject Pointer;
    public GameObject BaseSound;
    public GameObject BeamSound;
    /// <summary>
    /// Set to 1 by a SwitchCar docking and to 2 by a SwitchCar2 docking on this instance; Update
    /// stops base rotation on an object named SwitchCar when it reads 2.
    /// </summary>
    public int CheckCounter = 0;
    /// <summary>
    /// isLift and isDrop are one-shot requests: a press sets one and clears the other, and Update
    /// consumes it in the next frame by starting a single swing.
    /// </summary>
    public bool isLift = false;
    public bool isDrop = false;
    public GameObject CameraButton;
    public float yValue;
    /// <summary>
    /// Picked and Dropped gate the drop swing: Update starts a drop only while Dropped is false,
    /// and a lift sets Picked, which clears Dropped on the following frame.
    /// </summary>
    public bool Picked = false;
    public bool Dropped    = false;
    public GameObject Sand;
    public GameObject Base;
    public GameObject MainBeam;
    public GameObject SmallBeam;
    public GameObject Bucket;

    public GameObject LeftBase;
    public GameObject RightBase;
    public GameObject UpBeam;
    public GameObject DownBeam;
    public GameObject Up2;
    public GameObject Down2;
    public GameObject Gas;
    public GameObject gear;
    public GameObject Brake;

    public GameObject MainCam;
    public GameObject Car1;
    public GameObject Car2;
    public GameObject GP;
    public GameObject MC;
    public GameObject GamePlay2;
    
     /// <summary>
     /// Captured from Car2 in Start and written back to Car2 in SwitchDelayAnimation.
     /// </summary>
     public Vector3 OriginalPositionTrailer;
     public Vector3 OriginalPositionExcavator;
     public Vector3 OriginalPositionExcavator2;
     public Vector3 OriginalPositionExcavator3;
     public Vector3 OriginalPositionExcavator4;
     public Vector3 OriginalPositionExcavator5;
     public Vector3 OriginalPositionExcavator6;
     public Vector3 OriginalPositionExcavator7;
     public Vector3 OriginalPositionExcavator8;
     public Vector3 OriginalPositionExcavator9;
     public Vector3 OriginalPositionExcavator10;



     public Vector3 OriginalPositionExcavator_1;
     public Vector3 OriginalPositionExcavator2_2;
     public Vector3 OriginalPositionExcavator3_2;
     public Vector3 OriginalPositionExcavator4_2;
     public Vector3 OriginalPositionExcavator5_2;
     public Vector3 OriginalPositionExcavator6_2;
     public Vector3 OriginalPositionExcavator7_2;
     public Vector3 OriginalPositionExcavator8_2;
     public Vector3 OriginalPositionExcavator9_2;
     public Vector3 OriginalPositionExcavator10_2;

    /// <summary>
    /// Checked and set by the base button listeners; the SwitchCar docking clears SC1 and the
    /// SwitchCar2 docking clears SC2.
    /// </summary>
    public bool SC1=false;
    public bool SC2=false;

    /// <summary>
    /// Car2's starting rotation, paired with OriginalPositionTrailer.
    /// </summary>
    private Vector3 OriginalAngleTrailer;
    // Use this for initialization

    void Start()
    {
        // Scene objects are looked up by name. Base and the three beam parts are looked up only in
        // Level1, Level6 and Level9, so in other levels they keep whatever the Inspector assigned.
        SandPos = GameObject.Find("SandPos");
        TruckPos = GameObject.Find("TruckPos");
        if (Application.loadedLevelName == "Level1" || Application.loadedLevelName == "Level6" || Application.loadedLevelName == "Level9")
        {
            Base = GameObject.Find("Base");
            MainBeam = GameObject.Find("MainBeam");
            SmallBeam = GameObject.Find("SmallBeam");
            Bucket = GameObject.Find("Bucket");
        }
        CameraButton = GameObject.Find("CameraButton");
        // Car2's pose is recorded before any play so SwitchDelayAnimation can put it back.
        OriginalPositionTrailer = Car2.gameObject.transform.position;
        OriginalAngleTrailer = Car2.gameObject.transform.eulerAngles;
        // Fixed per-level coordinates. SwitchDelayAnimation reads the unsuffixed field for Level1
        // to Level5 (after overwriting it), the _2 field for Level6 to Level10, and
        // OriginalPositionExcavator10_2 again for Level11.
        OriginalPositionExcavator = new Vector3(-33.14f, -41.4f, -75.0f);
        OriginalPositionExcavator_1 = new Vector3(-138.4f, -41.2f, 13.4f);

        OriginalPositionExcavator2 = new Vector3(-33.14f, -41.4f, -75.0f);
        OriginalPositionExcavator2_2 = new Vector3(-73.33f, -41.2f, 141.19f);

        OriginalPositionExcavator3 = new Vector3(49.87f, -41.4f, 10.8f);
        OriginalPositionExcavator3_2 = new Vector3(-73.31f, -41.3f, 141.33f);
        
        OriginalPositionExcavator4 = new Vector3(10.98f, -41.3f, -124.44f);
        OriginalPositionExcavator4_2 = new Vector3(-76.76f, -41.3f, 26.18f);

        OriginalPositionExcavator5 = new Vector3(10.98f, -41.3f, -124.44f);
        OriginalPositionExcavator5_2 = new Vector3(-48.89f, -41.3f, -126.9f);

        OriginalPositionExcavator6 = new Vector3(10.98f, -41.3f, -124.44f);
        OriginalPositionExcavator6_2 = new Vector3(-48.89f, -41.3f, -126.9f);

        OriginalPositionExcavator7 = new Vector3(10.98f, -41.3f, -124.44f);
        OriginalPositionExcavator7_2 = new Vector3(-48.89f, -41.3f, -126.9f);

        OriginalPositionExcavator8 = new Vector3(10.98f, -41.3f, -124.44f);
        OriginalPositionExcavator8_2 = new Vector3(-48.89f, -41.3f, -126.9f);

        OriginalPositionExcavator9 = new Vector3(92.42f, -41.3f, -121.37f);
        OriginalPositionExcavator9_2 = new Vector3(53.67f, -41.3f, -18.54f);

        OriginalPositionExcavator10 = new Vector3(92.42f, -41.3f, -121.37f);
        OriginalPositionExcavator10_2 = new Vector3(53.67f, -41.3f, -18.54f);
        
        // Each arm button raises a touch-down and a touch-up event. Down handlers set the motion
        // flags and base up handlers clear them; the beam up handlers are empty since Update
        // clears isLift and isDrop itself after one swing.
        LeftBase.GetComponent<DialogButton>().TouchDown_Click_Event += LeftBaseClickListener;
        LeftBase.GetComponent<DialogButton>().TouchUp_Click_Event += LeftBaseUpClickListener;

        RightBase.GetComponent<DialogButton>().TouchDown_Click_Event += RightBaseClickListener;
        RightBase.GetComponent<DialogButton>().TouchUp_Click_Event += RightBaseUpClickListener;

        UpBeam.GetComponent<DialogButton>().TouchDown_Click_Event += UpBeamClickListener;
        UpBeam.GetComponent<DialogButton>().TouchUp_Click_Event += UpBeamUpClickListener;

        DownBeam.GetComponent<DialogButton>().TouchDown_Click_Event += DownBeamClickListener;
        DownBeam.GetComponent<DialogButton>().TouchUp_Click_Event += UDownBeamUpClickListener;
    }

    /// <summary>
    /// Requests one lift swing. It is ignored while paused or while a lift is already pending, and
    /// it also cancels a pending drop, which matters when Dropped blocked a drop and left isDrop
    /// set.
    /// </summary>
    public void UpBeamClickListener(GameObject Sender)
    {
        if (!GamePlayScript.isGamePaused)
        {
            if (!isLift)
            {

                // Switching the sound object off then on re-enables it even when it was already
                // active, so whatever it starts on enable starts again for each press.
                BeamSound.SetActive(false);
                BeamSound.SetActive(true);
                isLift = true;
                isDrop = false;
            }
        }
    }

    public void UpBeamUpClickListener(GameObject Sender)
    {
    }

    /// <summary>
    /// Requests one drop swing and cancels a pending lift. If Dropped is still true, Update leaves
    /// isDrop set, and this handler ignores further presses until a lift press clears it.
    /// </summary>
    public void DownBeamClickListener(GameObject Sender)
    {
        if (!GamePlayScript.isGamePaused)
        {
            if (!isDrop)
            {
                BeamSound.SetActive(false);
                BeamSound.SetActive(true);
                isDrop = true;
                isLift = false;

            }
        }
    }

    public void UDownBeamUpClickListener(GameObject Sender)
    {
    }




    /// <summary>
    /// Starts left rotation for as long as the button is held and plays the base sound. If no lift
    /// is pending and at least one of SC1 or SC2 is false, it shows UpBeam in place of Up2.
    /// </summary>
    public void LeftBaseClickListener(GameObject Sender)
    {
        if(!GamePlayScript.isGamePaused)
        {
            BaseSound.SetActive(true);
            isRotateLeft = true;

            if (!SC1 && !isLift)
            {
                Up2.SetActive(false);
                UpBeam.SetActive(true);
            }

            if (!SC2 && !isLift)
            {
                Up2.SetActive(false);
                UpBeam.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Touch-up stops rotation and silences the base sound; it is not gated by the pause flag, so a
    /// release during a pause still stops the rotation.
    /// </summary>
    public void LeftBaseUpClickListener(GameObject Sender)
    {
        BaseSound.SetActive(false);
        isRotateLeft = false;
    }

    /// <summary>
    /// Starts right rotation while held. Only when a drop is pending does it swap Up2 for UpBeam
    /// and mark SC1 and SC2. Both checks run in the same call, so with both false one press sets
    /// both true, and later right presses stop swapping until a docking clears one of them.
    /// </summary>
    public void RightBaseClickListener(GameObject Sender)
    {
        if(!GamePlayScript.isGamePaused)
        {
            BaseSound.SetActive(true);
            isRotateRight = true;

            if (!SC1 && isDrop)
            {
                Up2.SetActive(false);
                UpBeam.SetActive(true);
                SC1 = true;
            }
            if (!SC2 && isDrop)
            {
                Up2.SetActive(false);
                UpBeam.SetActive(true);
                SC2 = true;
            }
        }
    }

    public void RightBaseUpClickListener(GameObject Sender)
    {
        BaseSound.SetActive(false);
        isRotateRight = false;
    }
    
    /// <summary>
    /// Sets MainBeam 5% of the way from this object's rotation toward 90 degrees about the world up
    /// axis. The blend starts from this object's rotation, not MainBeam's, so each call lands on
    /// the same rotation as long as this object does not turn.
    /// </summary>
    public void SwingOpen()
    {
        Quaternion target = Quaternion.AngleAxis(90, Vector3.up);

        MainBeam.transform.rotation = Quaternion.Slerp(this.transform.rotation, target, 0.05f);
    }

    /// <summary>
    /// Per-frame step: syncs button enablement with the pause state, applies the reset rules,
    /// settles Picked and Dropped, then turns the motion flags into Base rotation and beam swings.
    /// The settling runs before the drop check, so a lift in one frame clears Dropped in the next,
    /// and a drop can start from then on.
    /// </summary>
    void Update()
    {

        // The two checks are complementary, so every frame each arm button's DialogButton is
        // enabled exactly when the game is not paused.
        if (GamePlayScript.GamePaused)
        {
            LeftBase.GetComponent<DialogButton>().enabled = false;
            RightBase.GetComponent<DialogButton>().enabled = false;
            UpBeam.GetComponent<DialogButton>().enabled = false;
            DownBeam.GetComponent<DialogButton>().enabled = false;
        }
        if (!GamePlayScript.GamePaused)
        {
            LeftBase.GetComponent<DialogButton>().enabled = true;
            RightBase.GetComponent<DialogButton>().enabled = true;
            UpBeam.GetComponent<DialogButton>().enabled = true;
            DownBeam.GetComponent<DialogButton>().enabled = true;
        }


        // While BaseReset is set, the rotation flags are forced off every frame, so holding a base
        // button during the one-second MoveBase delay cannot turn Base.
        if(BaseReset)
        {
            isRotateLeft = false;
            isRotateRight = false;
        }
        if (!BaseReset)
        {
            // On an object named SwitchCar, a CheckCounter of 2 blocks rotation the same way
            // BaseReset does; on any other name the counter has no effect here.
            if(CheckCounter==2)
            {
                if(gameObject.name=="SwitchCar")
                {
                    isRotateLeft = false;
                    isRotateRight = false;
                }
            }
        }
        // If both are true, Dropped is cleared first and the second check then fails, so Picked
        // wins: Picked=true, Dropped=true becomes Picked=true, Dropped=false.
        if (Picked)
        {
            Dropped = false;
        }
        if (Dropped)
        {
            Picked = false;
        }
        


        // Base turns about its y axis at 10 degrees per second, scaled by frame time. At 60 fps
        // that is about 0.17 degrees per frame, and holding for 3 seconds turns it 30 degrees.
        // Rotation also needs isDocked to be true.
        if (isRotateLeft == true && GP.GetComponent<GamePlayScript>().isDocked== true)
        {
            Base.transform.Rotate(0, -Time.deltaTime * 10, 0);
        }

        if (isRotateRight == true && GP.GetComponent<GamePlayScript>().isDocked==true)
        {
            Base.transform.Rotate(0, Time.deltaTime * 10, 0);
        }

        // A lift is consumed in one frame. iTween treats each amount as a fraction of a full turn,
        // so MainBeam turns -0.03×360 = -10.8 degrees on x, SmallBeam -21.6 and Bucket -32.4. The
        // drop uses the same amounts with the opposite sign, so a completed lift and then a
        // completed drop return all three parts to where they started.
        if (isLift == true)
        {
            print("RotateBy here");
            iTween.RotateBy(MainBeam, iTween.Hash("x", -0.03f, "easetype", "linear", "looptype", "none", "delay", 0, "speed", 30f));
            iTween.RotateBy(SmallBeam, iTween.Hash("x", -0.06f, "easetype", "linear", "looptype", "none", "delay", 0, "speed", 20f));
            iTween.RotateBy(Bucket, iTween.Hash("x", -0.09f, "easetype", "linear", "looptype", "none", "delay", 0, "speed", 20f));
            // Clearing the flag here makes each press start exactly one swing; UpBeam is swapped
            // for Up2, and DownBeamSetActive brings DownBeam back two seconds later.
            isLift = false;
            Picked = true;
              UpBeam.SetActive(false);
              Up2.SetActive(true);

              StartCoroutine(DownBeamSetActive());
        }

        // Blocked while Dropped is true, so two drops cannot run back to back; only a lift,
        // through Picked, reopens it.
        if (isDrop == true && Dropped==false)
        {
            print("drop sand here");
            iTween.RotateBy(MainBeam, iTween.Hash("x", 0.03f, "easetype", "linear", "looptype", "none", "delay", 0, "speed", 30f));
            iTween.RotateBy(SmallBeam, iTween.Hash("x", 0.06f, "easetype", "linear", "looptype", "none", "delay", 0, "speed", 20f));
            iTween.RotateBy(Bucket, iTween.Hash("x", 0.09f, "easetype", "linear", "looptype", "none", "delay", 0, "speed", 20f));
            isDrop = false;
            Dropped = true;
            DownBeam.SetActive(false);
            Down2.SetActive(true);
           StartCoroutine(UpBeamSetActive());

        }
    }
       

    /// <summary>
    /// After 2 seconds shows DownBeam and hides Down2, so a drop can be requested once a lift has
    /// started.
    /// </summary>
    IEnumerator DownBeamSetActive()
    {
        yield return new WaitForSeconds(2);
        DownBeam.SetActive(true);
        Down2.SetActive(false);
    }

    /// <summary>
    /// After 2 seconds shows UpBeam and hides Up2, so a lift can be requested once a drop has
    /// started.
    /// </summary>
    IEnumerator UpBeamSetActive()
    {
        yield return new WaitForSeconds(2);
        UpBeam.SetActive(true);
        Up2.SetActive(false);
    }
    /// <summary>
    /// Any collider leaving the trigger latches the enter flag for this object's name, so the
    /// matching OnTriggerEnter branch stops running after the first exit.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if(gameObject.name == "SwitchCar")
        {
            if (SWC1_enter == false)
                SWC1_enter = true;
        }

        if(gameObject.name=="SwitchCar2")
        {
            if (SWC2_enter == false)
                SWC2_enter = true;
        }
    }


    /// <summary>
    /// Docking entry point. On SwitchCar it resets CheckCounter, Pointer and SC1 for any collider,
    /// then docks only for a collider tagged Excavator. On SwitchCar2 every step needs both the
    /// Excavator tag and SandPickDone on Sand's SandPickScript, so the second stop opens only after
    /// the sand pick.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        print("in trigger!!");
     if(gameObject.name == "SwitchCar")
    {
        if (SWC1_enter == false)
        {
            CheckCounter = 1;
            Pointer.SetActive(false);
            SC1 = false;

                if (other.collider.tag == "Excavator")
                {
                    print("in trigger excavator !!");
                Character.animation.Play("idle");
                    // Setting isDocked is what lets Update rotate Base; RestartCar1 clears it.
                    GP.GetComponent<GamePlayScript>().isDocked = true;

                    // If CameraClick is set, the camera button handler runs once and the flag is
                    // cleared before docking continues.
                    if (GP.GetComponent<GamePlayScript>().CameraClick == true)
                    {
                        GP.GetComponent<GamePlayScript>().CameraButtonClickListener();
                        MC.SendMessage("EnableSmoothFollow");
                        GP.GetComponent<GamePlayScript>().CameraClick = false;
                    }

                    // Arm controls replace the driving controls. Up2 and Down2 are shown rather
                    // than UpBeam and DownBeam, so UpBeam appears only after a base press or a
                    // drop, and DownBeam only after a lift.
                    LeftBase.SetActive(true);
                    RightBase.SetActive(true);
                    Up2.SetActive(true);
                    Down2.SetActive(true);
                    MC.SendMessage("DisableSF");
                    // RestartCar1 undoes this by loading the steering texture again from
                    // Resources.
                    GameObject.Find("boat1").GetComponent<Rotation>().texture_steering = null;

                    Gas.SetActive(false);
                    gear.SetActive(false);
                    Brake.SetActive(false);
                    // Both apply flags are cleared here and set back to true by RestartCar1.
                    Car1.GetComponent<CarController>().apply_gas = false;
                    Car1.GetComponent<CarController>().apply_brakes = false;
                    // Heading per level: Level1, 7, 8 and 11 set a local y of 90 degrees, Level2
                    // and 5 a world y of 270, and Level3, 4, 6, 9 and 10 a world y of 0. Any other
                    // scene name leaves Car1's heading unchanged.
                    if (Application.loadedLevelName == "Level1")
                    {
                        Car1.transform.localEulerAngles = new Vector3(0, 90, 0);
                    }



                    if (Application.loadedLevelName == "Level2")
                    {
                        Car1.transform.eulerAngles = new Vector3(0, 270, 0);
                    }

                    if (Application.loadedLevelName=="Level3")
                    {
                        Car1.transform.eulerAngles  = new Vector3(0, 0, 0);
                    }

                    if (Application.loadedLevelName == "Level4")
                    {
                        Car1.transform.eulerAngles = new Vector3(0, 0, 0);
                    }

                    if (Application.loadedLevelName == "Level5")
                    {
                        Car1.transform.eulerAngles = new Vector3(0, 270, 0);
                    }

                    if (Application.loadedLevelName == "Level6")
                    {
                        Car1.transform.eulerAngles = new Vector3(0, 0, 0);
                    }

                    if (Application.loadedLevelName == "Level7")
                    {
                        Car1.transform.localEulerAngles = new Vector3(0, 90, 0);
                    }

                    if (Application.loadedLevelName == "Level8")
                    {
                        Car1.transform.localEulerAngles = new Vector3(0, 90, 0);
                    }

                    if (Application.loadedLevelName == "Level9")
                    {
                        Car1.transform.eulerAngles = new Vector3(0, 0, 0);
                            
                    }
                    if (Application.loadedLevelName == "Level10")
                    {
                        Car1.transform.eulerAngles = new Vector3(0, 0, 0);
                        
                    }
                    if (Application.loadedLevelName == "Level11")
                    {
                        Car1.transform.localEulerAngles = new Vector3(0, 90, 0);
                        
                    }

                

                    GP.GetComponent<GamePlayScript>().MyCameraButtonClicked();
                    GP.GetComponent<GamePlayScript>().MyCameraButtonClicked();


                    // Every listed level moves the selected car to SandPos; a scene outside Level1
                    // to Level11 skips the move.
                    if (Application.loadedLevelName == "Level1")
                    {
                    GP.GetComponent<GamePlayScript>().selectedCar.transform.position = SandPos.transform.position; 
                    }
                    else if (Application.loadedLevelName == "Level2")
                    {
                        GP.GetComponent<GamePlayScript>().selectedCar.transform.position = SandPos.transform.position;
                    }
                    else if (Application.loadedLevelName == "Level3")
                    {
                        GP.GetComponent<GamePlayScript>().selectedCar.transform.position = SandPos.transform.position;
                    }
                    else if (Application.loadedLevelName == "Level4")
                    {
                        GP.GetComponent<GamePlayScript>().selectedCar.transform.position = SandPos.transform.position;
                    }
                    else if (Application.loadedLevelName == "Level5")
                    {
                        GP.GetComponent<GamePlayScript>().selectedCar.transform.position = SandPos.transform.position;
                    }
                    else if (Application.loadedLevelName == "Level6")
                    {
                        GP.GetComponent<GamePlayScript>().selectedCar.transform.position = SandPos.transform.position;
                    }
                    else if (Application.loadedLevelName == "Level7")
                    {
                        GP.GetComponent<GamePlayScript>().selectedCar.transform.position = SandPos.transform.position;
                    }
                    else if (Application.loadedLevelName == "Level8")
                    {
                        GP.GetComponent<GamePlayScript>().selectedCar.transform.position = SandPos.transform.position;
                    }
                    else if (Application.loadedLevelName == "Level9")
                    {
                        GP.GetComponent<GamePlayScript>().selectedCar.transform.position = SandPos.transform.position;
                    }
                    else if (Application.loadedLevelName == "Level10")
                    {
                        GP.GetComponent<GamePlayScript>().selectedCar.transform.position = SandPos.transform.position;
                    }
                    else if (Application.loadedLevelName == "Level11")
                    {
                        GP.GetComponent<GamePlayScript>().selectedCar.transform.position = SandPos.transform.position;
                    }

                
                    // A kinematic body is not moved by physics, so the selected car stays at
                    // SandPos while the arm works; RestartCar1 clears this again.
                    GP.GetComponent<GamePlayScript>().selectedCar.rigidbody.isKinematic = true;
                    Car1.transform.position = new Vector3(Car1.transform.position.x  + 5, Car1.transform.position.y + 5, Car1.transform.position.z + 5);
                    Car1.transform.position = new Vector3(Car1.transform.position.x - 5, Car1.transform.position.y - 5, Car1.transform.position.z - 5);


                    Car1.transform.localPosition = new Vector3(Car1.transform.localPosition.x + 5, Car1.transform.localPosition.y + 5, Car1.transform.localPosition.z + 5);
                    Car1.transform.localPosition = new Vector3(Car1.transform.localPosition.x - 5, Car1.transform.localPosition.y - 5, Car1.transform.localPosition.z - 5);
                }
        }
     }



    if (gameObject.name == "SwitchCar2")
    {
        if (SWC2_enter == false)
        {
            if (other.collider.tag == "Excavator" && Sand.GetComponent<SandPickScript>().SandPickDone == true)
            {
                CheckCounter = 2;
                SC2 = false;
                Pointer.SetActive(false);

                GP.GetComponent<GamePlayScript>().isDocked = true;

                if (GP.GetComponent<GamePlayScript>().CameraClick == true)
                {
                    GP.GetComponent<GamePlayScript>().CameraButtonClickListener();
                    MC.SendMessage("EnableSmoothFollow");
                    GP.GetComponent<GamePlayScript>().CameraClick = false;
                }

                LeftBase.SetActive(true);
                RightBase.SetActive(true);
                Up2.SetActive(true);
                Down2.SetActive(true);
                MC.SendMessage("DisableSF");
                GameObject.Find("boat1").GetComponent<Rotation>().texture_steering = null;

                Gas.SetActive(false);
                gear.SetActive(false);
                Brake.SetActive(false);
                Car1.GetComponent<CarController>().apply_gas = false;
                Car1.GetComponent<CarController>().apply_brakes = false;

                // Heading per level for the second stop: Level1 sets a local y of 90 degrees,
                // Level2 and 3 a world y of 90, Level5 a world y of 180, and the other levels up
                // to Level11 a world y of 0.
                if (Application.loadedLevelName == "Level1")
                {
                    Car1.transform.localEulerAngles = new Vector3(0, 90, 0);
                }

                if (Application.loadedLevelName == "Level2")
                {
                    Car1.transform.eulerAngles = new Vector3(0, 90, 0);
                }

                if (Application.loadedLevelName == "Level3")
                {
                    Car1.transform.eulerAngles = new Vector3(0, 90, 0);
                }

                if (Application.loadedLevelName == "Level4")
                {
                    Car1.transform.eulerAngles = new Vector3(0, 0, 0);
                }

                if (Application.loadedLevelName == "Level5")
                {
                    Car1.transform.eulerAngles = new Vector3(0, 180, 0);
                }

                if (Application.loadedLevelName == "Level6")
                {
                    Car1.transform.eulerAngles = new Vector3(0, 0, 0);
                }

                if (Application.loadedLevelName == "Level7")
                {
                    Car1.transform.eulerAngles = new Vector3(0, 0, 0);
                }

                if (Application.loadedLevelName == "Level8")
                {
                    Car1.transform.eulerAngles = new Vector3(0, 0, 0);
                }

                if (Application.loadedLevelName == "Level9")
                {
                    Car1.transform.eulerAngles = new Vector3(0, 0, 0);
                }
                if (Application.loadedLevelName == "Level10")
                {
                    Car1.transform.eulerAngles = new Vector3(0, 0, 0);

                }
                if (Application.loadedLevelName == "Level11")
                {
                    Car1.transform.eulerAngles = new Vector3(0, 0, 0);

                }

                GP.GetComponent<GamePlayScript>().MyCameraButtonClicked();
                GP.GetComponent<GamePlayScript>().MyCameraButtonClicked();
                   

                // Same chain as the first stop, but the selected car goes to TruckPos.
                if (Application.loadedLevelName == "Level1")
                {
                    GP.GetComponent<GamePlayScript>().selectedCar.transform.position = TruckPos.transform.position; 
                }
                else if (Application.loadedLevelName == "Level2")
                {
                    GP.GetComponent<GamePlayScript>().selectedCar.transform.position = TruckPos.transform.position;
                }
                else if (Application.loadedLevelName == "Level3")
                {
                    GP.GetComponent<GamePlayScript>().selectedCar.transform.position = TruckPos.transform.position;
                }
                else if (Application.loadedLevelName == "Level4")
                {
                    GP.GetComponent<GamePlayScript>().selectedCar.transform.position = TruckPos.transform.position;
                }
                else if (Application.loadedLevelName == "Level5")
                {
                    GP.GetComponent<GamePlayScript>().selectedCar.transform.position = TruckPos.transform.position;
                }
                else if (Application.loadedLevelName == "Level6")
                {
                    GP.GetComponent<GamePlayScript>().selectedCar.transform.position = TruckPos.transform.position;
                }
                else if (Application.loadedLevelName == "Level7")
                {
                    GP.GetComponent<GamePlayScript>().selectedCar.transform.position = TruckPos.transform.position;
                }
                else if (Application.loadedLevelName == "Level8")
                {
                    GP.GetComponent<GamePlayScript>().selectedCar.transform.position = TruckPos.transform.position;
                }
                else if (Application.loadedLevelName == "Level9")
                {
                    GP.GetComponent<GamePlayScript>().selectedCar.transform.position = TruckPos.transform.position;
                }
                else if (Application.loadedLevelName == "Level10")
                {
                    GP.GetComponent<GamePlayScript>().selectedCar.transform.position = TruckPos.transform.position;
                }
                else if (Application.loadedLevelName == "Level11")
                {
                    GP.GetComponent<GamePlayScript>().selectedCar.transform.position = TruckPos.transform.position;
                }

                   GP.GetComponent<GamePlayScript>().selectedCar.rigidbody.isKinematic = true;
                   Car1.transform.position = new Vector3(Car1.transform.position.x + 5, Car1.transform.position.y + 5, Car1.transform.position.z + 5);
                   Car1.transform.position = new Vector3(Car1.transform.position.x - 5, Car1.transform.position.y - 5, Car1.transform.position.z - 5);


                   Car1.transform.localPosition = new Vector3(Car1.transform.localPosition.x + 5, Car1.transform.localPosition.y + 5, Car1.transform.localPosition.z + 5);
                   Car1.transform.localPosition = new Vector3(Car1.transform.localPosition.x - 5, Car1.transform.localPosition.y - 5, Car1.transform.localPosition.z - 5);
                // Green1 is shown after the second stop only in Level5 to Level9 and Level11.
                if (Application.loadedLevelName == "Level11" || Application.loadedLevelName == "Level5" || Application.loadedLevelName == "Level6" || Application.loadedLevelName == "Level7" || Application.loadedLevelName == "Level8" || Application.loadedLevelName == "Level9")
                {
                    Green1.SetActive(true);
                }

            }
        }
     }



    }


    /// <summary>
    /// Ends the arm stage. Level1 and Level3 end the game two seconds later; every other scene
    /// hands control to Car2 after one second.
    /// </summary>
    public void Boat2Start()
    {
        if (Application.loadedLevelName == "Level1" || Application.loadedLevelName == "Level3")
        {
            StartCoroutine(GameOverFor12());

        }
        else
        {
            StartCoroutine(SwitchDelayAnimation());
           
        }
    }
    IEnumerator GameOverFor12()
    {
        yield return new WaitForSeconds(2f);
        // SendMessage reaches whichever object carries the GamePlay tag and passes 1 to its
        // SetGameOverWithCrash.
        GameObject.FindWithTag("GamePlay").SendMessage("SetGameOverWithCrash", 1);
    }
    /// <summary>
    /// Moves the previously selected car to a per-level spot, then makes Car2 the driven vehicle
    /// and restores Car2's starting pose.
    /// </summary>
    IEnumerator SwitchDelayAnimation()
    {
        yield return new WaitForSeconds(1f);


        // Level1 to Level5 replace their stored spot before it is read below, so the values set in
        // Start are not the ones used for these levels.
        if (Application.loadedLevelName == "Level1")
        {
            OriginalPositionExcavator = new Vector3(-13.14f, -41.4f, -75.0f);
        }

        else if (Application.loadedLevelName == "Level2")
        {
            OriginalPositionExcavator2 = new Vector3(-13.3f, -41.3f, -5.54f);
        }

        else if (Application.loadedLevelName == "Level3")
        {
            OriginalPositionExcavator3 = new Vector3(-13.3f, -41.3f, -5.54f);
        }
        else if (Application.loadedLevelName == "Level4")
        {
            OriginalPositionExcavator4 =  new Vector3(15.28f, -41.3f, -36.18f);
        }
        else if (Application.loadedLevelName == "Level5")
        {
            OriginalPositionExcavator5 = new Vector3(117.6f, -41f, 59.96f);
        }


        // Level6 to Level11 deactivate Car1 and use a _2 spot, with Level11 reusing Level10's. A
        // scene outside Level1 to Level11 moves nothing. The write happens before selectedCar is
        // switched to Car2 below, so the earlier car is the one that moves.
        if (Application.loadedLevelName == "Level1")
        {
            GP.GetComponent<GamePlayScript>().selectedCar.transform.localPosition = OriginalPositionExcavator;
        }
        else if (Application.loadedLevelName == "Level2")
        {
            GP.GetComponent<GamePlayScript>().selectedCar.transform.localPosition = OriginalPositionExcavator2;
        }

        else if (Application.loadedLevelName == "Level3")
        {
            GP.GetComponent<GamePlayScript>().selectedCar.transform.localPosition = OriginalPositionExcavator3;
        }

        else if (Application.loadedLevelName == "Level4")
        {
            GP.GetComponent<GamePlayScript>().selectedCar.transform.localPosition = OriginalPositionExcavator4;
        }
        else if (Application.loadedLevelName == "Level5")
        {
            GP.GetComponent<GamePlayScript>().selectedCar.transform.localPosition = OriginalPositionExcavator5;
        }
        else if (Application.loadedLevelName == "Level6")
        {
            Car1.SetActive(false);
            GP.GetComponent<GamePlayScript>().selectedCar.transform.localPosition = OriginalPositionExcavator6_2;
        }

        else if (Application.loadedLevelName == "Level7")
        {
            Car1.SetActive(false);
            GP.GetComponent<GamePlayScript>().selectedCar.transform.localPosition = OriginalPositionExcavator7_2;
        }

        else if (Application.loadedLevelName == "Level8")
        {
            Car1.SetActive(false);
            GP.GetComponent<GamePlayScript>().selectedCar.transform.localPosition = OriginalPositionExcavator8_2;
        }
        else if (Application.loadedLevelName == "Level9")
        {
            Car1.SetActive(false);
            GP.GetComponent<GamePlayScript>().selectedCar.transform.localPosition = OriginalPositionExcavator9_2;
        }
        else if (Application.loadedLevelName == "Level10")
        {
            Car1.SetActive(false);
            GP.GetComponent<GamePlayScript>().selectedCar.transform.localPosition = OriginalPositionExcavator10_2;
        }
        else if (Application.loadedLevelName == "Level11")
        {
            Car1.SetActive(false);
            GP.GetComponent<GamePlayScript>().selectedCar.transform.localPosition = OriginalPositionExcavator10_2;
        }

        Up2.SetActive(false);
        Down2.SetActive(false);
        MC.SendMessage("EnableSF");
        Gas.SetActive(true);
        gear.SetActive(true);
        Brake.SetActive(true);
        // Handover: preferences record mode 1 and boat2 as selected_car, boat2's controller and
        // Rotation are enabled, and ResetAll runs after selectedCar already points to Car2.
        PlayerPrefs.SetInt("mode", 1);
        GP.GetComponent<GamePlayScript>().selectedCar = Car2;
        GameObject.Find("boat2").GetComponent<CarController>().enabled = true;
        GameObject.Find("boat2").GetComponent<Rotation>().enabled = true;
        GameObject.Find("GamePlay").GetComponent<GamePlayScript>().AnimationMode = 1;
        PlayerPrefs.SetString("selected_car", "boat2");
        GP.GetComponent<GamePlayScript>().ResetAll();
        MC.SendMessage("CameraSwitch");

        // Car1 stops responding once its controller and Rotation are disabled, and every arm
        // button is hidden.
        Car1.GetComponent<CarController>().enabled = false;
        Car1.GetComponent<Rotation>().enabled = false;
        LeftBase.SetActive(false);
        RightBase.SetActive(false);
        UpBeam.SetActive(false);
        DownBeam.SetActive(false);
        Up2.SetActive(false);
        Down2.SetActive(false);



        // Car2 goes back to the pose Start recorded.
        Car2.transform.position = OriginalPositionTrailer;
        Car2.transform.eulerAngles = OriginalAngleTrailer;


        // selectedCar is Car2 by now, so both lines take Car2 out of kinematic mode.
        GP.GetComponent<GamePlayScript>().selectedCar.rigidbody.isKinematic = false;
        Car2.rigidbody.isKinematic = false;
    }






    /// <summary>
    /// Ends a stop by clearing all arm requests, hiding the beam buttons and setting BaseReset;
    /// Car1Start then waits one second and runs RestartCar1, and during that second Update keeps
    /// the rotation flags cleared.
    /// </summary>
    public void MoveBase()
    {
        UpBeam.SetActive(false);
        DownBeam.SetActive(false);
        Up2.SetActive(false);
        Down2.SetActive(false);
        BaseReset = true;
        isRotateLeft = false;
        isRotateRight = false;
        isLift = false;
        isDrop = false;
        StartCoroutine(Car1Start());
    }

    IEnumerator Car1Start()
    {
        yield return new WaitForSeconds(1f);
        BaseReset = false;
        RestartCar1();
    }

    /// <summary>
    /// Undoes a docking: clears isDocked and isDockedInside, hides the arm buttons, and restores
    /// the steering texture, driving buttons and apply flags. It then resets Base and releases the
    /// selected car from kinematic mode.
    /// </summary>
    public void RestartCar1()
    {
        GP.GetComponent<GamePlayScript>().isDocked = false;
        LeftBase.SetActive(false);
        RightBase.SetActive(false);
        UpBeam.SetActive(false);
        Up2.SetActive(false);
        DownBeam.SetActive(false);
        Down2.SetActive(false);
        // The steering texture is loaded by the name steering from a Resources folder, reversing
        // the null set at docking.
        GameObject.Find("boat1").GetComponent<Rotation>().texture_steering = (Texture2D)Resources.Load("steering", typeof(Texture2D));
        Gas.SetActive(true);
        gear.SetActive(true);
        Brake.SetActive(true);
        Car1.GetComponent<CarController>().apply_gas = true;
        Car1.GetComponent<CarController>().apply_brakes = true;
        
            // Base returns to zero local rotation, undoing whatever the base buttons turned during
            // the stop.
            Base.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        



        MC.SendMessage("CameraSwitch1");

        isRotateLeft = false;
        isRotateRight = false;

        GP.GetComponent<GamePlayScript>().MyCameraButtonClicked();
        GP.GetComponent<GamePlayScript>().MyCameraButtonClicked();
        // BaseReset is cleared here too, so calling RestartCar1 directly, without MoveBase, also
        // leaves rotation unblocked.
        BaseReset = false;

        GP.GetComponent<GamePlayScript>().isDockedInside = false;
        PlayerPrefs.SetInt("LocalEulerCheck", 0);
        GP.GetComponent<GamePlayScript>().selectedCar.rigidbody.isKinematic = false;
    }


}
