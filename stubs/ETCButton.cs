// Stand-in for the touch-control asset's on-screen button (ETCButton): whether it shows and
// takes presses. The host wires its presses to the scripts, as the inspector does in Unity.
using UnityEngine;

public class ETCButton : MonoBehaviour {
	public bool visible = true;
}
