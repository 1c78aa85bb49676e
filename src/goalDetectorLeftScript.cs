using UnityEngine;

/// <summary>
/// Goal detector in front of the left goal. Remembers where it stood so the game controller can
/// put it back after each goal.
/// </summary>
public class goalDetectorLeftScript : MonoBehaviour {

	private Vector3 startPos;
	// Use this for initialization
	void Start () {
		startPos = transform.position;
	}

	public void resetPositions(){
		transform.position = this.startPos;
	}
}
