/*
 * Runs a brown enemy. It spins constantly, flies to a random spot, fires three projectiles outward
 * in a ring, then jumps straight to a new random spot. Awake fills a five-shot pool driven by
 * PurpleProjectile; Shoot takes three from the front and hands them to LevelManager, and
 * ReaddProjectileInPool returns them. SetPosition swaps the given coordinates for a ShipManager
 * random position. StartPositioning or Reset then lets Update move the parent there. After each
 * volley, Teleport moves the parent directly, and the GrowAlpha coroutine restores shooting and
 * the collider at the end of that frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BrownShip : MonoBehaviour {

	public GameObject projectile;
	public GameObject player;
	public GameObject sprite;
	public GameObject turret;
	public GameObject shootingPoint;
	private Vector3 placeToPosition;
	private bool canMove;
	/// <summary>
	/// Static, shared by every BrownShip; Awake and Reset both rewrite it from
	/// Consts.brownShipSpeed.
	/// </summary>
	public static float speed;
	private bool canShoot;
	private float coolDown,currentCoolDown;
	private ShipStats myStats;
	private tk2dSprite mySprite;
	public List<GameObject> myProjectiles;

	void Awake () {
		speed=Consts.brownShipSpeed;
		coolDown = Consts.brownShipCoolDown;
		currentCoolDown = coolDown;
		player = PlayerStats.instance.gameObject;
		projectile=GetComponent<ShipStats>().projectile;
		sprite= gameObject;
		turret=transform.GetChild(0).gameObject;
		mySprite = GetComponent<tk2dSprite>();
		myStats=GetComponent<ShipStats>();
		myProjectiles= new List<GameObject>();
		CreateProjectilePool();
		SetStats();
	}

	public void ReaddProjectileInPool(GameObject _projectile){
		myProjectiles.Add(_projectile);
	}
	
	private void CreateProjectilePool(){
		Vector3 farAway = new Vector3(100f,0,0);
		GameObject myFolder= new GameObject("Z_My Projectiles");
		myFolder.transform.parent = transform.parent;
		GameObject newProjectile;		
		// One volley removes three projectiles and leaves two, so the next volley needs at least
		// one shot back in the pool before it indexes element 0.
		for(int i=0;i<5;i++){
			newProjectile = Instantiate(projectile,farAway,Quaternion.identity) as GameObject;
			newProjectile.AddComponent<PurpleProjectile>();
			// These projectiles are typed brown although a PurpleProjectile component moves them.
			newProjectile.GetComponent<ProjectileStats>().SetMyStats(ProjectileStats.ProjectileType.brown);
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
		// FollowPlayer is turned off and nothing in this class turns it back on, so the ship's
		// moves come only from Update and Teleport.
		GetComponent<FollowPlayer>().enabled=false;
	}

	public void Reset(){
		speed=Consts.brownShipSpeed;
		currentCoolDown = coolDown;
		canShoot = false;
		// Reset puts the ship back into fly-in mode with shooting off until it arrives.
		canMove=true;
	}
	
	public void SetStats(){
		GetComponent<ShipStats>().SetMyStats(ShipStats.ShipType.brown);
	}

	public void SetShootingPoint(){
		shootingPoint = transform.GetChild(0).transform.GetChild(0).gameObject;
	}
	
	public void SetPosition(float x, float y){
		placeToPosition.x=x;			
		placeToPosition.y=y;
		// This overwrites the x and y just stored, so the arguments do not affect the destination;
		// myStats records the random spot instead.
		placeToPosition = GetNewPosition();
		myStats.myPosition=placeToPosition;
		SetShootingPoint();
	}
	
	public void SetProjectile(){
	}

	public void StartPositioning(){
		canMove=true;	
	}

	private void Teleport(){
		transform.parent.position=placeToPosition;
		// The collider is off while the ship jumps and comes back in GrowAlpha.
		GetComponent<BoxCollider2D>().enabled=false;
		StartCoroutine(GrowAlpha());
	}

	IEnumerator GrowAlpha(){
		// Waits until the end of the current frame, then re-enables the shooting countdown and the
		// collider.
		yield return new WaitForEndOfFrame();
		canShoot = true;
		GetComponent<BoxCollider2D>().enabled = true;
	}


	public void StartShooting(){
		Shoot();
	}
	
	public void Die(){
		
	}

	public Vector3 GetNewPosition(){
		return ShipManager.instance.GetRandomPosition();
	}

	private void Shoot(){
		AudioManager.instance.PlaySound(AudioManager.SoundType.teleportShipShoot);
		// Clearing canShoot stops the Update countdown until GrowAlpha sets it again after the
		// teleport.
		canShoot=false;

		float centerX = transform.position.x - transform.localScale.x/2;
		float centerY = transform.position.y - transform.localScale.y/2;
		// Spawn points lie at 0, 120 and 240 degrees on a circle of radius 3 × scale.x around a
		// centre shifted by half the scale. For a ship at (0,0) with scale 1, the centre is
		// (-0.5,-0.5), the first point is (2.5,-0.5), and its direction is the normalised vector
		// from the ship to that point.
		float radius = transform.localScale.x * 3;
		float numToSpawn = 3;
		for(int i = 0;i<numToSpawn;i++){
			float angle = 2*Mathf.PI* i/numToSpawn;
			float x = centerX + radius * Mathf.Cos( angle );
			float y = centerY + radius * Mathf.Sin( angle );
			Vector3 spawnPoint= new Vector3(x,y,transform.position.z);
			Vector3 dir = (spawnPoint - transform.position).normalized;
			myProjectiles[0].SetActive(true);
			myProjectiles[0].GetComponent<ProjectileStats>().ChangeSpriteByTheme(LevelManager.instance.gameTheme);
			myProjectiles[0].transform.position=spawnPoint;
			myProjectiles[0].GetComponent<PurpleProjectile>().enabled=true;
			myProjectiles[0].GetComponent<CircleCollider2D>().enabled=true;
			myProjectiles[0].GetComponent<PurpleProjectile>().Reset();
			myProjectiles[0].GetComponent<ProjectileStats>().ChangeSpriteByTheme(LevelManager.instance.gameTheme);
			myProjectiles[0].GetComponent<PurpleProjectile>().SetDirection(dir);

			LevelManager.instance.RegisterObject(myProjectiles[0]);
			myProjectiles.RemoveAt(0);
		}

		// The new destination is chosen before Teleport, so the ship lands there at once.
		placeToPosition = GetNewPosition();
		Teleport();
	}
	
	void Update () {
		// Spins 130 degrees per second about z every frame, in every state.
		transform.Rotate ( Vector3.forward * 130 * Time.deltaTime);
		if(canMove){
			transform.parent.position = Vector3.MoveTowards(transform.parent.position,placeToPosition, speed * Time.deltaTime);
			if(Mathf.Abs(transform.position.x-placeToPosition.x)<0.1f){
				if(Mathf.Abs(transform.position.y-placeToPosition.y)<0.1f){			
					// At arrival the ship starts its cooldown and stops moving, but FollowPlayer
					// stays off.
					canShoot=true;
					canMove=false;
				}
			}
		}
		if(canShoot){
			currentCoolDown-=Time.deltaTime;
			if(currentCoolDown<0){
				currentCoolDown=coolDown;
				Shoot();
			}
		}
	}
}
