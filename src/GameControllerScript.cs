/*
 * Runs a timed match between two sides. Update counts gameTimeRemaining down from gameTimeAllowed,
 * OnGUI draws the clock and both scores, and reaching zero ends the match. A goal call from the
 * ball pauses the clock and adds a point. After waitTime seconds a coroutine returns the players,
 * ball and goal detectors to their start positions, calls canTouch on the side that did not score
 * and calls notCanTouch on the scorer. The clock stays paused until restartTime, which the ball
 * calls on its first player contact after the reset; at the end both players stop and result
 * buttons appear.
 */
using UnityEngine;
using System.Collections;

public class GameControllerScript : MonoBehaviour {

	/// <summary>
	/// gameRunning false means the match is over; stopTimer only pauses the clock between a goal
	/// and the next kickoff touch.
	/// </summary>
	private bool gameRunning = true;
	private bool stopTimer = false;
	private bool missionCompleted = false;
	private float missionCompleteTime = 0;

	public float gameTimeAllowed;
	
	private Rect gameMessageDisplay;
	private string gameMessageLabel = System.String.Empty;

	private bool timedOut = false;
	private float gameTimeRemaining;

	private int leftScore;
	private int rightScore;

	/// <summary>
	/// Seconds between a counted goal and the position reset.
	/// </summary>
	private int waitTime;

	public AudioClip goalFx;
	public AudioClip endGameFx;

	public Font ScoreFont;
	public Font TimeFont;

	public ETCButton exitButton;
	public ETCButton loseButton;
	public ETCButton winButton;
	public ETCButton tieButton;

	private bool blueScored;
	private bool redScored;

	private GUIStyle largeFont;
	private GUIStyle largeFont2;
	private GUIStyle leftFont;
	private GUIStyle rightFont;
	
	// Use this for initialization
	void Start () {
		waitTime = 2;
		// Integer scaling by screen height: on a 466-pixel-high screen the size is 466*14/233 =
		// 28.
		int fontSize = Screen.height * 14 / 233;
		this.largeFont = new GUIStyle();
		largeFont.fontSize = fontSize;
		largeFont.normal.textColor = Color.white;
		largeFont.font = this.TimeFont;

		this.largeFont2 = new GUIStyle();
		largeFont2.fontSize = fontSize;
		largeFont2.normal.textColor = Color.white;
		largeFont2.font = this.ScoreFont;

		this.leftFont = new GUIStyle();
		leftFont.fontSize = fontSize;
		leftFont.normal.textColor = Color.blue;
		leftFont.font = this.ScoreFont;

		this.rightFont = new GUIStyle();
		rightFont.fontSize = fontSize;
		rightFont.normal.textColor = Color.red;
		rightFont.font = this.ScoreFont;


		this.exitButton.enabled = false;
		this.exitButton.visible = false;
		
		this.loseButton.enabled = false;
		this.loseButton.visible = false;
		this.winButton.enabled = false;
		this.winButton.visible = false;
		this.tieButton.enabled = false;
		this.tieButton.visible = false;
		startGame ();
	}
	
	void OnGUI()
	{
		// Once the match is over, only the end label and final scores are drawn, without the
		// clock.
		if(this.gameRunning == false)
		{
			GUI.Label(new Rect((Screen.width/2) - 20, 14f, 120, 50), "Time out" , this.largeFont2);
			GUI.Label(new Rect(80, 14f, 120, 50), ""+leftScore , leftFont);
			GUI.Label(new Rect(Screen.width-80, 14f, 120, 50), ""+rightScore, rightFont);
			return;
		}
		
		// Truncates to whole seconds: 125.7 remaining gives 2 minutes and 5 seconds, drawn as 2:05
		// by the first branch below.
		int timeRemaining = (int)this.gameTimeRemaining;
		int minutes = timeRemaining / 60;
		int seconds = timeRemaining % 60;
		
		if(seconds <= 9)
		{
			GUI.Label(new Rect((Screen.width/2) - 30, Screen.height*10/233, 120, 50), ""+minutes + ":0" + seconds , this.largeFont);

		}else{
			GUI.Label(new Rect((Screen.width/2) - 30, Screen.height*10/233, 120, 50), ""+minutes + ":" + seconds , this.largeFont);
		}


		GUI.Label(new Rect(60, Screen.height*12/233, 120, 50), ""+leftScore , leftFont);
		GUI.Label(new Rect(Screen.width-60, Screen.height*12/233, 120, 50), ""+rightScore, rightFont);
	}
	
	// Update is called once per frame
	void Update () {
		// Returning while stopTimer is set freezes the clock during the pause after a goal.
		if (this.gameRunning == false || this.stopTimer) {
			return;
		}
		this.gameTimeRemaining -= Time.deltaTime;
		if(this.gameTimeRemaining <= 0)
		{
			MatchComplete();
		}
	}

	/** Start the game **/
	private void startGame()
	{
		this.timedOut = false;
		this.gameTimeRemaining = this.gameTimeAllowed;
		this.missionCompleteTime = this.gameTimeAllowed;
		this.leftScore = 0;
		this.rightScore = 0;
		this.gameRunning = true;	
		this.stopTimer = false;
	}

