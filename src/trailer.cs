/*
 * Spins the trailer's four tyre meshes from their wheel colliders, and brakes or releases all four
 * wheels from the static isBraking flag, which every trailer instance shares.
 */
using UnityEngine;

public class trailer : MonoBehaviour
{

    public GameObject[] tyres;
    public WheelCollider[] wheels;
	public static bool isBraking=false;
	public static bool Brake;
    float power;
    float brake;
    float enginepower;
    public Vector3 centreofmass;

    // Use this for initialization
    void Start()
    {

        // Moves the rigidbody's centre of mass to the configured local offset.
        rigidbody.centerOfMass = centreofmass;

    }

    // Update is called once per frame
    void Update()
    {
        // Exactly four entries are read here, so tyres and wheels each need at least four.
        tyres[0].transform.Rotate(wheels[0].rpm * 6 *
          Time.deltaTime, 0f, 0f);
        tyres[1].transform.Rotate(wheels[1].rpm * 6 *
          Time.deltaTime, 0f, 0f);
        tyres[2].transform.Rotate(wheels[2].rpm * 6 *
          Time.deltaTime, 0f, 0f);
        tyres[3].transform.Rotate(wheels[3].rpm * 6 *
          Time.deltaTime, 0f, 0f);
        if (isBraking == false)
        {
            wheels[0].brakeTorque = 0;
            wheels[1].brakeTorque = 0;
            wheels[2].brakeTorque = 0;
            wheels[3].brakeTorque = 0;
        }
        if (isBraking == true)
        {
            // Brake torque scales with mass, so a 1500 kg trailer gets 60 on each wheel.
            wheels[0].brakeTorque = rigidbody.mass * 0.04f;
            wheels[1].brakeTorque = rigidbody.mass * 0.04f;
            wheels[2].brakeTorque = rigidbody.mass * 0.04f;
            wheels[3].brakeTorque = rigidbody.mass * 0.04f;
        }


    }
}
