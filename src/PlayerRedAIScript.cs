/*
 * Moves the red bot toward the ball. Once the bot is within 0.43 units or touching the ball, it
 * steers around it and kicks when aligned with the left goal at (-12, 0, 0). It uses the same
 * kickoff scheme as the blue player, with canTouch, notCanTouch and otherTouched toggling
 * rightCenterCol. Every GUI pass it draws a "Bot" label near its screen position. stopGame halts
 * FixedUpdate until resetPositions or restartGame sets gameRunning again.
 */
using UnityEngine;

public class PlayerRedAIScript : MonoBehaviour {

	public float speed;
	private bool touchingBall = false;
	public float power;

	public float playerDrag;
	public float topSpeed;

	private bool gameRunning = true;
	private bool playerCanTouch = true;
	private Vector3 startPos;

	
	/// <summary>
	/// Goal centres in world units, set in Start; the kicking logic aims only at leftDoor.
	/// </summary>
	private Vector3 leftDoor ;
	private Vector3 rightDoor ;

	public Sprite sprite1, sprite2;
	SpriteRenderer spriteRenderer;

	public AudioClip chutFx;

	public GameObject rightCenterCol;
	// Use this for initialization
	void Start () {
		GetComponent<Rigidbody2D>().drag = playerDrag;
		startPos = transform.position;
		
		
		leftDoor = new Vector3(-12, 0, 0);
		rightDoor = new Vector3(12, 0, 0);

		rightCenterCol.GetComponent<Collider2D>().enabled = false;

		spriteRenderer = GetComponent<SpriteRenderer>(); //accessing the component renderer on our object
		if(spriteRenderer.sprite == null){
			spriteRenderer.sprite = sprite1;//set the sprite in the component renderer
		}
	}

	// Touching the ball
	void OnCollisionEnter2D(Collision2D coll){
		if (coll.gameObject.name == "ball") {
			touchingBall = true;
			// Only after canTouch: each ball contact calls the blue player's otherTouched to lift
			// that side's restriction.
			if (this.tellTouchStart) {
				GameObject playerGoObj = GameObject.Find("playerBlue");
				PlayerBlueController player = (PlayerBlueController)playerGoObj.GetComponent(typeof(PlayerBlueController));
				player.otherTouched();
			}
		} 
	}
	void OnCollisionExit2D(Collision2D coll){
		if (coll.gameObject.name == "ball") {
			touchingBall = false;
		}

	}

	public Transform targetName;
	private Rect rectName = new Rect(0,0,300,100);
	private Vector2 offsetName =  new Vector2(0,1.5f);
	private GUIStyle boxGuiStyle;
	
	void OnGUI()
	{
		// Rebuilt on each call, so the font size follows the current screen height.
		boxGuiStyle = new GUIStyle();
		boxGuiStyle.fontSize = Screen.height * 10 / 233;
		Vector3 wantedPos = Camera.main.WorldToScreenPoint(transform.position);
		GUI.backgroundColor = Color.clear;
		GUI.contentColor = Color.black;
		GUI.skin.label.alignment = TextAnchor.UpperRight;
		// Screen y is flipped into GUI coordinates, which start at the top; the box is shifted
		// left by 8/373 of the screen width and down by 10/233 of its height.
		GUI.Box(new Rect(wantedPos.x-Screen.width*8/373, Screen.height - wantedPos.y + 10*Screen.height/233, 150, 22), "Bot", boxGuiStyle);
	}

	// Check AI and move accordingly

	void Update () {
		
	}

	void FixedUpdate(){
		if (this.gameRunning == false) {
			return;
		}

		GameObject gameObj = GameObject.Find ("ball");
		// Farther than 0.43 and not touching means chase the ball; otherwise the bot lines up and
		// kicks.
		float playerDistance = Vector3.Distance (gameObj.transform.position, transform.position);


		if (playerDistance > 0.43 && touchingBall == false) {
						goToTheBall ();
				} else {
						goRoundAndKick ();
				}
		

	}


	// The AI moves behind the ball and fires at the left Goal

