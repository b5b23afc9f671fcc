/*
 * A parts shop drawn with Unity's immediate-mode GUI once enter() is called, with all purchases
 * kept in PlayerPrefs. Ownership of each item is stored under the section key plus its index, such
 * as "PlayerBrakes2" (1 means owned); each section's installed item is stored under a PlayerSet
 * key, and money under PlayerCash. typeIndex picks the section through setCurrentType and its
 * flags, and elementIndex picks the item. After either one changes, isElementBought and
 * isElementSet refresh two cached flags. OnGUI reads those flags to offer Buy, Set or an "Element
 * set" label, and buying or setting a body also changes the player's car through CarManager.
 */
using UnityEngine;

public class GarrageManager : MonoBehaviour {

	public GUIStyle myStyle;
	public GUIStyle myTextStyle;
	/// <summary>
	/// Display names per section; an item's position in its array is the elementIndex used in its
	/// PlayerPrefs keys.
	/// </summary>
	private string[] brakesNames;
	private string[] engineNames;
	private string[] wheelsNames;
	private string[] suspensionNames;
	private string[] hoodNames;
	private string[] partsTypes;
	
	/// <summary>
	/// Prices pair with the name arrays by index: brakesPrice[2] is the cost of brakesNames[2].
	/// </summary>
	private int[] brakesPrice;
	private int[] enginePrice;
	private int[] wheelsPrice;
	private int[] suspensionPrice;
	private int[] hoodPrice;
	
	/// <summary>
	/// elementIndex is the item shown within the current section; typeIndex picks the section in
	/// partsTypes (0 Brakes, 1 Engine, 2 Suspension, 3 Body).
	/// </summary>
	private int elementIndex;
	private int typeIndex;
	
	/// <summary>
	/// OnGUI draws nothing while this is false; Start clears it and enter() sets it.
	/// </summary>
	public bool inGarrage;
	/// <summary>
	/// Section flags that choose which arrays and PlayerPrefs keys the shop methods work on.
	/// </summary>
	private bool inHood;
	private bool inEngine;
	private bool inWheels;
	private bool inSuspension;
	/// <summary>
	/// Starts true so the isElementBought and isElementSet calls in Start, which run before
	/// setCurrentType, read the brakes keys.
	/// </summary>
	private bool inBrakes=true;
	
	/// <summary>
	/// Cached owned and installed state of the shown item, read by OnGUI; isElementBought and
	/// isElementSet must run after every change of typeIndex or elementIndex to keep them current.
	/// </summary>
	private bool alreadyBought;
	private bool elementSet;
	
	/// <summary>
	/// Screen size in hundredths, so each Rect below is given in percent of the screen: at 1920 px
	/// wide, 20 * GuiScaleX is 384 px.
	/// </summary>
	float GuiScaleX = Screen.width / 100.0f;
	float GuiScaleY = Screen.height / 100.0f;
	
	// Use this for initialization
	void Start () {
	// Copies the shared GUI styles from the GeneralManager on the "menu" object, fills the
	// catalogue, seeds default ownership, then loads the state of brakes item 0.
	GameObject generalObject;
	generalObject= GameObject.Find("menu");
	GeneralManager generalManager=generalObject.GetComponent<GeneralManager>();
	myStyle=generalManager.myStyle;
			myTextStyle=generalManager.myTextStyle;
		inGarrage = false;
		// The order here must match the typeIndex cases in setCurrentType.
		partsTypes= new string[4]{"Brakes","Engine","Suspension","Body"};
		brakesNames= new string[4]{"Standard brakes",
            "Ventilated brakes",
            "Ceramic sport brakes",
            "Proffesional brakes"};
		brakesPrice= new int[4]{50,150,600,4600};
		
		engineNames= new string[5]{"Engine with exhaust modification +5 Hp",
            "Engine with high compression Piston + 10 Hp",
            "Engine with stroker + 15 Hp",
            "Professional engine +20 Hp",
            "Professional well tuned Engine + 25 Hp"};
		enginePrice= new int[5]{100,600,1400,4500,7500};		
		
		wheelsNames= new string[4]{"Flamer","Volt","Yucca","Pirate"};
		wheelsPrice= new int[3]{100,550,2600};
				
		suspensionNames= new string[4]{"Standard suspension",
            "Stiffened suspension",
            "Sport suspension",
            "Pro hill suspension"};
		suspensionPrice= new int[4]{100,550,2200,4200};		
				
		hoodNames= new string[4]{"Flamer",
            "Volt",
            "Yucca",
            "Pirate"};
		hoodPrice= new int[4]{300,1500,3500,6000};		
		
		// initParts runs before the status checks so that item 0 of each section already reads as
		// owned on a new profile.
		elementIndex=0;
		initParts();
		isElementBought();
		isElementSet();
        typeIndex = 0;
        setCurrentType();
	}
	