	/// <summary>
	/// The sound plays on every call, but a point counts only while the match runs and the clock is
	/// not already paused, so repeated detector hits during the pause score once.
	/// </summary>
	public void goalScoredLeft(){
		GetComponent<AudioSource>().clip = goalFx;
		GetComponent<AudioSource>().Play();

		if (this.gameRunning == false || this.stopTimer) {
			return;
		}
		this.stopTimer = true;
		Debug.Log ("Goal left counted");
		// A hit on the left detector is credited to rightScore, and red is recorded as the scorer
		// for the reset.
		this.rightScore++;
		this.redScored = true;
		StartCoroutine(resetObjects(this.waitTime));


		
	}
	public void goalScoredRight(){
		GetComponent<AudioSource>().clip = goalFx;
		GetComponent<AudioSource>().Play();

		if (this.gameRunning == false || this.stopTimer) {
			return;
		}
		
		this.stopTimer = true;Debug.Log ("Goal right counted");
		// A hit on the right detector is credited to leftScore, and blue is recorded as the
		// scorer.
		this.leftScore++;
		this.blueScored = true;
		StartCoroutine(resetObjects(this.waitTime));

	}

	/// <summary>
	/// Runs waitTime seconds after a counted goal and finds every object by its scene name. The
	/// clock stays paused here and starts again only when the ball next touches a player.
	/// </summary>
	IEnumerator resetObjects(float waitTime){
		yield return new WaitForSeconds(waitTime);

		GameObject playerGoObj = GameObject.Find("playerBlue");
		PlayerBlueController player = (PlayerBlueController)playerGoObj.GetComponent(typeof(PlayerBlueController));
		player.resetPositions();

		GameObject playerGoObjR = GameObject.Find("playerRedAI");
		PlayerRedAIScript playerR = (PlayerRedAIScript)playerGoObjR.GetComponent(typeof(PlayerRedAIScript));
		playerR.resetPositions();

		GameObject gameObj = GameObject.Find("ball");
		BallBehaviourScript ball = (BallBehaviourScript)gameObj.GetComponent(typeof(BallBehaviourScript));
		ball.resetPositions();

		GameObject gameObj2 = GameObject.Find("goal detector left");
		goalDetectorLeftScript goDetLeft = (goalDetectorLeftScript)gameObj2.GetComponent(typeof(goalDetectorLeftScript));
		goDetLeft.resetPositions();

		GameObject gameObj3 = GameObject.Find("goal detector right");
		goalDetectorRightScript goDetRight = (goalDetectorRightScript)gameObj3.GetComponent(typeof(goalDetectorRightScript));
		goDetRight.resetPositions();

		// The scorer gets notCanTouch and the other side gets canTouch; the flag is cleared so the
		// next goal starts fresh.
		if (this.redScored) {
			player.canTouch();
			playerR.notCanTouch();
			this.redScored = false;
		}
		if (this.blueScored) {
			playerR.canTouch();
			player.notCanTouch();
			this.blueScored = false;
		}
	}
	
	/// <summary>
	/// The early return keeps the end sound and the coroutine from running a second time.
	/// </summary>
	private void MatchComplete()
	{
		if(this.gameRunning == false)
		{
			return;
		}

		GetComponent<AudioSource>().clip = endGameFx;
		GetComponent<AudioSource>().Play();


		this.gameRunning = false;
		this.timedOut = true;



		GameObject playerGoObj = GameObject.Find("playerBlue");
		PlayerBlueController player = (PlayerBlueController)playerGoObj.GetComponent(typeof(PlayerBlueController));
		player.stopGame();

		GameObject playerGoObjR = GameObject.Find("playerRedAI");
		PlayerRedAIScript playerR = (PlayerRedAIScript)playerGoObjR.GetComponent(typeof(PlayerRedAIScript));
		playerR.stopGame();

		StartCoroutine(showExitButton(2));
	}

	/// <summary>
	/// One of the three comparisons always holds, so exactly one result button appears at once; the
	/// exit button follows after waitTime seconds.
	/// </summary>
	IEnumerator showExitButton(float waitTime){
		Debug.Log ("leftScore"+leftScore);
		Debug.Log ("rightScore"+rightScore);
		if (this.leftScore < this.rightScore) {
			Debug.Log("r1");
			loseButton.visible = true;
			loseButton.enabled = true;
		}
		if (this.leftScore > this.rightScore) {
			Debug.Log("r2");
			winButton.visible = true;
			winButton.enabled = true;
		}
		if (this.leftScore == this.rightScore) {
			Debug.Log("r3");
			tieButton.visible = true;
			tieButton.enabled = true;
		}


		yield return new WaitForSeconds(waitTime);
		exitButton.visible = true;
		exitButton.enabled = true;
	}
	public void restartTime(){
		this.stopTimer = false;
	}
	public void exitScene(){
		Application.LoadLevel ("ChooseType");
	}
}
