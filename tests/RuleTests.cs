/*
 * Each test loads the menu through the Play helpers, and usually the game scene too, then drives
 * the game's singletons directly (ship patterns and grid, player damage, stars and unlocks, high
 * scores, ad rotation, the CSV reader) and asserts the result. Saved progress lives in PlayerPrefs
 * and the damage constants are static, so the Play constructor resets both before every test and
 * the tests run one at a time.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the game rests on, related cases grouped.
/// </summary>
public class RuleTests : Play {

	/// <summary>
	/// Counts the entries in the current level's pattern list that equal this colour code.
	/// </summary>
	static int Count (int colour) {
		return ShipManager.instance.levelPatternInts.FindAll(c => c == colour).Count;
	}

	[Fact]
	public void Level_patterns_grow_band_by_band_then_raise_damage () {
		Game(1, GameType.Dificulty.medium);
		// Level 1 on medium holds 18 colour-1 entries; reloading the same level on hard gives 27.
		Assert.Equal(18, Count(1));
		Reload(1, GameType.Dificulty.hard);
		Assert.Equal(27, Count(1));
		Reload(9, GameType.Dificulty.easy);
		// Level 9 on easy spreads over the first three colours only, while level 18 uses all five.
		Assert.Equal(new[] { 3, 3, 9, 0, 0 }, new[] { Count(1), Count(2), Count(3), Count(4), Count(5) });
		Reload(18, GameType.Dificulty.easy);
		Assert.Equal(new[] { 3, 3, 3, 5, 9 }, new[] { Count(1), Count(2), Count(3), Count(4), Count(5) });
		// Yellow damage is still the value of 2 that Play sets, so level 18 has not raised it yet.
		Assert.Equal(2, Consts.yellowDamage);
		Reload(31, GameType.Dificulty.easy);
		// Level 31 holds 45 entries in all, and loading it raises brown/purple and yellow damage
		// to 3 while blue/green stays at 2.
		Assert.Equal(45, ShipManager.instance.levelPatternInts.Count);
		Assert.Equal(new[] { 2, 3, 3 }, new[] { Consts.blueAndGreenDamage, Consts.brownAndPurpleDamage, Consts.yellowDamage });
	}

	[Fact]
	public void Grid_cells_map_to_positions_and_are_taken_and_freed () {
		Game();
		ShipManager ships = ShipManager.instance;
		Assert.Equal(new[] { -19f, 19f }, new[] { Consts.minX, Consts.maxX });
		// Two free cells; the z of a random position is an index into this list.
		ships.matrix = new List<int> { 7, 40 };
		Vector3 cell = ships.GetRandomPosition();
		int value = ships.matrix[(int)cell.z];
		// A cell maps as x = -16 + 2·(value % 17), y = -6 + 2·(value / 17): cell 7 gives (-2, -6)
		// and cell 40 gives (-4, -2).
		Assert.Equal(new Vector2(-16 + 2 * (value % 17), -6 + 2 * (value / 17)), (Vector2)cell);
		ships.RegisterPosition((int)cell.z);
		Assert.DoesNotContain(value, ships.matrix);
		// (-4, -2) is cell 40's position, so 40 is in the list afterwards whichever cell was
		// drawn.
		ships.UnregisterPosition(-4, -2);
		Assert.Contains(40, ships.matrix);

		// With no free cells, a position still comes back with z 0 and x, y in range. Registering
		// index 0 on the empty list must not throw.
		ships.matrix.Clear();
		cell = ships.GetRandomPosition();
		Assert.Equal(0, cell.z);
		Assert.InRange(cell.x, -17, 17);
		Assert.InRange(cell.y, -6, 5);
		ships.RegisterPosition(0);
		Assert.Empty(ships.matrix);
	}

	[Fact]
	public void Damage_depends_on_projectile_type_and_difficulty () {
		Game();
		GameType.Dificulty[] dificulties = { GameType.Dificulty.easy, GameType.Dificulty.medium, GameType.Dificulty.hard };
		// Rows are easy, medium and hard; columns follow the projectile types below.
		int[,] damage = { { 2, 2, 2 }, { 3, 3, 4 }, { 5, 5, 7 } };
		ProjectileStats.ProjectileType[] types = { ProjectileStats.ProjectileType.yellowAndBlue, ProjectileStats.ProjectileType.brown, ProjectileStats.ProjectileType.yellow };
		for (int d = 0; d < 3; d++) {
			GameType.instance.gameDificulty = dificulties[d];
			for (int t = 0; t < 3; t++) {
				// Hp is reset before each hit so every loss is measured from 100.
				Player.currentHp = 100;
				Player.HpChanged(types[t]);
				Assert.Equal(100 - damage[d, t], Player.currentHp);
			}
		}
		Player.currentHp = 100;
		// A BIG hit ignores invulnerability: it takes 25 hp and clears the timer to 0.
		Player.InvulnerableTime = 3;
		Player.HpChanged(ProjectileStats.ProjectileType.BIG);
		Assert.Equal(75, Player.currentHp);
		Assert.Equal(0, Player.InvulnerableTime);
	}

	[Fact]
	public void Stars_come_from_hp_never_fall_and_a_full_hp_gem_is_paid_once () {
		// Level 4 already has three stars saved, and the key LUMI_EL5 is set before the game
		// loads.
		PlayerPrefs.SetInt("ELevelStars4", 3);
		PlayerPrefs.SetInt("LUMI_EL5", 1);
		Game();
		// 79 hp earns two stars and 49 earns one. Level 4 keeps its saved three at 49 hp, since
		// stars never fall. The gem total stays one above the start, so level 5 at full hp pays
		// nothing more.
		float[] hp = { 100, 79, 49, 49, 100 };
		int[] stars = { 3, 2, 1, 3, 3 };
		int[] gems = { 1, 1, 1, 1, 1 };
		for (int level = 1; level <= 5; level++) {
			Player.currentHp = hp[level - 1];
			// The L key command ends the level, which records its stars.
			Run("key L");
			Assert.Equal(stars[level - 1], LevelUnlocker.instance.GetLevelStars(level, GameType.Dificulty.easy));
			Assert.Equal(stars[level - 1] == 3, Shown("Star3Full"));
			Assert.Equal(Consts.startingCurrency + gems[level - 1], Gems);
			Run("click LevelManager NextLevel");
		}
	}

	[Fact]
	public void Checkpoints_follow_difficulty_in_the_demo_and_every_level_opens_in_the_full_edition () {
		Game(4);
		// Easy level 4 in the demo shows no checkpoint flag. Finishing it opens level 5, which
		// does, and saves ELevel5 as 1.
		Assert.False(Shown("CheckPointFlag"));
		Run("key L", "click LevelManager NextLevel");
		Assert.True(Shown("CheckPointFlag"));
		Assert.Equal(1, PlayerPrefs.GetInt("ELevel5"));
		Assert.True(LevelUnlocker.instance.IsLevelAvaible(4, GameType.Dificulty.easy));
		// On medium, level 4 shows a flag. On hard, level 2 does not and level 3 does.
		Reload(4, GameType.Dificulty.medium);
		Assert.True(Shown("CheckPointFlag"));
		Reload(2, GameType.Dificulty.hard);
		Assert.False(Shown("CheckPointFlag"));
		Reload(3, GameType.Dificulty.hard);
		Assert.True(Shown("CheckPointFlag"));

		// In the full edition, hard level 7 shows no flag, and level 6 is open while 7 is not.
		GameType.instance.currentGameVersion = GameType.GameVersion.full;
		Reload(7, GameType.Dificulty.hard);
		Assert.False(Shown("CheckPointFlag"));
		Assert.True(LevelUnlocker.instance.IsLevelAvaible(6, GameType.Dificulty.hard));
		Assert.False(LevelUnlocker.instance.IsLevelAvaible(7, GameType.Dificulty.hard));
	}

	[Fact]
	public void Unlocked_levels_and_stars_are_saved_and_restored () {
		Menu();
		LevelUnlocker unlocker = LevelUnlocker.instance;
		// Finishing hard levels 1 and 9 opens 7 and 8 but not 6.
		unlocker.LevelFinished(1, GameType.Dificulty.hard);
		unlocker.LevelFinished(9, GameType.Dificulty.hard);
		Assert.True(unlocker.IsLevelAvaible(7, GameType.Dificulty.hard) && unlocker.IsLevelAvaible(8, GameType.Dificulty.hard));
		Assert.False(unlocker.IsLevelAvaible(6, GameType.Dificulty.hard));
		unlocker.SetLevelStars(9, 2, GameType.Dificulty.hard);

		// A new menu scene rebuilds LevelUnlocker from PlayerPrefs, so the instance must be
		// fetched again.
		Host.LoadScene(0);
		Wait(0);
		unlocker = LevelUnlocker.instance;
		for (int i = 4; i <= 8; i++) {
			Assert.True(unlocker.IsLevelAvaible(i, GameType.Dificulty.hard));
		}
		Assert.False(unlocker.IsLevelAvaible(9, GameType.Dificulty.hard));
		Assert.False(unlocker.IsLevelAvaible(1, GameType.Dificulty.easy));
		Assert.Equal(2, unlocker.GetLevelStars(9, GameType.Dificulty.hard));

		// Finishing easy 3 opens easy 2, and finishing medium 2 opens medium 1.
		unlocker.LevelFinished(3, GameType.Dificulty.easy);
		unlocker.LevelFinished(2, GameType.Dificulty.medium);
		Assert.True(unlocker.IsLevelAvaible(2, GameType.Dificulty.easy) && unlocker.IsLevelAvaible(1, GameType.Dificulty.medium));

		GameType.instance.currentGameVersion = GameType.GameVersion.full;
		// In the full edition, finishing medium 29 opens 28, and this survives another menu load.
		unlocker.LevelFinished(29, GameType.Dificulty.medium);
		Assert.True(unlocker.IsLevelAvaible(28, GameType.Dificulty.medium));
		Host.LoadScene(0);
		Wait(0);
		Assert.True(LevelUnlocker.instance.IsLevelAvaible(28, GameType.Dificulty.medium));
	}

	[Fact]
	public void High_scores_insert_below_equal_scores_and_keep_three () {
		Menu();
		HighScoresManager scores = HighScoresManager.instance;
		// An empty table does not take a score of 0.
		Assert.False(scores.IsNewHighScore(0));
		scores.WriteHighScore("a/50");
		scores.WriteHighScore("b/10");
		scores.WriteHighScore("c/30");
		// d/30 goes below the equal c/30, which pushes b/10 out. e/5 is then too low to enter.
		scores.WriteHighScore("d/30");
		scores.WriteHighScore("e/5");
		Assert.Equal(new List<string> { "a/50", "c/30", "d/30" }, scores.highScores);
		// The name in the third slot is saved under Player2.
		Assert.Equal("d", PlayerPrefs.GetString("Player2"));
		// A score must beat the lowest kept score; equalling it is not enough.
		Assert.False(scores.IsNewHighScore(30));
		Assert.True(scores.IsNewHighScore(31));
	}

	/// <summary>
	/// Records its index in a shared list instead of showing an ad.
	/// </summary>
	class Network : LP_AdsMessager {
		public List<int> shown;
		public int index;

		public override void ShowSimpleVideoAd () {
			shown.Add(index);
		}
	}

	[Fact]
	public void Ad_networks_are_picked_at_random_once_each_then_in_turn () {
		Menu();
		Host.LoadScene(1);
		List<int> shown = new List<int>();
		LP_AdsManager ads = Get<LP_AdsManager>("AdsManager");
		Network first = Find("AdsManager").AddComponent<Network>();
		Network second = Find("AdsManager").AddComponent<Network>();
		first.shown = second.shown = shown;
		second.index = 1;
		// The stub networks replace the scene's list before Wait steps any frame.
		ads.adMessagers = new List<LP_AdsMessager> { first, second };
		Wait(0);
		for (int i = 0; i < 5; i++) {
			ads.ShowSimpleAdLogic();
		}
		// The first two calls use both networks in random order; the next three alternate,
		// starting from 0.
		Assert.Equal(new[] { 0, 1 }, new SortedSet<int>(shown.GetRange(0, 2)));
		Assert.Equal(new[] { 0, 1, 0 }, shown.GetRange(2, 3));
	}

	[Fact]
	public void The_csv_reader_reports_a_missing_file_and_missing_values () {
		Game();
		Wait(0.1f);
		CSVStreamReader csv = Get<CSVStreamReader>("SceneObject");
		string file = Path.GetTempFileName();
		// A header row and one key whose value is empty.
		File.WriteAllText(file, "Key,Value\nEmpty,\n");
		csv.externalCSVPath = file;
		csv.SetData();
		Wait(0);
		// The file is deleted after loading, so the second SetData below finds no file at this
		// path.
		File.Delete(file);
		// Missing cells, rows and values give null, and an empty value parses as 0.
		Assert.Null(csv.GetValue(1, 1));
		Assert.Null(csv.GetValue(7, 0));
		Assert.Null(csv.GetRow("MagicFindWeapons"));
		Assert.Equal(0f, csv.GetFloatParamFor("Empty"));

		csv.externalCSVPath = file;
		// Clearing csvReaded lets SetData try again. The load fails, so the flag stays false and
		// an error naming ConfigGame.csv is logged.
		csv.csvReaded = false;
		csv.SetData();
		Wait(0);
		Assert.False(csv.csvReaded);
		Assert.Contains(Host.Errors, e => e.Contains("ConfigGame.csv"));
	}
}
