using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from empty PlayerPrefs, plays the example's scenes through its
/// commands, and reads what the game logged.</summary>
public abstract class GameTest
{
	static GameTest() { Scenes.Register(); }

	protected readonly StringWriter log = new StringWriter();

	protected GameTest()
	{
		Console.SetOut(log);
		PlayerPrefs.DeleteAll();
		EngineHost.Axes.Clear();
		Everyplay.StopRecording();
		GameCenterManager.achievements.Clear();
		GameCenterManager.scores.Clear();
		SA_Singleton<GooglePlayManager>.instance.achievements.Clear();
		SA_Singleton<GooglePlayManager>.instance.scores.Clear();
	}

	/// <summary>Loads MainMenu first, as the game does, so that the save data exists; then the
	/// save is edited and the scene loaded.</summary>
	protected static void Start(string scene, Action save = null)
	{
		Run("load MainMenu");
		save?.Invoke();
		Run("load " + scene);
	}

	protected static void Run(params string[] lines) { foreach (var line in lines) Host.Run(line); }
	protected static GameObject Find(string name) { return Host.Find(name); }
	protected static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
	protected static GameManager Manager { get { return Get<GameManager>("GameManager"); } }
	protected static My2DGravityController Player { get { return Get<My2DGravityController>("Player"); } }

	protected static void Edit(string key, Action<int[]> edit) { var a = PlayerPrefsX.GetIntArray(key); edit(a); PlayerPrefsX.SetIntArray(key, a); }
	protected static void Edit(string key, Action<float[]> edit) { var a = PlayerPrefsX.GetFloatArray(key); edit(a); PlayerPrefsX.SetFloatArray(key, a); }
	protected static void Edit(string key, Action<bool[]> edit) { var a = PlayerPrefsX.GetBoolArray(key); edit(a); PlayerPrefsX.SetBoolArray(key, a); }

	protected static void Near(float expected, float actual, float tolerance = 0.01f) { Assert.InRange(actual, expected - tolerance, expected + tolerance); }
}
