/*
 * Controls an enemy ship with two weapons, each fed by its own projectile pool. SetPosition stores
 * the target and finds the two shooting points. StartPositioning turns the ship toward the target,
 * and Update then moves its parent there. Within 0.1 on both axes, it enables FollowPlayer and
 * both timers: Shoot fires a pair of yellow projectiles every coolDown, and Shoot2 fires one blue
 * projectile every coolDown2. Spent projectiles return through ReaddProjectileInPool and
 * ReaddProjectileInPool2.
 */
using UnityEngine;
using System.Collections.Generic;

public class YellowShip : MonoBehaviour {

	public GameObject projectile;

	GameObject turret;
	GameObject shootingPoint;
	GameObject shootingPoint2;

	Vector3 placeToPosition;
	
	bool canMove = false;
	bool canShoot = false;

	public static float speed;

	float coolDown;
	float coolDown2;
	float currentCoolDown;
	float currentCoolDown2;

	ShipStats myStats;

	public List<GameObject> myProjectiles;
	public List<GameObject> myProjectiles2;

	// Use this for initialization
	void Awake () {
		// speed is static, so every YellowShip shares it.
		speed = Consts.yellowShipSpeed;
		coolDown  = 5;
		coolDown2 = Consts.yellowShipCoolDown2;
		// The first pair fires 1 second after arrival and later pairs every 5 seconds; Reset
		// restores the full 5.
		currentCoolDown = 1;
		currentCoolDown2 = coolDown2;

		projectile = GetComponent<ShipStats>().projectile;
		
		turret = transform.GetChild(0).gameObject;
		
		myStats = GetComponent<ShipStats>();

		myProjectiles = new List<GameObject>();
		myProjectiles2 = new List<GameObject>();

		CreateProjectilePool();

		SetStats();

	}
		
	public void ReaddProjectileInPool(GameObject _projectile){
		
		myProjectiles.Add(_projectile);
	}

	public void ReaddProjectileInPool2(GameObject _projectile){
		
		myProjectiles2.Add(_projectile);
	}
	
	void CreateProjectilePool(){
		
		Vector3 position = new Vector3(100,0,0);
		
		GameObject holder = new GameObject("Z_My Projectiles");
		holder.transform.parent = transform.parent;
		
		for(int i = 0; i < Consts.yellowShipProjectilesPool; i++){
			GameObject proj = (GameObject)Instantiate(projectile, position,Quaternion.identity);
			proj.AddComponent<YellowProjectile>();
			proj.GetComponent<ProjectileStats>().SetMyStats(ProjectileStats.ProjectileType.yellow);
			proj.SetActive(false);
			proj.transform.parent = holder.transform;
			myProjectiles.Add(proj);
			proj.GetComponent<ProjectileStats>().MyParent = this.gameObject;
		}

		// The second pool feeds Shoot2 and uses BlueProjectile instead of YellowProjectile.
		for(int i = 0; i < Consts.yellowShipProjectilesPool2; i++){
			GameObject proj = (GameObject)Instantiate(projectile, position,Quaternion.identity);
			proj.AddComponent<BlueProjectile>();
			proj.GetComponent<ProjectileStats>().SetMyStats(ProjectileStats.ProjectileType.blue);
			// This is assigned after SetMyStats, so the blue stats stay loaded while yellowAndBlue
			// becomes the final type tag.
			proj.GetComponent<ProjectileStats>().myType = ProjectileStats.ProjectileType.yellowAndBlue;
			proj.SetActive(false);
			proj.transform.parent = holder.transform;
			myProjectiles2.Add(proj);
			proj.GetComponent<ProjectileStats>().MyParent = this.gameObject;
		}
		

	}

	void Start () {
	

		projectile = GetComponent<ShipStats>().projectile;

		turret.GetComponent<SpriteRenderer>().enabled = false;

	}

	public void Reset(){
		
		currentCoolDown = coolDown;
		currentCoolDown2 = coolDown2;
		
		GetComponent<FollowPlayer>().enabled = false;
	}

	public void SetStats(){
		
		GetComponent<ShipStats>().SetMyStats(ShipStats.ShipType.yellow);
		
	}

	public void SetShootingPoint(){
		
		// The shooting points are the second and third children of the ship's first child, the
		// turret.
		shootingPoint = transform.GetChild(0).transform.GetChild(1).gameObject;
		shootingPoint2 = transform.GetChild(0).transform.GetChild(2).gameObject;
	}

	public void SetPosition(float x,float y){

		placeToPosition.x = x;
		placeToPosition.y = y;

		myStats.myPosition = placeToPosition;

		SetShootingPoint();
	}

