/*
 * Makes a decor object drift slowly inside a 6 by 6 box centred on where it started. It moves
 * toward a random point at 0.3 units per second for a random 1 to 6 seconds, then picks a new
 * point and time.
 */
using UnityEngine;

public class Environment : MonoBehaviour {

	private float randomTime;
	private Vector3 newPosition;
	private float speed;
	private float maxX;
	private float maxY;

	void Awake () {

		speed = 0.3f;

		maxX = this.transform.position.x + 3;
		maxY = this.transform.position.y + 3;

		newPosition = this.transform.position;
		GetNewPosition();
		GetRandomTime();
	}

	//get a random posotion from current possition with a range of x and y
	void GetNewPosition () {
		float x = Random.Range (maxX - 6, maxX);
		float y = Random.Range (maxY - 6, maxY);

		newPosition.x = x;
		newPosition.y = y;
	}

	void GetRandomTime(){
		randomTime = Random.Range (1, 7);
	}

	void Update () {

		if (randomTime > 0) {
			randomTime -= Time.deltaTime;
			transform.position = Vector3.MoveTowards(transform.position, newPosition, speed * Time.deltaTime);
		} else {
			GetRandomTime();
			GetNewPosition();
		}
	}
}
