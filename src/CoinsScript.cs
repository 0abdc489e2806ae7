using UnityEngine;

/// <summary>
/// On a coin. A contact picks it up.
/// </summary>
public class CoinsScript : MonoBehaviour
{
	/// <summary>
	/// The coins picked up this round.
	/// </summary>
	public static int coins;

	private void OnTriggerEnter (Collider col)
	{
		coins++;
		GameObject.Find ("CoinsSound").GetComponent<AudioSource> ().Play ();
		gameObject.SetActive (false);
	}
}
