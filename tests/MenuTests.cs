/*
 * Tests of the main menu scene, driven through the base class's scripted Run commands, with save
 * data changed by Edit between scene loads. The first load writes 200-entry arrays per mode;
 * reloading then re-reads those arrays into pill achievements, level buttons and settings widgets.
 * Later tests check camera moves, page turns, stored settings, Google Play connection and the
 * remove-ads purchase paths.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void Job01_FirstRunCreatesSaveDataAndAwardsPillAchievements()
	{
		Run("load MainMenu");
		var levels = PlayerPrefsX.GetIntArray("LevelData");
		Assert.Equal(200, levels.Length);
		// Entries 0 and 1 start at 0 while every later entry is -1; Job03 shows that 0 is an
		// unlocked level with no stars and -1 is a locked level.
		Assert.Equal(new[] { 0, 0, -1 }, levels.Take(3));
		Assert.All(levels.Skip(2), v => Assert.Equal(-1, v));
		Assert.All(PlayerPrefsX.GetIntArray("LevelInsaneData"), v => Assert.Equal(-1, v));
		Assert.Equal(new float[200], PlayerPrefsX.GetFloatArray("LevelPlayersBestTimeData"));
		Assert.Equal(new float[200], PlayerPrefsX.GetFloatArray("LevelInsanePlayersBestTimeData"));
		Assert.Equal(new bool[200], PlayerPrefsX.GetBoolArray("LevelPlusData"));
		Assert.Equal(new bool[200], PlayerPrefsX.GetBoolArray("LevelInsanePlusData"));
		Assert.Empty(GameCenterManager.achievements);

		// The fresh save gets no achievements, so the second load is what reacts to edited data:
		// 36 levels at 3 pills in both modes give 216 pills.
		Edit("LevelData", (int[] a) => { for (int i = 1; i <= 36; i++) a[i] = 3; });
		Edit("LevelInsaneData", (int[] a) => { for (int i = 1; i <= 36; i++) a[i] = 3; });
		Run("load MainMenu");
		Assert.Equal(new[] { "10_Pills_For_Some_Skills", "50_Pills_Are_For_Reals", "100_Pills_Is_Ideal", "Eat_Them_All" }, GameCenterManager.achievements.Keys);
		Assert.Contains("achievement_eat_them_all", SA_Singleton<GooglePlayManager>.instance.achievements);
	}

	[Fact]
	public void PillTotalCountsPositiveEntriesOfBothModes()
	{
		Run("load MainMenu");
		// Sixteen levels at 3 pills is 48, and the insane entry adds 2 for a total of 50. The -1
		// entries are left out, since adding them would make the sum negative.
		Edit("LevelData", (int[] a) => { for (int i = 1; i <= 16; i++) a[i] = 3; });
		Edit("LevelInsaneData", (int[] a) => a[1] = 2);
		Run("load MainMenu");
		// A total of exactly 50 earns the second key but not the 100 one, so pill values are
		// summed rather than levels counted.
		Assert.Equal(new[] { "10_Pills_For_Some_Skills", "50_Pills_Are_For_Reals" }, GameCenterManager.achievements.Keys);
	}

	[Fact]
	public void Job02_MenuCameraMovesBetweenStartAndLevels()
	{
		// The 0.6 second wait lets the camera move finish before its position is read.
		Run("load MainMenu", "send GUIController MoveToLevels", "wait 0.6");
		Assert.Equal(new Vector3(20, 0, 0), Find("MenuCamera").transform.position);
		Assert.True(Get<GUIController>("GUIController").isInLevelsSection);
		Run("send GUIController MoveToStart", "wait 0.6");
		Assert.Equal(Vector3.zero, Find("MenuCamera").transform.position);
	}

	[Fact]
	public void Job03_LevelButtonsShowSavedRatingAndLoadUnlockedLevels()
	{
		Run("load MainMenu");
		// Level 14 gets 0, which unlocks it with no stars, while level 15 keeps -1 and stays
		// locked.
		Edit("LevelData", (int[] a) => { a[13] = 2; a[14] = 0; });
		Edit("LevelPlusData", (bool[] a) => a[13] = true);
		Edit("LevelInsaneData", (int[] a) => a[13] = 3);
		Run("load MainMenu");
		Assert.Equal("13", Get<UILabel>("Level13.Label").text);
		Assert.True(Find("Level13.Star2").activeSelf);
		Assert.False(Find("Level13.Star3").activeSelf);
		Assert.True(Find("Level13.APlus").activeSelf);
		Assert.False(Find("Level14.Star1").activeSelf);
		Assert.False(Find("Level14.Lock").activeSelf);
		Assert.True(Find("Level15.Lock").activeSelf);

		Run("send HellLevelsButton OnClick");
		Assert.True(Find("Level13_Insane.Star3").activeSelf);
		Assert.False(Find("Level13_Insane.Lock").activeSelf);
		Assert.True(Find("Level14_Insane.Lock").activeSelf);

		// Clicking a locked insane level keeps MainMenu loaded and never starts the fade, so the
		// panel alpha stays 0.
		Run("send Level14_Insane OnClick", "wait 1.1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		var panel = Get<UISprite>("TransitionPanel");
		Assert.Equal(0f, panel.alpha);
		Run("send Level13_Insane OnClick", "wait 1.1");
		Assert.Equal(1f, panel.alpha);
		Assert.Equal("13_Insane", Application.loadedLevelName);
	}

	[Fact]
	public void Job04_LevelPagesTurnWithoutOverlapAndFocusTheFirstLevel()
	{
		// Next Page is pressed before entering the levels section, and the scroll bar stays at 0.
		Run("load MainMenu", "press Next Page", "wait 0.5");
		Assert.Equal(0f, Get<UIScrollBar>("LevelsScrollBar").value);

		// Both presses come with no wait between them. One PrevPage click then takes 0.5 back to
		// 0, so the second press added nothing while the first turn was running.
		Run("send GUIController MoveToLevels", "press Next Page", "press Next Page", "wait 0.5");
		Assert.Equal(0.5f, Get<UIScrollBar>("LevelsScrollBar").value);
		Assert.Same(Find("Level1"), UICamera.selectedObject);
		Run("send PrevPageButton OnClick", "wait 0.5");
		Assert.Equal(0f, Get<UIScrollBar>("LevelsScrollBar").value);

		Run("press Show Hell Levels");
		Assert.True(Find("InsaneLevels").activeSelf);
		Assert.False(Find("NormalLevels").activeSelf);
		Run("press Show Normal Levels");
		Assert.True(Find("NormalLevels").activeSelf);
	}

	[Fact]
	public void Job05_SettingsStartWithDefaultsAndFollowTheControls()
	{
		Run("load MainMenu", "wait 0.6");
		// These are the defaults a first load writes: sound on, Everyplay off and swipe controls.
		Assert.Equal(1, PlayerPrefs.GetInt("SoundVolume"));
		Assert.Equal(0, PlayerPrefs.GetInt("IsEveryplayEnabled"));
		Assert.Equal(1, PlayerPrefs.GetInt("IsSwipesEnabled"));
		Assert.Equal("SWIPES", Get<UILabel>("ControlsLabel").text);
		Assert.False(Get<CameraFilterPack_TV_ARCADE>("MenuCamera").enabled);
		Assert.Equal(1f, Get<UISprite>("FirstLaunchMessage").alpha);

		// Each click flips one setting and stores it at once; the quality popup also turns on the
		// camera's arcade filter.
		Run("send SoundToggle OnClick", "send EveryplayToggle OnClick", "send ControlsPopup OnClick", "send QualityPopup OnClick");
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("SoundVolume"));
		Assert.Equal(1, PlayerPrefs.GetInt("IsEveryplayEnabled"));
		Assert.Equal(0, PlayerPrefs.GetInt("IsSwipesEnabled"));
		Assert.Equal(1, PlayerPrefs.GetInt("IsHighQuality"));
		Assert.True(Get<CameraFilterPack_TV_ARCADE>("MenuCamera").enabled);

		// After reloading, the stored values are read back, and the first-launch message stays
		// hidden from the second load on.
		Run("load MainMenu", "wait 0.6");
		Assert.Equal("BUTTONS", Get<UILabel>("ControlsLabel").text);
		Assert.True(Get<UIToggle>("EveryplayToggle").value);
		Assert.Equal(0f, Get<UISprite>("FirstLaunchMessage").alpha);
	}

	[Fact]
	public void Job06_GameServicesScreensConnectGooglePlayAndRememberIt()
	{
		GooglePlayConnection.state = GPConnectionState.STATE_DISCONNECTED;
		// Opening leaderboards while disconnected connects Google Play and stores the
		// WasConnectedToGP flag.
		Run("load MainMenu", "send Settings ShowLeaderboardsUI");
		Assert.Equal(1, PlayerPrefs.GetInt("WasConnectedToGP"));
		Assert.Contains("Game Center: leaderboards shown", log.ToString());
		Assert.Contains("Google Play: leaderboards shown", log.ToString());
		Run("send Settings ShowAchievmentsUI");
		Assert.Contains("Google Play: achievements shown", log.ToString());

		// With the flag stored, a load in the initialised state connects without any button press.
		GooglePlayConnection.state = GPConnectionState.STATE_INITIALISED;
		Run("load MainMenu");
		Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
	}

	[Fact]
	public void Job07_RemoveAdsStaysUnpaidUnlessTheStoreAnswersPaid()
	{
		// Neither store answers these requests, so ads stay enabled.
		Run("load MainMenu", "send Settings RemoveAds", "send Settings RestoreAds");
		Assert.Equal(0, PlayerPrefs.GetInt("IsAdsDisabled"));
		Assert.Contains("Android message: Product Purchase Failed", log.ToString());
		Assert.Contains("iOS store: restore asked", log.ToString());

		IOSInAppPurchaseManager.instance.FinishTransaction(new IOSStoreKitResponse { productIdentifier = "Remove_ads", state = InAppPurchaseState.Purchased });
		Assert.Equal(1, PlayerPrefs.GetInt("IsAdsDisabled"));
		// The flag is cleared so the Android path below must set it again by itself; its SKU is
		// lower case, unlike the iOS product id.
		PlayerPrefs.SetInt("IsAdsDisabled", 0);
		AndroidInAppPurchaseManager.FinishPurchase(new BillingResult { response = 0, purchase = new GooglePurchaseTemplate { SKU = "remove_ads" } });
		Assert.Equal(1, PlayerPrefs.GetInt("IsAdsDisabled"));
	}
}
