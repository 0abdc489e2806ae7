using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part: loads the pool scene and turns typed commands, one a line, into the player's
/// taps, the physics contacts and the animation events, then runs a frame.
/// Arguments: the level picked on the map and the levels unlocked (1 and 1 when left out).
/// </summary>
public static class Program
{
	public static void Main (string[] args)
	{
		StartLevel (args.Length > 0 ? int.Parse (args [0]) : 1, args.Length > 1 ? int.Parse (args [1]) : 1);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Command (line);
		}
	}

	/// <summary>
	/// Saves the level as the level map leaves it, loads the pool scene and runs its first frame.
	/// </summary>
	public static void StartLevel (int level, int unlocked)
	{
		PlayerPrefs.SetInt ("C_Level", level);
		PlayerPrefs.SetInt ("CurrentLevel", level);
		PlayerPrefs.SetInt ("T_Levels", unlocked);
		GameScene.Register ();
		Engine.Load (GameScene.Name);
		Engine.Frame ();
	}

	/// <summary>
	/// start, flip, coin, head, foot, flop, hurdle, click METHOD, noads, wait SECONDS, show.
	/// </summary>
	public static void Command (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.Length == 0 ? string.Empty : words [0]) {
		case "start":
			Click ("StartClicked");
			break;
		case "flip":
			characterManagerScript.SelectedCharcter.SendMessage ("flipsssss");
			break;
		case "coin":
			Collider coin = GameScene.Coins.FirstOrDefault (c => c.gameObject.activeSelf);
			if (coin != null) {
				Engine.Contact (coin, Part ("foot"));
			}
			break;
		case "head":
		case "foot":
		case "flop":
			Engine.Contact (GameScene.Water, Part (words [0]));
			break;
		case "hurdle":
			Engine.Contact (GameScene.Hurdle, Part ("foot"));
			break;
		case "click":
			Click (words [1]);
			break;
		case "noads":
			Advertisement.adsReady = false;
			break;
		case "wait":
			Engine.Run (float.Parse (words [1], CultureInfo.InvariantCulture));
			return;
		case "show":
			Show ();
			return;
		default:
			Console.WriteLine ("Commands: start, flip, coin, head, foot, flop, hurdle, click METHOD, noads, wait SECONDS, show");
			return;
		}
		Engine.Frame ();
	}

	private static Collider Part (string tag)
	{
		return characterManagerScript.SelectedCharcter.transform.GetComponentsInChildren<Collider> (true).First (part => part.gameObject.tag == tag);
	}

	/// <summary>
	/// A button wired to that public method of a script on a shown object.
	/// </summary>
	private static void Click (string method)
	{
		foreach (MonoBehaviour script in Engine.Objects.Where (go => go.activeInHierarchy).SelectMany (go => go.GetComponents<MonoBehaviour> ())) {
			MethodInfo handler = script.GetType ().GetMethod (method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
			if (handler != null) {
				handler.Invoke (script, BindingFlags.DoNotWrapExceptions, null, null, null);
				return;
			}
		}
		Console.WriteLine ("No button for " + method);
	}

	private static void Show ()
	{
		Console.WriteLine ("Scene: " + Engine.SceneName);
		foreach (GameObject ui in GameScene.Ui.Where (go => go.activeInHierarchy && Engine.Objects.Contains (go))) {
			Text text = ui.GetComponent<Text> ();
			Image image = ui.GetComponent<Image> ();
			Console.WriteLine ("  " + ui.name + (text != null ? ": " + text.text : string.Empty) + (image != null ? ": " + image.fillAmount.ToString ("0.00", CultureInfo.InvariantCulture) : string.Empty));
		}
		Console.WriteLine ("Point: " + LevelsHandlerScript.point);
		Console.WriteLine ("Saved: " + string.Join (", ", PlayerPrefs.Saved.Select (saved => saved.Key + "=" + saved.Value)));
	}
}
