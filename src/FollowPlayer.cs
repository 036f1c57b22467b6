/*
 * Eases this object's rotation each frame so that its local negative X axis turns toward the
 * player.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour {
	
	GameObject target;
	Vector3 rotation;
	float rotationSpeed;
	
	void Start () {
		target = PlayerStats.instance.gameObject;
		rotation = new Vector3();
		rotationSpeed = 3;
	}
	
	// Update is called once per frame
	void Update () {
		
		Vector3 dir = target.transform.position - transform.position;
		float angle = Mathf.Atan2 (dir.x, dir.y) * Mathf.Rad2Deg;
		angle += 90;
		// With the player straight above, Atan2 gives 0, plus 90 is 90, so z is 270.
		rotation.z = 360 - angle;
		transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (rotation), rotationSpeed * Time.deltaTime);
		
	}
}
