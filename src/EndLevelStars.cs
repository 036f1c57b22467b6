/*
 * Singleton panel that shows a one-to-three-star result by toggling a full and an empty image in
 * each star slot.
 */
using UnityEngine;

public class EndLevelStars : MonoBehaviour {

	public static EndLevelStars instance;

	public GameObject star1Full;
	public GameObject star1Empty;
	public GameObject star2Full;
	public GameObject star2Empty;
	public GameObject star3Full;
	public GameObject star3Empty;

	void Awake(){
		instance = this;
	}

	/// <summary>
	/// Each slot shows exactly one of its two images. Any count outside 1 to 3, such as 0, leaves
	/// the stars as they were.
	/// </summary>
	public void ShowEndLevelStars(int numberOfStars){
		switch (numberOfStars) {
		case 1:
			star1Full.SetActive(true);
			star1Empty.SetActive(false);
			star2Full.SetActive(false);
			star2Empty.SetActive(true);
			star3Full.SetActive(false);
			star3Empty.SetActive(true);
			break;
		case 2:
			star1Full.SetActive(true);
			star1Empty.SetActive(false);
			star2Full.SetActive(true);
			star2Empty.SetActive(false);
			star3Full.SetActive(false);
			star3Empty.SetActive(true);
			break;
		case 3:
			star1Full.SetActive(true);
			star1Empty.SetActive(false);
			star2Full.SetActive(true);
			star2Empty.SetActive(false);
			star3Full.SetActive(true);
			star3Empty.SetActive(false);
			break;
		default:
			break;
		}
	}
}
