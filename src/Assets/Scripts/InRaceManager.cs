using UnityEngine;
using System.Runtime;
using System.Collections;
using System;

// Class that controls the race - Start lights, gas, brake, reset, resume, exit...
public class InRaceManager : MonoBehaviour {

	// Start lights texture.
	private Texture readyText;

	// GUI Scale.
	private float GuiScaleX = Screen.width / 100f;
	/// <summary>
	/// One unit is one percent of the screen, so at 1280x720 GuiScaleX is 12.8 and GuiScaleY is
	/// 7.2. The values are taken when the component is created and do not follow later resizes.
	/// </summary>
	private float GuiScaleY = Screen.height / 100f;

	public GUIStyle myStyle;	// Main style.
	public GUIStyle myTextStyle;	// Bigger style.
	public GUIStyle myTextStylePlain;	// Same as myStyle but without backround.

	private const int checkpointsNumber = 20;
	private bool isRaceOver; // Flag indicating whether race is over.

	private float raceTime;	// Race time.
	public string raceTimeText;	// Race time as text.
	private float raceTimeDelta; // Delta time.

	private int maxCars = 6;
	private bool isPaused; // flag indicating that we are in pause mode.
	private float hSliderValue = 5.0f; //  placeholder for later.
	private float savedTimeScale; // Saving timescale on pause.


	private ArrayList finishedCarsArray = new ArrayList(); // Array of already finished cars.
	private bool showResults; // Flag to show results. 
	private bool ensureQuit; // Flag to ensure that we want to quit the race.

	private bool playerFinished; // Player finished - so there will be no Gas/Brake button displayed - only Arcade/Original League text.

	private LeagueData leagueData; // Reference to league data object.
	private GeneralManager generalManager; // Reference to General Manager object.

	private bool showGas; // Flag to show gas/break

	private bool raceStarted; // Flag set when race has started. Car moves after that.
	private GameObject car; // Ref to car GO.
	private Component addTorqueScript; // Reference to the AddTorqueCS script.
	private AddTorqueCS addTorqueCS; // Reference to the AddTorqueCS script.

	private string backName = "PAUSE"; // Text on backButton.

	private float penaltyTime; // For falling off the track etc. We need that for later - now will be always 0.

	// Needed with RayCast.
	public LayerMask mask;

	private int pointsPrevious; // Player points - 1,2 or 3 last level.

	// Check fps for slow devices.
	private int fpsCount;

	private bool isPauseClicked; // Flag to set when Pause/Back button is clicked.

	// All rects for drawing are defined here.
	private Rect buttonBrakeRec;
	private Rect buttonGasRec;
	private Rect buttonResetRec;
	private Rect buttonBackRec;
	private Rect buttonPauseRec;
	private Rect buttonPlayerFinishedRec;
	private Rect buttonLapsRec;
	private Rect timeRect;
	private Rect tableRect;

	private Rect exitRaceRect;
	private Rect resumeRaceRect;
	private Rect lightsRect;

	private Rect soundRect;
	private Rect musicRect;
	private Rect selectRect;

	private Rect fpsRect;


	// Laps counting
	private int[] lapsDone;
	/// <summary>
	/// lightsHelper is -1 before any light, 1 to 4 during the countdown phases and 0 once green.
	/// </summary>
	private int lightsHelper;

	private bool gasOnUpdate;
	private bool brakeOnUpdate;
	// Central vector for showing text.
	private Vector3 gasVect;

	private int[] checkpointsArray; // Keeps info about last checkpoint on which each player is.
	private int lastCheckpoint; // Keeps info about last cecpoint - end/start line.
	private string[] carsIds; // For each player (car) we have its name/id.

	private SteerControl steerControl; // Ref to Gyro Controller script part.
	private ShowSpeed showSpeed;		// Ref to show speed script part.

	private int lapToShow;					// 1,2,3,... till laps in level - just for UI.
	private int lapsTotal;					// Number of total laps - just for UI.
	private bool showLapsInfo;				// Flag that should we show lap info - only in LeagueMode - not arcade!

	// Textures.
	private Texture brakeText;
	private Texture gasText;
	private Texture resetText;
	private Texture backText;
	private Texture tableText;
	private Texture resumeRaceText;
	private Texture exitRaceText;
	private Texture pauseBgText;
	private Texture lightsGreenText;

	private Texture soundText;
	private Texture musicText;

	private Texture selectOnText;
	private Texture selectOffText;


	// Profile.
	// Vars for measuring time spent in update/gui.
	private float timeSpentInUpdate;
	private float timeSpentInGui;
	private int iteratorGui;
	private int iteratorUpdate;


