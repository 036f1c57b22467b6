/*
 * Two-phase projectile. For wanderTime seconds it drifts along the direction given by
 * SetDirection; then it homes on the object named Player, snapping its facing for one second and
 * easing with Slerp afterwards while moving along its local up. Speed is static, shared by all
 * instances and set by difficulty. lifeTime only counts down in the homing phase, so total life is
 * wanderTime plus lifeTime.
 */
using UnityEngine;

public class PurpleProjectile : MonoBehaviour
{
	#region Fields
	
	public GameObject player;
	public Vector3 direction;

	private ProjectileStats myStats;
	
	#endregion
	
	#region TEST

	private Vector3 rotation;
	public float rotationSpeed = Consts.easyRotationSpeedPurpleProjectile;
	public float wanderTime = 0.5f;
	
	#endregion

	public static float movementSpeed = Consts.easySpeedPurpleProjectile;
	
	public float lifeTime = 5.0f;
	
	private float temporaryTime;
	
	private void Awake()
	{
		player = GameObject.Find("Player");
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
			movementSpeed = Consts.easySpeedPurpleProjectile;
			break;
		case GameType.Dificulty.medium:
			movementSpeed = Consts.mediumSpeedPurpleProjectile;
			break;
		case GameType.Dificulty.hard:
			movementSpeed = Consts.hardSpeedPurpleProjectile;
			break;
		}
	}
	
	public void Reset ()
	{
		// Reset gives a longer life (9 seconds) and faster turning (4) than the field
		// initializers.
		movementSpeed = Consts.easySpeedPurpleProjectile;
		rotationSpeed = 4.0f;
		wanderTime = 0.5f;
		lifeTime = 9.0f;
		temporaryTime = 1.0f;
		
		SetSpeed();
	}

	public void SetDirection(Vector3 _direction)
	{
		direction = _direction;
	}

	private void Update()
	{
		if (wanderTime > 0)
		{
			wanderTime -= Time.deltaTime;
			// Translate defaults to local space, so direction is taken relative to the
			// projectile's current rotation.
			transform.Translate(direction * Time.deltaTime * movementSpeed);
		}
		else
		{
			Vector3 v3Direction = player.transform.position - transform.position;
			float v3Degrees = Mathf.Atan2(v3Direction.x, v3Direction.y) * Mathf.Rad2Deg;
			rotation.z = 360 - v3Degrees;
			if (temporaryTime > 0)
			{
				temporaryTime -= Time.deltaTime;
				transform.eulerAngles = rotation;
			}
			else
			{
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(rotation), rotationSpeed * Time.deltaTime);
			}
			
			transform.Translate(Vector3.up * Time.deltaTime * movementSpeed );
			
			lifeTime -= Time.deltaTime;
			if (lifeTime < 0)
			{
				LevelManager.instance.UnregisterObject(gameObject);
				myStats.Die();
			}
		}
	}
}
