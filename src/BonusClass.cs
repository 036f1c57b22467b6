/*
 * A dropped bonus pickup that belongs to a ship's pool. SetMyType stores its kind and plays the
 * idle animation for the current theme, which also restarts its lifetime from Consts. Update
 * counts that lifetime down and, once it is below zero, hands the object back through the parent's
 * ShipStats.ReaddBonusInPool and deactivates it. BonusTaken plays an active animation and does the
 * same after a short delay. MyParent must be set before either path reaches DestroyBonus.
 */
using UnityEngine;
using System.Collections;

public class BonusClass : MonoBehaviour {

	private tk2dSpriteAnimator myAnimation;
	private BonusType myType;
	private GameObject myParent;
	/// <summary>
	/// Placeholder until ChangeSpriteByTheme sets the real lifetime. A pooled object keeps its
	/// negative leftover, so it must go through SetMyType again before reuse, or Update returns it
	/// to the pool at once.
	/// </summary>
	private float lifeTime = 100.0f;
	
	public enum BonusType {plusHp, minusHp, shield};

	void Awake () {
		myAnimation = GetComponent<tk2dSpriteAnimator>();
	}

	public BonusType MyType {
		get{
			return this.myType;
		}
		set{
			myType = value;
		}
	}

	public GameObject MyParent {
		get{
			return this.myParent;
		}
		set{
			myParent = value;
		}
	}

	void Start(){
		// Start runs once per object, so a pooled bonus subscribes only the first time it is
		// enabled.
		LevelManager.instance.ChangeThemeEvent += new LevelManager.ThemeChanger(ChangeSpriteByTheme);
	}
	
	public void ChangeSpriteByTheme(LevelManager.Theme theme) {

		switch (theme) {

		case LevelManager.Theme.theme1:
			switch (MyType) {
			case BonusType.minusHp:
				myAnimation.Play ("Bonus_MinusHp_idle");
				lifeTime = Consts.minusHpBonusLifetime;
				break;
				
			case BonusType.plusHp:
				myAnimation.Play ("Bonus_PlusHp_idle");
				lifeTime = Consts.plusHpBonusLifetime;
				break;

			case BonusType.shield:
				myAnimation.Play ("Bonus_Shield_idle");
				lifeTime = Consts.shieldBonusLifetime;
				break;
			}
			break;
		case LevelManager.Theme.theme2:
			switch (MyType) {
			case BonusType.minusHp:
				myAnimation.Play ("theme3_bonus_hp_minus_idle");
				lifeTime = Consts.minusHpBonusLifetime;
				break;
				
			case BonusType.plusHp:
				myAnimation.Play ("theme3_bonus_hp_plus_idle");
				lifeTime = Consts.plusHpBonusLifetime;
				break;
				
			case BonusType.shield:
				myAnimation.Play ("theme3_bonus_shield_idle");
				lifeTime = Consts.shieldBonusLifetime;
				break;
			}
			break;
		default:
			break;

		}
	}

	public void SetMyType(BonusType bonusType){
		MyType = bonusType;
		ChangeSpriteByTheme(LevelManager.instance.gameTheme);
	}

	public void BonusTaken(BonusType bonusType){

		switch (LevelManager.instance.gameTheme) {
		case LevelManager.Theme.theme1:
			switch(bonusType){
			case BonusType.minusHp:
				myAnimation.Play("Bonus_MinusHp_active");
				break;
				
			case BonusType.plusHp:
				myAnimation.Play("Bonus_PlusHp_active");
				break;

			case BonusType.shield:
				myAnimation.Play("Bonus_MinusHp_active");
				break;
			}
			break;
		case LevelManager.Theme.theme2:
			switch(bonusType){
			case BonusType.minusHp:
				myAnimation.Play("Bonus_MinusHp_active");
				break;
				
			case BonusType.plusHp:
				myAnimation.Play("Bonus_PlusHp_active");
				break;
				
			case BonusType.shield:
				break;
			}
			break;
		default:
			break;
		}

		bool shield = bonusType == BonusType.shield;
		StartCoroutine(WaitForAnimation(shield));
	}
	
	private IEnumerator WaitForAnimation(bool shield){

		if (shield) {
			// A shield disappears almost at once (0.01 s); the other kinds wait 0.85 s so their
			// active animation can play.
			yield return new WaitForSeconds (0.01f);
		} else {
			yield return new WaitForSeconds (0.85f);
		}
		DestroyBonus();
	}

	private void DestroyBonus(){
		MyParent.GetComponent<ShipStats>().ReaddBonusInPool(gameObject);
		gameObject.SetActive(false);
	}

	//Update life time
	void Update(){
		if(lifeTime > 0.0f){
			lifeTime -= Time.deltaTime;
		}
		if(lifeTime < 0.0f){
			DestroyBonus();
		}
	}
}
