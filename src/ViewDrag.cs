/*
 * Pans this object when the mouse or a single touch drags. The press records the pointer and the
 * object's starting position. Each frame the button is held, the object moves opposite to the
 * pointer's world-space travel, so the scene follows the finger.
 */
using UnityEngine;

public class ViewDrag : MonoBehaviour
{

    private float z;
    Vector3 hit_position = Vector3.zero;
    Vector3 current_position = Vector3.zero;
    Vector3 camera_position = Vector3.zero;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetMouseButtonDown(0))
        {
            hit_position = Input.mousePosition;
            camera_position = transform.position;
        }
        if (Input.GetMouseButton(0))
        {
            current_position = Input.mousePosition;
            LeftMouseDrag();
        }
    }


    void LeftMouseDrag()
    {
        //set the current and hit positions' z axis to the same (this is important so
        //we don't have a different z position because the mouse is at a different z
        //point that the object on screen
        current_position.z = hit_position.z = camera_position.y;

        // Both points share the same depth, so their difference is a pure pan, and the negation
        // makes a drag to the right move the object left.
        Vector3 direction = Camera.main.ScreenToWorldPoint(current_position) - Camera.main.ScreenToWorldPoint(hit_position);
        direction *= -1;
        Vector3 position = camera_position + direction;

        transform.position = position;

   }

}
