/*
 * Moves a top-down player from a single joystick, es, whose x and y both drive the direction flags
 * through Left, Right, Up and Down. Update then limits movement to the Consts bounds, eases the
 * child sprite toward the chosen angle and moves the object. It has no pause check and no touch
 * check, and it reports nothing to audio.
 */
using UnityEngine;

public class SingleJoystickMovement : MonoBehaviour {
	
	public float playerSpeed;
	public float playerRotationSpeed;
	
	public bool up;
	public bool down;
	public bool left;
	public bool right;
	
	public EasyJoystick es;
	public EasyJoystick es2;
	
	public Vector3 direction = new Vector3(0,0,0);
	public Vector3 rotation = new Vector3(0,0,0);
	private GameObject sprite;
	
	// Use this for initialization
	void Start () {
		sprite = transform.GetChild(0).gameObject;
	}
	
	public void Left(){
		// Stick signs are inverted in local space: Left gives +x and Up gives -y.
		direction.x = 1;
		if(right == true){
			right = false;
			left = true;
		}
		else{
			left = true;
		}
		rotation.z = 270;
	}
	public void Right(){
		direction.x = -1;
		if(left == true){
			left = false;
			right = true;
		}
		else{
			right = true;
		}
		rotation.z = 90;
	}
	public void Up(){
		direction.y = -1;
		
		if(down == true){
			down = false;
			up = true;
		}
		else{
			up = true;
		}
		
		// This reads the horizontal flag set earlier in the same Update, so up with right held
		// aims at 135 and up alone at 180.
		if (right){
			rotation.z = 135; 
		}
		else if (left){
			rotation.z = 225;
		}
		else{
			rotation.z = 180;
		}
		
	}
	public void Down(){
		direction.y = 1;
		
		if(up == true){
			up = false;
			down = true;
		}
		else{
			down = true;
		}
		
		if (right){
			rotation.z = 45;
		}
		else if (left){
			rotation.z = 315; 
		}
		else{
			rotation.z = 0;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(es.JoystickValue.x < .1f || es.JoystickValue.x > -.1f){
			left = right = false;
			direction.x = 0;
		}
		if(es.JoystickValue.y < .1f || es.JoystickValue.y > -.1f){
			up = down = false;
			direction.y = 0;
		}
		
		// These separate ifs cannot both fire, since x cannot be above 0.2 and below -0.2 at once;
		// values within ±0.2 leave the axis idle.
		if(es.JoystickValue.x > .2f){
			Right();
		}
		if(es.JoystickValue.x < -.2f){
			 Left();
		}
		
		if(es.JoystickValue.y > .2f){
			 Up();
		}
		if(es.JoystickValue.y < -.2f){
			 Down();
		}
		
		if(up == true){
			if(transform.position.y > Consts.maxY){
				direction.y = 0;
			}
		}
		if(down == true){
			if(transform.position.y < Consts.minY){
				direction.y = 0;
			}
		}
		
		if(left == true){
			if(transform.position.x < Consts.minX){
				direction.x = 0;
			}
		}
		if(right == true){
			if(transform.position.x > Consts.maxX){
				direction.x = 0;
			}
		}
		
		
		// When one axis has been zeroed at an edge, these point the sprite along the axis that
		// still moves.
		if(down && left){
			if((direction.x == 0) || (direction.y == 0)){
				rotation.z = 270;
			}
		}
		if(down && right){
			if((direction.x == 0) || (direction.y == 0)){
				rotation.z = 90;
			}
		}
		if(up && left){
			if((direction.x == 0) || (direction.y == 0)){
				rotation.z = 270;
			}
		}
		if(up && right){
			if((direction.x == 0) || (direction.y == 0)){
				rotation.z = 90;
			}
		}
		
		
		if(down && right && direction.x == 0 && direction.y != 0){
			rotation.z = 0;
		}
		if(up && left && direction.x == 0 && direction.y != 0){
			rotation.z = 180;
		}
		if(up && right && direction.x == 0 && direction.y != 0){
			rotation.z = 180;
		}
		if(down && left && direction.x == 0 && direction.y != 0){
			rotation.z = 0;
		}
		
		sprite.transform.rotation = Quaternion.Slerp(sprite.transform.rotation, 
						Quaternion.Euler(rotation), playerRotationSpeed * Time.deltaTime);
		
		float newSpeed = playerSpeed;
		
		// Scaling by 1/√2 keeps diagonal speed equal to straight speed.
		if (direction.x != 0 && direction.y != 0){
			newSpeed /= Mathf.Sqrt(2f);
		}
		
		if(up || down || left || right){
			// Each step uses 1 / Application.targetFrameRate instead of Time.deltaTime. At a
			// target of 60 and a speed of 6, every frame moves 0.1 units along a straight axis,
			// whatever the real frame time.
			transform.Translate(direction * 1f / Application.targetFrameRate * newSpeed);
		}
	}
}
