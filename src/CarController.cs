/*
 * Drives one vehicle from pedal, gear and horn objects that it picks with raycasts from the camera
 * named "hcamera", then turns the result into WheelCollider torques and wheel-mesh spins each
 * frame. Start, or changeCarValues when the car is set up again, reads PlayerPrefs, finds that
 * camera, sets engine power from the object's name and starts a looping idle AudioSource. Update
 * runs only after isGameStarted(true) and while neither paused nor over. It resolves input into
 * apply_gas and apply_brakes, then into power and brake, and then applies them to wheels 0 to 3,
 * raising the idle pitch while gas is held. Terrain touching a part tagged "Collider2" ends the
 * game through GamePlayScript's static state.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class CarController : MonoBehaviour
{
	public Transform[] frontwheels;				//Front WheelColliders
	public Transform[] rearwheels;				//Rear WheelColliders
	/// <summary>
	/// Indexed by GetCollider: 0 and 1 take the steer angle, and motor torque only with four-wheel
	/// drive; 2 and 3 always take motor torque. Each entry needs a WheelCollider.
	/// </summary>
	public Transform[] wheels;					//Wheel Objects
	/// <summary>
	/// Needs at least two slots; SetTyresValues fills them from the "tyres" object and Update yaws
	/// them to match the steer angle.
	/// </summary>
	public Transform[] frdisks;					//Wheel Disks
	/// <summary>
	/// Needs at least four slots, filled by SetTyresValues and spun from wheel rpm in Update.
	/// </summary>
	public Transform[] tyre;					//Wheel Textures
	public Transform[] handle;					//Steering Wheel
	GameObject car;								//Actualey CarObject

	/// <summary>
	/// Applied at the top of every running frame, which undoes the braking shift from the frame
	/// before.
	/// </summary>
	public Vector3 Center_of_Mass;				//To move CenterOfMass
	/// <summary>
	/// Used only on frames where brakes win over gas, so the shift lasts one frame at a time.
	/// </summary>
	public Vector3 Center_of_Mass_Break;		//To move CenterOfMass

	public float power;							//Engine power
	public float brake;							//brake power
	public float steer;
	/// <summary>
	/// Scales power; Start replaces it for some object names, and vehicles not named there keep the
	/// inspector value.
	/// </summary>
	public float enginePower = 30f;
	public float maxSteer = 15f;
	public float divider = 15f;
	/// <summary>
	/// Numeric RuntimePlatform value, compared in Update against fixed numbers to choose mouse or
	/// touch handling.
	/// </summary>
	int platform;

	/// <summary>
	/// Sets the sign of power: +0.6 forward, -0.6 reverse, before scaling by enginePower.
	/// </summary>
	public bool isForwardGear = true;
	string gearstring = "Forward";
	private int keypressed;

	public GameObject gas;
	public GameObject breakpad;
	public GameObject gear;
	public GameObject gear_base;
	Camera hcamera;
	RaycastHit hitt;
	public int i;
	//Interior Camera
	bool front = false;							//Camera State
	bool back = false;

	//For forward and reverse gear part
	RaycastHit hit;

	//For brakes and steering wheel
	RaycastHit hit2;
	Ray ray;

	/// <summary>
	/// Persists across frames until a release over Gas or Break clears it, and wins over
	/// apply_brakes when both are set.
	/// </summary>
	public bool apply_gas = false;		//Bool to see Accelerator is pressed
	public bool apply_brakes = false;	//Bool to see break is pressed
	private bool isPaused = false;
	private bool animat = false;
	CarController carscript;
	Vector3 v3StartRot;
	Vector2 v2Axis;
	float fStartAngle = 0;
	bool flag = false;
	Vector2 lastMousePosition;
	public float totalRotation = 0;
	bool reachedMaxRotation = false;
	bool isMouseUp;
	private bool isGameOver;
	WheelHit whit;
	public bool isFourWheelDrive = false;

	#region SoundEffects
	public bool isGameStart = false;
	public AudioClip sound_carIdle;
	public AudioSource carIdle_audio;
	public AudioClip crashsound;

	#endregion

	/// <summary>
	/// Level time of the last Terrain contact, or of any contact while collisions are disabled;
	/// Update compares against it to re-enable crash handling.
	/// </summary>
	float timeToCollide = 0;
		
	Texture2D handleTexture;	//Sprite around the steeringwheel
	public Sprite OnButton;
	public Sprite OffButton;	

	//Interior Camera
	public Camera InsideCamera;
	RaycastHit hitinside;


	public GameObject startButton;
	bool StartTheCar = false;
	public AudioClip Carignition;
	public GameObject StartTheCarText;

	public GameObject hornButton;
	public AudioClip hornSound;

	public GameObject realgear;
	string previousCollider = string.Empty;
	bool isCollisionEnable = true;

	bool EngineStart = true;
	public bool soundPlay = true;
	public bool soundStopFlag = true;
	bool touchDown;

	/// <summary>
	/// Repeats Start's setup, and also moves the gas, brake and gear objects to fixed offsets from
	/// the right screen edge. It uses its own engine-power table and starts a silent idle loop at
	/// once, on the idle AudioSource that Start added, or on a new one before that.
	/// </summary>
	public void changeCarValues(){
		this.GetComponent<Rigidbody>().centerOfMass = Center_of_Mass;
		isForwardGear = true;
		apply_gas = false;
		apply_brakes = false;

		platform = (int)Application.platform;
		carscript = (CarController)this.GetComponent ("CarController");
		flag = false;

		if (breakpad) {
			breakpad.transform.localScale = new Vector3 (7.5f, 7.5f, 7f);
		}
		
		if (gas) {
						gas.transform.localScale = new Vector3 (4f, 4f, 4f);						
		}
		
		// Only x is replaced, so the button keeps its screen y and depth, and converting back puts
		// it at the same distance from Camera.main.
		Vector3 pointScreen1 = Camera.main.WorldToScreenPoint (gas.transform.position);
		pointScreen1.x = Screen.width - Utils.getX (70f);
		Vector3 worldPt1 = Camera.main.ScreenToWorldPoint (pointScreen1);
		gas.transform.position = worldPt1;
				
		Vector3 pointScreen2 = Camera.main.WorldToScreenPoint (breakpad.transform.position);
		pointScreen2.x = Screen.width - Utils.getX (180);
		Vector3 worldPt2 = Camera.main.ScreenToWorldPoint (pointScreen2);
		breakpad.transform.position = worldPt2;

		Vector3 pointScreen3 = Camera.main.WorldToScreenPoint (realgear.transform.position);
		pointScreen3.x = Screen.width - Utils.getX (80);
		Vector3 worldPt3 = Camera.main.ScreenToWorldPoint (pointScreen3);
		realgear.transform.position = worldPt3;

		// If several cameras share the name, the last one in Camera.allCameras wins.
		for (int i = 0; i<Camera.allCameras.Length; i++) {
			if (Camera.allCameras [i].name == "hcamera") {
				hcamera = Camera.allCameras [i];
			}
		}

		// With the default steer pref of 15, divider is 270 / 15 = 18, and a stored 30 gives 9.
		// The division is done in float, so a stored 0 gives Infinity rather than throwing.
		divider = 270f / PlayerPrefs.GetInt ("steer", 15);


		if (this.gameObject.name == "boat1") {
			enginePower = 13f;
		}

		if (this.gameObject.name == "boat2") {
			enginePower = 15f;
		}

		if (this.gameObject.name == "boat3") {
			enginePower = 18f;
		}

		if (this.gameObject.name == "boat4") {
			enginePower = 15f;
		}

		if (this.gameObject.name == "boat5") {
			enginePower = 20f;
		}
		
		// A missing key reads as 0, so four-wheel drive is on only when the pref is exactly 1.
		isFourWheelDrive = ((PlayerPrefs.GetInt ("fourwheeldrive") == 1) ? true : false);
		
		
		sound_carIdle = (AudioClip)Resources.Load ("Sounds/Car Idle", typeof(AudioClip));
		handleTexture = (Texture2D)Resources.Load ("handle", typeof(Texture2D));

		if (!carIdle_audio)
			carIdle_audio = this.transform.gameObject.AddComponent< AudioSource> ();
		carIdle_audio.clip = sound_carIdle;
		carIdle_audio.playOnAwake = false;
		carIdle_audio.rolloffMode = AudioRolloffMode.Linear;
		carIdle_audio.volume = 0;
		carIdle_audio.loop = true;
		// Starts immediately but at volume 0, so it is inaudible until something raises the
		// volume.
		carIdle_audio.PlayDelayed (0);
		
	}

	/// <summary>
	/// SetValue writes into existing slots and never resizes, so the inspector arrays must already
	/// be at least two and four long, and each named object must exist.
	/// </summary>
	void SetTyresValues(){
		frdisks.SetValue(GameObject.Find("tyres").transform.GetChild(0), 0);
		frdisks.SetValue(GameObject.Find("tyres").transform.GetChild(1), 1);
		
		tyre.SetValue(GameObject.Find("tyre_1t").transform, 0);
		
		tyre.SetValue(GameObject.Find("tyre_2t").transform, 1);
		
		tyre.SetValue(GameObject.Find("tyre_3t").transform, 2);
		
		tyre.SetValue(GameObject.Find("tyre_4t").transform, 3);
	}
	
	/// <summary>
	/// PackSelected is 1-based: a stored 3 activates child index 2 of "boat1". Other children keep
	/// their current active state.
	/// </summary>
	void SetSelectedRoller(){
		int i = PlayerPrefs.GetInt ("PackSelected");
		
		GameObject.Find ("boat1").transform.GetChild (i - 1).gameObject.SetActive(true);
	}

	/// <summary>
	/// Stamps level time so the collision re-enable timer counts from load. The idle loop starts
	/// here at volume 0.6 after a three-second delay, unlike the silent immediate start in
	/// changeCarValues.
	/// </summary>
	void Start () {
		SetSelectedRoller ();
        SetTyresValues();
		timeToCollide = Time.timeSinceLevelLoad;
		isCollisionEnable = true;
		this.GetComponent<Rigidbody>().centerOfMass = Center_of_Mass;
		isForwardGear = true;
		apply_gas = false;
		apply_brakes = false;
		
		platform = (int)Application.platform;
		carscript = (CarController)this.GetComponent ("CarController");
		flag = false;
		
		if (breakpad) {
            breakpad.transform.localScale = new Vector3(7.5f, 7.5f, 7f);
		}
		
		if (gas) {
            gas.transform.localScale = new Vector3 (4f, 4f, 4f);
						
		}
		
		Vector3 pointScreen1 = Camera.main.WorldToScreenPoint (gas.transform.position);
		pointScreen1.x = Screen.width - Utils.getX (70f);
		Vector3 worldPt1 = Camera.main.ScreenToWorldPoint (pointScreen1);
				
		Vector3 pointScreen2 = Camera.main.WorldToScreenPoint (breakpad.transform.position);
		pointScreen2.x = Screen.width - Utils.getX (180);
		Vector3 worldPt2 = Camera.main.ScreenToWorldPoint (pointScreen2);
		
		Vector3 pointScreen3 = Camera.main.WorldToScreenPoint (realgear.transform.position);
		pointScreen3.x = Screen.width - Utils.getX (80);
		Vector3 worldPt3 = Camera.main.ScreenToWorldPoint (pointScreen3);

		for (int i = 0; i<Camera.allCameras.Length; i++) {
			if (Camera.allCameras [i].name == "hcamera") {
				hcamera = Camera.allCameras [i];
			} 
		}
		divider = 270f / PlayerPrefs.GetInt ("steer", 15);

		if (this.gameObject.name == "boat1") {
            enginePower = 13f;
		} else if (this.gameObject.name == "boat2") {
			enginePower = 25f;
		}

		isFourWheelDrive = ((PlayerPrefs.GetInt ("fourwheeldrive") == 1) ? true : false);
		sound_carIdle = (AudioClip)Resources.Load ("Sounds/Car Idle", typeof(AudioClip));
		handleTexture = (Texture2D)Resources.Load ("handle", typeof(Texture2D));
		carIdle_audio = this.transform.gameObject.AddComponent< AudioSource> ();
		carIdle_audio.clip = sound_carIdle;
		carIdle_audio.playOnAwake = false;
		carIdle_audio.rolloffMode = AudioRolloffMode.Linear;
		carIdle_audio.volume = 0.6f;
		carIdle_audio.loop = true;
		carIdle_audio.PlayDelayed (3);
	}

	public void SoundPlayOneTime(){
		soundPlay = false;
		soundStopFlag = true;
	}

	public void SoundStop(){
		carIdle_audio.Stop ();
		soundStopFlag = false;
		soundPlay = true;
	}

	/// <summary>
	/// Update does nothing until this has been called with true.
	/// </summary>
	public void isGameStarted(bool temp){
		isGameStart = temp;
		StartTheCar = temp;
		EngineStart = !temp;
	}

	void Awake(){
	}
	
	void Update(){
		if (!isPaused && !isGameOver &&  isGameStart) {
			// Starts from the first touch when a finger is down, or from the mouse otherwise; each
			// input branch below casts again for its own pointer.
			ray = hcamera.ScreenPointToRay (Input.mousePosition);
			if (Input.touchCount > 0) {
				ray = hcamera.ScreenPointToRay (Input.GetTouch (0).position);
			}

			GetComponent<Rigidbody>().centerOfMass = Center_of_Mass;



			// Pedals snap back to their resting angle every frame and tilt to 65° further down
			// only while pressed, so a release shows at once.
			gas.transform.localRotation = Quaternion.Euler (90, 180, 0);
			breakpad.transform.localRotation = Quaternion.Euler (90, 180, 0);
			power = 0.0f;
			brake = 0.0f;
			int j = 0;
			
			//Update for the touch and mouse
			int touchCount = Input.touchCount;
			// On platform values 11 or 8, lifting every finger clears both pedals even when no
			// Ended phase was seen over them.
			if (touchCount == 0) {
				if (platform == 11 || platform == 8) {
					power = 0.0f;
					brake = 0.0f;

					apply_brakes = false;
					apply_gas = false;
				}
			}
			touchDown = false;
			// Platform values 0 and 7 take the mouse path; every other platform takes the touch
			// path.
			if (platform == 0 || platform == 7) {
			
				ray = hcamera.ScreenPointToRay (Input.mousePosition);

				if (Physics.Raycast (ray, out hit)) { 

					// Gas responds for as long as the button is held, but brake and gear respond
					// only on the press frame, so holding on the gear lever toggles it once.
					if (Input.GetMouseButton (0)) {
						if (hit.collider.gameObject == hornButton && !EngineStart) {
							
							audio.PlayOneShot (hornSound);
						}
							if (hit.collider.gameObject.name == "Gas") {
								apply_gas = true;
								apply_brakes = false;
								touchDown = true;
								// Clearing isKinematic lets physics move the body from the first
								// gas press on.
								GetComponent<Rigidbody> ().isKinematic = false;
								print ("pressed gas");
							} 
					}
					if (Input.GetMouseButtonDown (0)) {
						if (hit.collider.gameObject.name == "Break") {

							apply_brakes = true;
							apply_gas = false;
						}			
						if (hit.collider.gameObject.name == "Gearlevel") {
							if (isForwardGear) {
								hit.collider.gameObject.animation.Play ("GearDownAnimation");
							} else {
								hit.collider.gameObject.animation.Play ("GearUpAnimation");
							}
							isForwardGear = !isForwardGear;
						}	
					}

				// Both pedals clear only if the pointer is still over Gas or Break on release;
				// dragging off first leaves the pedal applied.
				if (Input.GetMouseButtonUp (0)) {
					if (Physics.Raycast (ray, out hit))
					if (hit.collider.gameObject.name == "Gas" || hit.collider.gameObject.name == "Break") {
									power = 0.0f;
									brake = 0.0f;

									apply_brakes = false;
									apply_gas = false;
								}
				}
				}

				// Pitch rises 0.01 per frame while gas is held, up to just above 1.4, and falls
				// 0.02 per frame toward 1 when released. From 1.0 it takes about 40 frames to top
				// out and about 20 to settle back.
				if (touchDown) {
					if (carIdle_audio.pitch <= 1.4f) {
						carIdle_audio.pitch += 0.01f;
					}
				} else if (!touchDown) {
					if (carIdle_audio.pitch > 1f) {
						carIdle_audio.pitch -= 0.02f;
					} else if (carIdle_audio.pitch < 0f) {
						carIdle_audio.pitch = 0;
					}
				}

			} else {
				bool isGasPressed = false;
				// First pass: presses and releases for every touch, so one finger can hold gas
				// while another shifts gear.
				for (j = 0; j<touchCount && !isGameOver; j++) {
					Touch touch = Input.GetTouch (j);

					ray = hcamera.ScreenPointToRay (touch.position);
					if (Physics.Raycast (ray, out hit)) {
						if (touch.phase == TouchPhase.Began) {

							if (hit.collider.gameObject == hornButton && StartTheCar) {
								audio.PlayOneShot (hornSound);
							}
							if (hit.collider.gameObject.name == "Gas") {
								apply_gas = true;
								apply_brakes = false;
								touchDown = true;
								GetComponent<Rigidbody> ().isKinematic = false;
							} 
							if (hit.collider.gameObject.name == "Break") {
								apply_brakes = true;
								apply_gas = false;
							}							
							if (hit.collider.gameObject.name == "Gearlevel") {
								if (isForwardGear) {
									hit.collider.gameObject.animation.Play ("GearDownAnimation");
								} else {
									hit.collider.gameObject.animation.Play ("GearUpAnimation");
								}
								isForwardGear = !isForwardGear;
							}
						}
						if (touch.phase == TouchPhase.Ended) {

							if (hit.collider.gameObject.name == "Gas" || hit.collider.gameObject.name == "Break") {
								power = 0.0f;
								brake = 0.0f;
								apply_brakes = false;
								apply_gas = false;
								trailer.isBraking = false;
							}

						}
					}
				}
				// Second pass: touchDown is set when any current touch, in any phase, lies over
				// Gas.
				touchDown = false;
				for (j = 0; j<touchCount && !isGameOver; j++) {
					Touch touch = Input.GetTouch (j);

					ray = hcamera.ScreenPointToRay (touch.position);
					if (Physics.Raycast (ray, out hit)) {
						if (hit.collider.gameObject.name == "Gas") {
							touchDown = true;
							break;
						} 
					}
				}
			   // While the loop plays and gas is held, pitch climbs and gas is set again each
			   // frame; once pitch passes 1.4 this stops, but apply_gas keeps its value. With no
			   // finger on gas and pitch at 1 or above, apply_gas clears even without an Ended
			   // phase over the pedal.
			   if (carIdle_audio.isPlaying && touchDown) { 
					if (carIdle_audio.pitch <= 1.4f) {
						carIdle_audio.pitch += 0.01f;
						apply_gas = true;
						apply_brakes = false;
					}
				} else if (carIdle_audio.isPlaying && !touchDown && carIdle_audio.pitch >= 1) {
					carIdle_audio.pitch -= 0.02f;
					power = 0.0f;
					brake = 0.0f;
					apply_gas = false;
				}
			}

			// Gas is checked first, so it wins when both flags are set. Brake torque is 10% of
			// rigidbody mass: a mass of 1000 gives 100.
			if (apply_gas) {

				gas.transform.localRotation = Quaternion.Euler (65,180,0);
				trailer.isBraking = false;
				if (isForwardGear) {
					power = 0.6f;
				} else {
					power = -0.6f;
				}

			}
			else if (apply_brakes) {
				trailer.isBraking = true;
				breakpad.transform.localRotation = Quaternion.Euler (65, 180, 0);
				GetComponent<Rigidbody>().centerOfMass = Center_of_Mass_Break;
				brake = GetComponent<Rigidbody>().mass * 0.1f;
			}
			// Forward gear with boat1's 13 gives 0.6 × 13 = 7.8 motor torque, reverse gives -7.8,
			// and the default 30 gives 18.
			power = power * enginePower * 1.0f; 

			// A steering pref of 0 uses steer directly; any other value uses tilt, where
			// acceleration.x of 0.5 gives 10 degrees.
			if (PlayerPrefs.GetInt ("steering") == 0) {
				GetCollider (0).steerAngle = steer;
				GetCollider (1).steerAngle = steer;
			} else {
				GetCollider (0).steerAngle = Input.acceleration.x * 20f ;
				GetCollider (1).steerAngle = Input.acceleration.x * 20f ;
			}

			// Any brake torque cuts rear motor torque for that frame. Otherwise every brake is
			// released, and power goes to the rear wheels and also to the front with four-wheel
			// drive.
			if (brake > 0.0f) {
				GetCollider(0).brakeTorque = brake;
				GetCollider(1).brakeTorque = brake;
				GetCollider(2).brakeTorque = brake;
				GetCollider(3).brakeTorque = brake;
				GetCollider(2).motorTorque = 0.0f;
				GetCollider(3).motorTorque = 0.0f;
					
			} else {
				GetCollider(0).brakeTorque = 0.0f;
				GetCollider(1).brakeTorque = 0.0f;
				GetCollider(2).brakeTorque = 0.0f;
				GetCollider(3).brakeTorque = 0.0f;
				GetCollider(2).motorTorque = power;
				GetCollider(3).motorTorque = power;
				if (isFourWheelDrive) {
					GetCollider (0).motorTorque = power;
					GetCollider (1).motorTorque = power;
				}
			}
			
			if (PlayerPrefs.GetInt ("steering") == 0) {
				frdisks[0].localRotation = Quaternion.Euler (0, GetCollider(0).steerAngle, 0);
			frdisks[1].localRotation = Quaternion.Euler (0, GetCollider(1).steerAngle, 0);
			} else {
					frdisks[0].localRotation = Quaternion.Euler (0, Input.acceleration.x * 20f, 0);		
					frdisks[1].localRotation = Quaternion.Euler (0, Input.acceleration.x * 20f, 0);
			}
			// rpm × 6 is degrees per second (360 / 60), and multiplying by deltaTime gives this
			// frame's turn: 100 rpm at 0.02 s turns 12 degrees. For boat3, tyres 0 and 2 both turn
			// about Y from the front-left rpm at a scale of -0.75.
			if (PlayerPrefs.GetString ("selected_car") == "boat3") {
				tyre [0].Rotate (0, -0.75f * GetCollider (0).rpm * 6 * Time.deltaTime, 0);
				tyre [2].Rotate (0, -0.75f * GetCollider (0).rpm * 6 * Time.deltaTime, 0);
			} else {
				tyre [0].Rotate (GetCollider (0).rpm * 6 * Time.deltaTime, 0, 0);
			}
			tyre[1].Rotate (GetCollider(1).rpm*6*Time.deltaTime,0,0);
			// boat4 and boat5 also spin extra rear meshes that are looked up by name every frame,
			// so each of those objects must exist.
			if (PlayerPrefs.GetString ("selected_car") == "boat4") {
				tyre [2].Rotate (GetCollider (2).rpm * 6 * Time.deltaTime, 0, 0);
				tyre [3].Rotate (GetCollider (3).rpm * 6 * Time.deltaTime, 0, 0);
				GameObject.Find("Boat3_BackLeftCopy").transform.Rotate (GetCollider (2).rpm * 6 * Time.deltaTime, 0, 0);
				GameObject.Find("Boat3_BackRightCopy").transform.Rotate (GetCollider (3).rpm * 6 * Time.deltaTime, 0, 0);
				
				GameObject.Find("Boat3_BackLeftCopy2").transform.Rotate (GetCollider (2).rpm * 6 * Time.deltaTime, 0, 0);
				GameObject.Find("Boat3_BackRightCopy2").transform.Rotate (GetCollider (3).rpm * 6 * Time.deltaTime, 0, 0);
			} else if (PlayerPrefs.GetString ("selected_car") == "boat5") {
				tyre [2].Rotate (GetCollider (2).rpm * 6 * Time.deltaTime, 0, 0);
				tyre [3].Rotate (GetCollider (3).rpm * 6 * Time.deltaTime, 0, 0);
				GameObject.Find("Boat5_BackLeftCopy").transform.Rotate (GetCollider (2).rpm * 6 * Time.deltaTime, 0, 0);
				GameObject.Find("Boat5_BackRightCopy").transform.Rotate (GetCollider (3).rpm * 6 * Time.deltaTime, 0, 0);

				GameObject.Find("Boat5_BackLeftCopy2").transform.Rotate (GetCollider (2).rpm * 6 * Time.deltaTime, 0, 0);
				GameObject.Find("Boat5_BackRightCopy2").transform.Rotate (GetCollider (3).rpm * 6 * Time.deltaTime, 0, 0);
			} else {
				tyre[3].Rotate (GetCollider(3).rpm*6*Time.deltaTime,0,0);
			}

			// Crash handling comes back half a second after timeToCollide was last stamped.
			if ((Time.timeSinceLevelLoad - timeToCollide > 0.5f) && !isCollisionEnable) {
				isCollisionEnable = true;
			}
		}
	}
	public void stopAllSounds(){
		carIdle_audio.Stop ();
	}
	
	/// <summary>
	/// Looks the component up on every call.
	/// </summary>
	WheelCollider GetCollider(int n)
	{
		return wheels[n].gameObject.GetComponent<WheelCollider>();
	}

	/// <summary>
	/// Clears the pedals and locks all four wheels with brake torque of 90% of mass, 900 for a mass
	/// of 1000. Update skips while paused, so these values hold until it resumes.
	/// </summary>
	private void Pause(bool val)
	{
		isPaused = val;
		power = 0.0f;
		brake = 0.0f;
		
		apply_brakes = false;
		apply_gas = false;
		
		GetCollider(0).brakeTorque = GetComponent<Rigidbody>().mass * 0.9f;
		GetCollider(1).brakeTorque = GetComponent<Rigidbody>().mass * 0.9f;
		GetCollider(2).brakeTorque = GetComponent<Rigidbody>().mass * 0.9f;
		GetCollider(3).brakeTorque = GetComponent<Rigidbody>().mass * 0.9f;
		GetCollider(2).motorTorque = 0.0f;
		GetCollider(3).motorTorque = 0.0f;

		//ads
		AlternateAdCall.CallInterstitialAd ("Pause");
	}
	
	/// <summary>
	/// Only the local flag changes; while it is true, Update skips.
	/// </summary>
	private void SetGameOverWithCrash(bool val)
	{
		isGameOver = val;
	}

	/// <summary>
	/// A hit on anything not tagged Terrain, while enabled, plays the crash sound if any contact on
	/// either side is tagged "Collider"; the break limits this to one play per collision. Terrain
	/// hits, or any hit while disabled, restamp timeToCollide instead.
	/// </summary>
	void OnCollisionEnter (Collision collision) {
		if (isCollisionEnable && collision.collider.tag != "Terrain") {
			for (int i = 0; i < collision.contacts.Length; i++) {
				ContactPoint contact = collision.contacts[i];

				if (contact.thisCollider.tag == "Collider" || contact.otherCollider.tag == "Collider") {
					GameObject gp = GameObject.FindGameObjectWithTag ("GamePlay");
					GamePlayScript gpscript = gp.GetComponent<GamePlayScript> ();
					audio.PlayOneShot (crashsound);
						break;
				} 
			}
		} else {
			timeToCollide = Time.timeSinceLevelLoad;
		}
	}
	
	/// <summary>
	/// Runs on every physics step of contact. The first Collider2 contact with Terrain sets zero
	/// life and game over on GamePlayScript, and the static isGameOver check stops it from firing
	/// again.
	/// </summary>
	void OnCollisionStay(Collision collision){
		if(collision.collider.tag == "Terrain" && !GamePlayScript.isGameOver){


			for (int i = 0; i < collision.contacts.Length; i++) {
				ContactPoint contact = collision.contacts [i];
				if (contact.thisCollider.tag == "Collider2" || contact.otherCollider.tag == "Collider2") {
				
					
					GameObject gp = GameObject.FindGameObjectWithTag ("GamePlay");
					GamePlayScript gpscript = gp.GetComponent<GamePlayScript> ();
					GamePlayScript.life = 0;
					GamePlayScript.isGameOver = true;
					gpscript.SetGameOverWithCrash (0);
					break;
				}
			}			
		}
	}

	/// <summary>
	/// These helpers look only at the first touch and return false when no finger is down.
	/// </summary>
	bool isTouchDown(){
		if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began) {
			return true;
		}
		return false;
	}

	bool isTouchMoved(){
		if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Moved) {
			return true;
		}
		return false;
	}

	bool isTouchEnded(){
		if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Ended) {
			return true;
		}
		return false;
	}
}