	void goRoundAndKick(){
		GameObject gameObj = GameObject.Find ("ball");
		Vector3 normal = (gameObj.transform.position - transform.position).normalized;
		Vector3 toCenter = (leftDoor - transform.position).normalized;

		Debug.DrawLine (leftDoor, gameObj.transform.position, Color.red);
		Debug.DrawLine (gameObj.transform.position, transform.position, Color.red);

		// Unsigned angle between the directions to the left goal and to the ball; a negative
		// cross-product z flips its sign, so positive means the ball lies counterclockwise of the
		// goal direction.
		float angle = Vector3.Angle (toCenter, normal);
		Vector3 vectorSeparatingAngle = Vector3.Cross(toCenter, normal);
		if (vectorSeparatingAngle.z < 0.0f) {
			angle = -angle; 
		}

		// Kicks only when the bot is right of the ball and within 12 degrees of the goal line: bot
		// at (2,0) with the ball at (1,0) gives angle 0 and a kick.
		if(transform.position.x > gameObj.transform.position.x && Mathf.Abs(angle) < 12){
			chut();
		}

		// A bot left of the ball heads straight right to get past it.
		if (transform.position.x < gameObj.transform.position.x) {
			if(transform.position.y > gameObj.transform.position.y){
				Vector2 heading = new Vector2(1.0f, 0).normalized;
				movePlayer(heading.x, heading.y);
			}else{
				Vector2 heading = new Vector2(1.0f, 0).normalized;
				movePlayer(heading.x, heading.y);
			}
		}else{
			// Right of the ball, the sign of the angle and whether the bot is above or below the
			// ball pick one of four diagonal headings.
			if (angle > 0) {

				if(transform.position.y > gameObj.transform.position.y){
					Vector2 heading = new Vector2(1.0f, -1.0f).normalized;
					movePlayer(heading.x, heading.y);
				}else{
					Vector2 heading = new Vector2(-1.0f, -1.0f).normalized;
					movePlayer(heading.x, heading.y);
				}

			}else{
				if(transform.position.y > gameObj.transform.position.y){
					Vector2 heading = new Vector2(-1.0f, 1.0f).normalized;
					movePlayer(heading.x, heading.y);
				}else{
					Vector2 heading = new Vector2(1.0f, 1.0f).normalized;
					movePlayer(heading.x, heading.y);
				}
			}
		}
	}

	/// <summary>
	/// Same force rule as the blue player: input times mass, Time.deltaTime and speed, with
	/// velocity cut back to topSpeed.
	/// </summary>
	void movePlayer (float xMov, float yMov){
		GetComponent<Rigidbody2D> ().AddForce (new Vector2 (xMov *GetComponent<Rigidbody2D> ().mass * Time.deltaTime * speed, yMov * GetComponent<Rigidbody2D> ().mass * Time.deltaTime * speed));
		
		if (GetComponent<Rigidbody2D> ().velocity.magnitude > topSpeed) {
			GetComponent<Rigidbody2D> ().velocity = GetComponent<Rigidbody2D> ().velocity.normalized * topSpeed;
		}
	}
	// Move towards the ball
	void goToTheBall(){
		GameObject gameObj = GameObject.Find ("ball");

		Vector3 normal = (gameObj.transform.position - transform.position).normalized;
		movePlayer (normal.x, normal.y);
	}

	// Kick the ball and change its velocity
	void chut(){

		GetComponent<AudioSource>().clip = chutFx;
		GetComponent<AudioSource>().Play();

		GameObject gameObj = GameObject.Find("ball");
		Vector3 dir = (gameObj.transform.position - transform.position).normalized;
		// The ball's velocity is replaced by power along the bot-to-ball direction.
		gameObj.GetComponent<Rigidbody2D> ().velocity = new Vector2(dir.x*power, dir.y*power);
	}


	public void canTouch(){
		this.playerCanTouch = true;
		this.tellTouchStart = true;

		this.rightCenterCol.GetComponent<Collider2D>().enabled = false;
	}
	public void notCanTouch(){
		this.playerCanTouch = false;
		this.tellTouchStart = false;
		
		this.rightCenterCol.GetComponent<Collider2D>().enabled = true;
	}
	private bool tellTouchStart = false;
	public void otherTouched(){
		this.playerCanTouch = true;
		this.tellTouchStart = false;
		
		this.rightCenterCol.GetComponent<Collider2D>().enabled = false;
	}


	/// <summary>
	/// This also sets gameRunning, so the bot resumes after the stopGame call the ball makes on a
	/// goal.
	/// </summary>
	public void resetPositions(){
		gameRunning = true;
		transform.position = this.startPos;
		GetComponent<Rigidbody2D> ().velocity = new Vector2 (0,0);
	}

	public void stopGame(){
		this.gameRunning = false;
	}
	public void restartGame(){
		this.gameRunning = true;

	}
}
