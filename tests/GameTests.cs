/*
 * Drives the game's scenes end to end as xunit tests. Each test starts in the constructor, which
 * resets the shared static state. It then loads a scene and feeds text commands (click, wait,
 * touch, drag, key, hold, send, app) through Program.Do. Finally it checks scene objects,
 * PlayerPrefs, Time.timeScale and the console output captured in _log. Find, Shown, Text and
 * Sprite wrap GameObject.Find lookups. Play loads GameScene and waits until the doors have opened,
 * so a test begins in active play.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine is one static world: the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests {
	/// <summary>
	/// xunit builds a new instance for every test, so this writer only holds output written after
	/// that test's constructor redirected Console to it.
	/// </summary>
	readonly StringWriter _log = new StringWriter ();

	/// <summary>
	/// Runs before every test and undoes what earlier tests leave behind: stored prefs, a time
	/// scale of 0 from pausing, the remove-ads flag, and any purchase marked paid on the previous
	/// UnityIap.
	/// </summary>
	public GameTests () {
		System.Console.SetOut (_log);
		Program.Register ();
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		API.IsRemoveAds = false;
		UnityIap.Instance = new UnityIap ();
	}

	/// <summary>
	/// Runs one Engine.Frame with Program.Step right after the load, so assertions read the scene
	/// after that first frame.
	/// </summary>
	static void Load (string scene) {
		SceneManager.LoadScene (scene);
		Engine.Frame (Program.Step);
	}

	static void Do (params string[] commands) {
		foreach (string command in commands) {
			// A command succeeds only by returning an empty string. Any other text fails the test
			// with that text shown and skips the remaining commands.
			Assert.Equal ("", Program.Do (command));
		}
	}

	// A stage with the doors open and play begun.
	static ManagerController Play () {
		Load ("GameScene");
		// Going by DoorsOpenThenPlayAndEnemiesBegin, GameState is still -10 at 1.4 s and is 0 at
		// 2.6 s, so this wait lands in play.
		Do ("wait 2.6");
		return ManagerController.Instance;
	}

	/// <summary>
	/// Escaping makes characters such as '.' and ':' match literally. The count covers all output
	/// so far, so "Sound10" also matches inside "Sound: Sound10".
	/// </summary>
	int Logged (string text) { return Regex.Matches (_log.ToString (), Regex.Escape (text)).Count; }
	/// <summary>
	/// GameObject.Find only returns active objects, so false means the object is missing or
	/// inactive.
	/// </summary>
	static bool Shown (string name) { return GameObject.Find (name) != null; }
	static GameObject Find (string name) { return GameObject.Find (name); }
	/// <summary>
	/// Throws if the object is not active, because Find then returns null.
	/// </summary>
	static string Text (string name) { return Find (name).GetComponent<Text> ().text; }
	static string Sprite (string name) { return Find (name).GetComponent<Image> ().sprite.name; }
	static string Scene () { return SceneManager.GetActiveScene ().name; }

	[Fact]
	public void HomeShowsStageHiScoreAndSumWithSettingsHidden () {
		PlayerPrefs.SetInt ("LevelStage", 4);
		PlayerPrefs.SetInt ("HiScore", 77);
		PlayerPrefs.SetString ("LevelSumScore", "10,20,5");
		Load ("Home");
		// The sum 35 is 10 + 20 + 5 from the comma-separated LevelSumScore.
		Assert.Equal (new[] { "Stage 4", "77", "Sum Hi-Score 35" }, new[] { Text ("TxtLevel"), Text ("TxtHiScore"), Text ("SumHiScore") });
		Assert.False (Shown ("BtnSound"));
		Assert.Same (Find ("Home").GetComponent<HomeController> (), HomeController.Ins);
		// y = 1000 is the same out-of-view position BtnRestore returns to once the settings close.
		Assert.Equal (1000, HomeController.Ins.LsPosMove [3].position.y);
	}

	[Fact]
	public void SettingsButtonMovesTheButtonsOutAndBack () {
		Load ("Home");
		Do ("click BtnSetting", "wait 0.5");
		// The reference is kept because after the second click the button is inactive and Find
		// would return null.
		GameObject restore = Find ("BtnRestore");
		Assert.Equal (550, restore.transform.position.y);
		Do ("click BtnSetting", "wait 0.5");
		Assert.False (restore.activeSelf);
		Assert.Equal (1000, restore.transform.position.y);
	}

	[Fact]
	public void HomeSoundButtonFlipsTheSetting () {
		Load ("Home");
		Do ("click BtnSetting", "wait 0.5", "click BtnSound");
		// The first click stores 1 and shows the SoundOff sprite; the second click stores 0 and
		// shows SoundOn.
		Assert.Equal (1, PlayerPrefs.GetInt ("OnSound"));
		Assert.Equal ("SoundOff", Sprite ("BtnSound"));
		Do ("click BtnSound");
		Assert.Equal (0, PlayerPrefs.GetInt ("OnSound"));
		Assert.Equal ("SoundOn", Sprite ("BtnSound"));
	}

	[Fact]
	public void HomeSignsInOnceARun () {
		// The private static flag is set through reflection so loading Home signs in. Being
		// static, it still holds on the second load.
		typeof (HomeController).GetField ("sAutoAuthenticate", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue (null, true);
		// Unity's local social platform makes the sign-in, score and leaderboard calls work
		// in-process.
		Social.Active = new UnityEngine.SocialPlatforms.Local ();
		Load ("Home");
		Load ("Home");
		// Over two loads and one direct Authenticate call, exactly one success and one ignored
		// call are logged.
		Assert.True (Social.localUser.authenticated);
		HomeController.Ins.Authenticate ();
		Assert.Equal (1, Logged ("Login successful"));
		Assert.Equal (1, Logged ("Ignoring repeated call"));
	}

	[Fact]
	public void LeaderboardAndAchievementsShowAndOnlyHigherScoresArePosted () {
		PlayerPrefs.SetInt ("HiScore", 700);
		Load ("Home");
		// With a stored hi-score of 700, 500 and then 400 are posted to "Test", and only 500 ends
		// up on that board.
		HomeController.Ins.PostToLeaderboard (500, "Test");
		HomeController.Ins.PostToLeaderboard (400, "Test");
		Do ("click BtnAchievement", "click BtnLeaderboard");
		Social.LoadScores ("Test", scores => Assert.Equal (new long[] { 500 }, scores.Select (x => x.value)));
		Assert.Equal (1, Logged ("Achievements screen"));
		Assert.Equal (1, Logged ("Leaderboard screen: LEADERBOARD_ID_PLACEHOLDER"));
		// The main board holds 700, the value stored under HiScore, not the 500 or 400 posted to
		// "Test".
		Social.LoadScores ("LEADERBOARD_ID_PLACEHOLDER", scores => Assert.Equal (new long[] { 700 }, scores.Select (x => x.value)));
	}

	[Fact]
	public void NoAdsIsBoughtOnlyWhenPaidAndRestored () {
		Load ("Home");
		// Before MarkPaid, the click changes nothing and the button stays.
		Do ("click BtnNoAds");
		Assert.True (Shown ("BtnNoAds"));
		UnityIap.Instance.MarkPaid ("noads");
		Do ("click BtnNoAds");
		Assert.False (Shown ("BtnNoAds"));
		Assert.True (API.IsRemoveAds);
		Assert.Equal (1, Logged ("banner hidden"));
		// The flag is cleared but the purchase is still marked paid, and a fresh Home load still
		// hides the button.
		API.IsRemoveAds = false;
		Load ("Home");
		Assert.False (Shown ("BtnNoAds"));
		API.IsRemoveAds = false;
		// A new UnityIap drops the paid mark, so only the Restore path can set the flag in the
		// last part.
		UnityIap.Instance = new UnityIap ();
		Load ("Home");
		UnityIap.Instance.MarkPaid ("noads");
		Do ("click BtnSetting", "wait 0.5", "click BtnRestore");
		Assert.False (Shown ("BtnNoAds"));
		Assert.True (API.IsRemoveAds);
	}

	[Fact]
	public void RateAndPlayButtons () {
		Load ("Home");
		Do ("click BtnRate");
		Assert.Equal (1, Logged ("Open URL: https://play.google.com/store/apps/details?id=com.example.tankgame"));
		Do ("click BtnPlay");
		Assert.Equal ("State", Scene ());
		Load ("Home");
		// Sending ButtonPlayClick to Home leads to the same State scene as the click.
		Do ("send Home ButtonPlayClick");
		Assert.Equal ("State", Scene ());
	}

	[Fact]
	public void LevelPagesTurnByButtonAndSnapAfterASwipe () {
		Load ("State");
		Transform content = Find ("Content").transform;
		Assert.False (Shown ("BtnPrevious"));
		Do ("click BtnNext", "click BtnNext");
		// Pages are 1920 wide: two Next clicks give 2 × -1920 = -3840, the third and last page,
		// where Next hides.
		Assert.Equal (-3840, content.position.x);
		Assert.False (Shown ("BtnNext"));
		// A 1200-pixel drag to the right from the last page snaps back one page, to -1920.
		Do ("touch 1000 540", "drag 2200 540", "release");
		Assert.Equal (-1920, content.position.x);
		Assert.True (Shown ("BtnNext") && Shown ("BtnPrevious"));
		// A 1000-pixel drag to the left from the middle page snaps to the last page.
		Do ("touch 1900 540", "drag 900 540", "release");
		Assert.True (Shown ("BtnPrevious") && !Shown ("BtnNext"));
		// A 3840-pixel drag to the right reaches the first page, where Previous hides.
		Do ("touch 0 540", "drag 3840 540", "release");
		Assert.True (Shown ("BtnNext") && !Shown ("BtnPrevious"));
	}

	[Fact]
	public void LevelItemStartsItsStageWithTheSoundWhenOn () {
		PlayerPrefs.SetInt ("LevelStage", 5);
		Load ("State");
		Assert.Equal ("1", Text ("TxtLevel"));
		Do ("click Level1");
		Assert.Equal ("GameScene", Scene ());
		// The click stores the item's stage 1 in both State and LevelStage, replacing the 5 set
		// above.
		Assert.Equal (1, PlayerPrefs.GetInt ("State"));
		Assert.Equal (1, PlayerPrefs.GetInt ("LevelStage"));
		PlayerPrefs.SetInt ("OnSound", 1);
		Load ("State");
		Do ("click Level1");
		Assert.Equal (1, Logged ("Sound: StartGame"));
	}

	[Fact]
	public void StageStartBuildsMapOne () {
		PlayerPrefs.SetInt ("State", 1);
		PlayerPrefs.SetString ("LevelSumScore", "0,40");
		Load ("GameScene");
		ManagerController m = ManagerController.Instance;
		Assert.Equal (new[] { "STATE 1", "1", "3" }, new[] { Text ("StartText"), Text ("StateView"), Text ("LifeView") });
		var blocks = Enumerable.Range (0, m.GameMap.childCount).Select (i => m.GameMap.GetChild (i).gameObject).ToList ();
		var count = blocks.GroupBy (b => b.tag).ToDictionary (g => g.Key, g => g.Count ());
		// 832 + 16 + 8 + 24 = 880 map children, grouped by tag.
		Assert.Equal (new Dictionary<string, int> { { "Brick", 832 }, { "Stone", 16 }, { "Water", 8 }, { "Tree", 24 } }, count);
		// Only Tree blocks have their collider disabled.
		Assert.All (blocks, b => Assert.Equal (b.tag != "Tree", b.GetComponent<BoxCollider2D> ().enabled));
		Assert.Equal (0.24f, m.Blocks [30, 8].GetComponent<BoxCollider2D> ().size.x);
		// Eight of the base stones start inactive; RepairStone later shows them all.
		Assert.Equal (8, m.RocksProtect.Count (b => !b.gameObject.activeSelf));
		Assert.Equal (m.PlayerPos, (Vector2)m.Player1.transform.position);
		Do ("wait 1.6");
		// The 40 comes from the saved list "0,40".
		Assert.Equal ("HI-40", Text ("TxtHiScore"));
	}

	[Fact]
	public void StageStartCarriesTheSavedPlayerOnce () {
		PlayerPrefs.SetInt ("Save", 1);
		PlayerPrefs.SetInt ("CurrentLift", 5);
		PlayerPrefs.SetInt ("CurrentLevel", 3);
		PlayerPrefs.SetInt ("HasGun", 1);
		Load ("GameScene");
		Player p = ManagerController.Instance.Player1;
		Assert.Equal ("STATE 1", Text ("StartText"));
		// With Save = 1 the stored life, level and gun are applied: level 3 gives sprite Player3
		// and two bullets. Save is then reset to 0, so only one start uses the saved player.
		Assert.Equal (new object[] { 5, 3, true, 2, "Player3", 0 }, new object[] { p.Life, p.Level, p.HasGun, p.MaxNumBullet, p.GetComponent<SpriteRenderer> ().sprite.name, PlayerPrefs.GetInt ("Save") });
	}

	[Fact]
	public void DoorsOpenThenPlayAndEnemiesBegin () {
		Load ("GameScene");
		ManagerController m = ManagerController.Instance;
		Do ("wait 1.4");
		// At 1.4 s the state is still -10 and Door1 sits at y 0; by 2.6 s the state is 0 and Door1
		// has moved to -6.
		Assert.Equal (-10, m.GameState);
		Assert.Equal (0, Find ("Door1").transform.position.y);
		Do ("wait 1.2");
		Assert.Equal (0, m.GameState);
		Assert.Equal (-6, Find ("Door1").transform.position.y);
		Assert.False (Shown ("StartText"));
		Assert.True (Shown ("Joystick") && Shown ("BtnFire") && Shown ("ImgFire") && EnemyManager.Instance.enabled);
		// Single throws unless exactly one InitTank exists. It sits under GameMap and is inactive
		// one second later.
		GameObject flash = Object.FindObjectsOfType<InitTank> ().Single ().gameObject;
		Assert.Same (m.GameMap, flash.transform.parent);
		Do ("wait 1");
		Assert.False (flash.activeSelf);
	}

	[Fact]
	public void JoystickGivesTheDirectionFromTouchAndKeys () {
		// A stored 0 gives Static mode.
		PlayerPrefs.SetInt ("Joytick", 0);
		Play ();
		JoytickControl joystick = Object.FindObjectsOfType<JoytickControl> ().Single ();
		Assert.Equal (JoytickMode.Static, joystick.JoytickMode);
		Do ("touch 250 250");
		Assert.False (Shown ("ImgJoystick"));
		Do ("drag 400 250");
		// A 150-pixel drag straight right yields exactly the unit vector Vector2.right.
		Assert.Equal (Vector2.right, joystick.Delta);
		Do ("release");
		Assert.True (Shown ("ImgJoystick"));
		Do ("hold UpArrow 0.1");
		Assert.Equal (Vector2.up, joystick.Delta);
	}

	[Fact]
	public void ModeButtonSetsTheJoystickMode () {
		Play ();
		Do ("click Mode1");
		Assert.Equal (JoytickMode.Dynamic1, Object.FindObjectsOfType<JoytickControl> ().Single ().JoytickMode);
		Assert.Equal (600, Find ("Selector").transform.position.y);
	}

	[Fact]
	public void JoystickButtonFlipsTheImageUntilAnArrowIsReleased () {
		Play ();
		Do ("click BtnJoystick", "wait 0.1");
		// One click stores 1, shows the JoystickOff sprite and hides the image. A LeftArrow key
		// press shows the image again while the sprite stays.
		Assert.Equal (1, PlayerPrefs.GetInt ("IsJoytick"));
		Assert.Equal ("JoystickOff", Sprite ("BtnJoystick"));
		Assert.False (Shown ("ImgJoystick"));
		Do ("key LeftArrow");
		Assert.True (Shown ("ImgJoystick"));
		Do ("click BtnJoystick");
		Assert.Equal ("JoystickOn", Sprite ("BtnJoystick"));
		Assert.True (Shown ("ImgJoystick"));
	}

	[Fact]
	public void PauseStopsTimeOnlyDuringPlay () {
		Load ("GameScene");
		// Before the doors open, pause does nothing. During play it opens the popup, sets
		// timeScale to 0 and logs one full-screen ad.
		Do ("click BtnPause");
		Assert.False (Shown ("PopupPause"));
		Do ("wait 2.6", "click BtnPause");
		Assert.True (Shown ("PopupPause") && Shown ("PauseText"));
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (1, Logged ("full-screen ad"));
		Do ("click BtnPause");
		Assert.False (Shown ("PauseText"));
		Assert.Equal (1, Time.timeScale);
		// Pausing the application opens the popup without a click.
		Do ("app pause");
		Assert.True (Shown ("PopupPause"));
		Do ("app resume", "click BtnPause", "click BtnResume");
		Assert.False (Shown ("PopupPause"));
		Assert.Equal (1, Time.timeScale);
		Do ("click BtnPause");
		Assert.True (Shown ("PopupPause"));
	}

	[Fact]
	public void GameSoundButtonClicksOnlyWhenTurningOn () {
		Load ("GameScene");
		Do ("click BtnSound");
		Assert.Equal (1, PlayerPrefs.GetInt ("OnSound"));
		Assert.Equal ("SoundOff", Sprite ("BtnSound"));
		Assert.Equal (0, Logged ("Sound10"));
		Do ("click BtnSound");
		Assert.Equal (0, PlayerPrefs.GetInt ("OnSound"));
		Assert.Equal ("SoundOn", Sprite ("BtnSound"));
		Assert.Equal (1, Logged ("Sound: Sound10"));
	}

	[Fact]
	public void LeavingPutsBlocksBackAndLoadsState () {
		// Blocks[4, 4] is held across the scene change to show it was recycled into the pool
		// rather than destroyed.
		Block brick = Play ().Blocks [4, 4];
		Do ("click BtnPause", "click BtnMenu");
		Assert.Equal ("State", Scene ());
		Assert.Equal (1, Time.timeScale);
		Assert.True (brick != null && !brick.gameObject.activeSelf);
		Assert.Equal ("ObjectPool", brick.transform.parent.name);
		Play ();
		Do ("click BtnPause", "key Escape");
		Assert.Equal ("State", Scene ());
		Assert.Equal (1, Time.timeScale);
		ManagerController first = Play ();
		// Replay builds a new ManagerController, so Instance no longer refers to first.
		Do ("send Manager GameOver", "click BtnReplay");
		Assert.NotSame (first, ManagerController.Instance);
		Do ("wait 2.6", "send Manager GameOver", "click BtnQuit");
		Assert.True (Application.HasQuit);
		Do ("click BtnSelectLevel");
		Assert.Equal ("State", Scene ());
	}

	[Fact]
	public void GiftShowsAndHidesAfterTwentySeconds () {
		Play ();
		// CreateGift logs Sound4 and picks a sprite named after IdGift. The gift is gone once 20
		// seconds have passed.
		Do ("send Manager CreateGift");
		Gift gift = Find ("Gift").GetComponent<Gift> ();
		Assert.Equal (1, Logged ("Sound: Sound4"));
		Assert.Equal ("Gift" + gift.IdGift, gift.GetComponent<SpriteRenderer> ().sprite.name);
		Do ("wait 20.1");
		Assert.False (Shown ("Gift"));
	}

	[Fact]
	public void RepairShowsTheBaseStonesAndGetBlockPutsABrick () {
		ManagerController m = Play ();
		// RepairStone activates all eight base stones. GetBlock 10 20 places a collidable brick at
		// Blocks[10, 20], with an Id taken from m.arr and the sprite "Tile" + Id.
		Do ("send Manager RepairStone", "send Manager GetBlock 10 20");
		Assert.True (m.RocksProtect.Count == 8 && m.RocksProtect.All (b => b.gameObject.activeSelf));
		Block brick = m.Blocks [10, 20];
		Assert.Equal ("Brick", brick.gameObject.tag);
		Assert.Contains (brick.Id, m.arr);
		Assert.Equal ("Tile" + brick.Id, brick.GetComponent<SpriteRenderer> ().sprite.name);
		Assert.True (brick.GetComponent<BoxCollider2D> ().enabled);
		Assert.Same (m.GameMap, brick.transform.parent);
	}

	[Fact]
	public void ReviveBringsThePlayerBackAndSkipEndsTheGame () {
		ManagerController m = Play ();
		Do ("send Manager ReviveShow");
		Assert.True (Shown ("ReviveObj"));
		// Moving the player away shows that revive puts it back at PlayerPos.
		m.Player1.transform.position = Vector3.one;
		Do ("click BtnVideoAds", "wait 1.1");
		Assert.Equal (1, Logged ("Ads: video ad"));
		Assert.Equal (1, m.Player1.Life);
		Assert.Equal (m.PlayerPos, (Vector2)m.Player1.transform.position);
		Assert.False (Shown ("ReviveObj"));
		Do ("send Manager ReviveShow", "click BtnSkip");
		Assert.False (Shown ("ReviveObj"));
		Assert.True (Shown ("PopupWinGameOver"));
	}

	[Fact]
	public void GameOverShowsTheStageLeaderboardOnlyDuringPlay () {
		PlayerPrefs.SetInt ("State", 1);
		Load ("GameScene");
		// GameOver before play has begun shows no popup.
		Do ("send Manager GameOver");
		Assert.False (Shown ("PopupWinGameOver"));
		Do ("wait 2.6");
		Social.localUser.Authenticate (ok => { });
		// A score of 500 is posted to the stage 1 board, so the popup lists it first.
		Social.ReportScore (500, "LEADERBOARD_ID_STATE_1", ok => { });
		Do ("send Manager GameOver");
		Assert.False (ManagerController.Instance.Player1.enabled);
		Assert.Equal ("STAGE 1", Text ("TxtStage"));
		Assert.StartsWith ("1. Player 500", Text ("TxtScores"));
		Assert.Equal (1, Logged ("full-screen ad"));
	}

	[Fact]
	public void LevelCompleteCarriesThePlayerToTheNextStage () {
		PlayerPrefs.SetInt ("State", 1);
		ManagerController m = Play ();
		// Life 2 and level 1 carry into the replayed stage, and HasGun comes back false.
		m.Player1.Life = 2;
		m.Player1.Level = 1;
		Do ("send Manager LevelComplete");
		Assert.Equal ("LEADERBOARD_ID_STATE_1", m.GameBoard.IdLeaderboard);
		Assert.Equal ("STAGE 1", Text ("TxtStage"));
		Do ("click BtnReplay");
		Player p = ManagerController.Instance.Player1;
		Assert.Equal (new object[] { 2, 1, false }, new object[] { p.Life, p.Level, p.HasGun });
	}

	[Fact]
	public void EachStageHasItsOwnLeaderboardId () {
		Load ("GameScene");
		for (int stage = 0; stage <= 100; stage++) {
			PlayerPrefs.SetInt ("State", stage);
			// Stages 0 and 100 give "" (stage % 100 == 0). Stages 1 to 99 get their own id, for
			// example 37 gives LEADERBOARD_ID_STATE_37.
			Assert.Equal (stage % 100 == 0 ? "" : "LEADERBOARD_ID_STATE_" + stage, ManagerController.Instance.GetIDLeaderboard ());
		}
	}

	[Fact]
	public void CheckExitFindsNewCollidersAndDropsDeadOnes () {
		var a = new GameObject ("a").AddComponent<BoxCollider2D> ();
		var dead = new GameObject ("dead").AddComponent<BoxCollider2D> ();
		var list = new List<Collider2D> { a, dead };
		Object.Destroy (dead.gameObject);
		// a is already listed, so the result is false. The destroyed collider is removed from the
		// list during the call.
		Assert.False (ManagerController.CheckExit (list, a));
		Assert.Equal (new Collider2D[] { a }, list);
		Assert.True (ManagerController.CheckExit (list, new GameObject ("b").AddComponent<BoxCollider2D> ()));
	}

	[Fact]
	public void PoolReusesRecycledCopiesAndEmptiesTransforms () {
		var prefab = new GameObject ("Prefab");
		var parent = new GameObject ("Parent").transform;
		// Spawn on a prefab with nothing recycled yet creates a copy.
		GameObject one = prefab.Spawn ();
		one.transform.SetParent (parent);
		var loose = new GameObject ("Loose");
		loose.transform.SetParent (parent);
		// The pooled copy is deactivated and moved out of the parent, while Loose is destroyed.
		// Unity's overloaded == makes the destroyed object compare equal to null.
		parent.RecyleAllChild ();
		Assert.Equal (0, parent.childCount);
		Assert.False (one.activeSelf);
		Assert.True (loose == null);
		// The next Spawn returns the recycled copy, active again.
		Assert.Same (one, prefab.Spawn ());
		Assert.True (one.activeSelf);
	}
}
