/*
 * Holds scene references to the in-game panels and labels and hands them to the LevelManager
 * singleton. SetObjects writes each reference into the matching LevelManager field, so afterwards
 * those fields point at this container's objects. LevelManager.instance has to exist when it runs,
 * and a later call from another container replaces the references.
 */
using UnityEngine;

public class UIMenuContainer : MonoBehaviour
{
	public GameObject pauseButton;
	public GameObject gameFinished;
	public GameObject pausePannel;
	public GameObject optionsPannel;
	public GameObject audioPannel;
	public GameObject gameOver;
	public GameObject gameOverCampaign;
	public GameObject nextLevelCampaignPannel;
	public UILabel nextLevelCampaignLabel;
	
	public GameObject areYouSure;
	public GameObject campaign;
	public GameObject survival;

	public UILabel currentLevel;
	public UILabel currentCurrency;

	public void SetObjects ()
	{
		LevelManager.instance.pauseButton = pauseButton;
		LevelManager.instance.gameFinished = gameFinished;
		LevelManager.instance.pausePanel = pausePannel;
		LevelManager.instance.optionsPanel = optionsPannel;
		LevelManager.instance.audioPanel = audioPannel;
		LevelManager.instance.gameOver = gameOver;
		LevelManager.instance.gameOverCampaign = gameOverCampaign;
		LevelManager.instance.nextLevelCampaignPanel = nextLevelCampaignPannel;
		LevelManager.instance.nextLevelCampaignLabel = nextLevelCampaignLabel;
		LevelManager.instance.areYouSure = areYouSure;
		LevelManager.instance.campaign = campaign;
		LevelManager.instance.survival = survival;
		LevelManager.instance.currentLevelLabel = currentLevel;
		LevelManager.instance.currentCurrencyLabel = currentCurrency;
	}
}