	public void StartPositioning (){

		Vector3 diff = placeToPosition - transform.position;
		
		// Atan2(x, y) measures the angle from +y, clockwise. Example: a target straight to the
		// right gives diff (1,0) and rot_z 90, so z = 360 - 90 + 270 = 540, which is 180 degrees;
		// a target straight up gives z = 630, which is 270 degrees.
		float rot_z = Mathf.Atan2(diff.x, diff.y) * Mathf.Rad2Deg;
		transform.eulerAngles = new Vector3(0,0,360 - rot_z + 270);

		canMove = true;

		// ShipStats is enabled here at the start of the move, while FollowPlayer stays off until
		// arrival.
		GetComponent<ShipStats>().enabled = true;

		GetComponent<FollowPlayer>().enabled = false;
	}

	public void StartShooting(){
		Shoot();
	}
	
	public void Die(){
		
	}
	
	void Shoot(){
		
		AudioManager.instance.PlaySound(AudioManager.SoundType.sniperShipShoot);
		
		myProjectiles[0].SetActive(true);
		myProjectiles[0].GetComponent<ProjectileStats>().ChangeSpriteByTheme(LevelManager.instance.gameTheme);
		myProjectiles[0].transform.position = shootingPoint.transform.position;
		myProjectiles[0].GetComponent<YellowProjectile>().enabled = true;
		myProjectiles[0].GetComponent<CircleCollider2D>().enabled = true;
		myProjectiles[0].GetComponent<YellowProjectile>().Reset();
		myProjectiles[0].GetComponent<ProjectileStats>().ChangeSpriteByTheme(LevelManager.instance.gameTheme);

		Vector3 angle = transform.rotation.eulerAngles;
		// Both projectiles of the pair fly at the ship's z angle plus 90 degrees.
		angle.z += 90;

		myProjectiles[0].transform.eulerAngles = angle;
		
		LevelManager.instance.RegisterObject(myProjectiles[0]); //Register object to level manager    
		// Removing index 0 moves the next pooled projectile up, so the second block uses a
		// different one; each Shoot needs two projectiles in the pool.
		myProjectiles.RemoveAt(0);

		myProjectiles[0].SetActive(true);
		myProjectiles[0].GetComponent<ProjectileStats>().ChangeSpriteByTheme(LevelManager.instance.gameTheme);
		myProjectiles[0].transform.position = shootingPoint2.transform.position;
		myProjectiles[0].GetComponent<YellowProjectile>().enabled = true;
		myProjectiles[0].GetComponent<CircleCollider2D>().enabled = true;
		myProjectiles[0].GetComponent<YellowProjectile>().Reset();
		myProjectiles[0].GetComponent<ProjectileStats>().ChangeSpriteByTheme(LevelManager.instance.gameTheme);
		
		myProjectiles[0].transform.eulerAngles = angle;

		LevelManager.instance.RegisterObject(myProjectiles[0]); //Register object to level manager    
		myProjectiles.RemoveAt(0);
		
	}

	void Shoot2(){
		
		AudioManager.instance.PlaySound(AudioManager.SoundType.normalShipShoot);
		
		myProjectiles2[0].SetActive(true);
		// The blue shot starts midway between the two shooting points and takes the ship's local
		// angles unchanged, without the 90-degree offset.
		myProjectiles2[0].transform.position = (shootingPoint.transform.position + shootingPoint2.transform.position)/2;
		myProjectiles2[0].GetComponent<BlueProjectile>().enabled = true;
		myProjectiles2[0].GetComponent<CircleCollider2D>().enabled = true;
		myProjectiles2[0].GetComponent<BlueProjectile>().Reset();
		myProjectiles2[0].GetComponent<ProjectileStats>().ChangeSpriteByTheme(LevelManager.instance.gameTheme);
		myProjectiles2[0].transform.localEulerAngles = transform.localEulerAngles;
		
		LevelManager.instance.RegisterObject(myProjectiles2[0]); //Register object to level manager    
		myProjectiles2.RemoveAt(0);
		
	}

	
	void Update(){

		// canMove is never cleared, so this keeps running after arrival and re-enables
		// FollowPlayer every frame while the ship is within 0.1.
		if(canMove){
			
			transform.parent.position = Vector3.MoveTowards(transform.parent.position, placeToPosition, speed * Time.deltaTime);
			
			if(Mathf.Abs(transform.position.x - placeToPosition.x) < 0.1f){

				if(Mathf.Abs(transform.position.y - placeToPosition.y) < 0.1f){
					canShoot = true;
						
					GetComponent<FollowPlayer>().enabled = true;
				}
				
			}
			
		}

		if(canShoot){

			// The two timers run independently, so both weapons can fire in the same frame.
			currentCoolDown -= Time.deltaTime;
			currentCoolDown2 -= Time.deltaTime;
			
			if(currentCoolDown < 0){
				
				currentCoolDown = coolDown;

				Shoot();
				
			}

			if(currentCoolDown2 < 0){
				
				currentCoolDown2 = coolDown2;
				
				Shoot2();
				
			}

		}
		
		
			
		
		
	}
}
