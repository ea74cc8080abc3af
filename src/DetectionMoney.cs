/*
 * On a collision with anything not tagged "Terrain", checks whether any contact involves a
 * collider tagged "Collider". If so, it calls CalculateMoney on the GamePlay object once for that
 * collision.
 */
using UnityEngine;

public class DetectionMoney : MonoBehaviour {
	public AudioClip Crash;
	public DetectionMoney(){
	}

	void OnCollisionEnter(Collision collision){
		if(collision.collider.tag!="Terrain"){
			foreach (ContactPoint contact in collision.contacts) {
				if(contact.thisCollider.tag=="Collider" || contact.otherCollider.tag == "Collider"){
					GameObject gamePlay=GameObject.FindGameObjectWithTag("GamePlay");
					GamePlayScript script=gamePlay.GetComponent<GamePlayScript>();
					script.CalculateMoney();
					break;
				}
			}
		}
	}
}
