/*
 * Reads the screen width and height in pixels when the component starts.
 */
using UnityEngine;

public class GuiScreenScale : MonoBehaviour {

	public GameObject guiScreen;

	// Use this for initialization
	void Start () {
		float screenWidthPix=Screen.width;
		float screenHeightPix= Screen.height;
	}
}
