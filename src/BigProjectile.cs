/*
 * Homing projectile that moves forward along its own up axis each frame and turns toward the
 * player. It snaps its facing straight at the player for the first second, then eases toward the
 * player with Slerp. After lifeTime seconds it unregisters from LevelManager and hands its death
 * to the sibling ProjectileStats.
 */
using UnityEngine;

public class BigProjectile : MonoBehaviour
{
	#region Fields
	
	public GameObject player;
	public GameObject playerSprite;
	
	private ProjectileStats myStats;
	
	#endregion
	
	#region TEST

	private Vector3 rotation;
	public float rotationSpeed = 2.0f;
	
	#endregion

	public int movementSpeed = 4;
	
	public float lifeTime = 10.0f;
	
	private Vector3 v3Direction;
	private float temporaryTime;
	
	private void Awake()
	{
		player = PlayerStats.instance.gameObject;
		playerSprite = player.transform.GetChild(0).gameObject;
		myStats = GetComponent<ProjectileStats>();
		
		rotation = new Vector3(0, 0, 0);
		temporaryTime = 1.0f;
	}
	
	public void Reset ()
	{
		rotationSpeed = 2.0f;
		movementSpeed = 4;
		lifeTime = 10.0f;
		temporaryTime = 1.0f;
	}
	
	private void Update()
	{
		transform.Translate(Vector3.up * Time.deltaTime * movementSpeed );
	
	
		v3Direction = player.transform.position - transform.position;
		// Atan2(x, y) gives the clockwise angle from world up, and 360 minus it converts that to
		// Unity's counterclockwise z rotation; e.g. a player straight to the right gives 90
		// degrees, so z is 270 and the projectile faces right.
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
		
		lifeTime -= Time.deltaTime;
		if (lifeTime < 0)
		{
			LevelManager.instance.UnregisterObject(gameObject);
			myStats.Die();
		}
	}
}
