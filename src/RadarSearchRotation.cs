using UnityEngine;

public class RadarSearchRotation : MonoBehaviour {

	// Use this for initialization
	void Start() {

	}

	// Update is called once per frame
	void Update() {
		// Turns 20 degrees per second around Z, independent of frame rate.
		transform.Rotate( new Vector3
			( 0, 0, Time.deltaTime * 20 ) );
	}
}