	/// <summary>
	/// Marks item 0 owned and higher items unowned for brakes, engine and suspension, clears body
	/// items 1 to 3, and points each of these sections' installed index at 0; cash and wheels keys
	/// are left as they are.
	/// </summary>
	public void resetParts()
	{
		//brakes
		PlayerPrefs.SetInt("PlayerBrakes"+0,1);
		PlayerPrefs.SetInt("PlayerBrakes"+1,0);
		PlayerPrefs.SetInt("PlayerBrakes"+2,0);
		PlayerPrefs.SetInt("PlayerBrakes"+3,0);
		PlayerPrefs.SetInt("PlayerSetBrakes",0);
		
		//engine
		PlayerPrefs.SetInt("PlayerEngine"+0,1);
		PlayerPrefs.SetInt("PlayerEngine"+1,0);
		PlayerPrefs.SetInt("PlayerEngine"+2,0);
		PlayerPrefs.SetInt("PlayerEngine"+3,0);
		PlayerPrefs.SetInt("PlayerEngine"+4,0);
		PlayerPrefs.SetInt("PlayerSetEngine",0);
		
		//SuspenisonZ
		PlayerPrefs.SetInt("PlayerSuspension"+0,1);
		PlayerPrefs.SetInt("PlayerSuspension"+1,0);
		PlayerPrefs.SetInt("PlayerSuspension"+2,0);
		PlayerPrefs.SetInt("PlayerSuspension"+3,0);
		PlayerPrefs.SetInt("PlayerSetSuspension",0);

		//hood
		PlayerPrefs.SetInt("PlayerHood"+1,0);
		PlayerPrefs.SetInt("PlayerHood"+2,0);
		PlayerPrefs.SetInt("PlayerHood"+3,0);
		PlayerPrefs.SetInt("PlayerSetHood",0);
	}
	
	/// <summary>
	/// Seeds first-run data: PlayerPrefs.GetInt returns 0 for a missing key, so on a new profile
	/// item 0 of each section becomes owned and installed. On later runs the flag is already 1 and
	/// nothing is written, so the player's chosen parts are kept.
	/// </summary>
	private void initParts()
	{
		//brakez
		if(PlayerPrefs.GetInt("PlayerBrakes"+0)!=1)
		{
			PlayerPrefs.SetInt("PlayerBrakes"+0,1);
			PlayerPrefs.SetInt("PlayerSetBrakes",0);
		}
		
		//engine
		if(PlayerPrefs.GetInt("PlayerEngine"+0)!=1)
		{
			PlayerPrefs.SetInt("PlayerEngine"+0,1);
			PlayerPrefs.SetInt("PlayerSetEngine",0);
		}
		
		//wheels
		if(PlayerPrefs.GetInt("PlayerWheels"+0)!=1)
		{
			PlayerPrefs.SetInt("PlayerWheels"+0,1);
			PlayerPrefs.SetInt("PlayerSetWheels",0);
		}
		
		//SuspenisonZ
		if(PlayerPrefs.GetInt("PlayerSuspension"+0)!=1)
		{
			PlayerPrefs.SetInt("PlayerSuspension"+0,1);
			PlayerPrefs.SetInt("PlayerSetSuspension",0);
		}

		
		//hood
		if(PlayerPrefs.GetInt("PlayerHood"+0)!=1)
		{
			PlayerPrefs.SetInt("PlayerHood"+0,1);
			PlayerPrefs.SetInt("PlayerSetHood",0);
		}
		
		
		
	}
	
	/// <summary>
	/// Opens the shop; OnGUI draws nothing before this is called.
	/// </summary>
	public void enter()
	{
		inGarrage = true;
	}
	
