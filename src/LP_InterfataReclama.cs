using UnityEngine;

/// <summary>
/// The "watch an ad for N gems?" prompt; its buttons answer the ad network that raised it.
/// </summary>
public class LP_InterfataReclama : MonoBehaviour {

	public UILabel adValue;
	public GameObject raisedFrom;

	public void AcceptReclama () {
		raisedFrom.GetComponent<LP_AdsMessager> ().ActivateReclama ();
	}

	public void DeclineReclama () {
		raisedFrom.GetComponent<LP_AdsMessager> ().DeclineReclama ();
	}
}
