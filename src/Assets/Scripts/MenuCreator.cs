/*
 * Builds, once per session, the persistent game object named menu that carries the game's
 * managers, menus, and league and arcade data. It also gives GeneralManager text styles suited to
 * the screen width. Awake first applies the saved music setting to this object's audio, then
 * returns early if a menu object already exists, so reloading the scene never adds a second set of
 * components.
 */
using UnityEngine;

public class MenuCreator : MonoBehaviour {
    public GUIStyle myNewStyle;
    public GUIStyle myTextStyle;
    public GUIStyle myGridStyle;
    public GUIStyle myTextStylePlainHighRes;
    public GUIStyle myTextStylePlainLowRes;
    public GUIStyle myTextStylePlain;

	// Use this for initialization
	void Start () {
	
	}
	
    void Awake()
    {
        
        // A missing key defaults to 1, so music plays unless it was switched off; this runs before
        // the early return, on every load.
        int musicOn = PlayerPrefs.GetInt("musicOn", 1);
        if (musicOn != 1)
        {
            audio.mute = true;
        }


        if (GameObject.Find("menu"))
        { return; }

        GameObject menu = new GameObject();
        menu.name = "menu";
        menu.AddComponent<AudioSource>();
        menu.audio.volume = 0.3f;
        menu.AddComponent<GeneralManager>();
        menu.AddComponent("InGameGUI");
        menu.AddComponent("LeagueTable");
        menu.AddComponent("CareerMenu");
        menu.AddComponent("MainMenu");
        menu.AddComponent<PlayerManager>();
        menu.AddComponent<LeagueConstants>();
		// LeagueData.Start reads LeagueConstants from this same object, so both must sit on menu.
		menu.AddComponent<LeagueData>();
        menu.AddComponent<GarrageManager>();
        
        menu.AddComponent<ArcadeMenu>();
        menu.AddComponent<ArcadeData>();
        menu.AddComponent<CarSelectionMenu>();

    
        
        GeneralManager gManager = menu.GetComponent<GeneralManager>();

        // Screens narrower than 500 pixels get the low-resolution plain style and myTextStyle for
        // headings.
        if (Screen.width < 500)
        {
            gManager.myStyle = myTextStyle;
            gManager.myTextStyle = myTextStyle;
            gManager.myTextStylePlain = myTextStylePlainLowRes;
            gManager.myGridStyle = myGridStyle;
       
        }
        else
        {
            gManager.myStyle = myNewStyle;
            gManager.myTextStyle = myNewStyle;
            gManager.myTextStylePlain = myTextStylePlainHighRes;
            gManager.myGridStyle = myGridStyle;
        }
    }
}
