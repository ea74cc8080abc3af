/*
 * A script type with no fields or messages; attached, it does nothing.
 */
using UnityEngine;

public class Boat : MonoBehaviour {

}
