/*
 * Hides the assigned Green1 object as soon as this component starts.
 */
using UnityEngine;

public class testMeshHide : MonoBehaviour
{
    public GameObject Green1;
    // Use this for initialization
    void Start()
    {
        Green1.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
