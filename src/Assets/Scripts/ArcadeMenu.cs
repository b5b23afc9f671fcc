/*
 * Draws an immediate-mode arcade menu: a scrollable grid of race levels beside stage labels, a
 * points hint and the best cup held, plus full-screen cup, reset-confirm and player-name screens.
 * Each OnGUI pass draws the background, then the first of those screens that applies and returns.
 * Otherwise it re-reads ArcadeData and the shared GUI styles from the "menu" object through
 * initializeArcadeData, then draws the grid in createGrid. Picking an unlocked level hands it to
 * CarSelectionMenu and disables this component; OnEnable re-arms the scroll jump and decides
 * whether a newly won cup is shown.
 */
using UnityEngine;

public class ArcadeMenu : MonoBehaviour {
	private GUIStyle myGridStyle;
	private GUIStyle myTextStyle;
	private GUIStyle myTextStylePlain;
	private Vector2 scrollViewVector = Vector2.zero;
	private string innerText = "I am inside the ScrollView";
	private GeneralManager generalManager;
	private bool shouldInitArcadeData = true;
	private int selectionGridInt;
	private string[] selectionStrings = {"Grid 1", "Grid 2", "Grid 3", "Grid 4"};
	private string[] stagesStrings = {"Stage 1", "Stage 2", "Stage 3", "Stage 4", "Stage 5", "Stage 6"};
	private string[] pointsInfo;
	/// <summary>
	/// One percent of the screen width and height; every Rect here uses these units, so 100 spans
	/// the screen and the 300-unit scroll content is three screens tall.
	/// </summary>
	private float GuiScaleX = Screen.width / 100f;
	private float GuiScaleY = Screen.height / 100f;
	private bool wantToReset = false;
	private bool isPanning = false;
	private bool isShowingCup = false;
	private bool shouldGoToLastUnlocked = true;
	private ArcadeData arcadeData;
	private CarSelectionMenu carSelectionMenu;
	private Rect scrollViewRecA;
	private Rect scrollViewRecB;
	private Rect selectionGridRec;
	private Rect stageGridRec;
	private Rect pointsGridRec;
	private Rect careerRect;
	private Rect smallCupRect;
	private Texture[] textures;
	private Texture[] stagesTextures;
	private Texture[] pointsInfoText;
	private Texture backTexture;
	private Texture careerText;
	private Texture resetTexture;
	private Texture resetConfirmedTexture;
	private Texture cancelTexture;
	private Texture resetConfirmationTexture;
	private Texture bronzeCupText;
	private Texture silverCupText;
	private Texture goldCupText;
	
	// Use this for initialization
	void Start () {
		wantToReset = false;
		initializeArcadeData();
		
		scrollViewRecA = new Rect(0*GuiScaleX, 0*GuiScaleY, 102*GuiScaleX, 100*GuiScaleY);
		scrollViewRecB = new Rect(0*GuiScaleX, 0*GuiScaleY, 94*GuiScaleX, 300*GuiScaleY);
		selectionGridRec = new Rect(5*GuiScaleX, 20*GuiScaleY, 90*GuiScaleX, 250*GuiScaleY);
		
		stageGridRec = new Rect(10*GuiScaleX, 10*GuiScaleY, 12*GuiScaleX, 250*GuiScaleY);
		pointsGridRec = new Rect(25*GuiScaleX, 10*GuiScaleY, 30*GuiScaleX, 250*GuiScaleY);
		careerRect = new Rect(4*GuiScaleX, 2*GuiScaleY, 36*GuiScaleX, 36*GuiScaleY);
		smallCupRect = new Rect(37*GuiScaleX, 260*GuiScaleY, 27*GuiScaleX, 36*GuiScaleY);
		scrollViewVector = new Vector2(0, scrollbarToLastUnlocked());
		
		backTexture = Resources.Load("back_0") as Texture;
		careerText = Resources.Load("careermenu") as Texture;
		resetTexture = Resources.Load("reset_0") as Texture;
		resetConfirmedTexture = Resources.Load("reset") as Texture;
		cancelTexture = Resources.Load("cancel") as Texture;
		resetConfirmationTexture = Resources.Load("reset_confirm") as Texture;
		goldCupText = Resources.Load("goldcup") as Texture;
		silverCupText = Resources.Load("silvercup") as Texture;
		bronzeCupText = Resources.Load("bronzecup") as Texture;
	}
	
