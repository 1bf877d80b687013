/*
 * Runs one level scene. Start wires the gravity controller's energy and hit-point events to the
 * HUD, starts the timer coroutine and picks the camera filter list by quality setting and level
 * number. Pill pickups call ChangeFilter and PillPickupGUIAction, and the exit trigger runs
 * FinishLevel. FinishLevel saves the best pill count, best time and A-plus flag into PlayerPrefs
 * arrays indexed by level number, and unlocks the next level. Restart, menu, next-level and insane
 * navigation all go through StartLevelTransition, and attempts are counted per scene name in
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameManager: MonoBehaviour
{
	public static GameManager Instance 
	{
		// Creates a GameObject carrying a new GameManager when none is registered yet. Awake
		// registers the scene's own instance, so callers get that one once its Awake has run.
		get{return instance ?? (instance = new GameObject("GameManager").AddComponent<GameManager>()); } 
	}
    /// <summary>
    /// Suffix stripped from the scene name in FinishLevel to get the numeric level index.
    /// </summary>
    string insaneLevelEnding = "_Insane";
    /// <summary>
    /// Shared by Instance and Awake; whichever sets it first wins.
    /// </summary>
    private static GameManager instance;

    public UISlider energySlider;
    public My2DGravityController gravityController;
    public UISprite firstLive;
    public UISprite secondLive;
    public UILabel lblTime;
    public UILabel lblBestTime;
    public UILabel lblJewels;
    public UILabel lblLevel;
    public UILabel lblCurTime;
    public UILabel lblCurPills;
    public GameObject gameOnPanel;
    public GameObject gameFinishedPanel;
    public GameObject transitionPanel;
    public GameObject firstStar;
    public GameObject secondStar;
    public GameObject thirdStar;
    public GameObject touchControls;
    public GameObject aPlusMark;
    public GameObject helperPanel;
    public GameObject bGoToHell;
    public List<TileColorer> tcList;
    public Camera playerCcamera;
    public int goldAmount;
    public string levelName;
    public Sprite[] bgSprites;
    public Sprite[] goldSprites;
    public float timeSpent;
    public float perfectTime = 10;
    public int levelNumber = 1;
    public UILabel attemptCounterLabel;

    public string prevCameraFilterName;
    public List<string> cameraFilters;
    public List<string> tutorialCameraFilters;
    public List<string> cameraLQFilters;
    public List<string> tutorialLQCameraFilters;
    public GameObject PillEffect;
    public TweenAlpha pillEffectAlpha;
    public TweenScale pillEffectScale;
    public MyGameServices myGameServices;
    public UILabel filterName;
    public EveryplayEnabler everyplayHelper;
    public Animator pillsGUIAnimator;

    
    void Awake() {
        // Only the first registered instance is kept; a later GameManager leaves the static field
        // as it is.
        if (instance == null) {
            instance = this;
        }
    }
    
    public void ChangeFilter()
    {
        // Removes the camera component added by the previous call, looked up by its recorded type
        // name.
        if ( prevCameraFilterName != string.Empty )
        {
            Destroy(playerCcamera.gameObject.GetComponent(prevCameraFilterName));
        }

        if (cameraFilters.Count != 0)
        {
            string curFilter = cameraFilters[Random.Range(0, cameraFilters.Count)];
            // Removing the picked name means each filter appears at most once per scene. Once the
            // list is empty, a call still strips the last filter and adds none, so with three
            // names the fourth pill leaves the camera unfiltered. Start may point this field at a
            // tutorial or LQ list, and in that case that list shrinks too.
            cameraFilters.Remove(curFilter);
            // The string must resolve through Type.GetType to a component type for AddComponent to
            // work.
            playerCcamera.gameObject.AddComponent(System.Type.GetType(curFilter));
            prevCameraFilterName = curFilter;
            filterName.text = curFilter;
        }
        // The pickup flash tweens restart from their beginning on every call, whether or not a
        // filter was changed.
        pillEffectAlpha.ResetToBeginning();
        pillEffectScale.ResetToBeginning();
        pillEffectAlpha.PlayForward();
        pillEffectScale.PlayForward();
    }


	// Use this for initialization
	void Start ()
	{
        // Drops the ASCII filter entry from all four lists before any of them can be chosen.
        cameraFilters.Remove("CameraFilterPack_FX_Ascii");
        tutorialCameraFilters.Remove("CameraFilterPack_FX_Ascii");
        cameraLQFilters.Remove("CameraFilterPack_FX_Ascii");
        tutorialLQCameraFilters.Remove("CameraFilterPack_FX_Ascii");

        Application.targetFrameRate = 60;
        AudioListener.volume = PlayerPrefs.GetInt("SoundVolume");

        // Shows the attempt about to be played, the stored count plus one: 4 stored attempts
        // display "Attempt 5".
        attemptCounterLabel.text = "Attempt " + (PlayerPrefs.GetInt("Level " + Application.loadedLevelName + " attempts") + 1);

        gameOnPanel.GetComponent<TweenAlpha>().PlayReverse();
        // These handlers keep the energy slider and life icons in step with the gravity
        // controller's state.
        gravityController.EnergyConsumptionStartEvent += StartEnergyConsumption;
        gravityController.EnergyConsumptionEndEvent += StopEnergyConsumption;
        gravityController.EnergyConstantChangeEvent += UpdateEnergyGUI;
        gravityController.HitPointsChangeEvent += UpdateHealthGUI;
        lblLevel.text = Application.loadedLevelName.Replace("_"," ");
        StartCoroutine(TimeCounter());
        touchControls = GameObject.Find("EasyTouch");
        tcList = new List<TileColorer>(FindObjectsOfType<TileColorer>());
    	// Expects at least three PickableGold objects in the scene; the first three found each get
    	// their own sprite.
    	PickableGold[] goldPickables = FindObjectsOfType<PickableGold>();
    	goldPickables[0].GetComponent<SpriteRenderer>().sprite = goldSprites[0];
    	goldPickables[1].GetComponent<SpriteRenderer>().sprite = goldSprites[1];
    	goldPickables[2].GetComponent<SpriteRenderer>().sprite = goldSprites[2];

        string curLevelName = Application.loadedLevelName;
        if (Application.loadedLevelName.Contains("Insane"))
        {
            // "5_Insane" becomes "5". A name that doesn't parse leaves levelNumber at 0, which
            // counts as a low level below.
            curLevelName = curLevelName.Replace("_Insane", string.Empty);
        }

        int.TryParse(curLevelName, out levelNumber);

        if (PlayerPrefs.GetInt("IsEveryplayEnabled") == 1) {
            Everyplay.StartRecording();
        }

        // Low quality swaps in the LQ list, then levels below 4 override either choice with the
        // matching tutorial list.
        if (PlayerPrefs.GetInt("IsHighQuality") == 1) {
            Debug.Log("HQ");
        } else {
            cameraFilters = cameraLQFilters;
        }

        if (levelNumber < 4) {
            Debug.Log("Low level");
            if (PlayerPrefs.GetInt("IsHighQuality") == 1) {
                cameraFilters = tutorialCameraFilters;
            } else {
                cameraFilters = tutorialLQCameraFilters;
            }
        }

	}

    void Update()
    {
    }

    IEnumerator TimeCounter()
    {
        while (true)
        {
            // Adds 0.1 per wait instead of measuring elapsed time, so the value counts ticks.
            // WaitForSeconds uses scaled time, so the counter halts while Time.timeScale is 0.
            timeSpent+= 0.1f;
            lblCurTime.text = string.Format("{0:0.0}",timeSpent);
            yield return new WaitForSeconds(0.1f);
        }
    }

    public void RestartLevel()
    {
        IncrementAttempt();
        // Resets the time scale first because the transition waits in scaled time and would not
        // finish while paused.
        Time.timeScale = 1;
        StartCoroutine(StartLevelTransition(Application.loadedLevelName));
    }

    public void GoToMenu()
    {
        StartCoroutine(StartLevelTransition("MainMenu"));
    }

    public void StartEnergyConsumption()
    {
        // Started by name so that the string overload of StopCoroutine in StopEnergyConsumption
        // can stop it.
        StartCoroutine("EnergyConsumeCoroutine");
    }

    public void StopEnergyConsumption()
    {
        StopCoroutine("EnergyConsumeCoroutine");
    }

    IEnumerator EnergyConsumeCoroutine()
    {
        // Refreshes the slider every frame and ends by itself once energy is no longer above 0.
        while (gravityController.energyAmount > 0)
        {
            energySlider.value = gravityController.energyAmount/gravityController.energyMaxAmount;
            yield return new WaitForSeconds(0);
        }

    }

    void UpdateEnergyGUI()
	{
		energySlider.value = gravityController.energyAmount/gravityController.energyMaxAmount;
	}
	
	void UpdateHealthGUI()
	{
		// Only 0, 1 or 2 lives change the icons; any other count leaves them as they are.
		switch (gravityController.lives)
		{
		case 0:
			firstLive.enabled = false;
			secondLive.enabled = false;
			break;
		case 1:
			firstLive.enabled = true;
			secondLive.enabled = false;
			break;
		case 2:
			firstLive.enabled = true;
			secondLive.enabled = true;
			break;
		default:
			break;
		}
	}

    public void IncrementAttempt()
    {
        // The key includes the scene name, so normal and insane variants keep separate counts.
        int curAttempt = PlayerPrefs.GetInt("Level " + Application.loadedLevelName + " attempts");
        curAttempt++;
        PlayerPrefs.SetInt("Level " + Application.loadedLevelName + " attempts",curAttempt);
        PlayerPrefs.Save();
    }

    public IEnumerator FinishLevel()
    {
        // Shows the rate prompt on level 3 and sets WasAppRated before showing it, so later
        // finishes skip it.
        if (Application.loadedLevelName == "3") {
            if (PlayerPrefs.GetInt("WasAppRated") == 0) {
                PlayerPrefs.SetInt("WasAppRated",1);
                var rate = IOSRateUsPopUp.Create("Like this game?", "Please rate to support future updates!");
                rate.OnComplete += onRatePopUpClose;
                AndroidRateUsPopUp.Create("Like this game?", "Please rate to support future updates!", "https://play.google.com/store/apps/details?id=com.example.Pills4Skills");
                Debug.Log("Rating");
            }
        }

        // The recording's level metadata drops the insane suffix from the label, and the
        // difficulty is stored separately.
        Everyplay.SetMetadata("Level",lblLevel.text.Replace(" Insane",string.Empty));
        Everyplay.SetMetadata("Time",timeSpent.ToString("0.00"));
        Everyplay.SetMetadata("Rating",goldAmount);
        Everyplay.SetMetadata("Difficulty",lblLevel.text.Contains("Insane") ? "Insane" : "Normal");
        IncrementAttempt();
    	// Insane scenes read and write their own set of three PlayerPrefs arrays.
    	string levelPrefsName = (Application.loadedLevelName).Contains("_Insane") ? "LevelInsaneData" : "LevelData";
		string levelPrefsTimeData = (Application.loadedLevelName).Contains("_Insane") ? "LevelInsanePlayersBestTimeData" : "LevelPlayersBestTimeData";
		string LevelPrefsPlusData = (Application.loadedLevelName).Contains("_Insane") ? "LevelInsanePlusData" : "LevelPlusData";

        touchControls.SetActive(false);
        lblJewels.text = "Pills Picked: " + goldAmount;
        lblTime.text = string.Format("{0:0.##}",timeSpent) + " sec";
        // Detaching the camera keeps it in the scene once the player object is deactivated below.
        // Its rotation tween endpoints are shifted by the player's current rotation.
        playerCcamera.transform.parent = null;
        playerCcamera.GetComponent<TweenRotation>().from += gravityController.transform.rotation.eulerAngles;
        playerCcamera.GetComponent<TweenRotation>().to += gravityController.transform.rotation.eulerAngles;

        Instantiate(gravityController.spawnEffect,gravityController.transform.position,Quaternion.identity);
        gravityController.gameObject.SetActive(false);

        gameOnPanel.GetComponent<TweenAlpha>().PlayForward();
        gameFinishedPanel.SetActive(true);

		// Indexed by level number, so the array must hold at least levelNumber + 2 entries.
		int[] levelData = PlayerPrefsX.GetIntArray(levelPrefsName);

		int levelNumber = 0;
		int.TryParse(Application.loadedLevelName.Replace(insaneLevelEnding,string.Empty), out levelNumber);
		
		// Keeps the best pill count: a stored 1 and a run of 2 stores 2, while a lower run keeps
		// the old value.
		if (levelData[levelNumber] < goldAmount) {
			levelData[levelNumber] = goldAmount;
		}

		// -1 marks a locked level. Finishing level 5 sets index 6 from -1 to 0, which unlocks it
		// without overwriting an existing score there.
		if ( levelData[levelNumber + 1] == -1)
		{
			levelData[levelNumber + 1] = 0;
		}
		
		PlayerPrefsX.SetIntArray(levelPrefsName, levelData);


		float[] levelTimeData = PlayerPrefsX.GetFloatArray(levelPrefsTimeData);

		// 0 means no time has been recorded yet, so the first finish stores its time; later
		// finishes store only a lower one.
		if (levelTimeData[levelNumber] == 0) {
			levelTimeData[levelNumber] = timeSpent;
		} else if (levelTimeData[levelNumber] > timeSpent) {
			levelTimeData[levelNumber] = timeSpent;
		}
		
		PlayerPrefsX.SetFloatArray(levelPrefsTimeData, levelTimeData);
		lblBestTime.text = string.Format("{0:0.##}",levelTimeData[levelNumber]) + " sec";


		bool[] levelPlusData = PlayerPrefsX.GetBoolArray(LevelPrefsPlusData);
        
        // A-plus needs at most perfectTime seconds and at least 3 pills, so with perfectTime 10 a
        // 9.8 s run with 3 pills qualifies. The flag is only set here, never cleared, and the
        // normal A-plus unlocks the insane variant in the level menu.
        if ( timeSpent <= perfectTime && goldAmount >= 3)
        {
            levelPlusData[levelNumber] = true;
            aPlusMark.SetActive(true);
            
            // The button to the insane variant appears only when finishing a normal level.
            if ( !Application.loadedLevelName.Contains("Insane"))
            {
                bGoToHell.SetActive(true);
            }
        }
        PlayerPrefsX.SetBoolArray(LevelPrefsPlusData, levelPlusData);

        myGameServices.CheckOnLevelEnd();

        // Stars appear one second after the results panel; a pill count above 3 leaves them
        // unchanged.
        yield return new WaitForSeconds(1);

        if (goldAmount == 0) {
            firstStar.SetActive(false);
            secondStar.SetActive(false);
            thirdStar.SetActive(false);
        } else
            if (goldAmount == 1) {
                firstStar.SetActive(true);
                secondStar.SetActive(false);
                thirdStar.SetActive(false);
            } else
                if (goldAmount == 2) {
                    firstStar.SetActive(true);
                    secondStar.SetActive(true);
                    thirdStar.SetActive(false);
                } else
                    if (goldAmount == 3) {
                        firstStar.SetActive(true);
                        secondStar.SetActive(true);
                        thirdStar.SetActive(true);
                    }
        // Recording continues two seconds past the star reveal before it stops.
        yield return new WaitForSeconds(2);
        if (Everyplay.IsRecording()) {
            Everyplay.StopRecording();
        }
    }

    void onRatePopUpClose(IOSDialogResult result)
    {
        if( result == IOSDialogResult.RATED )
            Debug.Log( "Rate button pressed" );
        else if( result == IOSDialogResult.REMIND )
            Debug.Log( "Remind button pressed" );
        else if( result == IOSDialogResult.DECLINED )
            Debug.Log( "Decline button pressed" );
    }
	
	public void GoToNextLevel()
	{
        var lvlNumber = 0;
        var lvlName = Application.loadedLevelName;

        if (Application.loadedLevelName.Contains("Insane"))
        {
            lvlName = lvlName.Replace("_Insane", string.Empty);
            Debug.Log("Contains");
        }

        Debug.Log(lvlName);

        // "5_Insane" gives 6 and loads normal level "6"; an unparsable name gives 0 and loads "1".
        int.TryParse(lvlName, out lvlNumber);
        lvlNumber++;
        StartCoroutine(StartLevelTransition(lvlNumber.ToString()));
	}

    public void GoToHellLevel()
    {
        StartCoroutine(StartLevelTransition(Application.loadedLevelName + "_Insane"));
    }

    IEnumerator StartLevelTransition(string levelName)
    {
        // Stops any recording before the scene changes, then hides the HUD and touch controls and
        // plays the transition panel's alpha tween in reverse. The load happens after half a
        // second of scaled time.
        if(Everyplay.IsRecording()) {
            Everyplay.StopRecording();
        }
        gameOnPanel.SetActive(false);
        gameFinishedPanel.SetActive(false);
        touchControls.SetActive(false);
        transitionPanel.GetComponent<TweenAlpha>().PlayReverse();
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel(levelName);
    }

    public void OpenEveryplay() {
        // Sharing is offered only for a recording in progress, which is stopped first; otherwise
        // the helper shows its message.
        if (Everyplay.IsRecording()) {
            Everyplay.StopRecording();
            Everyplay.ShowSharingModal();
        } else {
            everyplayHelper.ShowEPMessage();
        }
    }

    public void PillPickupGUIAction() {
    	// Shows goldAmount as it is at call time and fires the pickup animation trigger.
    	lblCurPills.text = goldAmount.ToString();
    	pillsGUIAnimator.SetTrigger("IsPickedUp");
    }
}
