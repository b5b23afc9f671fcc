/*
 * Builds the fixed arcade level table. The constructor allocates 24 LevelData entries and fills
 * each one field by field: a scene, an unlock state, three car values, a stage, a type, three time
 * thresholds and a lap count. Nothing here reads saved progress. ArcadeData copies these entries
 * into its own array and then overlays points, isNew and locked from PlayerPrefs. Each new
 * ArcadeConstants gives fresh objects, so ArcadeData's reset gets default values by building a new
 * instance rather than by undoing edits.
 */
using UnityEngine;


public class ArcadeConstants {

	/// <summary>
	/// levels is public and handed out by reference. ArcadeData stores these same LevelData
	/// objects, so its edits change this instance's entries too.
	/// </summary>
	public LevelData[] levels;
	/// <summary>
	/// Sizes the array. ArcadeData copies indexes 0 to its own levelsCount - 1 from it, so that
	/// count must not exceed this one.
	/// </summary>
	private int levelsCount = 24;
	/// <summary>
	/// Each call allocates a new 24-slot array and a new LevelData object for every slot from 0 to
	/// 23.
	/// </summary>
	public ArcadeConstants () {
		levels = new LevelData[levelsCount];
		// The loop runs for i = 0 only, so it builds entry 0 alone, with id 1. Entries 1 to 23 are
		// written out one by one below.
		for(int i = 0; i<1; i++){
			levels[i] = new LevelData ();
			levels[i].id = i+1;
			
			levels[i].scene = "RaceWinter2";
			levels[i].points = 0;
			levels[i].isNew = false;
			levels[i].locked = false;
			
			// cars always holds three ints; across the table the values range from 0 to 2.
			levels[i].cars= new int[3];
			levels[i].cars[0] = 0;
			levels[i].cars[1] = 0;
			levels[i].cars[2] = 0;
			
			levels[i].stage = 1;
			levels[i].type = 0;
			
			// times holds three ascending thresholds, with index 0 as gold and index 2 as bronze.
			// ArcadeData.getLevelTimes(position) returns times[position] for the level being
			// raced, so position must be 0, 1 or 2.
			levels[i].times = new float[3];
			levels[i].times[0] = 40; // gold
			levels[i].times[1] = 45;
			levels[i].times[2] = 50; // bronze
			
			levels[i].laps = 2;
		}
		// Entry 1 fills its arrays in loops and then writes its own thresholds, 40, 60 and 80, a
		// wider spread than entry 0's 40, 45 and 50.
		levels [1] = new LevelData ();
		levels [1].id = 0;
		
		levels [1].scene = "RaceWinter3rev";
		levels [1].points = 0;
		levels [1].isNew = false;
		levels [1].locked = false;
		
		levels [1].cars = new int[3];
		for (int i = 0; i < 3; i++) {
			levels [1].cars [i] = 0;
		}
		
		levels [1].stage = 1;
		levels [1].type = 0;
		
		levels [1].times = new float[3];
		
		levels [1].laps = 2;
		
		for (int i = 0; i < 3; i++) {
			levels [1].times [i] = 0;
		}
		
		levels[1].times[0] = 40; // gold
		levels[1].times[1] = 60;
		levels[1].times[2] = 80;
		
		
		
		
		levels[2] = new LevelData ();
		levels[2].id = 1;
		
		levels[2].scene = "RaceWinter1revNight";
		levels[2].points = 0;
		levels[2].isNew = false;
		levels[2].locked = false;
		
		levels[2].cars= new int[3];
		levels[2].cars[0] = 0;
		levels[2].cars[1] = 0;
		levels[2].cars[2] = 0;
		
		levels[2].stage = 1;
		levels[2].type = 0;
		
		levels[2].times = new float[3];
		levels[2].times[0] = 40; // gold
		levels[2].times[1] = 45;
		levels[2].times[2] = 50; // bronze
		
		// Laps and times vary per entry, not per scene. This scene comes back at index 13 with 2
		// laps and thresholds of 80 to 120, while here it has 1 lap and thresholds of 40 to 50.
		levels[2].laps = 1;
		
		
		levels[3] = new LevelData ();
		levels[3].id = 1;
		
		levels[3].scene = "RaceWinter1";
		levels[3].points = 0;
		levels[3].isNew = false;
		levels[3].locked = false;
		
		levels[3].cars= new int[3];
		levels[3].cars[0] = 0;
		levels[3].cars[1] = 0;
		levels[3].cars[2] = 1;
		
		levels[3].stage = 1;
		levels[3].type = 0;
		
		levels[3].times = new float[3];
		levels[3].times[0] = 40; // gold
		levels[3].times[1] = 45;
		levels[3].times[2] = 50; // bronze
		
		levels[3].laps = 2;
		
		levels[4] = new LevelData ();
		levels[4].id = 1;
		
		levels[4].scene = "RaceWinter3";
		levels[4].points = 0;
		levels[4].isNew = false;
		// Entry 4 is the first one created locked, and every later entry is locked too. On a fresh
		// table, ArcadeData.getLastUnlockedStage finds index 4 and returns 4 / 4 + 1 = 2.
		levels[4].locked = true;
		
		levels[4].cars= new int[3];
		levels[4].cars[0] = 0;
		levels[4].cars[1] = 1;
		levels[4].cars[2] = 0;
		for (int i = 0; i < 3; i++) {
			levels [4].cars [i] = 0;
		}
		levels[4].stage = 1;
		levels[4].type = 0;
		
		levels[4].times = new float[3];
		levels[4].times[0] = 12; // gold
		levels[4].times[1] = 15;
		levels[4].times[2] = 18; // bronze
		
		levels[4].laps = 2;
		
		levels[5] = new LevelData ();
		levels[5].id = 1;
		
		levels[5].scene = "RaceWinterJump";
		levels[5].points = 0;
		levels[5].isNew = false;
		levels[5].locked = true;
		
		levels[5].cars= new int[3];
		levels[5].cars[0] = 1;
		levels[5].cars[1] = 1;
		levels[5].cars[2] = 0;
		
		levels[5].stage = 1;
		levels[5].type = 0;
		
		levels[5].times = new float[3];
		levels[5].times[0] = 40; // gold
		levels[5].times[1] = 45;
		levels[5].times[2] = 50; // bronze
		
		levels[5].laps = 2;
		
		levels[6] = new LevelData ();
		levels[6].id = 0;
		
		levels[6].scene = "RaceWinter2rev";
		levels[6].points = 0;
		levels[6].isNew = false;
		levels[6].locked = true;
		
		levels[6].cars = new int[3];
		for (int i = 0; i < 3; i++) {
			levels [6].cars [i] = 1;
		}
		
		levels [6].stage = 1;
		levels [6].type = 0;
		
		levels [6].times = new float[3];
		
		levels [6].laps = 0;
		levels [6].times [0] = 80;
		levels [6].times [1] = 100;
		levels [6].times [2] = 120;
		
		levels [6].laps = 3;
		
		levels[7] = new LevelData ();
		levels[7].id = 1;
		
		levels[7].scene = "RaceWinter3Night";
		levels[7].points = 0;
		levels[7].isNew = false;
		levels[7].locked = true;
		
		levels[7].cars= new int[3];
		levels[7].cars[0] = 1;
		levels[7].cars[1] = 0;
		levels[7].cars[2] = 0;
		
		levels[7].stage = 1;
		levels[7].type = 0;
		
		levels[7].times = new float[3];
		levels[7].times[0] = 25; // gold
		levels[7].times[1] = 29;
		levels[7].times[2] = 33; // bronze
		
		levels[7].laps = 2;
		
		levels[8] = new LevelData ();
		levels[8].id = 1;
		
		levels[8].scene = "RaceWinter1rev";
		levels[8].points = 0;
		levels[8].isNew = false;
		levels[8].locked = true;
		
		levels[8].cars= new int[3];
		levels[8].cars[0] = 0;
		levels[8].cars[1] = 1;
		levels[8].cars[2] = 1;
		
		levels[8].stage = 1;
		levels[8].type = 0;
		
		levels[8].times = new float[3];
		levels[8].times[0] = 40; // gold
		levels[8].times[1] = 45;
		levels[8].times[2] = 50; // bronze
		
		levels[8].laps = 2;
		
		levels[9] = new LevelData ();
		levels[9].id = 1;
		
		levels[9].scene = "RaceWinter3rev";
		levels[9].points = 0;
		levels[9].isNew = false;
		levels[9].locked = true;
		
		levels[9].cars= new int[3];
		levels[9].cars[0] = 1;
		levels[9].cars[1] = 1;
		levels[9].cars[2] = 2;
		
		levels[9].stage = 1;
		levels[9].type = 0;
		
		levels[9].times = new float[3];
		levels[9].times[0] = 40; // gold
		levels[9].times[1] = 45;
		levels[9].times[2] = 50; // bronze
		
		levels[9].laps = 3;
		
		levels[10] = new LevelData ();
		levels[10].id = 1;
		
		levels[10].scene = "RaceWinter2revNight";
		levels[10].points = 0;
		levels[10].isNew = false;
		levels[10].locked = true;
		
		levels[10].cars= new int[3];
		levels[10].cars[0] = 1;
		levels[10].cars[1] = 2;
		levels[10].cars[2] = 0;
		
		levels[10].stage = 1;
		levels[10].type = 0;
		
		levels[10].times = new float[3];
		levels[10].times[0] = 30; // gold
		levels[10].times[1] = 33;
		levels[10].times[2] = 36; // bronze
		
		levels[10].laps = 2;
		
		levels[11] = new LevelData ();
		levels[11].id = 1;
		
		levels[11].scene = "RaceWinter2";
		levels[11].points = 0;
		levels[11].isNew = false;
		levels[11].locked = true;
		
		levels[11].cars= new int[3];
		levels[11].cars[0] = 1;
		levels[11].cars[1] = 2;
		levels[11].cars[2] = 2;
		
		// stage is set per entry and does not follow the groups of four: entries 11 and 12 have
		// stage 2, while 13 and 14 go back to 1. ArcadeData derives its unlock groups from array
		// indexes, not from this field.
		levels[11].stage = 2;
		levels[11].type = 0;
		
		levels[11].times = new float[3];
		levels[11].times[0] = 40; // gold
		levels[11].times[1] = 45;
		levels[11].times[2] = 50; // bronze
		
		levels[11].laps = 3;
		
		levels[12] = new LevelData ();
		levels[12].id = 1;
		
		levels[12].scene = "RaceWinter3";
		levels[12].points = 0;
		levels[12].isNew = false;
		levels[12].locked = true;
		
		levels[12].cars= new int[3];
		levels[12].cars[0] = 2;
		levels[12].cars[1] = 1;
		levels[12].cars[2] = 0;
		
		levels[12].stage = 2;
		levels[12].type = 0;
		
		levels[12].times = new float[3];
		levels[12].times[0] = 40; // gold
		levels[12].times[1] = 45;
		levels[12].times[2] = 50; // bronze
		
		levels[12].laps = 3;




		levels[13] = new LevelData ();
		levels[13].id = 1;
		
		levels[13].scene = "RaceWinter1revNight";
		levels[13].points = 0;
		levels[13].isNew = false;
		levels[13].locked = true;
		
		levels[13].cars= new int[3];
		levels[13].cars[0] = 2;
		levels[13].cars[1] = 2;
		levels[13].cars[2] = 1;
		
		levels[13].stage = 1;
		levels[13].type = 0;
		
		levels[13].times = new float[3];
		levels[13].times[0] = 80; // gold
		levels[13].times[1] = 100;
		levels[13].times[2] = 120; // bronze
		
		levels[13].laps = 2;
		
		levels[14] = new LevelData ();
		levels[14].id = 1;
		
		levels[14].scene = "RaceWinter2rev";
		levels[14].points = 0;
		levels[14].isNew = false;
		levels[14].locked = true;
		
		levels[14].cars = new int[3];
		for (int i = 0; i < 3; i++) {
			levels [14].cars [i] = 0;
		}
		
		levels [14].stage = 1;
		levels [14].type = 0;
		
		levels [14].times = new float[3];
		levels [14].times [0] = 25; // gold
		levels [14].times [1] = 27;
		levels [14].times [2] = 29; // bronze
		
		levels [14].laps = 1;

		levels[15] = new LevelData ();
		levels[15].id = 1;
		
		levels[15].scene = "RaceWinter1";
		levels[15].points = 0;
		levels[15].isNew = false;
		levels[15].locked = true;
		
		levels[15].cars= new int[3];
		levels[15].cars[0] = 1;
		levels[15].cars[1] = 1;
		levels[15].cars[2] = 2;
		
		levels[15].stage = 3;
		levels[15].type = 0;
		
		levels[15].times = new float[3];
		levels[15].times[0] = 40; // gold
		levels[15].times[1] = 45;
		levels[15].times[2] = 50; // bronze
		
		levels[15].laps = 3;
		
		levels[16] = new LevelData ();
		levels[16].id = 1;
		
		levels[16].scene = "RaceWinter2";
		levels[16].points = 0;
		levels[16].isNew = false;
		levels[16].locked = true;
		
		levels[16].cars= new int[3];
		levels[16].cars[0] = 2;
		levels[16].cars[1] = 2;
		levels[16].cars[2] = 2;
		
		levels[16].stage = 3;
		levels[16].type = 0;
		
		levels[16].times = new float[3];
		levels[16].times[0] = 40; // gold
		levels[16].times[1] = 45;
		levels[16].times[2] = 50; // bronze
		
		levels[16].laps = 4;
		
		levels[17] = new LevelData ();
		levels[17].id = 1;
		
		levels[17].scene = "RaceWinterJump";
		levels[17].points = 0;
		levels[17].isNew = false;
		levels[17].locked = true;
		
		levels[17].cars= new int[3];
		levels[17].cars[0] = 1;
		levels[17].cars[1] = 2;
		levels[17].cars[2] = 2;
		
		levels[17].stage = 1;
		levels[17].type = 0;
		
		levels[17].times = new float[3];
		levels[17].times[0] = 40; // gold
		levels[17].times[1] = 47;
		levels[17].times[2] = 54; // bronze
		
		levels[17].laps = 3;
		
		
		
		levels [18] = new LevelData ();
		// id is not an index: most entries use 1, two use 0, and this one uses 17. ArcadeData
		// addresses levels only by array position, both through racingLevel and in its PlayerPrefs
		// keys.
		levels [18].id = 17;
		
		levels [18].scene = "RaceWinter3rev";
		levels [18].points = 0;
		levels [18].isNew = false;
		levels [18].locked = true;
		
		levels [18].cars = new int[3];
		levels [18].cars [0] = 2;
		levels [18].cars [1] = 2;
		levels [18].cars [2] = 1;
		
		levels [18].stage = 1;
		levels [18].type = 0;
		
		levels [18].times = new float[3];
		// Entry 18 has the highest thresholds in the table, 110, 130 and 160, over 2 laps.
		levels [18].times [0] = 110; // gold
		levels [18].times [1] = 130;
		levels [18].times [2] = 160; // bronze
		
		levels [18].laps = 2;
		
		
		levels[19] = new LevelData ();
		levels[19].id = 19;
		
		levels[19].scene = "RaceWinter2revNight";
		levels[19].points = 0;
		levels[19].isNew = false;
		levels[19].locked = true;
		
		levels[19].cars= new int[3];
		levels[19].cars[0] = 2;
		levels[19].cars[1] = 2;
		levels[19].cars[2] = 2;
		
		levels[19].stage = 3;
		levels[19].type = 0;
		
		levels[19].times = new float[3];
		levels[19].times[0] = 40; // gold
		levels[19].times[1] = 45;
		levels[19].times[2] = 50; // bronze
		
		levels[19].laps = 3;
		
		
		
		
		
		
		levels[20] = new LevelData ();
		levels[20].id = 1;
		
		levels[20].scene = "RaceWinter1rev";
		levels[20].points = 0;
		levels[20].isNew = false;
		levels[20].locked = true;
		
		levels[20].cars= new int[3];
		levels[20].cars[0] = 2;
		levels[20].cars[1] = 1;
		levels[20].cars[2] = 2;
		
		levels[20].stage = 3;
		levels[20].type = 0;
		
		levels[20].times = new float[3];
		levels[20].times[0] = 40; // gold
		levels[20].times[1] = 45;
		levels[20].times[2] = 50; // bronze
		
		levels[20].laps = 4;


		levels[21] = new LevelData ();
		levels[21].id = 1;
		
		levels[21].scene = "RaceWinter2rev";
		levels[21].points = 0;
		levels[21].isNew = false;
		levels[21].locked = true;
		
		levels[21].cars= new int[3];
		levels[21].cars[0] = 2;
		levels[21].cars[1] = 1;
		levels[21].cars[2] = 0;
		
		levels[21].stage = 1;
		levels[21].type = 0;
		
		levels[21].times = new float[3];
		levels[21].times[0] = 27; // gold
		levels[21].times[1] = 30;
		levels[21].times[2] = 33; // bronze
		
		// Entry 21 runs the most laps in the table, 5, with a narrow window of 27 to 33.
		levels[21].laps = 5;

		levels[22] = new LevelData ();
		levels[22].id = 1;
		
		levels[22].scene = "RaceWinter3Night";
		levels[22].points = 0;
		levels[22].isNew = false;
		levels[22].locked = true;
		
		levels[22].cars= new int[3];
		levels[22].cars[0] = 2;
		levels[22].cars[1] = 2;
		levels[22].cars[2] = 2;
		
		// 5 is the highest stage value here, and entry 23 after it uses 4, so stage does not grow
		// with the index.
		levels[22].stage = 5;
		levels[22].type = 0;
		
		levels[22].times = new float[3];
		levels[22].times[0] = 60; // gold
		levels[22].times[1] = 73;
		levels[22].times[2] = 86; // bronze
		
		levels[22].laps = 4;

		levels[23] = new LevelData ();
		levels[23].id = 1;
		
		levels[23].scene = "RaceWinterJump";
		levels[23].points = 0;
		levels[23].isNew = false;
		levels[23].locked = true;
		
		levels[23].cars= new int[3];
		levels[23].cars[0] = 2;
		levels[23].cars[1] = 2;
		levels[23].cars[2] = 2;
		
		levels[23].stage = 4;
		levels[23].type = 0;
		
		levels[23].times = new float[3];
		levels[23].times[0] = 40; // gold
		levels[23].times[1] = 45;
		levels[23].times[2] = 50; // bronze
		
		levels[23].laps = 4;

	}
}


/// <summary>
/// Holds one level's settings together with the player's progress on it. ArcadeConstants fills
/// every field. In the shown code, ArcadeData changes only points, isNew and locked, and those are
/// the only fields it writes to and reads from PlayerPrefs.
/// </summary>
public class LevelData {
	public int id;
	public string scene;
	/// <summary>
	/// Ranges from 0 to 3, set by ArcadeData.updateDataAfterRace from the finish position. The cup
	/// checks compare it against 1, 2 and 3.
	/// </summary>
	public int points;
	/// <summary>
	/// Set true when ArcadeData.checkUnlock opens the level, and cleared when a race on it is
	/// recorded through updateDataAfterRace.
	/// </summary>
	public bool isNew;
	public bool locked;
	public int[] cars;
	public int stage;
	/// <summary>
	/// A value of 2 or 3 makes ArcadeData.inDemolitionMode return true; every entry in this table
	/// uses 0.
	/// </summary>
	public int type;
	public float[] times;
	public int laps;
}
