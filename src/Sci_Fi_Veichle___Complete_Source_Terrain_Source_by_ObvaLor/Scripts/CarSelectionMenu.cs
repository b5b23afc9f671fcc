/*
 * Draws an immediate-mode menu for choosing, buying and upgrading a race car, over a full-screen
 * background, with the player's cash shown as digit images. Start runs Initialize, which takes
 * ArcadeData and GeneralManager from the "menu" object, loads the textures and lays out every
 * rectangle. OnGUI then draws either the selection view or, once isInUpgradeMenu is set, the
 * upgrade view for the slot stored in upgradeClickedId. Cash is kept in PlayerPrefs under
 * "PlayerCash" and is changed directly by each purchase, while car ownership and part levels go
 * through ArcadeData.
 */
using UnityEngine;

public class CarSelectionMenu : MonoBehaviour
{
	
	private GeneralManager generalManager;
	private ArcadeData arcadeData = null;
	private GUIStyle myGridStyle;
	private GUIStyle myTextStyle;
	
	//resolution setting
	private float GuiScaleX = Screen.width/100f;
    private float GuiScaleY = Screen.height/100f;
	
	////////////buttons rectangles///////////////
	private Rect carBig1Rec;
	private Rect carBig2Rec;
	private Rect carBig3Rec;
	private Rect buttonBuyUpgradeRect1;
	private Rect buttonBuyUpgradeRect2;
	private Rect buttonBuyUpgradeRect3;
	private Rect buttonUpgradeEngine1;
	private Rect buttonUpgradeEngine2;
	private Rect buttonUpgradeEngine3;
	private Rect buttonUpgradeSusp1;
	private Rect buttonUpgradeSusp2;
	private Rect buttonUpgradeSusp3;
	private Rect buttonUpgradeWeight1;
	private Rect buttonUpgradeWeight2;
	private Rect buttonUpgradeWeight3;
	private Rect raceRect1;
	private Rect raceRect2;
	private Rect raceRect3;
	private Rect rect3000;
	private Rect rect6000;
	private Rect backRect;
	private Rect carSelectRect;
	private Rect massRect;
	private Rect engineRect;
	private Rect suspensionRect;
	
	private Rect upgradingCarRect;
	
	private Rect cashRect;
	private Rect cashXRect;
	
	//if in upgrade menu
	private bool isInUpgradeMenu;
	/// <summary>
	/// The type of the current arcade level. Type 1 shows the second set of cars, whose ids are the
	/// slot index plus 3. Type 3 shows only two slots.
	/// </summary>
	private int raceType;
	
	/// <summary>
	/// Slot index 0 to 2 whose upgrade button was clicked; upgradeMenu turns it into a car id.
	/// </summary>
	private int upgradeClickedId;
	
	
	////////////////Textures////////////////////
	private Texture[] buttonsTextures;
	private Texture upgradeTexture;
	private Texture buyTexture;
	private Texture backTexture;
	private Texture raceTexture;
	private Texture carSelectTexture;
	private Texture carUpgradeTexture;
	private Texture texture6000;
	private Texture texture3000;
	private Texture upgradeLockedTexture;
	private Texture upgradeEngine1Texture;
	private Texture upgradeEngine2Texture;
	private Texture upgradeEngine3Texture;
	private Texture upgradeSusp1Texture;
	private Texture upgradeSusp2Texture;
	private Texture upgradeSusp3Texture;
	private Texture upgradeMas1Texture;
	private Texture upgradeMas2Texture;
	private Texture upgradeMas3Texture;
	private Texture upgradedTexture;
	private Texture cashTexture;
	
	/// <summary>
	/// Digit images, indexed by the digit's value.
	/// </summary>
	private Texture[] numTexture;
	private Texture commaTexture;
	private Texture dollarTexture;
	
	private Texture massTexture;
	private Texture engineTexture;
	private Texture suspensionTexture;
	
