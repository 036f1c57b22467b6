/*
 * Keeps the top three scores as "name/score" strings, best first, mirrored in PlayerPrefs under
 * the keys Player0 to Player2 and Score0 to Score2. Awake loads them, IsNewHighScore checks a
 * score against the lowest slot, WriteHighScore inserts an entry and saves every slot, and
 * ShowHighScore reloads them and writes them into menu labels.
 */
using UnityEngine;
using System.Collections.Generic;

public class HighScoresManager : MonoBehaviour {
	
	public static HighScoresManager instance;
	public GameObject players;
	public List<string> highScores;
	
	void Awake(){
		instance = this;
		highScores = new List<string>(){string.Empty, string.Empty, string.Empty};
		DontDestroyOnLoad(gameObject);
		ReadFromFile();
		
	}
	
	public bool IsNewHighScore(int score){
		// An empty last slot means fewer than three scores are stored, so any positive score
		// qualifies.
		if(highScores[highScores.Count - 1] != string.Empty){
			string[] split = highScores[highScores.Count - 1].Split('/');
			if(score > int.Parse(split[1])){
				return true;
			}
		}
		else{
			if(score > 0){
				return true;
			}
		}
		return false;
	}
	
	void ReadFromFile(){
		for(int i = 0; i < highScores.Count;i++){
			string playerName;
			int score;
			
			if(PlayerPrefs.HasKey("Player" + i)){
				playerName = PlayerPrefs.GetString("Player" + i);
			}
			else{
				playerName = string.Empty;
			}
			if(PlayerPrefs.HasKey("Score" + i)){
				score = PlayerPrefs.GetInt("Score" + i);
			}
			else{
				score = -1;
			}
			
			// A slot is filled only when both keys exist; otherwise it keeps its current value.
			if(playerName != string.Empty && score != -1){
				highScores[i] = playerName + "/" + score;
			}
		}
	}
	
	public void ShowHighScore(){
		ReadFromFile();
		if(highScores[0] == string.Empty){
			MainMenu.instance.NoHighScoresAvaible();
			return;
		}
		for(int i = 0; i < highScores.Count;i++){
			if(highScores[i] != string.Empty){
				string[] split = highScores[i].Split('/');
				// Child i of players is row i, and its children 0, 1 and 2 receive the name, the
				// rank i + 1 and the score.
				players.transform.GetChild(i).gameObject.transform.GetChild(0).GetComponent<UILabel>().text = split[0];
				players.transform.GetChild(i).transform.GetChild(1).GetComponent<UILabel>().text = (i + 1).ToString();
				players.transform.GetChild(i).transform.GetChild(2).GetComponent<UILabel>().text = split[1];
			}
		}
	}

	public void WriteHighScore(string newHighScore){
		string[] newHighScoreSplit = newHighScore.Split('/');
		
		for(int i = 0; i < highScores.Count; i++){
			string[] highScoresSplit;
			if(highScores[i] != string.Empty){
				 highScoresSplit = highScores[i].Split('/');
			}
			else{
				highScoresSplit = new string[]{string.Empty, "0"};
			}
			// The comparison is strict, so a tie does not displace an entry. With 50, 30 and 10
			// stored, 40 fails at slot 0 and wins at slot 1; 30 then moves to slot 2 and 10 drops
			// out.
			if(int.Parse(newHighScoreSplit[1]) > int.Parse(highScoresSplit[1])){
				for(int j = highScores.Count - 1; j > i; j--){
					highScores[j] = highScores[j - 1];
				}
				highScores[i] = newHighScore;
				SaveNewFile();
				return;
			}
			else{
				continue;
			}
		}
		SaveNewFile();
	}
	
	void SaveNewFile(){
		for(int i = 0; i < highScores.Count; i++){
			string[] highScoresSplit;
			if(highScores[i] != string.Empty){
				 highScoresSplit = highScores[i].Split('/');
			}
			else{
				highScoresSplit = new string[]{string.Empty, "0"};
			}
			PlayerPrefs.SetString("Player" + i, highScoresSplit[0]);
			PlayerPrefs.SetInt("Score" + i, int.Parse(highScoresSplit[1]));
		}
	}
}
