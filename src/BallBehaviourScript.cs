/*
 * Drives the ball's physics reactions: drag switches between two values while an object tagged
 * Players is in contact, and a hit on a goal detector reports the goal to the game controller and
 * halts the red AI. After the controller calls resetPositions, the next player contact restarts
 * the controller's timer, so a goal, a reset and a touch must happen in that order.
 */
using UnityEngine;

public class BallBehaviourScript : Photon.MonoBehaviour {

	public float ballDrag;
	public float ballDragTouching;

	/// <summary>
	/// Set on a goal; together with positionsRestored it limits the timer restart to the first
	/// player contact after a reset.
	/// </summary>
	private bool goalScored = false;
	private bool positionsRestored = false;
	private Vector3 startPos;
	// Use this for initialization
	void Start () {
		GetComponent<Rigidbody2D>().drag = ballDrag;
		startPos = transform.position;
		positionsRestored = false;
	}

	void OnCollisionEnter2D(Collision2D coll){
		if (coll.gameObject.tag == "Players") {
			// Drag stays at ballDragTouching until OnCollisionExit2D puts back ballDrag.
			GetComponent<Rigidbody2D>().drag = ballDragTouching;
			// Both flags must be true, so a contact between the goal and the reset does not
			// restart the timer; clearing them means one restart per goal.
			if(goalScored && this.positionsRestored){
				goalScored = false;
				positionsRestored = false;
				GameObject gameController = GameObject.Find("Game controller");
				GameControllerScript controller = (GameControllerScript)gameController.GetComponent(typeof(GameControllerScript));
				controller.restartTime();
			}
		}
		// The left detector calls goalScoredLeft, which the controller credits to rightScore.
		if (coll.gameObject.name == "goal detector left") {
			Debug.Log("Goal left");
			GameObject gameController = GameObject.Find("Game controller");
			GameControllerScript controller = (GameControllerScript)gameController.GetComponent(typeof(GameControllerScript));
			controller.goalScoredLeft();
			goalScored = true;


			GameObject playerGoObj = GameObject.Find("playerRedAI");
			PlayerRedAIScript player = (PlayerRedAIScript)playerGoObj.GetComponent(typeof(PlayerRedAIScript));
			player.stopGame();

		} else if (coll.gameObject.name == "goal detector right") {
			Debug.Log("Goal right");
			GameObject gameController = GameObject.Find("Game controller");
			GameControllerScript controller = (GameControllerScript)gameController.GetComponent(typeof(GameControllerScript));
			controller.goalScoredRight();
			goalScored = true;

			GameObject playerGoObj = GameObject.Find("playerRedAI");
			PlayerRedAIScript player = (PlayerRedAIScript)playerGoObj.GetComponent(typeof(PlayerRedAIScript));
			player.stopGame();
		}
	}
	void OnCollisionExit2D(Collision2D coll){
		if (coll.gameObject.tag == "Players") {
			GetComponent<Rigidbody2D>().drag = ballDrag;
		}

	}

	void Update () {
	}

	/// <summary>
	/// Called by the controller's reset coroutine; setting positionsRestored arms the timer restart
	/// in OnCollisionEnter2D.
	/// </summary>
	public void resetPositions(){
		this.positionsRestored = true;
		transform.position = this.startPos;
		GetComponent<Rigidbody2D> ().velocity = new Vector2 (0,0);
	}


	/// <summary>
	/// Asks for ownership of the PhotonView only when the local player's ID differs from the
	/// current owner's ID.
	/// </summary>
	public void reclaimOwnership ()
	{
		if (photonView.ownerId == PhotonNetwork.player.ID) {
			Debug.Log ("Not requesting ownership. Already mine.");
			return;
		}
		Debug.Log ("RequestOwnership");
		photonView.RequestOwnership ();
	}
}
