/*
 * A pickup coin that spins while IsRotate is set. On its first trigger contact it plays its
 * animation and sound, raises Coin_Tick(1) and marks itself collided. After that it shrinks every
 * frame until its scale turns negative and it deactivates. A timer given through SetTimer hides
 * the coin and its parent if the timer fires before the coin is collected. collided only goes from
 * false to true, because SetCollided ignores calls once it is set.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour{


    private Timer coinDestroyTimer;
    public bool isDestroyMe;
    private int coinLaneType;
    private float rotationSpeed;
    private bool collided;
    public delegate void OnClickEvent(int q);
    /// <summary>
    /// This event is raised with 1 on pickup. OnTriggerEnter invokes it directly, so it needs at
    /// least one subscriber.
    /// </summary>
    public event OnClickEvent Coin_Tick;


    public bool IsRotate = false;
    private AudioClip sound_coinGrab;

    // Use this for initialization
    void Start () {
        isDestroyMe = false;
        rotationSpeed = 2;
        collided = false;
        sound_coinGrab = (AudioClip)Resources.Load("Sounds/CoinGrab", typeof(AudioClip));
        // The added AudioSource backs the audio.Play call in SetCollided.
        gameObject.AddComponent(typeof(AudioSource));
    }

    public void SetTimer(Timer time)
    {
        // The timer is reset before it is stored, so its countdown starts from assignment.
        time.reset();
        coinDestroyTimer = time;
    }
    public Timer GetTimer()
    {
        return coinDestroyTimer;
    }

    public int GetLaneType()
    {
        return coinLaneType;
    }
    public void SetLaneType(int t)
    {
        coinLaneType = t;
    }

    public void SetCollided(bool v)
    {
        if (!IsCollided())
        {
            collided = v;
            // A speed of 7 also marks the coin as collected; Update checks for it to start
            // shrinking.
            rotationSpeed = 7;
            if (v == true&&PlayerPrefs.GetInt("sound")==1)
                audio.Play();
        }
    }

    public bool IsCollided()
    {
        return collided;
    }

    // Update is called once per frame
    void Update()
    {
        if (IsRotate)
            transform.Rotate(0, rotationSpeed, 0);

        // Scale drops by 0.009 per frame, so a coin at scale 1 goes negative after 112 frames and
        // is then deactivated.
        if (transform.localScale.x > 0 && rotationSpeed == 7)
        {
            transform.localScale = new Vector3(transform.localScale.x - 0.009f, transform.localScale.y - 0.009f, transform.localScale.z - 0.009f);
        }
        else if (transform.localScale.x < 0)
            gameObject.SetActive(false);

        // The timer only matters for a coin that has not been collected. Unity's object-to-bool
        // conversion makes an unset timer read as false.
        if (!IsCollided() && (coinDestroyTimer && coinDestroyTimer.Toggle()))
        {
            isDestroyMe = true;
            gameObject.SetActive(false);
            transform.parent.gameObject.SetActive(false);

        }
    }
    private void ToggleDestroy(int t)
    {
        isDestroyMe = true;
    }

    void OnTriggerEnter(Collider collider)
    {
        if (!IsCollided())
        {
            transform.parent.animation.Play("CoinCollisionAnimation");
            if (PlayerPrefs.GetInt("sound", 1) == 1)
                audio.PlayOneShot(sound_coinGrab);
            Coin_Tick(1);
            SetCollided(true);
        }
    }
}