	private int scrollbarToLastUnlocked(){
		// Stage becomes 0-based; each stage takes 25 units of height (250 over 10) plus a 5-unit
		// offset, subtracted from 280 because stage 1 sits at the bottom. With GuiScaleY 8, stage
		// 3 gives (0.2*250+5)*8 = 440 and a scroll of 2240-440 = 1800.
		int lastUnlocked = arcadeData.getLastUnlockedStage()-1;
		int scrollBarPosition;
		scrollBarPosition = (int)(((lastUnlocked / 10f) * 250 + 5)*GuiScaleY);
		return (int)(280*GuiScaleY - scrollBarPosition);
	}
	
	void OnGUI(){
		GUI.DrawTexture(new Rect(0, 0, 100*GuiScaleX, 100*GuiScaleY), Resources.Load("background") as Texture);
		// Gold, silver and bronze are checked in that order, so only the best cup held is shown;
		// with none held the flow falls through to the normal menu.
		if(isShowingCup){
			if(arcadeData == null){
				return;
			}
			if(arcadeData.hasGoldCup()){
				GUI.DrawTexture(new Rect(10*GuiScaleX, 15*GuiScaleY, 50*GuiScaleX, 75*GuiScaleY), Resources.Load("goldcup") as Texture);
			
				GUI.DrawTexture(new Rect(60*GuiScaleX, 40*GuiScaleY, 30*GuiScaleX, 30*GuiScaleY), Resources.Load("congrats") as Texture);
			
				if(GUI.Button(new Rect(82*GuiScaleX, 82*GuiScaleY, 20*GuiScaleX, 20*GuiScaleY), backTexture, myGridStyle))
				{
					isShowingCup = false;
					// Once stored, showCupFirstTime skips this cup and every lower one on later
					// enables.
					PlayerPrefs.SetInt("hasGoldCup", 1);
				}
				return;
			}
			else if(arcadeData.hasSilverCup()){
				GUI.DrawTexture(new Rect(10*GuiScaleX, 15*GuiScaleY, 50*GuiScaleX, 75*GuiScaleY), Resources.Load("silvercup") as Texture);
			
				GUI.DrawTexture(new Rect(60*GuiScaleX, 40*GuiScaleY, 30*GuiScaleX, 30*GuiScaleY), Resources.Load("congrats") as Texture);
			
				if(GUI.Button(new Rect(82*GuiScaleX, 82*GuiScaleY, 20*GuiScaleX, 20*GuiScaleY), backTexture, myGridStyle))
				{
					isShowingCup = false;
					PlayerPrefs.SetInt("hasSilverCup", 1);
				}
				return;
			}
			else if(arcadeData.hasBronzeCup()){
				GUI.DrawTexture(new Rect(10*GuiScaleX, 15*GuiScaleY, 50*GuiScaleX, 75*GuiScaleY), Resources.Load("bronzecup") as Texture);
			
				GUI.DrawTexture(new Rect(60*GuiScaleX, 40*GuiScaleY, 30*GuiScaleX, 30*GuiScaleY), Resources.Load("congrats") as Texture);
			
				if(GUI.Button(new Rect(82*GuiScaleX, 82*GuiScaleY, 20*GuiScaleX, 20*GuiScaleY), backTexture, myGridStyle))
				{
					isShowingCup = false;
					PlayerPrefs.SetInt("hasBronzeCup", 1);
				}
				return;
			}
		
		}
		
		if(wantToReset){
			GUI.DrawTexture( new Rect(15*GuiScaleX, 15*GuiScaleY, 70*GuiScaleX, 70*GuiScaleY), resetConfirmationTexture, ScaleMode.StretchToFill, true, 10.0f);
			
			if(GUI.Button(new Rect(60*GuiScaleX, 65*GuiScaleY, 20*GuiScaleX, 20*GuiScaleY), resetConfirmedTexture, myTextStylePlain))
			{
				// Clearing HumanPlayerNameSet makes setPlayerName return 0 on the next pass, so
				// the name screen reappears and later restores the 900 cash.
				arcadeData.resetData();
				PlayerPrefs.SetInt("HumanPlayerNameSet", 0);
				PlayerPrefs.SetInt("PlayerCash", 0);
				wantToReset = false;
			}
			if(GUI.Button(new Rect(30*GuiScaleX, 65*GuiScaleY, 20*GuiScaleX, 20*GuiScaleY), cancelTexture, myTextStylePlain))
			{
				wantToReset = false;
			}
			return;
		}
		if(setPlayerName() == 0) return;
		
		initializeArcadeData();
		createGrid();
		if (GUI.Button(careerRect, careerText, myGridStyle)) {
		}
	}
	