	/// <summary>
	/// Immediate-mode GUI, called by Unity for each GUI event, so a button's action runs in the
	/// same call that draws it. It draws the section and element navigation, the shown item's name
	/// and price, and then one action that depends on the cached flags.
	/// </summary>
	void OnGUI()
	{
		
		if ( ! inGarrage )
			return;
		
		if(GUI.Button(new Rect(5 * GuiScaleX,35 * GuiScaleY, 20 * GuiScaleX, 25 * GuiScaleY), "Prev element",myStyle))
		{
			PrevElement();
		}
		if(GUI.Button(new Rect(75 * GuiScaleX,35 * GuiScaleY, 20 * GuiScaleX, 25 * GuiScaleY), "Next element",myStyle))
		{
			NextElement();
		}
		
		if(GUI.Button(new Rect(10 * GuiScaleX,65 * GuiScaleY, 20 * GuiScaleX, 25 * GuiScaleY), "Prev section",myStyle))
		{
			PrevType();
		}
		if(GUI.Button(new Rect(70 * GuiScaleX,65 * GuiScaleY, 20 * GuiScaleX, 25 * GuiScaleY), "Next section",myStyle))
		{
			NextType();
		}
		
		// The heading comes from partsTypes[typeIndex]; the name and price labels below come from
		// whichever section flag is true.
		GUI.Label(new Rect(40 * GuiScaleX,40 * GuiScaleY, 30 * GuiScaleX, 10 * GuiScaleY),partsTypes[typeIndex],myTextStyle);
		if(inBrakes)
		{
			if((elementIndex>=0)||(elementIndex<brakesNames.Length))
			{
				GUI.Label(new Rect(40 * GuiScaleX,56 * GuiScaleY, 30 * GuiScaleX, 20 * GuiScaleY),brakesNames[elementIndex],myTextStyle);
				GUI.Label(new Rect(40 * GuiScaleX,67 * GuiScaleY, 30 * GuiScaleX, 20 * GuiScaleY),"Cost: "+brakesPrice[elementIndex]+" $",myTextStyle);
			}
		}
		if(inEngine)
		{
			if((elementIndex>=0)||(elementIndex<engineNames.Length))
			{
				GUI.Label(new Rect(40 * GuiScaleX,56 * GuiScaleY, 30 * GuiScaleX, 20 * GuiScaleY),engineNames[elementIndex],myTextStyle);
				GUI.Label(new Rect(40 * GuiScaleX,67 * GuiScaleY, 30 * GuiScaleX, 20 * GuiScaleY),"Cost: "+enginePrice[elementIndex]+" $",myTextStyle);
			}
		}
		if(inWheels)
		{
			if((elementIndex>=0)||(elementIndex<wheelsNames.Length))
			{
				GUI.Label(new Rect(40 * GuiScaleX,56 * GuiScaleY, 30 * GuiScaleX, 20 * GuiScaleY),wheelsNames[elementIndex],myTextStyle);
				GUI.Label(new Rect(40 * GuiScaleX,67 * GuiScaleY, 30 * GuiScaleX, 20 * GuiScaleY),"Cost: "+wheelsPrice[elementIndex]+" $",myTextStyle);
			}
		}
		if(inSuspension)
		{
			if((elementIndex>=0)||(elementIndex<suspensionNames.Length))
			{
				GUI.Label(new Rect(40 * GuiScaleX,56 * GuiScaleY, 30 * GuiScaleX, 20 * GuiScaleY),suspensionNames[elementIndex],myTextStyle);
				GUI.Label(new Rect(40 * GuiScaleX,67 * GuiScaleY, 30 * GuiScaleX, 20 * GuiScaleY),"Cost: "+suspensionPrice[elementIndex]+" $",myTextStyle);
			}
		}
		if(inHood)
		{
			if((elementIndex>=0)||(elementIndex<hoodNames.Length))
			{
				GUI.Label(new Rect(40 * GuiScaleX,56 * GuiScaleY, 30 * GuiScaleX, 20 * GuiScaleY),hoodNames[elementIndex],myTextStyle);
				GUI.Label(new Rect(40 * GuiScaleX,67 * GuiScaleY, 30 * GuiScaleX, 20 * GuiScaleY),"Cost: "+hoodPrice[elementIndex]+" $",myTextStyle);
			}
		}

		
		
		// Buy and Set share one Rect. A successful BuyElement sets alreadyBought and elementSet,
		// so the check below then draws the "Element set" label in place of a button.
		if(!alreadyBought)
		{
			if(GUI.Button(new Rect(40 * GuiScaleX,75 * GuiScaleY, 20 * GuiScaleX, 20 * GuiScaleY), "Buy",myStyle))
			{
				BuyElement();
			}
		}
		if(alreadyBought)
		{
			if(!elementSet)
			{
				if(GUI.Button(new Rect(40 * GuiScaleX,75 * GuiScaleY, 20 * GuiScaleX, 20 * GuiScaleY), "Set",myStyle))
				{
					SetElement();
				}
			}
			else
			{
				GUI.Label(new Rect(40 * GuiScaleX,75 * GuiScaleY, 20 * GuiScaleX, 20 * GuiScaleY),"Element set",myTextStyle);
			}
			
		}
	}
	
