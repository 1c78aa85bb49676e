// The host's scenes: the objects of ChooseType and MainTraining with their components and
// inspector values, as the Unity editor would hold them.
using System;
using UnityEngine;

public static class Scenes {

	public static void Register () {
		Engine.scenes["ChooseType"] = () => Make("menu", 0, 0).AddComponent<ChooseTypeScript>();
		Engine.scenes["MainTraining"] = MainTraining;
	}

	static void MainTraining () {
		Add<GameControllerScript>(Make("Game controller", 0, 0), "gameTimeAllowed", 60f, "goalFx", Clip("goal"), "endGameFx", Clip("end of match"),
			"exitButton", Button("exit"), "loseButton", Button("lose"), "winButton", Button("win"), "tieButton", Button("tie")).gameObject.AddComponent<AudioSource>();
		GameObject ball = Body("ball", 0, 0.15f);
		Add<BallBehaviourScript>(ball, "ballDrag", 1f, "ballDragTouching", 2f);
		ball.AddComponent<PhotonView>();
		Add<PlayerBlueController>(Player("playerBlue", -3), "speed", 500f, "power", 8f, "playerDrag", 1f, "topSpeed", 3f, "sprite1", Sprite("blue"), "sprite2", Sprite("blue kicking"),
			"chutFx", Clip("kick"), "leftCenterCol", Blocker("left centre blocker"), "joystick", Make("joystick", 0, 0).AddComponent<Joystick>());
		Button("kick");
		Add<PlayerRedAIScript>(Player("playerRedAI", 3), "speed", 500f, "power", 4f, "playerDrag", 1f, "topSpeed", 1.5f, "sprite1", Sprite("red"), "sprite2", Sprite("red kicking"),
			"chutFx", Clip("kick"), "rightCenterCol", Blocker("right centre blocker"));
		Detector<goalDetectorLeftScript>("goal detector left", -12);
		Detector<goalDetectorRightScript>("goal detector right", 12);
		GameObject camera = Make("Main Camera", 0, 0);
		camera.AddComponent<Camera>();
		Add<CameraScript>(camera, "target", ball);
	}

	static GameObject Make (string name, float x, float y) {
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, 0);
		return o;
	}

	/// <summary>Sets the component's public fields by name, as the inspector does.</summary>
	static T Add<T> (GameObject o, params object[] fields) where T : Component, new() {
		T component = o.AddComponent<T>();
		for (int i = 0; i < fields.Length; i += 2) {
			typeof(T).GetField((string)fields[i]).SetValue(component, fields[i + 1]);
		}
		return component;
	}

	static GameObject Body (string name, float x, float radius) {
		GameObject o = Make(name, x, 0);
		o.AddComponent<Rigidbody2D>();
		o.AddComponent<CircleCollider2D>().radius = radius;
		return o;
	}

	static GameObject Player (string name, float x) {
		GameObject o = Body(name, x, 0.3f);
		o.tag = "Players";
		o.AddComponent<SpriteRenderer>();
		o.AddComponent<AudioSource>();
		return o;
	}

	/// <summary>The centre circle that keeps a side out after it scores, until the other side touches the ball.</summary>
	static GameObject Blocker (string name) {
		GameObject o = Make(name, 0, 0);
		o.AddComponent<CircleCollider2D>().radius = 1;
		return o;
	}

	static void Detector<T> (string name, float x) where T : Component, new() {
		GameObject o = Make(name, x, 0);
		o.AddComponent<BoxCollider2D>().size = new Vector2(1, 3);
		o.AddComponent<T>();
	}

	static ETCButton Button (string name) { return Make(name + " button", 0, 0).AddComponent<ETCButton>(); }
	static AudioClip Clip (string name) { return new AudioClip { name = name }; }
	static Sprite Sprite (string name) { return new Sprite { name = name }; }
}