	/// <summary>
	/// Returns 0 while the name screen is shown, including the frame Done is pressed, and 1 once
	/// HumanPlayerNameSet is 1. Each pass copies the typed text, up to 25 characters, to
	/// PlayerPrefs, LeagueData and the car's name, keeping them in step.
	/// </summary>
	private int setPlayerName(){
		int isPlayerNameSet = PlayerPrefs.GetInt("HumanPlayerNameSet");
		if(isPlayerNameSet != 1){
			myTextStyle.fontSize = 16;
			GUI.DrawTexture(new Rect(30*GuiScaleX, 30*GuiScaleY, 40*GuiScaleX, 12*GuiScaleY), Resources.Load("peyn1") as Texture, ScaleMode.StretchToFill, true, 10.0f);
			string playerName = PlayerPrefs.GetString("HumanPlayerName");
			playerName = GUI.TextField(new Rect(30*GuiScaleX, 45*GuiScaleY, 40*GuiScaleX, 12*GuiScaleY), playerName, 25);
			PlayerPrefs.SetString("HumanPlayerName", playerName);
			
			GameObject managers;
			managers = GameObject.Find("menu");
			LeagueData leagueData = managers.GetComponent<LeagueData>();
			leagueData.humanPlayerName = playerName;
			//Rename car
			GameObject carManagerGO;
			carManagerGO = GameObject.Find("CarManagerName");
			CarManager carManager = carManagerGO.GetComponent<CarManager>();
			// BoundsTrigger recognises racing cars by this "inRaceCar" prefix.
			carManager.currentCar.name = "inRaceCar" + playerName;
			if(GUI.Button(new Rect(42*GuiScaleX, 60*GuiScaleY, 20*GuiScaleX, 20*GuiScaleY), Resources.Load("done_0") as Texture, myTextStylePlain))
			{
				PlayerPrefs.SetInt("HumanPlayerNameSet", 1);
				PlayerPrefs.SetInt("PlayerCash", 900);
				leagueData.startLeague(1);
			}
			return 0;
		}
		return 1;
	}
	
	
	/// <summary>
	/// Called on every normal OnGUI pass, so textures and the points hint follow the current
	/// ArcadeData. GUIStyle is a class, so the font size set here also changes GeneralManager's
	/// styles.
	/// </summary>
	private void initializeArcadeData()
	{
		GameObject managers;
		managers = GameObject.Find("menu");
		this.arcadeData = managers.GetComponent<ArcadeData>();
		generalManager = managers.GetComponent<GeneralManager>();
		this.carSelectionMenu = managers.GetComponent<CarSelectionMenu>();
		myGridStyle = this.generalManager.myGridStyle;
		myTextStyle = this.generalManager.myTextStyle;
		myTextStylePlain = this.generalManager.myTextStylePlain;
		
		if(Screen.width > 530) {
    		myGridStyle.fontSize = 26;
    	}else{
    		myGridStyle.fontSize = 18;
		}
		
		int i = 0;
		
		if(arcadeData != null)
		{
			selectionStrings = new string[arcadeData.levelsCount];
		}
		
		for(i = 0; i < arcadeData.levelsCount; i++)
		{
			selectionStrings[i] = (gridIdToLevelId(arcadeData.levels[i].id)).ToString();
		}
		
		textures = new Texture[arcadeData.levelsCount];
		
		// A locked level shows race_locked; an unlocked one loads the resource named by its scene
		// string followed by its points, so the picture changes as points grow.
		for(i = 0; i < arcadeData.levelsCount; i++)
		{
			if(arcadeData.levels[gridIdToLevelId(i)-1].locked)
			{
				textures[i] = Resources.Load("race_locked") as Texture;
			}
			else
			{
				int levelPoints = arcadeData.levels[gridIdToLevelId(i)-1].points;
				textures[i] = Resources.Load(arcadeData.levels[gridIdToLevelId(i)-1].scene+levelPoints) as Texture;
				
			}
		}
		
		stagesTextures = new Texture[6];
		
		// Filled in reverse: the column's top is Stage6 and its bottom Stage1, matching the grid's
		// bottom-up level order.
		for(i = 0; i < 6; i++)
		{
			stagesTextures[i] = Resources.Load("Stage"+(6-i)) as Texture;
		}
		
		setPointsInfo();
		
		shouldInitArcadeData = false;
	}
	
