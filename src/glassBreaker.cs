/*
 * Hides the pane and its collider on impact, spawns broken glass at the same position, rotation
 * and scale, plays one random clip, and deletes itself after ten seconds.
 */
using UnityEngine;

public class glassBreaker : MonoBehaviour {

public GameObject brokenGlass;
public AudioClip[] breakSounds;
	// Use this for initialization
	void Start ()
	{

	}
	void OnCollisionEnter(Collision coll)
{
GetComponent<MeshRenderer>().enabled=false;
	GetComponent<BoxCollider>().enabled=false;
	GameObject shards=Instantiate(brokenGlass,transform.position,transform.rotation) as GameObject;
	shards.transform.localScale=transform.localScale;
	AudioSource aud=gameObject.AddComponent<AudioSource>();
	aud.clip=breakSounds[Random.Range(0,breakSounds.Length)];
	aud.Play();
	// Invoke finds the method by this name, so it must match the parameterless Destroy below; the
	// shards, parented to this object, are removed along with it.
	Invoke("Destroy",10);
	shards.transform.parent=transform;
}
void Destroy()
{
	Destroy(gameObject);
}
}
