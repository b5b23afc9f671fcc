/*
 * Holds fixed data for the league mode: seven predefined leagues and a pool of thirty opponent
 * names. Each league has a display name, a player count, a race count and an ordered list of race
 * names. Start fills both tables once and keeps the component alive across scene loads, so
 * LeagueData on the same object can read leagues and playerNames later. Before Start has run, both
 * arrays are null.
 */
using UnityEngine;

/// <summary>
/// Plain data record for one league; the name, counts and races are filled by the matching
/// setLeague method in LeagueConstants.
/// </summary>
public class PredefinedLeague
{
    public int playersNumber;
    public int racesNumber;

    /// <summary>
    /// Race names in the order they are run; LeagueData indexes this array with its CurrentRace.
    /// </summary>
    public string[] races;

    public string leagueName;
    public int leagueId;

    void PredefinedLeagues()
    {
        races = new string[10];
    }
}



public class LeagueConstants : MonoBehaviour
{

    public PredefinedLeague[] leagues;

    public string[] playerNames;

   
    // Use this for initialization
    void Start()
    {
        // Keeps the component, and with it the filled tables, alive across scene loads.
        DontDestroyOnLoad(this);

        setPlayerNames();

        // Ten slots are allocated, but only indices 0 to 6 are filled below; slots 7 to 9 stay
        // null.
        leagues = new PredefinedLeague[10];

        setLeague0();
        setLeague1();
        setLeague2();
        setLeague3();

        setLeague4();
        setLeague5();
        setLeague6();
    }

    // Update is called once per frame
    void Update()
    {

    }


    // League 0

    void setLeague0()
    {
        //League 0
        leagues[0] = new PredefinedLeague();

        leagues[0].leagueName = "Beginner entry leauge";
        leagues[0].playersNumber = 4;
        // In every league below, racesNumber equals the length of races; LeagueData copies it into
        // NumberOfRaces to decide when no next race is left.
        leagues[0].racesNumber = 3;

        leagues[0].races = new string[] { "RaceGrass1", "RaceDust2", "RaceGrass4" };
    }


    //League 1

    void setLeague1()
    {
        leagues[1] = new PredefinedLeague();

        leagues[1].leagueName = "Beginners competion leauge";
        leagues[1].playersNumber = 4;
        leagues[1].racesNumber = 3;

        leagues[1].races = new string[] { "RaceDust2", "RaceSnow1", "RaceGrass2" };
    }



    //League 2

    void setLeague2()
    {
        leagues[2] = new PredefinedLeague();

        leagues[2].leagueName = "Intermediate leauge";
        leagues[2].playersNumber = 4;
        leagues[2].racesNumber = 4;

        leagues[2].races = new string[] { "RaceGrass3", "RaceDust1", "RaceGrass2", "RaceSnow1" };
    }

    void setLeague3()
    {
        leagues[3] = new PredefinedLeague();

        leagues[3].leagueName = "ATV leauge";
        leagues[3].playersNumber = 4;
        leagues[3].racesNumber = 4;

        leagues[3].races = new string[] { "RaceGrass3", "RaceSnow2", "RaceDust1", "RaceGrass1" };
    }

    void setLeague4()
    {
        leagues[4] = new PredefinedLeague();

        leagues[4].leagueName = "ATV racer leauge";
        leagues[4].playersNumber = 4;
        leagues[4].racesNumber = 4;

        leagues[4].races = new string[] { "RaceGrass2", "RaceSnow1", "RaceDust3", "RaceGrass3" };
    }

    void setLeague5()
    {
        leagues[5] = new PredefinedLeague();

        leagues[5].leagueName = "Pro league";
        leagues[5].playersNumber = 4;
        leagues[5].racesNumber = 5;

        leagues[5].races = new string[] { "RaceSnow2", "RaceGrass4", "RaceDust2", "RaceSnow1", "RaceGrass1" };
    }

    void setLeague6()
    {
        leagues[6] = new PredefinedLeague();

        leagues[6].leagueName = "The Great ATV Champions leauge";
        leagues[6].playersNumber = 4;
        leagues[6].racesNumber = 6;

        leagues[6].races = new string[] { "RaceGrass3", "RaceSnow2", "RaceDust3", "RaceGrass3", "RaceSnow1", "RaceDust1" };
    }

    void setPlayerNames()
    {
        // Thirty names are stored, but LeagueData.randomizePlayerNames draws ids with
        // Random.Range(0, 10), so only the first ten are ever picked as opponents.
        playerNames = new string[30];

        playerNames[0] = "Tomy";
        playerNames[1] = "Helen";
        playerNames[2] = "Frank";
        playerNames[3] = "Speedy";
        playerNames[4] = "Clark";
        playerNames[5] = "Oskar";
        playerNames[6] = "Miley";
        playerNames[7] = "Bob";
        playerNames[8] = "Gorgeous Sam";
        playerNames[9] = "Henig";
        playerNames[10] = "Karl";
        playerNames[11] = "Oyvind";
        playerNames[12] = "Lucas";
        playerNames[13] = "Jakub";
        playerNames[14] = "Mark";
        playerNames[15] = "Hard Tim";
        playerNames[16] = "Nina";
        playerNames[17] = "Crazy Nel";
        playerNames[18] = "Madman";
        playerNames[19] = "Cruel lady";
        playerNames[20] = "Odrey";
        playerNames[21] = "G-boy";
        playerNames[22] = "Ann";
        playerNames[23] = "Kate";
        playerNames[24] = "Garry";
        playerNames[25] = "Major Major";
        playerNames[26] = "Alie in the wheat";
        playerNames[27] = "Ice";
        playerNames[28] = "Garry";
        playerNames[29] = "Sweety Kitty";
    }
}
