/*
 * Switches the truck between driving and lift mode. Entering lift mode brakes the parent vehicle,
 * disables its Rotation and Detection components and swaps the drive buttons for the lift buttons.
 * Leaving lift mode turns those components and buttons back. The up and down flags let each lift
 * button act once until the other one is pressed.
 */
using UnityEngine;

public class TruckLiftControls : MonoBehaviour
{
    public bool isTruckLiftControlsEnabled;

    public GameObject UpLiftButton;
    public GameObject DownLiftButton;

    public GameObject Truck;

    public GameObject Race;
    public GameObject Break;
    public GameObject Gear;

    public bool isUpAnimationPlayed;
    public bool isDownAnimationPlayed;

    // Use this for initialization
    void Start()
    {
        isTruckLiftControlsEnabled = false;
        isUpAnimationPlayed = false;
        isDownAnimationPlayed = false;

    }

    /// <summary>
    /// Raises the object named tipper at half speed, then lowers it two seconds later by playing
    /// the same clip in reverse.
    /// </summary>
    void callAnimation()
    {
        GameObject.Find("tipper").transform.animation["Up"].speed = 0.5f;
        GameObject.Find("tipper").transform.animation.Play("Up");
        Invoke("callReverseAnimation", 2f);

    }

    void callReverseAnimation()
    {
        GameObject.Find("tipper").transform.animation["Up"].speed = -0.5f;
        // A negative speed only plays backward from the end if time starts at the clip's full
        // length, so time is set to the length first.
        GameObject.Find("tipper").transform.animation["Up"].time = GameObject.Find("tipper").transform.animation["Up"].length;
        GameObject.Find("tipper").transform.animation.Play("Up");

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void EnableTruckLiftControls()
    {
        Truck.transform.parent.GetComponent<CarController>().apply_gas = false;
        Truck.transform.parent.GetComponent<CarController>().apply_brakes = true;
        Truck.transform.parent.GetComponent<Rotation>().enabled = false;
        Truck.transform.parent.GetComponent<Detection>().enabled = false;
        EnableButtons();
    }

    public void DisableTruckLiftControls()
    {
        Truck.transform.parent.GetComponent<Rotation>().enabled = true;
        Truck.transform.parent.GetComponent<Detection>().enabled = true;


        DisableButtons();
    }

    void EnableButtons()
    {
        UpLiftButton.SetActive(true);
        DownLiftButton.SetActive(true);

        Race.SetActive(false);
        Break.SetActive(false);
        Gear.SetActive(false);
    }

    void DisableButtons()
    {
        UpLiftButton.SetActive(false);
        DownLiftButton.SetActive(false);
        Race.SetActive(true);
        Break.SetActive(true);
        Gear.SetActive(true);

        // Clearing this flag lets the up button work again the next time lift mode is entered.
        isUpAnimationPlayed = false;

    }

    public void UpLiftButtonClicked()
    {
        if (!isUpAnimationPlayed)
        {
            // At half speed the clip takes twice its length to finish.
            Truck.animation["Up"].speed = 0.5f;
            Truck.animation.Play("Up");
            isUpAnimationPlayed = true;
            isDownAnimationPlayed = false;

            // Hands boat2 to the physics engine, so gravity and collisions now move it.
            GameObject.Find("boat2").GetComponent<Rigidbody>().isKinematic = false;

        }

    }

    public void DownLiftButtonClicked()
    {
        if (!isDownAnimationPlayed) {
            Truck.animation.Play("Down");
            // Lowering plays the Up clip backward at half speed, starting from its last frame.
            Truck.animation["Up"].speed = -0.5f;
            Truck.animation["Up"].time = Truck.animation["Up"].length;
            Truck.animation.Play("Up");
            isUpAnimationPlayed = false;
			isDownAnimationPlayed = true;
		}

    }

}
