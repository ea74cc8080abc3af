/*
 * Sits on the player object: whether the player is driving, and the car he drives. CarControl only takes
 * input while driving is set and currCar is its own car.
 */
using UnityEngine;

public class CharacterControl : MonoBehaviour {

	public bool driving;
	public GameObject currCar;
}
