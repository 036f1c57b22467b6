/*
 * Runs one play session of the game scene. It picks the starting level, shows the campaign or
 * survival top bar, and tracks live enemies, projectiles and on-screen bonuses. It decides when a
 * level or wave is done, awards stars and gems, and drives the pause, options, recording and
 * game-over panels. Other objects report in through RegisterObject and UnregisterObject, and each
 * unregister re-runs the end-of-level checks against ShipManager's remaining patterns. A campaign
 * level ends in LevelFinished, which advances currentLevel; the NextLevel click then rebuilds play
 * through StartNewLevel, while ResetGame carries currentLevel across a scene reload via
 * GameType.selectedLevel.
 */
using UnityEngine;
using System.Linq;
using System;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour {

	/// <summary>
	/// GetNextTheme cycles through these in declaration order, so the order of members sets the
	/// cycle.
	/// </summary>
	public enum Theme{
		theme1,
		theme2
		
	}

	/// <summary>
	/// GetNextControll cycles through these in declaration order, wrapping from the last back to
	/// the first.
	/// </summary>
	public enum Controll{
		singleJoystick,
		dualJoystick
		
	}

    /// <summary>
    /// Set true by LevelFinished while the level-end screen waits and cleared by StartNewLevel; it
    /// is separate from paused, which tracks the pause menu.
    /// </summary>
    public bool gamePaused;

    /// <summary>
    /// Flipped on every PauseGame call, so the pause and resume presses must alternate to stay in
    /// step with the panels.
    /// </summary>
    private bool paused;
    /// <summary>
    /// Keeps LevelFinished from running twice for one level when further objects unregister after
    /// the field is empty; StartNewLevel and NextLevelSurvival clear it.
    /// </summary>
    private bool levelFinished;

    /// <summary>
    /// Starts false and changes only through the two recording toggles; Start, NextLevel and
    /// PauseGame check it before starting or resuming an Everyplay recording.
    /// </summary>
    private bool recordingEnabled;

    public LP_Gems gemManager;

    public GameObject watchAdButton;

    public GameObject bonusesPoolObject;
    public GameObject projectilesPoolObject;

    /// <summary>
    /// Level number counted from 1: Awake sets 1, Start replaces it with the selected level, and
    /// LevelFinished or NextLevelSurvival increments it.
    /// </summary>
    private int currentLevel;
    public int CurrentLevel
    {
        get
        {
            return currentLevel;
        }
        set
        {
            currentLevel = value;
        }
    }

    public Theme gameTheme;
    public Controll gameControll;

    public EasyJoystick rightLeftJoystick;
    public EasyJoystick upDownJoystick;

    /// <summary>
    /// The first LevelManager to wake claims this; a later one leaves it unchanged.
    /// </summary>
    public static LevelManager instance;
    public GameObject joysticks;
    public GameObject joysticksPanel;

    public UISprite normalJoystick;
    public UISprite revertedJoystick;

    public GameObject pauseButton;

    public GameObject gameFinished;

    public GameObject pausePanel;
    public GameObject optionsPanel;

    public GameObject audioPanel;

    public GameObject gameOver;
    public GameObject gameOverPanel;

    public GameObject gameOverCampaign;
    public GameObject gameOverCampaign2;
    public GameObject tryAgainButton;

    public GameObject nextLevelCampaignPanel;
    public UILabel nextLevelCampaignLabel;

    public GameObject areYouSure;

    public GameObject campaign;
    public GameObject survival;
    public UILabel currentLevelLabel;
    public UILabel currentCurrencyLabel;

    public GameObject RecordingPanel;
    public GameObject RecordingPanel2;
    public UIToggle t1;
    public UIToggle t2;

    public GameObject recordingInfoPanel;
    public GameObject recordingInfoPanel2;

    public GameObject checkPointFlag;

    public GameObject interfataReclama;

    /// <summary>
    /// ChangeTheme invokes ChangeThemeEvent directly, so at least one handler must be attached
    /// before the theme is changed.
    /// </summary>
    public delegate void ThemeChanger(Theme theme); 
	public ThemeChanger ChangeThemeEvent;

    /// <summary>
    /// Enemies and projectiles reported through RegisterObject; an empty list, together with no
    /// queued patterns, is what ends a campaign level.
    /// </summary>
    public List<GameObject> registeredObjects;
    /// <summary>
    /// Bonus objects currently on screen, emptied by DestroyBonuses when a level ends.
    /// </summary>
    public List<GameObject> bonuses;

    public GameAds adsManager;

    /// <summary>
    /// Awakes this instance.
    /// </summary>
    void Awake (){

		// The lists are created in Awake, which Unity runs before any Start, so objects
		// registering from their own Start find them ready.
		if(instance == null)
			instance = this;

        registeredObjects = new List<GameObject>();
        bonuses = new List<GameObject>();

        // Placeholder until Start reads the selected level.
        currentLevel = 1;


		// A saved control value of 2 means the reversed layout; BackToOptionsMenu writes 2
		// whenever the left-right joystick is not anchored lower right.
		if(PlayerPrefs.HasKey("control") && PlayerPrefs.GetInt("control") == 2){
			RevertedControll();
		}

        
    }

    public void AddBonus(GameObject bonus)
    {
        bonuses.Add(bonus);
    }

    public void RemoveBonus(GameObject bonus)
    {
        bonuses.Remove(bonus);
    }

    /// <summary>
    /// Deactivates each bonus rather than destroying it, then empties the list so the next level
    /// starts with none tracked.
    /// </summary>
    private void DestroyBonuses()
    {
        for (int i = 0; i < bonuses.Count; i++)
        {
            bonuses[i].SetActive(false);
        }
        bonuses.Clear();
    }
	
    /// <summary>
    /// Does nothing unless HP is below max and the score is at least 500; for example 40 of 100 HP
    /// with a score of 600 refills to 100, while a score of 600 at full HP changes nothing.
    /// </summary>
    public void BuyHp()
    {
        if (PlayerStats.instance.currentHp < PlayerStats.instance.maxHp
            && PlayerStats.score >= 500)
        {
            PlayerStats.instance.currentHp = PlayerStats.instance.maxHp;
            PlayerStats.instance.HpChanged(0);
            PlayerStats.instance.ScoreChanged(ShipStats.ShipType.buyHp);
        }
    }


    /// <summary>
    /// Static, so the count survives the scene reloads done by ResetGame; GameOver increments it
    /// and CheckForExtraAd sets it back to 0 after running an ad.
    /// </summary>
    public static int numberOfDeaths;

    /// <summary>
    /// Starts this instance.
    /// </summary>
    void Start (){

        // CheckForCheckPoint sees the selected value before a 0 is replaced by 1 below.
        currentLevel = GameType.instance.selectedLevel;
        CheckForCheckPoint();

        if (currentLevel == 0)
        {
            currentLevel = 1;
        }

        // ShipManager builds the opening level from the corrected number.
        ShipManager.instance.StartFromLevel(currentLevel);

        if (GameType.instance.gameType == GameType.GamePlayType.campaign)
        {
            campaign.SetActive(true);
            survival.SetActive(false);
            SetCampaignTopBar();
        }
        else
        {
            campaign.SetActive(false);
            survival.SetActive(true);
        }

        if (recordingEnabled)
        {
            StartRecording();
        }
    }

    private void StartRecording()
    {
        Everyplay.StartRecording();
    }

    /// <summary>
    /// Metadata and the thumbnail are set before StopRecording so they attach to the recording
    /// being ended.
    /// </summary>
    private void StopRecording(int level, int stars)
    {

        Everyplay.SetMetadata("level", level);
        Everyplay.SetMetadata("stars", stars);
        Everyplay.SetMetadata("difficulty", GameType.instance.gameDificulty);
        Everyplay.TakeThumbnail();
        Everyplay.StopRecording();
    }

    /// <summary>
    /// With recording off there is nothing to replay, so the level-end panel is swapped for
    /// RecordingPanel2 instead.
    /// </summary>
    public void PlayLastRecording()
    {
        if (!recordingEnabled)
        {
            nextLevelCampaignPanel.SetActive(false);
            RecordingPanel2.SetActive(true);
        }
        else
        {
            Everyplay.PlayLastRecording();
        }
    }

    public void ShowSharingModal()
    {
        Everyplay.ShowSharingModal();
    }

    public void GoToEveryPlayHome()
    {
        Everyplay.Show();
    }

    /// <summary>
    /// Copies t1 into t2 so both toggles show the same state, then flips the flag. Turning it off
    /// stops the recording, tagged with the current level's saved stars. Turning it on records
    /// nothing until Start, NextLevel or a resume from pause calls StartRecording.
    /// </summary>
    public void EnabledRecordingClick()
    {
        t2.value = t1.value;
        recordingEnabled = !recordingEnabled;
        if (!recordingEnabled)
        {
            StopRecording(currentLevel, LevelUnlocker.instance.GetLevelStars(currentLevel, GameType.instance.gameDificulty));
        }
    }

    /// <summary>
    /// Mirror of EnabledRecordingClick for the second panel, copying t2 into t1.
    /// </summary>
    public void EnabledRecordingClick2()
    {
        t1.value = t2.value;
        recordingEnabled = !recordingEnabled;
        if (!recordingEnabled)
        {
            StopRecording(currentLevel, LevelUnlocker.instance.GetLevelStars(currentLevel, GameType.instance.gameDificulty));
        }
    }

    /// <summary>
    /// Only campaign deaths in the full version can trigger this ad. Once numberOfDeaths reaches
    /// Consts.adsForDeaths, the count returns to 0 and an ad runs. Survival deaths still raise the
    /// counter in GameOver but never trigger it here.
    /// </summary>
    private void CheckForExtraAd()
    {
        if (GameType.instance.gameType == GameType.GamePlayType.campaign
            && GameType.instance.currentGameVersion == GameType.GameVersion.full)
        {
            if (numberOfDeaths >= Consts.adsForDeaths)
            {
                numberOfDeaths = 0;
                instance.adsManager.RunAd();
            }
        }
    }

    private void SetCampaignTopBar()
    {
        currentLevelLabel.text = "Level: "+currentLevel;
    }

    /// <summary>
    /// Returns the smallest value above the given one; for the last value the query is empty, and
    /// DefaultIfEmpty yields default(Theme), which is 0, so theme2 wraps to theme1.
    /// </summary>
    public Theme GetNextTheme(Theme value)
    {
        return
            (from Theme val in Enum.GetValues(typeof(Theme))
             where val > value
        orderby val ascending
             select val).DefaultIfEmpty().First();

    }

    /// <summary>
    /// Same wrap-around as GetNextTheme: dualJoystick is the last value, so it returns to
    /// singleJoystick.
    /// </summary>
    public Controll GetNextControll(Controll value)
    {
        return
            (from Controll val in Enum.GetValues(typeof(Controll))
             where val > value
        orderby val ascending
             select val).DefaultIfEmpty().First();

    }

    /// <summary>
    /// Check waits until every object added here has been unregistered before it ends a campaign
    /// level.
    /// </summary>
    public void RegisterObject(GameObject _object)
    {
        registeredObjects.Add(_object);
    }

    /// <summary>
    /// Every removal re-checks whether the level or wave is over and whether leftover projectiles
    /// should go; removing an object that is not in the list changes nothing, but the checks still
    /// run.
    /// </summary>
    public void UnregisterObject(GameObject _object)
    {
        registeredObjects.Remove(_object);
        Check();
        CheckProjectiles();

    }

    /// <summary>
    /// Once no patterns remain and no registered object has a ShipStats on its first child,
    /// everything left is treated as a projectile and killed. Each registered object must therefore
    /// have a child at index 0 and, once no ship is left, carry a ProjectileStats.
    /// </summary>
    private void CheckProjectiles()
    {
        if ( ShipManager.instance.levelPatternInts.Count == 0)
        {
            for (int i = 0; i < registeredObjects.Count; i++)
            {
                if (registeredObjects[i].transform.GetChild(0).GetComponent<ShipStats>() != null)
                {
                    return;
                }
            }

            // Reached only when no ship remains among the registered objects.
            for (int i = 0; i < registeredObjects.Count; i++)
            {
                registeredObjects[i].GetComponent<ProjectileStats>().Die();

            }
        }
    }
    /// <summary>
    /// In survival the next wave starts as soon as one pattern or none is left, without waiting
    /// for the field to clear.
    /// </summary>
    private void Check()
    {
        if (ShipManager.instance.levelPatternInts.Count <= 1
            &&  GameType.instance.gameType == GameType.GamePlayType.survival)
        {
            NextLevelSurvival();
            return;
        }

        // A campaign level ends only when nothing registered remains, no patterns are queued and
        // the player has more than 1 HP.
        if (registeredObjects.Count == 0 && ShipManager.instance.levelPatternInts.Count == 0 && PlayerStats.instance.currentHp > 1)
        {
            // Clearing level 29 in campaign ends the campaign instead of opening the level-end
            // panel, and stores 1 under the survival key.
            if (currentLevel == 29 && GameType.instance.gameType == GameType.GamePlayType.campaign)
            {
                CampaignFinished();
                PlayerPrefs.SetInt("survival", 1);
                return;
            }

            if (!levelFinished)
            {
                LevelFinished();
            }
        }
    }

    /// <summary>
    /// The gem reward depends on difficulty, and any other difficulty pays nothing. Time scale 0
    /// freezes play behind the finished panel until a scene load leaves it.
    /// </summary>
    private void CampaignFinished()
    {
        switch (GameType.instance.gameDificulty) { 

            case GameType.Dificulty.easy:
                    gemManager.ModifyGemValue(Consts.easyCampaignFinished);
            	break;
            case GameType.Dificulty.medium:
                gemManager.ModifyGemValue(Consts.mediumCampaignFinished);
            	break;
            case GameType.Dificulty.hard:
                gemManager.ModifyGemValue(Consts.hardCampaignFinished);
            	break;
            default:
            	break;
        }

        Time.timeScale = 0;
        gameFinished.SetActive(true);
    }

    /// <summary>
    /// Scene 0 is loaded here and by Exit, GameFinished and GameFinishedWithHighScore; ResetGame
    /// loads scene 1 instead.
    /// </summary>
    public void ReturnToMenu()
    {
        Application.LoadLevel(0);
    }
	
    private void SetLevelStars(int numberOfStars)
    {

    }

    /// <summary>
    /// Decides whether the current level is saved as a reached checkpoint. In the full version, and
    /// on level 29, the level is always saved and the flag is left as it is. Otherwise a level
    /// counts when the one before it is a multiple of the difficulty's interval; with an interval
    /// of 5, level 6 gives (6-1)%5 == 0 and is saved, level 7 is not.
    /// </summary>
    private void CheckForCheckPoint()
    {
        if (GameType.instance.currentGameVersion == GameType.GameVersion.full)
        {
            LevelUnlocker.instance.LevelFinished(currentLevel, GameType.instance.gameDificulty);
            return;
        }
        if (currentLevel == 29)
        {
            LevelUnlocker.instance.LevelFinished(currentLevel, GameType.instance.gameDificulty);
            return;
        }
        switch (GameType.instance.gameDificulty)
        {
            case GameType.Dificulty.easy:
                // Easy excludes level 1, which medium and hard accept because 1-1 is 0 for any
                // interval.
                if (((currentLevel - 1) % Consts.easyDificultyCheckPoint == 0 )&& currentLevel != 1)
                {
                    Debug.Log(currentLevel - 1);
                    LevelUnlocker.instance.LevelFinished(currentLevel, GameType.instance.gameDificulty);
                    CheckPointReached();
                }else
                    CheckPointUnreached();
                break;
            case GameType.Dificulty.medium:
                if ((currentLevel - 1) % Consts.mediumDificultyCheckPoint == 0)
                {
                    LevelUnlocker.instance.LevelFinished(currentLevel, GameType.instance.gameDificulty);
                    CheckPointReached();
                }
                else
                    CheckPointUnreached();
                break;
            case GameType.Dificulty.hard:
                if ((currentLevel - 1) % Consts.hardDificultyCheckPoint == 0 )
    	        {
                    LevelUnlocker.instance.LevelFinished(currentLevel, GameType.instance.gameDificulty);
                    CheckPointReached();
                }
                else
                    CheckPointUnreached();
                break;
            default:
                break;
        }
    }

    private void CheckPointUnreached()
    {
        checkPointFlag.SetActive(false);
    }

    private void CheckPointReached()
    {
        checkPointFlag.SetActive(true);
    }

    /// <summary>
    /// Stars come from the HP left: at least Consts.threeStars gives 3, at least Consts.twoStars
    /// gives 2, otherwise 1. The saved count never drops, so earning 2 against a saved 3 stores and
    /// shows 3.
    /// </summary>
    private void StarReward()
    {
        int previousStars = LevelUnlocker.instance.GetLevelStars(currentLevel, GameType.instance.gameDificulty);

        int stars = 1;

        if (PlayerStats.instance.currentHp >= Consts.threeStars)
        {
            stars = 3;
        }
        else if (PlayerStats.instance.currentHp >= Consts.twoStars)
        {
            stars = 2;
        }


        if (stars < previousStars)
        {
            stars = previousStars;
        }

        LevelUnlocker.instance.SetLevelStars(currentLevel, stars, GameType.instance.gameDificulty);

        EndLevelStars.instance.ShowEndLevelStars(stars);
    }

    /// <summary>
    /// Gives at most one gem per level and difficulty, and only when the level ends at full HP. The
    /// key is the difficulty's prefix plus the level number, and its presence in PlayerPrefs marks
    /// the gem as already given.
    /// </summary>
    private void CheckForBonusCurrency()
    {
        if (PlayerStats.instance.currentHp != PlayerStats.instance.maxHp)
        {
            return;
        }
        int chance = 0;

        string key = string.Empty;


        if (PlayerStats.instance.currentHp == PlayerStats.instance.maxHp)
        {
            chance = 100;
        }
        else if (PlayerStats.instance.currentHp >= 90)
        {
            chance = 10;
        }


        switch (GameType.instance.gameDificulty)
        {

            case GameType.Dificulty.easy:
                key = Consts.easyLevelCurrencySource + currentLevel;
                break;
            case GameType.Dificulty.medium:
                key = Consts.mediumLevelCurrencySource + currentLevel;
                break;
            case GameType.Dificulty.hard:
                key = Consts.hardLevelCurrencySource + currentLevel;
                break;
            default:
                break;
        }

        // Integer Random.Range excludes the upper bound and returns 1 to 99, so a chance of 100
        // always passes.
        if (!PlayerPrefs.HasKey(key) && chance >= UnityEngine.Random.Range(1, 100))
        {
            gemManager.ModifyGemValue(1);
            PlayerPrefs.SetInt(key, 1);
        }

    }
    /// <summary>
    /// Stops play for the level-end screen: bonuses go, player movement stops, and the pause button
    /// and joysticks are disabled. Campaign shows the finished panel with stars and a possible gem,
    /// while survival moves straight to the next wave. The recording is then stopped and both level
    /// counters advance.
    /// </summary>
    private void LevelFinished()
    {
        gamePaused = true;
        DestroyBonuses();
        PlayerStats.instance.StopMovement();
        levelFinished = true;
        pauseButton.GetComponent<BoxCollider>().enabled = false;
        joysticks.SetActive(false);

        switch (GameType.instance.gameType)
        {
            case GameType.GamePlayType.campaign:
                nextLevelCampaignLabel.enabled = true;
                nextLevelCampaignPanel.SetActive(true);
                nextLevelCampaignLabel.text = "LEVEL " + currentLevel + " FINISHED!";
                // Stars are saved here before StopRecording reads them back below.
                StarReward();
                CheckForBonusCurrency();
                break;

            case GameType.GamePlayType.survival:
                NextLevelSurvival();
                break;
            default:
                break;
        }

        AdsFunction();
        StopRecording(currentLevel, LevelUnlocker.instance.GetLevelStars(currentLevel, GameType.instance.gameDificulty));

        // The counter moves on before the player clicks next, so the checkpoint check and
        // StartNewLevel in NextLevel work with the following level.
        currentLevel++;
        ShipManager.instance.testCurrentLevel++;
    }

    /// <summary>
    /// Full version only: on levels that are a multiple of Consts.showAds an ad runs; otherwise the
    /// level-end panel is shown. The test uses the level just finished, because LevelFinished
    /// increments currentLevel afterwards.
    /// </summary>
    private void AdsFunction()
    {
        if (GameType.instance.currentGameVersion == GameType.GameVersion.full)
        {
            if (currentLevel % Consts.showAds == 0)
            {
                adsManager.RunAd();
            }
            else
            {
                nextLevelCampaignPanel.SetActive(true);
            }
        }
    }

    /// <summary>
    /// StartNewLevel calls this for each new level, so the static speeds of every listed ship and
    /// projectile type grow by the difficulty's bonus each time and are never reduced here; being
    /// static, the change applies to all instances.
    /// </summary>
    public void IncreaseSpeed()
    {
        PlayerStats.instance.ChangeSpeed();
        switch (GameType.instance.gameDificulty)
        {

            case GameType.Dificulty.easy:
                BlueProjectile.movementSpeed += Consts.easySpeedBonus;
                PurpleProjectile.movementSpeed += Consts.easySpeedBonus;
                YellowProjectile.movementSpeed += Consts.easySpeedBonus;

                BlueShip.speed += Consts.easySpeedBonus;
                GreenShip.speed += Consts.easySpeedBonus;
                BrownShip.speed += Consts.easySpeedBonus;
                PurpleShip.speed += Consts.easySpeedBonus;
                YellowShip.speed += Consts.easySpeedBonus;


                break;
            case GameType.Dificulty.medium:

                BlueProjectile.movementSpeed += Consts.mediumSpeedBonus;
                PurpleProjectile.movementSpeed += Consts.mediumSpeedBonus;
                YellowProjectile.movementSpeed += Consts.mediumSpeedBonus;

                BlueShip.speed += Consts.mediumSpeedBonus;
                GreenShip.speed += Consts.mediumSpeedBonus;
                BrownShip.speed += Consts.mediumSpeedBonus;
                PurpleShip.speed += Consts.mediumSpeedBonus;
                YellowShip.speed += Consts.mediumSpeedBonus;
                break;
            case GameType.Dificulty.hard:

                BlueProjectile.movementSpeed += Consts.hardSpeedBonus;
                PurpleProjectile.movementSpeed += Consts.hardSpeedBonus;
                YellowProjectile.movementSpeed += Consts.hardSpeedBonus;


                BlueShip.speed += Consts.hardSpeedBonus;
                GreenShip.speed += Consts.hardSpeedBonus;
                BrownShip.speed += Consts.hardSpeedBonus;
                PurpleShip.speed += Consts.hardSpeedBonus;
                YellowShip.speed += Consts.hardSpeedBonus;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Each call toggles between paused and running. Pausing pauses an active recording, shows the
    /// pause panel, disables the joysticks and the pause button's collider, sets time scale 0 and,
    /// in dual mode, sets both joysticks' speed to 0. Resuming undoes each step, setting the speeds
    /// back to 1.
    /// </summary>
    public void PauseGame()
    {
        paused =! paused;

        if (paused)
        {
            if (Everyplay.IsRecording())
            {
                Everyplay.PauseRecording();
            }
            pausePanel.SetActive(true);
            joysticks.SetActive(false);
            pauseButton.GetComponent<BoxCollider>().enabled = false;
            Time.timeScale = 0;
            switch (gameControll)
            {

                case Controll.singleJoystick:
                    {
                        break;
                    }

                case Controll.dualJoystick:
                    {
                        rightLeftJoystick.speed.x = 0;
                        rightLeftJoystick.speed.y = 0;

                        upDownJoystick.speed.x = 0;
                        upDownJoystick.speed.y = 0;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        else
        {
            // Resuming continues a paused recording, or starts a new one when recording is enabled
            // but none is paused.
            if (recordingEnabled)
            {
                if (Everyplay.IsPaused())
                {
                    Everyplay.ResumeRecording();
                }
                else
                {
                    Everyplay.StartRecording();
                }
            }
            pausePanel.SetActive(false);
            pauseButton.GetComponent<BoxCollider>().enabled = true;
            joysticks.SetActive(true);
            Time.timeScale = 1;
            switch (gameControll)
            {
	
                case Controll.singleJoystick:
                    {
                        break;
                    }
					
                case Controll.dualJoystick:
                    {
                        rightLeftJoystick.speed.x = 1;
                        rightLeftJoystick.speed.y = 1;

                        upDownJoystick.speed.x = 1;
                        upDownJoystick.speed.y = 1;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

        }
    }

    public void Options()
    {
        pausePanel.SetActive(false);
        optionsPanel.SetActive(true);
        joysticks.SetActive(false);
        
        
    }

    public void ChangeThemeClicked()
    {
        optionsPanel.SetActive(false);
    }

    public void ChangeControlClicked()
    {
        optionsPanel.SetActive(false);
    }

    public void Audio()
    {
        optionsPanel.SetActive(false);
        audioPanel.SetActive(true);
    }

    public void BackToMainMenu()
    {
        optionsPanel.SetActive(false);
        pausePanel.SetActive(true);
        RecordingPanel.SetActive(false);
    }

    public void BackToEndLevelScreen()
    {
        RecordingPanel2.SetActive(false);
        nextLevelCampaignPanel.SetActive(true);
    }
    /// <summary>
    /// Leaving the audio or joystick panel saves both volumes and the layout: 1 when the left-right
    /// joystick is anchored lower right, 2 otherwise, which Awake applies through RevertedControll
    /// on the next load.
    /// </summary>
    public void BackToOptionsMenu()
    {
        audioPanel.SetActive(false);
        joysticksPanel.SetActive(false);
        optionsPanel.SetActive(true);
        PlayerPrefs.SetFloat("musicVolume", AudioManager.instance.musicVolume);
		PlayerPrefs.SetFloat("soundsVolume", AudioManager.instance.effectsVolume);
        int control = 0;
        if (rightLeftJoystick.JoyAnchor == EasyJoystick.JoystickAnchor.LowerRight)
        {
            control = 1;
        }
        else
        {
            control = 2;
        }
        PlayerPrefs.SetInt("control", control);
    }
    
    public void BackToRecordingMenu()
    {
        recordingInfoPanel.SetActive(false);
        RecordingPanel.SetActive(true);
    }

    public void BackToRecordingMenu2()
    {
        recordingInfoPanel2.SetActive(false);
        RecordingPanel2.SetActive(true);
    }

    /// <summary>
    /// Hides both recording panels, whichever one was open.
    /// </summary>
    public void RecordingInfoMenu()
    {
        recordingInfoPanel.SetActive(true);
        RecordingPanel.SetActive(false);
        RecordingPanel2.SetActive(false);
    }

    public void RecordingInfoMenu2()
    {
        recordingInfoPanel2.SetActive(true);
        RecordingPanel.SetActive(false);
        RecordingPanel2.SetActive(false);
    }

    public void RecordingMenu()
    {
        pausePanel.SetActive(false);
        RecordingPanel.SetActive(true);
    }

    /// <summary>
    /// Opens the quit confirmation; NegativeQuit returns to the pause panel.
    /// </summary>
    public void QuitButton()
    {
        pausePanel.SetActive(false);
        areYouSure.SetActive(true);
    }

    public void NegativeQuit()
    {
        areYouSure.SetActive(false);
        pausePanel.SetActive(true);
    }

    /// <summary>
    /// Shows the level-end panel without an ad.
    /// </summary>
    public void NoAdsAvaible()
    {
        nextLevelCampaignPanel.SetActive(true);
    }

    /// <summary>
    /// Rebuilds play for currentLevel: the player moves to (0, 0, -10), ships are generated, HP is
    /// reset and speeds rise. Controls and the pause button come back, and clearing levelFinished
    /// lets the next clear end the level again.
    /// </summary>
    public void StartNewLevel()
    {
        gamePaused = false;
        PlayerStats.instance.ResetMovement();
        PlayerStats.instance.gameObject.transform.position = new Vector3(0, 0, -10);
        ShipManager.instance.GenerateLevel(currentLevel);
        PlayerStats.instance.ResetHp();
        IncreaseSpeed();
        joysticks.SetActive(true);
        pauseButton.GetComponent<BoxCollider>().enabled = true;
        nextLevelCampaignPanel.SetActive(false);
        nextLevelCampaignLabel.enabled = false;
        levelFinished = false;
        SetCampaignTopBar();

    }

    /// <summary>
    /// Shows the level-end panel and awards stars, without the gem check, recording stop or level
    /// advance that LevelFinished performs.
    /// </summary>
    public void ShowNextLevelInfo()
    {
        nextLevelCampaignPanel.SetActive(true);
        nextLevelCampaignLabel.text = "LEVEL " + currentLevel + " FINISHED!";
        StarReward();
    }

    /// <summary>
    /// The checkpoint check runs before the level is built, so the flag and saved progress refer to
    /// the level about to start.
    /// </summary>
    public void NextLevel()
    {
        CheckForCheckPoint();
        nextLevelCampaignPanel.SetActive(false);
        nextLevelCampaignLabel.enabled = false;
        StartNewLevel();

        if (recordingEnabled)
        {
            StartRecording();
        }
    }

    /// <summary>
    /// Starts the next wave at once, without the HP reset or speed increase that StartNewLevel
    /// performs.
    /// </summary>
    public void NextLevelSurvival()
    {
        currentLevel++;
        ShipManager.instance.testCurrentLevel++;
        ShipManager.instance.GenerateLevel(currentLevel);
        joysticks.SetActive(true);
        pauseButton.GetComponent<BoxCollider>().enabled = true;
        nextLevelCampaignPanel.SetActive(false);
        nextLevelCampaignLabel.enabled = false;
        levelFinished = false;
    }

    /// <summary>
    /// Spends Consts.lifeCost gems to revive in survival, hiding both game-over views, resetting
    /// the player and restoring time scale 1; without enough gems nothing happens.
    /// </summary>
    public void ContinueSurvival()
    {
        if (gemManager.HasEnoughGems())
        {
            gemManager.ModifyGemValue(-Consts.lifeCost);
            gameOver.SetActive(false);
            gameOverPanel.SetActive(false);
            PlayerStats.instance.Reset();
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// In the full version a retry costs Consts.lifeCost gems, and without enough gems the watch-ad
    /// button is offered instead. A retry clears the pattern queue and the registered list, resets
    /// the ships, and ResetGame reloads scene 1 at the current level. Other versions retry without
    /// spending gems.
    /// </summary>
    public void TryAgain()
    {
        if (GameType.instance.currentGameVersion == GameType.GameVersion.full)
        {
            if (gemManager.HasEnoughGems())
            {
                tryAgainButton.SetActive(true);
                watchAdButton.SetActive(false);
                gemManager.ModifyGemValue(-Consts.lifeCost);
                gameOverCampaign.SetActive(false);
                watchAdButton.SetActive(false);
                ShipManager.instance.levelPatternInts.Clear();
                registeredObjects.Clear();
                for (int i = 0; i < registeredObjects.Count; i++)
                {
                    if (registeredObjects[i].GetComponent<ShipStats>() != null)
                    {
                        registeredObjects[i].GetComponent<ShipStats>().Die();
                    }
                    else if (registeredObjects[i].GetComponent<ProjectileStats>() != null)
                    {
                        registeredObjects[i].GetComponent<ProjectileStats>().Die();
                    }
                    else
                    {

                    }

                }
                ShipManager.instance.ResetShips();
                ResetGame();
            }
            else
            {
                gameOverCampaign.SetActive(false);
                tryAgainButton.SetActive(false);
                
                watchAdButton.SetActive(true);
            }
        }
        else
        {
            tryAgainButton.SetActive(true);
            gameOverCampaign.SetActive(false);
            ShipManager.instance.levelPatternInts.Clear();
            registeredObjects.Clear();
            for (int i = 0; i < registeredObjects.Count; i++)
            {
                if (registeredObjects[i].GetComponent<ShipStats>() != null)
                {
                    registeredObjects[i].GetComponent<ShipStats>().Die();
                }
                else if (registeredObjects[i].GetComponent<ProjectileStats>() != null)
                {
                    registeredObjects[i].GetComponent<ProjectileStats>().Die();
                }
                else
                {

                }

            }
            ShipManager.instance.ResetShips();
            ResetGame();
        }
    }

    public void Exit()
    {
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Counts the death and may run the extra ad before freezing time. Survival shows the game-over
    /// panel, plus the name entry only for a new high score. Campaign shows the full version's
    /// game-over panel or the other one.
    /// </summary>
    public void GameOver()
    {
        Debug.Log("Game over:number of death ="+ numberOfDeaths);
        numberOfDeaths++;
        CheckForExtraAd();
        Debug.Log("After =" + numberOfDeaths);
        Time.timeScale = 0;
        if (GameType.instance.gameType == GameType.GamePlayType.survival)
        {
            gameOverPanel.SetActive(true);
            if (HighScoresManager.instance.IsNewHighScore(PlayerStats.score))
            {
                gameOver.SetActive(true);
            }

        }else{
            if (GameType.instance.currentGameVersion == GameType.GameVersion.full)
            {
                gameOverCampaign.SetActive(true);
            }
            else
            {
                gameOverCampaign2.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Stores the entry as name, slash and score, so typing Pilot with a score of 1200 gives
    /// Pilot/1200, then returns to scene 0.
    /// </summary>
    public void GameFinishedWithHighScore()
    {
        string name = gameOver.GetComponent<UIInput>().value;
        name = name + "/" + PlayerStats.score;
        HighScoresManager.instance.WriteHighScore(name);
        Application.LoadLevel(0);
    }

    public void GameFinished()
    {
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Reloading scene 1 brings up a new LevelManager, whose Start reads selectedLevel, so the
    /// level carries over.
    /// </summary>
    public void ResetGame()
    {
        GameType.instance.selectedLevel = currentLevel;
        Application.LoadLevel(1);
    }

	private void ShowControlls(){
		joysticks.SetActive(true);
		joysticks.SetActive(false);
	}
		
	public void ChangeControllOption()
    {
        optionsPanel.SetActive(false);
        joysticksPanel.SetActive(true);
    }
	
	/// <summary>
	/// Puts left-right on the lower right and up-down on the lower left and swaps the sprite
	/// highlights. Offsets are mirrored only when the layout was actually reversed, so repeated
	/// clicks do not flip them back and forth.
	/// </summary>
	public void NormalControll(){

		normalJoystick.spriteName = "Handed";
		revertedJoystick.spriteName = "handed2alpha";
		bool revert = false;
		if(rightLeftJoystick.JoyAnchor == EasyJoystick.JoystickAnchor.LowerLeft){

			revert = true;
		}
		
		rightLeftJoystick.JoyAnchor = EasyJoystick.JoystickAnchor.LowerRight;
		
		upDownJoystick.JoyAnchor = EasyJoystick.JoystickAnchor.LowerLeft;
		if(revert)
			RescaleControll();


	}
	/// <summary>
	/// Mirror of NormalControll, also called from Awake when the saved control is 2.
	/// </summary>
	public void RevertedControll(){

		normalJoystick.spriteName = "handedalpha - Copy";
		revertedJoystick.spriteName = "Handed2";
		bool revert = false;
		if(rightLeftJoystick.JoyAnchor == EasyJoystick.JoystickAnchor.LowerRight){
			
			revert = true;
		}
		rightLeftJoystick.JoyAnchor = EasyJoystick.JoystickAnchor.LowerLeft;
		
		upDownJoystick.JoyAnchor = EasyJoystick.JoystickAnchor.LowerRight;
		
		if(revert)
			RescaleControll();


        

	}

	/// <summary>
	/// Negates only the x offset of both joysticks, so (40, 30) becomes (-40, 30).
	/// </summary>
	private void RescaleControll(){
		
		rightLeftJoystick.JoystickPositionOffset = new Vector2(rightLeftJoystick.JoystickPositionOffset.x* -1f, rightLeftJoystick.JoystickPositionOffset.y);
		upDownJoystick.JoystickPositionOffset = new Vector2(upDownJoystick.JoystickPositionOffset.x* -1f, upDownJoystick.JoystickPositionOffset.y);
	}

	/// <summary>
	/// Acts only in dual mode, swapping each joystick's anchor between lower left and lower right.
	/// It mirrors the offsets every time, unlike NormalControll and RevertedControll, which mirror
	/// only on an actual change.
	/// </summary>
	public void Reverse()
    {
        if (gameControll == Controll.dualJoystick)
        {
            if (rightLeftJoystick.JoyAnchor == EasyJoystick.JoystickAnchor.LowerLeft)
            {

                rightLeftJoystick.JoyAnchor = EasyJoystick.JoystickAnchor.LowerRight;
            }
            else
            {
                rightLeftJoystick.JoyAnchor = EasyJoystick.JoystickAnchor.LowerLeft;
            }

            if (upDownJoystick.JoyAnchor == EasyJoystick.JoystickAnchor.LowerLeft)
            {

                upDownJoystick.JoyAnchor = EasyJoystick.JoystickAnchor.LowerRight;
            }
            else
            {
                upDownJoystick.JoyAnchor = EasyJoystick.JoystickAnchor.LowerLeft;
            }
            rightLeftJoystick.JoystickPositionOffset = new Vector2(rightLeftJoystick.JoystickPositionOffset.x * -1f, rightLeftJoystick.JoystickPositionOffset.y);
            upDownJoystick.JoystickPositionOffset = new Vector2(upDownJoystick.JoystickPositionOffset.x * -1f, upDownJoystick.JoystickPositionOffset.y);

            ShowControlls();
        }
    }

    /// <summary>
    /// Moves to the next theme, wrapping after the last, and passes it to the subscribers.
    /// </summary>
    public void ChangeTheme()
    {

        gameTheme = GetNextTheme(gameTheme);

        ChangeThemeEvent(gameTheme);


    }

    /// <summary>
    /// Swaps the player's movement component: single mode disables both joysticks and the dual
    /// script before enabling single movement, and dual mode does the reverse. The player object
    /// must carry both movement components.
    /// </summary>
    public void ChangeControll()
    {

        gameControll = GetNextControll(gameControll);

        switch (gameControll)
        {

            case Controll.singleJoystick:
                {
                    PlayerStats.instance.GetComponent<DualJoystickMovement>().rightLeftJoystick.enabled = false;
                    PlayerStats.instance.GetComponent<DualJoystickMovement>().upDownJoystick.enabled = false;
                    PlayerStats.instance.GetComponent<DualJoystickMovement>().enabled = false;
                    PlayerStats.instance.GetComponent<SingleJoystickMovement>().enabled = true;
                    break;
                }

            case Controll.dualJoystick:
                {
                    PlayerStats.instance.GetComponent<SingleJoystickMovement>().enabled = false;
                    PlayerStats.instance.GetComponent<DualJoystickMovement>().enabled = true;
                    PlayerStats.instance.GetComponent<DualJoystickMovement>().rightLeftJoystick.enabled = true;
                    PlayerStats.instance.GetComponent<DualJoystickMovement>().upDownJoystick.enabled = true;
                    break;
                }
            default:
                {
                    break;
                }
        }
    }
}
