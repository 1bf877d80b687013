// Stand-in for the mobile game services (Game Center and Google Play Games): a sign-in and
// scores service that is not rebuilt. It logs what it is asked and keeps the scores and
// achievements it is given, so that a run can show them.
using System.Collections.Generic;
using UnityEngine;

public abstract class SA_Singleton<T> where T : new()
{
	public static readonly T instance = new T();
}

public static class GameCenterManager
{
	public static readonly Dictionary<string, float> achievements = new Dictionary<string, float>(), scores = new Dictionary<string, float>();
	public static void init() { Debug.Log("Game Center: init"); }
	public static void SubmitAchievement(float percent, string achievementId) { achievements[achievementId] = percent; Debug.Log("Game Center: achievement " + achievementId + " " + percent + "%"); }
	public static void ReportScore(float score, string leaderboardId) { scores[leaderboardId] = score; Debug.Log("Game Center: score " + score + " on " + leaderboardId); }
	public static void ShowLeaderboards() { Debug.Log("Game Center: leaderboards shown"); }
	public static void ShowAchievements() { Debug.Log("Game Center: achievements shown"); }
}

public enum GPConnectionState { STATE_UNCONFIGURED, STATE_INITIALISED, STATE_CONNECTING, STATE_CONNECTED, STATE_DISCONNECTED }

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	public static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;
	public void connect() { Debug.Log("Google Play: connect"); state = GPConnectionState.STATE_CONNECTED; }
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	public readonly List<string> achievements = new List<string>();
	public readonly Dictionary<string, long> scores = new Dictionary<string, long>();
	public void UnlockAchievement(string achievementId) { achievements.Add(achievementId); Debug.Log("Google Play: achievement " + achievementId); }
	public void SubmitScore(string leaderboardId, long score) { scores[leaderboardId] = score; Debug.Log("Google Play: score " + score + " on " + leaderboardId); }
	public void ShowLeaderBoardsUI() { Debug.Log("Google Play: leaderboards shown"); }
	public void ShowAchievementsUI() { Debug.Log("Google Play: achievements shown"); }
}
