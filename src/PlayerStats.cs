/*
 * Holds the player's health, score and bonus multiplier, shows them on UI labels and reacts to
 * trigger hits from enemy projectiles and pickups. A static instance is set on Awake and read by
 * some projectile movers. Difficulty from GameType selects the starting speed, per-hit damage and
 * speed bonuses. A hit runs OnTriggerEnter2D, then HpChanged, then Die once health is at or below
 * zero; Die plays the explosion and calls LevelManager.GameOver after one second. Update counts
 * down a shield timer that blocks damage while it runs.
 */
using System.Collections;
using UnityEngine;

public class PlayerStats : MonoBehaviour
{
	#region Fields

	public float maxHp;
	public float currentHp;
	public int bonusMultiplier;
	public static int score;
	public bool invulnerable;

	/// <summary>
	/// Shield timer in seconds; Update treats a positive value as active, a negative one as
	/// expired, and exactly zero as neither.
	/// </summary>
	public float invulnerableTime = 0.0f;

	#endregion

	#region Instance

	public static PlayerStats instance;

	#endregion

	#region Variables

	public float InvulnerableTime
	{
		get { return invulnerableTime;}
		set { invulnerableTime = value; }
	}

	public UISlider hpLabel;
	public UILabel currentLevelLabel;
	public UILabel currentCurrencyLabel;
	public UILabel bonusLabel;
	public UILabel scoreLabel;

	public GameObject glow;

	public tk2dSprite currentSprite;
	public tk2dSpriteAnimator currentAnimation;

	public GameObject invulnerableObject;

	public DualJoystickMovement movement;

	#endregion


	private void Awake ()
	{
		// Starting at zero makes the ScoreChanged call below add nothing to the score; it only
		// raises the multiplier to 1 (when Consts.maxBonus is above 0) and fills in the labels.
		bonusMultiplier = 0;
		// Only the first PlayerStats to wake becomes the shared instance; later ones still run but
		// are not reachable through it.
		if (instance == null) {
			instance = this;
		}

		maxHp = Consts.playerMaxHp;
		currentHp = maxHp;
		score = 0;

		ScoreChanged (ShipStats.ShipType.yellow);
		// The literal 0 binds to the int overload, so no hit sound plays and the call only
		// refreshes the health slider to full.
		HpChanged (0);

		currentSprite = transform.GetChild (0).gameObject.GetComponent<tk2dSprite> ();
		currentAnimation = transform.GetChild (0).gameObject.GetComponent<tk2dSpriteAnimator> ();

		movement = GetComponent<DualJoystickMovement> ();

		InvulnerableTime = 0;

		SetMovement ();
		movement.Up ();
	}

	private void SetMovement()
	{
		// Speeds are stored negated here, and ChangeSpeed subtracts its bonus, so each bonus makes
		// the value more negative and its magnitude larger.
		switch (GameType.instance.gameDificulty)
		{
		case GameType.Dificulty.easy:
			movement.playerSpeed = -Consts.initialSpeedEasy;
			break;
		case GameType.Dificulty.medium:
			movement.playerSpeed = -Consts.initialSpeedMedium;
			break;
		case GameType.Dificulty.hard:
			movement.playerSpeed = -Consts.initialSpeedHard;
			break;
		}
	}

	private void Start()
	{
		Time.timeScale = 1.0f;
		ChangeSpriteByTheme(LevelManager.instance.gameTheme);
		LevelManager.instance.ChangeThemeEvent += ChangeSpriteByTheme;
		ScaleSpeed ();
	}

	private void ScaleSpeed()
	{
		// Calls IncreaseSpeed once per level below the selected one; e.g. selectedLevel 3 gives
		// two calls, and level 1 or lower gives none.
		for (int i = 0; i < GameType.instance.selectedLevel-1; i++)
		{
			LevelManager.instance.IncreaseSpeed();
		}
	}
	
	public void ChangeSpeed()
	{	
		switch (GameType.instance.gameDificulty) 
		{
		case GameType.Dificulty.easy:
			movement.playerSpeed -= Consts.easySpeedBonus;
			break;
		case GameType.Dificulty.medium:
			movement.playerSpeed -= Consts.mediumSpeedBonus;
			break;
		case GameType.Dificulty.hard:
			movement.playerSpeed -= Consts.hardSpeedBonus;
			break;
		}
	}

	public void ResetMovement()
	{
		movement.enabled = true;
		movement.left = movement.right = movement.up = movement.down = false;
		movement.direction = Vector3.zero;
		LevelManager.instance.joysticks.SetActive (true);

		movement.rightLeftJoystick.speed = Vector2.one;
		movement.upDownJoystick.speed = Vector2.one;
		transform.position = new Vector3 (0, 0, -10);
		movement.Up ();
	}

	public void StopMovement() 
	{
		movement.rightLeftJoystick.speed = Vector2.zero;
		movement.upDownJoystick.speed = Vector2.zero;
		LevelManager.instance.joysticks.SetActive (false);
		movement.left = movement.right = movement.up = movement.down = false;
		movement.direction = Vector3.zero;
		movement.enabled = false;
	}

