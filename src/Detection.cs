/*
 * A countdown for parking. While play is running, a ray is cast straight down each frame; when it
 * lands on the object named "Parking" and TruckDone is set, startDetection turns on. OnGUI then
 * draws a progress bar whose width shrinks on each call. When the width reaches zero,
 * SetGameOverWithCrash(1) is sent to the GamePlay object. Leaving the spot resets the bar to full
 * width, and a missed ray also clears the static achieve flag.
 */
using UnityEngine;

public class Detection : MonoBehaviour {

	public bool startDetection = false;
    public bool TruckDone = false;
    
    public float start;
    private Texture2D loading1 = null;
    private Texture2D loading2 = null;
    private Rect rect1;
    public Transform arrow;
    private RaycastHit hit;
    private int layerMask = 8;
    public static bool achieve = false;

	// Use this for initialization
	void Start () {
		//Instantiate the Arrow Game Object
		arrow = transform.FindChild("arrow_new");
		
		//Make the Achive value false
		achieve = false;

        

		//Make the Start detection false
		startDetection = false;
	
		//Instantiate the start time
		start = Time.time;
		
		loading1 = (Texture2D)Resources.Load("GamePlay/loading1", typeof(Texture2D));
		loading2 = (Texture2D)Resources.Load("GamePlay/loading2", typeof(Texture2D));
		//Instantiate the rect1
		rect1 = new Rect(Screen.width / 2 - Utils.getX(116) / 2, Utils.getY(100), Utils.getX(116), Utils.getY(20));
    
	}

    // Update is called once per frame
    void Update()
    {

        if (!GamePlayScript.isCrashed && !GamePlayScript.isGameOver && !GamePlayScript.isGamePaused)
        {
            Vector3 fwd = transform.TransformDirection(Vector3.up);
            // This is cleared every frame so the bar only counts down while the ray keeps finding
            // the parking spot.
            startDetection = false;

            // The ray starts at the object's position and travels down for up to 1000 units
            // against all layers.
            if (Physics.Raycast(new Vector3(transform.position.x, transform.position.y, transform.position.z), -Vector3.up, out hit, 1000))
            {


                if (hit.collider.name == "Parking" && (!GamePlayScript.isCrashed) && (!GamePlayScript.isGameOver)&&TruckDone)
                {
                    Debug.Log("in start detection" );
                    startDetection = true;
                }
                else
                {
                    // Any other ground resets the bar to its full scaled width of 116.
                    startDetection = false;
                    start = Time.time;
                    rect1.width = Utils.getX(116);
                }
                Debug.DrawLine(new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), hit.point, Color.cyan);
            }
            else if (hit.collider == null && !startDetection)
            {
                start = Time.time;
                rect1.width = Utils.getX(116);
                startDetection = false;
                achieve = false;
            }
            else
            {
                start = Time.time;
                rect1.width = Utils.getX(116);
                startDetection = false;
            }

            

        }
    }

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("collider name in trigger detection "+other.collider.name);
        // The trigger applies the same conditions as the ray check. Update recomputes
        // startDetection on every frame it runs.
        if (other.collider.name == "Parking" && (!GamePlayScript.isCrashed) && (!GamePlayScript.isGameOver)&&TruckDone)
        {
            
            startDetection = true;

        }

    }
    void OnGUI()
    {
        if (startDetection && (!GamePlayScript.isCrashed) && (!GamePlayScript.isGameOver) && (!GamePlayScript.isGamePaused))
        {
            MonoBehaviour.print("in game GUI");

            if (rect1.width > 0)
            {
                MonoBehaviour.print("in game GUI 111");
                // The bar loses getX(0.4) on each OnGUI call.
                rect1.width -= Utils.getX(0.4f);

                GUI.DrawTexture(new Rect(Screen.width / 2 - Utils.getX(116) / 2, Utils.getY(100), Utils.getX(116), Utils.getY(20)), loading1);
                // The texture coordinates take the remaining fraction of the full width, so at
                // half of getX(116) only the left half of loading2 is drawn.
                GUI.DrawTextureWithTexCoords(rect1 , loading2, new Rect(0, 0, rect1.width / Utils.getX(116), 1));

            }
            else
            {
                MonoBehaviour.print("in game GUI 222");
                startDetection = false;
                GameObject gamePlay = GameObject.FindGameObjectWithTag("GamePlay");
                // When the bar is empty, startDetection is cleared so the message is sent once per
                // countdown.
                gamePlay.SendMessage("SetGameOverWithCrash",1);


            }
        }


    }
}