	private void createGrid()
	{
		// Reset every pass so SelectionGrid yields a cell index only on the frame a cell is
		// clicked; otherwise it stays -1 and no level runs.
		this.selectionGridInt = -1;
		panning();
		this.scrollViewVector = GUI.BeginScrollView (this.scrollViewRecA, this.scrollViewVector, this.scrollViewRecB);
		
		// These buttons and the small cup sit near the bottom of the scroll content, so they
		// scroll with the grid.
		getBackToMainMenu();
		resetArcadeData();
		drawCups();
		
		this.selectionGridInt = GUI.SelectionGrid (this.selectionGridRec, this.selectionGridInt, this.textures, 4, myGridStyle);
		
		int selected = 0;
		
		// Both columns are display only: selection is fixed at 0 and the result ignored.
		GUI.SelectionGrid (this.stageGridRec, selected, this.stagesTextures, 1, myGridStyle);
		
		GUI.SelectionGrid (this.pointsGridRec, selected, this.pointsInfoText, 1, myGridStyle);
		
		GUI.EndScrollView();
		
		// A click starts a race only if the touch was not a fast pan, nothing is loading, the
		// scene is DevTest2 and over a second has passed since loading, so drags and stray early
		// touches are not picks.
		if(this.selectionGridInt >= 0 && !isPanning && !Application.isLoadingLevel 
		&& Application.loadedLevelName.CompareTo("DevTest2") == 0 && Time.timeSinceLevelLoad > 1){
		
			runLevel(gridIdToLevelId(this.selectionGridInt));
		}
		// The jump to the last unlocked stage happens once per enable, leaving the player free to
		// scroll afterwards.
		if(shouldGoToLastUnlocked)
		{
			scrollViewVector = new Vector2(0, scrollbarToLastUnlocked());
			shouldGoToLastUnlocked = false;
		}
		
	}
	
	private void drawCups(){
		if(arcadeData == null){
				return;
			}
	
		if(arcadeData.hasGoldCup()){
			GUI.DrawTexture(smallCupRect, goldCupText);
			return;
		}else if(arcadeData.hasSilverCup()){
			GUI.DrawTexture(smallCupRect, silverCupText);
			return;
		}else if(arcadeData.hasBronzeCup()){
			GUI.DrawTexture(smallCupRect, bronzeCupText);
			return;
		}
	}
	
	private void getBackToMainMenu(){
		if (GUI.Button(new Rect(82*GuiScaleX, 282*GuiScaleY, 20*GuiScaleX, 20*GuiScaleY), backTexture, myGridStyle)) {
			GameObject managers;
			managers = GameObject.Find("menu");
			Component mainMenuScript = managers.GetComponent("MainMenu");
			mainMenuScript.SendMessage("Enable");
				enabled = false;
		}
	}
	
	private void resetArcadeData(){
		if (GUI.Button(new Rect(2*GuiScaleX, 282*GuiScaleY, 20*GuiScaleX, 20*GuiScaleY), resetTexture, myTextStylePlain)) {
			this.wantToReset = true;
		}
	}
	
