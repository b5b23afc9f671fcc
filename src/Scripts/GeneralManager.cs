/*
 * Persistent game controller: it gathers the LeagueData, PlayerManager and ArcadeData on its own
 * object and keeps them and itself alive across scene loads. The race start methods reset race
 * results and load a scene. onRaceOver feeds the result into standings and arcade progress,
 * advances the league and saves. When the league is out of races, onLeagueOver moves the player to
 * a league chosen by final position and, outside arcade mode, pays a prize.
 */
using UnityEngine;

public class GeneralManager : MonoBehaviour {

	private LeagueData leagueData;
	private PlayerManager playerManager;
	public ArcadeData arcadeData;
	public InRaceManager inRaceManager;
	

	public bool showLeagueOver;
	public int leaguePos;
	public GUIStyle myStyle;
	public GUIStyle myTextStyle;
	public GUIStyle myGridStyle;
	public GUIStyle myTextStylePlain;
	public bool raceStarted=false;
	public bool isQuickRace=false;
	public bool isSlowDevice = false;
	public bool isArcadeMode = true;
	
	// Use this for initialization
	void Start () {
		Debug.Log("Melvelin log: General manager start.") ;
		
		// These components are read from this same GameObject, and DontDestroyOnLoad keeps them
		// when Application.LoadLevel replaces the scene.
		leagueData = this.gameObject.GetComponent<LeagueData>();
		playerManager = this.gameObject.GetComponent<PlayerManager>();
		playerManager.playerName = PlayerPrefs.GetString("HumanPlayerName");
        leagueData.humanPlayerName = playerManager.playerName;
		
		arcadeData = this.gameObject.GetComponent<ArcadeData>();
		
		DontDestroyOnLoad(arcadeData);
		DontDestroyOnLoad(leagueData);
		DontDestroyOnLoad(playerManager);
		DontDestroyOnLoad(this);
		
		showLeagueOver = false;
	}
	
	public void startLeagueRace() 
	{
        showLeagueOver = false;
        raceStarted = false;
        leagueData.resetRaceResults();
        // A null name means no races remain, so the league is closed and saved.
        string raceName = leagueData.getNextRaceName();

        if (raceName != null)
        {
            Application.LoadLevel(raceName);
        }
        else
        {
            onLeagueOver();
            leagueData.save();
        }
    }

    public void onStartArcadeRace(string sceneName)
    {
        isQuickRace = false;
        showLeagueOver = false;
       
        isSlowDevice = false; 
        raceStarted = false;
        leagueData.humanPlayerName = PlayerPrefs.GetString("HumanPlayerName");
        leagueData.resetRaceResults();
        leagueData.setArcadeOpoCars();
        CarTextureLoader.zeroTextures();
        if(sceneName!=null)
            Application.LoadLevel(sceneName);        
    }
    
    public void startQuickRace()
    {
        isQuickRace = true;
        showLeagueOver = false;
        
        raceStarted = false;
       
        // Float Random.Range gives a value in [1, 6.99], and the cast truncates it to a whole
        // index from 1 to 6, each mapped to one scene below.
        int levelIndex = (int) Random.Range(1, 6.99f);
        arcadeData.racingLevel = levelIndex;
        
        leagueData.humanPlayerName = PlayerPrefs.GetString("HumanPlayerName");
        leagueData.resetRaceResults();
        leagueData.setArcadeOpoCars();

        CarTextureLoader.zeroTextures();
       
        if (levelIndex == 1)
            Application.LoadLevel("RaceWinter1");
        if (levelIndex == 2)
            Application.LoadLevel("RaceWinter2");
        if (levelIndex == 3)
            Application.LoadLevel("RaceWinter3");
        if (levelIndex == 4)
            Application.LoadLevel("RaceWinter3rev");
        if (levelIndex == 5)
            Application.LoadLevel("RaceWinter1revNight");
        if (levelIndex == 6)
            Application.LoadLevel("RaceWinter3Night");
    }

	void OnGUI() 
	{
        if (Application.isLoadingLevel)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Resources.Load("Loading") as Texture);
        }
	}
	
	public void onArcadeOver(int finishedPosition)
	{
	}

	public void onRaceOver(float raceTime)
   {	
    	int testingPlayer=0;
    	testingPlayer=PlayerPrefs.GetInt("saveInManger",testingPlayer);
    	testingPlayer=22;
    	PlayerPrefs.SetInt("saveInManger",testingPlayer);
    	testingPlayer=PlayerPrefs.GetInt("saveInManger",0);
    	PlayerPrefs.Save();

    	if (arcadeData.inDemolitionMode())
           leagueData.setDemolitionTimes(arcadeData.getLevelTimes(0),arcadeData.getLevelTimes(1),arcadeData.getLevelTimes(2),raceTime);

        int finishedPosition = leagueData.updateStandings();

        if (isArcadeMode && !isQuickRace)
        {
        	Debug.Log("Race Over pos: " + finishedPosition);
            arcadeData.updateDataAfterRace(finishedPosition);
        }

        // The league ends once CurrentRace + 1 exceeds NumberOfRaces: with 5 races, after the
        // increment that makes CurrentRace 5.
        leagueData.CurrentRace += 1;

        if (leagueData.CurrentRace + 1 > leagueData.NumberOfRaces)
        {
            onLeagueOver();
        }

        leagueData.save();
    }


    public void switchToCareerScene()
    {
        Application.LoadLevel("VelnefenTest2");
    }

	public void onLeagueOver()
	{
	
		promoteDegradate(playerManager.playerName);
		
		int cashPrize=0;
		// Positions 1 and 2 pay 1000 and 500; any other position pays nothing.
		if(leaguePos==1)
			cashPrize=1000;
		if(leaguePos==2)
			cashPrize=500;
		if(leaguePos==3)
			cashPrize=0;
			
		if(!isArcadeMode)
		{
			int cash = PlayerPrefs.GetInt("PlayerCash");
			PlayerPrefs.SetInt("PlayerCash",cash+cashPrize);
		}
		
	}
	
    public void promoteDegradate(string playerName) 
	{
        playerManager.playerName = PlayerPrefs.GetString("HumanPlayerName");
        int playerPos = leagueData.getPlayerPos(playerManager.playerName);
        showLeagueOver = true;
        leaguePos = playerPos;
        
        // The top two move up one league (capped at 6), the last two move down one (not below 0),
        // and everyone else restarts the same league; with 8 players, positions 7 and 8 are
        // relegated.
        if (playerPos <= 2 && playerPos>0)
        {
            if (leagueData.LeagueId < 6)
                leagueData.startLeague(leagueData.LeagueId + 1);
            else
               leagueData.startLeague(leagueData.LeagueId );
            return;
        }
        if (playerPos > leagueData.NumberOfPlayers - 2)
        {
            if (leagueData.LeagueId > 0)
               	leagueData.startLeague(leagueData.LeagueId - 1);
            else
                leagueData.startLeague(leagueData.LeagueId);
        }
        else
        {
          leagueData.startLeague(leagueData.LeagueId);
        }
    }
    
    public void onCarFinished(string playerName , float time)
    {
    	leagueData.enterTimeTableSingle(playerName, time);
    }

}
