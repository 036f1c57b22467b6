/*
 * Shared lifecycle for pooled enemy projectiles, working alongside a type-specific mover
 * component. The projectile type picks the sprite and which of two child trails is shown for the
 * current LevelManager theme; this is reapplied on enable, on theme events and on each live frame.
 * A short grace timer delays canHit, and leaving the screen bounds kills the projectile. Die
 * disables the collider, trails and mover, plays an explosion for one second, then hands the
 * object back to the owning ship's pool and deactivates it.
 */
using System.Collections;
using UnityEngine;

public class ProjectileStats : MonoBehaviour
{
	public enum ProjectileType
	{
		blue,
		green,
		purple,
		brown,
		yellow,
		yellowAndBlue,
		BIG
	}
	
	public Sprite blueProjectile, greenProjectile, purpleProjectile, brownProjectile, yellowProjectile;
	public Sprite blueProjectile2, greenProjectile2, purpleProjectile2, brownProjectile2, yellowProjectile2;
	public Sprite blueProjectile3, greenProjectile3, purpleProjectile3, brownProjectile3, yellowProjectile3;

	tk2dSprite currentSprite;
	tk2dSpriteAnimator currentAnimation;
	
	public TrailRenderer theme1Trail, theme2Trail;

	#region Fields

	/// <summary>
	/// The owning ship; GoIntoParentPool needs this set and carrying the ship component that
	/// matches myType.
	/// </summary>
	private GameObject myParent;

	#endregion

	#region Instance

	public ProjectileType myType;
	
	#endregion

	#region Getter/Setter

	public GameObject MyParent
	{
		get{ return myParent;}
		set{ myParent = value;}
	}

	public float dontHitShip;
	public bool canHit;
	public bool dead;

	#endregion

	private void Awake()
	{
		dead = false;

		currentAnimation = GetComponent<tk2dSpriteAnimator>();
		currentSprite = GetComponent<tk2dSprite>();

		// Child 0 holds the first theme's trail and child 1 the second theme's, so the prefab must
		// keep that order.
		theme1Trail = transform.GetChild(0).GetComponent<TrailRenderer>();
		theme2Trail = transform.GetChild(1).GetComponent<TrailRenderer>();
	}

	private void Start()
	{
		dontHitShip = Consts.dontHitShip;
		canHit = false;

		LevelManager.instance.ChangeThemeEvent += ChangeSpriteByTheme;
	}

	private void Update()
	{
		if (!dead)
		{
			// While alive, the sprite is forced back on and the theme reapplied every frame; once
			// dead this is skipped, so the explosion animation is not overwritten.
			if (!GetComponent<tk2dSprite>().enabled)
			{
				GetComponent<tk2dSprite>().enabled = true;
			}
			ChangeSpriteByTheme(LevelManager.instance.gameTheme);
		}

		// The bounds come from Consts, and leaving them in any direction triggers Die.
		if (transform.position.y > Consts.maxY || transform.position.y < Consts.minY || transform.position.x < Consts.minX || transform.position.x > Consts.maxX)
		{
			Die();
		}
		
		if (dontHitShip > 0)
		{
			dontHitShip -= Time.deltaTime;
		}
		
		// canHit turns on only once the timer is strictly below zero, i.e. after dontHitShip
		// seconds plus that frame's overshoot.
		if (dontHitShip < 0)
		{
			canHit = true;
		}
	}

	public void SetMyStats(ProjectileType type)
	{
		// The type is set before the theme sprite so the frame matching the new type is chosen.
		myType = type;
		ChangeSpriteByTheme(LevelManager.instance.gameTheme);
	}

	private void OnEnable()
	{
		// Pooled projectiles are reactivated rather than recreated, so each reuse resets the grace
		// timer, sprite and dead flag here.
		canHit = false;
		dontHitShip = Consts.dontHitShip;
		GetComponent<tk2dSprite>().enabled = true;
		ChangeSpriteByTheme(LevelManager.instance.gameTheme);
		dead = false;
	}

	public void Die()
	{	
		this.dead = true;
		LevelManager.instance.UnregisterObject(gameObject);
		LevelManager.instance.ChangeThemeEvent -= ChangeSpriteByTheme;
		// Disabling the collider stops this projectile from hitting the player again during its
		// one-second explosion.
		gameObject.GetComponent<CircleCollider2D>().enabled = false;

		theme1Trail.enabled = false;
		theme2Trail.enabled = false;

		CancelMovement();
		StartCoroutine(DestroyMyself());
	}

	private IEnumerator DestroyMyself()
	{
		switch (LevelManager.instance.gameTheme)
		{
		case LevelManager.Theme.theme1:		
			currentAnimation.Play("explosion_projectile");
			break;
		case LevelManager.Theme.theme2:
			currentAnimation.Play("explosion_projectile");
			break;
		}

		yield return new WaitForSeconds(1.0f);
		GoIntoParentPool();
	}

