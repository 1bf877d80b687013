/*
 * Sets up saved progress and moves the menu camera between the start and levels views. Awake caps
 * the frame rate at 60, then writes a 200-entry default for each saved array that is empty, saving
 * after each one. After that it totals collected pills to unlock achievements. The pill total
 * reads LevelData and LevelInsaneData, so their defaults must exist before CalculateCollectedPills
 * runs. MoveToStart and MoveToLevels both restart the one camera tween toward a different target.
 */
using UnityEngine;

public class GUIController : MonoBehaviour {

	public static bool isDeveloper = false;
	
	public Transform startTransform;
	public Transform levelsTransform;
	public TweenTransform cameraTween;
	public MyGameServices myGameServices;
	public bool isInLevelsSection;

	void Awake() {
		Application.targetFrameRate = 60;
		
		// GetInt returns 0 for a missing key, so this is true only on the first run, when the flag
		// is set to 1.
		if (PlayerPrefs.GetInt ("isNotFirstLoad") == 0) {
			PlayerPrefs.SetInt ("isNotFirstLoad", 1);
			PlayerPrefs.Save ();
		}

		// initializing first time data
		// if LevelData is empty, initialize it
		if (PlayerPrefsX.GetIntArray ("LevelData").Length == 0) {
			// Entries 0 and 1 start at 0 and the rest at -1; CalculateCollectedPills counts only
			// values above 0, so neither 0 nor -1 adds to the total.
			int [] arrLevelsData = new int [200];   // 200 levels = 200 element array

			arrLevelsData [0] = 0;
			arrLevelsData [1] = 0;

			for (int i = 2; i < arrLevelsData.Length; ++i) {
				arrLevelsData [i] = -1;
			}
			
			PlayerPrefsX.SetIntArray ("LevelData", arrLevelsData);
			PlayerPrefs.Save ();
		}

		// if LevelPlayersBestTimeData is empty, initialize it
		if (PlayerPrefsX.GetFloatArray("LevelPlayersBestTimeData").Length == 0) {
			float [] arrLevelPlayersBestTimesData = new float [200];	// 200 levels = 200 element array

			for (int i = 0; i < arrLevelPlayersBestTimesData.Length; ++i) {
				arrLevelPlayersBestTimesData [i] = 0;
			}

			PlayerPrefsX.SetFloatArray ("LevelPlayersBestTimeData", arrLevelPlayersBestTimesData);
			PlayerPrefs.Save ();
		}

		
		// if LevelPlusData is empty, initialize it
		if (PlayerPrefsX.GetBoolArray("LevelPlusData").Length == 0) {
			bool [] arrLevelPlusData = new bool [200];	// 200 levels = 200 element array

			for (int i = 0; i < arrLevelPlusData.Length; ++i) {
				arrLevelPlusData[i] = false;
			}
			
			PlayerPrefsX.SetBoolArray ("LevelPlusData", arrLevelPlusData);
			PlayerPrefs.Save ();
		}

		// if LevelInsanePlusData is empty, initialize it
		if (PlayerPrefsX.GetBoolArray("LevelInsanePlusData").Length == 0) {
			bool [] arrLevelInsanePlusData = new bool [200];	// 200 levels = 200 element array
			
			for (int i = 0; i < arrLevelInsanePlusData.Length; ++i) {
				arrLevelInsanePlusData[i] = false;
			}
			
			PlayerPrefsX.SetBoolArray ("LevelInsanePlusData", arrLevelInsanePlusData);
			PlayerPrefs.Save ();
		}

		// if LevelInsanePlayersBestTimeData is empty, initialize it
		if (PlayerPrefsX.GetFloatArray("LevelInsanePlayersBestTimeData").Length == 0) {
			float [] arrLevelInsanePlayersBestTimesData = new float [200];	// 200 levels = 200 element array
			
			for (int i = 0; i < arrLevelInsanePlayersBestTimesData.Length; ++i) {
				arrLevelInsanePlayersBestTimesData [i] = 0;
			}
			
			PlayerPrefsX.SetFloatArray ("LevelInsanePlayersBestTimeData", arrLevelInsanePlayersBestTimesData);
			PlayerPrefs.Save ();
		}

		// Unlike LevelData, every insane entry starts at -1, including the first two.
		if (PlayerPrefsX.GetIntArray ("LevelInsaneData").Length == 0) {
			int [] arrLevelInsaneData = new int [200];   // 200 levels = 200 element array
			
			for (int i = 0; i < arrLevelInsaneData.Length; ++i) {
				arrLevelInsaneData [i] = -1;
			}
			
			PlayerPrefsX.SetIntArray ("LevelInsaneData", arrLevelInsaneData);
			PlayerPrefs.Save ();
		}

		// Runs after the defaults above, so both pill arrays are present.
		CalculateCollectedPills ();
	}

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void MoveToStart () {
		// The tween is reset before its ends are set, so each call restarts the move from the
		// camera's own transform toward startTransform.
		cameraTween.ResetToBeginning ();
		cameraTween.from = cameraTween.gameObject.transform;
		cameraTween.to = startTransform;
		cameraTween.PlayForward ();
	}

	public void MoveToLevels () {
		// Only this method sets isInLevelsSection; MoveToStart leaves it as it is.
		isInLevelsSection = true;

		cameraTween.ResetToBeginning ();
		cameraTween.from = cameraTween.gameObject.transform;
		cameraTween.to = levelsTransform;
		cameraTween.PlayForward ();
	}

	public void CalculateCollectedPills () {
		int collectedPills = 0;
		// Adds every positive entry from the normal and insane arrays; for example, LevelData
		// starting {3, 2, -1, ...} with all insane entries at -1 gives 5.
		int[] arrLevelData = PlayerPrefsX.GetIntArray ("LevelData");
		for (int i = 0; i < arrLevelData.Length; ++i) {
			if (arrLevelData[i] > 0) {
				collectedPills += arrLevelData[i];
			}
		}
		
		arrLevelData = PlayerPrefsX.GetIntArray ("LevelInsaneData");
		for (int i = 0; i < arrLevelData.Length; ++i) {
			if (arrLevelData[i] > 0) {
				collectedPills += arrLevelData[i];
			}
		}

		// Each threshold is checked separately, so a total of 120 unlocks the 10, 50 and 100 tiers
		// but not 216, and it does so again on every call.
		if (collectedPills >= 10) {
			// Each tier sends both the UnlockAchievment and the UnlockAndroidAchievment call with
			// a progress of 100.
			myGameServices.UnlockAchievment ("10_Pills_For_Some_Skills", 100.0f);
			myGameServices.UnlockAndroidAchievment("achievement_10_pills_for_some_skills", 100.0f);
			Debug.Log ("10 collected");
		}
		
		if (collectedPills >= 50) {
			myGameServices.UnlockAchievment ("50_Pills_Are_For_Reals", 100.0f);
			myGameServices.UnlockAndroidAchievment("achievement_50_pills_are_for_reals", 100.0f);
			Debug.Log ("50 collected");
		}
		
		if (collectedPills >= 100) {
			myGameServices.UnlockAchievment ("100_Pills_Is_Ideal", 100.0f);
			myGameServices.UnlockAndroidAchievment("achievement_100_pills_is_ideal", 100.0f);
			Debug.Log ("100 collected");
		}
		
		if (collectedPills >= 216) {
			myGameServices.UnlockAchievment ("Eat_Them_All", 100.0f);
			myGameServices.UnlockAndroidAchievment("achievement_eat_them_all", 100.0f);
			Debug.Log ("216 collected");
		}
	}
}
