using UnityEngine;

// Back in the menu after a race: the career screen after a league race, the main menu otherwise.
public class InGameGUI : MonoBehaviour {

	void raceOver () {
		GeneralManager generalManager = GetComponent<GeneralManager>();
		if (!generalManager.isArcadeMode && !generalManager.isQuickRace) {
			GetComponent<CareerMenu>().enabled = true;
		} else {
			GetComponent<MainMenu>().enabled = true;
		}
	}
}
