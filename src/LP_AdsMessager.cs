/*
 * Base class for each ad network, with no-op defaults. Both availability checks return false, so
 * LP_AdsManager.ShowAd never picks a network that leaves them unoverridden.
 */
using UnityEngine;

// Base class for all ads
public class LP_AdsMessager : MonoBehaviour {

	public virtual void InitializeAdSystem() {}
	
	public virtual void ShowSimpleVideoAd() {}
	public virtual void ShowIncentiveAd() {}
	public virtual void ActivateReclama() {}
	public virtual void DeclineReclama() {}

	public virtual bool IsIncentiveVideoAvaible() {	return false;}
	public virtual bool IsVideoAvaible() {	return false;}
}
