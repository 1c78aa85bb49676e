/*
 * Makes the camera follow its target on x only, clamped to a range that widens as the screen
 * narrows, while its height stays at the start height minus 0.4.
 */
using UnityEngine;


public class CameraScript : MonoBehaviour
{
	public GameObject target;
	public float zpos = -12f;

	private float minX = -3.6f;
	private float maxX = 3.6f;
	private float minY = -0.3f;
	private float maxY = 0.3f;

	private float yOld;
	void Start(){
		// Example: on a 1643-pixel-wide screen the range is -3 to 3.
		minX = -2.0f - 1643.0f/Screen.width;
		maxX = 2.0f + 1643.0f/Screen.width;
		this.yOld = transform.position.y - .4f;
	}
	void Update () {
		float posX = target.transform.position.x;
		float posY = target.transform.position.y - 0.4f;
		if (posY > maxY) {
			posY = maxY;
		}
		if (posY < minY) {
			posY = minY;
		}

		if (posX > maxX) {
			posX = maxX;
		}
		if (posX < minX) {
			posX = minX;
		}
		transform.position = new Vector3(posX, yOld, zpos);
	}
}
