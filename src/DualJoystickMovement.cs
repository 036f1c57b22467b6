/*
 * Moves a top-down player from two on-screen joysticks, one read only for its x axis and one only
 * for its y axis. Each frame Update turns the stick values into direction flags through Left,
 * Right, Up and Down, which also pick a target sprite angle. It then zeroes any axis pushing past
 * the Consts bounds, fixes the angle for diagonals, eases the child sprite toward it, and moves
 * the object while a touch is held.
 */
using UnityEngine;

public class DualJoystickMovement : MonoBehaviour {
	
	public float playerSpeed;
	public float playerRotationSpeed;
	private float newSpeed;
	
	public bool up;
	public bool down;
	public bool left;
	public bool right;
	
	public Vector3 direction = new Vector3(0,0,0);
	public Vector3 rotation = new Vector3(0,0,0);
	private GameObject sprite;
	public EasyJoystick rightLeftJoystick;
	public EasyJoystick upDownJoystick;
	
	void Awake(){
		// On narrow screens both joystick zones are enlarged to a radius of 200.
		if(Screen.width < 500){
			rightLeftJoystick.ZoneRadius = 200;
			upDownJoystick.ZoneRadius = 200;
		}
	}
	
	// Use this for initialization
	void Start () {
		sprite = transform.GetChild(0).gameObject;
	}
	
	public void Left(){
		// Stick signs are inverted in local space: Left gives +x, Right -x, Up -y and Down +y.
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
		
		// The angle reads the horizontal flag set earlier in the same Update, so up with right
		// held aims at 135 and up alone at 180.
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
	void Update (){
		
		// Returning here skips the audio update, so playerIsMoving keeps its last value while
		// paused.
		if (LevelManager.instance.gamePaused == true){
			direction = Vector3.zero;
			
			up = false;
			down = false;
			left = false;
			right = false;
			return;
		}
		
		if(rightLeftJoystick.JoystickValue.x < .1f || rightLeftJoystick.JoystickValue.x > -.1f){
			left = right = false;
			direction.x = 0;
		}
		if(upDownJoystick.JoystickValue.y < .1f || upDownJoystick.JoystickValue.y > -.1f){
			up = down = false;
			direction.y = 0;
		}
		
		if(rightLeftJoystick.JoystickValue.x > 0.01f){
			Right();
		}
		else if(rightLeftJoystick.JoystickValue.x < -0.01f){
			 Left();
		}
		if(upDownJoystick.JoystickValue.y > 0.01f){
			Up();
		}
		else if(upDownJoystick.JoystickValue.y < -0.01f){
			Down();
		}
		
		// Only the axis pushing toward an edge is zeroed, so a push away from that edge still
		// moves.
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
		
		
		// When a diagonal is held but an edge has zeroed one axis, these set the angle for the
		// motion that remains: horizontal only gives 270 or 90, vertical only gives 0 or 180.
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
		
		newSpeed = playerSpeed;
		
		// Diagonal moves divide speed by √2 so the combined speed equals a straight move; speed 5
		// gives about 3.54 per axis, for a length of 5.
		if (direction.x != 0 && direction.y != 0){
			newSpeed /= Mathf.Sqrt(2f);
		}
		
		if((up || down || left || right) && EasyTouch.GetTouchCount() > 0){
			transform.Translate(direction * Time.deltaTime * newSpeed);
			AudioManager.instance.playerIsMoving = true;
		}
		else{
			AudioManager.instance.playerIsMoving = false;
		}
	}
}
