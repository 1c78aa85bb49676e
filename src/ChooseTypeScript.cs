using UnityEngine;

public class ChooseTypeScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Scene names must match the scenes in the build settings.
	/// </summary>
	public void buttonTrainingPressed(){
		Application.LoadLevel ("MainTraining");
	}

	public void buttonMultiplayerPressed(){
		Application.LoadLevel ("RoomMultiplayer");
	}
}
