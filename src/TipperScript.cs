/*
 * Five seconds after start, plays the tipper's Up clip, then its Down clip once Up has run its
 * full length. The saved pack number picks which child of Tipper to animate, except pack 3, which
 * animates Tipper itself.
 */
using UnityEngine;
using System.Collections;

public class TipperScript : MonoBehaviour
{
    public GameObject Tipper;
		private int packSelected;

    // Use this for initialization
    void Start()
    {
				packSelected = PlayerPrefs.GetInt ("PackSelected");

        StartCoroutine(PlayAnimations());
    }

    IEnumerator PlayAnimations()
    {
        yield return new WaitForSeconds(5);
        print("Up animation PLAY");
				if (packSelected != 3) {
					Tipper = Tipper.transform.GetChild (packSelected - 1).transform.gameObject;
				}
        Tipper.animation.Play("Up");
        yield return new WaitForSeconds(Tipper.animation["Up"].length);
        Tipper.animation.Play("Down");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
