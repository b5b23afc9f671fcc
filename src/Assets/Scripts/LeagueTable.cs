/*
 * Draws the league name and, below it, one row per player from LeagueData on the same object:
 * place, name and points. The place is only the row index plus one, so rows appear in the
 * standings array's stored order and are not sorted by points here.
 */
using UnityEngine;

// The league's name and its standings: place, name and points.
public class LeagueTable : MonoBehaviour {

	private LeagueData leagueData;
	private GUIStyle myTextStylePlain;
	private float GuiScaleX = Screen.width / 100f;
	private float GuiScaleY = Screen.height / 100f;

	void Start () {
		leagueData = GetComponent<LeagueData>();
		myTextStylePlain = GetComponent<GeneralManager>().myTextStylePlain;
	}

	void OnGUI () {
		GUI.Label(new Rect(5*GuiScaleX, 5*GuiScaleY, 60*GuiScaleX, 10*GuiScaleY), leagueData.leagueName, myTextStylePlain);
		for (int i = 0; i < leagueData.NumberOfPlayers; i++) {
			float y = (20 + i * 10) * GuiScaleY;
			GUI.Label(new Rect(5*GuiScaleX, y, 8*GuiScaleX, 10*GuiScaleY), (i + 1).ToString(), myTextStylePlain);
			GUI.Label(new Rect(13*GuiScaleX, y, 35*GuiScaleX, 10*GuiScaleY), leagueData.standings[i].name, myTextStylePlain);
			GUI.Label(new Rect(50*GuiScaleX, y, 10*GuiScaleX, 10*GuiScaleY), leagueData.standings[i].points.ToString(), myTextStylePlain);
		}
	}
}
