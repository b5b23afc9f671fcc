/*
 * Each frame, unless isPaused is set, labels the bottom middle of the screen with the Rigidbody's
 * speed: metres per second times 3.6, truncated, so 9.99 m/s shows as 35 km/h.
 */
using UnityEngine;

// Shows the car's speed in km/h.
public class ShowSpeed : MonoBehaviour {

	public bool isPaused;

	private GUIStyle myTextStylePlain;
	private float GuiScaleX = Screen.width / 100f;
	private float GuiScaleY = Screen.height / 100f;

	void Start () {
		GameObject menu = GameObject.Find("menu");
		myTextStylePlain = menu.GetComponent<GeneralManager>().myTextStylePlain;
	}

	void OnGUI () {
		if (isPaused) {
			return;
		}
		int speed = (int)(rigidbody.velocity.magnitude * 3.6f);
		GUI.Label(new Rect(40*GuiScaleX, 88*GuiScaleY, 20*GuiScaleX, 10*GuiScaleY), speed + " km/h", myTextStylePlain);
	}
}
