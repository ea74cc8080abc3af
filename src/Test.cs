/*
 * TTest prints a log message, then clears texture_steering on the Rotation component of the object
 * named boat1.
 */
using UnityEngine;

public class Test : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void TTest()
    {
        print("Sam is a liar");
        GameObject.Find("boat1").GetComponent<Rotation>().texture_steering = null;
    }
}
