/*
 * Keeps one of two UI theme roots active, swapping them whenever LevelManager raises
 * ChangeThemeEvent; the handler is attached in Start, so LevelManager.instance must exist by then.
 */
using UnityEngine;

public class UIThemeSwitcher : MonoBehaviour
{
	
	public GameObject theme1;
	public GameObject theme2;
	void Start ()
	{
		LevelManager.instance.ChangeThemeEvent += ChangeUiByTheme;
	}
	
	void ChangeUiByTheme (LevelManager.Theme theme)
	{
		switch (theme) {
		case LevelManager.Theme.theme1:
			theme1.SetActive (true);
			theme2.SetActive (false);
			break;
		case LevelManager.Theme.theme2:
			theme1.SetActive (false);
			theme2.SetActive (true);
			break;
		}
	}
}