	public void ChangeSpriteByTheme(LevelManager.Theme theme)
	{
		switch (theme)
		{
		case LevelManager.Theme.theme1:
			currentSprite.SetSprite("theme2_player");
			currentSprite.SetSprite (45);
			glow.SetActive(true);
			break;

		case LevelManager.Theme.theme2:
			currentSprite.SetSprite("theme3_player");
			glow.SetActive(false);
			break;
		}		
	}


	public void BonusChanged()
	{
		bonusLabel.text = bonusMultiplier + "X ";
	}

	public void ScoreChanged(ShipStats.ShipType shipType)
	{
		// Points are the ship type's Consts value times the multiplier held before this hit; e.g.
		// a multiplier of 3 adds three times the base value. buyHp instead costs a flat 500.
		switch (shipType)
		{
		case ShipStats.ShipType.blue:
		case ShipStats.ShipType.green:
			score += Consts.blueAndGreenScore * bonusMultiplier;
			break;

		case ShipStats.ShipType.purple:
		case ShipStats.ShipType.brown:
			score += Consts.brownAndPurpleDamage * bonusMultiplier;
			break;

		case ShipStats.ShipType.yellow:
			score += Consts.yellowDamage * bonusMultiplier;
			break;
		case ShipStats.ShipType.buyHp:
			score -= 500;
			break;
		}
		
		// The multiplier grows by one per scoring call up to Consts.maxBonus; buying health leaves
		// it unchanged.
		if (bonusMultiplier < Consts.maxBonus && shipType != ShipStats.ShipType.buyHp)
		{
			bonusMultiplier++;
		}
			
		scoreLabel.text = "Score: " + score;

		BonusChanged();

	}
	
	public void HpChanged(ProjectileStats.ProjectileType projectileType)
	{
		AudioManager.instance.PlaySound(AudioManager.SoundType.hit);
		switch (projectileType) 
		{
		case ProjectileStats.ProjectileType.blue:
		case ProjectileStats.ProjectileType.green:
		case ProjectileStats.ProjectileType.yellowAndBlue:
			switch (GameType.instance.gameDificulty) 
			{
			case GameType.Dificulty.easy:
				currentHp -= Consts.blueAndGreenDamage;
				break;
			case GameType.Dificulty.medium:
				currentHp -= Consts.blueAndGreenDamageMedium;
				break;
			case GameType.Dificulty.hard:
				currentHp -= Consts.blueAndGreenDamageHard;
				break;
			}
			break;
			
		case ProjectileStats.ProjectileType.purple:
		case ProjectileStats.ProjectileType.brown:
			switch (GameType.instance.gameDificulty) 
			{
			case GameType.Dificulty.easy:
				currentHp -= Consts.brownAndPurpleDamage;
				break;
			case GameType.Dificulty.medium:
				currentHp -= Consts.brownAndPurpleDamageMedium;
				break;
			case GameType.Dificulty.hard:
				currentHp -= Consts.brownAndPurpleDamageHard;
				break;
			}

			break;
			
		case ProjectileStats.ProjectileType.yellow:
			switch (GameType.instance.gameDificulty) 
			{
			case GameType.Dificulty.easy:
				currentHp -= Consts.yellowDamage;
				break;
			case GameType.Dificulty.medium:
				currentHp -= Consts.yellowDamageMedium;
				break;
			case GameType.Dificulty.hard:
				currentHp -= Consts.yellowDamageHard;
				break;
			}
			break;

		// BIG damage ignores difficulty and also zeroes the shield timer, which Update then leaves
		// alone because it is neither positive nor negative.
		case ProjectileStats.ProjectileType.BIG:
			currentHp -= Consts.bigDamage;
			invulnerableTime = 0.0f;
			break;
		}
		
		// Only the upper bound is clamped, so health may go below zero; callers compare against
		// zero to decide death.
		if (currentHp > maxHp)
		{
			currentHp = maxHp;
		}

		hpLabel.value = currentHp / maxHp;
	}

	public void HpChanged(int _value)
	{
		// Positive values damage and negative values heal: ApplyBonus passes -5 for a health
		// pickup and 5 for a harmful one. E.g. 18 of 20 healed by 5 gives 23, which is clamped to
		// 20.
		currentHp -= _value;

		if (currentHp > maxHp)
		{
			currentHp = maxHp;
		}
		
		hpLabel.value = currentHp / maxHp;
	}


	public void Die()
	{
		AudioManager.instance.PlaySound(AudioManager.SoundType.explosion);
		StartCoroutine(DestroyMyself());
	}

	private IEnumerator DestroyMyself()
	{
		switch (LevelManager.instance.gameTheme)
		{
		case LevelManager.Theme.theme1:
			currentAnimation.Play("explosion_player");
			break;
		case LevelManager.Theme.theme2:
			currentAnimation.Play("theme3_explosion_player");
			break;
		}
		
		DisableMovement();
		// Turning off the collider stops further trigger hits while the explosion plays.
		gameObject.GetComponent<BoxCollider2D>().enabled = false;
		yield return new WaitForSeconds(1.0f);
		gameObject.transform.GetChild(0).gameObject.SetActive(false);

		LevelManager.instance.GameOver();
	}

