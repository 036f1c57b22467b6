/*
 * AdColony adapter plugged into LP_AdsManager; InitializeAdSystem hooks the plugin callbacks and
 * configures the app with the simple zone and the reward zone. A rewarded ad first opens the
 * AdInterface prompt showing the reward and hides the next-level panel. ActivateReclama then plays
 * the video in the saved zone, while DeclineReclama closes the prompt. When a video finishes, the
 * manager's running flag is cleared and the next-level panel is shown again; a confirmed reward
 * grants gems.
 */
using UnityEngine;



public class LP_AdColony : LP_AdsMessager
{
	public GameObject	AdInterface;
	public GameObject AdInterfaceDone;

	public string version;
	public string androidAppId;
	public string androidZone1;
	public string androidZone2;
	public string androidv4vc;
	
	private string savedAdId;
	public LP_Gems gemsManager;
	public LP_AdsManager adsManager;

	public override void InitializeAdSystem()
	{
		//Setup event listeners
		AdColony.OnVideoStarted = OnVideoStarted;
		AdColony.OnVideoFinished = OnVideoFinished;
		AdColony.OnV4VCResult = OnV4VCResult;
		AdColony.OnAdAvailabilityChange = OnAdAvailabilityChange; 

		//Configure AdColony
		AdColony.Configure(version, androidAppId, new string[] {androidZone1,androidv4vc});
	}

	void Update()
	{
	}

	void OnVideoStarted()
	{
	}
	
	void OnVideoFinished(bool ad_was_shown)
	{
		adsManager.ChangeAdRun (false);

		LevelManager.instance.nextLevelCampaignPanel.SetActive(true);
	}
	
	void OnV4VCResult(bool success, string name, int amount)
	{
		if(success)
		{
			// The reward is fixed at one gem, whatever amount the plugin reports. If this result
			// arrives after OnVideoFinished, the panel that method showed is hidden again.
			amount = 1;
			AdInterfaceDone.GetComponent<LP_InterfataReclama> ().adValue.text = amount.ToString();
			NGUITools.SetActive(AdInterfaceDone, true);
			gemsManager.ModifyGemValue(amount);
			LevelManager.instance.nextLevelCampaignPanel.SetActive(false);
		}
		//Called when the server successfully confirms a V4VC reward.
		//Here we give the user their digital currency.
		
		else
		{
		}
	}
	
	void OnAdAvailabilityChange(bool avail, string zone_id)
	{
		Debug.Log("Ad Availability Changed to available=" + avail + " In zone: " + zone_id);
	}

	//Ad Methods
	public override bool IsIncentiveVideoAvaible()
	{
		return AdColony.IsV4VCAvailable();
	}

	public override bool IsVideoAvaible()
	{
		return AdColony.IsVideoAvailable();
	}

	public override void ShowSimpleVideoAd()
	{
		if (AdColony.IsVideoAvailable(androidZone1))
		{
			AdColony.ShowVideoAd(androidZone1);
		} else
		{
		}
	}
	
	public override void ShowIncentiveAd()
	{
		if( AdColony.IsV4VCAvailable(androidv4vc) )
		{
			// Kept so that ActivateReclama, triggered later from the prompt, plays the same zone.
			savedAdId = androidv4vc;
			AdInterface.GetComponent<LP_InterfataReclama>().adValue.text = AdColony.GetV4VCAmount(androidv4vc).ToString();
			AdInterface.GetComponent<LP_InterfataReclama>().raisedFrom = this.gameObject;
			NGUITools.SetActive(AdInterface, true);
			LevelManager.instance.nextLevelCampaignPanel.SetActive(false);
		} else
		{
			DeclineReclama();
		}
	}

	public override void ActivateReclama()
	{
		NGUITools.SetActive(AdInterface, false);
		AdColony.ShowV4VC(false, savedAdId);
	}
	
	public override void DeclineReclama()
	{
		NGUITools.SetActive(AdInterface, false);
		adsManager.ChangeAdRun (false);
	}
}
