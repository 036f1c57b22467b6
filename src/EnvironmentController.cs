/*
 * Shows the first child object under theme1 and hides it under theme2. With no LevelManager
 * present it never subscribes, so the child keeps its scene state.
 */
using UnityEngine;

public class EnvironmentController : MonoBehaviour {

	GameObject child;

	// Use this for initialization
	void Start () {
		child = transform.GetChild (0).gameObject;
		if (LevelManager.instance != null) {
			LevelManager.instance.ChangeThemeEvent += new LevelManager.ThemeChanger (SwitchTheme);
		}
	}

	void SwitchTheme (LevelManager.Theme theme){
		switch(theme) {
		case LevelManager.Theme.theme1:
				child.SetActive (true);
				break;
		case LevelManager.Theme.theme2:
				child.SetActive (false);
				break;
		default:
			break;
		}
	}
}