	void Start () {

		isPauseClicked = false;

		fpsCount = 0; // Measuring fps.
		readyText = null;
		lightsHelper = -1;
		raceStarted = false;

		// Load textures.
		gasText = Resources.Load ("UP") as Texture;
		brakeText = Resources.Load ("DOWN") as Texture;
		resetText = Resources.Load ("car_reset") as Texture;
		tableText = Resources.Load ("table") as Texture;
		exitRaceText = Resources.Load ("exitrace_0") as Texture;
		resumeRaceText = Resources.Load ("resume_0") as Texture;
		pauseBgText = Resources.Load ("bg_paused") as Texture;
		lightsGreenText = Resources.Load ("start5") as Texture;
		musicText = Resources.Load ("music") as Texture;
		soundText = Resources.Load ("soundfx") as Texture;
		selectOnText = Resources.Load ("selectOn") as Texture;
		selectOffText = Resources.Load ("selectOff") as Texture;

		// Init laps.
		lapsDone = new int[4];
		for (int i=0;i<4;i++) {
			lapsDone[i]=0;
		}

		// Init wp - end line - checkpoints.
		Debug.Log ("STARTING RACE !!!!!!!!!!!!!!!!!!!!!");
		checkpointsArray = new int[checkpointsNumber];
		// carsIds is sized from maxCars (6) before initCheckpoints overwrites maxCars, so
		// NumberOfPlayers must not exceed 6.
		carsIds = new string[maxCars];
		
		// Here we turn off booleans set on update.
		brakeOnUpdate = false;
		gasOnUpdate = false;
		playerFinished = false;

		// Clear array of finished cars.
		finishedCarsArray.Clear ();

		// Variables are needed when race is started.
		penaltyTime = 0; // In seconds - how long will it take to reset car when is upside down.
		isPaused = false; // Up to the time when user explicitly pause not paused.
		raceTimeDelta = 0; // Delta time - reset.
		isRaceOver = false; // Race never started.
		showResults = false; // of course ...
		
		// Start music - load from res.
		// ... some GameObject where we can attach audio component.
		GameObject menu = GameObject.Find ("menu");
		AudioSource audioSource = menu.GetComponent<AudioSource> ();
		audioSource.clip = Resources.Load("preview2") as AudioClip;
		
		audioSource.volume = 0.3f;	// Need to lower volume.
		int musicOn = PlayerPrefs.GetInt ("musicOn", 1);
		
		// Check PlayerPrefs object for "mute" value.
		if (musicOn != 1) {
			audioSource.mute = true;		// If info is to muute then mute.
		} else {
			audioSource.mute = false;		// If info is not to mute then don't mute.
		}
		// Start music.
		audioSource.Play();
		audioSource.loop = true;


		// Start engine sound part.
		// Create some audio source on this GO.
		gameObject.AddComponent<AudioSource>();
		int soundOn = PlayerPrefs.GetInt ("soundOn", 1);
		gameObject.audio.playOnAwake = false;
		// The countdown beeps play through this source, which stays muted unless soundOn is 1.
		gameObject.audio.mute = true; // In the beginning mute it - later on after ready we will allow it.
		gameObject.audio.clip = Resources.Load("beep") as AudioClip;
		if (soundOn == 1) {
			gameObject.audio.mute = false;
		}
		gameObject.audio.Stop();

		leagueData = menu.GetComponent<LeagueData> ();							// Link to LeagueData.
		generalManager = menu.GetComponent<GeneralManager> ();					// Link to GeneralManager.

		// Styles.
		myStyle = generalManager.myStyle;
		myTextStyle = generalManager.myTextStyle;
		myTextStylePlain = generalManager.myTextStylePlain;

		showGas = true;	// Default value for showing gas/break buttons.

		ensureQuit = false; // At the begining we don't ask if we want to quit. We ask after pause.

		// Init rects.
		buttonBrakeRec = new Rect( 65*GuiScaleX, 74*GuiScaleY, 11*GuiScaleX,11*GuiScaleY*(GuiScaleX/GuiScaleY));
		buttonGasRec = new Rect( 83*GuiScaleX, 74*GuiScaleY, 11*GuiScaleX,11*GuiScaleY*(GuiScaleX/GuiScaleY));
		buttonResetRec = new Rect( 3*GuiScaleX, 45*GuiScaleY, 14*GuiScaleX,14*GuiScaleY);
		buttonBackRec = new Rect( 85*GuiScaleX, 5*GuiScaleY, 12*GuiScaleX, 14*GuiScaleY);
		buttonPauseRec = new Rect( 3*GuiScaleX, 5*GuiScaleY, 14*GuiScaleX, 14*GuiScaleY);
		buttonLapsRec = new Rect( 8*GuiScaleX, 14*GuiScaleY, 12*GuiScaleX,7*GuiScaleY);
		timeRect = new Rect( 4*GuiScaleX, 24*GuiScaleY, 20*GuiScaleX,7*GuiScaleY);
		buttonPlayerFinishedRec = new Rect( 45*GuiScaleX, 45*GuiScaleY, 30*GuiScaleX, 12*GuiScaleY);
		tableRect = new Rect ( 16*GuiScaleX, 48*GuiScaleY, 72*GuiScaleX, 33*GuiScaleY);

		resumeRaceRect = new Rect (40*GuiScaleX, 45*GuiScaleY, 28*GuiScaleX, 20*GuiScaleY);
		exitRaceRect = new Rect (40*GuiScaleX, 65*GuiScaleY, 28*GuiScaleX, 20*GuiScaleY);
		lightsRect = new Rect (25*GuiScaleX, 25*GuiScaleY, 50*GuiScaleX, 20*GuiScaleY);

		soundRect = new Rect (7*GuiScaleX, 10*GuiScaleY, 20*GuiScaleX,20*GuiScaleY);
		musicRect = new Rect (5*GuiScaleX, 25*GuiScaleY, 20*GuiScaleX,20*GuiScaleY);
		
		selectRect = new Rect (5*GuiScaleX, 31*GuiScaleY, 4*GuiScaleX,8*GuiScaleY);


		fpsRect = new Rect (3*GuiScaleX, 40*GuiScaleY, 14*GuiScaleX,14*GuiScaleY);

		// Central position for displaying text.
		gasVect = new Vector3 (360, 450, 0);

		initCheckpoints ();

		lapToShow = 1;
		lapsTotal = generalManager.arcadeData.levels [generalManager.arcadeData.racingLevel].laps;
		// If we are in league mode then show laps info.
		if (generalManager.arcadeData.levels [generalManager.arcadeData.racingLevel].type < 2) {
			showLapsInfo = true;
		} else {
			showLapsInfo = false;
		}
	}

