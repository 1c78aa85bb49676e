// The start: does the host's part for the game's scripts. It loads ChooseType, reads the
// player's input one command a line from standard input, runs the frame loop and prints what
// the player would see and hear.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {

	const string Commands = "commands: training, multiplayer, joystick X Y, kick, release, space, wait SECONDS, exit, reclaim";

	public static void Main () {
		Scenes.Register();
		Application.LoadLevel("ChooseType");
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try {
				Command(words);
			} catch (FormatException) {
				Console.WriteLine(Commands);
			}
		}
	}

	static void Command (string[] words) {
		switch (words.Length == 0 ? "" : words[0]) {
		case "training":
			Find<ChooseTypeScript>("menu")?.buttonTrainingPressed();
			break;
		case "multiplayer":
			Find<ChooseTypeScript>("menu")?.buttonMultiplayerPressed();
			break;
		case "joystick":
			Joystick joystick = Find<Joystick>("joystick");
			if (words.Length != 3) {
				Console.WriteLine(Commands);
			} else if (joystick != null) {
				joystick.JoystickPosition = new Vector2(Number(words[1]), Number(words[2]));
			}
			break;
		case "kick":
			Find<PlayerBlueController>("playerBlue")?.buttonRightPressed();
			break;
		case "release":
			Find<PlayerBlueController>("playerBlue")?.buttonRightUnpressed();
			break;
		case "space":
			Input.Press("space");
			Engine.Frame();
			Input.Release("space");
			break;
		case "wait":
			Wait(words.Length == 2 ? Number(words[1]) : 1);
			break;
		case "exit":
			ETCButton exit = Find<ETCButton>("exit button");
			if (exit != null && exit.visible && exit.enabled) {
				Find<GameControllerScript>("Game controller").exitScene();
			} else {
				Console.WriteLine("The exit button is not showing.");
			}
			break;
		case "reclaim":
			Find<BallBehaviourScript>("ball")?.reclaimOwnership();
			break;
		default:
			Console.WriteLine(Commands);
			break;
		}
	}

	static T Find<T> (string name) where T : Component {
		GameObject o = GameObject.Find(name);
		if (o == null) {
			Console.WriteLine("There is no " + name + " in this scene.");
			return null;
		}
		return o.GetComponent<T>();
	}

	static float Number (string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	/// <summary>Runs the game, printing once a game-second what the player sees.</summary>
	static void Wait (float seconds) {
		for (; seconds > 0; seconds--) {
			Engine.Run(Math.Min(seconds, 1));
			string drawn = string.Join(", ", GUI.drawn.Select(d => string.Format(CultureInfo.InvariantCulture, "\"{0}\" {1} size {2} at ({3:F0}, {4:F0})", d.text, d.style.normal.textColor, d.style.fontSize, d.rect.x, d.rect.y)));
			string places = string.Join(" ", new[] { "ball", "playerBlue", "playerRedAI" }.Select(n => n + " " + GameObject.Find(n)?.transform.position));
			string buttons = string.Join(", ", Engine.FindAll<ETCButton>().Where(b => b.visible).Select(b => b.gameObject.name));
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[{0:F0} s] {1} | {2} | buttons: {3}", Time.time, drawn, places, buttons));
		}
	}
}
