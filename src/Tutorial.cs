/*
 * Steps through a seven-page tutorial, with currentSelected as the page number. Each page shows
 * one sprite and may toggle the start button; left swipes call Next and right swipes call Prev.
 * StartGame records completion in PlayerPrefs and loads scene 1 asynchronously.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

	public GameObject start;

	public UISprite sprite1;
	public UISprite sprite2;
	public UISprite sprite3;
	public UISprite sprite4;
	public UISprite sprite5;
	public UISprite sprite6;
	public UISprite sprite7;

	public UILabel info;

	public int currentSelected = 0;

	private AsyncOperation async;

	void Awake () {

		EasyTouch.SetSwipeTolerance(0.9f);
	}

	// Subscribe to the EasyTouch swipe events
	void OnEnable(){

		EasyTouch.On_SwipeEnd += On_SwipeEnd;
	}

	void OnDisable(){
		UnsubscribeEvent();
	}

	void OnDestroy(){
		UnsubscribeEvent();
	}

	/// <summary>
	/// Called from both OnDisable and OnDestroy. Removing a handler that is no longer attached does
	/// nothing for a C# event, so the second removal is harmless.
	/// </summary>
	void UnsubscribeEvent(){

		EasyTouch.On_SwipeEnd -= On_SwipeEnd;
	}


	public void Next(){

		info.gameObject.SetActive(false);

		// Capped at 7. From the initial 0, the first Next lands on page 1, which has no case, so
		// that call only hides the info label.
		if(currentSelected < 7)
			currentSelected++;

		switch(currentSelected){

		case 2:
			sprite2.gameObject.SetActive(true);
			sprite1.gameObject.SetActive(false);
			break;
		case 3:
			sprite3.gameObject.SetActive(true);
			sprite2.gameObject.SetActive(false);
			break;
		case 4:
			sprite4.gameObject.SetActive(true);
			// Going forward, the start button is hidden on page 4 and shown again on page 7.
			start.SetActive(false);
			sprite3.gameObject.SetActive(false);
			break;
		case 5:
			sprite5.gameObject.SetActive(true);
			sprite4.gameObject.SetActive(false);
			break;
		case 6:
			sprite6.gameObject.SetActive(true);
			sprite5.gameObject.SetActive(false);
			break;
		case 7: 
			start.SetActive(true);
			sprite7.gameObject.SetActive(true);
			sprite6.gameObject.SetActive(false);
			break;
		default:
			break;
		}

		
		
	}

	public void Prev(){

		// Floored at 1, so a right swipe on page 1 re-runs case 1 and keeps sprite1 showing.
		if(currentSelected > 1)
			currentSelected--;

		switch(currentSelected){
			
		case 1:
			sprite1.gameObject.SetActive(true);
			sprite2.gameObject.SetActive(false);
			break;
		case 2:
			sprite2.gameObject.SetActive(true);
			sprite3.gameObject.SetActive(false);
			break;
		case 3:
			start.SetActive(true);
			sprite3.gameObject.SetActive(true);
			sprite4.gameObject.SetActive(false);
			break;
		case 4:
			start.SetActive(false);
			sprite4.gameObject.SetActive(true);
			sprite5.gameObject.SetActive(false);
			break;
		case 5:
			start.SetActive(false);
			sprite5.gameObject.SetActive(true);
			sprite6.gameObject.SetActive(false);
			break;
		case 6: 
			start.SetActive(true);
			start.SetActive(false);
			sprite6.gameObject.SetActive(true);
			sprite7.gameObject.SetActive(false);
			break;
		default:
			break;
		}	

	}

	public void StartGame(){

		PlayerPrefs.SetInt("tutorialDone", 1);

		async = Application.LoadLevelAsync(1);

		sprite7.gameObject.SetActive(false);
		start.SetActive(false);
	}

	private void On_SwipeEnd(Gesture gesture) {
		
		switch(gesture.swipe){
				
		case EasyTouch.SwipeType.Left:
			Next();
			break;
		case EasyTouch.SwipeType.Right:
			Prev();
			break;
		default:
			break;		
		}		
	}
	
}
