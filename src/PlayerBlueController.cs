/*
 * Controls the blue player from a joystick and a kick input, either the space key or the
 * chutButtonPressed flag set by the button methods. FixedUpdate turns the joystick position into a
 * force, caps speed at topSpeed, and kicks the ball when the kick input is active while the player
 * touches it. Update swaps the sprite to show the kick pose, even after stopGame. The controller's
 * canTouch, notCanTouch and otherTouched toggle the leftCenterCol collider, and a ball touch after
 * canTouch tells the red AI through its otherTouched.
 */
using UnityEngine;
using System;
[System.Serializable]


public class PlayerBlueController : MonoBehaviour
{
	public float speed;
	private bool touchingBall = false;
	public float power;
	public float playerDrag;
	public float topSpeed;

	private bool gameRunning = true;
	private Vector3 startPos;
	public Sprite sprite1, sprite2;
	SpriteRenderer spriteRenderer;
	public Joystick joystick;
	public AudioClip chutFx;
	public GameObject leftCenterCol;
	public bool chutButtonPressed = false;
	/// <summary>
	/// Holds a space key-down from Update until the next FixedUpdate uses it.
	/// </summary>
	private bool spacePressed = false;
	// Initialization

	void Start () {
		GetComponent<Rigidbody2D>().drag = playerDrag;
		startPos = transform.position;
		Input.multiTouchEnabled = true;
		spriteRenderer = GetComponent<SpriteRenderer>();
		if(spriteRenderer.sprite == null){
			spriteRenderer.sprite = sprite1;//set the sprite in the component renderer
		}

		// Starts disabled; among the methods here, only notCanTouch enables it.
		leftCenterCol.GetComponent<Collider2D>().enabled = false;



	}

	// test if the player is touching the ball

	void OnCollisionEnter2D(Collision2D coll){
		if (coll.gameObject.name == "ball") {
			touchingBall = true;
			// While tellTouchStart is set by canTouch, each ball contact calls the red AI's
			// otherTouched, which disables that side's centre collider.
			if (this.tellTouchStart) {
				GameObject playerGoObj = GameObject.Find("playerRedAI");
				PlayerRedAIScript player = (PlayerRedAIScript)playerGoObj.GetComponent(typeof(PlayerRedAIScript));
				player.otherTouched();
			}
		} 
	}
	
	void OnCollisionExit2D(Collision2D coll){
		if (coll.gameObject.name == "ball") {
			touchingBall = false;
		} 
		
	}
	
	// Update is called once per frame
	void Update () {
		// After stopGame only the sprite still reacts to input, because FixedUpdate also skips
		// movement and kicks.
		if (this.gameRunning == false) {
			if (Input.GetKeyUp ("space") || this.chutButtonPressed == false) {
				spriteRenderer.sprite = sprite1;//set the sprite in the component renderer
			}
				
			if (Input.GetKeyDown ("space") || this.chutButtonPressed == true) {
				
				spriteRenderer.sprite = sprite2;
			}
			return;
		}
		if (Input.GetKeyUp ("space") || this.chutButtonPressed == false) {
			spriteRenderer.sprite = sprite1;//set the sprite in the component renderer
		}
		
		if (Input.GetKeyDown ("space") || this.chutButtonPressed == true) {
			
			spriteRenderer.sprite = sprite2;
		}
		// Key-down lasts one frame, which may have no physics step: it is kept for the next FixedUpdate.
		if (Input.GetKeyDown ("space")) {
			this.spacePressed = true;
		}
	}





	void movePlayer (float xMov, float yMov){
		// Force is scaled by mass, so acceleration depends only on input, speed and frame time:
		// x=1, mass 2, deltaTime 0.02 and speed 500 give a force of 20.
		GetComponent<Rigidbody2D> ().AddForce (new Vector2 (xMov *GetComponent<Rigidbody2D> ().mass * Time.deltaTime * speed, yMov * GetComponent<Rigidbody2D> ().mass * Time.deltaTime * speed));
		
		if (GetComponent<Rigidbody2D> ().velocity.magnitude > topSpeed) {
			GetComponent<Rigidbody2D> ().velocity = GetComponent<Rigidbody2D> ().velocity.normalized * topSpeed;
		}
	}

	// Move the player

	void FixedUpdate (){
		if (this.gameRunning == false) {
			return;
		}
		Vector2 jpos = this.joystick.JoystickPosition;
		movePlayer (jpos.x, jpos.y);
		// Kick the ball
		if (this.spacePressed == true || this.chutButtonPressed == true) {
			if (touchingBall == true) {
				
				chut ();
			}
		}
		// Cleared on every step so one key press gives at most one kick attempt.
		this.spacePressed = false;
	}

	void chut(){

		GetComponent<AudioSource>().clip = chutFx;
		GetComponent<AudioSource>().Play();

		GameObject gameObj = GameObject.Find("ball");
		// The kick replaces the ball's velocity with power along the line from player to ball,
		// whatever its earlier motion.
		Vector3 dir = (gameObj.transform.position - transform.position).normalized;
		gameObj.GetComponent<Rigidbody2D> ().velocity = new Vector2(dir.x*power, dir.y*power);

	}


	private bool playerCanTouch = true;
	private bool tellTouchStart = false;


	/// <summary>
	/// Called by the controller's reset on the side that did not score.
	/// </summary>
	public void canTouch(){
		this.playerCanTouch = true;
		this.tellTouchStart = true;

		this.leftCenterCol.GetComponent<Collider2D>().enabled = false;
	}
	public void notCanTouch(){
		this.playerCanTouch = false;
		this.tellTouchStart = false;

		this.leftCenterCol.GetComponent<Collider2D>().enabled = true;
	}

	/// <summary>
	/// Called by the red AI when it touches the ball after its own canTouch; it lifts this side's
	/// restriction and disables the collider.
	/// </summary>
	public void otherTouched(){
		this.playerCanTouch = true;
		this.tellTouchStart = false;

		this.leftCenterCol.GetComponent<Collider2D>().enabled = false;
	}



	public void resetPositions(){
		transform.position = this.startPos;
		GetComponent<Rigidbody2D> ().velocity = new Vector2 (0,0);
	}


	public void stopGame(){
		this.gameRunning = false;
	}

	public void buttonRightPressed(){
		this.chutButtonPressed = true;
	}
	public void buttonRightUnpressed(){
		this.chutButtonPressed = false;
		
	}
}
