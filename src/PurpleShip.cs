/*
 * Controls an enemy ship that moves its parent toward a target, spins, and fires rings of pooled
 * projectiles. SetPosition must come before StartPositioning, since it stores the target that
 * Update then approaches. Once the ship is within 0.1 on both axes, ShipStats is enabled and a
 * cooldown starts. Each time the cooldown runs out, Shoot takes six projectiles from the front of
 * the pool, launches them outward and calls ShipStats.Die. Spent projectiles come back through
 * ReaddProjectileInPool.
 */
using UnityEngine;
using System.Collections.Generic;

public class PurpleShip : MonoBehaviour, IShip {

	public GameObject projectile;

	public GameObject player;


	//Sprite of the ship
	public GameObject sprite;

	public GameObject turret;

	public GameObject shootingPoint;


	Vector3 placeToPosition;

	bool canMove = false;
	bool canShoot = false;

	/// <summary>
	/// Static, so every PurpleShip shares one value; each Awake sets it back to 5.
	/// </summary>
	public static float speed;

	float coolDown;
	float currentCoolDown;

	ShipStats myStats;

	public List<GameObject> myProjectiles;

	// Use this for initialization
	void Awake () {
		speed = 5;
		coolDown = Consts.purpleShipCoolDown;
		currentCoolDown = coolDown;
		player = PlayerStats.instance.gameObject;

		projectile = GetComponent<ShipStats>().projectile;

		sprite = gameObject;

		turret = transform.GetChild(0).gameObject;

		myStats = GetComponent<ShipStats>();

		myProjectiles = new List<GameObject>();
		CreateProjectilePool();

		SetStats();
	}

	public void ReaddProjectileInPool(GameObject _projectile){

		myProjectiles.Add(_projectile);
	}
	
	void CreateProjectilePool(){
		
		// Pooled projectiles are created inactive at x = 100, under a holder that sits beside the
		// ship under the same parent.
		Vector3 position = new Vector3(100,0,0);
		
		GameObject holder = new GameObject("Z_My Projectiles");
		holder.transform.parent = transform.parent;
		
		// Each projectile gets a PurpleProjectile component, and its MyParent is set to this ship.
		for(int i = 0; i < Consts.purpleShipProjectilesPool; i++){
			GameObject proj = (GameObject)Instantiate(projectile, position,Quaternion.identity);
			proj.AddComponent<PurpleProjectile>();
			proj.GetComponent<ProjectileStats>().SetMyStats(ProjectileStats.ProjectileType.purple);
			proj.SetActive(false);
			proj.transform.parent = holder.transform;
			myProjectiles.Add(proj);
			proj.GetComponent<ProjectileStats>().MyParent = this.gameObject;
		}
	}

	void Start(){

		player = PlayerStats.instance.gameObject;
		projectile = GetComponent<ShipStats>().projectile;

		turret.GetComponent<SpriteRenderer>().enabled = false;

		GetComponent<FollowPlayer>().enabled = false;
	}

	public void Reset(){

		currentCoolDown = coolDown;
	}

	public void SetStats(){
		
		GetComponent<ShipStats>().SetMyStats(ShipStats.ShipType.purple);
		
	}
	
	public void SetShootingPoint(){
		
		shootingPoint = transform.GetChild(0).transform.GetChild(0).gameObject;
	}

	public void SetPosition(float x,float y){
		
		placeToPosition.x = x;
		placeToPosition.y = y;
		
		myStats.myPosition = placeToPosition;
		
		SetShootingPoint();
	}

	public void SetProjectile(){

	}
	
	public void StartPositioning (){

		canMove = true;
	}
	
	public void StartShooting(){

		Shoot();

	}
	
	public void Die(){
		
	}
	
	void Shoot(){
		
		AudioManager.instance.PlaySound(AudioManager.SoundType.mineShipShoot);
		
		// The ring is centred half the ship's scale below and to the left of its position, with a
		// radius of three times its x scale.
		float centerX = transform.position.x - (transform.localScale.x/2) ;
		float centerY = transform.position.y - (transform.localScale.y/2) ;
		
		float radius = (transform.localScale.x * 3) ;
		
		float theta = 360; 
		
		float numToSpawn = 6;
		
		// The angles run 0, 60, ..., 300 degrees. Example: at (0,0) with scale 1, the centre is
		// (-0.5,-0.5) and the radius is 3, so i = 1 gives (1.0, 2.10).
		for(int i = 0; i < numToSpawn; i++){
			
			float x = centerX + radius *  Mathf.Cos(theta * i /numToSpawn * Mathf.Deg2Rad);
			float y = centerY + radius * Mathf.Sin(theta * i /numToSpawn * Mathf.Deg2Rad);
			
			Vector3 spawnPoint = new Vector3(x, y, transform.position.z);
			// The direction is taken from the ship's own position, not from the ring centre, so it
			// differs from the spoke angle.
			Vector3 direction = (spawnPoint - transform.position).normalized;
			
			myProjectiles[0].SetActive(true);
			myProjectiles[0].GetComponent<ProjectileStats>().ChangeSpriteByTheme(LevelManager.instance.gameTheme);
			myProjectiles[0].transform.position = spawnPoint;
			myProjectiles[0].GetComponent<PurpleProjectile>().enabled = true;
			myProjectiles[0].GetComponent<CircleCollider2D>().enabled = true;
			myProjectiles[0].GetComponent<PurpleProjectile>().Reset();
			myProjectiles[0].GetComponent<ProjectileStats>().ChangeSpriteByTheme(LevelManager.instance.gameTheme);
			myProjectiles[0].GetComponent<PurpleProjectile>().SetDirection(direction);
			myProjectiles[0].GetComponent<ProjectileStats>().SetMyStats(ProjectileStats.ProjectileType.purple);
			
			LevelManager.instance.RegisterObject(myProjectiles[0]); //Register object to level manager    
			// Each spawn consumes index 0, so one shot needs at least six projectiles in the pool.
			myProjectiles.RemoveAt(0);
			
			
			
		}
		
		GetComponent<ShipStats>().Die();
		
		
		
	}

	void Update(){

		// Spins 20 degrees per second about z, whether or not the ship is moving.
		transform.Rotate(Vector3.forward * 20 * Time.deltaTime);
		if(canMove){
				
				transform.parent.position = Vector3.MoveTowards(transform.parent.position, placeToPosition, speed * Time.deltaTime);
				
				// The parent is moved, but arrival is tested on this object's own position.
				if(Mathf.Abs(transform.position.x - placeToPosition.x) < 0.1f){
					
					if(Mathf.Abs(transform.position.y - placeToPosition.y) < 0.1f){
						
						GetComponent<ShipStats>().enabled = true;
						canShoot = true;
					}
						
				}
			
		}

		if(canShoot){
			
			currentCoolDown -= Time.deltaTime;
			
			if(currentCoolDown < 0){
				
				currentCoolDown = coolDown;
				
				Shoot();
				
			}
			
		}
		

	}
}