	// Update GUI.
	void OnGUI() {
		// Show lights countdown.
		if (Time.timeSinceLevelLoad < 4.8f) {
			ShowStartLights ();
		}

		if (!isRaceOver) {
			backName = "PAUSE";
			// Set backtext texture to pause
			backText = Resources.Load ("pause") as Texture;
		} else {
			backName = "NEXT";
			// Set backtext texture to next - quit.
			backText = Resources.Load ("next_0") as Texture;

			// Show next button.
			GUI.DrawTexture (buttonBackRec, backText, ScaleMode.StretchToFill, true, 10f);
			// Disable Gyro controller - so that race will be over while we are in table mode.
			steerControl.enabled = false;

			// Destroy guiGameCamera.
			if (steerControl.guiGameCamera != null) {
				Destroy(steerControl.guiGameCamera );
			}
		}

		if ( !ensureQuit ) { // If we don't need to ensureQuit then check for buttons.
			if (showSpeed != null) {
				showSpeed.isPaused = false;
			}
			if(steerControl != null) {
				steerControl.isActive = true;
			}


			// isPauseClicked is set by a touch on the back button in checkGasBrake. After the race
			// the same button acts as NEXT and leaves for the table.
			if (isPauseClicked) {

				if ( !isRaceOver) {
					// Here we pause the game.
					isPaused = true;
					
					// The scale is saved before it is zeroed, and resume restores the saved value.
					// Swapping these two lines would leave the game frozen after resume.
					savedTimeScale = Time.timeScale;
					Time.timeScale = 0.0f;



					if (addTorqueCS != null) {
						// Call pause function on AddTorqueCS script.
						addTorqueCS.pause();
					}
					
					// The return below leaves the pause window to the next OnGUI call, where
					// ensureQuit is true.
					ensureQuit = true;
					
					// OnGui ends here.
					return;
				} else {
					// Race is over - go to table.
					Application.LoadLevel("VelnefenTest2");				
					
					// Application.LoadLevel takes effect after this frame, so these lines still
					// run in the current scene.
					GameObject menu = GameObject.Find ("menu");
					Component onGui = menu.GetComponent ("InGameGUI");
					AudioSource audioSource = menu.GetComponent<AudioSource> ();
					audioSource.clip = Resources.Load("preview") as AudioClip;
					audioSource.volume = 0.3f;
					
					// Tell InGameGUI that race is over.
					onGui.SendMessage("raceOver");
					raceOver();
					
					
					enabled = false; // Disable script.
					if (generalManager) {
						generalManager.showLeagueOver = false; // Set flag.
					}
				}
			}
		} else {
			// Show window - quit or continue race.
			GUI.DrawTexture(new Rect( 0*GuiScaleX, 0*GuiScaleY, 100*GuiScaleX, 100*GuiScaleY), pauseBgText, ScaleMode.StretchToFill, true, 10f);

			if (showSpeed != null) {
				showSpeed.isPaused = true;
			}
			if(steerControl != null) {
				steerControl.isActive = false;
			}

			if(GUI.Button(exitRaceRect, exitRaceText, myTextStylePlain)) {
				// calculateUnfinishedTimes already ends the race through raceOver, except in
				// demolition mode. Only in that case is isRaceOver still false below, so only then
				// do the 3000 seconds reach onRaceOver. Otherwise the later raceOver call just
				// forwards raceOver to addTorqueCS.
				calculateUnfinishedTimes();
				// Exit race - go to table!
				Application.LoadLevel("VelnefenTest2");				
				
				GameObject menu = GameObject.Find ("menu");
				Component onGui = menu.GetComponent ("InGameGUI");
				AudioSource audioSource = menu.GetComponent<AudioSource> ();
				audioSource.clip = Resources.Load("preview") as AudioClip;
				audioSource.volume = 0.3f;
				
				// Tell InGameGUI that race is over.
				onGui.SendMessage("raceOver");
				// We force race over status - since we quit - we should set raceTimeDelta to high value - in case of open league.
				if (!isRaceOver) {
					raceTimeDelta = 3000f;
				}
				raceOver();
				ensureQuit = false; // Set ensureQuit to false since we are not in Pause mode anymore.
				
				isPaused = false;
				// Time.timeScale is global and survives the level load, so it must be restored
				// from the value saved on pause.
				Time.timeScale = savedTimeScale;
				
				enabled = false; // Disable this script.
			}
			if(GUI.Button(resumeRaceRect, resumeRaceText, myTextStylePlain)) {
				ensureQuit = false;
				isPaused = false;
				isPauseClicked = false; // Reset button click.
				Time.timeScale = savedTimeScale;

				if (addTorqueCS != null) {
					// Call resume function on AddTorqueCS script.
					addTorqueCS.resume();
				}
			}

			// Songs are ON
			if (PlayerPrefs.GetInt("musicOn", 1) == 1) { 
				GUI.DrawTexture(selectRect, selectOnText, ScaleMode.StretchToFill, true, 10f);
			} else {  // Songs are off.
				GUI.DrawTexture(selectRect, selectOffText, ScaleMode.StretchToFill, true, 10f);
			}
			// selectRect is a field reused every frame, so this 15-unit shift up for the sound
			// indicator must be undone below. A rect at 31 units goes to 16 and back to 31.
			selectRect.y -= 15*GuiScaleY;
			
			
			if (PlayerPrefs.GetInt("soundOn", 1) == 1) { // Sound effects are ON.
				GUI.DrawTexture(selectRect, selectOnText, ScaleMode.StretchToFill, true, 10f);
			} else { // Sound effects are off.
				GUI.DrawTexture(selectRect, selectOffText, ScaleMode.StretchToFill, true, 10f);
			}
			
			selectRect.y += 15*GuiScaleY;
			if(GUI.Button(musicRect, musicText, myTextStylePlain)) {
				GameObject menu = GameObject.Find ("menu");
				if (menu == null) {
					return;
				}
				AudioSource audioSource = menu.GetComponent<AudioSource> ();
				
				// Check if music is on - if it is then we are going to turn it off.
				if (PlayerPrefs.GetInt("musicOn", 1) == 1) {
					PlayerPrefs.SetInt("musicOn", 0);
					audioSource.mute = true;
					
					
				} else { // In this case it was turned off and now we turn it on.
					PlayerPrefs.SetInt("musicOn", 1);
					audioSource.mute = false;
					audioSource.Play();
				}
			} 
			if(GUI.Button(soundRect, soundText, myTextStylePlain)) {
				
				GameObject menu = GameObject.Find ("menu");
				if (menu == null) {
					return;
				}
				AudioSource audioSource = menu.GetComponent<AudioSource> ();
				
				// Check if sound is on - if it is then we are going to turn it off.
				if (PlayerPrefs.GetInt("soundOn", 1) == 1) {
					PlayerPrefs.SetInt("soundOn", 0);
					gameObject.audio.mute = true;

					// If it wasn't mute until now - then we mute it.
					for (int i=0;i<4;i++) {
						GameObject raceCar = GameObject.Find("inRaceCar"+leagueData.standings[i].name);
						if (raceCar != null) {
							raceCar.BroadcastMessage("mute");
						}
					}
				} else {  // In this case it was turned off and now we turn it on.
					PlayerPrefs.SetInt("soundOn", 1);
					gameObject.audio.mute = false;

					// If it wasn't mute until now - then we unmute it.
					for (int i=0;i<4;i++) {
						GameObject raceCar = GameObject.Find("inRaceCar"+leagueData.standings[i].name);
						if (raceCar != null) {
							raceCar.BroadcastMessage("unMute");
						}
					}

				}

			}

			// Finish OnGui.
			return;
		}
		
		// Now we are in racing mode - no pause  or similar.
		
		// Needed only in league mode - not arcade.
		if (showLapsInfo && !showResults) {
				GUI.Label(buttonLapsRec, lapToShow+"/"+lapsTotal, myTextStylePlain);
		}

		// If player is finished then he didn't get results - we need to build them : 
		// If first cars were really fast and second one is here then calculate times for the rest cars.
		if (playerFinished) {
			// Calculate points for player.
			pointsPrevious = generalManager.arcadeData.levels[generalManager.arcadeData.racingLevel].points;

			// calculateUnfinishedTimes clears playerFinished, so this branch runs once and the
			// next frame shows the results.
			calculateUnfinishedTimes();

		} else {
			// Now we are while showing results.
			if (showResults) {

				// Money shrinks according to the previous placement on this level: pp 3 takes away
				// 500, pp 2 takes 700 and pp 1 takes 1000. With pp 3 a win shows 500 $; with pp 1
				// it shows 0 $.
				int bonus = 0;
				
				int pp = leagueData.arcadePrevPoints;
				if (pp == 3) {
					bonus = 500;
				} else if (pp == 2) {
					bonus = 700;
				} else if (pp == 1) {
					bonus = 1000;
				}
				int bonusPTS = 0;

				
				// Draw table on bacground for results.
				GUI.DrawTexture(tableRect, tableText, ScaleMode.StretchToFill, true, 10f);
				// Show results.
				for (int i=0;i<4;++i) {
					// Rows sit at 50, 55, 60 and 65 percent of screen height, matching the money
					// and point labels drawn beside them.
					float height = (50+i*5)*GuiScaleY;
					GUI.Label( new Rect( 20*GuiScaleX, height, 20*GuiScaleX,20*GuiScaleY), (i+1).ToString() , myTextStylePlain );
					GUI.Label( new Rect( 27*GuiScaleX, height, 20*GuiScaleX,20*GuiScaleY), leagueData.raceResults[i].name , myTextStylePlain );
					
					TimeSpan tSpan = TimeSpan.FromSeconds (leagueData.raceResults[i].time);
					
					// Hundredths come from Milliseconds/10, so 83.456 s shows as 01:23:45.
					// TimeSpan.Minutes wraps at 60.
					GUI.Label( new Rect( 52*GuiScaleX, height, 20*GuiScaleX,20*GuiScaleY), tSpan.Minutes.ToString("00") + ":" + tSpan.Seconds.ToString("00") + ":" + (tSpan.Milliseconds/10).ToString("00") , myTextStylePlain );

				}

				// myTextStylePlain is the GUIStyle object taken from generalManager, so this
				// alignment change is shared. It must be set back to MiddleLeft after the table.
				myTextStylePlain.alignment = TextAnchor.MiddleRight;
				// Add points and arcade money.
				if (leagueData.raceResults[0].name.CompareTo(leagueData.humanPlayerName) == 0) { // First one is player
					// Add money.
					GUI.Label( new Rect( 63*GuiScaleX, 50*GuiScaleY, 10*GuiScaleX,20*GuiScaleY), " "+(1000-bonus)+" $" , myTextStylePlain );
					
					// No additional points if pp = 3
					if (pointsPrevious != 3) {
						// Points shown are 3 minus pointsPrevious, so a previous 1 shows "+ 2" and
						// a previous 3 shows "0".
						GUI.Label( new Rect( 76*GuiScaleX, 50*GuiScaleY, 6*GuiScaleX,20*GuiScaleY), "+ " +(3-pointsPrevious) , myTextStylePlain );
					} else {
						GUI.Label( new Rect( 76*GuiScaleX, 50*GuiScaleY, 6*GuiScaleX,20*GuiScaleY), (3-pointsPrevious).ToString() , myTextStylePlain );
					}
					
				} else { // Someone else is first - add money for loser from here.
					GUI.Label( new Rect( 63*GuiScaleX, 50*GuiScaleY, 10*GuiScaleX,20*GuiScaleY), " 1000 $" , myTextStylePlain );
					GUI.Label( new Rect( 76*GuiScaleX, 50*GuiScaleY, 6*GuiScaleX,20*GuiScaleY), "+ " +3 , myTextStylePlain );
				}
				
				
				// Second place money is 700 minus the bonus, clamped at 0, so pp 1 gives 700-1000
				// and shows 0 $. Points are 2 minus pointsPrevious, also clamped at 0.
				if (leagueData.raceResults[1].name.CompareTo(leagueData.humanPlayerName) == 0) { // Second one is player
					// Add money.

					bonusPTS = 700-bonus;
					// Check for negative values.
					if (bonusPTS < 0) {
						bonusPTS = 0;
					}
					
					GUI.Label( new Rect( 63*GuiScaleX, 55*GuiScaleY, 10*GuiScaleX,20*GuiScaleY), bonusPTS+" $" , myTextStylePlain );
					bonusPTS = 2-pointsPrevious;
					// Check for negative values.
					if (bonusPTS < 0) {
						bonusPTS = 0;
					}
					if (bonusPTS != 0) {
						GUI.Label( new Rect( 76*GuiScaleX, 55*GuiScaleY, 6*GuiScaleX,20*GuiScaleY), "+ " +(bonusPTS), myTextStylePlain );
					} else {
						GUI.Label( new Rect( 76*GuiScaleX, 55*GuiScaleY, 6*GuiScaleX,20*GuiScaleY), bonusPTS.ToString(), myTextStylePlain );
					}
				} else { // Someone else is second - add money for loser from here.
					GUI.Label( new Rect( 63*GuiScaleX, 55*GuiScaleY, 10*GuiScaleX,20*GuiScaleY), " 700 $" , myTextStylePlain );
					GUI.Label( new Rect( 76*GuiScaleX, 55*GuiScaleY, 6*GuiScaleX,20*GuiScaleY), "+ " +2 , myTextStylePlain );
				}
				
				if (leagueData.raceResults[2].name.CompareTo(leagueData.humanPlayerName) == 0) { // Third one is player
					// Add money.
					
					bonusPTS = 500-bonus;
					// Check for negative values.
					if (bonusPTS < 0) {
						bonusPTS = 0;
					}
					GUI.Label( new Rect( 63*GuiScaleX, 60*GuiScaleY, 10*GuiScaleX,20*GuiScaleY), bonusPTS+" $" , myTextStylePlain );

					bonusPTS = 1-pointsPrevious;
					// Check for negative values.
					if (bonusPTS < 0) {
						bonusPTS = 0;
					}
					if (bonusPTS != 0) {
						GUI.Label( new Rect( 76*GuiScaleX, 60*GuiScaleY, 6*GuiScaleX,20*GuiScaleY), "+ " +(bonusPTS), myTextStylePlain );
					} else {
						GUI.Label( new Rect( 76*GuiScaleX, 60*GuiScaleY, 6*GuiScaleX,20*GuiScaleY), bonusPTS.ToString(), myTextStylePlain );
					}
					
				} else { // Someone else is third - add money for loser from here.
					GUI.Label( new Rect( 63*GuiScaleX, 60*GuiScaleY, 10*GuiScaleX,20*GuiScaleY), " 500 $" , myTextStylePlain );
					GUI.Label( new Rect( 76*GuiScaleX, 60*GuiScaleY, 6*GuiScaleX,20*GuiScaleY), "+ " +1 , myTextStylePlain );
				}
				
				// Fourth place always gets 0 $ and 0 points.
				GUI.Label( new Rect( 63*GuiScaleX, 65*GuiScaleY, 10*GuiScaleX,20*GuiScaleY), " 0 $" , myTextStylePlain );
				GUI.Label( new Rect( 76*GuiScaleX, 65*GuiScaleY, 6*GuiScaleX,20*GuiScaleY), "0" , myTextStylePlain );

				myTextStylePlain.alignment = TextAnchor.MiddleLeft;

				// Check if race is over and we are in the open league mode.
				if (generalManager && generalManager.showLeagueOver && !generalManager.isArcadeMode) {
					// Show league info.
					GUI.Label( new Rect( 5*GuiScaleX, 46*GuiScaleY, 45*GuiScaleX,20*GuiScaleY), ("You finished league on position: "+generalManager.leaguePos) );

					int finBonus = 0;
					// Positions other than 1 and 2 give no bonus.
					if (generalManager.leaguePos == 1) {
						finBonus = 1000;
					}
					if (generalManager.leaguePos == 2) {
						finBonus = 500;
					}
					if (generalManager.leaguePos == 3) {
						finBonus = 0;
					}
					
					GUI.Label( new Rect( 5*GuiScaleX, 58*GuiScaleY, 30*GuiScaleX,20*GuiScaleY), ("Bonus: "+finBonus + " $"), myTextStyle );
				}
			} else {

				// If we don't have car here then find it.
				if (car == null) {
					// Find car for curent player.
					GameObject menu = GameObject.Find("menu");
					LeagueData data = menu.GetComponent<LeagueData>();
					car = GameObject.Find("inRaceCar"+data.humanPlayerName);

					// The lookup repeats every frame while car is null. raceStarted below reaches
					// addTorqueCS only on the frame the car is found.
					if (car != null) {
						addTorqueCS = car.GetComponent<AddTorqueCS>();
						steerControl = car.GetComponent<SteerControl>();
						steerControl.enabled = true;
						showSpeed = car.GetComponent<ShowSpeed>();
						showSpeed.enabled = true;
					}

					// For now send empty - only message to all cars - to show that race is started.
					if (addTorqueCS) {
						addTorqueCS.raceStarted();
					}
				}
				
				// If we are still in racing mode - show time.
				TimeSpan myTSpan = TimeSpan.FromSeconds(raceTimeDelta);
				GUI.Label (timeRect, String.Format("{0:00.##}", myTSpan.Minutes.ToString("00")+":"+myTSpan.Seconds.ToString("00")+":"+(myTSpan.Milliseconds/10).ToString("00")), myTextStylePlain);
				
				if (isPaused) {
					// Here we draw something to show that this game is paused. 
					if (GUI.Button (
						new Rect( 3*GuiScaleX, 5*GuiScaleY, 20*GuiScaleX,30*GuiScaleY),
						"Resume button",myTextStyle
						)) {
						// Here we resume the game.
						isPaused = false;
						Time.timeScale = savedTimeScale;

						if (addTorqueCS != null) {
							// Call resume function on AddTorqueCS script.
							addTorqueCS.resume();
						}
					}
				}
			}
		}
	}

