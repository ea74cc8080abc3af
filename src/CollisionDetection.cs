/*
 * Tracks whether this object's collider tagged "Collider" is in contact with something.
 * isCollideEnter is set when a collision starts with such a contact and cleared on any collision
 * exit. isCollided follows the contacts reported each physics step while the collision lasts.
 */
using UnityEngine;

public class CollisionDetection : MonoBehaviour {


    private bool isCollided;
    private bool isCollideEnter;
    private bool touchesCollider;
	// Use this for initialization
	void Start () {
	

    }
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnCollisionEnter(Collision collision)
    {
        foreach (ContactPoint contact in collision.contacts)
        {
            Debug.Log(contact.thisCollider.name + "     " + contact.thisCollider.tag + "     " + contact.otherCollider.name + "    " + contact.otherCollider.tag);

            if (contact.thisCollider.tag == "Collider")
            {
                GameObject gamePlay = GameObject.FindGameObjectWithTag("GamePlay");
                isCollideEnter = true;
                break;
            }
        }

    }
    void OnCollisionExit(Collision collision)
    {
        isCollideEnter = false;
        Debug.Log("Exit Stay");
    }
    void OnCollisionStay(Collision collision)
    {

        // The scan stops once the game is over. It is also skipped when there are no contacts, and
        // in both cases touchesCollider keeps its previous value.
        for (int i = 0; i < collision.contacts.Length && !GamePlayScript.isGameOver; i++)
        {
            ContactPoint contact = collision.contacts[i];

            if (contact.thisCollider.tag == "Collider")
            {
                touchesCollider = true;
                break;
            }
            // This is cleared after each contact that does not match. A match breaks out early, so
            // the loop ends true only if some contact's own collider is tagged "Collider".
            touchesCollider = false;
        }

        if (touchesCollider && !isCollided)
        {

            GameObject gamePlay = GameObject.FindGameObjectWithTag("GamePlay");
            isCollided = true;
        }
        else if (!touchesCollider)
            isCollided = false;

    }
}
