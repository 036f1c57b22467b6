using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Chooses which ad network shows each ad: random order first, then round robin.
/// </summary>
public class LP_AdsManager : MonoBehaviour {
	
	public bool adsRunning = false;
	public bool adsEnabled = true;
	
	public List<LP_AdsMessager> adMessagers;
	
	// rotation
	private List<int>	simpleAdRotationList = new List<int>();
	private List<int>	incentivisedAdRotationList = new List<int>();
	private int			trueRandom;
	private int			simpleAdCounter = 0;
	private int			incentiveAdCounter = 0;
	
	void Start()
	{
		if( adsEnabled )
		{
			// Initialize all ads
			foreach(LP_AdsMessager ad in adMessagers)
			{
				ad.InitializeAdSystem();
			}

			// Initialize ad rotation lists
			for( int i = 0; i < adMessagers.Count; i++ )
			{
				simpleAdRotationList.Add(i);
				incentivisedAdRotationList.Add(i);
			}
			simpleAdCounter = 0;
			incentiveAdCounter = 0;
		}
	}
	
	public void ShowSimpleAdLogic()
	{
		// If the rotation list is not empty, randomize ads, then remove them from the list.
		if( simpleAdRotationList.Count > 0 )
		{
			// This RandomRange is inclusive of both ends, so Count-1 is the last valid index.
			int randomIndex = NGUITools.RandomRange(0, simpleAdRotationList.Count-1);
			adMessagers[simpleAdRotationList[randomIndex]].ShowSimpleVideoAd();
			simpleAdRotationList.RemoveAt(randomIndex);
		} else // if the list is empty, fill it and show ads in normal order
		{
			// Once the random pass is spent, the counter wraps round the networks in order.
			if( simpleAdCounter > adMessagers.Count-1 )
			{
				simpleAdCounter = 0;
			}
			adMessagers[simpleAdCounter].ShowSimpleVideoAd();
			simpleAdCounter++;
		}
	}

	public void ShowIncentiveAdLogic()
	{
		// If the rotation list is not empty, randomize ads, then remove them from the list.
		if( incentivisedAdRotationList.Count > 0 )
		{
			int randomIndex = NGUITools.RandomRange(0, incentivisedAdRotationList.Count-1);
			if( adMessagers[incentivisedAdRotationList[randomIndex]].IsIncentiveVideoAvaible() )
			{
				adMessagers[incentivisedAdRotationList[randomIndex]].ShowIncentiveAd();
				incentivisedAdRotationList.RemoveAt(randomIndex);
			} else
			{
				// An unavailable network stays in the list and nothing is shown; the next call
				// picks again.
				return;
			}
		} else // if the list is empty, fill it and show ads in normal order
		{
			if( incentiveAdCounter > adMessagers.Count-1 )
			{
				incentiveAdCounter = 0;
			}			
			if( adMessagers[incentiveAdCounter].IsIncentiveVideoAvaible() )
			{
				adMessagers[incentiveAdCounter].ShowIncentiveAd();
				incentiveAdCounter++;
			} else
			{
				return;
			}
		}
	}

	public void ShowIncentiveAd()
	{
		// The int Random.Range excludes the max, so any network index can be picked.
		int random = UnityEngine.Random.Range(0, adMessagers.Count);
		if (adMessagers [random].IsIncentiveVideoAvaible ()) {
			adMessagers [random].ShowIncentiveAd ();
		}
	}
	
	public void ShowAd()
	{
		// Values 0 to 9; 0 to 5 choose a simple video, 6 to 9 a rewarded one, about 60/40.
		trueRandom = Random.Range (0, 10);

		if( adsEnabled )
		{
			// Set before knowing if an ad exists; the networks' callbacks clear it.
			adsRunning = true;
			if(trueRandom <= 5)// show simple video ad
			{
				for (int i = 0; i < adMessagers.Count; i++) {
					if( adMessagers[i].IsVideoAvaible() )
					{
						adMessagers[i].ShowSimpleVideoAd();
						return;
					}
				}
				LevelManager.instance.NoAdsAvaible();
				
			} else // show incentive ad
			{
				for (int i = 0; i < adMessagers.Count; i++){
					if( adMessagers[i].IsIncentiveVideoAvaible() )
					{
						adMessagers[i].ShowIncentiveAd();
						return;
					}
				}
				LevelManager.instance.NoAdsAvaible();		
			}	
		}
	}
	public void ChangeAdRun(bool _adRun){
		adsRunning = _adRun;
	}

	public void ActivateAd(int index){
		adMessagers [index].ShowSimpleVideoAd ();
	}

	public void ActivateRewardAd(int index){
		adMessagers [index].ShowIncentiveAd ();
	}
}
