using UnityEngine;

public class CamerScaleForDevice : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// Forces a 1.6 aspect on the main camera whatever the screen is.
		Camera.main.aspect = 1.6f;
	
	}
	
}
