/*
 * Passes ad requests to the ads manager; the incentive version also hides the watch-ad button,
 * grants one gem and reloads scene 0.
 */
using UnityEngine;

public class GameAds : MonoBehaviour {

	public LP_AdsManager adsManager;
	public LP_Gems gemManager;

	public void RunAd(){
		adsManager.ShowSimpleAdLogic();
	}

	public void RunIncentiveAd(){
		LevelManager.instance.watchAdButton.SetActive(false);
		gemManager.ModifyGemValue(1);
		adsManager.ShowSimpleAdLogic();
		Application.LoadLevel(0);
	}
}