	/// <summary>
	/// Rectangles and textures must exist before the first OnGUI call uses them.
	/// </summary>
	void Start()
	{
		Initialize();
	}
	
	void Update ()
	{
	}
	
	/// <summary>
	/// Unity may call OnGUI several times a frame, so everything here is redrawn on each call. The
	/// background is drawn first so the other images lie on top of it.
	/// </summary>
	void OnGUI ()
	{
		GUI.DrawTexture (new Rect( 0 * GuiScaleX , 0 * GuiScaleY  , 100 * GuiScaleX , 100 * GuiScaleY  ), Resources.Load("background") as Texture);
		
		
		drawCash();
		
        // if we are not in upgrade menu - show the selection buttons
		if( ! isInUpgradeMenu )
			createButtons();
		//else, we show upgrade menu
		else
			upgradeMenu();
		
	}
	
	/// <summary>
	/// Draws the cash from right to left, moving 3 units left per digit and putting a comma after
	/// the third digit. For 12345, the 5, 4 and 3 are drawn at x 96, 93 and 90, the comma at 88.5,
	/// the 2 and 1 at 85.8 and 82.8, and the dollar sign at 79.8. At most six digits are drawn. A
	/// cash value of 0 draws "0$".
	/// </summary>
	private void drawCash()
	{
		int cash = PlayerPrefs.GetInt("PlayerCash");
		
		int digit = 0;
		int i = 0;
		for(i=0;i<6;i++)
		{
			//get rightmost digit
			digit = cash%10;
			GUI.DrawTexture( cashXRect, numTexture[digit], ScaleMode.StretchToFill, true, 10);
			cashXRect.x -= 3*GuiScaleX;
			cash/=10;
			
			// The dollar sign takes the slot just left of the last digit drawn.
			if(cash == 0)
			{
				GUI.DrawTexture(cashXRect, dollarTexture, ScaleMode.StretchToFill, true, 10);
				break;
			}
				
			//if it is thousands, print a coma
			if(i==2)
			{
				// The comma is narrower and half as tall, shifted down 4.5 units so it sits at the
				// digits' baseline. The lines after it restore the size and leave x 1.2 units left
				// of the previous digit.
				cashXRect.x += 1.5f*GuiScaleX;
				cashXRect.width = 1.5f*GuiScaleX;
				cashXRect.height = 3*GuiScaleY;
				cashXRect.y += 4.5f*GuiScaleY;
				GUI.DrawTexture(cashXRect, commaTexture, ScaleMode.StretchToFill, true, 10);
				cashXRect.x -= 2.7f*GuiScaleX;
				cashXRect.width = 3*GuiScaleX;
				cashXRect.height = 6*GuiScaleY;
				cashXRect.y -= 4.5f*GuiScaleY;
			}
		}//end for
		GUI.DrawTexture(cashRect, cashTexture, ScaleMode.StretchToFill, true, 10);
		// cashXRect was moved left while drawing; it is reset so the next OnGUI call starts again
		// at the right edge instead of drifting off-screen.
		cashXRect.x = 96*GuiScaleX;
	}
	
	/// <summary>
	/// Needs a GameObject named "menu" that holds ArcadeData and GeneralManager; the GUI styles are
	/// taken from GeneralManager.
	/// </summary>
	private void Initialize()
	{
		
		GameObject managers = GameObject.Find("menu");
		arcadeData = managers.GetComponent<ArcadeData>();
		
		generalManager = managers.GetComponent<GeneralManager>();
		myGridStyle = generalManager.myGridStyle;
		myTextStyle = generalManager.myTextStyle;
		
		raceType = arcadeData.levels[arcadeData.racingLevel].type;
		
		//load the textures
		loadTextures();
		
		//set button positions
		setRects();
		
		isInUpgradeMenu = false;
	}
	
