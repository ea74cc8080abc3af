/*
 * Adds an audio source at start and loops the assigned water clip at volume 0.94, with linear
 * fall-off over distance.
 */
using UnityEngine;

public class waterSound : MonoBehaviour
{
    public AudioClip WaterSound;

    // Use this for initialization
    void Start()
    {
        gameObject.transform.gameObject.AddComponent<AudioSource>();
        transform.GetComponent<AudioSource>().audio.clip = WaterSound;
        transform.GetComponent<AudioSource>().audio.rolloffMode = AudioRolloffMode.Linear;
        transform.GetComponent<AudioSource>().audio.loop = true;
        // audio refers to the AudioSource added above.
        audio.volume = 0.94f;
        audio.Play();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
