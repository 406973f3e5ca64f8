/*
 * Sets up and runs one play session from PlayerPrefs: the chosen level, vehicle index, free mode
 * and rickshaw-or-cargo choice. Start clears the result panels and keeps only the selected level.
 * It then either places a rickshaw at a random free position or places the level's vehicle at its
 * start, and points the camera at it. Other scripts report lost cargo, failure and arrival through
 * ResetTarget, GameOver and ShowGameComplete. End and pause screens drop Time.timeScale almost to
 * zero, and the button handlers restore it before loading a scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TruckGamePlay : MonoBehaviour
{
	public GameObject[] CarGoArray;
	public GameObject[] AutoArray;
	public GameObject[] TLevels;
	public int LevelNo; 
	public int Bus;
	/// <summary>
	/// Copy of the "lockFrom" PlayerPrefs key, read and advanced in FinalGameComplete.
	/// </summary>
	int lockFrom;
	public GameObject[] RickShaws;
	public GameObject SelectedRickShaw;

	public LevelInfoRickShaw[] Levels;
	public LevelInfoRickShaw SelectedLevelInfo;

	public GameObject GameCompleteController;
	public GameObject GameOverController;
	public Text ObjectiveText;
	public GameObject PausedController;
	public GameObject OutOfFuelController;
	public GameObject TimesUpController;

	public bool isRickShawDriveModeEnabled;

	public GameObject BlackOut;
	public AudioListener aListener;

	public SoundController GameSounds;
	public GameObject loading;

	public bool isArrowControll;
	public GameObject ArrowIcon;
	public GameObject SteeringIcon;
	public GameObject Arrow;
	public GameObject Steering;

	/// <summary>
	/// Number of cargo items on the selected asset; currenttarget starts equal to it and
	/// ResetTarget lowers it by one per item lost.
	/// </summary>
	public int maxtarget;
	public int currenttarget;
	public Text TargetText;


	public int earnedCoinCount;
	public Text EarnedCoinText;
	GameObject SelectedAssets;
	public GameObject targetController;
	public GameObject[] assetsIcon;
	public GameObject fLevelTCollider;

	public GameObject gameCompleteStars;
	public GameObject TimeObj;
	public GameObject GameDriveControlls;
	public GameObject cameraSelection;

	public GameObject AutoPassenger;

	public bool isCargoAuto;
	public bool isFreeMode;
	public GameObject timerControler;
	public GameObject pakingController;
	public GameObject HelpTextController;
	public GameObject MapController;

	public GameObject[] FreePositions;
	/// <summary>
	/// Stars earned this run, set by MangingStars and used by FinalGameComplete to light that many
	/// star icons.
	/// </summary>
	public int newStar;
	public void  Start ()
	{
		LevelNo = PlayerPrefs.GetInt("SelectedTask");
		Debug.Log("level no is "+LevelNo);
		Bus = PlayerPrefs.GetInt("SelectedBus");
		Debug.Log("selected bus index"+Bus);
		PlayerPrefs.SetInt("passenger",0);
		// Free mode forces the rickshaw type (1), so isCargoAuto below comes out false.
		if(PlayerPrefs.GetInt("isfree") == 1)
		{
			PlayerPrefs.SetInt("RickShawOrCargo",1);
			isFreeMode = true;
		}
		else
		{
			isFreeMode = false;
		}


		earnedCoinCount=0;
		loading.SetActive(false);
		Debug.Log("Rickshaw type"+PlayerPrefs.GetInt("RickShawOrCargo"));
		if(PlayerPrefs.GetInt("RickShawOrCargo") == 2)
		{
			isCargoAuto =true;
		}
		else
		{
			isCargoAuto =false;
		}
		
		isArrowControll = false;

		Arrow.SetActive(false);
		Steering.SetActive(true);
		ArrowIcon.SetActive(true);
		SteeringIcon.SetActive(false);
		targetController.SetActive(false);
		// The fLevelTCollider object is shown only on level 0.
		if(fLevelTCollider)
		{
			fLevelTCollider.SetActive(false);
			if(LevelNo==0)
			{
				fLevelTCollider.SetActive(true);
			}
		}

		// InitLevels sets SelectedLevelInfo, which InitRickShaw and initRickShawAssets read, so
		// this order matters.
		InitValues();
		InitLevels();//Activate level and Get SelectedLevel Info

		
		if(isFreeMode)
		{
			Debug.Log("in freee modee");
			InitFreeModeRickShaw();
			timerControler.SetActive(false);
			pakingController.SetActive(false);
			HelpTextController.SetActive(false);
			MapController.SetActive(false);
		}
		else
		{
			InitRickShaw();
			timerControler.SetActive(true);
			pakingController.SetActive(true);
			HelpTextController.SetActive(true);
			MapController.SetActive(true);

		}
		InitCameraSel();
		// InitRickShaw may have overwritten isCargoAuto from the level's TampoIndex, so this check
		// uses the level's choice.
		if(isCargoAuto && !isFreeMode)
		initRickShawAssets ();
	}

	public void InitFreeModeRickShaw()
	{
		// Group 0 (the rickshaws, which hold AutoArray) is kept whatever SelectedBus is; group 1 is
		// destroyed below.
		for(int i = 0; i< 4; i++)
		{
			Debug.Log("st is "+PlayerPrefs.GetInt("SelectedBus"));
			if(i == 0)
			{
				// The loop runs over CarGoArray's length but also indexes AutoArray, so AutoArray
				// needs at least as many entries.
				for(int k = 0; k< CarGoArray.Length; k++)
				{
					GameObject.Destroy(CarGoArray[k]);
					if(Bus == k)
					{
						AutoArray[Bus].SetActive(true);
						SelectedRickShaw = AutoArray[Bus];
					}
					else
					{
						AutoArray[k].SetActive(false);
						
					}
	
				}//end of 2nd for
				
				// Integer Range(0,10) returns 0 to 9, so FreePositions needs at least ten entries.
				int l = UnityEngine.Random.Range(0,10);
				SelectedRickShaw.transform.position =  FreePositions[l].transform.position;
				SelectedRickShaw.transform.rotation =  FreePositions[l].transform.rotation;

				Debug.Log("free position is"+l);
				if(!isCargoAuto)
				{
					// All three children are hidden, and AutoPassenger is left pointing at child
					// 2.
					for(int m =0; m<3 ; m++)
					{
						AutoPassenger = SelectedRickShaw.transform.GetChild(m).gameObject;
						AutoPassenger.SetActive(false);
					}
				}
			}
			else
			{
				if(i<2)
				{
					Debug.Log("Destory"+i);
					GameObject.Destroy(RickShaws[i]);
					RickShaws[i]=null;
				}
			}
		}//end of for
	}//end of function

	public void InitCameraSel()
	{
		// Hands the chosen vehicle's transform to the camera selector by message, so
		// SelectedRickShaw must already be set.
		cameraSelection.SendMessage("SelectedCamera",SelectedRickShaw.transform);
	}

	/// <summary>
	/// These input handlers forward to the active vehicle by message name.
	/// </summary>
	public void TgleGear()
	{
		SelectedRickShaw.SendMessage("ToggleGear");
	}
	
	public void RacePressed()
	{
		SelectedRickShaw.SendMessage("RaceDidPressed");
	}
	
	public void RaceUnPressed()
	{
		SelectedRickShaw.SendMessage("RaceDidUnPressed");
	}
	
	public void CameraSwitch()
	{
	}

	/// <summary>
	/// Toggles arrow and steering-wheel controls; each state shows the other mode's icon as the
	/// switch button.
	/// </summary>
	public void ControllSwitch()
	{
		if(!isArrowControll)
		{
			Arrow.SetActive(true);
			Steering.SetActive(false);
			ArrowIcon.SetActive(false);
			SteeringIcon.SetActive(true);
			isArrowControll = true;
		}
		else
		{
			Arrow.SetActive(false);
			Steering.SetActive(true);
			ArrowIcon.SetActive(true);
			SteeringIcon.SetActive(false);
			isArrowControll = false;


		}
	}


	/// <summary>
	/// Activates only the child of the vehicle's first child at selectedAssetsIndex, plus its icon,
	/// and sets the target count to that asset's child count. For example, an asset with 5 children
	/// shows "5 / 5". assetsIcon needs an entry for every asset child.
	/// </summary>
	public void initRickShawAssets()
	{
		Debug.Log("Assests ");
		GameObject AssetPart = SelectedRickShaw.transform.GetChild(0).gameObject;
		for(int i=0; i<AssetPart.transform.childCount ; i++)
		{
		
			if(i == SelectedLevelInfo.selectedAssetsIndex)
			{
				AssetPart.transform.GetChild(i).gameObject.SetActive(true);
				SelectedAssets = AssetPart.transform.GetChild(i).gameObject;
				
				assetsIcon[i].SetActive(true);
			}
			else
			{
				AssetPart.transform.GetChild(i).gameObject.SetActive(false);
				assetsIcon[i].SetActive(false);
			}
			
			
		}

		if(SelectedAssets)
		{
			Debug.Log("SelectedAssets");
			targetController.SetActive(true);
			maxtarget = SelectedAssets.transform.childCount;
			currenttarget = maxtarget;
			TargetText.text = currenttarget+" / "+maxtarget;
		}
		if(!isCargoAuto)
		{
			targetController.SetActive(false);
		}

	}
	/// <summary>
	/// Called once per lost cargo item; when the count reaches zero, for example going from 1 to 0,
	/// the text shows "0 / max" and the game ends.
	/// </summary>
	public void ResetTarget()
	{

		currenttarget--;
		
		if(currenttarget>0)
		{
			TargetText.text = currenttarget+" / "+maxtarget;
			
		}
		else
		{
			TargetText.text = currenttarget+" / "+maxtarget;
			
			GameOver();
		}
	}

	public void SelectingVehicle(int index)
	{

	}

	/// <summary>
	/// Keeps RickShaws[TampoIndex] and destroys the others. Index 0 selects a rickshaw: cargo
	/// vehicles are destroyed and AutoArray[Bus] kept. Any other index selects cargo: rickshaws are
	/// destroyed and CarGoArray[Bus] kept. isCargoAuto follows this choice, not the PlayerPrefs
	/// value.
	/// </summary>
	public void InitRickShaw()
	{

		for(int i = 0; i<RickShaws.Length; i++)
		{
			if(i == SelectedLevelInfo.TampoIndex)
			{

				
				if(i==0)
				{
					isCargoAuto =false;

					for(int k = 0; k< CarGoArray.Length; k++)
					{
						GameObject.Destroy(CarGoArray[k]);
						if(Bus == k)
						{
							AutoArray[Bus].SetActive(true);
							SelectedRickShaw = AutoArray[Bus];
						}
						else
						{
							AutoArray[k].SetActive(false);
							
						}
						
					}//end of 1st for
				}
				else
				{
					isCargoAuto = true;

					for(int k = 0; k< AutoArray.Length; k++)
					{
						GameObject.Destroy(AutoArray[k]);	
						if(Bus == k)
						{
							CarGoArray[Bus].SetActive(true);
							SelectedRickShaw = CarGoArray[Bus];
						}
						else
						{
							CarGoArray[k].SetActive(false);
							
						}

					}//end of second for
				}

				MapController.SendMessage("fun",SelectedRickShaw);

				// All three passenger children start hidden; AutoPassenger keeps the one at
				// selectedPassengerIndex so the pickup and drop-off stops can toggle it later.
				if(!isCargoAuto)
				{
					for(int l =0; l<3 ; l++)
					{
						if(l == SelectedLevelInfo.selectedPassengerIndex)
						{
							AutoPassenger = SelectedRickShaw.transform.GetChild(l).gameObject;
							AutoPassenger.SetActive(false);
						}
						else
						{
							SelectedRickShaw.transform.GetChild(l).gameObject.SetActive(false);
						}
					}
				}
				SelectedRickShaw.transform.position = SelectedLevelInfo.RickShawPosition.transform.position;
				SelectedRickShaw.transform.rotation = SelectedLevelInfo.RickShawPosition.transform.rotation;
			}
			else
			{
				GameObject.Destroy(RickShaws[i]);
				RickShaws[i]=null;
			}
		}
	}

	public void DisSelectingVehicle()
	{
		InvokeRepeating("Stoppingehicle",0.1f,0.1f);
	}
	
	public void Stoppingehicle()
	{

	}
	public void InitValues()
	{
		TimesUpController.SetActive(false);
		OutOfFuelController.SetActive(false);
		GameOverController.SetActive(false);
		GameCompleteController.SetActive(false);
		PausedController.SetActive(false);
		isRickShawDriveModeEnabled = false;
	}

	/// <summary>
	/// Keeps only TLevels[LevelNo] and destroys the rest, nulling their slots; a LevelNo outside
	/// the array destroys them all.
	/// </summary>
	public void ManageLevels()
	{

		for(int i = 0; i<TLevels.Length; i++)
		{
			if(i == LevelNo)
			{
				TLevels[i].SetActive(true);
			}
			else
			{
				GameObject.Destroy(TLevels[i]);
				TLevels[i] = null;
			}
		}


	}
	public void InitLevels()
	{
		ManageLevels();

		// Free mode leaves SelectedLevelInfo unset and starts no timer.
		if(!isFreeMode)
		{
			SelectedLevelInfo = Levels[LevelNo];
			ObjectiveText.text = SelectedLevelInfo.LHelpText; 

			// The timer starts two seconds in, receiving the level's LTime by message.
			Invoke("StartTimer",2);
		}
		
	}

	public void StartTimer()
	{
		TimeObj.SendMessage("StartTimer",SelectedLevelInfo.LTime);
	}
	public void initPlayerPosition(GameObject player)
	{
		if(SelectedLevelInfo!=null && player)
		{
			
		}
	}

	/// <summary>
	/// MangingStars runs immediately, so newStar is set before FinalGameComplete reads it half a
	/// second later.
	/// </summary>
	public void ShowGameComplete()
	{
		Invoke("FinalGameComplete",0.5f);
		MangingStars();

	}

	/// <summary>
	/// Rates the run by the share of cargo left. Rickshaw runs always give 3 stars and 300 coins.
	/// For cargo runs, 100% gives 3 stars and 200 coins, 50 to under 100 gives 2 and 150, and above
	/// 0 to under 50 gives 1 and 100. For example, 3 of 4 items left is 75%, which gives 2 stars
	/// and 150 coins. Coins are always added to the saved total, while the saved star count only
	/// ever rises.
	/// </summary>
	public void MangingStars()
	{
		string sLevel = "Star"+LevelNo;

		float percent = (float)currenttarget/maxtarget*100;
		Debug.Log("percent" + percent);
		int oldScore = PlayerPrefs.GetInt(sLevel);
		if(!isCargoAuto)
		{
			newStar = 3;
			earnedCoinCount=300;
		}
		else if(percent==100)
		{
			newStar = 3;
					earnedCoinCount=200;

		}
		else if(percent>=50 && percent<100)
		{
			newStar= 2; 
			earnedCoinCount=150;
		}
		else if(percent>0 && percent<50)
		{
			newStar=1;
			earnedCoinCount=100;
		}
		EarnedCoinText.text = earnedCoinCount.ToString();
		PlayerPrefs.SetInt("BusTotalCoins",earnedCoinCount+PlayerPrefs.GetInt("BusTotalCoins"));
		if( oldScore < newStar)
		{
			PlayerPrefs.SetInt(sLevel,newStar);
		}
	}

	public void FinalGameComplete()
	{
		PlayerPrefs.SetInt("passenger",0);
	GameObject.Find("AdInitializer").SendMessage("ShowGameCompleteScreenAddNonStatic");
		lockFrom = PlayerPrefs.GetInt("lockFrom");
		Debug.Log("LevelNo "+LevelNo);
		// The next level unlocks only when this level is at or past the unlock point and below 9,
		// so replaying an earlier level unlocks nothing.
		if(lockFrom<=LevelNo && (LevelNo<9))
		{
			lockFrom +=1;
			PlayerPrefs.SetInt("lockFrom",lockFrom);
			Debug.Log("lockFrom ++ ");

		}
		
		
		Debug.Log("lockFrom "+PlayerPrefs.GetInt("lockFrom"));
		GameCompleteController.SetActive(true);
		for(int i = 0; i < 3; i++)
		{
			gameCompleteStars.transform.GetChild(i).gameObject.SetActive(false);
		}
		
		// All three star icons were cleared above; only the first newStar of them are lit.
		for(int i =0; i<newStar ; i++)
		{
			gameCompleteStars.transform.GetChild(i).gameObject.SetActive(true);
		}
		// A timeScale near zero all but stops gameplay and physics behind the panel; the button
		// handlers set it back to 1.
		Time.timeScale = 0.01F;
	}
	
	public void GameOver()
	{
		GameOverController.SetActive(true);
	GameObject.Find("AdInitializer").SendMessage("ShowGameFaillScreenAddNonStatic");
		Time.timeScale = 0.000001F;
	}
	
	public void OutOfFuel()
	{
		OutOfFuelController.SetActive(true);
	GameObject.Find("AdInitializer").SendMessage("ShowGameFaillScreenAddNonStatic");
		Time.timeScale = 0.000001F;
	}
	
	public void TimesUp()
	{
		TimesUpController.SetActive(true);
	GameObject.Find("AdInitializer").SendMessage("ShowGameFaillScreenAddNonStatic");
		Time.timeScale = 0.000001F;
	} 
	
	public void  PausedClick (){
		GameSounds.ButtonAudioSource.Play();
		if(isFreeMode) GameObject.Find("AdInitializer").SendMessage("ShowGameCompleteScreenAddNonStatic");
		Time.timeScale = 0.0001F;
		PausedController.SetActive(true);
	}

	public void  ResumedClick (){
		GameSounds.ButtonAudioSource.Play();
		Time.timeScale = 1;
		PausedController.SetActive(false);
	}
	
	public void  RestartClick ()
	{
		loading.SetActive(true);
		GameSounds.ButtonAudioSource.Play();

		// timeScale is reset before loading because it carries over into the next scene.
		Time.timeScale = 1;
		Application.LoadLevel("TruckGamePlay");
	}
	
	/// <summary>
	/// Advances the saved SelectedTask, capped at 9, and reloads the gameplay scene so Start reads
	/// the new level.
	/// </summary>
	public void NextClick()
	{
		loading.SetActive(true);
		GameSounds.ButtonAudioSource.Play();

		Time.timeScale = 1;
		LevelNo++;
		if(LevelNo > 9)
		{
			LevelNo = 9;
		}
		PlayerPrefs.SetInt("SelectedTask",LevelNo);
		Application.LoadLevel("TruckGamePlay");
	}
	
	public void  HomeClick (){
		loading.SetActive(true);
		GameSounds.ButtonAudioSource.Play();

		Time.timeScale = 1;
		Application.LoadLevel("ZMainMenu");
		GameObject.Find("AdInitializer").SendMessage("ShowBackToMainMenuScreenAddNonStatic");
	}

}
