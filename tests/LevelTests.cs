/*
 * These tests check a level's rules end to end. This covers labels and filters set on load,
 * walking, jumping and gravity turns, pickups, hazards and death. It also covers what finishing
 * writes to the PlayerPrefsX arrays and to the score and achievement tables of GameCenterManager
 * and GooglePlayManager. Each test seeds the save inside Start's callback, after MainMenu has
 * created the save data, so Edit changes existing arrays. Index n of each level array belongs to
 * level n, and Insane levels write to arrays of their own.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void Job08_LevelStartSetsLabelsPillsFiltersAndRecording()
	{
		// With two attempts stored, the label shows the stored count plus one, "Attempt 3".
		// Everyplay being on starts a recording.
		Start("5", () => { PlayerPrefs.SetInt("IsEveryplayEnabled", 1); PlayerPrefs.SetInt("Level 5 attempts", 2); });
		Assert.Equal("Attempt 3", Get<UILabel>("AttemptLabel").text);
		Assert.Equal("5", Get<UILabel>("LevelLabel").text);
		Assert.Equal(5, Manager.levelNumber);
		// Distinct and then excluding null means the three pills must show three different,
		// non-null sprites.
		Assert.Equal(3, Enumerable.Range(1, 3).Select(i => Get<SpriteRenderer>("Pill" + i).sprite).Distinct().Count(s => s != null));
		// Assert.Same checks for the very array instance, so the low-quality list must be chosen,
		// not merely a copy with equal content.
		Assert.Same(Manager.cameraLQFilters, Manager.cameraFilters);
		Assert.True(Everyplay.IsRecording());
		Run("wait 0.3");
		Assert.NotEqual("", Get<UILabel>("CurrentTimeLabel").text);
		// The loop waits until the first tick lands. One tick then adds 0.1 s, to within 1e-4.
		float before = Manager.timeSpent;
		// A tick waits 0.1 s and counts 0.1 s.
		while (Manager.timeSpent == before) Run("wait 0.02");
		Near(0.1f, Manager.timeSpent - before, 1e-4f);
		// As in Job14, where one hit leaves one life, a single hit hides the second life icon.
		Player.HitPlayer();
		Assert.False(Get<UISprite>("Live2").enabled);
	}

	[Fact]
	public void FilterListFollowsQualityAndTutorialLevels()
	{
		// Level 2 is a tutorial level, with its own lists for high and low quality.
		Start("2", () => PlayerPrefs.SetInt("IsHighQuality", 1));
		Assert.Same(Manager.tutorialCameraFilters, Manager.cameraFilters);
		Start("2", () => PlayerPrefs.SetInt("IsHighQuality", 0));
		Assert.Same(Manager.tutorialLQCameraFilters, Manager.cameraFilters);
		Start("4_Insane", () => PlayerPrefs.SetInt("IsHighQuality", 1));
		Assert.Equal("4 Insane", Get<UILabel>("LevelLabel").text);
		// 4_Insane shows as "4 Insane", and its high-quality list holds these three filters in
		// this order.
		Assert.Equal(new[] { "CameraFilterPack_Blur_Focus", "CameraFilterPack_Distortion_Wave", "CameraFilterPack_Color_Invert" }, Manager.cameraFilters);
	}

	[Fact]
	public void Job09_WalkingMovesTurnsStopsAndPulls()
	{
		Start("5");
		// Walking right for 0.5 s ends between x = 2 and 3, facing right. The animator speed drops
		// to 0 within 0.3 s of release.
		Run("hold ButtonRight", "wait 0.5", "release ButtonRight");
		Assert.InRange(Find("Player").transform.position.x, 2f, 3f);
		Assert.True(Find("PlayerSprite").transform.localScale.x > 0);
		Run("wait 0.3");
		Assert.Equal(0f, Get<Animator>("PlayerSprite").GetFloat("Speed"));

		// Walking left flips the sprite and sets pulling. After 3.3 s in all, the player is at
		// about x = -9.4.
		Run("axis Horizontal -1", "wait 0.8");
		Assert.True(Find("PlayerSprite").transform.localScale.x < 0);
		Assert.True(Get<Animator>("PlayerSprite").GetBool("isPulling"));
		Run("wait 2.5");
		Near(-9.4f, Find("Player").transform.position.x, 0.1f);
	}

	[Fact]
	public void Job10_JumpOnlyFromTheGround()
	{
		Start("5");
		Run("hold ButtonJump", "release ButtonJump");
		Assert.Equal(new Vector2(0, 10), Get<Rigidbody2D>("Player").velocity);
		Assert.True(Get<AudioSource>("JumpSound").isPlaying);

		// Lifted to y = 4, the player is off the ground, so the jump press must leave the velocity
		// at (0, 10) rather than start a new jump.
		Find("Player").transform.position = new Vector3(0, 4, 0);
		Run("wait 0.1", "press Jump");
		Assert.Equal(new Vector2(0, 10), Get<Rigidbody2D>("Player").velocity);
	}

	[Fact]
	public void Job11_GravityChangeTurnsOntoTheSurfaceFound()
	{
		Start("5");
		// After 0.1 s the background is changing colour. By 0.5 s the player stands at 270 degrees
		// on the surface whose normal is (1, 0). The turn has used energy.
		Run("swipe left", "wait 0.1");
		Assert.True(Get<TileBGColorer>("BGTile").isChanging);
		Run("wait 0.4");
		Near(270f, Find("Player").transform.eulerAngles.z);
		Assert.Equal(new Vector2(1, 0), Player.myNormal);
		Assert.True(Get<AudioSource>("RotationSound").isPlaying);
		Run("wait 0.5");
		Assert.True(Player.energyAmount < Player.energyMaxAmount);

		// Turning to the left side from there gives 180 degrees and the normal (0, -1).
		Run("press TransformToLeftSide", "wait 0.5");
		Near(180f, Find("Player").transform.eulerAngles.z);
		Assert.Equal(new Vector2(0, -1), Player.myNormal);

		// A joystick release while a turn runs starts no second turn.
		Start("5");
		// The second joystickend falls inside the running turn. So a single turn to 270 degrees
		// results.
		Run("joystick -1 0", "joystickend", "wait 0.1", "joystickend", "wait 1");
		Near(270f, Find("Player").transform.eulerAngles.z);
		Assert.Equal(new Vector2(1, 0), Player.myNormal);
	}

	[Fact]
	public void TurnWithNoSurfaceFailsAndIsMutedWhileHeld()
	{
		// With swipes off, the rotate button is used. With no surface to turn to, the angle stays
		// 0 and the fail sound plays.
		Start("5", () => PlayerPrefs.SetInt("IsSwipesEnabled", 0));
		var failSound = Get<AudioSource>("RotationFailSound");
		Run("hold ButtonRotRight", "wait 0.05");
		Assert.Equal(0f, Find("Player").transform.eulerAngles.z);
		Assert.True(failSound.isPlaying);
		// The flag is cleared by hand so that any replay shows up. Holding the button plays the
		// sound once, and only a new press plays it again.
		failSound.isPlaying = false;
		Run("wait 0.2");
		Assert.False(failSound.isPlaying);
		Run("release ButtonRotRight", "hold ButtonRotRight", "wait 0.05");
		Assert.True(failSound.isPlaying);
		Assert.False(Player.isChangingGravity);
	}

	[Fact]
	public void Job12_BatteryAddsEnergyUpToTheMaximum()
	{
		Start("5");
		// Worked numbers: 100 plus one battery gives 101. The slider shows 101 / 9999, about
		// 0.0101.
		Player.energyAmount = 100;
		Run("enter Battery");
		Assert.Equal(101f, Player.energyAmount);
		Near(101f / 9999f, Get<UISlider>("EnergySlider").value, 1e-5f);
		Assert.False(Find("Battery"));
		Assert.True(Get<AudioSource>("PickupSound").isPlaying);
		// 101 + 5 = 106, and 106 + 9999 goes past the maximum, so the result is held at 9999.
		Run("send Player IncreaseEnergy 5");
		Run("send Player IncreaseEnergy 9999");
		Assert.Equal(9999f, Player.energyAmount);
	}

	[Fact]
	public void Job13_PillCountsUpdatesTheGuiAndPutsOnAFilter()
	{
		Start("5");
		// One pill gives one gold. The filter it names is added to the camera, and
		// GetComponent(string) finds it by class name.
		Run("enter Pill1", "wait 0.1");
		Assert.Equal(1, Manager.goldAmount);
		Assert.False(Find("Pill1"));
		Assert.Equal("1", Get<UILabel>("CurrentPillsLabel").text);
		Assert.True(Get<Animator>("PillsGUI").GetBool("IsPickedUp"));
		Assert.NotNull(Find("PlayerCamera").GetComponent(Get<UILabel>("FilterLabel").text));
		Assert.True(Get<TweenAlpha>("PillEffect").tweenFactor > 0);
	}

	[Fact]
	public void EachFilterIsDrawnAtMostOnce()
	{
		Start("5", () => PlayerPrefs.SetInt("IsHighQuality", 1));
		// In a high-quality level 5, three pills draw three different filters and empty the list.
		// At the end exactly one CameraFilterPack component remains on the camera.
		var drawn = new[] { "Pill1", "Pill2", "Pill3" }.Select(p => { Run("enter " + p); return Get<UILabel>("FilterLabel").text; }).ToList();
		Assert.Equal(3, drawn.Distinct().Count());
		Assert.Empty(Manager.cameraFilters);
		Assert.Single(Find("PlayerCamera").GetComponents<MonoBehaviour>(), c => c.GetType().Name.StartsWith("CameraFilterPack"));
	}

	[Fact]
	public void Job14_HazardsHurtAndDeathRestartsTheLevel()
	{
		Start("5");
		int ads = AdDisplayer.instance.shownCount;
		// The bullet takes lives from 2 to 1 and is destroyed on hit.
		Run("send GuardEnemy Attack", "enter EnemyBullet(Clone)");
		Assert.Equal(1, Player.lives);
		Assert.False(Find("EnemyBullet(Clone)"));
		Assert.False(Get<UISprite>("Live2").enabled);

		// The spikes then kill the player. This shows one ad, hides the last life icon and plays
		// the death sound.
		Run("enter Spikes");
		Assert.Equal(AdDisplayer.instance.shownCount, ads + 1);
		Assert.False(Get<UISprite>("Live1").enabled);
		Assert.True(Get<AudioSource>("DieSound").isPlaying);
		Run("wait 0.1");
		// The head is detached from the player at death. About 2.7 s later the level has
		// restarted, counting one attempt and showing "Attempt 2".
		Assert.True(Find("Head").activeSelf);
		Assert.Null(Find("Head").transform.parent);
		Run("wait 2.6");
		Assert.Equal(1, PlayerPrefs.GetInt("Level 5 attempts"));
		Assert.Equal("Attempt 2", Get<UILabel>("AttemptLabel").text);
	}

	[Fact]
	public void SpikesGiveImmunityAndRemovedAdsShowNone()
	{
		// With ads removed, the first spike hit bounces the player up at (0, 10). A second hit at
		// once does nothing. Only after 0.3 s does a hit take the last life, and no ad is counted.
		Start("5", () => PlayerPrefs.SetInt("IsAdsDisabled", 1));
		int ads = AdDisplayer.instance.shownCount;
		Run("enter Spikes");
		Assert.Equal(new Vector2(0, 10), Get<Rigidbody2D>("Player").velocity);
		Run("enter Spikes");
		Assert.Equal(1, Player.lives);
		Run("wait 0.3", "enter Spikes");
		Assert.Equal(0, Player.lives);
		Assert.Equal(ads, AdDisplayer.instance.shownCount);
	}

	[Fact]
	public void ElectroBulletMakesThePlayerFall()
	{
		// After the left turn, the electro bullet turns the player back so that up has no x part.
		// No life is lost.
		Start("5");
		Run("swipe left", "wait 1");
		Run("enter ElectroBullet(Clone)", "wait 0.5");
		Near(0f, Find("Player").transform.up.x);
		Assert.Equal(2, Player.lives);
	}

	[Fact]
	public void Job15_FinishSavesTheRunAndReportsIt()
	{
		Start("1", () => PlayerPrefs.SetInt("IsEveryplayEnabled", 1));
		// Finishing level 1 with three pills stores 3 stars at index 1 and sets index 2 to 0. It
		// also marks the plus flag and saves the run's time as the best.
		Run("enter Pill1", "enter Pill2", "enter Pill3", "enter Exit");
		Assert.Equal(3, PlayerPrefsX.GetIntArray("LevelData")[1]);
		Assert.Equal(0, PlayerPrefsX.GetIntArray("LevelData")[2]);
		Assert.True(PlayerPrefsX.GetBoolArray("LevelPlusData")[1]);
		Near(Manager.timeSpent, PlayerPrefsX.GetFloatArray("LevelPlayersBestTimeData")[1]);
		Assert.True(Find("HellButton").activeSelf);
		Assert.True(Find("APlusMark").activeSelf);
		Assert.Equal("Pills Picked: 3", Get<UILabel>("PillsPickedLabel").text);
		Assert.False(Find("Player").activeSelf);
		// The achievements are checked in this order. The pills score is the three pills taken.
		Assert.Equal(new[] { "Fast", "Furious", "Fast_and_Furious", "From_the_first_try" }, GameCenterManager.achievements.Keys);
		Assert.Equal(3f, GameCenterManager.scores["Pills_collection"]);
		Assert.Equal("1", Everyplay.metadata["Level"]);
		// The recording stops by 3.1 s after the finish.
		Run("wait 3.1");
		Assert.False(Everyplay.IsRecording());

		// After a restart the run is no longer the first try, so that achievement is not granted
		// again.
		GameCenterManager.achievements.Clear();
		Run("send GameManager RestartLevel", "wait 0.6", "enter Exit");
		Assert.DoesNotContain("From_the_first_try", GameCenterManager.achievements.Keys);
	}

	[Fact]
	public void FinishKeepsBestStarsAndTimesAndUnlocksOnlyFromLocked()
	{
		Start("5", () => {
			// Stored values: 3 stars for level 5, 2 for level 6 and a best time of 12.3. A faster
			// one-pill finish replaces the time but keeps the 3 stars. Level 6 stays at 2 rather
			// than being set to 0.
			Edit("LevelData", (int[] a) => { a[5] = 3; a[6] = 2; });
			Edit("LevelPlayersBestTimeData", (float[] a) => a[5] = 12.3f);
		});
		Run("enter Pill1", "enter Exit");
		float first = PlayerPrefsX.GetFloatArray("LevelPlayersBestTimeData")[5];
		Assert.True(first < 1f);
		Assert.Equal(new[] { 3, 2 }, PlayerPrefsX.GetIntArray("LevelData").Skip(5).Take(2));
		Assert.False(PlayerPrefsX.GetBoolArray("LevelPlusData")[5]);
		// The stars shown are this run's: one pill lights Star1 only.
		Run("wait 1.1");
		Assert.True(Find("Star1").activeSelf);
		Assert.False(Find("Star2").activeSelf);

		// The second run is slower than the first, so the saved best time stays as it was.
		Run("load 5", "wait 0.5", "enter Exit");
		Assert.Equal(first, PlayerPrefsX.GetFloatArray("LevelPlayersBestTimeData")[5]);
	}

	[Fact]
	public void PerfectRunNeedsThreePillsWithinPerfectTime()
	{
		Start("5");
		Run("enter Pill1", "enter Pill2", "enter Pill3");
		// Three pills taking 10.5 s miss the perfect run. So there is no plus flag, no hell button
		// and no Furious achievement.
		Manager.timeSpent = 10.5f;
		Run("enter Exit");
		Assert.False(PlayerPrefsX.GetBoolArray("LevelPlusData")[5]);
		Assert.False(Find("HellButton").activeSelf);
		Assert.DoesNotContain("Furious", GameCenterManager.achievements.Keys);
	}

	[Fact]
	public void InsaneLevelSavesToItsOwnArrays()
	{
		// An Insane finish writes only the Insane arrays. Index 5 of LevelData keeps -1.
		Start("5_Insane");
		Run("enter Pill1", "enter Pill2", "enter Pill3", "enter Exit");
		Assert.Equal(3, PlayerPrefsX.GetIntArray("LevelInsaneData")[5]);
		Assert.Equal(0, PlayerPrefsX.GetIntArray("LevelInsaneData")[6]);
		Assert.Equal(-1, PlayerPrefsX.GetIntArray("LevelData")[5]);
		Assert.True(PlayerPrefsX.GetBoolArray("LevelInsanePlusData")[5]);
		Assert.False(PlayerPrefsX.GetBoolArray("LevelPlusData")[5]);
		Assert.True(PlayerPrefsX.GetFloatArray("LevelInsanePlayersBestTimeData")[5] > 0);
		Assert.False(Find("HellButton").activeSelf);
	}

	[Fact]
	public void WorldTimeIsReportedOnlyWhenAllItsLevelsHaveATime()
	{
		// Worked total: levels 1 to 11 at 1.05 s each, plus this run's 1.05 s, gives 12 × 1.05 =
		// 12.6. Google Play gets it times 100, that is 1260.
		Start("12", () => Edit("LevelPlayersBestTimeData", (float[] a) => { for (int i = 1; i <= 11; i++) a[i] = 1.05f; a[13] = 5f; }));
		Manager.timeSpent = 1.05f;
		Run("enter Exit");
		Near(12.6f, GameCenterManager.scores["World_1_Time"], 0.001f);
		Assert.Equal(1260, SA_Singleton<GooglePlayManager>.instance.scores["leaderboard_world_1_time"]);

		// Finishing level 13, with only its own time set beyond world 1, reports no World_2_Time
		// score.
		Run("load 13", "enter Exit");
		Assert.False(GameCenterManager.scores.ContainsKey("World_2_Time"));
	}

	[Fact]
	public void RatingIsAskedOnceAfterLevelThree()
	{
		// Finishing level 3 asks for a rating once and stores WasAppRated = 1. The log is cleared
		// so that the second finish is judged on its own output.
		Start("3");
		Run("enter Exit");
		Assert.Equal(1, PlayerPrefs.GetInt("WasAppRated"));
		Assert.Contains("Like this game?", log.ToString());
		Run("load 3");
		log.GetStringBuilder().Clear();
		Run("enter Exit");
		Assert.DoesNotContain("Like this game?", log.ToString());
	}
}
