/*
 * The first menu screen, drawn with GUI buttons sized in hundredths of the screen. Arcade, Career
 * and Quick race each hand over to their own screen or race and switch this menu off. Garage
 * enters the garage, and while the GarrageManager reports being in it, only a Back button shows.
 */
using UnityEngine;

// The first screen: arcade, career, quick race and garage.
public class MainMenu : MonoBehaviour {

	private GeneralManager generalManager;
	private GarrageManager garrageManager;
	private GUIStyle myStyle;
	/// <summary>
	/// Screen is read once, when the component is created, so the buttons keep that size if the
	/// screen size later changes.
	/// </summary>
	private float GuiScaleX = Screen.width / 100f;
	private float GuiScaleY = Screen.height / 100f;

	void Start () {
		GameObject menu = GameObject.Find("menu");
		generalManager = menu.GetComponent<GeneralManager>();
		garrageManager = menu.GetComponent<GarrageManager>();
		myStyle = generalManager.myStyle;

		// Only the main menu shows at the start.
		menu.GetComponent<ArcadeMenu>().enabled = false;
		menu.GetComponent<CarSelectionMenu>().enabled = false;
		menu.GetComponent<CareerMenu>().enabled = false;
		menu.GetComponent<LeagueTable>().enabled = false;
	}

	void OnGUI () {
		if (garrageManager.inGarrage) {
			if (GUI.Button(new Rect(80*GuiScaleX, 2*GuiScaleY, 18*GuiScaleX, 12*GuiScaleY), "Back", myStyle)) {
				garrageManager.inGarrage = false;
			}
			// Returning here hides the menu buttons for as long as the garage is open.
			return;
		}
		if (GUI.Button(new Rect(35*GuiScaleX, 10*GuiScaleY, 30*GuiScaleX, 15*GuiScaleY), "Arcade", myStyle)) {
			generalManager.isArcadeMode = true;
			// DevTest2 is loaded only when some other level is loaded, so a second visit doesn't
			// load it again; the ArcadeMenu is enabled either way.
			if (Application.loadedLevelName.CompareTo("DevTest2") != 0) {
				Application.LoadLevel("DevTest2");
			}
			GetComponent<ArcadeMenu>().enabled = true;
			enabled = false;
		}
		if (GUI.Button(new Rect(35*GuiScaleX, 30*GuiScaleY, 30*GuiScaleX, 15*GuiScaleY), "Career", myStyle)) {
			generalManager.switchToCareerScene();
			GetComponent<CareerMenu>().enabled = true;
			enabled = false;
		}
		if (GUI.Button(new Rect(35*GuiScaleX, 50*GuiScaleY, 30*GuiScaleX, 15*GuiScaleY), "Quick race", myStyle)) {
			generalManager.startQuickRace();
			enabled = false;
		}
		if (GUI.Button(new Rect(35*GuiScaleX, 70*GuiScaleY, 30*GuiScaleX, 15*GuiScaleY), "Garage", myStyle)) {
			garrageManager.enter();
		}
	}

	/// <summary>
	/// Enable is not a message Unity sends by itself, and the method is private, so it runs only
	/// when something sends a message by that name.
	/// </summary>
	void Enable () {
		enabled = true;
	}
}