	/// <summary>
	/// Car images are loaded by the names "Car1Selection" to "Car6Selection", and the digits by the
	/// names "0" to "9".
	/// </summary>
	private void loadTextures()
	{
		//load textures for car selection
		buttonsTextures = new Texture[6];
		int i;
		for(i=0;i<6;i++)
			buttonsTextures[i] = Resources.Load("Car" + (i+1) +"Selection") as Texture;
		
		//load textures for others
		upgradeTexture = Resources.Load("upgrade_0") as Texture;
		buyTexture = Resources.Load("buy_0") as Texture;
		raceTexture = Resources.Load("race_0") as Texture;
		backTexture = Resources.Load("back_0") as Texture;
		carSelectTexture = Resources.Load("carselect") as Texture;
		
		texture3000 = Resources.Load("3000") as Texture;
		texture6000 = Resources.Load("6000") as Texture;
		
		//for car upgrades textures
		carUpgradeTexture = Resources.Load("carupgrade") as Texture;
		upgradeLockedTexture = Resources.Load("cu_locked") as Texture;
		upgradeEngine1Texture = Resources.Load("eng1") as Texture;
		upgradeEngine2Texture = Resources.Load("eng2") as Texture;
		upgradeEngine3Texture = Resources.Load("eng3") as Texture;
		upgradeSusp1Texture  = Resources.Load("sus1") as Texture;
		upgradeSusp2Texture = Resources.Load("sus2") as Texture;
		upgradeSusp3Texture = Resources.Load("sus3") as Texture;
		upgradeMas1Texture = Resources.Load("mas1") as Texture;
		upgradeMas2Texture = Resources.Load("mas2") as Texture;
		upgradeMas3Texture = Resources.Load("mas3") as Texture;
		upgradedTexture = Resources.Load("cu_upgraded") as Texture;
		
		//upgrade caption textures
		massTexture = Resources.Load("mass") as Texture;
		engineTexture = Resources.Load("engine") as Texture;
		suspensionTexture = Resources.Load("suspension") as Texture;
		
		//cash
		cashTexture = Resources.Load("cash") as Texture;
		
		numTexture = new Texture[10];
		for(i=0;i<10;i++)
		{
			numTexture[i] = Resources.Load(""+i) as Texture;
		}
		commaTexture = Resources.Load("comma") as Texture;
		dollarTexture = Resources.Load("dollar") as Texture;
	}
	
	/// <summary>
	/// Re-enables the component so OnGUI draws again. The level comes from arcadeData.racingLevel
	/// when a race starts.
	/// </summary>
	public void raceSelected(int levelId)
	{
		this.enabled = true;
	}
	
	/// <summary>
	/// Disabling the component stops its OnGUI, so the menu is no longer drawn once the race has
	/// been handed to GeneralManager.
	/// </summary>
	private void startRace(int levelId)
	{
		generalManager.onStartArcadeRace( arcadeData.levels[levelId].scene );
		this.enabled = false;
	}
	
