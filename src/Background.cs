/*
 * Swaps this object's sprite when LevelManager raises its theme event: background1 for theme1,
 * background2 for theme2. The handler is added in Start, so LevelManager.instance must exist by
 * then.
 */
using UnityEngine;

public class Background : MonoBehaviour {

	public Sprite background1;
	public Sprite background2;

	// Use this for initialization
	public void Start () {
		LevelManager.instance.ChangeThemeEvent += new LevelManager.ThemeChanger(ChangeBackgroundTheme);
	}

	public void ChangeBackgroundTheme (LevelManager.Theme theme){
		switch (theme) {
		case LevelManager.Theme.theme1:
				GetComponent<SpriteRenderer>().sprite = background1;
			break;
		case LevelManager.Theme.theme2:
				GetComponent<SpriteRenderer>().sprite = background2;
			break;
		default:
			break;
		}
	}
}
