using UnityEngine;

public class ObjectivesPopup : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Invoke("PoopupHide",2);
	}

    void PoopupHide()
    {
        gameObject.SetActive(false);
    }
	// Update is called once per frame
	void Update () {
	
	}
}
