using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from nothing: the scenes that example/ builds, fresh PlayerPrefs, a fixed seed.
/// </summary>
public abstract class Play : IDisposable {

	protected readonly StringWriter output = new StringWriter();
	readonly Commands commands;
	readonly CultureInfo culture = CultureInfo.CurrentCulture;

	protected Play () {
		Host.Reset();
		Host.Log = TextWriter.Null;
		Host.Out = output;
		commands = new Commands(output);
		Consts.blueAndGreenDamage = Consts.brownAndPurpleDamage = Consts.yellowDamage = 2;
		LevelManager.numberOfDeaths = 0;
	}

	public void Dispose () {
		Host.Reset();
		CultureInfo.CurrentCulture = culture;
	}

	protected void Menu (GameType.GameVersion edition = GameType.GameVersion.demo) {
		Scenes.Register(edition);
		Host.LoadScene(0);
		Wait(0);
	}

	/// <summary>
	/// From the menu into the game scene at this level, past the tutorial.
	/// </summary>
	protected void Game (int level = 1, GameType.Dificulty dificulty = GameType.Dificulty.easy, GameType.GameVersion edition = GameType.GameVersion.demo, GameType.GamePlayType type = GameType.GamePlayType.campaign) {
		Menu(edition);
		PlayerPrefs.SetInt("tutorialDone", 1);
		GameType.instance.selectedLevel = level;
		GameType.instance.gameDificulty = dificulty;
		GameType.instance.gameType = type;
		Run("click MainMenu StartGame");
		Wait(Commands.Frame);
	}

	/// <summary>
	/// The game scene again, at this level and difficulty.
	/// </summary>
	protected void Reload (int level, GameType.Dificulty dificulty) {
		GameType.instance.selectedLevel = level;
		GameType.instance.gameDificulty = dificulty;
		Host.LoadScene(1);
		Wait(0);
	}

	/// <summary>
	/// Steps frames until the condition holds, for at most this long.
	/// </summary>
	protected static bool Until (Func<bool> condition, float seconds) {
		for (float t = 0; t < seconds; t += Commands.Frame) {
			if (condition()) {
				return true;
			}
			Host.Step(Commands.Frame);
		}
		return condition();
	}

	protected void Run (params string[] lines) {
		foreach (string line in lines) {
			commands.Run(line);
		}
	}

	/// <summary>
	/// At least one frame.
	/// </summary>
	protected void Wait (float seconds) {
		Host.Step(Commands.Frame);
		Run("wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));
	}

	protected static GameObject Find (string name) {
		return GameObject.Find(name);
	}

	protected static T Get<T> (string name) where T : class {
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static bool Shown (string name) {
		return GameObject.Find(name) != null;
	}

	protected static int Gems {
		get { return PlayerPrefs.HasKey("currency") ? PlayerPrefs.GetInt("currency") : Consts.startingCurrency; }
	}

	protected static LevelManager Level {
		get { return LevelManager.instance; }
	}

	protected static PlayerStats Player {
		get { return PlayerStats.instance; }
	}

	/// <summary>
	/// The first unused projectile in the level's shared pool (green ships keep theirs there),
	/// switched on at this point.
	/// </summary>
	protected static ProjectileStats Shot (Vector3 at) {
		Transform pool = Find("Projectiles Pool").transform;
		for (int i = 0; i < pool.childCount; i++) {
			Transform folder = pool.GetChild(i);
			for (int j = 0; j < folder.childCount; j++) {
				GameObject shot = folder.GetChild(j).gameObject;
				if (!shot.activeSelf) {
					shot.SetActive(true);
					shot.transform.position = at;
					return shot.GetComponent<ProjectileStats>();
				}
			}
		}
		return null;
	}

	/// <summary>
	/// The first ship of this colour on the field.
	/// </summary>
	protected static ShipStats Ship (ShipStats.ShipType type) {
		foreach (GameObject o in Level.registeredObjects) {
			ShipStats ship = o.transform.childCount > 0 ? o.transform.GetChild(0).GetComponent<ShipStats>() : null;
			if (ship != null && ship.myType == type) {
				return ship;
			}
		}
		return null;
	}
}
