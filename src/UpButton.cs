using UnityEngine;

public class UpButton : MonoBehaviour {


	/// <summary>
	/// Polled each frame by movement code; true while held.
	/// </summary>
	public bool buttonDown;
	
	/// <summary>
	/// NGUI calls OnPress with true on press, false on release.
	/// </summary>
	void OnPress(bool isDown)
	{
		if (isDown)
		{
			buttonDown = true;
		}
		
		if (!isDown)
		{
			buttonDown = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
