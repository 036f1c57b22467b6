/*
 * Runs one blue enemy. It flies its parent object to an assigned slot, then fires pooled
 * projectiles on timers. Awake builds two pools: regular shots driven by BlueProjectile, and two
 * big shots driven by BigProjectile. Each shot takes element 0 off a list and hands it to
 * LevelManager, and it stays out until ReaddProjectileInPool or ReaddProjectileInPool2 adds it
 * back. The expected order is SetPosition, which also finds the shooting point, then
 * StartPositioning; Update then moves the ship and, once it arrives, counts down both cooldowns.
 * Reset clears shooting and refills the cooldowns so a pooled ship can be reused.
 */
using UnityEngine;
using System.Collections.Generic;

public class BlueShip : MonoBehaviour,IShip {

	public GameObject projectile;
	public GameObject player;
	public GameObject sprite;
	public GameObject turret;
	public GameObject shootingPoint;
	private Vector3 placeToPosition;
	private bool canMove;
	private bool canShoot;
	/// <summary>
	/// Static, so every BlueShip shares one value, and each Awake writes Consts.blueShipSpeed into
	/// it again.
	/// </summary>
	public static float speed;
	private float coolDown,currentCoolDown;
	private float coolDown2,currentCoolDown2;
	private ShipStats myStats;
	public List<GameObject> myProjectiles;
	public List<GameObject> myProjectiles2;

	void Awake () {
		speed=Consts.blueShipSpeed;
		coolDown = Consts.blueShipCoolDown;
		// The big-shot cooldown is a fixed 10 seconds of shooting time, not a Consts value.
		coolDown2 = 10;
		currentCoolDown = coolDown;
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
		// Shooting stays off until Update sees the ship reach its slot.
		canShoot=false;
	}
	
	public void ReaddProjectileInPool(GameObject _projectile){
		myProjectiles.Add(_projectile);
	}

	public void ReaddProjectileInPool2(GameObject _projectile){
		myProjectiles2.Add(_projectile);
	}

	private void CreateProjectilePool(){
		// Pooled shots start inactive at x = 100, under a folder object that shares this ship's
		// parent.
		Vector3 farAway = new Vector3(100f,0,0);
		GameObject myFolder= new GameObject("Z_My Projectiles");
		myFolder.transform.parent = transform.parent;
		GameObject newProjectile;		
		for(int i=0;i<Consts.blueShipProjectilesPool;i++){
			newProjectile = Instantiate(projectile,farAway,Quaternion.identity) as GameObject;
			newProjectile.AddComponent<BlueProjectile>();
			newProjectile.SetActive(false);
			newProjectile.transform.parent = myFolder.transform;
			myProjectiles.Add(newProjectile);
			newProjectile.GetComponent<ProjectileStats>().MyParent=gameObject;
		}
		for(int i=0;i<2;i++){
			newProjectile = Instantiate(projectile,farAway,Quaternion.identity) as GameObject;
			newProjectile.AddComponent<BigProjectile>();
			// Big shots are marked BIG both through SetMyStats and directly;
			// ShipStats.OnTriggerEnter2D treats a BIG hit as an instant kill rather than one point
			// of damage.
			newProjectile.GetComponent<ProjectileStats>().SetMyStats(ProjectileStats.ProjectileType.BIG);
			newProjectile.GetComponent<ProjectileStats>().myType=ProjectileStats.ProjectileType.BIG;
			newProjectile.SetActive(false);
			newProjectile.transform.parent = myFolder.transform;
			myProjectiles2.Add(newProjectile);
			newProjectile.GetComponent<ProjectileStats>().MyParent=gameObject;
		}
	}
	void Start () {
		player = PlayerStats.instance.gameObject;
		projectile=GetComponent<ShipStats>().projectile;
		turret.GetComponent<SpriteRenderer>().enabled=false;
	}

	public void Reset(){
		canShoot=false;
		currentCoolDown = coolDown;
		currentCoolDown2 = coolDown2;
	}
	
	public void SetStats(){
		GetComponent<ShipStats>().SetMyStats(ShipStats.ShipType.blue);
	}
	
