using UnityEngine;

// The career screen: the league table beside it, the league's next race and back to the main menu.
public class CareerMenu : MonoBehaviour {

	private GeneralManager generalManager;
	private LeagueTable leagueTable;
	private float GuiScaleX = Screen.width / 100f;
	private float GuiScaleY = Screen.height / 100f;

	void Start () {
		generalManager = GetComponent<GeneralManager>();
		leagueTable = GetComponent<LeagueTable>();
	}

	// The league table shows beside it.
	void OnEnable () {
		GetComponent<LeagueTable>().enabled = true;
	}

	void OnGUI () {
		if (GUI.Button(new Rect(70*GuiScaleX, 55*GuiScaleY, 25*GuiScaleX, 15*GuiScaleY), "Race", generalManager.myStyle)) {
			generalManager.isArcadeMode = false;
			generalManager.isQuickRace = false;
			generalManager.startLeagueRace();
			if (Application.isLoadingLevel) {
				close();
			}
		}
		if (GUI.Button(new Rect(70*GuiScaleX, 75*GuiScaleY, 25*GuiScaleX, 15*GuiScaleY), "Back", generalManager.myStyle)) {
			close();
			GetComponent<MainMenu>().enabled = true;
		}
	}

	private void close () {
		leagueTable.enabled = false;
		enabled = false;
	}
}
