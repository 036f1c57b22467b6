/*
 * Tracks which of 29 levels are open and how many stars each earned, separately for easy, medium
 * and hard. It persists both in PlayerPrefs under keys such as "ELevel5" and "HLevelStars5", whose
 * number is the array index plus one. Awake builds the arrays with index 0 open, then overlays
 * saved values through RestoreData. LevelFinished opens levels in memory and writes their keys
 * through SaveSmallData, and SetLevelStars updates a star count and its key together.
 */
using UnityEngine;

public class LevelUnlocker : MonoBehaviour {
	
	public static LevelUnlocker instance;
	public bool[] easyLevels;
	public bool[] mediumLevels;
	public bool[] hardLevels;
	
	public int[] easyLevelsStars;
	public int[] mediumLevelsStars;
	public int[] hardLevelsStars;
	
	void Awake(){
		easyLevels = new bool[29];
		mediumLevels = new bool[29];
		hardLevels = new bool[29];
		easyLevels[0] = true;
		mediumLevels[0] = true;
		hardLevels[0] = true;
		
		instance = this;
		DontDestroyOnLoad(this);
		
		// The star arrays must exist before RestoreData fills them.
		InitializeStars();
		
		RestoreData();
	}
	
	/// <summary>
	/// Zeroes the star counts in memory only; stored star keys are left as they are.
	/// </summary>
	public void InitializeStars(){
		easyLevelsStars = new int[29];
		mediumLevelsStars = new int[29];
		hardLevelsStars = new int[29];
	}
	
	void RestoreData(){
		string easyLevel = "ELevel";
		string mediumLevel = "MLevel";
		string hardLevel = "HLevel";
		
		string eStars = "ELevelStars";
		string mStars = "MLevelStars";
		string hStars = "HLevelStars";
		
		int elLength = easyLevel.Length;
		int esLength = eStars.Length;
		
		for(int i = 0; i < 29; i++){
			
			// Each key is built by appending the one-based number to the prefix and cut back with
			// Remove afterwards; at i = 11, "ELevel" becomes "ELevel12" and then returns to
			// "ELevel".
			easyLevel += (i + 1);
			mediumLevel += (i + 1);
			hardLevel += (i + 1);
			
			eStars += (i + 1);
			mStars += (i + 1);
			hStars += (i + 1);
			
			if(PlayerPrefs.HasKey(easyLevel)){
				// Only a stored 1 counts as open, so 0 and -1 both read as locked, and a missing
				// key leaves the default set in Awake.
				easyLevels[i] = PlayerPrefs.GetInt(easyLevel) == 1;
			}
			if(PlayerPrefs.HasKey(mediumLevel)){
				mediumLevels[i] = PlayerPrefs.GetInt(mediumLevel) == 1;
			}
			if(PlayerPrefs.HasKey(hardLevel)){
				hardLevels[i] = PlayerPrefs.GetInt(hardLevel) == 1;
			}
			
			if(PlayerPrefs.HasKey(eStars)){
				easyLevelsStars[i] = PlayerPrefs.GetInt(eStars);
			}
			if(PlayerPrefs.HasKey(mStars)){
				mediumLevelsStars[i] = PlayerPrefs.GetInt(mStars);
			}
			if(PlayerPrefs.HasKey(hStars)){
				hardLevelsStars[i] = PlayerPrefs.GetInt(hStars);
			}
			
			easyLevel = easyLevel.Remove(elLength);
			mediumLevel = mediumLevel.Remove(elLength);
			hardLevel = hardLevel.Remove(elLength);
			
			eStars = eStars.Remove(esLength);
			mStars = mStars.Remove(esLength);
			hStars = hStars.Remove(esLength);
		}
	}
	
	void ResetAllLevels(){
		string easyLevel = "ELevel";
		string mediumLevel = "MLevel";
		string hardLevel = "HLevel";
		
		string eStars = "ELevelStars";
		string mStars = "MLevelStars";
		string hStars = "HLevelStars";
		
		int elLength = easyLevel.Length;
		int esLength = eStars.Length;
		
		for(int i = 0; i < 29; i++){
			
			easyLevel += (i + 1);
			mediumLevel += (i + 1);
			hardLevel += (i + 1);
			
			eStars += (i + 1);
			mStars += (i + 1);
			hStars += (i + 1);
			
			// Writes the state of a fresh game to PlayerPrefs: level 1 open and all other levels
			// locked, with zero stars everywhere. The in-memory arrays are not changed here.
			if(i == 0){
				PlayerPrefs.SetInt(easyLevel, 1);
				PlayerPrefs.SetInt(mediumLevel, 1);
				PlayerPrefs.SetInt(hardLevel, 1);
			}
			else{
				PlayerPrefs.SetInt(easyLevel, 0);
				PlayerPrefs.SetInt(mediumLevel, 0);
				PlayerPrefs.SetInt(hardLevel, 0);
			}
			
			
			PlayerPrefs.SetInt(eStars, 0);
			PlayerPrefs.SetInt(mStars, 0);
			PlayerPrefs.SetInt(hStars, 0);
			
			easyLevel = easyLevel.Remove(elLength);
			mediumLevel = mediumLevel.Remove(elLength);
			hardLevel = hardLevel.Remove(elLength);
			
			eStars = eStars.Remove(esLength);
			mStars = mStars.Remove(esLength);
			hStars = hStars.Remove(esLength);
		}
	}
	
