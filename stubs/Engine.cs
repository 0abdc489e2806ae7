// Stand-in for the host side of the Unity engine, which Unity's player does: the scenes, the frame
// loop, the coroutines and Invoke, gravity and the trigger contacts. The example and the tests drive
// it; the game's scripts reach it only through the UnityEngine stand-in. Scene files are not read:
// the host registers a scene that it builds in code, and any other name loads an empty scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public static class Engine
	{
		/// <summary>
		/// The fixed step of a frame, in seconds.
		/// </summary>
		public const float Step = 1f / 60f;

		/// <summary>
		/// Every object of the loaded scene, in the order they were made.
		/// </summary>
		public static readonly List<GameObject> Objects = new List<GameObject> ();

		private class Scheduled
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public string method;
			public int frame;
			public double time;
		}

		private static readonly Dictionary<string, KeyValuePair<int, Action>> scenes = new Dictionary<string, KeyValuePair<int, Action>> ();

		private static readonly List<Scheduled> coroutines = new List<Scheduled> ();

		private static readonly List<Scheduled> invokes = new List<Scheduled> ();

		private static string pending;

		private static bool building;

		private static int frame;

		internal static double Clock;

		public static string SceneName { get; private set; }

		public static int SceneIndex { get; private set; }

		public static void Register (string name, int index, Action build)
		{
			scenes [name] = new KeyValuePair<int, Action> (index, build);
		}

		internal static string NameOf (int index)
		{
			return scenes.Where (scene => scene.Value.Key == index).Select (scene => scene.Key).DefaultIfEmpty (index.ToString ()).First ();
		}

		/// <summary>
		/// Unloads the scene, with OnDestroy for every behaviour that woke, and loads the named one:
		/// builds it, then Awake and OnEnable for every active behaviour. Statics keep their values.
		/// </summary>
		public static void Load (string name)
		{
			foreach (Behaviour behaviour in Objects.SelectMany (go => go.GetComponents<Behaviour> ()).Where (behaviour => behaviour.awake).ToList ()) {
				behaviour.Send ("OnDestroy");
			}
			Objects.Clear ();
			coroutines.Clear ();
			invokes.Clear ();
			pending = null;
			KeyValuePair<int, Action> scene;
			bool known = scenes.TryGetValue (name, out scene);
			SceneName = name;
			SceneIndex = known ? scene.Key : -1;
			if (known) {
				building = true;
				scene.Value ();
				building = false;
			}
			foreach (Behaviour behaviour in Live (false)) {
				Wake (behaviour, false);
			}
		}

		internal static void LoadAtFrameEnd (string name)
		{
			pending = name;
		}

		/// <summary>
		/// Awake once, when its object is first active; then OnEnable when enabled, and again on each
		/// later activation (again).
		/// </summary>
		internal static void Wake (Behaviour behaviour, bool again)
		{
			if (building || !behaviour.gameObject.activeInHierarchy || (behaviour.awake && !again)) {
				return;
			}
			if (!behaviour.awake) {
				behaviour.awake = true;
				behaviour.Send ("Awake");
			}
			if (behaviour.live) {
				behaviour.Send ("OnEnable");
			}
		}

		private static List<Behaviour> Live (bool enabledOnly)
		{
			return Objects.Where (go => go.activeInHierarchy).SelectMany (go => go.GetComponents<Behaviour> ()).Where (behaviour => behaviour.enabled || !enabledOnly).ToList ();
		}

		/// <summary>
		/// One frame: Start for behaviours new to it, gravity, Update, the Invokes and coroutines that
		/// are due, then a scene change asked for during the frame.
		/// </summary>
		public static void Frame ()
		{
			frame++;
			Time.deltaTime = Step * Time.timeScale;
			Clock += Time.deltaTime;
			foreach (Behaviour behaviour in Live (true).Where (behaviour => !behaviour.started)) {
				if (behaviour.live) {
					behaviour.started = true;
					behaviour.Send ("Start");
				}
			}
			foreach (Rigidbody body in Objects.Where (go => go.activeInHierarchy).Select (go => go.GetComponent<Rigidbody> ()).Where (body => body != null && body.useGravity)) {
				body.velocity = body.velocity + new Vector3 (0f, -9.81f, 0f) * Time.deltaTime;
				body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
			}
			foreach (Behaviour behaviour in Live (true).Where (behaviour => behaviour.started)) {
				if (behaviour.live) {
					behaviour.Send ("Update");
				}
			}
			foreach (Scheduled call in invokes.Where (call => call.time <= Clock).ToList ()) {
				invokes.Remove (call);
				call.owner.Send (call.method);
			}
			foreach (Scheduled step in coroutines.Where (step => step.frame <= frame && step.time <= Clock).ToList ()) {
				if (coroutines.Contains (step)) {
					Resume (step);
				}
			}
			if (pending != null) {
				Load (pending);
			}
		}

		public static void Run (float seconds)
		{
			for (int frames = (int)Math.Round (seconds / Step); frames > 0; frames--) {
				Frame ();
			}
		}

		/// <summary>
		/// The other collider enters the trigger: its behaviours get OnTriggerEnter while both colliders
		/// are enabled and both objects active.
		/// </summary>
		public static void Contact (Collider trigger, Collider other)
		{
			if (trigger.enabled && other.enabled && trigger.gameObject.activeInHierarchy && other.gameObject.activeInHierarchy) {
				trigger.gameObject.SendMessage ("OnTriggerEnter", other);
			}
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			Scheduled step = new Scheduled { owner = owner, routine = routine };
			coroutines.Add (step);
			Resume (step);
		}

		/// <summary>
		/// Runs the coroutine to its next yield: WaitForSeconds waits that long in game time, anything
		/// else one frame.
		/// </summary>
		private static void Resume (Scheduled step)
		{
			if (!step.routine.MoveNext ()) {
				coroutines.Remove (step);
				return;
			}
			WaitForSeconds wait = step.routine.Current as WaitForSeconds;
			step.frame = frame + 1;
			step.time = wait == null ? 0 : Clock + wait.seconds;
		}

		/// <summary>
		/// Stops the coroutines of behaviours whose object is no longer active.
		/// </summary>
		internal static void StopCoroutines ()
		{
			coroutines.RemoveAll (step => !step.owner.gameObject.activeInHierarchy);
		}

		internal static void Invoke (MonoBehaviour owner, string method, float delay)
		{
			invokes.Add (new Scheduled { owner = owner, method = method, time = Clock + delay });
		}
	}
}
