/*
 * Pushes a rigidbody upward each physics step, with damping, so it bobs at a water level.
 */
using UnityEngine;

public class Floater : MonoBehaviour {

public float waterLevel;
public float floatHeight;
public Vector3 buoyancyCentreOffset;
public float bounceDamp;



void FixedUpdate () {
Vector3 actionPoint = transform.position + transform.TransformDirection(buoyancyCentreOffset);
// With waterLevel 0 and floatHeight 2, a point at y 1 gives 0.5, and a point at y 2 or higher
// gives no force.
float forceFactor = 1f - ((actionPoint.y - waterLevel) / floatHeight);
 
if(forceFactor > 0f)
{
Vector3 uplift = -Physics.gravity * (forceFactor - rigidbody.velocity.y * bounceDamp);
rigidbody.AddForceAtPosition(uplift, actionPoint);
}
}
}
