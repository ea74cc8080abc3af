/*
 * Shows this object's mesh when an object named boat4 enters its trigger; nothing here hides it
 * again.
 */
using UnityEngine;

public class WhiteLineScript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "boat4")
        {
            transform.gameObject.transform.GetComponent<MeshRenderer>().enabled = true;
        }
    }
}
