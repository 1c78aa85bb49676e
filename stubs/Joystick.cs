// Stand-in for the on-screen joystick asset: the host sets where the stick is held, each axis
// -1..1.
using UnityEngine;

public class Joystick : MonoBehaviour {
	public Vector2 JoystickPosition;
}
