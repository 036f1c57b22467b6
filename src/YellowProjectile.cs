/*
 * Straight-flying projectile with no steering. It moves along its local up at a static speed
 * shared by all instances and chosen by difficulty, and after four seconds it unregisters and
 * calls ProjectileStats.Die.
 */
using UnityEngine;

public class YellowProjectile : MonoBehaviour
{
	#region Fields
	
	public GameObject player;
	
	private ProjectileStats myStats;
	
	#endregion

	public static float movementSpeed = Consts.easySpeedYellowProjectile;
	
	public float lifeTime = 4.0f;
	
	private void Awake()
	{
		player = GameObject.Find("Player");
		myStats = GetComponent<ProjectileStats>();
		
		SetSpeed();
	}
	
	private void SetSpeed()
	{
		switch (GameType.instance.gameDificulty) 
		{
		case GameType.Dificulty.easy:
			movementSpeed = Consts.easySpeedYellowProjectile;
			break;
		case GameType.Dificulty.medium:
			movementSpeed = Consts.mediumSpeedYellowProjectile;
			break;
		case GameType.Dificulty.hard:
			movementSpeed = Consts.hardSpeedYellowProjectile;
			break;
		}
	}
	
	public void Reset ()
	{
		// The easy speed is a fallback that SetSpeed replaces for any of the three difficulties;
		// lifeTime returns to its initial four seconds.
		movementSpeed = Consts.easySpeedYellowProjectile;
		lifeTime = 4.0f;
		
		SetSpeed();
	}
		
	private void Update()
	{
		transform.Translate(Vector3.up * Time.deltaTime * movementSpeed );
		
		lifeTime -= Time.deltaTime;
		if (lifeTime < 0)
		{
			LevelManager.instance.UnregisterObject(gameObject);
			myStats.Die();
		}
	}
}
