/*
 * Flips the sign of the object's local x scale each frame, so the scale is negative while the
 * player is to its right and positive while the player is to its left; equal x changes nothing.
 */
using UnityEngine;

public class SpriteFollow : MonoBehaviour {

	GameObject player;

	// Use this for initialization
	void Start () {

		player = PlayerStats.instance.gameObject;

	
	}
	
	// Update is called once per frame
	void Update () {

		Vector3 sc = transform.localScale;

		if(transform.position.x - player.transform.position.x < 0){


			if(transform.localScale.x > 0){

				sc.x *= -1;
			}


		}
		else if(transform.position.x - player.transform.position.x > 0){

			if(transform.localScale.x < 0){

				sc.x *= -1;
			}

		}

		transform.localScale = sc;
	
	}
}
