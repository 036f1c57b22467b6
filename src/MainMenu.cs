/*
 * Drives the main menu by switching panels on and off: main menu, game types, difficulties, level
 * pages, high scores and a daily welcome-back screen. Button handlers write the chosen game type
 * and difficulty into the shared GameType singleton, which ShowLevels and UILevels then read to
 * fill the level page. StartGame hides the menu, shows the loading screen and starts an
 * asynchronous scene load, and Update copies its progress into the slider while loading is set.
 * The demo or full version, read from GameType, decides which title shows and whether the buy
 * button is visible.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour
{

	/// <summary>
	/// Set in Awake, so it refers to the last MainMenu that woke; other scripts reach the menu
	/// through it.
	/// </summary>
	public static MainMenu instance;

	public GameObject gameTypes;
	public GameObject dificulties;
	public GameObject mainMenu;
	public GameObject backButton;

	public GameObject highscores;
	public GameObject noHighScores;

	public GameObject levels;

	public GameObject logo;

	public GameObject loadingScreen;

	public GameObject gameTitleFull;
	public GameObject gameTitleFree;

	public GameObject environment;

	public UISlider loadSlider;

	public UILabel survivalInfo;

	public GameObject welcomeBack;

	public GameObject buyGameObject;
	public LP_Gems gemManager;

	/// <summary>
	/// Set only by StartGame; while true, Update mirrors the load progress into loadSlider.
	/// </summary>
	bool loading;

	/// <summary>
	/// Awake fills it with an empty operation, and StartGame replaces it with the real scene load.
	/// </summary>
	AsyncOperation async;

	void Awake ()
	{
		instance = this;
		// A game over or the campaign's end stops time before coming back here.
		Time.timeScale = 1.0f;
		loading = false;
		async = new AsyncOperation ();

		SetGameTitle ();
	}
	
	void Start ()
	{
		CheckWelcomeBack ();
	}

	public void SetGameTitle ()
	{
		// The demo version shows the free title and the buy button. The full version hides both.
		if (GameType.instance.currentGameVersion == GameType.GameVersion.demo) {
			gameTitleFull.SetActive (false);
			gameTitleFree.SetActive (true);
			buyGameObject.SetActive (true);
			
		} else {
			gameTitleFull.SetActive (true);
			gameTitleFree.SetActive (false);
			buyGameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Steps back one screen, testing panels in order from high scores down, and the first match
	/// wins. High scores and game types return to the main menu and restore the title, difficulties
	/// return to game types, and otherwise the level page returns to difficulties. It also hides
	/// the survival label and stops its fade.
	/// </summary>
	public void BackToMenu ()
	{
		survivalInfo.gameObject.SetActive (false);
		StopAllCoroutines ();
		if (highscores.activeSelf) {
			highscores.SetActive (false);
			backButton.SetActive (false);
			mainMenu.SetActive (true);
			SetGameTitle ();
		} else if (gameTypes.activeSelf) {
			gameTypes.SetActive (false);
			mainMenu.SetActive (true);
			backButton.SetActive (false);
			SetGameTitle ();
		}
		else if (dificulties.activeSelf) {
			dificulties.SetActive (false);
			gameTypes.SetActive (true);
		}
		else if (levels) {
			levels.SetActive (false);
			dificulties.SetActive (true);
		}
			
	}

	
	/// <summary>
	/// Each difficulty button stores its choice before ShowLevels, because UILevels reads
	/// GameType.instance.gameDificulty to decide which levels are unlocked.
	/// </summary>
	public void EasyDificulty ()
	{
		GameType.instance.gameDificulty = GameType.Dificulty.easy;
		ShowLevels ();
	}

	public void MediumDificulty ()
	{

		GameType.instance.gameDificulty = GameType.Dificulty.medium;
		ShowLevels ();

	}

	public void HardDificulty ()
	{
		GameType.instance.gameDificulty = GameType.Dificulty.hard;
		ShowLevels ();
	}

	public void MoreGames ()
	{
		Application.OpenURL ("market://search?q=pub:Sample Publisher");
	}

	public void SurvivalClick ()
	{
		// In the demo version, survival needs the "survival" key. Without it, the info label fades
		// in and out instead. Survival always runs on hard.
		if (GameType.instance.currentGameVersion == GameType.GameVersion.demo) {
			if (PlayerPrefs.HasKey ("survival")) {
				GameType.instance.gameType = GameType.GamePlayType.survival;
				GameType.instance.gameDificulty = GameType.Dificulty.hard;
				StartGame ();
			} else
				StartCoroutine (SurvivalInfo ());
		} else {
			GameType.instance.gameType = GameType.GamePlayType.survival;
			GameType.instance.gameDificulty = GameType.Dificulty.hard;
			StartGame ();
		}
	}

	/// <summary>
	/// Shows the welcome-back screen at most once per day of year, storing today's day so later
	/// visits that day take the else branch. On the first launch today's day is stored first, so
	/// the screen stays hidden that day.
	/// </summary>
	public void CheckWelcomeBack ()
	{
		System.DateTime dateTime = System.DateTime.Now;


		if (!PlayerPrefs.HasKey (Consts.daySaved)) {
			PlayerPrefs.SetInt (Consts.daySaved, dateTime.DayOfYear);
		}

		// DayOfYear restarts at 1 each year. A day below the stored one means a new year, so the
		// stored value is reset and later days compare higher again. For example, stored 365 becomes
		// 0 on Jan 3, and the check 3 > 0 shows the screen.
		if (dateTime.DayOfYear < PlayerPrefs.GetInt (Consts.daySaved))
			PlayerPrefs.SetInt (Consts.daySaved, 0);

		if (dateTime.DayOfYear > PlayerPrefs.GetInt (Consts.daySaved)) {		
			mainMenu.SetActive (false);
			welcomeBack.SetActive (true);
			gameTitleFree.SetActive (false);
			gameTitleFull.SetActive (false);
			PlayerPrefs.SetInt (Consts.daySaved, dateTime.DayOfYear);
			
		} else {

			// Same day as stored: restore the main menu with the title and buy button for this
			// version.
			welcomeBack.SetActive (false);
			mainMenu.SetActive (true);
			if (GameType.instance.currentGameVersion == GameType.GameVersion.demo) {
				gameTitleFree.SetActive (true);
				buyGameObject.SetActive (true);
			} else {
				gameTitleFull.SetActive (true);
				buyGameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Closes the welcome-back screen, adds one gem through LP_Gems and restores the title that
	/// CheckWelcomeBack hid.
	/// </summary>
	public void OkWelcomeScreen ()
	{
		welcomeBack.SetActive (false);
		mainMenu.SetActive (true);
		gemManager.ModifyGemValue (1);
		if (GameType.instance.currentGameVersion == GameType.GameVersion.demo) {
			gameTitleFree.SetActive (true);

		} else {
			gameTitleFull.SetActive (true);
		}
	}

	/// <summary>
	/// Each pass lowers the label's alpha by 0.2, waits 0.1 seconds and starts a fresh pass while
	/// alpha is still above zero, then hides the label. The first pass starts from full alpha on a
	/// freshly shown label.
	/// </summary>
	IEnumerator SurvivalInfo ()
	{
		if (!survivalInfo.gameObject.activeSelf) {
			survivalInfo.gameObject.SetActive (true);
			survivalInfo.alpha = 1.0f;
		}
		survivalInfo.alpha -= 0.2f;

		if (survivalInfo.alpha == 0.8f)
			yield return new WaitForSeconds (2.0f);

		yield return new WaitForSeconds (0.1f);
		if (survivalInfo.alpha > 0.0f) {
			StartCoroutine (SurvivalInfo ());
		} else {
			survivalInfo.gameObject.SetActive (false);
			yield return new WaitForEndOfFrame ();
		}
	}

	/// <summary>
	/// StopAllCoroutines ends the chain of SurvivalInfo restarts before campaign is chosen and the
	/// difficulty panel opens.
	/// </summary>
	public void CampaignClick ()
	{
		survivalInfo.gameObject.SetActive (false);
		StopAllCoroutines ();
		gameTypes.SetActive (false);
		dificulties.SetActive (true);
		GameType.instance.gameType = GameType.GamePlayType.campaign;

	}

	public void BUYTHIS ()
	{
		Application.OpenURL ("market://details?id=com.example.LumisAdeventure");
	}

	public void LogoClick ()
	{

		Application.OpenURL ("http://www.studio.example/");
	}

	/// <summary>
	/// Hides noHighScores before HighScoresManager fills the list; NoHighScoresAvaible can turn it
	/// on again.
	/// </summary>
	public void ShowHighScores ()
	{
		mainMenu.SetActive (false);
		backButton.SetActive (true);
		highscores.SetActive (true);
		gameTitleFull.SetActive (false);
		gameTitleFree.SetActive (false);
		noHighScores.SetActive (false);

		HighScoresManager.instance.ShowHighScore ();
	}

	public void NoHighScoresAvaible ()
	{
		noHighScores.SetActive (true);
	}

	public void ShowGameTypes ()
	{
		gameTitleFull.SetActive (false);
		gameTitleFree.SetActive (false);
		mainMenu.SetActive (false);
		gameTypes.SetActive (true);
		backButton.SetActive (true);
	}

	public void QuitGame ()
	{
		Application.Quit ();
	}

	/// <summary>
	/// Resets UILevels to the first page before refreshing, so levels 1 to 6 show for the
	/// difficulty just chosen.
	/// </summary>
	public void ShowLevels ()
	{
		dificulties.SetActive (false);
		UILevels.instance.Reset ();
		UILevels.instance.ChangeLevels ();
		levels.SetActive (true);
	}

	public void StartGame ()
	{

		mainMenu.SetActive (false);	
		levels.SetActive (false);
		backButton.SetActive (false);
		dificulties.SetActive (false);
		gameTypes.SetActive (false);
		environment.SetActive (false);
		logo.SetActive (false);
		loadingScreen.SetActive (true);
		buyGameObject.SetActive (false);
		loading = true;

		// With the tutorialDone key present the scene at build index 1 loads, otherwise index 2.
		if (PlayerPrefs.HasKey ("tutorialDone"))
			async = Application.LoadLevelAsync (1);
		else
			async = Application.LoadLevelAsync (2);
	}

	void Update ()
	{
		// AsyncOperation.progress rises from 0 toward 1 as the scene loads.
		if (loading)
			loadSlider.value = async.progress;
	}
}
