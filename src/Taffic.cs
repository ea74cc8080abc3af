/*
 * Spawns a traffic prefab from Resources at start, then keeps spawning on a countdown for as long
 * as notinitialze is true, which notcondition sets. The object destroys itself when it enters any
 * trigger.
 */
using UnityEngine;

public class Taffic : MonoBehaviour
{
    public float seconds = 2;
    public float OFFTime = 0.01f;
    public GameObject traffic;
    public bool notinitialze = true;
    public float guitime;

    private int r;
    // Use this for initialization
    void Start()
    {
        traffic = (GameObject)Instantiate(Resources.Load("traffic2"));
    }
    void OnTriggerEnter(Collider c)
    {
        Debug.Log("Enter" + c.gameObject.name);
        Destroy(transform.gameObject); 
        
    }
    public bool notcondition(bool keepSpawning)
    {
        return notinitialze = keepSpawning;
    }

    // Update is called once per frame
    void Update()
    {

        // The countdown drops by OFFTime each frame, not each second, so with the defaults of 2
        // and 0.01 a spawn comes about every 200 frames.
        if (seconds >= 0)
        {
            seconds -= OFFTime;


        }
        else
        {
            seconds = 2;
            if (notinitialze == true)
            {
                // An int Random.Range excludes its upper bound, so only traffic0 or traffic1 is
                // loaded here.
                r = Random.Range(0, 2);
                traffic = (GameObject)Instantiate(Resources.Load("traffic" + r));
            }
        }
    }

}