	/// <summary>
	/// Moves to the next item and wraps to 0 past the end: with 5 engines, index 4 becomes 5 and
	/// then 0. The owned and installed flags are refreshed afterwards.
	/// </summary>
	private void NextElement()
	{
		if(inBrakes)
		{
			elementIndex++;
			if(brakesNames.Length<=elementIndex)
				elementIndex=0;
		}
		if(inEngine)
		{
			elementIndex++;
			if(engineNames.Length<=elementIndex)
				elementIndex=0;
		}
		if(inWheels)
		{
			elementIndex++;
			if(wheelsNames.Length<=elementIndex)
				elementIndex=0;
		}
		if(inSuspension)
		{
			elementIndex++;
			if(suspensionNames.Length<=elementIndex)
				elementIndex=0;
		}
		if(inHood)
		{
			elementIndex++;
			if(hoodNames.Length<=elementIndex)
				elementIndex=0;
		}		
		isElementBought();
		isElementSet();
	}
	/// <summary>
	/// Steps back and wraps from the first item to the last: in brakes, 0 becomes -1 and then 3.
	/// </summary>
	private void PrevElement()
	{
		if(inBrakes)
		{
			elementIndex--;
			if(-1>=elementIndex)
				elementIndex=brakesNames.Length-1;
		}
		if(inEngine)
		{
			elementIndex--;
			if(-1>=elementIndex)
				elementIndex=engineNames.Length-1;
		}
		if(inWheels)
		{
			elementIndex--;
			if(-1>=elementIndex)
				elementIndex=wheelsNames.Length-1;
		}

		if(inSuspension)
		{
			elementIndex--;
			if(-1>=elementIndex)
				elementIndex=suspensionNames.Length-1;
		}
		if(inHood)
		{
			elementIndex--;
			if(-1>=elementIndex)
				elementIndex=hoodNames.Length-1;
		}		
		isElementBought();
		isElementSet();
	}
	/// <summary>
	/// Buys the shown item only if it is unowned and PlayerCash covers its price. A purchase marks
	/// the item owned, deducts the price, installs it at once and sets both cached flags. With too
	/// little cash, or an item already owned, nothing changes.
	/// </summary>
	private void BuyElement()
	{
		if(inBrakes)
		{
			int alreadyBoughtElement=PlayerPrefs.GetInt("PlayerBrakes"+elementIndex);
			if(alreadyBoughtElement==0)
			{
				int cash = PlayerPrefs.GetInt("PlayerCash");
				if(cash>=brakesPrice[elementIndex])
				{
					PlayerPrefs.SetInt("PlayerBrakes"+elementIndex,1);
					// Example: 700 cash buying brakes item 2 at 600 leaves 100 stored.
					cash=cash-brakesPrice[elementIndex];
					PlayerPrefs.SetInt("PlayerCash",cash);
					PlayerPrefs.SetInt("PlayerSetBrakes",elementIndex);
					alreadyBought=true;
					elementSet=true;					
				}
			}
		}
		if(inEngine)
		{
			int alreadyBoughtElement=PlayerPrefs.GetInt("PlayerEngine"+elementIndex);
			if(alreadyBoughtElement==0)
			{
				int cash = PlayerPrefs.GetInt("PlayerCash");
				if(cash>=enginePrice[elementIndex])
				{
					PlayerPrefs.SetInt("PlayerEngine"+elementIndex,1);
					cash=cash-enginePrice[elementIndex];
					PlayerPrefs.SetInt("PlayerCash",cash);
					PlayerPrefs.SetInt("PlayerSetEngine",elementIndex);
					alreadyBought=true;
					elementSet=true;					
				}
			}
		}
		if(inWheels)
		{
			int alreadyBoughtElement=PlayerPrefs.GetInt("PlayerWheels"+elementIndex);
			if(alreadyBoughtElement==0)
			{
				int cash = PlayerPrefs.GetInt("PlayerCash");
				if(cash>=wheelsPrice[elementIndex])
				{
					PlayerPrefs.SetInt("PlayerWheels"+elementIndex,1);
					cash=cash-wheelsPrice[elementIndex];
					PlayerPrefs.SetInt("PlayerCash",cash);
					PlayerPrefs.SetInt("PlayerSetWheels",elementIndex);
					alreadyBought=true;
					elementSet=true;					
				}
			}
		}


		if(inSuspension)
		{
			int alreadyBoughtElement=PlayerPrefs.GetInt("PlayerSuspension"+elementIndex);
			if(alreadyBoughtElement==0)
			{
				int cash = PlayerPrefs.GetInt("PlayerCash");
				if(cash>=suspensionPrice[elementIndex])
				{
					PlayerPrefs.SetInt("PlayerSuspension"+elementIndex,1);
					cash=cash-suspensionPrice[elementIndex];
					PlayerPrefs.SetInt("PlayerCash",cash);
					PlayerPrefs.SetInt("PlayerSetSuspension",elementIndex);
					alreadyBought=true;
					elementSet=true;					
				}
			}
		}
		
		if(inHood)
		{
			int alreadyBoughtElement=PlayerPrefs.GetInt("PlayerHood"+elementIndex);
			if(alreadyBoughtElement==0)
			{
				int cash = PlayerPrefs.GetInt("PlayerCash");
				if(cash>=hoodPrice[elementIndex])
				{
					PlayerPrefs.SetInt("PlayerHood"+elementIndex,1);
					cash=cash-hoodPrice[elementIndex];
					PlayerPrefs.SetInt("PlayerCash",cash);
					PlayerPrefs.SetInt("PlayerSetHood",elementIndex);
					alreadyBought=true;
					elementSet=true;			
					
					// Buying a body also switches the player's car through the CarManager on the
					// object named "CarManagerName", passing the body index.
					GameObject carManagerObject;
					carManagerObject=GameObject.Find("CarManagerName");
					CarManager carManager=carManagerObject.GetComponent<CarManager>();
					carManager.setPlayerCar(elementIndex);
				}
			}
		}		
	}
	
