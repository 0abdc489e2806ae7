/*
 * Runs one level of a checkpoint diving game: a head or foot contact with this trigger scores the
 * current checkpoint, while a flop contact ends the attempt. A scored checkpoint plays a timed
 * splash sequence and freezes the player; ActivePlayer then advances the shared
 * LevelsHandlerScript.point, shows a round banner at points 3 and 6, and re-arms the trigger. A
 * flop opens a dialog that becomes a rewarded-video offer after two seconds, with a draining bar:
 * a fully watched Unity Ads video moves the player back to the last checkpoint, and an empty bar
 * shows the failed dialog. The static over flag, also read by GameOverScript, blocks every contact
 * until a new checkpoint, a revival or game over clears it. Level progress and per-level bests are
 * kept in PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class CheckPontsScript : MonoBehaviour
{
	private Animator anim;

	private GameObject Player;

	/// <summary>
	/// Parent of the selected character; every physics reset and checkpoint move acts on this
	/// object and its Rigidbody, not on the character itself.
	/// </summary>
	private Transform playerParent;

	public GameObject waterSplash;

	public  GameObject StartButton;

	public GameObject CompleteDialoige;

	public GameObject DiveButton;

	public GameObject CompleteBox;

	public GameObject FailedDialouge;

	public GameObject FlopeDialougeVideo;

	public GameObject LevelCompleteDial;

	public  GameObject FlopeDialouge;

	public GameObject RoundBox;

	public GameObject Hud;

	public GameObject LoadingIcon;

	public GameObject RateUsDialouge; 

	public GameObject targetPos;

	/// <summary>
	/// Set on the first scoring or flop contact; while true, both this trigger and GameOverScript
	/// ignore contacts.
	/// </summary>
	public static bool over;

	/// <summary>
	/// While true, Update eases the current checkpoint's camera view toward targetPos; cleared on
	/// any contact and by ResetPlayer.
	/// </summary>
	public static bool ChangePos;

	public static bool PrePos;


	public AudioSource splashSound;

	public Text flipText;

	public Text EnjoyText;

	public Text EnvText;

	public Text RoundsText;

	public string[] enjoyText;

	public Image videoBar;

	/// <summary>
	/// While true, Update drains videoBar; set when the video offer opens or when an ad is skipped,
	/// fails or is not ready, and cleared while an ad plays or after a revival.
	/// </summary>
	public static bool timlimit;

	public GameObject VideoBTN;

	public Text videonotAvailable;

	public string[] LevelsName;

	private int currentLevel;

	private static int CurrentRound;

	private static float waitingTimeForAd;

	private bool testmode;

	/// <summary>
	/// Indexed by LevelsHandlerScript.point, so one entry is needed per checkpoint, indices 0 to 8;
	/// InitialPositions holds each view's starting local position.
	/// </summary>
	public GameObject[] CamViews;

	public Transform[] InitialPositions;

	public static Transform PreCamPos;

	private Rigidbody playerRb;

	private void Awake ()
	{
		// Initializing in Awake starts the ad service before any Start runs; the second argument
		// turns test mode off.
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
	}

	private void Start ()
	{
		// Statics outlive a scene reload, so the shared flags, the ad wait and the round are reset
		// here before play begins.
		waitingTimeForAd = 0.0f;
		playerRb = GameObject.Find ("Player").GetComponent<Rigidbody> ();
		Time.timeScale = 1.0f;
		// C_Level is 1-based: level 1 shows LevelsName[0], so the key must hold at least 1 before
		// this scene loads.
		currentLevel = PlayerPrefs.GetInt ("C_Level");
		Player = characterManagerScript.SelectedCharcter;
		playerParent = Player.transform.parent;
		anim = Player.GetComponent<Animator> ();
		over = false;
		PrePos = ChangePos = timlimit = false;
		EnvText.text = LevelsName [currentLevel - 1];
		CurrentRound = 1;
		StartCoroutine (RoundsFun ());
		CoinsScript.coins = 0;
		// A missing Sound preference reads as 0, which mutes these three sources and also skips
		// the splash clip on contact.
		GameObject.Find ("WaterSplashSound").GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("Sound");
		GameObject.Find ("GameCompleteSound").GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("Sound");
		GameObject.Find ("CoinsSound").GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("Sound");
	}

	void didCompleteRewardedVideo(ChartboostSDK.CBLocation location, int reward) {
		Debug.Log("Chartboost Rewarded Video Complete");
		GiveUserReward ();
	}

	private void Showchartboost()
	{
		ChartboostSDK.Chartboost.showRewardedVideo (ChartboostSDK.CBLocation.GameOver);
		Debug.Log ("Chartboost show");
		ChartboostSDK.Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
		didCompleteRewardedVideo (ChartboostSDK.CBLocation.GameScreen, 0);
	}


	/// <summary>
	/// Hides the HUD and shows the round number for two seconds; started on load for round 1 and by
	/// ActivePlayer for rounds 2 and 3.
	/// </summary>
	private IEnumerator RoundsFun ()
	{
		Hud.SetActive (false);
		RoundBox.SetActive (true);
		RoundsText.text = CurrentRound + string.Empty;
		print ("Current Round IS : " + CurrentRound);
		yield return new WaitForSeconds (2f);
		RoundBox.SetActive (false);
		Hud.SetActive (true);
	}

	private void Update ()
	{
		if (timlimit == true) {
			// The bar loses 0.2 per second, so a full bar empties in 5 seconds (1.0 / 0.2).
			videoBar.fillAmount -= 0.20f * Time.deltaTime;
		}
		// Image.fillAmount is clamped to 0..1, so the drain lands exactly on 0 and this equality
		// holds; clearing over makes the branch fire only once.
		if (videoBar.fillAmount == 0f && over == true) {
			GameOverCall ();
			FlopeDialougeVideo.SetActive (false);
			over = false;
		}
		if (ChangePos == true) {
			// The lerp factor grows with the player's speed: at 10 units per second and a 0.02 s
			// frame it is 0.011 * 10 * 0.02 = 0.0022, so the view closes about 0.2% of the gap
			// that frame.
			CamViews [LevelsHandlerScript.point].transform.position = Vector3.Lerp (CamViews [LevelsHandlerScript.point].transform.position, targetPos.transform.position, 0.011f * playerRb.velocity.magnitude * Time.deltaTime);
		}
	}

	public void FillTimeAgain ()
	{
		videoBar.fillAmount = 1.0f;
	}

	private void OnTriggerEnter (Collider col)
	{
		// The over guard and the disabled BoxCollider together make only the first contact count
		// until ActivePlayer or PlayerResetRoutine turns both back.
		if (over == false) {
			if (col.gameObject.tag == "head" || col.gameObject.tag == "foot") {
				ChangePos = false;
				print ("Complete cehckpoint");
				FindObjectOfType<SmoothFollow> ().enabled = false;
				over = true;
				StartCoroutine (WaterSplashes ());
				GetComponent<BoxCollider> ().enabled = false;


				if (PlayerPrefs.GetFloat ("Sound") > 0f) {
					splashSound.Play ();
				}

				flipText.text = string.Empty + FlipCounts.flipCount;
				// Random.Range with ints excludes the upper bound, so indices 0 to 4 are picked
				// and enjoyText needs at least five entries.
				EnjoyText.text = enjoyText [UnityEngine.Random.Range (0, 5)];
				CompleteBox.SetActive (true);
				JumpsAndFlipsStatus ();
				// Point 8 is the ninth and last checkpoint. On level 8 only the level-complete
				// dialog appears; other levels go through GameIsCompleted, which saves progress.
				// WaterSplashes still runs, and ActivePlayer later raises point to 9.
				if (LevelsHandlerScript.point == 8) {
					if (currentLevel == 8) {
						
						LevelCompleteDial.SetActive (true);
					} else {
						
						GameIsCompleted ();
					}
				}


			}


			// A flop stops input and camera follow but leaves the trigger collider on; the over
			// flag alone blocks repeats.
			if (col.gameObject.tag == "flop") {
				print ("Floped");
				ChangePos = false;
				FindObjectOfType<PlayerScrpt> ().enabled = false;
				FindObjectOfType<SmoothFollow> ().enabled = false;
				over = true;
				ShowFlopedDialouge ();

			}

		}
	}


	/// <summary>
	/// Keeps per-level bests that only ever rise, keyed by CurrentLevel, a separate key from
	/// C_Level. Example: Flips3 holds 4, tempFlipCount is 2 and Flips is 3, so 5 &gt; 4 and Flips3
	/// becomes 5. Jumps stores the checkpoint index reached.
	/// </summary>
	void JumpsAndFlipsStatus(){
		int currentLev = PlayerPrefs.GetInt ("CurrentLevel");
		int previousFlips = PlayerPrefs.GetInt ("Flips");
		int previousJumps = PlayerPrefs.GetInt ("Jumps");


		if (PlayerPrefs.GetInt ("Flips" + currentLev) < (FlipCounts.tempFlipCount + previousFlips)) {
			PlayerPrefs.SetInt ("Flips" + currentLev, (FlipCounts.tempFlipCount + previousFlips));
		}

		if (PlayerPrefs.GetInt ("Jumps" + currentLev) < (LevelsHandlerScript.point)) {
			PlayerPrefs.SetInt ("Jumps" + currentLev, (LevelsHandlerScript.point));
			print ("Staus :" + PlayerPrefs.GetInt ("Jumps"));
		}
	}

	public void LikeClicked(){
		Application.OpenURL ("market://details?id=com.example.poolgame");
		PlayerPrefs.SetInt ("AlreadyRated", 1);
	}
	/// <summary>
	/// Advances C_Level, and unlocks one more level only when the highest unlocked one was played.
	/// Example: C_Level 2 and T_Levels 2 give 3 and 3; replaying level 1 with T_Levels 3 gives
	/// C_Level 2 and leaves T_Levels at 3. T_Levels reads as 1 when unset.
	/// </summary>
	private void GameIsCompleted ()
	{

		CompleteDialoige.SetActive (true);
		// This local shadows the field, so the field keeps the level being played.
		int currentLevel = PlayerPrefs.GetInt ("C_Level");
		int totalLevels = PlayerPrefs.GetInt ("T_Levels", 1);

		if (currentLevel == totalLevels) {
			totalLevels++;
			print ("NEXT LEVEL");
			PlayerPrefs.SetInt ("T_Levels", totalLevels);
		}
		currentLevel++;
		PlayerPrefs.SetInt ("C_Level", currentLevel);

		print ("Current LEvel" + (currentLevel));
		print ("TottalLevels LEvel" + (totalLevels));

		StartCoroutine (LevelCompleted ());
	}

	/// <summary>
	/// Shows an interstitial if one has loaded, then after 3 seconds swaps the completion banner
	/// for the level-complete dialog.
	/// </summary>
	private IEnumerator LevelCompleted ()
	{
		FindObjectOfType<GoogleMobileAdsDemoScript> ().ShowInterstitial ();
		yield return new WaitForSeconds (3f);
		CompleteDialoige.SetActive (false);
		LevelCompleteDial.SetActive (true);
	}

	public void LoadLevelSelection ()
	{
		Application.LoadLevel ("LevelSelection");
	}

	/// <summary>
	/// Parks the player after a scored dive: gravity off, velocity zeroed, rotation frozen, input
	/// and colliders off, and the Start button shown in place of Dive.
	/// </summary>
	private void completePoint ()
	{
		FindObjectOfType<PlayerScrpt> ().enabled = false;
		PlayerScrpt.rotate = false;
		PlayerScrpt.playerRotate = false;
		playerParent.GetComponent<Rigidbody> ().useGravity = false;
		playerParent.GetComponent<Rigidbody> ().velocity = Vector3.zero;
		playerParent.GetComponent<Rigidbody> ().freezeRotation = true;
		FindObjectOfType<PlayerScrpt> ().DiableColliders ();
		StartButton.SetActive (true);
		DiveButton.SetActive (false);
	}

	/// <summary>
	/// Same freeze as completePoint, plus ChangePos is cleared so the camera stops easing.
	/// </summary>
	private void ResetPlayer ()
	{
		FindObjectOfType<PlayerScrpt> ().enabled = false;
		PlayerScrpt.rotate = false;
		PlayerScrpt.playerRotate = false;
		playerParent.GetComponent<Rigidbody> ().useGravity = false;
		playerParent.GetComponent<Rigidbody> ().velocity = Vector3.zero;
		playerParent.GetComponent<Rigidbody> ().freezeRotation = true;
		FindObjectOfType<PlayerScrpt> ().DiableColliders ();
		StartButton.SetActive (true);
		DiveButton.SetActive (false);
		ChangePos = false;
	}

	public void ActivePlayerOnReset ()
	{

		// Pauses the drain while an ad plays; HandleShowResult restarts it on skip or failure.
		timlimit = false;

		if (Advertisement.IsReady ("rewardedVideo")) {			
			ShowOptions options = new ShowOptions ();
			options.resultCallback = HandleShowResult;

			Advertisement.Show ("rewardedVideo", options);

		} else {
			// No ad is ready, so the bar resumes draining and a one-second notice appears.
			timlimit = true;
			Debug.Log ("Ads nahi hain");

			StartCoroutine (NoAds ());
			return;
		}

	}

	private IEnumerator LoadingAds ()
	{
		float duration = Time.time + 3.0f;



		while (Time.time < duration) {
			Debug.Log ("Wait duration" + duration);
			LoadingIcon.SetActive (true);
			yield return null;
		}
		LoadingIcon.SetActive (false);
		if (Advertisement.IsReady ("rewardedVideo")) {			
			ShowOptions options = new ShowOptions ();
			options.resultCallback = HandleShowResult;
			Advertisement.Show ("rewardedVideo", options);
		}
		timlimit = true;

		StartCoroutine (NoAds ());


	}

	private IEnumerator LaodUnityAd ()
	{
		print ("CALL");

		if (waitingTimeForAd < 2.0f) {
			while (waitingTimeForAd < 2.0f && (!Advertisement.isInitialized || !Advertisement.IsReady ("rewardedVideo"))) {
				Debug.Log ("Wait" + waitingTimeForAd);
				waitingTimeForAd = waitingTimeForAd + 0.5f;
				yield return new WaitForSeconds (0.5f);

				yield return null;

			}
		}

		if (waitingTimeForAd < 2.0f) {
			Debug.Log ("Band kro Ads");
		}

		Debug.Log ("Show Ad After Laod");

		ShowOptions options = new ShowOptions ();
		options.resultCallback = HandleShowResult;

		Advertisement.Show ("rewardedVideo", options);

	}

	private IEnumerator NoAds ()
	{
		videonotAvailable.text = "Ads are not ready";
		yield return new WaitForSeconds (1f);
		videonotAvailable.text = string.Empty;
	}

	/// <summary>
	/// Only a fully watched ad restores the player. Skipped and failed results log and let the
	/// paused countdown run on.
	/// </summary>
	private void HandleShowResult (ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			GiveUserReward ();
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			timlimit = true;
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			timlimit = true;
			break;
		}
	}

	public void GiveUserReward()
	{

		StartCoroutine (PlayerResetRoutine());
	}

	/// <summary>
	/// Revives at the last checkpoint without advancing point, so the same jump is retried with the
	/// camera view put back at InitialPositions[point].
	/// </summary>
	IEnumerator PlayerResetRoutine()
	{
		playerParent.position = LevelsHandlerScript.lastCheckPointPosition.position;
		playerParent.rotation = LevelsHandlerScript.lastCheckPointPosition.rotation;
		// The parent is switched off for 0.1 s after the move; ResetPlayer then runs on the
		// reactivated object and zeroes its velocity.
		playerParent.gameObject.SetActive (false);

		yield return new WaitForSeconds (0.1f);
		playerParent.gameObject.SetActive (true);

		ResetPlayer ();
		FlopeDialougeVideo.SetActive (false);
		timlimit = false;
		FillTimeAgain ();
		FlipCounts.tempFlipCount = 0;
		FindObjectOfType<PlayerScrpt> ().enabled = true;
		FindObjectOfType<SmoothFollow> ().enabled = true;

		Transform initialPosition = InitialPositions [LevelsHandlerScript.point];

		CamViews [LevelsHandlerScript.point].transform.localPosition = initialPosition.localPosition;
		print (initialPosition.localPosition);
		over = false;
		GetComponent<BoxCollider> ().enabled = true;

	}


	/// <summary>
	/// Reached only from Update, once the video bar is empty while over is still set.
	/// </summary>
	private void GameOverCall ()
	{
		FailedDialouge.SetActive (true);
		FindObjectOfType<GoogleMobileAdsDemoScript> ().ShowInterstitial ();
	}

	/// <summary>
	/// Called from this trigger and from GameOverScript. Invoke finds ShowFlopedVideoDial by name,
	/// so renaming it stops the video offer from opening.
	/// </summary>
	public void ShowFlopedDialouge ()
	{
		JumpsAndFlipsStatus ();
		FlopeDialouge.SetActive (true);
	
		Invoke ("ShowFlopedVideoDial", 2f);
	}

	private void ShowFlopedVideoDial ()
	{
		FlopeDialouge.SetActive (false);
		FlopeDialougeVideo.SetActive (true);
		print ("Show floped dilaouge");
		timlimit = true;
	}



	/// <summary>
	/// Example: point 2 becomes 3, which sets round 2 and shows its banner; point 5 becomes 6 for
	/// round 3. After the last checkpoint point reaches 9, and the guard below keeps CamViews from
	/// being read at index 9.
	/// </summary>
	private void ActivePlayer ()
	{
		print ("Active Player");
		LevelsHandlerScript.point++;
		if (LevelsHandlerScript.point == 3) {
			
			CurrentRound = 2;
			StartCoroutine (RoundsFun ());
		}
		if (LevelsHandlerScript.point == 6) {

			CurrentRound = 3;
			StartCoroutine (RoundsFun ());
		}
			
		FindObjectOfType<LevelsHandlerScript> ().EnableNextPoint ();
		CompleteBox.SetActive (false);
		FlipCounts.tempFlipCount = 0;
		playerParent.gameObject.SetActive (true);
		FindObjectOfType<PlayerScrpt> ().enabled = true;
		FindObjectOfType<SmoothFollow> ().enabled = true;
		if (LevelsHandlerScript.point < 9) {
			FindObjectOfType<SmoothFollow> ().target = CamViews [LevelsHandlerScript.point].transform;
		}
		over = false;
		GetComponent<BoxCollider> ().enabled = true;
	}

	private IEnumerator WaterSplashesonFloped ()
	{
		yield return new WaitForSeconds (0.2f);
		waterSplash.SetActive (true);
		yield return new WaitForSeconds (1f);
		ResetPlayer ();
		yield return new WaitForSeconds (0.3f);
		waterSplash.SetActive (false);
		playerParent.gameObject.SetActive (false);
		Invoke ("ActivePlayer", 0.1f);
	}

	/// <summary>
	/// Timeline after a scoring contact: the splash shows at 0.2 s, the player freezes at 1.2 s,
	/// splash and player hide at 1.5 s, and ActivePlayer runs at about 1.6 s, invoked by name.
	/// </summary>
	private IEnumerator WaterSplashes ()
	{
		yield return new WaitForSeconds (0.2f);
		waterSplash.SetActive (true);
		yield return new WaitForSeconds (1f);
		completePoint ();
		yield return new WaitForSeconds (0.3f);
		waterSplash.SetActive (false);
		playerParent.gameObject.SetActive (false);
		Invoke ("ActivePlayer", 0.1f);
	}
}