	// Need to be called consecutively.
	void checkGasBrake() {
		// Set booleans to false;
		gasOnUpdate = false;
		// Both flags are cleared first so that a released key or lifted touch stops gas and brake
		// on the next tick.
		brakeOnUpdate = false;

		if (Input.GetKey(KeyCode.UpArrow)) {
			gasOnUpdate = true;
		}
		
		if (Input.GetKey(KeyCode.DownArrow)) {
			brakeOnUpdate = true;
		}
		
		// Arrow keys and touches are combined, and either one sets a flag. Touch positions count y
		// from the bottom of the screen while GUI rects count from the top. So the pause zone at
		// 81 to 95 percent matches buttonBackRec at 5 to 19 percent from the top.
		foreach (Touch touch in Input.touches) {
			if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled) {
				
				if (touch.position.y >= 0 * GuiScaleY) {
					if (touch.position.y < 40*GuiScaleY) {
						if (touch.position.x > 83*GuiScaleX) {
							if (touch.position.x < 100 *GuiScaleX) {
								// Gas
								gasOnUpdate = true;
							}
						}
					}
				}
				
				if (touch.position.y > 0) {
					if (touch.position.y < 40*GuiScaleY) {
						if (touch.position.x > 63*GuiScaleX) {
							if (touch.position.x < 83*GuiScaleX) {
								// In case that this is break button. 
								brakeOnUpdate = true;
							}
						}
					}
				}
				
				// Code for Reset/Change button
				if (touch.position.y >= 45*GuiScaleY) {
					if (touch.position.y < 59*GuiScaleY) {
						if (touch.position.x > 3*GuiScaleX) {
							// resetCar runs on every tick while a touch stays in this zone.
							if (touch.position.x < 17 *GuiScaleX) {
								// Reset
								resetCar();
							}
						}
					}
				}
				
				// Code for Back/Pause button.
				if (touch.position.y <= 95*GuiScaleY) {
					if (touch.position.y > 81*GuiScaleY) {
						if (touch.position.x > 85*GuiScaleX) {
							if (touch.position.x < 97 *GuiScaleX) {
								// Pause
								isPauseClicked = true;
							}
						}
					}
				}
			}
		}      
	}
	
	void resetCar() {
		
		if (car != null) {
			Steer carScript = car.GetComponent<Steer>();
			if (carScript != null) {
				car.transform.rotation =  Quaternion.identity;
				
				Vector2 nextWaypointVect = carScript.getCurrentWaypointVect();
				Vector2 prevWaypointVect = carScript.getPrevWaypointVect();
				
				// Maybe some offset later.
				car.transform.Translate(Vector3.up*10);
				Vector3 rayOrigin = new Vector3(prevWaypointVect.x, -15, prevWaypointVect.y);
				
				RaycastHit hit;
				// This overwrites the inspector value and limits the ray to the Car layer.
				mask = 1 << LayerMask.NameToLayer("Car");
				// The ray goes up from y = -15 for 100 units at the previous waypoint. If it hits
				// nothing, hit stays default with point y 0, which places the car at height 2.6.
				Physics.Raycast(rayOrigin,Vector3.up,out hit,100,mask);
				
				Vector3 currentPosition = new Vector3(prevWaypointVect.x,  hit.point.y+2.6f , prevWaypointVect.y);
				
				// Waypoint x and y map to world x and z. Aiming 0.4 below the car's own height
				// tilts it slightly nose down.
				Vector3 nextPosition = new Vector3(nextWaypointVect.x,  hit.point.y+2.2f , nextWaypointVect.y);
				
				car.transform.position = currentPosition;
				car.transform.LookAt(nextPosition);
				
				// Zeroing both velocities keeps the car from carrying its earlier motion into the
				// new spot.
				car.rigidbody.velocity = new Vector3(0,0,0);
				car.rigidbody.angularVelocity = new Vector3(0,0,0);
			}
		}
	}
	
	/// <summary>
	/// Timeline from level load: nothing before 0.5 s, then start1 to start4 from 0.5, 1.5, 2.5 and
	/// 3.5 s, then green and horn after 3.8 s. lightsHelper makes each texture load and sound play
	/// happen once per phase. The over-3.8 test comes before the ascending tests, so the ranges do
	/// not overlap.
	/// </summary>
	void ShowStartLights() {
		// For each car set penalty to 0.
		raceTimeDelta = 0;

		// New logic - when we have 4 lights.

		// Let the cars wait one second before starting to move.
		// Addjusted engine start with sound and ligh changes.

		if (Time.timeSinceLevelLoad < 0.5) {
			// For now ignore.
			return;
		} else if (Time.timeSinceLevelLoad > 3.8) {
			// Start the engine sound.
			if (lightsHelper != 0) {
				// Set once, when the green light first shows; the cars may move from here on.
				raceStarted = true;
				generalManager.raceStarted = true;
				// Start engine.
				gameObject.audio.clip = Resources.Load("horn") as AudioClip;
				gameObject.audio.pitch = 1;
				gameObject.audio.volume = 0.27f;
				gameObject.audio.Play();
				lightsHelper = 0;
			}
			
			GUI.DrawTexture(lightsRect, lightsGreenText, ScaleMode.StretchToFill, true, 10f);
			return;
		}  else if (Time.timeSinceLevelLoad < 1.5) {
			if (lightsHelper != 1) {
					readyText = Resources.Load("start1") as Texture;
					lightsHelper = 1;
					gameObject.audio.Play();
			}
		} else if (Time.timeSinceLevelLoad < 2.5) {
			if (lightsHelper != 2) {
					readyText = Resources.Load("start2") as Texture;
					lightsHelper = 2;
					gameObject.audio.Play();
			}
		} else if (Time.timeSinceLevelLoad < 3.5) {
			if (lightsHelper != 3) {
					readyText = Resources.Load("start3") as Texture;
					lightsHelper = 3;
					gameObject.audio.Play();
			}
		} else if (Time.timeSinceLevelLoad < 3.8) {
			if (lightsHelper != 4) {
				readyText = Resources.Load("start4") as Texture;
				lightsHelper = 4;

				gameObject.audio.Play();
			}
		}

		if (readyText != null) {
			GUI.DrawTexture(lightsRect, readyText);
		}
	}
	
	void Update () {
		// If this is pause state.
		if (isPaused) {
			return;
		}

		// Profiling in Update.
		iteratorUpdate++;

		// Time that we measure FPS.
		if (Time.timeSinceLevelLoad > 4.8f) {
			if (!isPauseClicked) {
				fpsCount++;
			}
		}

		// Between 8 and 9 s, frames counted since 4.8 s are averaged, and fewer than 20 per second
		// marks a slow device. For example, 60 frames at 8.2 s over 3.4 s give about 17.6.
		if (Time.timeSinceLevelLoad > 8f && Time.timeSinceLevelLoad < 9) {
			if ((fpsCount/(Time.timeSinceLevelLoad-4.8f)) < 20) {
				if (generalManager != null) {
					generalManager.isSlowDevice = true;
				}
			}
		}
	}

	// Gas/brake handling - done in FixedUpdate.
	void FixedUpdate() {
		// If this is pause state.
		if (isPaused) {
			return;
		}
		
		checkGasBrake();
		
		// Time.deltaTime inside FixedUpdate is the fixed step, so the race clock grows by that
		// step per tick. raceTime instead counts from level load and includes the lights.
		raceTimeDelta += Time.deltaTime;
		raceTime = Time.timeSinceLevelLoad + penaltyTime;
		raceTimeText = raceTime.ToString();

		// GasStop and BrakeStop are sent on every tick without input, not just on release.
		if (gasOnUpdate) {
			if (addTorqueCS != null) {
				addTorqueCS.Gas();
			}
		} else {
			if (addTorqueCS != null) {
				addTorqueCS.GasStop();
			}
		}
		
		if (brakeOnUpdate) {
			if (addTorqueCS != null) {
				addTorqueCS.Brake();
			}
		} else {
			if (addTorqueCS != null) {
				addTorqueCS.BrakeStop();
			}
		}
	}



	// This part is used when race is over - so we can start with showing the table.
	void raceOver() {
		// Call race over in some script that plays engine sound. Do it here so we
		// show results immediatelly.
		if (addTorqueCS != null) {
			addTorqueCS.raceOver();
		}

		// The addTorqueCS.raceOver call above runs on every call; everything below runs only once.
		if (isRaceOver) {
			return;
		}
		isRaceOver = true;
		
		GameObject menu = GameObject.Find ("menu");
		GeneralManager generalManager = menu.GetComponent<GeneralManager> ();
		generalManager.isSlowDevice = false;
		// onRaceOver receives the time counted from the end of the lights, plus the penalty.
		generalManager.onRaceOver (raceTimeDelta + penaltyTime);

		showResults = true; // Set flag for showing result.
		ensureQuit = false; // Set ensureQuit to false since we are not in Pause mode anymore. - this should be already false but...
		
		if (steerControl != null) {
			steerControl.enabled = false; // For now we don't have any input since that was removed from GUI.
		}
		showSpeed.enabled = false;
	}
	

	void OnTriggerEnter(Collider other) {
		if (isRaceOver) {
			return;
		}

		if (!(other.name.StartsWith ("inRaceCar"))) { // If this is not car - ignore.
			return;
		}

		// This check must come before canFinish, which resets checkpoint progress whenever it
		// returns false.
		if (finishedCarsArray.Contains (other.gameObject.name)) { // If car is finished - ignore.
			return;
		}

		// Check if car can be finished - it had to makes all laps.
		if (!canFinish (other.name)) {
			return;
		}


		GameObject menu = GameObject.Find ("menu");
		GeneralManager generalManager = menu.GetComponent<GeneralManager> ();
		// Substring(9) strips the 9-character "inRaceCar" prefix, so "inRaceCarX" reports "X".
		generalManager.onCarFinished (other.gameObject.name.Substring (9), raceTimeDelta);

		
		finishedCarsArray.Add (other.gameObject.name);				// Save that this car is added, so we don't add it again.
		
		// If player is first to reach the goal - set flag to true.
		// On this way we will know whether to give player a chanse to freely drive to the end of country.
		if (other.gameObject.name.CompareTo("inRaceCar"+leagueData.humanPlayerName) == 0) {
			playerFinished = true;
			
			// If car is player car - enable leaving terrain - otherwise all other ai cars will leave terrain as well.
			Steer steer = other.GetComponent<Steer>();
			steer.isPlayerCar = false;
			if (addTorqueCS != null) {
				addTorqueCS.toggleGasOn(); // Ignore gas - we don't need it any more - player is stop somewhere in meadow and watching the race.
			}

			// Play beep for host as well!!!
			audio.Play();
		}
		// Once every car has finished, playerFinished is cleared so that OnGUI does not also
		// estimate times through calculateUnfinishedTimes.
		if (finishedCarsArray.Count >= leagueData.NumberOfPlayers) {
			playerFinished = false;
			raceOver ();
		}
	}

	
	public string getRaceTime() {
		// The text is written in FixedUpdate and counts from level load, including the lights and
		// the penalty.
		return raceTimeText;
	}

	// If first four cars are really fast and player is here then we will not have times for 3 and 4 place -> calculate them based on distance from finish.
	// Note - only if isPlayerFinished = true.
	public void calculateUnfinishedTimes() {
		playerFinished = false;
		
		GameObject menu = GameObject.Find ("menu");
		LeagueData data = menu.GetComponent<LeagueData>();
		GeneralManager genManager = menu.GetComponent<GeneralManager>();
		// In demolition mode no times are filled in and raceOver is not called here.
		if (genManager.arcadeData.inDemolitionMode ()) {
			return;
		}
		
		for (int i=0;i<data.NumberOfPlayers;i++) {
			if (!finishedCarsArray.Contains("inRaceCar"+data.standings[i].name)) {
				// If this is human player - make it look not finished - with unrealistic time.
				if (data.standings[i].name.CompareTo(data.humanPlayerName) == 0) {
					// A human who has not crossed the line gets 100000 seconds so the result reads
					// as unfinished.
					genManager.onCarFinished(data.standings[i].name, 100000);
					finishedCarsArray.Add ("inRaceCar"+data.standings[i].name);
				} else {
					// Add times which are slower then raceTimeDelta - they will finish alone on the meadow a little bit later.
					GameObject car = GameObject.Find("inRaceCar"+data.standings[i].name);
					// AI cars get raceTimeDelta plus 4 times a random value between 0.3 and a
					// tenth of their distance to this finish object. At 50 units away this adds
					// 1.2 to 20 s.
					genManager.onCarFinished(data.standings[i].name, (raceTimeDelta + 4f*(Mathf.Abs(UnityEngine.Random.Range(0.3f, (car.transform.position - transform.position).magnitude/10)))));
					finishedCarsArray.Add ("inRaceCar"+data.standings[i].name);
				}
			}
		}
		raceOver ();
	}

	// Convert checkpoints to int and numbers.
	void initCheckpoints() {
		GameObject menu = GameObject.Find ("menu");
		LeagueData data = menu.GetComponent<LeagueData>();
		
		// From here on, getCarId scans only this many slots.
		maxCars = data.NumberOfPlayers;
		for (int i=0;i<data.NumberOfPlayers;i++) {
			carsIds[i] = "inRaceCar" + data.standings[i].name;
			Debug.Log ("Car id: " + carsIds[i]);
		}
		
		// Checkpoints must be named Checkpoint0, Checkpoint1, and so on, without gaps. The scan
		// stops at the first missing one and keeps the highest index found, at most 19. With none
		// found, lastCheckpoint stays 0.
		for (int i=0;i<checkpointsNumber;i++) {
			GameObject checkpointObject = GameObject.Find("Checkpoint"+i);
			if (checkpointObject == null) {
				break;
			}
			lastCheckpoint = i;
			checkpointsArray[i]=0;
		}
	}
	
	public void checkpointEvent(string carName, int checkpointId) {
		// Check carName.
		int carId = getCarId(carName);
		
		if (carId > -1) {
			// Progress moves only when the car reaches exactly the checkpoint it expects next, so
			// skipped or repeated checkpoints are ignored. With lastCheckpoint 5, passing 0 to 5
			// in order leaves the value at 6, which counts one lap.
			if (checkpointsArray[carId] == checkpointId) {
				checkpointsArray[carId]++;
				if (checkpointsArray[carId] > lastCheckpoint) {
					// lapsDone has 4 slots, so carId must stay below 4 here. The value stays above
					// lastCheckpoint until canFinish resets it, so further checkpoints cannot
					// count a second lap.
					lapsDone[carId]++;
				}
			}
		}
	}
	
	
	// Input - name of the car from inRaceCar object like: "inRaceCarPlayerName"-> output is id: 0,1,2,3,4...
	int getCarId(string carName) {
		// The method returns -1 when the name is not among the cars.
		int carId = -1;
		for (int i=0;i<maxCars;i++) {
			if (carsIds[i] != null && carsIds[i].CompareTo(carName) == 0) {
				carId =  i;
				break;
			}
		}
		
		return carId;
	}
	
	// Check if last checkpoint was finished - if it was return true - otherwise false.
	bool canFinish(string carName) {
		int carId = getCarId(carName);
		if (carId > -1) {
			if (checkpointsArray[carId] > lastCheckpoint) { // Then remove that checkpoints and show new lap.
										// And Reduce number of laps by one. If is reduced to 0 then finish.
				GameObject menu = GameObject.Find ("menu");
				GeneralManager genManager = menu.GetComponent<GeneralManager>();
				
				// For player only increase gui
				if (carName.CompareTo("inRaceCar"+leagueData.humanPlayerName) == 0) {
					Debug.Log ("Car name: "+carName);
					lapToShow++;
					// lapToShow counts up on each player lap and is capped so the UI never shows
					// more than lapsTotal.
					if (lapToShow > lapsTotal) {
						lapToShow = lapsTotal;
					}
				}
				
				// The car finishes only when lapsDone has reached the level's lap count.
				if (genManager.arcadeData.levels[genManager.arcadeData.racingLevel].laps <= lapsDone[carId]) {
					return true;
				}			
			}
		} 
		
		// Any call that does not finish the car resets its checkpoint progress to 0. This includes
		// the call right after a counted lap, so the next lap must start again from Checkpoint0.
		checkpointsArray[carId] = 0;
		return false;
	}


	//================================= Demolotion Derby ==================================
	
	public void demolitionOver(float time) {
		// The time argument is not used; raceOver reports raceTimeDelta instead.
		raceOver ();
	}
	//================================= Demolotion Derby - END ==================================
}