	/// <summary>
	/// Installs an owned item by storing its index under the section's PlayerSet key; unowned items
	/// are ignored and cash is not touched.
	/// </summary>
	private void SetElement()
	{
		if(inBrakes)
		{
			int alreadyBoughtElement=PlayerPrefs.GetInt("PlayerBrakes"+elementIndex);
			if(alreadyBoughtElement==1)
			{
				
				{
					PlayerPrefs.SetInt("PlayerSetBrakes",elementIndex);
					elementSet=true;				
				}
			}
		}
		if(inEngine)
		{
			int alreadyBoughtElement=PlayerPrefs.GetInt("PlayerEngine"+elementIndex);
			if(alreadyBoughtElement==1)
			
			{
					PlayerPrefs.SetInt("PlayerSetEngine",elementIndex);
					elementSet=true;				
				
			}
		}
		if(inWheels)
		{
			int alreadyBoughtElement=PlayerPrefs.GetInt("PlayerWheels"+elementIndex);
			if(alreadyBoughtElement==1)
			
			{
					PlayerPrefs.SetInt("PlayerSetWheels",elementIndex);
					elementSet=true;
				
			}
		}

		if(inSuspension)
		{
			int alreadyBoughtElement=PlayerPrefs.GetInt("PlayerSuspension"+elementIndex);
			if(alreadyBoughtElement==1)
			{
				PlayerPrefs.SetInt("PlayerSetSuspension",elementIndex);
				elementSet=true;		
			}
		}
		if(inHood)
		{
			int alreadyBoughtElement=PlayerPrefs.GetInt("PlayerHood"+elementIndex);
			if(alreadyBoughtElement==1)
			
			{
				PlayerPrefs.SetInt("PlayerSetHood",elementIndex);
				elementSet=true;
				
				// As in BuyElement, installing a body also swaps the player's car to that index.
				GameObject carManagerObject;
				carManagerObject=GameObject.Find("CarManagerName");
				CarManager carManager=carManagerObject.GetComponent<CarManager>();
				carManager.setPlayerCar(elementIndex);
			}
		}		
	}
	/// <summary>
	/// Copies the owned flag of the current section and index into alreadyBought; only a stored 1
	/// counts, and a missing key reads as 0.
	/// </summary>
	private void isElementBought()
	{
		if(inBrakes)
		{
			int alreadyBoughtElement=PlayerPrefs.GetInt("PlayerBrakes"+elementIndex);
			if(alreadyBoughtElement==1)
			{
				alreadyBought=true;
			}
			else
			{
				alreadyBought=false;		
			}
		}
		if(inEngine)
		{
			int alreadyBoughtElement=PlayerPrefs.GetInt("PlayerEngine"+elementIndex);
			if(alreadyBoughtElement==1)
			{
				alreadyBought=true;
			}
			else
			{
				alreadyBought=false;		
			}
		}
		if(inWheels)
		{
			int alreadyBoughtElement=PlayerPrefs.GetInt("PlayerWheels"+elementIndex);
			if(alreadyBoughtElement==1)
			{
				alreadyBought=true;
			}
			else
			{
				alreadyBought=false;		
			}
		}
		if(inSuspension)
		{
			int alreadyBoughtElement=PlayerPrefs.GetInt("PlayerSuspension"+elementIndex);
			if(alreadyBoughtElement==1)
			{
				alreadyBought=true;
			}
			else
			{
				alreadyBought=false;		
			}
		}
		if(inHood)
		{
			int alreadyBoughtElement=PlayerPrefs.GetInt("PlayerHood"+elementIndex);
			if(alreadyBoughtElement==1)
			{
				alreadyBought=true;
			}
			else
			{
				alreadyBought=false;		
			}
		}		
	}
	/// <summary>
	/// Compares the section's stored installed index with elementIndex; a missing key reads as 0,
	/// so item 0 then counts as installed.
	/// </summary>
	private void isElementSet()
	{
		if(inBrakes)
		{
			int alreadySetElement=PlayerPrefs.GetInt("PlayerSetBrakes");
			if(alreadySetElement == elementIndex)		
			{
				elementSet=true;
			}
			else 
			{
				elementSet=false;
			}
		}
		
		if(inEngine)
		{
			int alreadySetElement=PlayerPrefs.GetInt("PlayerSetEngine");
			if(alreadySetElement == elementIndex)		
			{
				elementSet=true;
			}
			else 
			{
				elementSet=false;
			}
		}
		if(inWheels)
		{
			int alreadySetElement=PlayerPrefs.GetInt("PlayerSetWheels");
			if(alreadySetElement == elementIndex)		
			{
				elementSet=true;
			}
			else 
			{
				elementSet=false;
			}
		}

		if(inSuspension)
		{
			int alreadySetElement=PlayerPrefs.GetInt("PlayerSetSuspension");
			if(alreadySetElement == elementIndex)		
			{
				elementSet=true;
			}
			else 
			{
				elementSet=false;
			}
		}
		if(inHood)
		{
			int alreadySetElement=PlayerPrefs.GetInt("PlayerSetHood");
			if(alreadySetElement == elementIndex)		
			{
				elementSet=true;
			}
			else 
			{
				elementSet=false;
			}
		}		
	}
	/// <summary>
	/// Cycles to the next section (3 wraps to 0) and returns to its first item. setCurrentType has
	/// to run before the status checks so they read the new section's keys.
	/// </summary>
	private void NextType()
	{
		typeIndex++;
		if(partsTypes.Length<=typeIndex)
			typeIndex=0;
		elementIndex=0;
		setCurrentType();
		isElementBought();
		isElementSet();
	}
	
	/// <summary>
	/// NextType in reverse: section 0 wraps to the last one, 3.
	/// </summary>
	private void PrevType()
	{
		typeIndex--;
		if(typeIndex<=-1)
			typeIndex=partsTypes.Length-1;
		elementIndex=0;
		setCurrentType();
		isElementBought();
		isElementSet();
	}
	
	/// <summary>
	/// Maps typeIndex to the section flags: 0 brakes, 1 engine, 2 suspension, 3 body; any other
	/// value leaves the flags as they were.
	/// </summary>
	private void setCurrentType()
	{
		if(typeIndex==0)
		{
			inBrakes=true;
			inEngine=false;
			inSuspension=false;
			inHood=false;
		}
		if(typeIndex==1)
		{
			inBrakes=false;
			inEngine=true;
			inSuspension=false;
			inHood=false;
		}		
		if(typeIndex==2)
		{
			inBrakes=false;
			inEngine=false;
			inSuspension=true;
			inHood=false;
		}		
		if(typeIndex==3)
		{
			inBrakes=false;
			inEngine=false;
			inSuspension=false;
			inHood=true;
		}		
	}
}
