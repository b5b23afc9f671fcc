/*
 * Keeps arcade level progress. initializeLevels copies the default table and, if the save flag is
 * set, loads points, isNew and locked from PlayerPrefs. After a race, updateDataAfterRace scores
 * racingLevel and calls saveData, which may unlock the next four levels first. Car and part calls
 * pass through to ArcadeCarsData.
 */
using UnityEngine;

public class ArcadeData : MonoBehaviour {
	
	public LevelData[] levels;
	public int racingLevel;
	public int arcadeCash;
	public int levelsCount = 24;
	private ArcadeCarsData carsData;

	// Use this for initialization
	void Start () {
		initializeLevels ();
		carsData = new ArcadeCarsData ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// position 0 gives the gold threshold and 2 the bronze. racingLevel must hold a valid index.
	/// </summary>
	public float getLevelTimes(int position){
		return levels [racingLevel].times [position];
	}

	public void initializeLevels(){
		ArcadeConstants arcadeConstants = new ArcadeConstants ();
		levels = new LevelData[levelsCount];
		for (int i = 0; i < levelsCount; i++) {
			levels[i] = arcadeConstants.levels[i];
		}
		if (PlayerPrefs.GetInt ("ArcadeDataSaved") == 1) {
			loadData();
		}
	}

	/// <summary>
	/// Returns one more than the group of four holding the first locked index; on a fresh table
	/// that is 4 / 4 + 1 = 2. A locked index 0 is treated as 1, giving stage 1, and with nothing
	/// locked the result is 2.
	/// </summary>
	public int getLastUnlockedStage(){
		for (int i = 0; i < levelsCount; i++) {
			if (levels[i].locked){
				if (i < 1) i = 1;
				return (i / 4) + 1;
			}
		}
		return 2;
	}

	/// <summary>
	/// Starts from 9 and subtracts the points of the four levels before the first locked group. At
	/// stage 2 the loop covers indexes 0 to 3, so scores of 3, 3, 2 and 1 leave 0, which is enough
	/// to unlock.
	/// </summary>
	public int getPointsToUnlock(){
		int stage = getLastUnlockedStage ();
		int points = 9;
		for (int i = (stage - 2) * 4; i < (stage - 1) * 4; i++) {
			points = points - levels[i].points;
		}
		return points;
	}

	public void saveData(){
		// Unlocking runs before writing, so a newly opened group is saved by the same call.
		checkUnlock ();
		for (int i = 0; i < levelsCount; i++){
			PlayerPrefs.SetInt("ArcadeLevel" + i + "Points", levels[i].points);
		
			int isNew;
			if (levels[i].isNew) isNew = 1;
			else isNew = 0;
			PlayerPrefs.SetInt("ArcadeLevel" + i + "isNew", isNew);

			int locked;
			if (levels[i].locked) locked = 1;
			else locked = 0;
			PlayerPrefs.SetInt("ArcadeLevel" + i + "locked", locked);

		}
		PlayerPrefs.SetInt("ArcadeDataSaved", 1);
		Debug.Log("Arcade Data Saved");
	}

	public void loadData(){
		Debug.Log ("Load data");
		for (int i = 0; i < levelsCount; i++){
			levels[i].points = PlayerPrefs.GetInt("ArcadeLevel" + i + "Points");

			if (PlayerPrefs.GetInt("ArcadeLevel" + i + "isNew") == 1) levels[i].isNew = true;
			else levels[i].isNew = false;

			if (PlayerPrefs.GetInt("ArcadeLevel" + i + "locked") == 1) levels[i].locked = true;
			else levels[i].locked = false;
		}
	}

	private void checkUnlock(){
		if (getPointsToUnlock () <= 0) {
			int firstLocked = -1;
			for(int i = 0; i < levelsCount; i++){
				if (levels[i].locked == true) {
					firstLocked = i;
					break;
				}
			}
			if (firstLocked < 0) return;

			for(int i = firstLocked; i < firstLocked + 4 && i < levelsCount; i++){
				levels[i].locked = false;
				levels[i].isNew = true;
			}
		}
	}

	public void resetData(){
		ArcadeConstants arcadeConstants = new ArcadeConstants ();
		levels = new LevelData[levelsCount];
		for (int i = 0; i < levelsCount; i++) {
			levels[i] = arcadeConstants.levels[i];
			arcadeConstants.levels[i].points = 0;
			levels[i].points = 0;
		}

		for (int i = 0; i < 4; i++) {
			levels [i].locked = false;
		}

		for (int i = 4; i < levelsCount; i++) {
			levels[i].locked = true;
		}
		resetCupsData ();
		carsData.resetCarData ();
		saveData ();
		this.Start ();
	}

	public void resetCupsData(){
		PlayerPrefs.SetInt ("hasBronzeCup", 0);
		PlayerPrefs.SetInt ("hasSilverCup", 0);
		PlayerPrefs.SetInt ("hasGoldCup", 0);
	}

	/// <summary>
	/// Positions 1 to 3 give 3, 2 and 1 points, and 4 gives 0, replacing any earlier score. Any
	/// other position keeps the old points.
	/// </summary>
	public void updateDataAfterRace(int pos){
		Debug.Log ("Updating data after race, pos: " + pos);
		if (pos == 1) {
			levels [racingLevel].points = 3;
		} else if (pos == 2) {
			levels [racingLevel].points = 2;
		} else if (pos == 3) {
			levels [racingLevel].points = 1;
		} else if (pos == 4) {
			levels [racingLevel].points = 0;
		} 
		levels [racingLevel].isNew = false;
		saveData ();
	}

	public bool playerHasCar(int carId){
		return carsData.playerHasCar(carId);
	}

	public int playerHasPart(int carId, int partId){
		return carsData.playerHasPart(carId, partId);
	}

	public void carBought(int carId){
		carsData.carBought (carId);
	}

	public void partBought(int carId, int partId, int level){
		carsData.partBought (carId, partId, level);
	}

	public bool inDemolitionMode(){
		if (levels [racingLevel].type == 2 || levels [racingLevel].type == 3) {
			return true;
		} 
		return false;
	}

	/// <summary>
	/// Each cup needs every level at its threshold: bronze needs 1 point, silver 2 and gold 3.
	/// </summary>
	public bool hasBronzeCup(){
		for(int i = 0; i < levelsCount; i++){
			if(levels[i].points < 1){
				return false;
			}
		}
		return true;
	}

	public bool hasSilverCup(){
		for(int i = 0; i < levelsCount; i++){
			if(levels[i].points < 2){
				return false;
			}
		}
		return true;
	}
	
	public bool hasGoldCup(){
		for(int i = 0; i < levelsCount; i++){
			if(levels[i].points < 3){
				return false;
			}
		}
		return true;
	}
}
