/*
 * Plays the pool scene through Program.StartLevel and Program.Command strings such as "start",
 * "head", "flip" or "wait 2", then checks UI, statics and PlayerPrefs. Every test starts from the
 * constructor's fresh level 1 with one level unlocked. PlayerPrefs, static counters,
 * Time.timeScale and Console.Out are shared process state, so parallel runs are turned off. Output
 * captures whatever a step prints, so ad and URL messages can be checked.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test loads the example's pool scene and plays it with the example's commands.
/// </summary>
public class GameTests
{
	private CheckPontsScript pool;

	public GameTests ()
	{
		// Clearing PlayerPrefs and setting the ad statics to ready and finished gives each test
		// the same start. Tests that need other saved values set them before Load or before the
		// commands that read them.
		PlayerPrefs.DeleteAll ();
		Advertisement.adsReady = true;
		Advertisement.result = ShowResult.Finished;
		Load (1, 1);
	}

	private void Load (int level, int unlocked)
	{
		Program.StartLevel (level, unlocked);
		// pool is looked up again after every load because StartLevel creates new scene objects;
		// ButtonsLoadTheirScenes checks that the instance changes.
		pool = UnityEngine.Object.FindObjectOfType<CheckPontsScript> ();
	}

	private static void Do (params string[] commands)
	{
		foreach (string command in commands) {
			Program.Command (command);
		}
	}

	private static void Dives (int count)
	{
		for (int i = 0; i < count; i++) {
			// One dive completes one point: start, enter head first, then wait 2 s while the
			// player is placed at the next point.
			Do ("start", "head", "wait 2");
		}
	}

	private static string Output (Action act)
	{
		// Console.Out is restored in finally, so a failing act still leaves later output going to
		// the real console.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		try {
			act ();
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}

	/// <summary>
	/// The selected character's parent is the Player object that GameScene builds the characters
	/// under.
	/// </summary>
	private static Transform Player { get { return characterManagerScript.SelectedCharcter.transform.parent; } }

	[Fact]
	public void LevelStartShowsTheLevelNameAndRoundOne ()
	{
		// Coins are set to 4 first to show that loading resets them to 0. Level 2 shows
		// LevelsName[1], and the round box is hidden after 2 s.
		CoinsScript.coins = 4;
		Load (2, 2);
		Assert.Equal ("Garden Pool", pool.EnvText.text);
		Assert.True (pool.RoundBox.activeSelf);
		Assert.False (pool.Hud.activeSelf);
		Assert.Equal ("1", pool.RoundsText.text);
		Assert.Equal (0, CoinsScript.coins);
		Do ("wait 2");
		Assert.False (pool.RoundBox.activeSelf);
		Assert.True (pool.Hud.activeSelf);
	}

	[Fact]
	public void SavedCharacterIsThePlayers ()
	{
		// The saved index 1 selects Character1; Character0 can no longer be found by name.
		PlayerPrefs.SetInt ("SelectedCharacter", 1);
		Load (1, 1);
		Assert.Equal ("Character1", characterManagerScript.SelectedCharcter.name);
		Assert.True (characterManagerScript.SelectedCharcter.activeInHierarchy);
		Assert.Null (GameObject.Find ("Character0"));
	}

	[Fact]
	public void StartLetsTheHeldPlayerFallWhileTheCameraViewDrifts ()
	{
		// Before start, the player's colliders stay disabled. After "start" and 1 s, they are
		// enabled, the player has dropped more than one unit, and view 1 has moved closer to the
		// target.
		Do ("head", "wait 2");
		Collider[] body = Player.GetComponentsInChildren<Collider> ();
		Assert.All (body, part => Assert.False (part.enabled));
		Vector3 target = pool.targetPos.transform.position;
		float viewDistance = (pool.CamViews [1].transform.position - target).magnitude;
		float height = Player.position.y;
		Do ("start", "wait 1");
		Assert.All (body, part => Assert.True (part.enabled));
		Assert.False (pool.StartButton.activeSelf);
		Assert.True (pool.DiveButton.activeSelf);
		Assert.True (Player.position.y < height - 1f);
		Assert.True ((pool.CamViews [1].transform.position - target).magnitude < viewDistance);
	}

	[Fact]
	public void FlipsAddUpAndACoinIsPickedUp ()
	{
		Do ("flip", "flip", "coin");
		Assert.Equal (1, CoinsScript.coins);
		Assert.False (GameScene.Coins [0].gameObject.activeSelf);
		Do ("head");
		Assert.Equal ("2", pool.flipText.text);
	}

	[Fact]
	public void CleanEntryCompletesThePointOnceAndPlacesThePlayerAtTheNext ()
	{
		// Two flips and a head entry show flip count 1 and one of the enjoyText lines. The later
		// foot contact does not complete the point again: point is 1, not 2, and the player stands
		// exactly on pose 1 with the camera following view 1.
		Do ("flip", "head");
		Assert.True (pool.CompleteBox.activeSelf);
		Assert.Equal ("1", pool.flipText.text);
		Assert.Contains (pool.EnjoyText.text, pool.enjoyText);
		Do ("foot", "wait 2");
		Assert.Equal (1, LevelsHandlerScript.point);
		Transform pose = UnityEngine.Object.FindObjectOfType<LevelsHandlerScript> ().PointPositions [1];
		Assert.Equal (pose.position, Player.position);
		Assert.Equal (pose.rotation, Player.rotation);
		Assert.False (pool.CompleteBox.activeSelf);
		Assert.True (pool.StartButton.activeSelf);
		Assert.Same (pool.CamViews [1].transform, UnityEngine.Object.FindObjectOfType<SmoothFollow> ().target);
	}

	[Fact]
	public void RoundsTwoAndThreeStartAtPointsThreeAndSix ()
	{
		// Three dives per round: after points 0–2 the round box shows 2, and after points 3–5 it
		// shows 3.
		Dives (3);
		Assert.True (pool.RoundBox.activeSelf);
		Assert.Equal ("2", pool.RoundsText.text);
		Dives (3);
		Assert.True (pool.RoundBox.activeSelf);
		Assert.Equal ("3", pool.RoundsText.text);
	}

	[Fact]
	public void BestsOfTheLevelAreRaisedAndNeverLowered ()
	{
		// The bests are stored per level under "Flips4" and "Jumps4". A stored 5 jumps outlives a
		// run of 1, while 0 flips rise to 1. With 9 flips stored and jumps reset to 0, a run of 1
		// flip keeps the 9 and writes the 1 jump.
		PlayerPrefs.SetInt ("CurrentLevel", 4);
		PlayerPrefs.SetInt ("Jumps4", 5);
		Do ("start", "flip", "head", "wait 2");
		Assert.Equal (1, PlayerPrefs.GetInt ("Flips4"));
		Assert.Equal (5, PlayerPrefs.GetInt ("Jumps4"));
		PlayerPrefs.SetInt ("Flips4", 9);
		PlayerPrefs.SetInt ("Jumps4", 0);
		Do ("start", "flip", "head");
		Assert.Equal (9, PlayerPrefs.GetInt ("Flips4"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Jumps4"));
	}

	[Fact]
	public void LastPointOfTheHighestLevelUnlocksTheNext ()
	{
		// Eight dives pass points 0–7, and the ninth clears the last point. With one level
		// unlocked, C_Level and T_Levels both become 2. The complete dialog is replaced by the
		// level-complete dialog after 3 s.
		Dives (8);
		string shown = Output (() => Do ("start", "head"));
		Assert.Equal (2, PlayerPrefs.GetInt ("C_Level"));
		Assert.Equal (2, PlayerPrefs.GetInt ("T_Levels"));
		Assert.Contains ("HandleInterstitialOpened", shown);
		Assert.True (pool.CompleteDialoige.activeSelf);
		Assert.False (pool.LevelCompleteDial.activeSelf);
		Do ("wait 3");
		Assert.False (pool.CompleteDialoige.activeSelf);
		Assert.True (pool.LevelCompleteDial.activeSelf);
	}

	[Fact]
	public void ReplayUnlocksNothingAndLevelEightOnlyCompletes ()
	{
		// With 3 levels unlocked, finishing level 1 sets C_Level to 2 but leaves T_Levels at 3. On
		// level 8, finishing shows only the level-complete dialog and C_Level stays 8.
		Load (1, 3);
		Dives (9);
		Assert.Equal (2, PlayerPrefs.GetInt ("C_Level"));
		Assert.Equal (3, PlayerPrefs.GetInt ("T_Levels"));
		Load (8, 8);
		Dives (8);
		Do ("start", "head");
		Assert.True (pool.LevelCompleteDial.activeSelf);
		Assert.False (pool.CompleteDialoige.activeSelf);
		Assert.Equal (8, PlayerPrefs.GetInt ("C_Level"));
	}

	[Fact]
	public void FlopCountsDownToGameOver ()
	{
		// The flop dialog lasts 2 s, then the video panel's bar drains. Near 0.5 after 2.5 s means
		// a countdown of about 5 s, so after 5.1 s the failed screen is up. A hurdle hit also
		// opens the flop dialog and disables PlayerScrpt.
		Do ("flop");
		Assert.True (pool.FlopeDialouge.activeSelf);
		Do ("wait 2");
		Assert.False (pool.FlopeDialouge.activeSelf);
		Assert.True (pool.FlopeDialougeVideo.activeSelf);
		Do ("wait 2.5");
		Assert.InRange (pool.videoBar.fillAmount, 0.45f, 0.55f);
		string shown = Output (() => Do ("wait 2.6"));
		Assert.True (pool.FailedDialouge.activeSelf);
		Assert.False (pool.FlopeDialougeVideo.activeSelf);
		Assert.Contains ("HandleInterstitialOpened", shown);

		Load (1, 1);
		Do ("hurdle");
		Assert.True (pool.FlopeDialouge.activeSelf);
		Assert.False (UnityEngine.Object.FindObjectOfType<PlayerScrpt> ().enabled);
	}

	[Fact]
	public void RewardedRetryPutsThePlayerBackAtThePoint ()
	{
		// A finished rewarded ad puts the player back on the last checkpoint, hides the video
		// panel and refills the bar to 1. The next dive can then complete normally.
		Do ("start", "flop", "wait 3", "click ActivePlayerOnReset", "wait 0.2");
		Assert.Equal (LevelsHandlerScript.lastCheckPointPosition.position, Player.position);
		Assert.False (pool.FlopeDialougeVideo.activeSelf);
		Assert.Equal (1f, pool.videoBar.fillAmount);
		Do ("start", "head");
		Assert.True (pool.CompleteBox.activeSelf);
	}

	[Fact]
	public void RetryWithoutAFinishedAdRestoresNothing ()
	{
		// With no ad ready, the message shows for 1 s while the bar keeps draining. A skipped ad
		// leaves the panel open and the player where it fell.
		Do ("start", "flop", "wait 3", "noads", "click ActivePlayerOnReset");
		Assert.Equal ("Ads are not ready", pool.videonotAvailable.text);
		float bar = pool.videoBar.fillAmount;
		Do ("wait 1");
		Assert.Equal (string.Empty, pool.videonotAvailable.text);
		Assert.True (pool.videoBar.fillAmount < bar);

		Advertisement.adsReady = true;
		Advertisement.result = ShowResult.Skipped;
		bar = pool.videoBar.fillAmount;
		Do ("click ActivePlayerOnReset", "wait 0.2");
		Assert.True (pool.FlopeDialougeVideo.activeSelf);
		Assert.NotEqual (LevelsHandlerScript.lastCheckPointPosition.position, Player.position);
		Assert.True (pool.videoBar.fillAmount < bar);
	}

	[Fact]
	public void ResultScreenCountsUpAndPaysTheCoinsThenTheFlipBonus ()
	{
		// Starting with 10 cash, 2 coins and 3 flips, the cash reaches 13 at once: 10 plus 2 coins
		// plus 1 bonus. The coin label counts 2 after 0.6 s and 3 after the bonus. Showing the
		// screen again pays nothing more.
		PlayerPrefs.SetInt ("Cash", 10);
		PlayerPrefs.SetInt ("Jumps1", 4);
		Do ("coin", "coin", "flip", "flip", "flip", "flop");
		// The frame cap keeps the test from looping if the failed screen never appears.
		for (int frames = 0; !pool.FailedDialouge.activeSelf && frames < 1000; frames++) {
			Engine.Frame ();
		}
		GameFailScript result = pool.FailedDialouge.GetComponent<GameFailScript> ();
		Assert.Equal ("0", result.jumps.text);
		Assert.Equal ("3", result.flips.text);
		Assert.Equal ("4", result.bestjumps.text);
		Assert.Equal ("3", result.bestflips.text);
		Assert.Equal (13, PlayerPrefs.GetInt ("Cash"));
		Do ("wait 0.6");
		Assert.Equal ("2", result.coins.text);
		Do ("wait 1.6");
		Assert.Equal ("3", result.coins.text);
		pool.FailedDialouge.SetActive (false);
		pool.FailedDialouge.SetActive (true);
		Do ("wait 2.2");
		Assert.Equal (13, PlayerPrefs.GetInt ("Cash"));
		Assert.Equal ("3", result.coins.text);
	}

	[Fact]
	public void ButtonsLoadTheirScenes ()
	{
		GameFailScript result = pool.FailedDialouge.GetComponent<GameFailScript> ();
		CheckPontsScript before = pool;
		result.restartClicked ();
		Engine.Frame ();
		Assert.Equal (GameScene.Name, Engine.SceneName);
		Assert.NotSame (before, UnityEngine.Object.FindObjectOfType<CheckPontsScript> ());
		foreach (Tuple<Action, string> button in new[] {
			Tuple.Create<Action, string> (result.MapClicked, "LevelSelection"),
			Tuple.Create<Action, string> (result.CharacterClicked, "CharacterSelection"),
			Tuple.Create<Action, string> (result.HomeClicked, "MainMenu"),
			Tuple.Create<Action, string> (pool.LoadLevelSelection, "LevelSelection")
		}) {
			// Every button leaves the pool scene, so the level is loaded again before the next
			// button is pressed.
			Load (1, 1);
			button.Item1 ();
			Engine.Frame ();
			Assert.Equal (button.Item2, Engine.SceneName);
		}
		Time.timeScale = 0f;
		result.ResumeClicked ();
		Assert.Equal (1f, Time.timeScale);
		// LikeClicked prints the store link it opens and records AlreadyRated as 1.
		Assert.Contains ("Open URL: market://details?id=com.example.poolgame", Output (pool.LikeClicked));
		Assert.Equal (1, PlayerPrefs.GetInt ("AlreadyRated"));
	}

	[Fact]
	public void RestartAfterTheLastPointOfLevelEightGoesHome ()
	{
		Load (8, 8);
		// Nine dives clear level 8, so restart loads MainMenu instead of the pool scene.
		Dives (9);
		Do ("click restartClicked");
		Assert.Equal ("MainMenu", Engine.SceneName);
	}

	[Fact]
	public void AdsShowTheBannerTheInterstitialOnceAndRewardTheVideo ()
	{
		// Loading shows the banner. The interstitial shows once and reports it is not ready on the
		// second call. The rewarded video pays 10 coins.
		Assert.Contains ("showing BannerView", Output (() => Load (1, 1)));
		GoogleMobileAdsDemoScript ads = UnityEngine.Object.FindObjectOfType<GoogleMobileAdsDemoScript> ();
		Assert.Contains ("HandleInterstitialOpened", Output (ads.ShowInterstitial));
		Assert.Contains ("Interstitial is not ready yet", Output (ads.ShowInterstitial));
		ads.RequestRewardBasedVideo ();
		Assert.Contains ("HandleRewardBasedVideoRewarded event received for 10 coins", Output (ads.ShowRewardBasedVideo));
	}
}