	public void SetShootingPoint(){
		// Assumes child 0 (the turret) has its own child 0; shots spawn at that grandchild's
		// position.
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
		Vector3 dir = placeToPosition - transform.position;
		// Atan2(x, y) measures the heading from +y toward +x. For a target straight to the right,
		// dir = (1, 0) gives angle 90, so z = 360 - 90 + 270 = 540, which is 180 degrees.
		float angle = Mathf.Atan2(dir.x,dir.y) * Mathf.Rad2Deg; 
		transform.eulerAngles = new Vector3(0,0,360-angle+270);
		canMove=true;	
		// FollowPlayer stays off during the fly-in, and Update turns it back on at arrival.
		GetComponent<FollowPlayer>().enabled=false;
	}

	public void StartShooting(){
		Shoot();
	}

	public void Die(){
	
	}

	private void Shoot(){
		AudioManager.instance.PlaySound(AudioManager.SoundType.normalShipShoot);
		// ShipStats ignores any projectile whose canHit is false, so this regular shot cannot
		// damage ships; Shoot2 leaves canHit as it was.
		myProjectiles[0].GetComponent<ProjectileStats>().canHit=false;
		myProjectiles[0].transform.localEulerAngles= transform.localEulerAngles;
		myProjectiles[0].SetActive(true);
		myProjectiles[0].transform.position=shootingPoint.transform.position;
		myProjectiles[0].GetComponent<BlueProjectile>().enabled=true;
		myProjectiles[0].GetComponent<CircleCollider2D>().enabled=true;
		myProjectiles[0].GetComponent<BlueProjectile>().Reset();
		myProjectiles[0].GetComponent<ProjectileStats>().ChangeSpriteByTheme(LevelManager.instance.gameTheme);

		// Index 0 needs a projectile in the pool. Shots come back only through
		// ReaddProjectileInPool, so Consts.blueShipProjectilesPool limits how many can be out at
		// once.
		LevelManager.instance.RegisterObject(myProjectiles[0]);
		myProjectiles.RemoveAt(0);
	}

	private void Shoot2(){
		AudioManager.instance.PlaySound(AudioManager.SoundType.BigProjectile);
		myProjectiles2[0].SetActive(true);
		myProjectiles2[0].GetComponent<ProjectileStats>().ChangeSpriteByTheme(LevelManager.instance.gameTheme);
		myProjectiles2[0].transform.position=shootingPoint.transform.position;
		myProjectiles2[0].GetComponent<BigProjectile>().enabled=true;
		myProjectiles2[0].GetComponent<CircleCollider2D>().enabled=true;
		myProjectiles2[0].GetComponent<BigProjectile>().Reset();
		myProjectiles2[0].GetComponent<ProjectileStats>().ChangeSpriteByTheme(LevelManager.instance.gameTheme);
		myProjectiles2[0].transform.localEulerAngles= transform.localEulerAngles;

		LevelManager.instance.RegisterObject(myProjectiles2[0]);
		myProjectiles2.RemoveAt(0);
	}

	void Update () {
		if(canMove){
			// The parent moves at speed units per second and MoveTowards never overshoots
			// placeToPosition; the arrival test below reads this object's own position.
			transform.parent.position = Vector3.MoveTowards(transform.parent.position,placeToPosition, speed * Time.deltaTime);
			// Both axes must be within 0.1. For example, (4.95, 2.02) against the target (5, 2)
			// counts as arrived: movement stops, FollowPlayer resumes and shooting starts.
			if(Mathf.Abs(transform.position.x-placeToPosition.x)<0.1f){
				if(Mathf.Abs(transform.position.y-placeToPosition.y)<0.1f){			
					canShoot=true;
					canMove=false;
					GetComponent<FollowPlayer>().enabled=true;
				}
			}
		}
		if(canShoot){
			currentCoolDown-=Time.deltaTime;
			currentCoolDown2-=Time.deltaTime;
			// A timer that drops below zero restarts from the full value and the overshoot is
			// dropped, so a frame fires at most one shot of each kind.
			if(currentCoolDown<0){
				currentCoolDown=coolDown;
				Shoot();
			}
			// Outside hard difficulty the big-shot timer keeps falling but never fires.
			if(currentCoolDown2<0 && GameType.instance.gameDificulty == GameType.Dificulty.hard){
				currentCoolDown2=coolDown2;
				Shoot2();
			}
		}	
	}
}
