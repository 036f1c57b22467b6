/*
 * Runs a green enemy that never settles. On reaching each destination it picks a new random point
 * and keeps going, firing single projectiles on a timer along the way. Awake builds one pool of
 * BlueProjectile-driven shots typed green under LevelManager's projectile pool object; Shoot takes
 * element 0 and hands it to LevelManager, and ReaddProjectileInPool puts it back. SetPosition sets
 * the first destination and finds the shooting point, then StartPositioning begins the movement
 * that Update drives.
 */
using UnityEngine;
using System.Collections.Generic;

public class GreenShip : MonoBehaviour {

	public GameObject projectile;
	public GameObject bigProjectile;
	public GameObject player;
	public GameObject sprite;
	public GameObject turret;
	public GameObject shootingPoint;
	private Vector3 placeToPosition;
	private bool canMove;
	private bool canShoot;
	/// <summary>
	/// Static, shared by every GreenShip and rewritten by each Awake.
	/// </summary>
	public static float speed;
	private float coolDown,currentCoolDown;
	private float coolDown2,currentCoolDown2;
	private ShipStats myStats;
	public List<GameObject> myProjectiles;
	public List<GameObject> myProjectiles2;
	
	void Awake () {
		speed=Consts.greenShipSpeed;
		coolDown = Consts.greenShipCoolDown;
		// The first shot comes 1 second after shooting starts; later shots wait the full
		// Consts.greenShipCoolDown.
		currentCoolDown = 1;
		coolDown2 = Consts.greenShipCoolDown2;
		currentCoolDown2 = coolDown2;
		player = PlayerStats.instance.gameObject;
		projectile=GetComponent<ShipStats>().projectile;
		sprite= gameObject;
		turret=transform.GetChild(0).gameObject;
		myStats=GetComponent<ShipStats>();
		myProjectiles= new List<GameObject>();
		myProjectiles2= new List<GameObject>();
		CreateProjectilePool();
		SetStats();
	}
	
	public void ReaddProjectileInPool(GameObject _projectile){
		myProjectiles.Add(_projectile);
	}
	
	public void ReaddProjectileInPool2(GameObject _projectile){
		myProjectiles2.Add(_projectile);
	}
	
	private void CreateProjectilePool(){
		Vector3 farAway = new Vector3(100f,0,0);
		GameObject myFolder= new GameObject("Z_My Projectiles");
		// The folder sits under LevelManager's pool object rather than the ship's parent, so the
		// pooled shots do not move with the ship.
		myFolder.transform.parent = LevelManager.instance.projectilesPoolObject.transform;
		GameObject newProjectile;		
		// Index 0 in Shoot needs a shot in this pool, so Consts.greenShipProjectilesPool limits
		// how many shots can be out at once.
		for(int i=0;i<Consts.greenShipProjectilesPool;i++){
			newProjectile = Instantiate(projectile,farAway,Quaternion.identity) as GameObject;
			newProjectile.AddComponent<BlueProjectile>();
			newProjectile.GetComponent<ProjectileStats>().SetMyStats(ProjectileStats.ProjectileType.green);
			newProjectile.SetActive(false);
			newProjectile.transform.parent = myFolder.transform;
			myProjectiles.Add(newProjectile);
			newProjectile.GetComponent<ProjectileStats>().MyParent=gameObject;
		}
	}
	
	void Start () {
		player = PlayerStats.instance.gameObject;
		projectile=GetComponent<ShipStats>().projectile;
		turret.GetComponent<SpriteRenderer>().enabled=false;
	}
	
	public void SetStats(){
		myStats.SetMyStats(ShipStats.ShipType.green);
	}
	
	public void SetShootingPoint(){
		shootingPoint = transform.GetChild(0).transform.GetChild(0).gameObject;
	}
	
	public void SetPosition(float x, float y){
		placeToPosition.x=x;			//placeToPosition = parent (main)
		placeToPosition.y=y;
		myStats.myPosition=placeToPosition;
		SetShootingPoint();
	}
	
	public void SetProjectile(){
		
	}
	
	public void StartPositioning(){
		canMove=true;	
	}
	
	public Vector3 GetNewPosition(){
		// z is fixed at -10, so MoveTowards also pulls the parent's z toward -10, though arrival
		// checks only x and y.
		Vector3 newPosition = new Vector3(0,0,-10);		
			// x is drawn 5 units inside Consts.minX..maxX, and y from -4 to 4. With bounds -20 and
			// 20, for example, x falls between -15 and 15.
			float randX = Random.Range(Consts.minX+5,Consts.maxX-5);
			float randY = Random.Range(-4f,4f);
				newPosition.x=randX;
				newPosition.y=randY;
		return newPosition;
	}

	
	public void StartShooting(){
		Shoot();
	}
	
	public void Die(){
		
	}
	
	private void Shoot(){
		AudioManager.instance.PlaySound(AudioManager.SoundType.normalShipShoot);
		myProjectiles[0].SetActive(true);
		myProjectiles[0].GetComponent<ProjectileStats>().ChangeSpriteByTheme(LevelManager.instance.gameTheme);
		myProjectiles[0].transform.position=shootingPoint.transform.position;
		myProjectiles[0].GetComponent<BlueProjectile>().enabled=true;
		myProjectiles[0].GetComponent<CircleCollider2D>().enabled=true;
		myProjectiles[0].GetComponent<BlueProjectile>().Reset();
		myProjectiles[0].GetComponent<ProjectileStats>().ChangeSpriteByTheme(LevelManager.instance.gameTheme);
		myProjectiles[0].transform.localEulerAngles= transform.localEulerAngles;
		
		LevelManager.instance.RegisterObject(myProjectiles[0]);
		myProjectiles.RemoveAt(0);
	}
	
	void Update () {
		if(canMove){
			transform.parent.position = Vector3.MoveTowards(transform.parent.position,placeToPosition, speed * Time.deltaTime);
			if(Mathf.Abs(transform.position.x-placeToPosition.x)<0.1f){
				if(Mathf.Abs(transform.position.y-placeToPosition.y)<0.1f){			
					// The first arrival turns shooting on for good. canMove stays true and a new
					// target is set, so the ship keeps roaming while it fires.
					canShoot=true;
					placeToPosition = GetNewPosition();
					StartPositioning();
				}
			}
		}
		if(canShoot){
			currentCoolDown-=Time.deltaTime;
			currentCoolDown2-=Time.deltaTime;
			// An overshoot below zero is dropped on refill, so at most one shot fires per frame.
			if(currentCoolDown<0){
				currentCoolDown=coolDown;
				Shoot();
			}
		}	
	}
}