	/// <summary>
	/// Each slot's upgrade and buy buttons share one rectangle at y 60, with the race button below
	/// at y 78. rect3000 and rect6000 hold the price images for slots 2 and 3.
	/// </summary>
	private void setRects()
	{
		//car 1
		carBig1Rec = new Rect(3	* GuiScaleX, 18	* GuiScaleY, 32	* GuiScaleX, 43	* GuiScaleY);
		carBig2Rec = new Rect(34* GuiScaleX, 22	* GuiScaleY, 30	* GuiScaleX, 40	* GuiScaleY);
		carBig3Rec = new Rect(64* GuiScaleX, 22	* GuiScaleY, 28	* GuiScaleX, 40	* GuiScaleY);
		buttonBuyUpgradeRect1 = new Rect(8 * GuiScaleX, 60 * GuiScaleY, 18 * GuiScaleX, 20 * GuiScaleY);
		buttonBuyUpgradeRect2 = new Rect(36 * GuiScaleX, 60 * GuiScaleY, 20 * GuiScaleX, 20 * GuiScaleY);
		buttonBuyUpgradeRect3 = new Rect(64 * GuiScaleX, 60 * GuiScaleY, 20 * GuiScaleX, 20 * GuiScaleY);
		buttonUpgradeEngine1 = new Rect(5  * GuiScaleX,26  * GuiScaleY,20* GuiScaleX,20 * GuiScaleY);
		buttonUpgradeEngine2 = new Rect(30 * GuiScaleX,26  * GuiScaleY,20* GuiScaleX,20 * GuiScaleY);
		buttonUpgradeEngine3 = new Rect(55 * GuiScaleX,26  * GuiScaleY,20* GuiScaleX,20 * GuiScaleY);
		buttonUpgradeSusp1 = new Rect(5  * GuiScaleX,51  * GuiScaleY,20* GuiScaleX,20 * GuiScaleY);
		buttonUpgradeSusp2 = new Rect(30 * GuiScaleX,51  * GuiScaleY,20* GuiScaleX,20 * GuiScaleY);
		buttonUpgradeSusp3 = new Rect(55 * GuiScaleX,51  * GuiScaleY,20* GuiScaleX,20 * GuiScaleY);
		buttonUpgradeWeight1 = new Rect(5  * GuiScaleX, 76 * GuiScaleY,20* GuiScaleX,20 * GuiScaleY);
		buttonUpgradeWeight2 = new Rect(30 * GuiScaleX, 76 * GuiScaleY,20* GuiScaleX,20 * GuiScaleY);
		buttonUpgradeWeight3 = new Rect(55 * GuiScaleX, 76 * GuiScaleY,20* GuiScaleX,20 * GuiScaleY);
		
        raceRect1 = new Rect(10 * GuiScaleX, 78 * GuiScaleY, 18 * GuiScaleX, 20 * GuiScaleY);
		raceRect2 = new Rect(38 * GuiScaleX, 78 * GuiScaleY, 18 * GuiScaleX, 20 * GuiScaleY);
		raceRect3 = new Rect(66 * GuiScaleX, 78 * GuiScaleY, 18 * GuiScaleX, 20 * GuiScaleY);
		backRect = new Rect(82 * GuiScaleX, 82 * GuiScaleY, 20 * GuiScaleX, 20 * GuiScaleY);
		carSelectRect = new Rect(4* GuiScaleX, 2* GuiScaleY, 36* GuiScaleX, 36* GuiScaleY);
		//3000
		rect3000 = new Rect(54* GuiScaleX, 50* GuiScaleY, 18* GuiScaleX, 20* GuiScaleY);
		//6000
		rect6000 = new Rect(82* GuiScaleX, 50* GuiScaleY, 18* GuiScaleX, 20* GuiScaleY);
		
		engineRect = new Rect(5*GuiScaleX, 20 *GuiScaleY, 35 * GuiScaleX, 6 * GuiScaleY);
		suspensionRect = new Rect(5*GuiScaleX, 45 *GuiScaleY, 35 * GuiScaleX, 6 * GuiScaleY);
		massRect = new Rect(5*GuiScaleX, 70 *GuiScaleY, 35 * GuiScaleX, 6 * GuiScaleY);
		
		
		upgradingCarRect = new Rect(66 * GuiScaleX, 28 * GuiScaleY, 32 * GuiScaleX, 43 * GuiScaleY);
		
		cashRect = new Rect(92*GuiScaleX, 12*GuiScaleY, 7*GuiScaleX, 4*GuiScaleY);
		cashXRect = new Rect(96*GuiScaleX, 3*GuiScaleY, 3*GuiScaleX, 6*GuiScaleY);
	}
	