	private void DisableMovement()
	{
		switch (LevelManager.instance.gameControll) 
		{
		case LevelManager.Controll.singleJoystick:
			GetComponent<SingleJoystickMovement>().enabled = false;
			break;
			
		case LevelManager.Controll.dualJoystick:
			GetComponent<DualJoystickMovement>().enabled = false;
			break;
		}
	}

	private void EnableMovement()
	{
		switch (LevelManager.instance.gameControll)
		{
		case LevelManager.Controll.singleJoystick:
			GetComponent<SingleJoystickMovement>().enabled = true;
			break;

		case LevelManager.Controll.dualJoystick:
			GetComponent<DualJoystickMovement>().enabled = true;
			break;
		}
	}

	public void ResetHp()
	{
		currentHp = maxHp;
		hpLabel.value = currentHp / maxHp;
	}

	private void ResetScore()
	{
		score = 0;
		bonusMultiplier = 1;

		scoreLabel.text = "Score: " + score;

		BonusChanged();

	}

	/// <summary>
	/// Restores health, sets the multiplier to 1, and brings back the collider, both child objects,
	/// the theme sprite and movement after a death; the score is not reset here.
	/// </summary>
	public void Reset()
	{
		currentHp = maxHp;

		ResetHp();

		bonusMultiplier = 1;
		BonusChanged();

		gameObject.transform.GetChild(1).gameObject.SetActive(true);
		gameObject.transform.GetChild(0).gameObject.SetActive(true);
		GetComponent<BoxCollider2D>().enabled = true;
		gameObject.transform.GetChild(0).gameObject.SetActive(true);

		ChangeSpriteByTheme (LevelManager.instance.gameTheme);
		EnableMovement ();
	}

	private void OnTriggerEnter2D(Collider2D myTrigger)
	{
		if (myTrigger.CompareTag("Enemy"))
		{
			// While shielded, the hit costs no health and keeps the multiplier, but the projectile
			// below is still unregistered and killed.
			if (!invulnerable)
			{
				bonusMultiplier = 1;
				BonusChanged();
				HpChanged(myTrigger.GetComponent<ProjectileStats> ().myType);
			}

			LevelManager.instance.UnregisterObject(myTrigger.gameObject);

			myTrigger.GetComponent<ProjectileStats>().Die();

			if (currentHp <= 0)
			{
				Die();
			}
		}
		
		if (myTrigger.CompareTag("Bonus"))
		{
			ApplyBonus(myTrigger.GetComponent<BonusClass>().MyType, myTrigger.gameObject);
		}
	}

	private void ApplyBonus(BonusClass.BonusType bonusType, GameObject bonusObject)
	{
		switch (bonusType)
		{
		case BonusClass.BonusType.plusHp:
			AudioManager.instance.PlaySound(AudioManager.SoundType.powerUpPlus);
			HpChanged(-5);
			break;

		case BonusClass.BonusType.minusHp:
			AudioManager.instance.PlaySound(AudioManager.SoundType.powerUpMinus);
			HpChanged(5);
			// Among these pickups only this one can lower health, so it needs its own death check.
			if (currentHp <= 0)
			{
				Die();
			}
			break;

		case BonusClass.BonusType.shield:
			AudioManager.instance.PlaySound(AudioManager.SoundType.powerUpShield);
			InvulnerableTime = 5.0f;
			break;
		}
		
		// The pickup's collider is turned off before it is handed back, so it cannot trigger again
		// while BonusTaken and RemoveBonus handle it.
		bonusObject.GetComponent<BoxCollider2D>().enabled = false;
		bonusObject.GetComponent<BonusClass>().BonusTaken(bonusType);
		LevelManager.instance.RemoveBonus(bonusObject);

	}

	private void ShowInvulnerabilityShield()
	{
		invulnerableObject.SetActive(true);
		switch(LevelManager.instance.gameTheme)
		{
		case LevelManager.Theme.theme1:
			invulnerableObject.GetComponent<tk2dSpriteAnimator>().Play("Bonus_Shield_active");
			break;
		case LevelManager.Theme.theme2:
			invulnerableObject.GetComponent<tk2dSpriteAnimator>().Play("Bonus_Shield_active");
			break;
		}
	}
	
	private void Update()
	{
		// This branch runs every frame while the timer is positive, keeping the flag set and the
		// shield shown; on the frame the timer drops below zero, the branch below clears both.
		if (InvulnerableTime > 0.0f)
		{
			InvulnerableTime -= Time.deltaTime;
			invulnerable = true;
			ShowInvulnerabilityShield();
		}

		if (InvulnerableTime < 0.0f)
		{
			invulnerable = false;
			invulnerableObject.SetActive(false);
		}
	}
}
