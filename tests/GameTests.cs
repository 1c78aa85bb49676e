using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each thing the game does, in the example's own MainTraining scene, driven
/// through the frame loop and the scripts' public calls as the host makes them; beside each, the
/// rules it rests on.
/// </summary>
public class GameTests {
	readonly List<string> log = new List<string>();

	public GameTests () {
		Scenes.Register();
		Engine.output = log.Add;
		Application.LoadLevel("MainTraining");
	}

	static GameObject Find (string name) { return GameObject.Find(name); }
	static T Find<T> (string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	static void Put (string name, float x, float y) { Find(name).transform.position = new Vector3(x, y, 0); }
	static string[] Hud () { return GUI.drawn.Select(d => d.text).ToArray(); }
	static string[] Buttons () { return Engine.FindAll<ETCButton>().Where(b => b.visible).Select(b => b.gameObject.name).ToArray(); }

	/// <summary>Puts the ball on the goal detector in the second frame of the match.</summary>
	static void Goal (string detector) {
		Engine.Frame();
		Find("ball").transform.position = Find(detector).transform.position;
		Engine.Frame();
	}

	[Fact]
	public void MenuLoadsTrainingAndAsksForMultiplayer () {
		Application.LoadLevel("ChooseType");
		ChooseTypeScript menu = Find<ChooseTypeScript>("menu");
		menu.buttonMultiplayerPressed();
		Assert.Equal("Scene 'RoomMultiplayer' couldn't be loaded: it is not in the build", log.Last());
		menu.buttonTrainingPressed();
		Assert.NotNull(Find("Game controller"));
	}

	[Fact]
	public void ClockCountsDownBetweenBluesScoreInBlueAndRedsInRed () {
		Engine.Run(0.5f);
		Assert.Equal(new[] { "0:59", "0", "0", "Bot" }, Hud());
		Assert.Equal(28, GUI.drawn[0].style.fontSize);
		Assert.Equal(Color.blue, GUI.drawn[1].style.normal.textColor);
		Assert.Equal(Color.red, GUI.drawn[2].style.normal.textColor);
		Assert.True(GUI.drawn[1].rect.x < GUI.drawn[2].rect.x);
	}

	[Fact]
	public void SecondsUnderTenShowALeadingZero () {
		Find<GameControllerScript>("Game controller").gameTimeAllowed = 65.5f;
		Engine.Frame();
		Assert.Equal("1:05", Hud()[0]);
	}

	[Theory]
	[InlineData("goal detector left", "Goal left counted", "0", "1")]
	[InlineData("goal detector right", "Goal right counted", "1", "0")]
	public void AGoalScoresForTheOtherSideStopsTheClockAndFreezesRed (string detector, string counted, string blue, string red) {
		Goal(detector);
		Engine.Run(1.9f);
		Assert.Contains("[sound] goal", log);
		Assert.Contains(counted, log);
		Assert.Equal(new[] { "0:59", blue, red, "Bot" }, Hud());
		Assert.True(Find<Rigidbody2D>("playerRedAI").velocity.magnitude < 0.5f);
	}

	[Fact]
	public void GoalsWhileOneIsPendingOrAfterTimeOutAreNotCounted () {
		Goal("goal detector left");
		Put("ball", 12, 0);
		Engine.Frame();
		Assert.Equal(2, log.Count(l => l == "[sound] goal"));
		Assert.DoesNotContain("Goal right counted", log);

		Application.LoadLevel("MainTraining");
		log.Clear();
		Find<GameControllerScript>("Game controller").gameTimeAllowed = 0.1f;
		Engine.Run(0.2f);
		Put("ball", -12, 0);
		Engine.Frame();
		Assert.Equal(new[] { "Time out", "0", "0", "Bot" }, Hud());
		Assert.DoesNotContain("Goal left counted", log);
	}

	[Fact]
	public void TwoSecondsAfterAGoalAllGoBackAndTheClockWaitsForATouch () {
		Goal("goal detector left");
		Put("playerBlue", -12, 0.3f);
		Put("goal detector left", -12, 3);
		Engine.Run(1.98f);
		Assert.Equal(new Vector3(-12, 0.3f, 0), Find("playerBlue").transform.position);
		Engine.Frame();
		Assert.Equal(new Vector3(0, 0, 0), Find("ball").transform.position);
		Assert.Equal(new Vector3(-3, 0, 0), Find("playerBlue").transform.position);
		Assert.Equal(new Vector3(3, 0, 0), Find("playerRedAI").transform.position);
		Assert.Equal(new Vector3(-12, 0, 0), Find("goal detector left").transform.position);
		Engine.Run(1);
		Assert.Equal("0:59", Hud()[0]);
		Put("playerBlue", -0.3f, 0);
		Engine.Run(1);
		Assert.Equal("0:58", Hud()[0]);
	}

	[Theory]
	[InlineData("goal detector left", "right centre blocker", "left centre blocker", "playerBlue")]
	[InlineData("goal detector right", "left centre blocker", "right centre blocker", "playerRedAI")]
	public void TheScorersBlockerIsOnUntilTheOtherSideTouches (string detector, string scorers, string others, string other) {
		Goal(detector);
		Engine.Run(2);
		Assert.True(Find<Collider2D>(scorers).enabled);
		Assert.False(Find<Collider2D>(others).enabled);
		Put(other, 0, 0.3f);
		Engine.Frame();
		Assert.False(Find<Collider2D>(scorers).enabled);
	}

	[Fact]
	public void AtTimeOutTheResultShowsAtOnceAndTheExitTwoSecondsLater () {
		Find<GameControllerScript>("Game controller").gameTimeAllowed = 1;
		Find<Joystick>("joystick").JoystickPosition = new Vector2(0, 1);
		Engine.Run(1.02f);
		Assert.Equal("[sound] end of match", log.Find(l => l.StartsWith("[sound]")));
		Assert.Equal(new[] { "Time out", "0", "0", "Bot" }, Hud());
		Assert.Equal(new[] { "kick button", "tie button" }, Buttons().OrderBy(b => b));
		Engine.Run(2);
		Assert.Contains("exit button", Buttons());
		Assert.True(Find<Rigidbody2D>("playerBlue").velocity.magnitude < 0.5f);
		Assert.True(Find<Rigidbody2D>("playerRedAI").velocity.magnitude < 0.5f);
		Find<GameControllerScript>("Game controller").exitScene();
		Assert.NotNull(Find("menu"));
	}

	[Theory]
	[InlineData("goal detector left", "lose button")]
	[InlineData("goal detector right", "win button")]
	public void TheResultFollowsBluesScoreAgainstReds (string detector, string result) {
		Find<GameControllerScript>("Game controller").gameTimeAllowed = 1;
		Goal(detector);
		Engine.Run(2);
		Put("playerBlue", -0.3f, 0);
		Engine.Run(1.2f);
		Assert.Equal(new[] { "kick button", result }, Buttons().OrderBy(b => b));
	}

	[Fact]
	public void JoystickDrivesBlueUpToTopSpeedAndTheKickSendsTheBallAway () {
		PlayerBlueController blue = Find<PlayerBlueController>("playerBlue");
		Find<Joystick>("joystick").JoystickPosition = new Vector2(0, 1);
		Engine.Run(2);
		Assert.InRange(Find<Rigidbody2D>("playerBlue").velocity.y, 2.5f, blue.topSpeed);
		Find<Joystick>("joystick").JoystickPosition = new Vector2(0, 0);
		Put("playerBlue", -3, 0);
		Put("ball", -2.6f, 0);
		Engine.Frame();
		blue.buttonRightPressed();
		Engine.Frame();
		Assert.Equal("[sound] kick", log.Last());
		Assert.InRange(Find<Rigidbody2D>("ball").velocity.x, 7f, blue.power);
		Assert.Equal(blue.sprite2, Find<SpriteRenderer>("playerBlue").sprite);
		blue.buttonRightUnpressed();
		Engine.Frame();
		Assert.Equal(blue.sprite1, Find<SpriteRenderer>("playerBlue").sprite);

		Put("ball", -3, 0.4f);
		Find<Rigidbody2D>("ball").velocity = new Vector2(0, 0);
		Engine.Frame();
		Input.Press("space");
		Engine.Frame(fixedStep: false);
		Engine.Frame();
		Assert.InRange(Find<Rigidbody2D>("ball").velocity.y, 7f, blue.power);
	}

	[Fact]
	public void RedRunsAtTheBallAndKicksItTowardTheLeftGoal () {
		Engine.Run(1);
		Assert.InRange(Find("playerRedAI").transform.position.x, 1f, 2.5f);
		Put("playerRedAI", 0.4f, 0.02f);
		Engine.Frame();
		Assert.Equal("[sound] kick", log.Last());
		Vector2 kick = Find<Rigidbody2D>("ball").velocity;
		Assert.True(kick.x < -3 && Mathf.Abs(kick.y) < 0.5f);
	}

	[Theory]
	[InlineData(-12.9f, 0f, -13.3f, 0f)]
	[InlineData(0f, 0f, 0.3f, 0.3f)]
	public void RedDoesNotKickFromTheLeftOfTheBallOrWhenNotLinedUp (float ballX, float ballY, float redX, float redY) {
		Engine.Frame();
		Put("ball", ballX, ballY);
		Put("playerRedAI", redX, redY);
		Engine.Frame();
		Assert.DoesNotContain("[sound] kick", log);
	}

	[Fact]
	public void BallDragIsHigherWhileAPlayerTouchesIt () {
		BallBehaviourScript ball = Find<BallBehaviourScript>("ball");
		Put("playerBlue", -0.3f, 0);
		Engine.Frame();
		Assert.Equal(ball.ballDragTouching, Find<Rigidbody2D>("ball").drag);
		Put("playerBlue", -3, 0);
		Engine.Frame();
		Assert.Equal(ball.ballDrag, Find<Rigidbody2D>("ball").drag);
	}

	[Fact]
	public void CameraFollowsTheBallWithinItsClamp () {
		Put("ball", 1, 0);
		Engine.Frame();
		Assert.Equal(new Vector3(1, -0.4f, -12), Find("Main Camera").transform.position);
		Put("ball", 20, 0);
		Engine.Frame();
		Assert.Equal(2 + 1643f / Screen.width, Find("Main Camera").transform.position.x);
		Put("ball", -20, 0);
		Engine.Frame();
		Assert.Equal(-2 - 1643f / Screen.width, Find("Main Camera").transform.position.x);
	}

	[Fact]
	public void ReclaimRequestsOwnershipOnlyWhenNotAlreadyMine () {
		BallBehaviourScript ball = Find<BallBehaviourScript>("ball");
		ball.reclaimOwnership();
		Assert.Equal(PhotonNetwork.player.ID, Find<PhotonView>("ball").ownerId);
		ball.reclaimOwnership();
		Assert.Equal(new[] { "RequestOwnership", "Not requesting ownership. Already mine." }, log.Skip(1));
	}
}
