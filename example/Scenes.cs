/*
 * Registers a build function for each scene index with Host and, when one runs, builds that
 * scene's hierarchy in code. Build replaces the shared roots list, runs the scene method, then
 * switches on every root in the order Root made it. Root makes each top-level object inactive and
 * records it; Child, Label and Picture hang objects and components under a parent. The scene
 * methods then fill the components' public fields with these objects. Children made with active
 * false stay hidden after their root is switched on, and objects made without Root are never
 * switched on here.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the three scenes in code, as Unity would load them from the scene files: each object is
/// made inactive, its inspector fields are set, then it is switched on, so Awake finds them set.
/// Art and sound are blank placeholders.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Roots of the scene being built. Build swaps in a new list each time, so a Root call outside
	/// Build adds to a list that is never switched on.
	/// </summary>
	static List<GameObject> roots = new List<GameObject>();

	/// <summary>
	/// Scene 0 is the menu, 1 the game, 2 the tutorial; the menu's GameType is of this edition.
	/// </summary>
	public static void Register (GameType.GameVersion edition) {
		// Each lambda runs only when Host invokes it; the edition is captured, so every rebuild of
		// the menu gets the same value.
		Host.RegisterScene(0, () => Build(() => MenuScene(edition)));
		Host.RegisterScene(1, () => Build(GameScene));
		Host.RegisterScene(2, () => Build(TutorialScene));
	}

	/// <summary>
	/// Roots are switched on only after the whole scene method has finished, so every field set
	/// there is in place before any root becomes active.
	/// </summary>
	static void Build (System.Action scene) {
		roots = new List<GameObject>();
		scene();
		foreach (GameObject root in roots) {
			root.SetActive(true);
		}
	}

	/// <summary>
	/// Every scene root goes through here. The tag stays Untagged except for the main camera.
	/// </summary>
	static GameObject Root (string name, string tag = "Untagged") {
		GameObject go = new GameObject(name);
		// Made inactive before any component is added; its children stay inactive in the hierarchy
		// until Build switches it on.
		go.SetActive(false);
		go.tag = tag;
		roots.Add(go);
		return go;
	}

	static GameObject Child (GameObject parent, string name, bool active = true) {
		GameObject go = new GameObject(name);
		// Parenting first and then zeroing localPosition puts each child exactly on its parent.
		// With active false the child stays hidden even after its root is switched on.
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.SetActive(active);
		return go;
	}

	static UILabel Label (GameObject parent, string name, string text, bool active = true) {
		UILabel label = Child(parent, name, active).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static UISprite Picture (GameObject parent, string name, string spriteName, bool active = true) {
		UISprite sprite = Child(parent, name, active).AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		// Each sprite gets its own new atlas object, so no two sprites share one.
		sprite.atlas = new UIAtlas { name = "New Atlas" };
		return sprite;
	}

	/// <summary>
	/// Works for any Object subclass with a public parameterless constructor; only the name is set.
	/// </summary>
	static T Placeholder<T> (string name) where T : Object, new() {
		return new T { name = name };
	}

	static void MenuScene (GameType.GameVersion edition) {
		Root("GameType").AddComponent<GameType>().currentGameVersion = edition;
		Root("LevelUnlocker").AddComponent<LevelUnlocker>();
		HighScoresManager highScores = Root("HighScoresManager").AddComponent<HighScoresManager>();
		Root("CreateHighScore").AddComponent<CreateHighScore>();
		Root("PlayerCurrency").AddComponent<PlayerCurrency>();
		LP_Gems gems = Root("Gems").AddComponent<LP_Gems>();

		GameObject ui = Root("UI");
		// Of the objects under UI, only MenuButtons, Logo and BuyButton start visible; every other
		// one starts hidden.
		GameObject menuButtons = Child(ui, "MenuButtons");
		Label(menuButtons, "Buttons", "Play | High scores | More games | Quit");
		GameObject gameTypes = Child(ui, "GameTypes", false);
		Label(gameTypes, "Buttons", "Campaign | Survival");
		GameObject dificulties = Child(ui, "Dificulties", false);
		Label(dificulties, "Buttons", "Easy | Medium | Hard");
		GameObject levels = Child(ui, "Levels", false);
		Label(levels, "Buttons", "Level1..Level6 | Next | Previous");
		List<GameObject> levelButtons = new List<GameObject>();
		// Level1 to Level6 are added to levelButtons in order, so index 0 is Level1. Each carries
		// its number label and a LevelButtons component wired to three empty and three full star
		// pictures, all visible, plus a hidden checkpoint flag.
		for (int i = 1; i <= 6; i++) {
			UISprite button = Picture(levels, "Level" + i, "button_pannel");
			Label(button.gameObject, "Number", i.ToString());
			LevelButtons stars = button.gameObject.AddComponent<LevelButtons>();
			stars.star1Empty = Picture(button.gameObject, "Star1Empty", "star_empty");
			stars.star1Full = Picture(button.gameObject, "Star1Full", "star_full");
			stars.star2Empty = Picture(button.gameObject, "Star2Empty", "star_empty");
			stars.star2Full = Picture(button.gameObject, "Star2Full", "star_full");
			stars.star3Empty = Picture(button.gameObject, "Star3Empty", "star_empty");
			stars.star3Full = Picture(button.gameObject, "Star3Full", "star_full");
			stars.checkPointFlag = Picture(button.gameObject, "CheckPoint", "flag", false);
			levelButtons.Add(button.gameObject);
		}
		GameObject highscoresPanel = Child(ui, "HighScores", false);
		// The Players object is made under HighScores and handed to HighScoresManager; three rows
		// of empty Name, Rank and Score labels sit beneath it.
		highScores.players = Child(highscoresPanel, "Players");
		for (int i = 1; i <= 3; i++) {
			GameObject row = Child(highScores.players, "Row" + i);
			Label(row, "Name", string.Empty);
			Label(row, "Rank", string.Empty);
			Label(row, "Score", string.Empty);
		}
		GameObject noHighScores = Label(highscoresPanel, "NoHighScores", "No high scores yet", false).gameObject;
		GameObject backButton = Child(ui, "BackButton", false);
		GameObject logo = Child(ui, "Logo");
		GameObject loadingScreen = Child(ui, "LoadingScreen", false);
		UISlider loadSlider = Child(loadingScreen, "LoadSlider").AddComponent<UISlider>();
		GameObject titleFull = Label(ui, "TitleFull", "Full game", false).gameObject;
		GameObject titleFree = Label(ui, "TitleFree", "Free game", false).gameObject;
		GameObject buy = Label(ui, "BuyButton", "Buy the full game").gameObject;
		GameObject welcomeBack = Label(ui, "WelcomeBack", "Welcome back! Here is a gem.", false).gameObject;
		UILabel survivalInfo = Label(ui, "SurvivalInfo", "Finish the campaign to unlock survival", false);

		UILevels uiLevels = Root("UILevels").AddComponent<UILevels>();
		// UILevels receives the same six objects that hold the LevelButtons components.
		uiLevels.levels = levelButtons;

		GameObject environment = Root("EnvironmentController");
		environment.AddComponent<EnvironmentController>();
		// The Environment child sits under the EnvironmentController root, and the game scene
		// builds the same pair again.
		Child(environment, "Environment").AddComponent<Environment>();

		// MainMenu is made after every object it is handed already exists; each field below
		// receives an object built above.
		MainMenu menu = Root("MainMenu").AddComponent<MainMenu>();
		menu.gameTypes = gameTypes;
		menu.dificulties = dificulties;
		menu.mainMenu = menuButtons;
		menu.backButton = backButton;
		menu.highscores = highscoresPanel;
		menu.noHighScores = noHighScores;
		menu.levels = levels;
		menu.logo = logo;
		menu.loadingScreen = loadingScreen;
		menu.gameTitleFull = titleFull;
		menu.gameTitleFree = titleFree;
		menu.environment = environment;
		menu.loadSlider = loadSlider;
		menu.survivalInfo = survivalInfo;
		menu.welcomeBack = welcomeBack;
		menu.buyGameObject = buy;
		menu.gemManager = gems;
	}

	static void TutorialScene () {
		GameObject ui = Root("UI");
		Tutorial tutorial = Root("Tutorial").AddComponent<Tutorial>();
		// Of the seven pages, only Page1 starts visible; the Start button and Info label are
		// visible too.
		tutorial.sprite1 = Picture(ui, "Page1", "tutorial1");
		tutorial.sprite2 = Picture(ui, "Page2", "tutorial2", false);
		tutorial.sprite3 = Picture(ui, "Page3", "tutorial3", false);
		tutorial.sprite4 = Picture(ui, "Page4", "tutorial4", false);
		tutorial.sprite5 = Picture(ui, "Page5", "tutorial5", false);
		tutorial.sprite6 = Picture(ui, "Page6", "tutorial6", false);
		tutorial.sprite7 = Picture(ui, "Page7", "tutorial7", false);
		tutorial.start = Label(ui, "StartButton", "Start").gameObject;
		tutorial.info = Label(ui, "Info", "Swipe or press Next");
	}

	static void GameScene () {
		// The MainCamera tag lets main-camera lookups by tag find it. At z -20 it sits behind the
		// player at -10 and the scene plane at 0.
		GameObject cameraObject = Root("Main Camera", "MainCamera");
		cameraObject.transform.position = new Vector3(0, 0, -20);
		Camera camera = cameraObject.AddComponent<Camera>();
		// With orthographic size 13.2 and aspect 1.6, the view is 26.4 units high and 42.24 wide.
		// NGUITools.GetWorldCorners therefore returns x from -21.12 to 21.12 and y from -13.2 to
		// 13.2 around the camera.
		camera.orthographicSize = 13.2f;
		camera.aspect = 1.6f;
		cameraObject.AddComponent<CamerScaleForDevice>();

		LP_Gems gems = Root("Gems").AddComponent<LP_Gems>();
		GameObject bonusesPool = Root("Bonuses Pool");
		GameObject projectilesPool = Root("Projectiles Pool");

		GameObject joysticks = Root("Joysticks");
		// The two dual-stick joysticks sit 150 units in from opposite lower corners.
		// SingleJoystick keeps the default LowerLeft anchor and zero offset. All three read the
		// one static stick position, each scaled by its own speed, which is one by default.
		EasyJoystick rightLeft = Child(joysticks, "RightLeftJoystick").AddComponent<EasyJoystick>();
		rightLeft.JoyAnchor = EasyJoystick.JoystickAnchor.LowerRight;
		rightLeft.JoystickPositionOffset = new Vector2(-150, 150);
		EasyJoystick upDown = Child(joysticks, "UpDownJoystick").AddComponent<EasyJoystick>();
		upDown.JoyAnchor = EasyJoystick.JoystickAnchor.LowerLeft;
		upDown.JoystickPositionOffset = new Vector2(150, 150);
		EasyJoystick single = Child(joysticks, "SingleJoystick").AddComponent<EasyJoystick>();

		GameObject hud = Root("HUD");
		// The HP bar is a slider and is later given to PlayerStats as hpLabel.
		UISlider hpBar = Child(hud, "HpBar").AddComponent<UISlider>();
		UILabel scoreLabel = Label(hud, "Score", string.Empty);
		UILabel bonusLabel = Label(hud, "Multiplier", string.Empty);

		// The in-game panels for a 1.6 screen, handed to LevelManager by AspectRatioManager.
		GameObject ui = Root("UI");
		// The layout starts hidden, and the panels made from here down to CurrencyLabel hang
		// inside it, so none of them shows until it is switched on.
		GameObject layout = Child(ui, "Layout 1.6", false);
		UIMenuContainer panels = layout.AddComponent<UIMenuContainer>();
		panels.pauseButton = Child(layout, "PauseButton");
		// The pause button carries a 3D BoxCollider, while the player and the prefabs use 2D
		// colliders.
		panels.pauseButton.AddComponent<BoxCollider>();
		panels.gameFinished = Label(layout, "GameFinished", "Campaign finished!", false).gameObject;
		panels.pausePannel = Label(layout, "PausePanel", "Resume | Options | Recording | Quit", false).gameObject;
		panels.optionsPannel = Label(layout, "OptionsPanel", "Theme | Controls | Audio | Back", false).gameObject;
		panels.audioPannel = Child(layout, "AudioPanel", false);
		UISlider effects = Child(panels.audioPannel, "EffectsSlider").AddComponent<UISlider>();
		// Both audio sliders start at full value; AudioManager receives them further down.
		effects.value = 1f;
		UISlider music = Child(panels.audioPannel, "MusicSlider").AddComponent<UISlider>();
		music.value = 1f;
		panels.gameOver = Label(layout, "GameOver", "New high score! Your name:", false).gameObject;
		// With a UIInput added, show prints this object as input= rather than its label text,
		// because Describe checks UIInput first; the type command writes the entered name here.
		panels.gameOver.AddComponent<UIInput>();
		panels.gameOverCampaign = Label(layout, "GameOverCampaign", "Try again for a gem?", false).gameObject;
		panels.nextLevelCampaignPannel = Child(layout, "NextLevelPanel", false);
		panels.nextLevelCampaignLabel = Label(panels.nextLevelCampaignPannel, "NextLevelLabel", string.Empty);
		panels.areYouSure = Label(layout, "AreYouSure", "Are you sure?", false).gameObject;
		panels.campaign = Child(layout, "Campaign", false);
		panels.currentLevel = Label(panels.campaign, "LevelLabel", string.Empty);
		panels.survival = Label(layout, "Survival", "Survival", false).gameObject;
		panels.currentCurrency = Label(layout, "CurrencyLabel", string.Empty);
		// The next-level panel also holds the end-of-level stars built further down.
		GameObject stars = panels.nextLevelCampaignPannel;

		GameObject gameOverPanel = Label(ui, "GameOverPanel", "Game over | Continue for a gem | Menu", false).gameObject;
		GameObject gameOverCampaign2 = Label(ui, "GameOverCampaign2", "Game over | Try again", false).gameObject;
		GameObject tryAgain = Child(ui, "TryAgainButton", false);
		GameObject watchAd = Label(ui, "WatchAdButton", "Watch an ad for a gem", false).gameObject;
		GameObject joysticksPanel = Child(ui, "JoysticksPanel", false);
		// The two handedness pictures are visible themselves but sit inside the hidden
		// JoysticksPanel.
		UISprite normalJoystick = Picture(joysticksPanel, "NormalJoystick", "Handed");
		UISprite revertedJoystick = Picture(joysticksPanel, "RevertedJoystick", "handed2alpha");
		GameObject recordingPanel = Child(ui, "RecordingPanel", false);
		UIToggle t1 = Child(recordingPanel, "Toggle1").AddComponent<UIToggle>();
		GameObject recordingPanel2 = Child(ui, "RecordingPanel2", false);
		UIToggle t2 = Child(recordingPanel2, "Toggle2").AddComponent<UIToggle>();
		GameObject recordingInfo = Label(ui, "RecordingInfoPanel", "Recording info", false).gameObject;
		GameObject recordingInfo2 = Label(ui, "RecordingInfoPanel2", "Recording info", false).gameObject;
		GameObject checkPointFlag = Picture(ui, "CheckPointFlag", "flag", false).gameObject;
		// These are two separate prompt objects, each with its own AdValue label. The first goes
		// to both LevelManager and LP_AdColony, the second only to LP_AdColony.
		LP_InterfataReclama prompt = Child(ui, "AdPrompt", false).AddComponent<LP_InterfataReclama>();
		prompt.adValue = Label(prompt.gameObject, "AdValue", string.Empty);
		LP_InterfataReclama done = Child(ui, "AdDone", false).AddComponent<LP_InterfataReclama>();
		done.adValue = Label(done.gameObject, "AdValue", string.Empty);

		GameObject audio = Root("AudioManager");
		AudioManager audioManager = audio.AddComponent<AudioManager>();
		audioManager.effectsSlider = effects;
		audioManager.musicSlider = music;
		// The music and movement sources sit on child objects of AudioManager; every clip is a
		// named empty asset.
		audioManager.music = Child(audio, "Music").AddComponent<AudioSource>();
		audioManager.movement = Child(audio, "Movement").AddComponent<AudioSource>();
		audioManager.normalShipShoot = Placeholder<AudioClip>("normalShipShoot");
		audioManager.mineShipShoot = Placeholder<AudioClip>("mineShipShoot");
		audioManager.sniperShipShoot = Placeholder<AudioClip>("sniperShipShoot");
		audioManager.teleportShipShoot = Placeholder<AudioClip>("teleportShipShoot");
		audioManager.shipHit = Placeholder<AudioClip>("shipHit");
		audioManager.shipHit2 = Placeholder<AudioClip>("shipHit2");
		audioManager.explosionDeath = Placeholder<AudioClip>("explosionDeath");
		audioManager.explosionDeath2 = Placeholder<AudioClip>("explosionDeath2");
		audioManager.powerUpPlus = Placeholder<AudioClip>("powerUpPlus");
		audioManager.powerUpMinus = Placeholder<AudioClip>("powerUpMinus");
		audioManager.powerUpShield = Placeholder<AudioClip>("powerUpShield");

		AspectRatioManager ratio = Root("AspectRatioManager").AddComponent<AspectRatioManager>();
		ratio.debug = Label(ratio.gameObject, "Ratio", string.Empty);
		// AspectRatioManager receives the 1.6 layout as three, and a Ratio label under its own
		// object as debug.
		ratio.three = layout;

		GameObject levelManagerObject = Root("LevelManager");
		LevelManager levelManager = levelManagerObject.AddComponent<LevelManager>();
		levelManager.gemManager = gems;
		levelManager.watchAdButton = watchAd;
		levelManager.bonusesPoolObject = bonusesPool;
		levelManager.projectilesPoolObject = projectilesPool;
		// Theme 1 and dual-joystick control here agree with the visible Theme1UI and the enabled
		// DualJoystickMovement set below.
		levelManager.gameTheme = LevelManager.Theme.theme1;
		levelManager.gameControll = LevelManager.Controll.dualJoystick;
		levelManager.rightLeftJoystick = rightLeft;
		levelManager.upDownJoystick = upDown;
		levelManager.joysticks = joysticks;
		levelManager.joysticksPanel = joysticksPanel;
		levelManager.normalJoystick = normalJoystick;
		levelManager.revertedJoystick = revertedJoystick;
		levelManager.gameOverPanel = gameOverPanel;
		levelManager.gameOverCampaign2 = gameOverCampaign2;
		levelManager.tryAgainButton = tryAgain;
		levelManager.RecordingPanel = recordingPanel;
		levelManager.RecordingPanel2 = recordingPanel2;
		levelManager.t1 = t1;
		levelManager.t2 = t2;
		levelManager.recordingInfoPanel = recordingInfo;
		levelManager.recordingInfoPanel2 = recordingInfo2;
		levelManager.checkPointFlag = checkPointFlag;
		levelManager.interfataReclama = prompt.gameObject;

		GameObject player = Root("Player");
		// At z -10 the player lies between the camera and the scene plane. Its off-origin position
		// makes show print it with an @ position.
		player.transform.position = new Vector3(0, 0, -10);
		DualJoystickMovement dual = player.AddComponent<DualJoystickMovement>();
		dual.playerRotationSpeed = 10;
		dual.rightLeftJoystick = rightLeft;
		dual.upDownJoystick = upDown;
		SingleJoystickMovement singleMovement = player.AddComponent<SingleJoystickMovement>();
		// SingleJoystickMovement starts disabled and reads SingleJoystick through both es and es2,
		// while DualJoystickMovement stays enabled.
		singleMovement.enabled = false;
		singleMovement.playerSpeed = -13;
		singleMovement.playerRotationSpeed = 10;
		singleMovement.es = single;
		singleMovement.es2 = single;
		PlayerStats stats = player.AddComponent<PlayerStats>();
		// The player's collider is a 1.5 by 1.5 box; the sprite and its animator sit on a separate
		// child.
		player.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 1.5f);
		GameObject playerSprite = Child(player, "PlayerSprite");
		playerSprite.AddComponent<tk2dSprite>();
		playerSprite.AddComponent<tk2dSpriteAnimator>();
		stats.glow = Child(player, "Glow");
		// The glow starts visible and the shield hidden.
		stats.invulnerableObject = Child(player, "Shield", false);
		stats.invulnerableObject.AddComponent<tk2dSpriteAnimator>();
		stats.hpLabel = hpBar;
		stats.scoreLabel = scoreLabel;
		stats.bonusLabel = bonusLabel;

		EndLevelStars endStars = Root("EndLevelStars").AddComponent<EndLevelStars>();
		// Of the end-of-level stars, the full ones start hidden and the empty ones visible, all
		// inside the next-level panel.
		endStars.star1Full = Picture(stars, "Star1Full", "star_full", false).gameObject;
		endStars.star1Empty = Picture(stars, "Star1Empty", "star_empty").gameObject;
		endStars.star2Full = Picture(stars, "Star2Full", "star_full", false).gameObject;
		endStars.star2Empty = Picture(stars, "Star2Empty", "star_empty").gameObject;
		endStars.star3Full = Picture(stars, "Star3Full", "star_full", false).gameObject;
		endStars.star3Empty = Picture(stars, "Star3Empty", "star_empty").gameObject;

		GameAds gameAds = Root("GameAds").AddComponent<GameAds>();
		LP_AdsManager adsManager = Root("AdsManager").AddComponent<LP_AdsManager>();
		LP_AdColony adColony = Root("AdColony").AddComponent<LP_AdColony>();
		adColony.AdInterface = prompt.gameObject;
		adColony.AdInterfaceDone = done.gameObject;
		// The AdColony class in this document reports a video only for zones passed to its
		// Configure, so these strings matter only if they are passed there.
		adColony.version = "1.0";
		adColony.androidAppId = "app";
		adColony.androidZone1 = "video";
		adColony.androidZone2 = "video2";
		adColony.androidv4vc = "rewarded";
		adColony.gemsManager = gems;
		adColony.adsManager = adsManager;
		// LP_AdColony is the only messenger in the ads manager's list.
		adsManager.adMessagers = new List<LP_AdsMessager> { adColony };
		gameAds.adsManager = adsManager;
		gameAds.gemManager = gems;
		// LevelManager's adsManager is the GameAds component, which itself holds the
		// LP_AdsManager.
		levelManager.adsManager = gameAds;

		// Prefabs stay under an inactive holder; ShipManager and the ships copy them.
		GameObject prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		// The prefab children are themselves active, but they stay inactive in the hierarchy under
		// the inactive holder.
		GameObject projectile = Child(prefabs, "Projectile");
		projectile.tag = "Enemy";
		projectile.AddComponent<ProjectileStats>();
		projectile.AddComponent<tk2dSprite>();
		projectile.AddComponent<tk2dSpriteAnimator>();
		// Projectiles are tagged Enemy and bonuses Bonus, and both use 2D colliders.
		projectile.AddComponent<CircleCollider2D>().radius = 0.3f;
		Child(projectile, "Trail1").AddComponent<TrailRenderer>();
		Child(projectile, "Trail2").AddComponent<TrailRenderer>();
		GameObject bonus = Child(prefabs, "Bonus");
		bonus.tag = "Bonus";
		bonus.AddComponent<BonusClass>();
		bonus.AddComponent<tk2dSpriteAnimator>();
		bonus.AddComponent<BoxCollider2D>();
		GameObject ship = Child(prefabs, "Ship");
		GameObject body = Child(ship, "ShipBody");
		ShipStats shipStats = body.AddComponent<ShipStats>();
		// The ship body's ShipStats holds the projectile and bonus prefabs, not copies of them.
		shipStats.projectile = projectile;
		shipStats.bonus = bonus;
		body.AddComponent<tk2dSprite>();
		body.AddComponent<tk2dSpriteAnimator>();
		body.AddComponent<BoxCollider2D>();
		body.AddComponent<FollowPlayer>();
		GameObject turret = Child(body, "Turret");
		turret.AddComponent<SpriteRenderer>();
		for (int i = 0; i < 3; i++) {
			// Every ancestor sits at the origin, so world position equals local position. For i =
			// 0, 1 and 2 the three shooting points land at y -0.5, 0 and 0.5, all at x 1.2.
			Child(turret, "ShootingPoint" + i).transform.position = new Vector3(1.2f, 0.5f * (i - 1), 0);
		}

		// ShipManager receives the outer Ship object, not ShipBody.
		Root("ShipManager").AddComponent<ShipManager>().ship = ship;

		GameObject background = Root("Background");
		background.AddComponent<SpriteRenderer>();
		Background backgroundTheme = background.AddComponent<Background>();
		backgroundTheme.background1 = Placeholder<Sprite>("background1");
		backgroundTheme.background2 = Placeholder<Sprite>("background2");
		GameObject themeSwitcher = Root("UIThemeSwitcher");
		UIThemeSwitcher switcher = themeSwitcher.AddComponent<UIThemeSwitcher>();
		switcher.theme1 = Label(themeSwitcher, "Theme1UI", "theme1").gameObject;
		// Theme1UI starts visible and Theme2UI hidden.
		switcher.theme2 = Label(themeSwitcher, "Theme2UI", "theme2", false).gameObject;
		GameObject environment = Root("EnvironmentController");
		environment.AddComponent<EnvironmentController>();
		Child(environment, "Environment").AddComponent<Environment>();
		GameObject decoration = Root("Decoration");
		// Decoration sits at (5, 5, 0), so show prints its position.
		decoration.transform.position = new Vector3(5, 5, 0);
		decoration.AddComponent<SpriteFollow>();
		GameObject frames = Root("FrameCounter");
		FrameCounter counter = frames.AddComponent<FrameCounter>();
		counter.fps = Label(frames, "Fps", string.Empty);
		counter.drops = Label(frames, "Drops", string.Empty);

		GameObject buttons = Root("Buttons");
		Child(buttons, "UpButton").AddComponent<UpButton>();
		Child(buttons, "DownButton").AddComponent<DownButton>();
		Child(buttons, "LeftButton").AddComponent<LeftButton>();
		Child(buttons, "RightButton").AddComponent<RightButton>();
		GameObject held = Child(buttons, "HeldButton");
		held.AddComponent<ButtonBehaviour>();
		// The onClick entry stores only the method name BuyHp; the click command also takes a
		// method name and looks it up on the object's scripts.
		held.AddComponent<UIButton>().onClick.Add(new EventDelegate("BuyHp"));

		GameObject sceneObject = Root("SceneObject");
		// The CSV reader and its two example users share one root object.
		sceneObject.AddComponent<CSVStreamReader>();
		sceneObject.AddComponent<ExampleUseCsvSR>();
		sceneObject.AddComponent<TestCSV>();
	}
}
