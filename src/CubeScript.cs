/*
 * Tints the cube's material with the chosen colour at start; when a collider tagged "Player"
 * enters its trigger, that object is destroyed and the cube falls, spins randomly and plays its
 * sound.
 */
using UnityEngine;

public class CubeScript : MonoBehaviour {
	public Color color;
	public AudioClip sfx1;
	
	void Start () {
		gameObject.GetComponent<Renderer>().material.color = color;
	}
	
	void DoAction () {
		// Cube effect, new Cube with explosion to think
		Rigidbody rb = GetComponent<Rigidbody> ();
		rb.isKinematic = false;
		rb.useGravity = true;
		// Collisions are switched off, so the falling cube passes through other objects instead of
		// striking them.
		rb.detectCollisions = false;
		rb.AddTorque(Random.Range(-1000, 1000), Random.Range(-1000, 1000), Random.Range(-1000, 1000));
		GetComponent<AudioSource>().PlayOneShot(sfx1, 1.0f);
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player") {
			DoAction ();
			Destroy (other.gameObject);
		}	
	}
}
