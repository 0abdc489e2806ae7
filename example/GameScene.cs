/*
 * Builds the pool scene in code: a player with two characters, the water and its checkpoint
 * script, nine point and camera poses, a hurdle, three coins and the UI panels. Build is handed to
 * Engine.Register together with the name and index. It then wires every created object into the
 * scripts' fields. The static Water, Hurdle, Coins and Ui fields are filled again on each Build,
 * so they always point at the latest scene objects. The helpers at the bottom create objects:
 * Panel and Widget also record each one in Ui, and Label adds a Text on top of that.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The pool scene, built in code as the scene file would hold it. It keeps what the host touches:
/// the colliders for the contacts and the UI objects that "show" prints.
/// </summary>
public static class GameScene
{
	public const string Name = "Pool";

	public const int Index = 3;

	public static BoxCollider Water;

	public static Collider Hurdle;

	public static readonly List<Collider> Coins = new List<Collider> ();

	public static readonly List<GameObject> Ui = new List<GameObject> ();

	public static void Register ()
	{
		// Nothing here calls Build directly; it is only passed to Engine.Register.
		Engine.Register (Name, Index, Build);
	}

	private static void Build ()
	{
		// Coins and Ui are static and outlive a scene, so they are cleared first. Without this, a
		// second Build would append after the old entries, and Coins[0] would still be the
		// previous scene's coin.
		Coins.Clear ();
		Ui.Clear ();
		GameObject player = new GameObject ("Player", typeof (Rigidbody), typeof (PlayerScrpt));
		player.GetComponent<Rigidbody> ().useGravity = false;
		GameObject[] characters = new GameObject[2];
		for (int i = 0; i < characters.Length; i++) {
			// Each character is a child of Player and gets head, foot and flop children. Each
			// child has a collider tagged with its part name, so Character1/foot is tagged "foot".
			characters [i] = Child ("Character" + i, player, typeof (Animator), typeof (FlipCounts));
			foreach (string part in new[] { "head", "foot", "flop" }) {
				Child (part, characters [i], typeof (Collider)).tag = part;
			}
		}
		new GameObject ("CharacterManager", typeof (characterManagerScript)).GetComponent<characterManagerScript> ().Characters = characters;

		LevelsHandlerScript levels = new GameObject ("LevelsHandler", typeof (LevelsHandlerScript)).GetComponent<LevelsHandlerScript> ();
		GameObject water = new GameObject ("Water", typeof (BoxCollider), typeof (CheckPontsScript), typeof (AudioSource));
		Water = water.GetComponent<BoxCollider> ();
		CheckPontsScript pool = water.GetComponent<CheckPontsScript> ();
		// The splash sound is the Water object's own AudioSource. WaterSplash is a child of Water
		// and starts inactive.
		pool.splashSound = water.GetComponent<AudioSource> ();
		pool.waterSplash = Child ("WaterSplash", water);
		pool.waterSplash.SetActive (false);
		foreach (string sound in new[] { "WaterSplashSound", "GameCompleteSound", "CoinsSound" }) {
			new GameObject (sound, typeof (AudioSource));
		}

		levels.PointPositions = new Transform[9];
		pool.CamViews = new GameObject[9];
		pool.InitialPositions = new Transform[9];
		// Point, camera view and initial position share the index i. Point i sits at (0, 3+i, -2i)
		// and view i at (0, 5+i, -6-2i), so for i = 2 they are (0, 5, -4) and (0, 7, -10).
		for (int i = 0; i < 9; i++) {
			levels.PointPositions [i] = At ("Point" + i, new Vector3 (0f, 3f + i, -2f * i));
			levels.PointPositions [i].rotation = new Quaternion (0f, 0f, 0.1f * i, 1f);
			pool.CamViews [i] = At ("CamView" + i, new Vector3 (0f, 5f + i, -6f - 2f * i)).gameObject;
			// The camera views have no parent, so their localPosition equals their world position
			// and each initial position starts on its view.
			pool.InitialPositions [i] = At ("InitialPosition" + i, pool.CamViews [i].transform.localPosition);
		}
		pool.targetPos = At ("TargetPos", new Vector3 (0f, 1f, 4f)).gameObject;
		// The camera starts out following view 0.
		new GameObject ("Main Camera", typeof (SmoothFollow)).GetComponent<SmoothFollow> ().target = pool.CamViews [0].transform;

		pool.LevelsName = new[] { "Sunny Pool", "Garden Pool", "Roof Pool", "Night Pool", "Beach Pool", "Mountain Lake", "Ice Pool", "Olympic Pool" };
		pool.enjoyText = new[] { "Awesome!", "Great Dive!", "Perfect!", "Splendid!", "Wow!" };
		// Panel fixes each panel's starting state: only StartButton and Hud start active, and
		// every other panel starts hidden.
		pool.StartButton = Panel ("StartButton", true);
		pool.DiveButton = Panel ("DiveButton", false);
		pool.Hud = Panel ("Hud", true);
		pool.EnvText = Label ("EnvText", pool.Hud);
		pool.RoundBox = Panel ("RoundBox", false);
		pool.RoundsText = Label ("RoundsText", pool.RoundBox);
		pool.CompleteBox = Panel ("CompleteBox", false);
		pool.flipText = Label ("FlipText", pool.CompleteBox);
		pool.EnjoyText = Label ("EnjoyText", pool.CompleteBox);
		pool.CompleteDialoige = Panel ("CompleteDialoige", false);
		pool.FlopeDialouge = Panel ("FlopeDialouge", false);
		pool.FlopeDialougeVideo = Panel ("FlopeDialougeVideo", false);
		pool.videoBar = Widget ("VideoBar", pool.FlopeDialougeVideo, typeof (Image)).GetComponent<Image> ();
		pool.VideoBTN = Widget ("VideoBTN", pool.FlopeDialougeVideo);
		pool.videonotAvailable = Label ("VideoNotAvailable", pool.FlopeDialougeVideo);
		pool.LoadingIcon = Panel ("LoadingIcon", false);
		pool.RateUsDialouge = Panel ("RateUsDialouge", false);
		// Both result screens come from ResultScreen, so each has its own GameFailScript and
		// labels.
		pool.FailedDialouge = ResultScreen ("FailedDialouge");
		pool.LevelCompleteDial = ResultScreen ("LevelCompleteDial");

		Hurdle = new GameObject ("Hurdle", typeof (Collider), typeof (GameOverScript)).GetComponent<Collider> ();
		for (int i = 0; i < 3; i++) {
			// Coin i sits at (0, 2, -1-i), from z = -1 for coin 0 to z = -3 for coin 2. Coins
			// keeps the same order as the names.
			Coins.Add (At ("Coin" + i, new Vector3 (0f, 2f, -1f - i)).gameObject.AddComponent<Collider> ());
			Coins [i].gameObject.AddComponent<CoinsScript> ();
		}
		new GameObject ("AdsManager", typeof (GoogleMobileAdsDemoScript));
	}

	private static GameObject ResultScreen (string name)
	{
		// The screen starts hidden, and its FlipsAwardObj is hidden too. The award text lives
		// inside FlipsAwardObj, so it shows only when that object is shown.
		GameObject screen = Panel (name, false);
		GameFailScript result = screen.AddComponent<GameFailScript> ();
		result.jumps = Label ("Jumps", screen);
		result.flips = Label ("Flips", screen);
		result.bestjumps = Label ("BestJumps", screen);
		result.bestflips = Label ("BestFlips", screen);
		result.coins = Label ("Coins", screen);
		result.FlipsAwardObj = Widget ("FlipsAwardObj", screen);
		result.FlipsAwardObj.SetActive (false);
		result.FlipsAwardtext = Label ("FlipsAwardText", result.FlipsAwardObj);
		return screen;
	}

	private static GameObject Child (string name, GameObject parent, params Type[] components)
	{
		GameObject child = new GameObject (name, components);
		// The child is attached through transform.parent, so any later placement is relative to
		// the parent's transform.
		child.transform.parent = parent.transform;
		return child;
	}

	private static Transform At (string name, Vector3 position)
	{
		// The pose has no parent, so the position set here is its world position.
		Transform pose = new GameObject (name).transform;
		pose.position = position;
		return pose;
	}

	private static GameObject Panel (string name, bool active)
	{
		GameObject panel = new GameObject (name);
		panel.SetActive (active);
		Ui.Add (panel);
		return panel;
	}

	private static GameObject Widget (string name, GameObject parent, params Type[] components)
	{
		// Widget both parents and registers the object, so nested labels appear in Ui next to the
		// panels.
		GameObject widget = Child (name, parent, components);
		Ui.Add (widget);
		return widget;
	}

	private static Text Label (string name, GameObject parent)
	{
		return Widget (name, parent, typeof (Text)).GetComponent<Text> ();
	}
}
