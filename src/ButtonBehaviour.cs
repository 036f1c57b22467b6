/*
 * While the button is held, every frame invokes by name the method from the button's first onClick
 * entry.
 */
using UnityEngine;

public class ButtonBehaviour : MonoBehaviour {

	public bool buttonDown = false;

	void OnPress(bool isDown){

		if(isDown)
			buttonDown = true;

		if(!isDown)
			buttonDown = false;

	}

	void Update(){

		if(buttonDown){
			
			Invoke(GetComponent<UIButton>().onClick[0].methodName,0);
			
			
		}

		else{

		}
			
			
	}
}