	/// <summary>
	/// Draws up to three car slots. An owned car gets upgrade and race buttons, and a car that is
	/// not owned gets a buy button. The back button returns control to ArcadeMenu.
	/// </summary>
	private void createButtons()
	{
		
		//car buttons
		if(raceType != 1)
		{
			GUI.DrawTexture(carBig1Rec, buttonsTextures[0], ScaleMode.StretchToFill, true, 10);
			GUI.DrawTexture(carBig2Rec, buttonsTextures[1], ScaleMode.StretchToFill, true, 10);
		
			//if level is not Pro class - add a third button
			if(raceType != 3)
				GUI.DrawTexture(carBig3Rec, buttonsTextures[2], ScaleMode.StretchToFill, true, 10);		
		}//end not jeep
		else
		{
			GUI.DrawTexture(carBig1Rec, buttonsTextures[3], ScaleMode.StretchToFill, true, 10);
			GUI.DrawTexture(carBig2Rec, buttonsTextures[4], ScaleMode.StretchToFill, true, 10);
			
			 //if level is not Pro class - add a third button
			if(raceType != 3)
				GUI.DrawTexture(carBig3Rec, buttonsTextures[5], ScaleMode.StretchToFill, true, 10);		
		}
		
		//if is jeep - show jeep cars, otherwise, cars
		int addFor3rdClass = 0;
		// Re-reads arcadeData and raceType from "menu" on every call; the ownership checks and ids
		// below use this value.
		GameObject managers = GameObject.Find("menu");
		arcadeData = managers.GetComponent<ArcadeData>();
		raceType = arcadeData.levels[arcadeData.racingLevel].type;
		
		if(raceType == 1)
			addFor3rdClass = 3;
		
		
		//if Car 1 is purchased, add upgrade and add to race button
		if(arcadeData.playerHasCar(0+addFor3rdClass))
		{
			if (GUI.Button(buttonBuyUpgradeRect1, upgradeTexture, myGridStyle))
			{
				// Stores the slot rather than the car id; upgradeMenu adds the offset itself.
				upgradeClickedId = 0;
				isInUpgradeMenu = true;
			}
			
			if(GUI.Button(raceRect1, raceTexture, myGridStyle))
			{
				int carId = 0;
				if(raceType==1)
					carId+=3;
				setRaceCar(carId);
				startRace(arcadeData.racingLevel);
			}
		}//car 1
		//else add buy button
		else
		{
			// The first slot's buy button is a text label drawn with myTextStyle; a click records
			// the car through carBought.
			if( GUI.Button(buttonBuyUpgradeRect1, "Buy \n\n 1500 $", myTextStyle) )
			{
				arcadeData.carBought(0+addFor3rdClass);
			}
		}
		
		
		//Car 2
		if(arcadeData.playerHasCar(1+addFor3rdClass))
		{
			//if player already has the car - draw upgrade/play buttons
			if(GUI.Button(buttonBuyUpgradeRect2, upgradeTexture, myGridStyle))
            {
                upgradeClickedId = 1;
                isInUpgradeMenu = true;
            }
			
			if(GUI.Button(raceRect2, raceTexture, myGridStyle))
			{
				int carId = 1;
				// Unlike addFor3rdClass, which offsets only type 1, this adds 3 for every type
				// except 0, 2 and 3. The two rules agree for types 0 to 3.
				if(raceType != 0 && raceType != 2 && raceType != 3)
					carId+=3;
				setRaceCar(carId);
				startRace(arcadeData.racingLevel);
			}
		}
		//otherwise - draw buy button and price button
		else
		{
			//move down by 5
			buttonBuyUpgradeRect2.y += GuiScaleY*5;
			if(GUI.Button(buttonBuyUpgradeRect2, buyTexture, myGridStyle))
			{
				int carId = 1;
				if(raceType==1)
					carId=4;
				
				int cash = PlayerPrefs.GetInt("PlayerCash");
				// With 4500 cash the purchase goes through and 1500 is saved; with 2999 nothing
				// changes.
				if(cash >= 3000)
				{
					arcadeData.carBought(carId);
					cash -= 3000;
					PlayerPrefs.SetInt("PlayerCash", cash);					
				}
			}
			buttonBuyUpgradeRect2.y -= GuiScaleY*5;
			
			// A price image drawn as a button; clicking it does nothing.
			if(GUI.Button(rect3000, texture3000, myGridStyle) )
			{
				
			}
		}
		
		
		//Car 3
		if(raceType != 3)
		{
			if(arcadeData.playerHasCar(2+addFor3rdClass))
			{
				//if player already has the car - draw upgrade/play buttons
				if(GUI.Button(buttonBuyUpgradeRect3, upgradeTexture, myGridStyle))
	            {
	                upgradeClickedId = 2;
	                isInUpgradeMenu = true;
	            }
				if(GUI.Button(raceRect3, raceTexture, myGridStyle))
				{
					int carId = 2;
					if(raceType != 0 && raceType != 2 && raceType != 3)
						carId+=3;
					setRaceCar(carId);
					startRace(arcadeData.racingLevel);
				}
			}
			//otherwise - draw buy button and price button
			else
			{
				//move down
				buttonBuyUpgradeRect3.y += GuiScaleY*5;
				
				if(GUI.Button(buttonBuyUpgradeRect3, buyTexture, myGridStyle))
				{
					int cash = PlayerPrefs.GetInt("PlayerCash");
					if(cash >= 6000)
					{
						int carId = 2;
						if(raceType==1)
							carId=5;
						arcadeData.carBought(carId);
						cash -= 6000;
						PlayerPrefs.SetInt("PlayerCash", cash);
					}
				}
				//move back
				buttonBuyUpgradeRect3.y -= GuiScaleY*5;
				
				if(GUI.Button(rect6000, texture6000, myGridStyle) )
				{
					
				}
			}
		}
		//back button
		if(GUI.Button(backRect, backTexture, myGridStyle))
		{
			// Hands control back by disabling this menu and enabling ArcadeMenu on the same "menu"
			// object.
			this.enabled = false;
			GameObject menu = GameObject.Find("menu");
			ArcadeMenu arcadeMenu = menu.GetComponent<ArcadeMenu>();
			arcadeMenu.enabled = true;
		}
		
		//car select
		if(GUI.Button(carSelectRect, carSelectTexture, myGridStyle))
		{
		}
	}
	
