using UnityEngine;

public class Rotate : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Rotates per frame, so the spin speed depends on the frame rate.
		transform.Rotate (0f, 1.5f, 0f);
	}
}
