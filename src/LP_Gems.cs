using UnityEngine;

/// <summary>
/// The player's gem balance, kept in PlayerPrefs under the key PlayerCurrency reads, so every
/// scene sees one balance.
/// </summary>
public class LP_Gems : MonoBehaviour {

	int CurrentGems {
		get {
			if (PlayerPrefs.HasKey ("currency")) {
				return PlayerPrefs.GetInt ("currency");
			}
			return Consts.startingCurrency;
		}
	}

	/// <summary>
	/// Adds the value, or spends it when negative, and saves at once; the balance never passes
	/// Consts.maxLillies.
	/// </summary>
	public void ModifyGemValue (int value) {
		int gems = CurrentGems + value;
		if (gems > Consts.maxLillies) {
			gems = Consts.maxLillies;
		}
		PlayerPrefs.SetInt ("currency", gems);
	}

	public bool HasEnoughGems () {
		return CurrentGems >= Consts.lifeCost;
	}
}
