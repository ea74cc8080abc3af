/*
 * Spins the object one degree about Y each frame, so its speed follows the frame rate.
 */
using UnityEngine;

public class CarRotationScript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        this.transform.Rotate(0, -1, 0);
    }
}