	/// <summary>
	/// Maps a grid cell, numbered left to right and top down, to a 1-based level id with rows
	/// flipped so level 1 is bottom left. With 24 levels: cell 0 gives (23/4)*4+0+1 = 21, cell 3
	/// gives 24, cell 4 gives 17, cell 20 gives 1. The flip is clean when levelsCount is a multiple
	/// of 4.
	/// </summary>
	private int gridIdToLevelId(int gridId)
	{
		return ((arcadeData.levelsCount - 1 - gridId) / 4) * 4 + gridId % 4 + 1;
	}
	
	private void setPointsInfo()
	{
		pointsInfoText = new Texture[6];
		for(int i = 0; i < 6; i++)
		{
			pointsInfoText[i] = null;
		}
		// Only the last unlocked stage's row gets a texture, named after the points still needed;
		// index 6 - stage follows the reversed column, so stage 1 lands in slot 5. The stage must
		// be 1 to 6 to stay inside the array.
		pointsInfoText[6-arcadeData.getLastUnlockedStage()] = Resources.Load("Points"+arcadeData.getPointsToUnlock()) as Texture;
	}
	
	private void testDataOnClick(int gridId)
	{
		if(gridId == 0) return;
		
		this.arcadeData.levels[gridIdToLevelId(gridId)-1].points ++;
		this.arcadeData.levels[gridIdToLevelId(gridId)-1].isNew = false;
		this.arcadeData.saveData();
	}
	
	private void runLevel(int levelId)
	{
		// Level ids are 1-based, levels and racingLevel 0-based. racingLevel is written before the
		// lock check, so a click on a locked cell still changes it.
		levelId --;
		this.arcadeData.racingLevel = levelId;
		
		if(this.arcadeData.levels[levelId].locked) return;
		
		this.carSelectionMenu.raceSelected(levelId);
		
		this.shouldInitArcadeData = true;
		shouldGoToLastUnlocked = true;
		enabled = false;
	}
	
	
	void OnEnable(){
		shouldGoToLastUnlocked = true;
		// Unity calls OnEnable before Start, so on the first enable arcadeData is null and no cup
		// is shown.
		showCupFirstTime();
		if(carSelectionMenu != null)
		{
			carSelectionMenu.enabled = false;
		}
		Debug.Log("Is showing cup = " + isShowingCup);
	}
	
	private void panning(){
		
		foreach (Touch touch in Input.touches) {
            if (touch.phase == TouchPhase.Began) {
                isPanning = false;
            }

            if ( !(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled )  ) {
                // Each active touch moves the scroll by twice its vertical delta in screen-percent
                // units: with GuiScaleY 8, a 16-pixel move shifts it by 4.
                this.scrollViewVector = new Vector2(0, this.scrollViewVector.y + touch.deltaPosition.y/GuiScaleY*2);
                // Moving faster than 75 percent of the screen height per second counts as panning,
                // blocking level picks until a new touch begins.
                if(touch.deltaPosition.magnitude > 75 *GuiScaleY* touch.deltaTime){                	
                	isPanning = true;
                }
            }
        }
	}
	
	/// <summary>
	/// Sets isShowingCup only for the best cup won but not yet acknowledged; an acknowledged cup
	/// suppresses itself and every lower one. With silver acknowledged and gold newly won, gold is
	/// shown; with gold acknowledged, nothing is.
	/// </summary>
	public void showCupFirstTime(){
		Debug.Log("showCupFirstTime !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!1");
		isShowingCup = false;
		if( PlayerPrefs.GetInt("hasGoldCup", 0) == 1) return;
		
		if(arcadeData == null)
		{
			Debug.Log("ArcadeData == null !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!1");
			return;
		}
		if(arcadeData.hasGoldCup())
		{
			isShowingCup = true;
			return;
		}
		if( PlayerPrefs.GetInt("hasSilverCup", 0) == 1) return;
		if(arcadeData.hasSilverCup())
		{
			isShowingCup = true;
			return;
		}
		if( PlayerPrefs.GetInt("hasBronzeCup", 0) == 1) return;
		if(arcadeData.hasBronzeCup())
		{
			isShowingCup = true;
			return;
		}
	}
}
