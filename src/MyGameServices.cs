/*
 * Reports end-of-level results to both GameCenterManager and GooglePlayManager. CheckOnLevelEnd
 * reads saved best times and pill counts from PlayerPrefsX arrays. It submits a world time only
 * when all twelve levels of the current world have a time, and it unlocks speed and first-try
 * achievements. Level numbers come from the scene name and are grouped twelve to a world.
 */
using UnityEngine;


public class MyGameServices : MonoBehaviour {
	void Start() {
		GameCenterManager.init();


	}

	public void CheckOnLevelEnd() {

		Debug.Log ("LevelEnded");
		Debug.Log ("Level number: " + GetLevelNumber().ToString());

		float totalTime = CalculateTotalTime();
		Debug.Log ("Total time: " + totalTime.ToString());

		// -1 means some level in the world has no saved time.
		if (totalTime != -1f) {
			Debug.Log ("Cur leaderboard: " + GetCurWorldLeaderboard());
			SubmitNewScore(totalTime, GetCurWorldLeaderboard());
		}

		SubmitNewScore(GetTotalPillsScore(), "Pills_collection");

		// The thresholds nest, so a 5 s run unlocks all three.
		if (GameManager.Instance.timeSpent < 20f) {
			UnlockAchievment("Fast", 100f);
			UnlockAndroidAchievment("achievement_fast", 100f);
		}

		if (GameManager.Instance.timeSpent < 10f) {
			UnlockAchievment("Furious", 100f);
			UnlockAndroidAchievment("achievement_furious", 100f);
		}

		if (GameManager.Instance.timeSpent < 6f) {
			UnlockAchievment("Fast_and_Furious", 100f);
			UnlockAndroidAchievment("achievement_fast_and_furious", 100f);
		}

		if(PlayerPrefs.GetInt("Level " + Application.loadedLevelName + " attempts") == 1) {
			UnlockAchievment("From_the_first_try", 100f);
			UnlockAndroidAchievment("YOUR_FIRST_TRY_ACHIEVEMENT_ID", 100f);
		}

	}

	public void UnlockAchievment(string achievmentID, float percents) {
		GameCenterManager.SubmitAchievement(percents, achievmentID);
	}

	public void UnlockAndroidAchievment(string achievmentID, float percents) {
		SA_Singleton<GooglePlayManager>.instance.UnlockAchievement(achievmentID);
	}

	public float CalculateTotalTime() {
		int worldNum = GetCurWorld();

		float totalTime = 0f;

		float[] timeArr = PlayerPrefsX.GetFloatArray("LevelPlayersBestTimeData");

		// World 1 covers indexes 13 through 24, and any zero time returns -1 at once.
		for (int i = worldNum * 12 + 1; i <= (worldNum + 1) * 12; i++) {
			Debug.Log ("Level number: " + i);
			if (timeArr[i] == 0f) {
				Debug.Log ("Level not finished: " + i);
				return -1f;
			}
			totalTime += timeArr[i];
		}

		return totalTime;
	}

	static int GetLevelNumber() {
		int levelNumber = 0;
		string cleanedLvlName = Application.loadedLevelName;

		if (Application.loadedLevelName.Contains ("Insane")) {
			// For example, "5_Insane" becomes "5". A name that does not parse gives 0.
			cleanedLvlName = cleanedLvlName.Replace ("_Insane", string.Empty);
		}

		int.TryParse (cleanedLvlName, out levelNumber);

		return levelNumber;
	}

	public int GetCurWorld() {
		int curLvlNumber = GetLevelNumber();
		// Multiples of 12 end a world: level 12 is world 0, and levels 13 through 24 are world 1.
		if ((curLvlNumber % 12) == 0) {
			return (curLvlNumber / 12 - 1);
		} else {
			return (curLvlNumber / 12);
		}
	}

	public string GetCurWorldLeaderboard() {
		int curWorld = GetCurWorld();

		Debug.Log ("World number" + curWorld);

		if (curWorld == 0) {
			return "World_1_Time";
		} else if (curWorld == 1) {
			return "World_2_Time";
		} else if (curWorld == 2) {
			return "World_3_Time";
		} else {
			// Worlds past the third have no leaderboard, and SubmitNewScore ignores null.
			return null;
		}
	}

	public void SubmitNewScore(float score, string leaderboard) {

		if (leaderboard == null) {
			return;
		}

		Debug.Log ("leaderboard: " + score);

		GameCenterManager.ReportScore(score, leaderboard);
		switch(leaderboard) {
		case "Pills_collection":
			Debug.Log ("reported pc");
			SA_Singleton<GooglePlayManager>.instance.SubmitScore("leaderboard_pills_collection", (long)score);
			break;
		case "World_1_Time":
			Debug.Log ("reported w1t");
			// Time boards get hundredths as a whole number, so 83.456 s becomes 8345. The pill
			// count is sent unscaled.
			SA_Singleton<GooglePlayManager>.instance.SubmitScore("leaderboard_world_1_time", (long)(score * 100));
			break;
		case "World_2_Time":
			Debug.Log ("reported w2t");
			SA_Singleton<GooglePlayManager>.instance.SubmitScore("leaderboard_world_2_time", (long)(score * 100));
			break;
		case "World_3_Time":
			Debug.Log ("reported w3t");
			SA_Singleton<GooglePlayManager>.instance.SubmitScore("leaderboard_world_3_time", (long)(score * 100));
			break;
		}

	}

	public float GetTotalPillsScore() {
		int[] colArr = PlayerPrefsX.GetIntArray("LevelData");

		float sum = 0;
		foreach (int i in colArr)
		{
			// Only positive entries are summed.
			if (i > 0)
			sum += i;
		}
		return sum;
	}

}
