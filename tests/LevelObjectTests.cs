/*
 * These tests check the example's level objects through the host's text commands. Each test loads
 * a level with Start, then drives it with lines such as enter, leave, send, press, swipe and wait.
 * It then reads scene objects by name, their components, PlayerPrefs and the captured log. Waits
 * are sized to land midway through a tween or timer, or after it or after a deferred load, so that
 * either a partial value or a finished state can be asserted. Objects are looked up by name,
 * including instantiated ones named with "(Clone)", so a renamed object changes which object a
 * check reads.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelObjectTests : GameTest
{
	[Fact]
	public void Job16_AfterALevelEachWayOutLoadsItsScene()
	{
		Start("7_Insane");
		var panel = Get<UISprite>("TransitionPanel");
		// The 0.6 s wait covers the transition panel fading to full alpha and the level load,
		// which only happens at the end of a frame. Going next from 7_Insane lands on the plain
		// level 8.
		Run("send GameManager GoToNextLevel", "wait 0.6");
		Assert.Equal(1f, panel.alpha);
		Assert.Equal("8", Application.loadedLevelName);
		// Going to hell adds "_Insane" to the current level's name: from 8 it loads 8_Insane.
		Run("send GameManager GoToHellLevel", "wait 0.6");
		Assert.Equal("8_Insane", Application.loadedLevelName);
		// A restart reloads the same scene and counts one attempt under that level's own key,
		// "Level 8_Insane attempts".
		Run("press Restart Level", "wait 0.6");
		Assert.Equal("8_Insane", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("Level 8_Insane attempts"));
		Run("press Return to main menu", "wait 0.6");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// Pressing R in a level brings back MainMenu within 0.1 s, shorter than the transition
		// waits above.
		Run("load 8", "key R", "wait 0.1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void Job17_EveryplayButtonSharesTheRecordingOrAsksToEnableIt()
	{
		Start("5");
		Assert.Equal(0f, Get<UISprite>("EveryplayMessage").alpha);
		// While Everyplay is off, opening it shows the prompt at alpha 1. Enabling it stores 1 and
		// hides the prompt again.
		Run("send GameManager OpenEveryplay", "wait 0.6");
		Assert.Equal(1f, Get<UISprite>("EveryplayMessage").alpha);
		Run("send EveryplayHelper EnableEP", "wait 0.6");
		Assert.Equal(1, PlayerPrefs.GetInt("IsEveryplayEnabled"));
		Assert.Equal(0f, Get<UISprite>("EveryplayMessage").alpha);

		// After the reload with Everyplay on, opening it stops the recording and logs the sharing
		// modal, with no prompt in between.
		Run("load 5", "send GameManager OpenEveryplay");
		Assert.False(Everyplay.IsRecording());
		Assert.Contains("Everyplay: sharing modal shown", log.ToString());
		Run("send EveryplayHelper DisableEP");
		Assert.Equal(0, PlayerPrefs.GetInt("IsEveryplayEnabled"));
	}

	[Fact]
	public void Job18_SharingPostsAScreenshotWithTheLevelName()
	{
		Start("5_Insane");
		Run("send Sharing TwitterShare", "send Sharing FacebookShare");
		// The level name's underscore becomes a space. The screenshot size comes from Screen's
		// fixed 1280 by 720.
		Assert.Matches("Twitter post: .*level \"5 Insane\".*\\[1280x720 screenshot\\]", log.ToString());
		Assert.Matches("Facebook post: .*level \"5 Insane\"", log.ToString());
	}

	[Fact]
	public void Job19_KeyOpensItsDoor()
	{
		Start("5");
		Run("enter Key");
		// Assert.False takes the GameObject through Unity's implicit bool, which is false both for
		// null and for a destroyed object. So this passes whether the name is no longer found or
		// the object found has been destroyed.
		Assert.False(Find("Key"));
		Assert.False(Find("ClosedDoor"));
		Assert.True(Get<BoxCollider2D>("OpenedDoor").enabled);
	}

	[Fact]
	public void Job20_PressureButtonHidesItsObstacleWhileAnythingStandsOnIt()
	{
		Start("5");
		// After two entries and one exit something still stands on the button, so the obstacle
		// stays inactive. Only the second exit brings it back.
		Run("enter PressureButton", "enter PressureButton", "leave PressureButton");
		Assert.False(Find("Obstacle").activeSelf);
		Run("leave PressureButton");
		Assert.True(Find("Obstacle").activeSelf);
	}

	[Fact]
	public void Job21_DeadZoneTurnsToTheFloorAndBlocksChanges()
	{
		Start("5");
		// A left swipe alone gives 270 degrees, as in the gravity test. Inside the dead zone the
		// player is turned back to 0 and further swipes do nothing. Outside it, the same swipe
		// gives 270 again.
		Run("swipe left", "wait 0.5", "enter DeadZone", "wait 0.5");
		Near(0f, Find("Player").transform.eulerAngles.z);
		Run("swipe left", "wait 0.5");
		Near(0f, Find("Player").transform.eulerAngles.z);
		Run("leave DeadZone", "swipe left", "wait 0.5");
		Near(270f, Find("Player").transform.eulerAngles.z);
	}

	[Fact]
	public void Job22_MovingPlatformTweensAndCarriesThePlayer()
	{
		Start("5");
		var platform = Find("MovingPlatform");
		Assert.Null(platform.transform.parent);
		// The player is parented to the platform on entry. At 0.3 s the platform is still at its
		// start, x = 3. At 1.6 s it is between 4 and 6, with the player 3 units behind it. By 2.6
		// s it has reached 7.
		Run("enter MovingPlatform", "wait 0.3");
		Assert.Same(platform.transform, Find("Player").transform.parent);
		Assert.Equal(3f, platform.transform.position.x);
		Run("wait 1.3");
		Assert.InRange(platform.transform.position.x, 4f, 6f);
		Near(platform.transform.position.x - 3f, Find("Player").transform.position.x);
		Run("wait 1");
		Assert.Equal(7f, platform.transform.position.x);
		// The parent setter keeps the lossy scale. So a player scale of exactly one after leaving
		// shows that riding the platform left no scale behind.
		Run("leave MovingPlatform");
		Assert.Null(Find("Player").transform.parent);
		Assert.Equal(Vector3.one, Find("Player").transform.localScale);

		// Once the player has turned, entering the platform no longer parents the player.
		Run("swipe left", "enter MovingPlatform");
		Assert.Null(Find("Player").transform.parent);
	}

	[Fact]
	public void Job23_FadingTileFadesOutAndGoes()
	{
		Start("5");
		// At 0.25 s the fade is midway, with alpha between 0.3 and 0.7. By 0.55 s the tile has
		// been destroyed.
		Run("enter FadingTile", "wait 0.25");
		Assert.InRange(Get<EasySprite_HSV>("FadingTile")._Alpha, 0.3f, 0.7f);
		Run("wait 0.3");
		Assert.False(Find("FadingTile"));
	}

	[Fact]
	public void Job24_EnemiesPatrolAimShootAndDie()
	{
		Start("5");
		Assert.Equal(new Vector2(-5, 0), Get<Rigidbody2D>("Enemy").velocity);
		Assert.True(Find("Enemy").transform.localScale.x < 0);
		Assert.True(Get<Animator>("Enemy").GetBool("isPatrolling"));
		// Worked angle: Atan2(-1, -1.5) is about -146.3 degrees. Subtracting 180 and adding 360
		// gives about 33.7, the eye's expected z angle.
		Near(Mathf.Atan2(-1, -1.5f) * Mathf.Rad2Deg - 180 + 360, Find("GuardEnemyEye").transform.eulerAngles.z, 0.1f);
		// Several sight clones can exist, so the last one listed is the one that must sit at the
		// eye.
		var sight = EngineHost.Objects.Where(g => g.name == "EnemySight(Clone)").Last();
		Assert.Equal(Find("GuardEnemyEye").transform.position, sight.transform.position);

		Run("send GuardEnemy Attack");
		var v = Get<Rigidbody2D>("EnemyBullet(Clone)").velocity;
		Assert.True(v.x < 0 && v.y < 0);
		Run("send Player Attack");
		Assert.Equal(EnemyState.Dead, Get<SimpleEnemy>("GuardEnemy").enemyState);
		Assert.False(Get<Collider2D>("GuardEnemy").enabled);

		// One second after the guard dies, an electro bullet flies left at 10 units per second.
		// The count is two both at 3 s and at 6.1 s.
		Run("wait 1");
		Assert.Equal(new Vector2(-10, 0), Get<Rigidbody2D>("ElectroBullet(Clone)").velocity);
		Run("wait 2");
		Assert.Equal(2, EngineHost.Objects.Count(g => g.name == "ElectroBullet(Clone)"));
		Run("wait 3.1");
		Assert.Equal(2, EngineHost.Objects.Count(g => g.name == "ElectroBullet(Clone)"));
	}

	[Fact]
	public void Job25_ControlsFollowTheSwipesSetting()
	{
		Start("5");
		// Swipes are on by default, so the rotate buttons and the touch helper start inactive. The
		// second Start turns swipes off through the saved flag and checks the opposite set.
		Assert.False(Find("ButtonRotLeft").activeSelf);
		Assert.True(Player.isSwipesEnabled);
		Assert.True(Find("SwipeHelper").activeSelf);
		Assert.False(Find("TouchHelper").activeSelf);
		Run("enter TutorialSign", "wait 0.6");
		Assert.Equal(1f, Get<UISprite>("SwipeDialog(Clone)").alpha);
		Run("leave TutorialSign", "wait 0.6");
		Assert.Equal(0f, Get<UISprite>("SwipeDialog(Clone)").alpha);

		Start("5", () => PlayerPrefs.SetInt("IsSwipesEnabled", 0));
		Assert.True(Find("ButtonRotLeft").activeSelf);
		Assert.False(Player.isSwipesEnabled);
		Assert.True(Find("TouchHelper").activeSelf);
		Assert.NotNull(Find("Dialog(Clone)"));
	}

	[Fact]
	public void Job26_GamepadZoomsAndHidesTheTouchControls()
	{
		Start("5");
		Run("press ZoomOut");
		// Holding ZoomOut sets the orthographic size to 10, and lifting it gives back 5.
		Assert.Equal(10f, Get<Camera>("PlayerCamera").orthographicSize);
		Run("lift ZoomOut");
		Assert.Equal(5f, Get<Camera>("PlayerCamera").orthographicSize);
		// Any axis input hides EasyTouch. No SendMessage along the way may lack a receiver, since
		// that would log "has no receiver".
		Run("axis Horizontal 0.5");
		Assert.False(Find("EasyTouch").activeSelf);
		Assert.DoesNotContain("has no receiver", log.ToString());
	}

	[Fact]
	public void Job27_CamerasFollowThePlayer()
	{
		Start("5");
		Run("swipe left", "hold ButtonRight", "wait 0.6");
		var player = Find("Player").transform;
		// After the left turn the player's up points sideways. The camera sits 10 units back along
		// z and one unit along that up, rolled to 270 degrees.
		Assert.Equal(player.position - new Vector3(0, 0, 10) + player.up, Find("PlayerCamera").transform.position);
		Near(270f, Find("PlayerCamera").transform.eulerAngles.z);
		Assert.Equal(Find("PlayerSprite").transform.position, Find("Hologram").transform.position);
		Run("wait 2");
		// After 2 s the smooth camera must be within 0.1 of the point 3 up and 3 back in the
		// player's own frame.
		Assert.True((player.TransformPoint(0, 3, -3) - Find("SmoothCamera").transform.position).magnitude < 0.1f);
		Assert.Contains("Vel = (0.0, 0.0)", log.ToString());
	}

	[Fact]
	public void Job28_EffectsRotateEndAndCountFrames()
	{
		Start("5");
		Run("wait 1");
		// The spinner is at about 90 degrees after one second, within 2 degrees either way.
		Near(90f, Find("Spinner").transform.eulerAngles.z, 2f);
		Run("wait 1");
		Assert.False(Find("SpawnEffect(Clone)"));
		Assert.False(Find("Sparks").activeSelf);
		Assert.False(Find("Smoke"));
		// The frame counter's last label must read like "16.7 ms (60 fps)".
		Assert.Matches(@"^\d+\.\d ms \(\d+ fps\)$", GUI.lastLabel);

		// Destroy is queued until the next step, so the debris clone appears within 0.1 s.
		// Quitting after a reload must leave no objects at all.
		Object.Destroy(Find("Barrel"));
		Run("wait 0.1");
		Assert.NotNull(Find("BarrelDebris(Clone)"));
		Run("load 5");
		EngineHost.Quit();
		Assert.Empty(EngineHost.Objects);
	}
}
