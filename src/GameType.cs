/*
 * Long-lived holder for the chosen mode, difficulty, level and game version. It survives scene
 * loads, sets a 60 fps target and keeps the screen awake.
 */
using UnityEngine;

public class GameType : MonoBehaviour {

	public static GameType instance;

	public enum GamePlayType { campaign, survival};
	public enum Dificulty { easy, medium, hard };
	public enum GameVersion { demo, full };

	public int selectedLevel;
	public GamePlayType gameType;
	public Dificulty gameDificulty;
	public GameVersion currentGameVersion;

	void Awake () {
		Application.targetFrameRate = 60;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		instance = this;
		DontDestroyOnLoad (this);
	}

}
