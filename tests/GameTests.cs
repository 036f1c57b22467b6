/*
 * Runs the game scene as a player would and checks what follows. Each test starts a level with
 * Game, which can take a level, difficulty, edition and play type. Time moves on through Wait,
 * Until or scripted Run commands, and the test then asserts on Player, Level,
 * ShipManager.instance, PlayerPrefs and which named objects are shown. These objects carry state
 * across calls, so a test sets what it relies on, such as the ship pattern or invulnerability,
 * before the Wait that lets ships spawn or shots land. Invulnerable and Pattern are the two shared
 * setup steps for that.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>
/// What the player does in the game scene (1), each started as a player would from the menu.
/// </summary>
public class GameTests : Play {

	/// <summary>
	/// A large InvulnerableTime keeps enemy fire from ending tests that run for many simulated
	/// seconds; the hit test shows that a positive value blocks damage and -1 lets it through.
	/// </summary>
	static void Invulnerable () {
		Player.InvulnerableTime = 1000;
	}

	/// <summary>
	/// Replaces the list of ship colours still to spawn. The spawner consumes levelPatternInts one
	/// entry per ship (9 becomes 8 after the first spawn), so the next ships take these colours.
	/// The colour test pairs 1 blue, 2 green, 3 brown, 4 purple and 5 yellow.
	/// </summary>
	static void Pattern (params int[] colours) {
		ShipManager.instance.levelPatternInts.Clear();
		ShipManager.instance.levelPatternInts.AddRange(colours);
	}

	[Fact]
	public void A_level_starts_with_its_mode_checkpoint_ships_and_speeds () {
		// Medium level 4 pins the per-level tuning: 10 colour-1 and 14 colour-2 ships in the
		// pattern, plus the player and blue ship speeds. A change to level data fails here first.
		Game(4, GameType.Dificulty.medium);
		Assert.True(Shown("Campaign"));
		Assert.False(Shown("Survival"));
		Assert.Equal("Level: 4", Get<UILabel>("LevelLabel").text);
		Assert.True(Shown("CheckPointFlag"));
		Assert.True(LevelUnlocker.instance.IsLevelAvaible(3, GameType.Dificulty.medium));
		List<int> ships = ShipManager.instance.levelPatternInts;
		Assert.Equal(10, ships.FindAll(c => c == 1).Count);
		Assert.Equal(14, ships.FindAll(c => c == 2).Count);
		// playerSpeed is negative here and is -13.15 on level 2, so its magnitude grows with the
		// level. Both speeds are compared to three decimal places.
		Assert.Equal(-17.6f, Player.movement.playerSpeed, 3);
		Assert.Equal(5.6f, BlueShip.speed, 3);
	}

	[Fact]
	public void A_ship_comes_from_an_edge_to_a_free_grid_cell_each_cooldown () {
		// With no arguments, Game starts easy level 1, as the finished-level and recording tests
		// show, and its pattern holds 9 ships.
		Game();
		Assert.Equal(9, ShipManager.instance.levelPatternInts.Count);
		// Just past the roughly one second cooldown, one ship exists, one pattern entry is used
		// and one free cell is taken: 119 free cells drop to 118, then to 117 after the second
		// ship.
		Wait(1.05f);
		Assert.Single(Level.registeredObjects);
		Assert.Equal(8, ShipManager.instance.levelPatternInts.Count);
		Assert.Equal(118, ShipManager.instance.matrix.Count);
		ShipStats ship = Ship(ShipStats.ShipType.blue);
		Vector3 at = ship.transform.position;
		// A new ship appears outside the field, beyond x 19 or y 9, and flies in to its cell.
		Assert.True(Mathf.Abs(at.x) > 19 || Mathf.Abs(at.y) > 9);
		// Ships are pooled: the ship object sits under a parent, which sits under the blue pool
		// object.
		Assert.Equal("Blue Ships Pool", ship.transform.parent.parent.name);
		Vector3 cell = ship.myPosition;
		// Cells lie on even coordinates from -16 to 16 and from -6 to 6. That gives 17 columns by
		// 7 rows, or 119 cells, which is the free-cell count before any spawn.
		Assert.True(cell.x % 2 == 0 && cell.x >= -16 && cell.x <= 16 && cell.y % 2 == 0 && cell.y >= -6 && cell.y <= 6);
		Wait(1);
		Assert.Equal(2, Level.registeredObjects.Count);
		Assert.Equal(117, ShipManager.instance.matrix.Count);

		// Hard level 1 sends 27 blue ships, here all before any is shot down.
		Reload(1, GameType.Dificulty.hard);
		// A 0.05 s cooldown lets all 27 ships appear within the 3 s wait (27 × 0.05 = 1.35 s), so
		// the grid and pool must take a full hard wave without logging errors.
		ShipManager.instance.instantiateCd = 0.05f;
		Wait(3);
		Assert.Empty(Host.Errors);
		Assert.Equal(27, Level.registeredObjects.Count);
	}

	[Fact]
	public void Each_colour_of_ship_moves_and_fires_as_its_class_says () {
		// Hard difficulty is chosen because the blue ship's big shot comes from myProjectiles2,
		// which the message ties to hard.
		Game(1, GameType.Dificulty.hard);
		Invulnerable();
		// Sets a one-colour pattern and waits past a cooldown, so exactly one ship of that colour
		// appears. Each ship except purple is killed before the next spawn so the next lookup
		// finds the new ship.
		ShipStats Spawn (int colour, ShipStats.ShipType type) {
			Pattern(colour);
			Wait(1.1f);
			return Ship(type);
		}
		BlueShip blue = Spawn(1, ShipStats.ShipType.blue).GetComponent<BlueShip>();
		// The projectile lists are pools that fired shots return to, as the homing test shows. A
		// falling count therefore means a shot left the pool. Until waits for the condition up to
		// the given limit.
		Assert.True(Until(() => blue.myProjectiles2.Count < 2, 25), "blue fires its BIG shot on hard");
		Assert.True(blue.GetComponent<FollowPlayer>().enabled);
		blue.GetComponent<ShipStats>().Die();

		GreenShip green = Spawn(2, ShipStats.ShipType.green).GetComponent<GreenShip>();
		Assert.True(Until(() => green.myProjectiles.Count < 5, 15), "green fires");
		// Green leaves its grid cell, so its distance from myPosition grows past one unit.
		Assert.True(Until(() => (green.transform.position - green.GetComponent<ShipStats>().myPosition).magnitude > 1, 5), "green moves on");
		green.GetComponent<ShipStats>().Die();

		BrownShip brown = Spawn(3, ShipStats.ShipType.brown).GetComponent<BrownShip>();
		Assert.True(Until(() => brown.myProjectiles.Count <= 2, 15), "brown fires a ring of three");
		Vector2 moved = brown.transform.position - brown.GetComponent<ShipStats>().myPosition;
		// After firing, brown's position no longer equals its cell, which is how the teleport is
		// detected.
		Assert.True(moved.x != 0 || moved.y != 0, "and teleports");
		brown.GetComponent<ShipStats>().Die();

		PurpleShip purple = Spawn(4, ShipStats.ShipType.purple).GetComponent<PurpleShip>();
		// Purple empties its whole pool and then its own component is disabled.
		Assert.True(Until(() => purple.myProjectiles.Count == 0, 20), "purple fires a ring of six");
		Assert.False(purple.enabled);

		YellowShip yellow = Spawn(5, ShipStats.ShipType.yellow).GetComponent<YellowShip>();
		Assert.True(Until(() => yellow.myProjectiles.Count <= 2, 15), "yellow fires two straight shots");
		Assert.True(yellow.GetComponent<FollowPlayer>().enabled);
		// Yellow uses two pools: myProjectiles for the straight shots and myProjectiles2 for the
		// homing one. It also has FollowPlayer enabled.
		Assert.True(Until(() => yellow.myProjectiles2.Count < 5, 6), "then a homing one");
	}

	[Fact]
	public void Projectiles_home_or_fly_straight_then_explode_and_go_back_to_their_ship () {
		Game();
		Invulnerable();
		// Two cooldowns in the 2 s wait give one blue and one yellow ship.
		Pattern(1, 5);
		Wait(2);
		BlueShip blue = Ship(ShipStats.ShipType.blue).GetComponent<BlueShip>();
		YellowShip yellow = Ship(ShipStats.ShipType.yellow).GetComponent<YellowShip>();
		Assert.True(Until(() => yellow.myProjectiles.Count < 4, 15));
		GameObject straight = Level.registeredObjects.Find(o => o.GetComponent<YellowProjectile>() != null);
		Vector3 a = straight.transform.position;
		Wait(0.1f);
		Vector3 b = straight.transform.position;
		Wait(0.1f);
		Vector3 c = straight.transform.position;
		// Three samples 0.1 s apart. The 2D cross product of the two steps is zero only when the
		// steps are parallel, so the shot flies straight. For example, steps (1,2) and (1,2) give
		// 1·2 − 2·1 = 0.
		Assert.Equal(0, (b - a).x * (c - b).y - (b - a).y * (c - b).x, 2);

		Assert.True(Until(() => blue.myProjectiles.Count < 5, 15));
		GameObject homing = Level.registeredObjects.Find(o => o.GetComponent<BlueProjectile>() != null);
		ProjectileStats shot = homing.GetComponent<ProjectileStats>();
		// A homing shot gets closer to the player within 0.2 s.
		float before = (homing.transform.position - Player.transform.position).magnitude;
		Wait(0.2f);
		Assert.True((homing.transform.position - Player.transform.position).magnitude < before);
		// A dead shot plays the explosion clip, deactivates within about a second, and the same
		// object is back in blue.myProjectiles, so shots are reused.
		Assert.True(Until(() => shot.dead, 8));
		Assert.Equal("explosion_projectile", homing.GetComponent<tk2dSpriteAnimator>().clipName);
		Assert.True(Until(() => !homing.activeSelf, 1.1f));
		Assert.Contains(homing, blue.myProjectiles);
	}

	[Fact]
	public void The_sticks_move_the_player_within_the_field_and_the_single_stick_after_a_change () {
		Game();
		// Full right stick for 0.5 s moves 6.5 units, which is 13 units per second.
		Run("stick 1 0", "wait 0.5");
		Assert.Equal(6.5f, Player.transform.position.x, 1);
		Assert.True(AudioManager.instance.playerIsMoving);
		Run("stick 1 1", "wait 0.5");
		// A diagonal stick covers the same 6.5 units split over both axes, 6.5/√2 ≈ 4.6 each, so
		// diagonal movement is normalised.
		Assert.Equal(6.5f + 13 * 0.5f / Mathf.Sqrt(2), Player.transform.position.x, 1);
		Assert.Equal(13 * 0.5f / Mathf.Sqrt(2), Player.transform.position.y, 1);
		Run("stick 1 0", "wait 3");
		// Three seconds at 13 units per second would pass x 40, but x stops between 19 and 19.3,
		// the right edge of the field.
		Assert.InRange(Player.transform.position.x, 19, 19.3f);
		Run("stick 0 0", "wait 0.1");
		Assert.False(AudioManager.instance.playerIsMoving);

		// ChangeControll swaps which of the two movement components on Player is enabled. The
		// single stick moves at the same 13 units per second.
		Run("click LevelManager ChangeControll");
		Assert.True(Get<SingleJoystickMovement>("Player").enabled);
		Assert.False(Get<DualJoystickMovement>("Player").enabled);
		float x = Player.transform.position.x;
		Run("stick -1 0", "wait 0.5");
		Assert.Equal(x - 6.5f, Player.transform.position.x, 1);
		// The stick is still held, but a paused game leaves the position unchanged.
		Run("click LevelManager PauseGame", "wait 0.5");
		Assert.Equal(x - 6.5f, Player.transform.position.x, 1);
		Run("click LevelManager PauseGame");
		// The stick is released before switching back, so no held input carries over.
		Run("stick 0 0", "click LevelManager ChangeControll");
		Assert.False(Get<SingleJoystickMovement>("Player").enabled);
		Assert.True(Get<DualJoystickMovement>("Player").enabled);
	}

	[Fact]
	public void A_hit_costs_hp_and_the_multiplier_unless_shielded_and_zero_hp_ends_the_game () {
		Game();
		Player.bonusMultiplier = 5;
		// One shot on the player costs 2 hp (100 to 98), resets a multiplier of 5 to 1, and marks
		// the shot dead.
		ProjectileStats shot = Shot(Player.transform.position);
		Wait(0);
		Assert.Equal(98, Player.currentHp);
		Assert.Equal(1, Player.bonusMultiplier);
		Assert.True(shot.dead);

		// A positive InvulnerableTime blocks the next hit, so hp stays at 98.
		Player.InvulnerableTime = 5;
		Wait(0);
		Shot(Player.transform.position);
		Wait(0);
		Assert.Equal(98, Player.currentHp);

		// With invulnerability ended and 2 hp left, one 2 hp hit reaches zero. The player
		// explodes, and about a second later the campaign game-over panel appears with time
		// stopped.
		Player.InvulnerableTime = -1;
		Player.currentHp = 2;
		Wait(0);
		Shot(Player.transform.position);
		Wait(0);
		Assert.Equal("explosion_player", Player.currentAnimation.clipName);
		Wait(1.1f);
		Assert.True(Shown("GameOverCampaign2"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void Shots_hurt_ships_after_a_quarter_second_and_a_kill_scores_and_frees_ship_and_cell () {
		Game();
		Wait(1.1f);
		ShipStats ship = Ship(ShipStats.ShipType.blue);
		Shot(ship.transform.position);
		Wait(0);
		Assert.Equal(2, ship.currentHp);

		// These shots are made far from the ship at the top corners and aged 0.3 s, past the
		// quarter second the test name gives, before being moved onto it. Two hits take it from 2
		// to 0 hp.
		ProjectileStats first = Shot(new Vector3(-18, 8, 0));
		ProjectileStats second = Shot(new Vector3(18, 8, 0));
		Wait(0.3f);
		Player.bonusMultiplier = 8;
		first.transform.position = ship.transform.position;
		second.transform.position = ship.transform.position;
		Wait(0);
		Assert.Equal(0, ship.currentHp);
		Assert.Equal("ship1_death", ship.GetComponent<tk2dSpriteAnimator>().clipName);
		// The kill scores 80 with the multiplier at 8, and the multiplier is kept.
		Assert.Equal(80, PlayerStats.score);
		Assert.Equal(8, Player.bonusMultiplier);
		// After the death clip, the ship is inactive and its pool parent is no longer registered.
		// Its cell is free again, giving 119 cells, or 118 if the next ship has already claimed
		// one, hence the two accepted counts.
		Wait(1.2f);
		Assert.False(ship.gameObject.activeInHierarchy);
		Assert.DoesNotContain(ship.transform.parent.gameObject, Level.registeredObjects);
		Assert.Contains(119, new[] { ShipManager.instance.matrix.Count, ShipManager.instance.matrix.Count + 1 });
	}

	[Fact]
	public void Bonuses_heal_hurt_or_shield_for_a_while_and_go_back_to_their_ship () {
		Game();
		Wait(1.1f);
		ShipStats ship = Ship(ShipStats.ShipType.blue);
		// Fakes a drop: it takes the ship's first spare bonus, activates it with its collider,
		// places it, sets its type and registers it with Level. One frame then lets a pickup on
		// the player happen.
		GameObject Drop (BonusClass.BonusType type, Vector3 at) {
			GameObject bonus = ship.myBonuses[0];
			ship.myBonuses.RemoveAt(0);
			bonus.SetActive(true);
			bonus.GetComponent<BoxCollider2D>().enabled = true;
			bonus.transform.position = at;
			bonus.GetComponent<BonusClass>().SetMyType(type);
			Level.AddBonus(bonus);
			Wait(0);
			return bonus;
		}
		GameObject minus = Drop(BonusClass.BonusType.minusHp, Player.transform.position);
		// minusHp costs 5 hp (100 to 95) and switches the bonus to its active clip. plusHp then
		// brings hp back to 100.
		Assert.Equal(95, Player.currentHp);
		Assert.Equal("Bonus_MinusHp_active", minus.GetComponent<tk2dSpriteAnimator>().clipName);
		Drop(BonusClass.BonusType.plusHp, Player.transform.position);
		Assert.Equal(100, Player.currentHp);
		// 0.9 s after pickup, the used bonus is inactive and the ship's list holds 3 again, so
		// picked bonuses return to their ship.
		Wait(0.9f);
		Assert.False(minus.activeSelf);
		Assert.Equal(3, ship.myBonuses.Count);

		Drop(BonusClass.BonusType.shield, Player.transform.position);
		// A shield makes the player invulnerable and shows Shield for about 5 s.
		Assert.True(Player.invulnerable && Shown("Shield"));
		Wait(5.1f);
		Assert.False(Player.invulnerable || Shown("Shield"));

		GameObject left = Drop(BonusClass.BonusType.plusHp, new Vector3(15, 8, 0));
		// A bonus nobody picks up at (15, 8) is still active at 9.5 s and gone by 10.1 s, then it
		// returns to the ship.
		Wait(9.5f);
		Assert.True(left.activeSelf);
		Wait(0.6f);
		Assert.False(left.activeSelf);
		Assert.Equal(3, ship.myBonuses.Count);

		Player.currentHp = 5;
		// minusHp at 5 hp is fatal, like a last shot.
		Drop(BonusClass.BonusType.minusHp, Player.transform.position);
		Assert.Equal("explosion_player", Player.currentAnimation.clipName);
		Wait(1.1f);
		Assert.True(Shown("GameOverCampaign2"));
	}

	[Fact]
	public void A_finished_level_gives_stars_and_a_gem_and_next_level_starts_faster () {
		Game();
		// Key L finishes the level. The result gives 3 stars stored under ELevelStars1 and one
		// gem, with no clip recorded.
		Run("stick 1 0", "wait 0.2", "stick 0 0", "key L");
		Assert.True(Shown("NextLevelPanel") && Shown("Star3Full"));
		Assert.Equal("LEVEL 1 FINISHED!", Get<UILabel>("NextLevelLabel").text);
		Assert.False(Shown("Joysticks"));
		Assert.Equal(3, PlayerPrefs.GetInt("ELevelStars1"));
		Assert.Equal(Consts.startingCurrency + 1, Gems);
		Assert.Null(Everyplay.LastClip);

		// NextLevel resets the player to (0, 0, -10) with full hp, loads level 2's 12-ship pattern
		// and raises the speed magnitude from level 1.
		Run("click LevelManager NextLevel");
		Wait(0);
		Assert.Equal("Level: 2", Get<UILabel>("LevelLabel").text);
		Assert.False(Shown("NextLevelPanel"));
		Assert.Equal(new Vector3(0, 0, -10), Player.transform.position);
		Assert.Equal(100, Player.currentHp);
		Assert.Equal(-13.15f, Player.movement.playerSpeed, 3);
		Assert.Equal(12, ShipManager.instance.levelPatternInts.Count);
	}

	[Fact]
	public void The_campaign_ends_at_level_29_with_gems_and_survival_unlocked () {
		Game(29, GameType.Dificulty.easy, GameType.GameVersion.full);
		Assert.True(LevelUnlocker.instance.IsLevelAvaible(28, GameType.Dificulty.easy));
		// Gems start 2 below Consts.maxLillies and end exactly at it when the last level is
		// finished. The finish also unlocks survival and stops time.
		PlayerPrefs.SetInt("currency", Consts.maxLillies - 2);
		Run("key L");
		Assert.True(Shown("GameFinished"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(Consts.maxLillies, Gems);
		Assert.Equal(1, PlayerPrefs.GetInt("survival"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Survival_waves_follow_on_and_a_game_over_saves_a_high_score () {
		// Survival starts from level argument 0 on hard in the full edition.
		Game(0, GameType.Dificulty.hard, GameType.GameVersion.full, GameType.GamePlayType.survival);
		List<int> wave = ShipManager.instance.levelPatternInts;
		for (int level = 2; level <= 4; level++) {
			// Each pass keeps only the first pattern entry, then UnregisterObject(null) makes the
			// level check for the next wave. CurrentLevel rises by one and a new pattern with more
			// than one entry is loaded.
			wave.RemoveRange(1, wave.Count - 1);
			Level.UnregisterObject(null);
			Assert.Equal(level, Level.CurrentLevel);
			Assert.True(wave.Count > 1);
		}
		// After the loop, key L moves on to wave 5 without pausing, unlike the campaign's
		// next-level panel.
		Run("key L");
		Assert.Equal(5, Level.CurrentLevel);
		Assert.False(Level.gamePaused);
		Assert.Empty(Host.Errors);

		PlayerStats.score = 120;
		Run("click LevelManager GameOver");
		Assert.True(Shown("GameOverPanel") && Shown("GameOver"));
		// ContinueSurvival costs one gem, hides the game-over panel and restarts time.
		Run("click LevelManager ContinueSurvival");
		Assert.Equal(Consts.startingCurrency - 1, Gems);
		Assert.False(Shown("GameOverPanel"));
		Assert.Equal(1, Time.timeScale);

		Run("click LevelManager GameOver");
		Assert.False(Shown("NextLevelPanel"));
		// A typed name with GameFinishedWithHighScore saves the name and the score of 120 in the
		// first high-score slot, then returns to scene 0.
		Run("type GameOver Ann Lee", "click LevelManager GameFinishedWithHighScore");
		Wait(0);
		Assert.Equal(0, Host.Scene);
		Assert.Equal("Ann Lee", PlayerPrefs.GetString("Player0"));
		Assert.Equal(120, PlayerPrefs.GetInt("Score0"));
	}

	[Fact]
	public void Full_edition_retries_for_a_gem_or_an_ad_and_shows_an_ad_every_second_death () {
		Game(3, GameType.Dificulty.easy, GameType.GameVersion.full);
		// Four deaths in a row. Each TryAgain costs one gem, so gems end at startingCurrency − 4,
		// and NextLevelPanel shows on even deaths only.
		for (int death = 1; death <= 4; death++) {
			Player.currentHp = 0;
			Run("click LevelManager GameOver");
			Assert.True(Shown("GameOverCampaign"));
			Assert.Equal(death % 2 == 0, Shown("NextLevelPanel"));
			Run("click LevelManager TryAgain");
			Wait(Commands.Frame);
		}
		Assert.Equal(Consts.startingCurrency - 4, Gems);
		Assert.Equal("Level: 3", Get<UILabel>("LevelLabel").text);

		// With no gems, TryAgain offers WatchAdButton. RunIncentiveAd pays one gem and then loads
		// scene 0.
		PlayerPrefs.SetInt("currency", 0);
		Player.currentHp = 0;
		Run("click LevelManager GameOver", "click LevelManager TryAgain");
		Assert.True(Shown("WatchAdButton"));
		Run("click GameAds RunIncentiveAd");
		Assert.Equal(1, Gems);
		Wait(0);
		Assert.Equal(0, Host.Scene);
	}

	[Fact]
	public void Demo_retries_a_level_for_free () {
		Game(2);
		Player.currentHp = 0;
		Run("click LevelManager GameOver");
		Assert.True(Shown("GameOverCampaign2"));
		Run("click LevelManager TryAgain");
		Wait(Commands.Frame);
		// In the demo, a retry keeps the gem count and the level and restarts time. No panel
		// follows the second death.
		Assert.Equal(Consts.startingCurrency, Gems);
		Assert.Equal("Level: 2", Get<UILabel>("LevelLabel").text);
		Assert.Equal(1, Time.timeScale);
		Player.currentHp = 0;
		Run("click LevelManager GameOver");
		Assert.False(Shown("NextLevelPanel"));
	}

	[Fact]
	public void Pause_options_audio_controls_and_quit () {
		Game();
		Run("click LevelManager PauseGame");
		Assert.True(Shown("PausePanel"));
		Assert.False(Shown("Joysticks"));
		Assert.Equal(0, Time.timeScale);
		// Pausing shows PausePanel, hides the joysticks, stops time and zeroes the joystick speed,
		// so input is ignored.
		Assert.Equal(Vector2.zero, Level.rightLeftJoystick.speed);
		Run("click LevelManager Options", "click LevelManager Audio", "slide MusicSlider 0.4");
		Wait(0);
		Run("click LevelManager BackToOptionsMenu");
		// The slider value is saved when leaving the audio menu. RevertedControll then changes the
		// saved control from 1 to 2 and anchors the stick lower left with a 150 offset.
		Assert.Equal(0.4f, PlayerPrefs.GetFloat("musicVolume"));
		Assert.Equal(1, PlayerPrefs.GetInt("control"));
		Run("click LevelManager ChangeControllOption", "click LevelManager RevertedControll", "click LevelManager BackToOptionsMenu");
		Assert.Equal(2, PlayerPrefs.GetInt("control"));
		Assert.Equal(EasyJoystick.JoystickAnchor.LowerLeft, Level.rightLeftJoystick.JoyAnchor);
		Assert.Equal(150, Level.rightLeftJoystick.JoystickPositionOffset.x);
		Run("click LevelManager BackToMainMenu", "click LevelManager QuitButton");
		Assert.True(Shown("AreYouSure"));
		Run("click LevelManager NegativeQuit");
		Assert.True(Shown("PausePanel"));
		Run("click LevelManager PauseGame");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(Vector2.one, Level.rightLeftJoystick.speed);
		Assert.True(Shown("Joysticks"));
		// Reverse moves the stick to the lower right in game.
		Run("click LevelManager Reverse");
		Assert.Equal(EasyJoystick.JoystickAnchor.LowerRight, Level.rightLeftJoystick.JoyAnchor);

		Run("click LevelManager Exit");
		Wait(0);
		Assert.Equal(0, Host.Scene);
		Run("click MainMenu StartGame");
		Wait(Commands.Frame);
		// After a restart from the menu, the anchor is lower left again, matching the saved
		// control value 2, so the in-game Reverse did not carry over.
		Assert.Equal(EasyJoystick.JoystickAnchor.LowerLeft, Level.rightLeftJoystick.JoyAnchor);
		Assert.Equal("handedalpha - Copy", Level.normalJoystick.spriteName);
	}

	[Fact]
	public void Changing_theme_switches_player_ships_background_ui_and_decorations () {
		Game();
		Wait(1.1f);
		ShipStats ship = Ship(ShipStats.ShipType.blue);
		Run("click LevelManager ChangeTheme");
		// The first ChangeTheme moves the player and ships to theme3 sprites, hides the glow,
		// swaps the background and UI, and hides Environment. The second restores all of them.
		Assert.Equal("theme3_player", Player.currentSprite.spriteName);
		Assert.False(Player.glow.activeSelf);
		Assert.Equal("theme3_ship1", ship.GetComponent<tk2dSprite>().spriteName);
		Assert.Equal("background2", Get<SpriteRenderer>("Background").sprite.name);
		Assert.True(Shown("Theme2UI"));
		Assert.False(Shown("Theme1UI") || Shown("Environment"));
		Run("click LevelManager ChangeTheme");
		Assert.Equal(45, Player.currentSprite.spriteId);
		Assert.Equal("theme2_ship1", ship.GetComponent<tk2dSprite>().spriteName);
		Assert.True(Shown("Theme1UI") && Shown("Environment") && Player.glow.activeSelf);

		// The same ship shot down and sent out again from the front of its pool.
		ship.Die();
		Wait(1.2f);
		// Reflection reads the private BlueShipsPool, so renaming that field breaks this test.
		// Moving the dead ship's parent to the front makes the next blue spawn reuse this ship,
		// which must then follow the current theme.
		List<GameObject> pool = (List<GameObject>)typeof(ShipManager).GetField("BlueShipsPool", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(ShipManager.instance);
		pool.Remove(ship.transform.parent.gameObject);
		pool.Insert(0, ship.transform.parent.gameObject);
		Pattern(1);
		Wait(1.1f);
		Assert.True(ship.gameObject.activeInHierarchy);
		Run("click LevelManager ChangeTheme");
		Assert.Equal("theme3_ship1", ship.GetComponent<tk2dSprite>().spriteName);
	}

	[Fact]
	public void Full_hp_costs_500_points () {
		Game();
		// BuyHp needs 500 points: 499 is refused, and 600 refills hp to 100, leaves 100 points and
		// fills the bar.
		Player.currentHp = 40;
		PlayerStats.score = 499;
		Run("click LevelManager BuyHp");
		Assert.Equal(40, Player.currentHp);
		PlayerStats.score = 600;
		Run("click LevelManager BuyHp");
		Assert.Equal(100, Player.currentHp);
		Assert.Equal(100, PlayerStats.score);
		Assert.Equal(1f, Get<UISlider>("HpBar").value);
	}

	[Fact]
	public void Recording_runs_per_level_pauses_with_the_game_and_keeps_the_clip_details () {
		Game();
		// Recording is switched on from the pause menu and starts with the next level.
		Run("click LevelManager PauseGame", "click LevelManager RecordingMenu");
		Run("toggle Toggle1", "click LevelManager EnabledRecordingClick", "click LevelManager RecordingInfoMenu");
		Assert.True(Shown("RecordingInfoPanel"));
		Run("click LevelManager BackToRecordingMenu");
		Assert.True(Level.t2.value && Shown("RecordingPanel"));
		Run("click LevelManager BackToMainMenu", "click LevelManager PauseGame", "key L", "click LevelManager NextLevel");
		// Recording pauses and resumes with the game. Finishing the level stops it and stores
		// level 2, 3 stars and easy difficulty with the clip.
		Assert.True(Everyplay.IsRecording());
		Run("click LevelManager PauseGame");
		Assert.True(Everyplay.IsPaused());
		Run("click LevelManager PauseGame");
		Assert.False(Everyplay.IsPaused());
		Run("key L");
		Assert.False(Everyplay.IsRecording());
		Assert.Equal(2, Everyplay.LastClip["level"]);
		Assert.Equal(3, Everyplay.LastClip["stars"]);
		Assert.Equal(GameType.Dificulty.easy, Everyplay.LastClip["difficulty"]);

		Level.t2.value = false;
		// With recording turned off, the end screen's second recording panel can replay the last
		// clip, show its info and go back to the next-level panel.
		Run("click LevelManager EnabledRecordingClick2", "click LevelManager PlayLastRecording");
		Assert.False(Level.t1.value || Shown("NextLevelPanel"));
		Assert.True(Shown("RecordingPanel2"));
		Run("click LevelManager RecordingInfoMenu2");
		Assert.True(Shown("RecordingInfoPanel2"));
		Run("click LevelManager BackToRecordingMenu2", "click LevelManager BackToEndLevelScreen");
		Assert.True(Shown("NextLevelPanel"));
	}

	[Fact]
	public void Ads_follow_even_levels_and_the_rewarded_prompt_pays_a_gem_when_accepted () {
		Game(2, GameType.Dificulty.easy, GameType.GameVersion.full);
		Run("key L");
		Assert.True(Shown("NextLevelPanel"));
		Assert.False(Get<LP_AdsManager>("AdsManager").adsRunning);
		int gems = Gems;

		// After level 2 in the full edition, the rewarded prompt offers 1 gem. Declining pays
		// nothing; accepting shows AdDone and adds one gem.
		Run("click AdsManager ShowIncentiveAdLogic");
		Assert.True(Shown("AdPrompt"));
		Assert.Equal("1", Get<LP_InterfataReclama>("AdPrompt").adValue.text);
		Assert.False(Shown("NextLevelPanel"));
		Run("click AdPrompt DeclineReclama");
		Assert.False(Shown("AdPrompt"));
		Assert.Equal(gems, Gems);

		Run("click AdsManager ShowIncentiveAdLogic", "click AdPrompt AcceptReclama");
		Assert.False(Shown("AdPrompt") || Shown("NextLevelPanel"));
		Assert.True(Shown("AdDone"));
		Assert.Equal("1", Get<LP_InterfataReclama>("AdDone").adValue.text);
		Assert.Equal(gems + 1, Gems);
	}

	[Fact]
	public void The_screen_ratio_picks_the_layout_that_hands_its_panels_to_the_level () {
		Game();
		// A 1.6 screen ratio shows Layout 1.6, whose panels and labels are the same objects the
		// level uses.
		Assert.Equal("1.6", Get<UILabel>("Ratio").text);
		Assert.True(Shown("Layout 1.6"));
		UIMenuContainer layout = Get<UIMenuContainer>("Layout 1.6");
		Assert.Same(layout.pausePannel, Level.pausePanel);
		Assert.Same(layout.nextLevelCampaignLabel, Level.nextLevelCampaignLabel);
		Assert.Same(layout.currentLevel, Level.currentLevelLabel);

		// de-DE writes decimals with a comma. Reloading under it must still pick the 1.6 layout.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		Reload(1, GameType.Dificulty.easy);
		Assert.True(Shown("Layout 1.6"));
	}

	[Fact]
	public void The_config_file_is_read_and_keys_t_and_a_read_a_cell_and_the_row () {
		Game();
		Wait(0.1f);
		// The CSV file is read on start. The private magicFindWeapon field, read by reflection,
		// holds 0.5.
		Assert.True(Get<CSVStreamReader>("SceneObject").csvReaded);
		object magic = typeof(ExampleUseCsvSR).GetField("magicFindWeapon", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(Get<ExampleUseCsvSR>("SceneObject"));
		Assert.Equal(0.5f, magic);
		// Key T reads one cell as the string "0.5". Key A reads the whole row and parses its value
		// as a float.
		Run("key T", "key A");
		TestCSV test = Get<TestCSV>("SceneObject");
		Assert.Equal("0.5", test.testString);
		Assert.Equal(0.5f, test.testfloat);
		Assert.Equal(new[] { "MagicFindWeapons", "0.5" }, test.testArray);

		// Under de-DE the cell "0.5" must still parse as 0.5, not fail or become 5.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		Run("key A");
		Assert.Equal(0.5f, test.testfloat);
	}

	[Fact]
	public void Debug_keys_raise_the_level_rebuild_the_pattern_and_clear_the_wave () {
		Game();
		// J raises testCurrentLevel to 2, K rebuilds the pattern with 21 entries, and L empties it
		// and ends the level.
		Run("key J");
		Assert.Equal(2, ShipManager.instance.testCurrentLevel);
		Run("key K");
		Assert.Equal(21, ShipManager.instance.levelPatternInts.Count);
		Run("key L");
		Assert.Empty(ShipManager.instance.levelPatternInts);
		Assert.True(Shown("NextLevelPanel"));
	}

	[Fact]
	public void The_frame_counter_shows_fps_and_counts_slow_frames () {
		Game();
		Wait(0.2f);
		// At the steady step rate the counter shows 60 fps and no drops. One 0.1 s step is counted
		// as one drop.
		Assert.Equal("60 fps", Get<UILabel>("Fps").text.Trim());
		Assert.Equal("0 drops", Get<UILabel>("Drops").text.Trim());
		Host.Step(0.1f);
		Wait(0);
		Assert.Equal("1 drops", Get<UILabel>("Drops").text.Trim());
	}

	[Fact]
	public void Held_buttons_follow_press_and_release () {
		Game();
		foreach (string name in new[] { "UpButton", "DownButton", "LeftButton", "RightButton", "HeldButton" }) {
			// The second component of each object is taken as its button script. buttonDown is
			// read by reflection because the script type differs per button.
			MonoBehaviour button = (MonoBehaviour)Host.Components(Find(name))[1];
			System.Reflection.FieldInfo held = button.GetType().GetField("buttonDown");
			Run("press " + name + " down");
			Assert.True((bool)held.GetValue(button), name);
			Run("press " + name + " up");
			Assert.False((bool)held.GetValue(button), name);
		}
	}

	[Fact]
	public void Decorations_drift_face_the_player_and_the_camera_keeps_its_aspect () {
		Menu();
		// With the tutorial marked done, loading scene 1 goes straight to the game. The aspect
		// forced to 2 is back at 1.6 within 10 s.
		PlayerPrefs.SetInt("tutorialDone", 1);
		Host.LoadScene(1);
		Camera.main.aspect = 2;
		Wait(10);
		Assert.Equal(1.6f, Camera.main.aspect);
		Vector3 drift = Find("Environment").transform.position;
		// Environment has drifted away from the origin but stays within 3 units on each axis.
		Assert.True(drift.magnitude > 0 && Mathf.Abs(drift.x) <= 3 && Mathf.Abs(drift.y) <= 3);
		Transform decoration = Find("Decoration").transform;
		Assert.True(decoration.localScale.x > 0);
		// Moving the player to x 10 flips the decoration's x scale from positive to negative, so
		// it turns to face the player.
		Player.transform.position = new Vector3(10, 0, -10);
		Wait(0);
		Assert.True(decoration.localScale.x < 0);
	}

	[Fact]
	public void Coins_start_from_the_saved_balance_and_are_paid_one_at_a_time () {
		PlayerPrefs.SetInt("currency", 1);
		Menu();
		PlayerCurrency coins = PlayerCurrency.instance;
		Assert.Equal(1, coins.CurrentCurrency);
		// With a saved balance of 1, the first Pay succeeds and the second fails at zero.
		// AddCurrency brings it back to 1.
		Assert.True(coins.Pay());
		Assert.False(coins.Pay());
		coins.AddCurrency();
		Assert.Equal(1, coins.CurrentCurrency);
	}

	[Fact]
	public void Volumes_are_restored_and_follow_the_sliders_and_the_movement_sound_follows_the_player () {
		PlayerPrefs.SetFloat("musicVolume", 0.3f);
		PlayerPrefs.SetFloat("soundsVolume", 0.6f);
		Game();
		AudioManager audio = AudioManager.instance;
		// Saved volumes are applied on start. A slider change reaches effectsVolume after one
		// frame, and the movement sound is enabled only while the stick moves the player.
		Assert.Equal(0.3f, audio.music.volume);
		Assert.Equal(0.6f, audio.effectsSlider.value);
		audio.effectsSlider.value = 0.2f;
		Wait(0);
		Assert.Equal(0.2f, audio.effectsVolume);
		Run("stick 1 0", "wait 0.1");
		Assert.True(audio.movement.enabled);
		Run("stick 0 0", "wait 0.1");
		Assert.False(audio.movement.enabled);
	}
}
