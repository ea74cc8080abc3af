/*
 * Runs the sand-unloading sequence. When a bucket touches the truck while the vehicle is docked,
 * the SandPickScript count decides which stage of truck sand appears. The first load shows the
 * sand with a burst of dust. The final load, at count 2, also swings the beams, marks both cars'
 * Detection as TruckDone and shows the parking pointer. A second later it changes the camera and
 * starts the second boat through SwitchCarScript. Update keeps the delivery pointer visible from
 * the sand pickup until that final load.
 */
using UnityEngine;
using System.Collections;

public class TruckSandScript : MonoBehaviour
{
    public GameObject TruckSand;
    public GameObject BuckSand;
    public GameObject Sand;
    public GameObject Boat2;
    public GameObject Trailer2;
    public GameObject CarSwitch;
    public GameObject MainBeam;
    public GameObject SmallBeam;
    public GameObject Bucket;
    public GameObject Dust;
    public GameObject GP;
    public GameObject Pointer;
    public GameObject ParkingPointer;
    public GameObject Car1;
    public GameObject Car2;

    // Use this for initialization
    void Start()
    {
        print("trucksandScript onject name ?? " + gameObject.name);
        // TSand, DustP and GamePlay are looked up by name, so those objects must exist and be
        // active when Start runs.
        TruckSand = GameObject.Find("TSand");
        TruckSand.SetActive(false);
        Dust = GameObject.Find("DustP");
        Pointer.SetActive(false);
        GP = GameObject.Find("GamePlay");
        Dust.GetComponent<Renderer>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        // The pointer is only switched on here; it is hidden at start and again by the final load.
        if (Sand.GetComponent<SandPickScript>().SandPickDone && !Car1.GetComponent<Detection>().TruckDone)
        {
            Pointer.SetActive(true);
        }



    }
    void OnTriggerEnter(Collider other)
    {

        // Both conditions must hold, so a bucket touch before docking does nothing.
        if (other.collider.tag == "Bucket" && GP.GetComponent<GamePlayScript>().isDocked)
        {
            if (Sand.GetComponent<SandPickScript>().count == 0 && Sand.GetComponent<SandPickScript>().pick1)
            {
                TruckSand.SetActive(true);
                StartCoroutine(WaitForDown3());
                TruckSand.animation["down3"].speed = -1;
                TruckSand.animation.Play("down3");
                // A count of 1 matches neither branch, so a bucket touch at that count changes
                // nothing here.
                Sand.GetComponent<SandPickScript>().count++;
                BuckSand.SetActive(false);
            }
            else if (Sand.GetComponent<SandPickScript>().count == 2 && Sand.GetComponent<SandPickScript>().pick3)
            {
                TruckSand.SetActive(true);
                StartCoroutine(WaitForDown1());
                TruckSand.animation["down1"].speed = -1;
                TruckSand.animation.Play("down1");
                StartCoroutine(WaitForDown1());
                Sand.GetComponent<SandPickScript>().count++;
                BuckSand.SetActive(false);
                StartCoroutine(Truck2Start());
                Car1.GetComponent<Detection>().TruckDone = true;
                Car2.GetComponent<Detection>().TruckDone = true;
                ParkingPointer.SetActive(true);
                Pointer.SetActive(false);
            }

        }
    }

    IEnumerator WaitForDown2()
    {
        yield return new WaitForSeconds(0.1f);
        Dust.GetComponent<Renderer>().enabled = true;
        yield return new WaitForSeconds(2);
        Dust.GetComponent<Renderer>().enabled = false;
    }

    /// <summary>
    /// Each dust coroutine waits 0.1 s, shows the dust renderer for 2 s, then hides it again.
    /// </summary>
    IEnumerator WaitForDown3()
    {
        yield return new WaitForSeconds(0.1f);
        Dust.GetComponent<Renderer>().enabled = true;
        yield return new WaitForSeconds(2);
        Dust.GetComponent<Renderer>().enabled = false;

    }

    IEnumerator WaitForDown1()
    {
        yield return new WaitForSeconds(0.1f);
        Dust.GetComponent<Renderer>().enabled = true;
        yield return new WaitForSeconds(2);
        Dust.GetComponent<Renderer>().enabled = false;


        // iTween RotateBy counts in full turns, so .03, .06 and .09 turn the beams and the bucket
        // about 10.8°, 21.6° and 32.4° about x, with no looping.
        iTween.RotateBy(MainBeam, iTween.Hash("x", .03f, "easetype", "linear", "looptype", "none", "delay", 0, "speed", 30f));
        iTween.RotateBy(SmallBeam, iTween.Hash("x", .06f, "easetype", "linear", "looptype", "none", "delay", 0, "speed", 20f));
        iTween.RotateBy(Bucket, iTween.Hash("x", .09f, "easetype", "linear", "looptype", "none", "delay", 0, "speed", 20f));
    }

    IEnumerator Truck2Start()
    {
        // One second after the final load, the dust is hidden, the camera changes and boat2's turn
        // begins.
        yield return new WaitForSeconds(1f);
        Dust.GetComponent<Renderer>().enabled = false;
        GP.GetComponent<GamePlayScript>().CameraChange();
        CarSwitch.GetComponent<SwitchCarScript>().Boat2Start();

    }
}