	public void LevelFinished(int level, GameType.Dificulty dificulty){
		// Level 1 or lower opens nothing and saves nothing.
		if(level <= 1){
			return;
		}
		
		// The demo opens a run of indices ending at level - 1. The run is 4 long on easy, 3 on
		// medium and 2 on hard, and starts no lower than index 0. Example: easy level 8 opens
		// indices 4 to 7.
		if(GameType.instance.currentGameVersion == GameType.GameVersion.demo){
			switch(dificulty){
				case GameType.Dificulty.easy:
					for(int i = System.Math.Max(level - Consts.easyDificultyCheckPoint, 0); i < level; i++){
						Debug.Log(i);
						easyLevels[i] = true;
					}
					break;
				
				case GameType.Dificulty.medium:
					for(int i = System.Math.Max(level - Consts.mediumDificultyCheckPoint, 0); i < level; i++){
						mediumLevels[i] = true;
					}
					break;
				
				case GameType.Dificulty.hard:
					for(int i = level - Consts.hardDificultyCheckPoint; i < level; i++){
						hardLevels[i] = true;
					}
					break;
			}
		}
		else{
			switch(dificulty){
				case GameType.Dificulty.easy:
					// The full version opens only the level itself, at index level - 1.
					easyLevels[level - 1] = true;
					break;
				
				case GameType.Dificulty.medium:
					mediumLevels[level - 1] = true;
					break;
				
				case GameType.Dificulty.hard:
					hardLevels[level - 1] = true;
					break;
			}
		}
		SaveSmallData(level, dificulty);
		
	}
	
	/// <summary>
	/// Takes the array index directly, unlike GetLevelStars and SetLevelStars, which subtract one
	/// from a level number.
	/// </summary>
	public bool IsLevelAvaible(int level, GameType.Dificulty dificulty){
		switch(dificulty){
				case GameType.Dificulty.easy:
					return easyLevels[level];
				
				case GameType.Dificulty.medium:
					return mediumLevels[level];
				
				case GameType.Dificulty.hard:
					return hardLevels[level];
			}
		return false;
	}
	
	public int GetLevelStars(int level, GameType.Dificulty dificulty){
		switch(dificulty){
				case GameType.Dificulty.easy:
					return easyLevelsStars[level - 1];
				
				case GameType.Dificulty.medium:
					return mediumLevelsStars[level - 1];
				
				case GameType.Dificulty.hard:
					return hardLevelsStars[level - 1];
			}
		// -1 marks a difficulty that none of the cases handle.
		return -1;
	}
	
	public void SetLevelStars(int level, int stars, GameType.Dificulty dificulty){
		switch(dificulty){
				case GameType.Dificulty.easy:
					easyLevelsStars[level - 1] = stars;
					// The key uses the one-based level, matching what RestoreData reads into index
					// level - 1.
					PlayerPrefs.SetInt("ELevelStars" + level, stars);
					break;
				
				case GameType.Dificulty.medium:
					mediumLevelsStars[level - 1] = stars;
					PlayerPrefs.SetInt("MLevelStars" + level, stars);
					break;
				
				case GameType.Dificulty.hard:
					hardLevelsStars[level - 1] = stars;
					PlayerPrefs.SetInt("HLevelStars" + level, stars);
					break;
			}
	}
	
	void SaveSmallData(int level, GameType.Dificulty dificulty){
		switch(dificulty){
			case GameType.Dificulty.easy:
				// Writes 1 for the five level numbers from level - 4 to level; easy level 8 writes
				// ELevel4 to ELevel8, which RestoreData loads into indices 3 to 7.
				for(int i = level - 4; i <= level; i++){
					
						PlayerPrefs.SetInt("ELevel" + (i), 1);
				}
				break;
			
			case GameType.Dificulty.medium:
				for(int i = level - 4; i <= level; i++){
					
						PlayerPrefs.SetInt("MLevel" + (i), 1);
				}
				break;
			
			case GameType.Dificulty.hard:
				for(int i = level - 4; i <= level; i++){
					
						PlayerPrefs.SetInt("HLevel" + (i), 1);
				}
				break;
		}
	}
	
	void SaveData(){
		string easyLevel = "ELevel";
		string mediumLevel = "MLevel";
		string hardLevel = "HLevel";
		int length = easyLevel.Length;
		
		for(int i = 0; i < 29; i++){
			
			easyLevel += i + 1;
			mediumLevel += i + 1;
			hardLevel += i + 1;
			
			// Locked levels are stored as -1, which RestoreData reads back as locked because only
			// 1 counts as open.
			PlayerPrefs.SetInt(easyLevel, easyLevels[i] ? 1 : -1);
			PlayerPrefs.SetInt(mediumLevel, mediumLevels[i] ? 1 : -1);
			PlayerPrefs.SetInt(hardLevel, hardLevels[i] ? 1 : -1);
			
			easyLevel = easyLevel.Remove(length);
			mediumLevel = mediumLevel.Remove(length);
			hardLevel = hardLevel.Remove(length);
		}
	}
}
