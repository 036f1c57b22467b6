/*
 * Holds the health, type, sprite and bonus pool shared by every ship kind, and links a ship's
 * behaviour script with the managers. SetMyStats takes max hp from Consts by type, applies the
 * theme sprite and refills hp. OnTriggerEnter2D takes hits from Enemy-tagged projectiles. Die
 * plays a sound, scores, disables the behaviour script and collider, may drop a pooled bonus, and
 * starts DestroyMyself. That coroutine plays the death animations, deactivates the ship and
 * returns its parent to ShipManager's pool, and Reset later revives it with the matching behaviour
 * script.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShipStats : MonoBehaviour {

	public enum ShipType{
		yellow,
		blue,
		green,
		purple,
		brown,
		/// <summary>
		/// buyHp has no case in any switch here, so SetMyStats leaves maxHp unchanged for it.
		/// </summary>
		buyHp
	}

	public int maxHp;
	public int currentHp;
	public float speed;
	private tk2dSprite currentSprite;
	private tk2dSpriteAnimator currentAnimation;
	private BoxCollider2D myCollider;
	public ShipType myType;
	public GameObject projectile;
	public GameObject bonus;
	public LevelManager.Theme currentTheme;
	/// <summary>
	/// Slot set by the ship scripts; DestroyMyself truncates x and y to ints to release it with
	/// ShipManager.
	/// </summary>
	public Vector3 myPosition;
	/// <summary>
	/// Reused buffer for the collider size in theme1.
	/// </summary>
	private Vector2 mySize;
	public List<GameObject> myBonuses;

	void Awake () {
		mySize = new Vector2();
		currentSprite = GetComponent<tk2dSprite>();
		currentAnimation = GetComponent<tk2dSpriteAnimator>();
		myCollider = GetComponent<BoxCollider2D>();
		myBonuses = new List<GameObject>();
		// The bonus pool is built in Awake, so LevelManager.instance and its bonusesPoolObject
		// must already exist at this point.
		CreateBonusesPool();
	}

	/// <summary>
	/// The theme is read in Start rather than Awake so LevelManager.instance has been set by then.
	/// </summary>
	void Start () {
		currentTheme=LevelManager.instance.gameTheme;
	}

	private void CreateBonusesPool() {
		Vector3 farAway = new Vector3(100f,0,0);
		
		GameObject myFolder= new GameObject("Z_My Bonuses");
		myFolder.transform.parent = LevelManager.instance.bonusesPoolObject.transform;
		
		GameObject newBonus;		
		
		// Each ship owns Consts.maxShipBonusPool bonuses, parked inactive at x = 100 until
		// dropped.
		for(int i=0;i<Consts.maxShipBonusPool;i++){
			newBonus = Instantiate(bonus,farAway,Quaternion.identity) as GameObject;
			newBonus.SetActive(false);
			newBonus.transform.parent = myFolder.transform;
			myBonuses.Add(newBonus);
			newBonus.GetComponent<BonusClass>().MyParent=gameObject;
		}
		
	}

	public void ReaddBonusInPool(GameObject bonus){
		myBonuses.Add(bonus);
	}

	public ShipType GetMyType(){
		return myType;
	}

	/// <summary>
	/// The ship scripts call this from their Awake, before this Start runs, so currentTheme may
	/// still hold its inspector value; OnEnable applies the live theme. hp is refilled after the
	/// max is chosen.
	/// </summary>
	public void SetMyStats(ShipType type){
		myType=type;
		switch(type){		
			case ShipType.blue:
				maxHp=Consts.blueShipMaxHp;
				break;
			case ShipType.green:
				maxHp=Consts.greenShipMaxHp;
				break;
			case ShipType.purple:
				maxHp=Consts.purpleShipMaxHp;
				break;
			case ShipType.yellow:
				maxHp=Consts.yellowShipMaxHp;
				break;
			case ShipType.brown:
				maxHp=Consts.brownShipMaxHp;
				break;
		}
		ChangeSpriteByTheme(currentTheme);
		currentHp=maxHp;
	}
	public void Die(){
		if(myType!=ShipType.purple){
			AudioManager.instance.PlaySound(AudioManager.SoundType.explosion);
		}else{
			AudioManager.instance.PlaySound(AudioManager.SoundType.mineShipShoot);
		}
		// Unsubscribing here pairs with the subscription in Reset, so a dead ship ignores theme
		// changes while pooled.
		PlayerStats.instance.ScoreChanged(myType);
		LevelManager.instance.ChangeThemeEvent -= ChangeSpriteByTheme;
		CancelMovement();
		// Disabling the collider stops further triggers, so Die runs once per life.
		GetComponent<BoxCollider2D>().enabled=false;
		StartCoroutine(DestroyMyself());

		// Integer Random.Range(1,100) returns 1 to 99. With percentToDropBonus at 20, for example,
		// 20 of the 99 rolls drop a bonus.
		if(Random.Range(1,100)<=Consts.percentToDropBonus){
			// Integer Range(1,10) returns 1 to 9: 1 to 3 gives plusHp, 4 to 6 minusHp, and 7 to 9
			// shield, each a third of drops. Each branch takes element 0, so the pool must hold a
			// bonus; ReaddBonusInPool adds one back.
			int bonusRand = Random.Range(1,10);
			if( bonusRand<=3 ){
				myBonuses[0].SetActive(true);
				myBonuses[0].GetComponent<BoxCollider2D>().enabled=true;
				myBonuses[0].transform.position=transform.position;
				myBonuses[0].GetComponent<BonusClass>().SetMyType(BonusClass.BonusType.plusHp);
				LevelManager.instance.AddBonus(myBonuses[0]);
				myBonuses.RemoveAt(0);
			}else if(bonusRand<=6){
				myBonuses[0].SetActive(true);
				myBonuses[0].GetComponent<BoxCollider2D>().enabled=true;
				myBonuses[0].transform.position=transform.position;
				myBonuses[0].GetComponent<BonusClass>().SetMyType(BonusClass.BonusType.minusHp);
				LevelManager.instance.AddBonus(myBonuses[0]);
				myBonuses.RemoveAt(0);
			}else{
				myBonuses[0].SetActive(true);
				myBonuses[0].GetComponent<BoxCollider2D>().enabled=true;
				myBonuses[0].transform.position=transform.position;
				myBonuses[0].GetComponent<BonusClass>().SetMyType(BonusClass.BonusType.shield);
				LevelManager.instance.AddBonus(myBonuses[0]);
				myBonuses.RemoveAt(0);
			}
		}
	}

	/// <summary>
	/// This reverses CancelMovement for a ship taken out of the pool, and subscribes it to theme
	/// changes, which Die undoes. GreenShip has no Reset call here, so its cooldowns and target
	/// carry over.
	/// </summary>
	public void Reset(){
		gameObject.SetActive(true);
		myCollider.enabled=true;
		LevelManager.instance.ChangeThemeEvent +=ChangeSpriteByTheme;
		switch(myType){
			
		case ShipType.blue:
			GetComponent<BlueShip>().enabled=true;
			GetComponent<BlueShip>().Reset();
			break;
		case ShipType.green:
			GetComponent<GreenShip>().enabled=true;
			break;
		case ShipType.purple:
			GetComponent<PurpleShip>().enabled=true;
			GetComponent<PurpleShip>().Reset();
			break;
		case ShipType.brown:
			GetComponent<BrownShip>().enabled=true;
			GetComponent<BrownShip>().Reset();
			break;
		case ShipType.yellow:
			GetComponent<YellowShip>().enabled=true;
			GetComponent<YellowShip>().Reset();
			break;
		}
	}

	private void GoIntoParentPool(){
		// The pooled object is the parent, because the ship scripts move transform.parent.
		ShipManager.instance.ReaddShipIntoPool(myType,gameObject.transform.parent.gameObject);
	}

	private void CancelMovement(){
		switch(myType){
		case ShipType.blue:
			GetComponent<BlueShip>().enabled=false;
			break;
		case ShipType.green:
			GetComponent<GreenShip>().enabled=false;
			break;
		case ShipType.purple:
			GetComponent<PurpleShip>().enabled=false;
			break;
		case ShipType.brown:
			GetComponent<BrownShip>().enabled=false;
			break;
		case ShipType.yellow:
			GetComponent<YellowShip>().enabled=false;
			break;
		}

	}

	IEnumerator DestroyMyself(){
		switch(myType){
		case ShipType.blue:
			currentAnimation.Play("ship1_death");
			break;
		case ShipType.green:
			currentAnimation.Play("ship2_death");
			break;
		case ShipType.brown:
			currentAnimation.Play("ship4_death");
			break;
			case ShipType.purple:
			currentAnimation.Play("ship3_death");
			break;
		case ShipType.yellow:
			currentAnimation.Play("ship5_death");
			break;
		}

		// The death animation gets 0.3 seconds and the explosion 0.8 seconds, so the ship
		// disappears 1.1 seconds after Die.
		yield return new WaitForSeconds(0.3f);

		// Only theme1 and theme2 switch to the explosion; under any other theme the death
		// animation keeps playing.
		switch(LevelManager.instance.gameTheme){
		case LevelManager.Theme.theme1:
			currentAnimation.Play("explosion_enemy");
			break;
		case LevelManager.Theme.theme2:
			currentAnimation.Play("explosion_enemy");
			break;
		}

		yield return new WaitForSeconds(0.8f);
		// The ship is deactivated before its slot and object are released and its parent is
		// pooled.
		gameObject.SetActive(false);
		ShipManager.instance.UnregisterPosition((int)myPosition.x,(int)myPosition.y);
		LevelManager.instance.UnregisterObject(transform.parent.gameObject);
		GoIntoParentPool();
	}

	void OnEnable(){
		// Runs on every activation, including Reset's SetActive, so a pooled ship shows the
		// current theme.
		ChangeSpriteByTheme (LevelManager.instance.gameTheme);
	}

	/// <summary>
	/// theme1 maps to the theme2_ sprite names and theme2 to theme3_. Other themes change nothing
	/// but are still recorded in currentTheme.
	/// </summary>
	public void ChangeSpriteByTheme(LevelManager.Theme theme){
		switch(theme){
		case LevelManager.Theme.theme1:
			switch(myType){
			case ShipType.blue:
				mySize.x=2.2f;
				mySize.y=1.5f;
				GetComponent<BoxCollider2D>().size=mySize;
				currentSprite.SetSprite("theme2_ship1");
				break;
			case ShipType.green:
				mySize.x=2.2f;
				mySize.y=1;
				GetComponent<BoxCollider2D>().size=mySize;
				currentSprite.SetSprite("theme2_ship2");
				break;
			case ShipType.purple:
				mySize.x=2.2f;
				mySize.y=2.5f;
				GetComponent<BoxCollider2D>().size=mySize;
				currentSprite.SetSprite("theme2_ship3");
				break;
			case ShipType.brown:
				mySize.x=2.2f;
				mySize.y=2.5f;
				GetComponent<BoxCollider2D>().size=mySize;
				currentSprite.SetSprite("theme2_ship4");
				break;
			case ShipType.yellow:
				mySize.x=2.2f;
				mySize.y=3;
				GetComponent<BoxCollider2D>().size=mySize;
				currentSprite.SetSprite("theme2_ship5");
				break;
			}
			break;
		case LevelManager.Theme.theme2:
			switch(myType){
			case ShipType.blue:
				GetComponent<BoxCollider2D>().size = new Vector2(2.2f,1.5f);
				currentSprite.SetSprite("theme3_ship1");
				break;
			case ShipType.green:
				GetComponent<BoxCollider2D>().size = new Vector2(2.2f,1.5f);				
				currentSprite.SetSprite("theme3_ship2");
				break;
			case ShipType.purple:
				GetComponent<BoxCollider2D>().size = new Vector2(2.2f,1.5f);
				currentSprite.SetSprite("theme3_ship3");
				break;
			case ShipType.brown:
				GetComponent<BoxCollider2D>().size = new Vector2(2.2f,1.5f);
				currentSprite.SetSprite("theme3_ship4");
				break;
			case ShipType.yellow:
				GetComponent<BoxCollider2D>().size = new Vector2(2.2f,2.4f);
				currentSprite.SetSprite("theme3_ship5");
				break;
			}
			break;
		}
		currentTheme=theme;
	}

	void OnTriggerEnter2D(Collider2D myTrigger){
		// Only Enemy-tagged colliders whose projectile has canHit set count; BlueShip clears
		// canHit on its regular shots.
		if( myTrigger.CompareTag("Enemy") && myTrigger.GetComponent<ProjectileStats>().canHit ){
			if(myTrigger.GetComponent<ProjectileStats>().myType!=ProjectileStats.ProjectileType.BIG){		
				currentHp--;
				// Each normal hit costs 1 hp, and Die runs when hp reaches exactly 0. For example,
				// maxHp 3 takes three hits.
				if(currentHp==0){
					Die();
				}
				myTrigger.GetComponent<ProjectileStats>().Die();

			}else{
				// A BIG projectile kills at once whatever hp remains; the projectile itself is
				// then removed.
				Die();
				myTrigger.GetComponent<ProjectileStats>().Die();
			}
		}
	}
}
