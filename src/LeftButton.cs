using UnityEngine;

public class LeftButton : MonoBehaviour {
	
	public bool buttonDown;
	
	/// <summary>
	/// NGUI calls this on press and release, so buttonDown follows the touch state.
	/// </summary>
	void OnPress(bool isDown){
		if(isDown == true){
			buttonDown = true;
		}
		if(isDown == false){
			buttonDown = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(buttonDown){
		}
	}
}
