/*
 * Spins each tyre mesh every frame to match the speed of its paired wheel collider.
 */
using UnityEngine;

public class TRUCKWHEELROTATION : MonoBehaviour
{

    public WheelCollider[] wheels;
    public GameObject[] tyres;

    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {
        // Multiplying rpm by 6 gives degrees per second, and tyres needs at least as many entries
        // as wheels.
        for (int i = 0; i < wheels.Length; i++)
            tyres[i].transform.Rotate((wheels[i].rpm)* 6 *
       Time.deltaTime, 0f, 0f);
    }
}
