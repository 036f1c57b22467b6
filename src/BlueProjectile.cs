/*
 * Homing projectile that steers like the big variant. Its forward speed is a static field shared
 * by every BlueProjectile, chosen from GameType's difficulty on Awake and again on Reset, so the
 * latest call sets the speed for every live instance.
 */
using UnityEngine;

public class BlueProjectile : MonoBehaviour
{
	#region Fields
	
	public GameObject player;
	public GameObject playerSprite;
	
	private ProjectileStats myStats;
	
	#endregion
	
	#region TEST

	private Vector3 rotation;
	public float rotationSpeed = Consts.easyRotationSpeedBlueProjectile;
	
	#endregion

	public static float movementSpeed = Consts.easySpeedBlueProjectile;
	
	/// <summary>
	/// The field starts at 5 seconds but Reset sets 7, so a projectile reused from the pool lives
	/// longer than its first spawn.
	/// </summary>
	public float lifeTime = 5.0f;
	
	private Vector3 v3Direction;
	private float temporaryTime;
	
	private void Awake()
	{
		player = PlayerStats.instance.gameObject;
		playerSprite = player.transform.GetChild(0).gameObject;
		myStats = GetComponent<ProjectileStats>();
		
		rotation = new Vector3(0, 0, 0);
		temporaryTime = 1.0f;
		
		SetSpeed();
	}
	
	private void Start()
	{

	}
	
	private void SetSpeed()
	{
		switch (GameType.instance.gameDificulty) 
		{
		case GameType.Dificulty.easy:
			movementSpeed = Consts.easySpeedBlueProjectile;
			break;
		case GameType.Dificulty.medium:
			movementSpeed = Consts.mediumSpeedBlueProjectile;
			break;
		case GameType.Dificulty.hard:
			movementSpeed = Consts.hardSpeedBlueProjectile;
			break;
		}
	}
	
	public void Reset ()
	{
		rotationSpeed = Consts.easyRotationSpeedBlueProjectile;
		// The easy values are a baseline that SetSpeed overwrites whenever the difficulty matches
		// one of its three cases.
		movementSpeed = Consts.easySpeedBlueProjectile;
		lifeTime = 7.0f;
		temporaryTime = 1.0f;
		
		SetSpeed();
	}
	
	private void Update()
	{
		transform.Translate(Vector3.up * Time.deltaTime * movementSpeed );
	
	
		v3Direction = player.transform.position - transform.position;
		float v3Degrees = Mathf.Atan2(v3Direction.x, v3Direction.y) * Mathf.Rad2Deg;
		rotation.z = 360 - v3Degrees;
		if (temporaryTime > 0)
		{
			temporaryTime -= Time.deltaTime;
			transform.eulerAngles = rotation;
		}
		else
		{
			// A Slerp factor of rotationSpeed * deltaTime closes a fraction of the remaining angle
			// each frame, so turning slows as the heading nears the target.
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(rotation), rotationSpeed * Time.deltaTime);
		}
		
		lifeTime -= Time.deltaTime;
		if (lifeTime < 0)
		{
			LevelManager.instance.UnregisterObject(gameObject);
			myStats.Die();
		}
	}
}