	//draw the upgrade menu
	private void upgradeMenu()
	{
		// Cash is read once per call; a purchase subtracts from this copy and saves it straight
		// away.
		int carId = upgradeClickedId;
		
		//get player cash
		int cash = PlayerPrefs.GetInt("PlayerCash");
		
		//if it is not third class cars, give it an id for third car      
		if(raceType != 0 && raceType != 2 && raceType != 3)
			carId+=3;
		
		//draw texts
		GUI.DrawTexture(engineRect, engineTexture, ScaleMode.StretchToFill, true, 10);
		GUI.DrawTexture(suspensionRect, suspensionTexture, ScaleMode.StretchToFill, true, 10);
		GUI.DrawTexture(massRect, massTexture, ScaleMode.StretchToFill, true, 10);
		
		//draw car
		if(carId < 6)
        	GUI.DrawTexture(upgradingCarRect, buttonsTextures[carId], ScaleMode.StretchToFill, true, 10);
		
		//engine1
		if(arcadeData.playerHasPart(carId,0) == 0)
		{
			if( GUI.Button(buttonUpgradeEngine1, upgradeEngine1Texture, myGridStyle) )
            {
				if(cash >= 800)
				{
					// Passes the car, the part category and the new level.
					arcadeData.partBought(carId, 0, 1);
					cash -= 800;
					PlayerPrefs.SetInt("PlayerCash", cash);	
				}
            }
		}
		else 
		{
			if(GUI.Button(buttonUpgradeEngine1, upgradedTexture, myGridStyle))
			{
            }
		}
		
		//engine2
		if(arcadeData.playerHasPart(carId,0) == 1)
		{
			if( GUI.Button(buttonUpgradeEngine2, upgradeEngine2Texture, myGridStyle))
			{
				if(cash >= 1700)
				{
					arcadeData.partBought(carId, 0, 2);
					cash -= 1700;
					PlayerPrefs.SetInt("PlayerCash", cash);	
				}
			}
		}
		else
		{
			if(arcadeData.playerHasPart(carId,0) > 1)
			{
				if(GUI.Button(buttonUpgradeEngine2, upgradedTexture, myGridStyle))
				{
	            }
			}
			else
			{
				// GUI.Button both draws and reports clicks, so the && decides whether the locked
				// image is drawn at all. Traced for the engine: at level 0, tiers 2 and 3 are
				// locked; at level 1, tier 2 is buyable and tier 3 is locked; at level 2, tier 3
				// is buyable; at level 3, every tier shows upgraded.
				if( arcadeData.playerHasPart(carId,0) < 1 && GUI.Button(buttonUpgradeEngine2, upgradeLockedTexture, myGridStyle))
				{
	            }
			}
		}
		
		//engine3
		if(arcadeData.playerHasPart(carId,0) == 2)
		{
			if( GUI.Button(buttonUpgradeEngine3, upgradeEngine3Texture, myGridStyle) )
			{
				if(cash >= 2200)
				{
					arcadeData.partBought(carId, 0, 3);
					cash -= 2200;
					PlayerPrefs.SetInt("PlayerCash", cash);	
				}
			}
		}
		else
		{
			if(arcadeData.playerHasPart(carId,0) == 3)
			{
				if(GUI.Button(buttonUpgradeEngine3, upgradedTexture, myGridStyle))
				{
	            }
			}
			else
			{
				if( arcadeData.playerHasPart(carId,0) < 2 && GUI.Button(buttonUpgradeEngine3, upgradeLockedTexture, myGridStyle) )
				{
	            }
			}
		}
        
		//suspension 1
		if(arcadeData.playerHasPart(carId,1) == 0)
		{
			if( GUI.Button(buttonUpgradeSusp1, upgradeSusp1Texture, myGridStyle) )
			{
				if(cash >= 600)
				{
					cash -= 600;
					PlayerPrefs.SetInt("PlayerCash", cash);	
					arcadeData.partBought(carId, 1, 1);
				}
			}
		}
		else
		{
			if(GUI.Button(buttonUpgradeSusp1, upgradedTexture, myGridStyle))
			{
			}
		}
		
		//suspension 2
		if(arcadeData.playerHasPart(carId,1) == 1)
		{
			if( GUI.Button(buttonUpgradeSusp2, upgradeSusp2Texture, myGridStyle) )
			{
				if(cash >= 1000)
				{
					cash -= 1000;
					PlayerPrefs.SetInt("PlayerCash", cash);	
					arcadeData.partBought(carId, 1, 2);
				}
			}
		}
		else
		{
			if(arcadeData.playerHasPart(carId,1) > 1)
			{
				if(GUI.Button(buttonUpgradeSusp2, upgradedTexture, myGridStyle))
				{
	            }
			}
			else
			{
				if( arcadeData.playerHasPart(carId,1) < 1 && GUI.Button(buttonUpgradeSusp2, upgradeLockedTexture, myGridStyle))
				{
	            }
			}
		}
		
		//suspension 3
		if(arcadeData.playerHasPart(carId,1) == 2)
		{
			if( GUI.Button(buttonUpgradeSusp3, upgradeSusp3Texture, myGridStyle) )
			{
				if(cash >= 1200)
				{
					cash -= 1200;
					PlayerPrefs.SetInt("PlayerCash", cash);	
					arcadeData.partBought(carId, 1, 3);
				}
			}
		}
		else
		{
			if(arcadeData.playerHasPart(carId,1) > 2)
			{
				if(GUI.Button(buttonUpgradeSusp3, upgradedTexture, myGridStyle))
				{
	            }
			}
			else
			{
				if( arcadeData.playerHasPart(carId,1) < 2 && GUI.Button(buttonUpgradeSusp3, upgradeLockedTexture, myGridStyle) )
				{
	            }
			}
		}
		
		
		//mass 1
		if(arcadeData.playerHasPart(carId,2) == 0)
		{
			if( GUI.Button(buttonUpgradeWeight1, upgradeMas1Texture, myGridStyle) )
			{
				if(cash >= 700)
				{
					cash -= 700;
					PlayerPrefs.SetInt("PlayerCash", cash);	
					arcadeData.partBought(carId, 2, 1);
				}
			}
		}
		else
		{
			if(GUI.Button(buttonUpgradeWeight1, upgradedTexture, myGridStyle))
			{
			}
		}
		
		//mass 2
		if(arcadeData.playerHasPart(carId,2) == 1)
		{
			if( GUI.Button(buttonUpgradeWeight2, upgradeMas2Texture, myGridStyle))
			{
				if(cash >= 900)
				{
					cash -= 900;
					PlayerPrefs.SetInt("PlayerCash", cash);	
					arcadeData.partBought(carId, 2, 2);
				}
			}
		}
		else
		{
			if(arcadeData.playerHasPart(carId,2) > 1)
			{
				if(GUI.Button(buttonUpgradeWeight2, upgradedTexture, myGridStyle))
				{
	            }
			}
			else
			{
				if( arcadeData.playerHasPart(carId,2) < 1 && GUI.Button(buttonUpgradeWeight2, upgradeLockedTexture, myGridStyle) )
				{
	            }
			}
		}
		
		//mass 3
		if(arcadeData.playerHasPart(carId,2) == 2)
		{
			if( GUI.Button(buttonUpgradeWeight3, upgradeMas3Texture, myGridStyle) )
			{
				if(cash >= 1100)
				{
					cash -= 1100;
					PlayerPrefs.SetInt("PlayerCash", cash);				
					arcadeData.partBought(carId, 2, 3);
				}
			}
		}
		else
		{
			if(arcadeData.playerHasPart(carId,2) > 2)
			{
				if(GUI.Button(buttonUpgradeWeight3, upgradedTexture, myGridStyle))
				{
	            }
			}
			else
			{
				if( arcadeData.playerHasPart(carId,2) < 2 && GUI.Button(buttonUpgradeWeight3, upgradeLockedTexture, myGridStyle) )
				{
	            }
			}
		}
		
		//back button
		if(GUI.Button(backRect, backTexture, myGridStyle))
		{
			// Returns to the selection view; upgradeClickedId keeps its last value until another
			// slot is chosen.
			isInUpgradeMenu = false;
		}
		
		//car select - just for fun
		if(GUI.Button(carSelectRect, carUpgradeTexture, myGridStyle))
		{
		}
	}
	
	/// <summary>
	/// Saves the chosen car id under "PlayerSetHood", passes it to CarManager on the
	/// "CarManagerName" object, and saves its engine, suspension and weight levels. The callers run
	/// this before startRace, so these values are written before the race is handed over.
	/// </summary>
	private void setRaceCar(int carId)
	{
		Debug.Log("Setting player car :"+carId);
		PlayerPrefs.SetInt("PlayerSetHood", carId);
		GameObject carManager = GameObject.Find("CarManagerName");
        CarManager carMan = carManager.GetComponent<CarManager>();
		carMan.setPlayerCar(carId);
		
		PlayerPrefs.SetInt("PlayerSetEngine", arcadeData.playerHasPart( carId, 0 ));
        PlayerPrefs.SetInt("PlayerSetSuspension", arcadeData.playerHasPart( carId, 1 ));
        PlayerPrefs.SetInt("PlayerSetWeight", arcadeData.playerHasPart( carId, 2 ));
	}
}
