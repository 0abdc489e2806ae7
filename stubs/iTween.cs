// Stand-in for iTween, the tweening asset: ValueTo alone, written from the game's calls. The tween is
// a component on the target that eases the value over its time, one step a frame.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInOutCubic
	}

	private float from;

	private float to;

	private float time;

	private float elapsed;

	private string onupdate;

	private string oncomplete;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable hash = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			hash [args [i]] = args [i + 1];
		}
		return hash;
	}

	/// <summary>
	/// Over "time" seconds of frames, eases the value from "from" to "to" (easeInOutCubic, the one
	/// ease type here) and sends "onupdate" with it to the target every frame; it ends on "to"
	/// exactly, then sends "oncomplete".
	/// </summary>
	public static void ValueTo (GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween> ();
		tween.from = Convert.ToSingle (args ["from"]);
		tween.to = Convert.ToSingle (args ["to"]);
		tween.time = Convert.ToSingle (args ["time"]);
		tween.onupdate = (string)args ["onupdate"];
		tween.oncomplete = (string)args ["oncomplete"];
	}

	private void Update ()
	{
		elapsed += Time.deltaTime;
		float t = Math.Min (elapsed / time, 1f);
		float eased = t < 0.5f ? 4f * t * t * t : 1f - (float)Math.Pow (2f - 2f * t, 3) / 2f;
		gameObject.SendMessage (onupdate, t < 1f ? from + (to - from) * eased : to);
		if (t >= 1f) {
			enabled = false;
			if (oncomplete != null) {
				gameObject.SendMessage (oncomplete);
			}
		}
	}
}
