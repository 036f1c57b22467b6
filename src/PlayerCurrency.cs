/*
 * Holds a coin count loaded from the "currency" PlayerPrefs key, or 100 when the key is absent,
 * and keeps it across scenes. Pay spends one coin only when one is available, and AddCurrency adds
 * one.
 */
using UnityEngine;

public class PlayerCurrency : MonoBehaviour {
	
	int currentCurrency;
	public static PlayerCurrency instance;
	
	//Getters
	public int CurrentCurrency{
		get{
			return currentCurrency;
		}
	}
	
	void Awake(){
		instance = this;
		if(PlayerPrefs.HasKey("currency")){
			currentCurrency = PlayerPrefs.GetInt("currency");
		}
		else{
			currentCurrency = 100;
		}
		DontDestroyOnLoad(this);
	}
	
	public bool Pay(){
		if(currentCurrency >= 1){
			currentCurrency -= 1;
			return true;
		}
		return false;
	}
	
	public void AddCurrency(){
		currentCurrency += 1;
	}
}
