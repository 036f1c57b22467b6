/*
 * Fills a page of six level buttons for the current difficulty, where offset is the index of the
 * first level on the page. Each button shows a locked sprite, or its level number, stars and
 * checkpoint mark taken from LevelUnlocker, and buttons past the last level are hidden. MainMenu
 * resets the offset and refreshes when a difficulty is chosen, and NextPage and PrevPage move it
 * six at a time.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILevels : MonoBehaviour
{

	public static UILevels instance;

	public List<GameObject> levels = new List<GameObject>();
	public int offset;

	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		ChangeLevels ();
	}

	public void Reset ()
	{
		offset = 0;
	}

	public void ChangeLevels ()
	{
		// Indices 0 to 28 exist, so on the page with offset 24 the sixth button (24 + 5 = 29) is
		// hidden.
		for (int i=0; i<6; i++) {
			if (i + offset < 29) {
				// Availability takes the index i + offset, while the label and the stars use i +
				// offset + 1.
				if (LevelUnlocker.instance.IsLevelAvaible (i + offset, GameType.instance.gameDificulty)) {
					levels [i].GetComponent<UISprite> ().atlas.name = "New Atlas";
					levels [i].GetComponent<UISprite> ().spriteName = "button_pannel";
					levels [i].transform.GetChild (0).gameObject.GetComponent<UILabel> ().text = (i + offset + 1).ToString ();
					levels [i].GetComponent<LevelButtons> ().SetStars (LevelUnlocker.instance.GetLevelStars (i + offset + 1, GameType.instance.gameDificulty));
					// Level 1 is never checked. For example, the fifth button on the first page
					// passes 0.
					if (i + offset != 0) CheckForCheckPoint (i + offset - 4, levels [i]);
				} else {
					levels [i].GetComponent<UISprite> ().atlas.name = "New Atlas";
					levels [i].GetComponent<UISprite> ().spriteName = "Level_locked";
					levels [i].transform.GetChild (0).gameObject.GetComponent<UILabel> ().text = string.Empty;
					levels [i].GetComponent<LevelButtons> ().IsNotCheckPoint ();
					levels [i].GetComponent<LevelButtons> ().HideStars ();
				}
								
				levels [i].SetActive (true);
			} else {
				levels [i].SetActive (false);
				levels [i].GetComponent<LevelButtons> ().HideStars ();
			}
	
		}
	}
	/// <summary>
	/// Marks a checkpoint when the value is a multiple of the difficulty's interval. Medium also
	/// requires it above zero, so 0 counts on easy and hard but not on medium.
	/// </summary>
	public void CheckForCheckPoint (int level, GameObject levelObject)
	{
		switch (GameType.instance.gameDificulty) {
		case GameType.Dificulty.easy:
				
			if (level % Consts.easyDificultyCheckPoint == 0) {
				levelObject.GetComponent<LevelButtons> ().IsCheckPoint ();
			}
			else {
				levelObject.GetComponent<LevelButtons> ().IsNotCheckPoint ();
			}
			break;

		case GameType.Dificulty.medium:
			if (level % Consts.mediumDificultyCheckPoint == 0 && level > 0) {
				levelObject.GetComponent<LevelButtons> ().IsCheckPoint ();
			}
			else {
				levelObject.GetComponent<LevelButtons> ().IsNotCheckPoint ();
			}
			break;

		case GameType.Dificulty.hard:
			if (level % Consts.hardDificultyCheckPoint == 0) {
				levelObject.GetComponent<LevelButtons> ().IsCheckPoint ();
			}
			else {
				levelObject.GetComponent<LevelButtons> ().IsNotCheckPoint ();
			}
			break;
		}
	}

	/// <summary>
	/// Starting from 0, pages go 0, 6, 12, 18, 24 and stop at 24, the page that holds the last
	/// level.
	/// </summary>
	public void NextPage ()
	{
		if (offset == 24)
			return;
		if (offset == 26)
			offset += 5;
		else
			offset += 6;
		
		ChangeLevels ();
	}

	public void PrevPage ()
	{
		if (offset == 0)
			return;
		
		offset -= 6;
		ChangeLevels ();
	}

}
