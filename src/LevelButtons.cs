/*
 * Drives one level-select button: a click starts the level whose number is the first child's label
 * text, and the other methods set the button's star sprites and checkpoint flag.
 */
using UnityEngine;

public class LevelButtons : MonoBehaviour {

	public UISprite star1Empty;
	public UISprite star1Full;
	public UISprite star2Empty;
	public UISprite star2Full;
	public UISprite star3Empty;
	public UISprite star3Full;

	public UISprite checkPointFlag;

	public void OnClick(){
		
		string choice  = transform.GetChild(0).GetComponent<UILabel>().text;
		
		// Empty label text means no level, so the click is ignored; any other non-numeric text
		// makes int.Parse throw.
		if(choice != string.Empty){
			GameType.instance.selectedLevel = int.Parse(choice);
			MainMenu.instance.StartGame();
		}
			
	}

	
	/// <summary>
	/// The empty outlines are always shown; counts 0 to 3 set the full stars, and any other count
	/// leaves them unchanged.
	/// </summary>
	public void SetStars(int numberOfStars){
		
		star1Empty.enabled = true;
		star2Empty.enabled = true;
		star3Empty.enabled = true;
		
		switch(numberOfStars){
		case 1:
			star1Full.enabled = true;
			star2Full.enabled = false;
			star3Full.enabled = false;
			break;
		case 2:
			star1Full.enabled = true;
			star2Full.enabled = true;
			star3Full.enabled = false;
			break;
		case 3:
			star1Full.enabled = true;
			star2Full.enabled = true;
			star3Full.enabled = true;
			break;
		case 0:
			star1Full.enabled = false;
			star2Full.enabled = false;
			star3Full.enabled = false;
			break;
		default:
			break;
		}

	}

	public void IsCheckPoint(){
		checkPointFlag.gameObject.SetActive(true);
	}

	public void IsNotCheckPoint(){
		checkPointFlag.gameObject.SetActive(false);
	}

	public void HideStars(){

		checkPointFlag.gameObject.SetActive(false);
		
		star1Empty.enabled = false;
		star1Full.enabled = false;
		star2Empty.enabled = false;
		star2Full.enabled = false;
		star3Empty.enabled = false;
		star3Full.enabled = false;

	}
}
