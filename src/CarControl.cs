/*
 * Drives a front-wheel car from player input only while the Player's CharacterControl reports
 * driving this object, and otherwise turns the exhaust fumes off. Each frame, the vertical and
 * horizontal axes become motor torque and steering on the two front wheel colliders. The same
 * frame blends fume emission toward a target and sets the engine sound's pitch from wheel rpm.
 * Engine start and stop sounds run as coroutines. Setting engineStopped brakes the car and plays
 * the stop clip once, and the door animation follows openDoor every physics step.
 */
using UnityEngine;
using System.Collections;

public class CarControl : MonoBehaviour {

	Animator _animator;

	public WheelCollider FrontLeftWheel, FrontRightWheel;
	
	public float EngineTorque = 600.0f;
	public float MaxEngineRPM = 1000.0f;
	public float MinEngineRPM = 500.0f;
	
	public float zRotation=3f;
	public bool openDoor;
	public bool engineStopped;
	public bool lowDoors;
	public float[] GearRatio;
	public ParticleSystem[] fumes;
	public int CurrentGear =0;
	public int minEmission;
	public int maxEmission;
	public float centerOfMassY;
	public AudioClip engineStart;
	public AudioClip engineIdle;
	public AudioClip engineStop;
	
	public float EngineRPM;
	
	GameObject objPlayer;
	CharacterControl CharCtrlScript;

	// Use this for initialization
	void Start () {
		// Brakes start engaged and stay on until Jump is pressed and released while driving.
		FrontLeftWheel.brakeTorque = 300f;
		FrontRightWheel.brakeTorque = 300f;
	
		foreach (ParticleSystem p in fumes)
		{
			// Fumes start off at the minimum rate; Update enables them only while this car is
			// driven.
			p.enableEmission=false;
			p.emissionRate = minEmission;
		}
		
		_animator = GetComponent<Animator>();
		
		objPlayer = GameObject.FindWithTag("Player");
		// Needs an object tagged Player that has a CharacterControl; Update reads its driving and
		// currCar every frame.
		CharCtrlScript = (CharacterControl)objPlayer.GetComponent(typeof(CharacterControl));
		// Only the height of the center of mass changes; x and z keep the rigidbody's own values.
		rigidbody.centerOfMass = new Vector3(rigidbody.centerOfMass.x,centerOfMassY,rigidbody.centerOfMass.z);
	}
	
	// Update is called once per frame
	void Update () {
	
		if(CharCtrlScript.driving && CharCtrlScript.currCar == gameObject)
		{
			// Starts the engine coroutine whenever the source is silent, such as after the stop
			// clip has cleared it.
			if(!audio.isPlaying)
			{
				StartCoroutine(EngineStart());
			}
			//fade in wheel-smoke if player is the one driving
			foreach (ParticleSystem p in fumes)
			{
				p.enableEmission=true;
			}
			
			if(Input.GetAxis("Vertical")!=0)
			{
				foreach (ParticleSystem p in fumes)
				{
					// A factor of deltaTime*10 closes about a sixth of the remaining gap per frame
					// at 60 fps, so emission eases toward the target.
					p.emissionRate= Mathf.Lerp(p.emissionRate,maxEmission,Time.deltaTime*10);
				}
			}
			else
			{ 
				foreach (ParticleSystem p in fumes)
				{
					p.emissionRate= Mathf.Lerp(p.emissionRate,minEmission,Time.deltaTime*10);
				}
			}
			
			// Drag grows with speed: at 25 units per second it is 0.5.
			rigidbody.drag = rigidbody.velocity.magnitude / 50;	//added 'drag' to smoothen acceleration/deceleration
			EngineRPM = (FrontLeftWheel.rpm+FrontRightWheel.rpm)/2;		//calculating avg. of the engineRPM of wheels
			// Pitch is 1 at rest and rises by 1 per MaxEngineRPM of average wheel rpm, in either
			// direction. With the default 1000, 500 rpm gives 1.5, and anything past 1000 is
			// clamped to 2 below.
			audio.pitch =Mathf.Abs(EngineRPM/MaxEngineRPM)+1;		//adjusting pitch of engineRPM
			
			if(audio.pitch>2){
				audio.pitch=2;
			}
			
			//calculating motorTorque for wheels colliders (front ones only for front drive)
			FrontLeftWheel.motorTorque= (EngineTorque/GearRatio[CurrentGear])*Input.GetAxis("Vertical");
			FrontRightWheel.motorTorque= (EngineTorque/GearRatio[CurrentGear])*Input.GetAxis("Vertical");
			
			// Steering reaches 25 degrees either way at full horizontal input.
			FrontLeftWheel.steerAngle = 25*Input.GetAxis("Horizontal");
			FrontRightWheel.steerAngle = 25*Input.GetAxis("Horizontal");
			
			if(Input.GetButtonDown("Jump"))	//handbrake on
			{
				FrontLeftWheel.brakeTorque = 300f;
				FrontRightWheel.brakeTorque = 300f;
			}
			if(Input.GetButtonUp("Jump"))	//handbrake off
			{
				FrontLeftWheel.brakeTorque = 0f;
				FrontRightWheel.brakeTorque = 0f;
			}
		}
		else{
			foreach (ParticleSystem p in fumes)
			{
				p.enableEmission = false;
			}
		}
		
		// Checked whether or not this car is being driven.
		if(engineStopped)
		{
			StartCoroutine(EngineStop());
		}
	}
	
	void FixedUpdate()
	{
		_animator.SetBool("Open",openDoor);
	}
	
	IEnumerator EngineStart()
	{
		engineStopped = false;
		audio.clip = engineStart;
		audio.Play();
		// Switches to the idle clip 0.3 seconds before the start clip ends.
		yield return new WaitForSeconds(audio.clip.length-0.3f);
		audio.clip = engineIdle;
		audio.Play();
	}
	
	IEnumerator EngineStop()
	{
		//braking the car
		FrontLeftWheel.brakeTorque = 300f;
		FrontRightWheel.brakeTorque = 300f;
		
		// Cleared at once so Update, which checks the flag every frame, starts this coroutine only
		// once per request.
		engineStopped = false;
		audio.clip = engineStop;
		audio.Play();
		yield return new WaitForSeconds(audio.clip.length-0.3f);
		audio.Stop();
		// Leaves the source silent, so the next driven frame triggers EngineStart again.
		audio.clip = null;
	}
}