	private void GoIntoParentPool()
	{
		// yellowAndBlue returns to YellowShip's second pool and BIG to BlueShip's second pool;
		// every other type uses its ship's main pool.
		switch (myType)
		{
		case ProjectileType.blue:
			MyParent.GetComponent<BlueShip>().ReaddProjectileInPool(gameObject);
			break;
			
		case ProjectileType.green:
			MyParent.GetComponent<GreenShip>().ReaddProjectileInPool(gameObject);
			break;
			
		case ProjectileType.yellow:
			MyParent.GetComponent<YellowShip>().ReaddProjectileInPool(gameObject);
			break;
			
		case ProjectileType.brown:
			MyParent.GetComponent<BrownShip>().ReaddProjectileInPool(gameObject);
			break;
			
		case ProjectileType.purple:
			MyParent.GetComponent<PurpleShip>().ReaddProjectileInPool(gameObject);
			break;
			
		case ProjectileType.yellowAndBlue:
			MyParent.GetComponent<YellowShip>().ReaddProjectileInPool2 (gameObject);
			break;

		case ProjectileType.BIG:
			MyParent.GetComponent<BlueShip>().ReaddProjectileInPool2 (gameObject);
			break;
		}
		
		// Deactivating after re-pooling means the next activation runs OnEnable, which resets the
		// projectile's state.
		gameObject.SetActive(false);
	}

	private void CancelMovement()
	{
		switch (myType)
		{
		// Blue, green and yellowAndBlue all move with BlueProjectile; purple and brown move with
		// PurpleProjectile.
		case ProjectileType.blue:
		case ProjectileType.green:
		case ProjectileType.yellowAndBlue:
			GetComponent<BlueProjectile>().enabled = false;
			break;
			
		case ProjectileType.purple:
		case ProjectileType.brown:
			GetComponent<PurpleProjectile>().enabled = false;
			break;
			
		case ProjectileType.yellow:
			GetComponent<YellowProjectile>().enabled = false;
			break;
		}
	}
	
	public void ChangeSpriteByTheme(LevelManager.Theme theme)
	{
		// Numeric ids select frames from the sprite's collection. The second theme also sets trail
		// widths, narrower for BIG and tapered for yellow.
		switch (theme)
		{

		case LevelManager.Theme.theme1:
		theme1Trail.enabled = true;
		theme2Trail.enabled = false;

			switch (myType)
			{
			case ProjectileType.blue:
				currentSprite.SetSprite(42);
				break;
				
			case ProjectileType.brown:
				currentSprite.SetSprite(42);
				break;
				
			case ProjectileType.green:
				currentSprite.SetSprite(42);
				break;
				
			case ProjectileType.purple:
				currentSprite.SetSprite(42);
				break;
				
			case ProjectileType.BIG:
				currentSprite.SetSprite(51);
				break;

			case ProjectileType.yellow:
				currentSprite.SetSprite(46);
				break;
				
			case ProjectileType.yellowAndBlue:
				currentSprite.SetSprite(42);
				break;
			}
			break;
			
		case LevelManager.Theme.theme2:
		theme1Trail.enabled = false;
		theme2Trail.enabled = true;
			switch (myType)
			{
			case ProjectileType.blue:
				currentSprite.SetSprite(13);
				theme2Trail.startWidth = 0.5f;
				theme2Trail.endWidth = 0.5f;
				break;
				
			case ProjectileType.brown:
				currentSprite.SetSprite(13);
				theme2Trail.startWidth = 0.5f;
				theme2Trail.endWidth = 0.5f;
				break;
				
			case ProjectileType.green:
				currentSprite.SetSprite(13);
				theme2Trail.startWidth = 0.5f;
				theme2Trail.endWidth = 0.5f;
				break;
				
			case ProjectileType.purple:
				currentSprite.SetSprite(13);
				theme2Trail.startWidth = 0.5f;
				theme2Trail.endWidth = 0.5f;
				break;
				
			case ProjectileType.BIG:
				currentSprite.SetSprite(115);
				theme2Trail.startWidth = 0.25f;
				theme2Trail.endWidth = 0.25f;
				break;

			case ProjectileType.yellow:
				currentSprite.SetSprite(48);
				theme2Trail.startWidth = 0.5f;
				theme2Trail.endWidth = 0.3f;
				break;
				
			case ProjectileType.yellowAndBlue:
				currentSprite.SetSprite(13);
				theme2Trail.startWidth = 0.5f;
				theme2Trail.endWidth = 0.5f;
				break;
			}
			break;
		}
	}
}
