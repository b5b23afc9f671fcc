/*
 * Keeps the state of a league season and persists it in PlayerPrefs: who is racing, their points,
 * which race is next and what each computer opponent drives. It reads fixed league definitions
 * from LeagueConstants on the same game object; startLeague copies one definition, draws opponent
 * names, zeroes points, saves and rolls opponent car settings. After each race, results arrive
 * through enterTimeTableSingle, randomizeResults or setDemolitionTimes. updateStandings then sorts
 * them with RaceResultsComparer, awards points, pays cash and re-sorts standings with
 * PlayerStandingsComparer. Arcade methods read ArcadeData from the object named menu.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// One row of the league table; name is the key that matches race results and PlayerPrefs entries
/// to a racer, so names should differ within a league.
/// </summary>
public class PlayerStandings
{

    public string name;
    public int points;

    public PlayerStandings(string aName, int aPoints)
    {
        name = aName;
        points = aPoints;
    }
}

/// <summary>
/// One finishing time; a time of -1 marks a racer without a result, which RaceResultsComparer sorts
/// last.
/// </summary>
public class RaceResults
{

    public string name;
    public float time;

    public RaceResults(string aName, float aTime)
    {
        name = aName;
        time = aTime;

        // Logs on every construction, including the ten built by the field initializer below.
        Debug.Log("RaceResultsCalled");
    }


}

/// <summary>
/// Orders standings by points, highest first; equal points compare as 0, and Array.Sort is not
/// stable, so tied rows may change order.
/// </summary>
public class PlayerStandingsComparer : System.Collections.IComparer
{
    public int Compare(object x, object y)
    {
        PlayerStandings p1 = (PlayerStandings)x;
        PlayerStandings p2 = (PlayerStandings)y;

        if (p1.points > p2.points)
        {
            return -1;
        }

        else if (p1.points < p2.points)
        {
            return +1;
        }
        else
        {
            return 0;
        }
    }


}

public class RaceResultsComparer : System.Collections.IComparer      // Sort by time
{
    public int Compare(object x, object y)
    {
        RaceResults raceResult1 = (RaceResults)x;
        RaceResults raceResult2 = (RaceResults)y;

        // A faster valid time goes first, and any valid time beats -1. Example: times 50, -1 and
        // 30 sort to 30, 50, -1; comparing 50 with -1 takes this branch through the second test.
        if (raceResult1.time != -1.0f && (raceResult1.time < raceResult2.time || raceResult2.time == -1.0f))
        {
            return -1;
        }
        else if (raceResult2.time != -1.0f && (raceResult1.time > raceResult2.time || raceResult1.time == -1.0f))
        {
            return +1;
        }
        else
        {
            // Reached when both times are equal or both are -1.
            return 0;
        }
    }


}

public class LeagueData : MonoBehaviour
{
    public string[] playerNames;
    public string humanPlayerName;
    public string leagueName;

    public int NumberOfPlayers;
    public string[] RacesTable;
    public int NumberOfRaces;

    public int CurrentRace;

    public int LeagueId;

    /// <summary>
    /// Copy of the LeagueSaved flag from PlayerPrefs; 0 means no league has been stored yet.
    /// </summary>
    public int wasSaved;

    public string saveTest;

    /// <summary>
    /// Previous best finishing place on the current arcade level, set by updateStandings as 4 minus
    /// that level's points.
    /// </summary>
    public int arcadePrevPoints;

    /// <summary>
    /// Placeholder tables until a league is started or loaded; startLeague, load, initStandings and
    /// the result methods replace them.
    /// </summary>
    public RaceResults[] raceResults = new RaceResults[] { new RaceResults("Szybszy co ma 100", 100), new RaceResults("Wolny co ma 50", 50), new RaceResults("Rysio co ma 76", 76), new RaceResults("Szybki co ma 10", 10), new RaceResults("Szybszy co ma 100", 100), new RaceResults("Wolny co ma 50", 50), new RaceResults("Rysio co ma 76", 76), new RaceResults("Wolny co ma 50", 50), new RaceResults("Rysio co ma 76", 76), new RaceResults("Rysio co ma 76", 76) };
    public PlayerStandings[] standings = new PlayerStandings[] { new PlayerStandings("Szybki co ma 10", 10), new PlayerStandings("Szybszy co ma 100", 100), new PlayerStandings("Wolny co ma 50", 50), new PlayerStandings("Rysio co ma 76", 76), new PlayerStandings("Szybki co ma 10", 10), new PlayerStandings("Szybszy co ma 100", 100), new PlayerStandings("Wolny co ma 50", 50), new PlayerStandings("Rysio co ma 76", 76), new PlayerStandings("Wolny co ma 50", 50), new PlayerStandings("Rysio co ma 76", 76)};

    // Use this for initialization
    void Start()
    {
        Debug.Log("Melvelin log: LeagueData script start");

        DontDestroyOnLoad(this);

        // GetInt returns 0 when the key is missing, so a first run takes the branch that builds
        // league 0.
        wasSaved = PlayerPrefs.GetInt("LeagueSaved");
        Debug.Log("Melvelin log: Are prefs saved = " + wasSaved);

        if(wasSaved == 0)
        {
            // Indexes LeagueConstants.leagues, so LeagueConstants.Start must already have filled
            // that table; reset() then calls startLeague(0), which saves once itself.
            loadPredefLeague(0);

            reset();


            // The flag is set and saved again after reset, so the next launch takes the load
            // branch.
            PlayerPrefs.SetInt("LeagueSaved", 1);

            wasSaved = PlayerPrefs.GetInt("LeagueSaved", 0);


            save();
        }
        
        else
        {
            load();
        }

        // Puts the leader first, so positions in standings match the ranks getPlayerPos reports.
        System.Array.Sort(standings, new PlayerStandingsComparer());
    }

    /// <summary>
    /// Allocates both arrays at PlayersNo length, with empty names and -1 as the no-value marker
    /// for time and points; callers overwrite the entries they use.
    /// </summary>
    public void initStandings(int PlayersNo)
    {
        raceResults = new RaceResults[PlayersNo];

        for(int i = 0; i < PlayersNo; i++ )
        {
            raceResults[i] = new RaceResults("", -1);
        }

        standings = new PlayerStandings[PlayersNo];

        for(int i = 0; i < PlayersNo; i++)
        {
            standings[i] = new PlayerStandings("", -1);
        }
    }

    /// <summary>
    /// Writes the league under fixed keys, one PlayerPoints/PlayerName pair per index below
    /// NumberOfPlayers, so standings must hold at least that many entries. The league name comes
    /// from LeagueConstants by LeagueId, not from the leagueName field.
    /// </summary>
    public void save()
    {
        Debug.Log("Melvelin log: LeagueData save.");

        PlayerPrefs.SetInt("LeagueId", LeagueId);

        PlayerPrefs.SetString("IsSaved", "Yes");
        PlayerPrefs.SetInt("LeagueSaved", 1);

        PlayerPrefs.SetInt("PlayersNumber", NumberOfPlayers);

        for (int i = 0; i < NumberOfPlayers; i++)
        {
            PlayerPrefs.SetInt("PlayerPoints" + i.ToString(), standings[i].points);
            PlayerPrefs.SetString("PlayerName" + i.ToString(), standings[i].name);
        }

        PlayerPrefs.SetInt("CurrentRaceNumber", CurrentRace);
        PlayerPrefs.SetInt("RacesNumber", NumberOfRaces);

        LeagueConstants leagueConst = gameObject.GetComponent<LeagueConstants>();

        PlayerPrefs.SetString("League name", leagueConst.leagues[LeagueId].leagueName);

        // Writes the values to disk now instead of waiting for application quit.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Rebuilds the league from the keys save writes; missing int keys read as 0 and strings as
    /// empty. humanPlayerName comes from HumanPlayerName, a key save does not write.
    /// </summary>
    public void load()
    {
        LeagueId = PlayerPrefs.GetInt("LeagueId", 0);

        LeagueConstants leagueConst = gameObject.GetComponent<LeagueConstants>();

        leagueName = PlayerPrefs.GetString("League name");
        NumberOfPlayers = PlayerPrefs.GetInt("PlayersNumber");
        humanPlayerName = PlayerPrefs.GetString("HumanPlayerName");

        // Must run before the loop so standings and raceResults have NumberOfPlayers entries to
        // fill.
        initStandings(NumberOfPlayers);
        playerNames = new string[NumberOfPlayers];

        for (int i = 0; i < NumberOfPlayers; i++)
        {
            standings[i].points = PlayerPrefs.GetInt("PlayerPoints" + i.ToString());
            standings[i].name = PlayerPrefs.GetString("PlayerName" + i.ToString());
            playerNames[i] = PlayerPrefs.GetString("PlayerName" + i.ToString());
        }
        CurrentRace = PlayerPrefs.GetInt("CurrentRaceNumber");
        NumberOfRaces = PlayerPrefs.GetInt("RacesNumber");

        Debug.Log("Melvelin log: Leauge loaded, leagueName = " + leagueName + " NumberOfPlayers = " + NumberOfPlayers + " CurrentRace = " + CurrentRace);
    }

    /// <summary>
    /// Copies the player count, race count, id and name of one predefined league; standings and
    /// player names are left untouched.
    /// </summary>
    void loadPredefLeague(int givenLeagueId)
    {
        LeagueConstants leagueConst = gameObject.GetComponent<LeagueConstants>();

        PredefinedLeague currLeague = leagueConst.leagues[givenLeagueId];

        NumberOfPlayers = currLeague.playersNumber;
        NumberOfRaces = currLeague.racesNumber;

        LeagueId = givenLeagueId;

        leagueName = currLeague.leagueName;
    }

    /// <summary>
    /// Starts a fresh season, and the order matters. loadPredefLeague sets the NumberOfPlayers used
    /// by randomizePlayerNames. The standings built from those names supply the keys
    /// RandomizeOpoCars writes. save runs before the opponent cars are rolled.
    /// </summary>
    public void startLeague(int leagueToStart)
    {       
        loadPredefLeague(leagueToStart);

        randomizePlayerNames(NumberOfPlayers);

        standings = new PlayerStandings[NumberOfPlayers];

        for (int i = 0; i < NumberOfPlayers; i++)
        {

            // The human player ends up at index 0, with everyone starting on 0 points.
            standings[i] = new PlayerStandings(playerNames[i], 0);
        }

        CurrentRace = 0;
        save();

        RandomizeOpoCars();
    }

    /// <summary>
    /// Rolls each racer's car, suit, torque, brake and suspension settings into PlayerPrefs keyed
    /// by name, with ranges that rise with LeagueId. A float bound selects the float overload and
    /// the cast truncates: Range(1, 2.99f) yields 1 or 2, Range(0, 0.99f) always 0 and Range(4,
    /// 4.99f) always 4. The loop covers every standings row, the human included.
    /// </summary>
    public void RandomizeOpoCars()
    {
        for (int i = 0; i < NumberOfPlayers; i++)
        {
            int opoSetting = 0;

            if (LeagueId == 0)
                opoSetting = (int)Random.Range(0, 0.99f);
            else if (LeagueId == 1)
                opoSetting = (int)Random.Range(0, 2.99f);
            else if (LeagueId == 2)
                opoSetting = (int)Random.Range(1, 2.99f);
            else if (LeagueId == 3)
                opoSetting = (int)Random.Range(1, 3.99f);

            else if (LeagueId == 4)
                opoSetting = (int)Random.Range(2, 4.99f);
            else if (LeagueId == 5)
                opoSetting = (int)Random.Range(3, 4.99f);
            else if (LeagueId == 6)
                opoSetting = (int)Random.Range(3, 4.99f);

            PlayerPrefs.SetInt("OpoCarinRaceCar" + standings[i].name, opoSetting);

            // Suit is 1 to 5 in every league.
            opoSetting = (int)Random.Range(1, 5.99f);
            PlayerPrefs.SetInt("OpoSuitinRaceCar" + standings[i].name, opoSetting);


            if (LeagueId == 0)
                opoSetting = (int)Random.Range(0, 1.99f);
            else if (LeagueId == 1)
                opoSetting = (int)Random.Range(0, 2.99f);
            else if (LeagueId == 2)
                opoSetting = (int)Random.Range(1, 2.99f);
            else if (LeagueId == 3)
                opoSetting = (int)Random.Range(1, 3.99f);

            else if (LeagueId == 4)
                opoSetting = (int)Random.Range(2, 4.99f);
            else if (LeagueId == 5)
                opoSetting = (int)Random.Range(3, 4.99f);
            else if (LeagueId == 6)
                opoSetting = (int)Random.Range(3, 4.99f);

            PlayerPrefs.SetInt("OpoTorqueinRaceCar" + standings[i].name, opoSetting);

            if (LeagueId == 0)
                opoSetting = (int)Random.Range(0, 1.99f);
            else if (LeagueId == 1)
                opoSetting = (int)Random.Range(0, 2.99f);
            else if (LeagueId == 2)
                opoSetting = (int)Random.Range(1, 2.99f);
            else if (LeagueId == 3)
                opoSetting = (int)Random.Range(1, 3.99f);

            else if (LeagueId == 4)
                opoSetting = (int)Random.Range(1, 3.99f);
            else if (LeagueId == 5)
                opoSetting = (int)Random.Range(2, 3.99f);
            else if (LeagueId == 6)
                opoSetting = (int)Random.Range(2, 3.99f);

            PlayerPrefs.SetInt("OpoBrakeinRaceCar" + standings[i].name, opoSetting);

            if (LeagueId == 0)
                opoSetting = (int)Random.Range(0, 1.99f);
            else if (LeagueId == 1)
                opoSetting = (int)Random.Range(0, 2.99f);
            else if (LeagueId == 2)
                opoSetting = (int)Random.Range(1, 2.99f);
            else if (LeagueId == 3)
                opoSetting = (int)Random.Range(2, 3.99f);

            else if (LeagueId == 4)
                opoSetting = (int)Random.Range(2, 4.99f);
            else if (LeagueId == 5)
                opoSetting = (int)Random.Range(3, 4.99f);
            else if (LeagueId == 6)
                opoSetting = (int)Random.Range(4, 4.99f);

            PlayerPrefs.SetInt("OpoSuspinRaceCar" + standings[i].name, opoSetting);
        }
    }

    /// <summary>
    /// Both helpers walk ten entries, so the arrays must hold at least ten; 100000 still counts as
    /// a valid, very slow time for RaceResultsComparer.
    /// </summary>
    void zeroRaceResults()
    {
        for (int i = 0; i < 10; i++)
        {
            raceResults[i].time = 100000.0f;
        }

    }

    void zeroPoints()
    {
        for (int i = 0; i < 10; i++)
        {
            standings[i].points = -1;
        }
    }

    /// <summary>
    /// Returns the race at index CurrentRace, so CurrentRace counts the races already run. Example:
    /// with NumberOfRaces 3, CurrentRace 0 to 2 give races[0] to races[2]; CurrentRace 3 gives
    /// null, since 3 + 1 &gt; 3.
    /// </summary>
    public string getNextRaceName()
    {
        if (CurrentRace + 1 > NumberOfRaces)
        {
            return null;
        }
        else
        {
            LeagueConstants leagueConst = gameObject.GetComponent<LeagueConstants>();

            return leagueConst.leagues[LeagueId].races[CurrentRace];
        }
    }

    /// <summary>
    /// Fills playerNames with playersNo distinct names from the first ten of
    /// LeagueConstants.playerNames, then puts the human's name in slot 0. usedIds has ten slots, so
    /// playersNo must not exceed 10.
    /// </summary>
    void randomizePlayerNames(int playersNo)
    {
        LeagueConstants leagueConst = gameObject.GetComponent<LeagueConstants>();

        // Randomize players
        int[] usedIds = new int[10];
        int rndId = 0;

        humanPlayerName = PlayerPrefs.GetString("HumanPlayerName");

        for (int i = 0; i < playersNo; i++)
        {
            // Integer overload with an exclusive max, so ids run 0 to 9.
            rndId = Random.Range(0, 10);

            bool sameIdFound = false;

            // A draw is rejected when its id is already used or its name equals the human's. At i
            // = 0 this loop is empty, so the first draw is always kept; slot 0 is overwritten by
            // the human's name below anyway.
            for (int j = 0; j < i; j++)
            {
                if (usedIds[j] == rndId || leagueConst.playerNames[rndId].CompareTo(humanPlayerName) == 0 )
                {
                    sameIdFound = true;
                    break;
                }
            }

            if (sameIdFound == false)
            {
                usedIds[i] = rndId;
            }
            else
            {
                // Retries the same slot with a fresh draw.
                i--;
            }


        }

        playerNames = new string[playersNo];

        for (int i = 0; i < playersNo; i++)
        {
            playerNames[i] = leagueConst.playerNames[usedIds[i]];
        }

        playerNames[0] = humanPlayerName;
    }

    public void reset()
    {
        startLeague(0);
    }

    /// <summary>
    /// Leaves NumberOfPlayers null slots for enterTimeTableSingle to fill in order.
    /// </summary>
    public void resetRaceResults()
    {
        raceResults = new RaceResults[NumberOfPlayers];
    }

    /// <summary>
    /// Stores the result in the first empty slot; if all NumberOfPlayers slots are taken, the
    /// result is dropped.
    /// </summary>
    public void enterTimeTableSingle(string playerName, float raceTime)
    {
        if (raceResults == null)
        {
            raceResults = new RaceResults[NumberOfPlayers];
        }

        for (int i = 0; i < NumberOfPlayers; i++)
        {


            if (raceResults[i] == null)
            {
                raceResults[i] = new RaceResults(playerName, raceTime);
                break;
            }
        }


    }

    /// <summary>
    /// Replaces the results with three fixed medal times plus the human's time, so updateStandings
    /// can rank the human against them.
    /// </summary>
    public void setDemolitionTimes(float timeGold, float timeSilver, float timeBronze, float humanPlayerTime)
    {
        raceResults = new RaceResults[4];
        raceResults[0] = new RaceResults("Gold", timeGold);   
        raceResults[1] = new RaceResults("Silver", timeSilver);
        raceResults[2] = new RaceResults("Bronze", timeBronze);
        raceResults[3] = new RaceResults(humanPlayerName, humanPlayerTime);
    }

    /// <summary>
    /// Gives the human the real time and every other racer a random time for the current track.
    /// Example: RaceGrass1 in league 2 gives 68 - 8 = 60, plus an integer 0 to 19 and a fraction 0
    /// to 0.99, so about 60 to 80. A track name not listed leaves the time at 0.
    /// </summary>
    public void randomizeResults(int playersNo, float humanPlayerTime)
    {
        raceResults = new RaceResults[playersNo];
      

        for (int i = 0; i < playersNo; i++)
        {
            if (standings[i].name.CompareTo(humanPlayerName) == 0)
            {
                raceResults[i] = new RaceResults(standings[i].name, humanPlayerTime );

            }
            else
            {
                LeagueConstants leagueConst = gameObject.GetComponent<LeagueConstants>();

                // Reads LeagueId's race list at CurrentRace, so CurrentRace must be below that
                // league's race count.
                string currRaceName = leagueConst.leagues[LeagueId].races[CurrentRace];
                float randTime = 0.0f;

                if (currRaceName.CompareTo("RaceGrass1") == 0)
                {
                    randTime = 68 - LeagueId*4 + Random.Range(0, 20) + Random.Range(0f, 0.99f);
                }
                else if (currRaceName.CompareTo("RaceGrass2") == 0)
                {
                    randTime = 66 - LeagueId*4 + Random.Range(0, 30) + Random.Range(0f, 0.99f);
                }
                else if (currRaceName.CompareTo("RaceGrass3") == 0)
                {
                    randTime = 90 - LeagueId*4 + Random.Range(0, 30) + Random.Range(0f, 0.99f);
                }
                else if (currRaceName.CompareTo("RaceGrass4") == 0)
                {
                    randTime = 128 - LeagueId*4 + Random.Range(0, 30) + Random.Range(0f, 0.99f);
                }
                else if (currRaceName.CompareTo("RaceDust1") == 0)
                {
                    randTime = 75 - LeagueId*4 + Random.Range(0, 30) + Random.Range(0f, 0.99f);
                }
                else if (currRaceName.CompareTo("RaceDust2") == 0)
                {
                    randTime = 66 - LeagueId*4 + Random.Range(0, 30) + Random.Range(0f, 0.99f);
                }
                else if (currRaceName.CompareTo("RaceDust3") == 0)
                {
                    randTime = 60 - LeagueId * 3 + Random.Range(0, 30) + Random.Range(0f, 0.99f);
                }
                else if (currRaceName.CompareTo("RaceSnow1") == 0)
                {
                    randTime = 58 - LeagueId * 3 + Random.Range(0, 30) + Random.Range(0f, 0.99f);
                }
                else if (currRaceName.CompareTo("RaceSnow2") == 0)
                {
                    randTime = 65 - LeagueId * 3 + Random.Range(0, 30) + Random.Range(0f, 0.99f);
                }

                raceResults[i] = new RaceResults(standings[i].name, randTime);


            }

        }

    }

    public int updateStandings()
    {
        GameObject menu = GameObject.Find("menu");
        ArcadeData arcadeData = menu.GetComponent<ArcadeData>();


        int creditsEarned = 0;
        // The arcade level's stored points turn into its previous best place. With 1 point, the
        // place is 3 and 500 credits count as already earned; with 3 points, the place is 1 and
        // 1000 credits.
        int prevBestPos = 4 - arcadeData.levels[arcadeData.racingLevel].points;
        arcadePrevPoints = prevBestPos;

        if (prevBestPos == 3)
            creditsEarned = 500;
        else if (prevBestPos == 2)
            creditsEarned = 700;
        else if (prevBestPos == 1)
            creditsEarned = 1000;


        int playerPos = 0;
        // After sorting, the fastest racer is first; the top three names earn 5, 3 and 2 league
        // points, added to every standings row with that name.
        System.Array.Sort(raceResults, new RaceResultsComparer());

        string playerName = raceResults[0].name;

        for (int i = 0; i < NumberOfPlayers; i++)
        {
            if (standings[i].name == playerName)
            {
                standings[i].points += 5;
            }

        }

        playerName = raceResults[1].name;

        for (int i = 0; i < NumberOfPlayers; i++)
        {
            if (standings[i].name == playerName)
            {
                standings[i].points += 3;
            }

        }

        playerName = raceResults[2].name;

        for (int i = 0; i < NumberOfPlayers; i++)
        {
            if (standings[i].name == playerName)
            {
                standings[i].points += 2;
            }

        }


        int cashPrize = 0;

        // Cash for the human's place is 1000, 700, 500 or 0, and a place outside the top four
        // leaves playerPos at 0. Reading raceResults[3] needs four entries when the human is not
        // in the top three.
        if (humanPlayerName.CompareTo(raceResults[0].name) == 0)
        {
            cashPrize = 1000;
            playerPos = 1;
        }

        else if (humanPlayerName.CompareTo(raceResults[1].name) == 0)
        {
            cashPrize = 700;
            playerPos = 2;
        }
        else if (humanPlayerName.CompareTo(raceResults[2].name) == 0)
        {
            cashPrize = 500;
            playerPos = 3;
        }
        else if (humanPlayerName.CompareTo(raceResults[3].name) == 0)
        {
            cashPrize = 0;
            playerPos = 4;
        }

        // Only the gain over credits already earned on this level is paid. Example: previous best
        // 2nd (700 earned), now 1st pays 1000 - 700 = 300; now 3rd gives 500 - 700, floored to 0.
        cashPrize -= creditsEarned;

        if (cashPrize < 0)
            cashPrize = 0;

        int playerCash = PlayerPrefs.GetInt("PlayerCash");
        PlayerPrefs.SetInt("PlayerCash", playerCash + cashPrize);

        Debug.Log("Update standings, pos: " + playerPos.ToString());

        System.Array.Sort(standings, new PlayerStandingsComparer());

        // Returns the better of the new and previous places, so a worse run never lowers the
        // reported best; a 0 for not placed is returned as is.
        if (playerPos > prevBestPos)
        {
            playerPos = prevBestPos;
        }

        return playerPos;

    }

    /// <summary>
    /// Returns the 1-based index of the name in standings, or 0 when absent; it is a rank only
    /// after standings has been sorted.
    /// </summary>
    public int getPlayerPos (string playerName)
    {
        for (int i = 0; i < NumberOfPlayers; i++)
        {
            if (standings[i].name.CompareTo(playerName) == 0 )
            {
                return i+1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Sets up the three opponents for the current arcade level. Each gets a car from the level's
    /// cars list, then a shared parts tier from the level id, which setAllOpoCarParts may overwrite
    /// per car.
    /// </summary>
    public void setArcadeOpoCars()
    {
        GameObject menu = GameObject.Find("menu");
        ArcadeData arcadeData = menu.GetComponent<ArcadeData>();

        Debug.Log("Setting arcade opo cars !!!");

        // playerNoInc shifts the index by one once the human has been seen, so cars[0] to cars[2]
        // go to the first three non-human rows. Example: with the human at index 1, the cars go to
        // rows 0, 2 and 3, so standings needs at least four entries.
        int playerNoInc = 0;

        int opoSetting = arcadeData.levels[arcadeData.racingLevel].cars[0];

        if (standings[0].name.CompareTo(humanPlayerName) == 0)
        {
            playerNoInc = 1;
        }
        PlayerPrefs.SetInt("OpoCarinRaceCar" + standings[(0 + playerNoInc)].name, opoSetting);


        opoSetting = arcadeData.levels[arcadeData.racingLevel].cars[1];

        if (standings[1].name.CompareTo(humanPlayerName) == 0)
        {
            playerNoInc = 1;
        }
        PlayerPrefs.SetInt("OpoCarinRaceCar" + standings[(1 + playerNoInc)].name, opoSetting);



        opoSetting = arcadeData.levels[arcadeData.racingLevel].cars[2];

        if (standings[2].name.CompareTo(humanPlayerName) == 0)
        {
            playerNoInc = 1;
        }
        PlayerPrefs.SetInt("OpoCarinRaceCar" + standings[(2 + playerNoInc)].name, opoSetting);

        // The tier cycles 0, 1, 2 in steps of five ids and restarts at 15 and 30: id 7 gives 1, id
        // 17 gives 0, and id 40 and above give 2.
        if (arcadeData.levels[arcadeData.racingLevel].id <   5 )
        {
            opoSetting = 0;
        }
        else if (arcadeData.levels[arcadeData.racingLevel].id < 10)
        {
            opoSetting = 1;
        }
        else if (arcadeData.levels[arcadeData.racingLevel].id < 15)
        {
            opoSetting = 2;
        }

        else if (arcadeData.levels[arcadeData.racingLevel].id < 20)
        {
            opoSetting = 0;
        }
        else if (arcadeData.levels[arcadeData.racingLevel].id < 25)
        {
            opoSetting = 1;
        }
        else if (arcadeData.levels[arcadeData.racingLevel].id < 30)
        {
            opoSetting = 2;
        }

        else if (arcadeData.levels[arcadeData.racingLevel].id < 35)
        {
            opoSetting = 0;
        }
        else if (arcadeData.levels[arcadeData.racingLevel].id < 40)
        {
            opoSetting = 1;
        }
        else
        {
            opoSetting = 2;
        }



        playerNoInc = 0;

        // Writes the tier to all four part keys of every non-human row.
        for (int i = 0; i < NumberOfPlayers; i++)
        {
            if (standings[i].name.CompareTo(humanPlayerName) == 0)
            {
                playerNoInc = 1;
            }
            else
            {
                PlayerPrefs.SetInt("OpoTorqueinRaceCar" + standings[i].name, opoSetting);
                PlayerPrefs.SetInt("OpoBrakeinRaceCar" + standings[i].name, opoSetting);
                PlayerPrefs.SetInt("OpoSuspinRaceCar" + standings[i].name, opoSetting);
                PlayerPrefs.SetInt("OpoWeightinRaceCar" + standings[i].name, opoSetting);
            }
        }

        // Set All Parts
        setAllOpoCarParts(arcadeData.racingLevel);

    }

    /// <summary>
    /// Sets per-opponent part levels for racingLevel 0 to 23, overwriting the tier setArcadeOpoCars
    /// wrote for the first three opponents; other levels keep that tier. Each if is checked on its
    /// own, but at most one can match.
    /// </summary>
    void setAllOpoCarParts(int racingLevel)
    {
        if (racingLevel == 0)
        {
            setOpoCarParts(0, 0);
            setOpoCarParts(1, 0);
            setOpoCarParts(2, 0);
        }
        if (racingLevel == 1)
        {
            setOpoCarParts(0, 0);
            setOpoCarParts(1, 1);
            setOpoCarParts(2, 0);
        }
        if (racingLevel == 2)
        {
            setOpoCarParts(0, 0);
            setOpoCarParts(1, 0);
            setOpoCarParts(2, 0);
        }
        if (racingLevel == 3)
        {
            setOpoCarParts(0, 1);
            setOpoCarParts(1, 2);
            setOpoCarParts(2, 0);
        }
        if (racingLevel == 4)
        {
            setOpoCarParts(0, 2);
            setOpoCarParts(1, 0);
            setOpoCarParts(2, 3);
        }
        if (racingLevel == 5)
        {
            setOpoCarParts(0, 0);
            setOpoCarParts(1, 0);
            setOpoCarParts(2, 3);
        }
        if (racingLevel == 6)
        {
            setOpoCarParts(0, 0);
            setOpoCarParts(1, 1);
            setOpoCarParts(2, 1);
        }
        if (racingLevel == 7)
        {
            setOpoCarParts(0, 1);
            setOpoCarParts(1, 1);
            setOpoCarParts(2, 1);
        }
        if (racingLevel == 8)
        {
            setOpoCarParts(0, 3);
            setOpoCarParts(1, 1);
            setOpoCarParts(2, 2);
        }
        if (racingLevel == 9)
        {
            setOpoCarParts(0, 2);
            setOpoCarParts(1, 2);
            setOpoCarParts(2, 0);
        }
        if (racingLevel == 10)
        {
            setOpoCarParts(0, 2);
            setOpoCarParts(1, 0);
            setOpoCarParts(2, 3);
        }
        if (racingLevel == 11)
        {
            setOpoCarParts(0, 2);
            setOpoCarParts(1, 0);
            setOpoCarParts(2, 0);
        }
        if (racingLevel == 12)
        {
            setOpoCarParts(0, 0);
            setOpoCarParts(1, 2);
            setOpoCarParts(2, 3);
        }
        if (racingLevel == 13)
        {
            setOpoCarParts(0, 0);
            setOpoCarParts(1, 0);
            setOpoCarParts(2, 3);
        }
        if (racingLevel == 14)
        {
            setOpoCarParts(0, 3);
            setOpoCarParts(1, 0);
            setOpoCarParts(2, 1);
        }
        if (racingLevel == 15)
        {
            setOpoCarParts(0, 3);
            setOpoCarParts(1, 3);
            setOpoCarParts(2, 1);
        }
        if (racingLevel == 16)
        {
            setOpoCarParts(0, 0);
            setOpoCarParts(1, 1);
            setOpoCarParts(2, 2);
        }
        if (racingLevel == 17)
        {
            setOpoCarParts(0, 3);
            setOpoCarParts(1, 2);
            setOpoCarParts(2, 1);
        }
        if (racingLevel == 18)
        {
            setOpoCarParts(0, 2);
            setOpoCarParts(1, 2);
            setOpoCarParts(2, 3);
        }
        if (racingLevel == 19)
        {
            setOpoCarParts(0, 1);
            setOpoCarParts(1, 2);
            setOpoCarParts(2, 2);
        }
        if (racingLevel == 20)
        {
            setOpoCarParts(0, 3);
            setOpoCarParts(1, 3);
            setOpoCarParts(2, 3);
        }
        if (racingLevel == 21)
        {
            setOpoCarParts(0, 3);
            setOpoCarParts(1, 3);
            setOpoCarParts(2, 3);
        }
        if (racingLevel == 22)
        {
            setOpoCarParts(0, 3);
            setOpoCarParts(1, 3);
            setOpoCarParts(2, 3);
        }
        if (racingLevel == 23)
        {
            setOpoCarParts(0, 3);
            setOpoCarParts(1, 3);
            setOpoCarParts(2, 3);
            
        }

    }

    /// <summary>
    /// carId is the zero-based position among non-human rows in standings order. Example: standings
    /// [human, A, B, C] with carId 1 sets B. All four part keys get the same partsId.
    /// </summary>
    void setOpoCarParts(int carId, int partsId)
    {
        int currentCar = 0;

        for (int i = 0; i < NumberOfPlayers; i++)
        {

            if (standings[i].name.CompareTo(humanPlayerName) == 0)
            {
                continue;
            }
            
            if (currentCar == carId)
            {
                PlayerPrefs.SetInt("OpoTorqueinRaceCar" + standings[i].name, partsId);
                PlayerPrefs.SetInt("OpoBrakeinRaceCar" + standings[i].name, partsId);
                PlayerPrefs.SetInt("OpoSuspinRaceCar" + standings[i].name, partsId);
                PlayerPrefs.SetInt("OpoWeightinRaceCar" + standings[i].name, partsId);
            }

            currentCar++;
        }
    }

}
