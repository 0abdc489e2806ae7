using UnityEngine;

/// <summary>
/// On the player's object. CheckPontsScript holds the player between dives; the Start button lets it
/// fall again.
/// </summary>
public class PlayerScrpt : MonoBehaviour
{
	public static bool rotate;

	public static bool playerRotate;

	/// <summary>
	/// Turns off the colliders of the body parts, so a held player touches nothing.
	/// </summary>
	public void DiableColliders ()
	{
		SetBodyColliders (false);
	}

	/// <summary>
	/// The Start button: the reverse of CheckPontsScript.completePoint. The player falls and the
	/// camera view drifts during the fall.
	/// </summary>
	public void StartClicked ()
	{
		Rigidbody body = GetComponent<Rigidbody> ();
		body.useGravity = true;
		body.freezeRotation = false;
		SetBodyColliders (true);
		CheckPontsScript checkPoint = FindObjectOfType<CheckPontsScript> ();
		checkPoint.StartButton.SetActive (false);
		checkPoint.DiveButton.SetActive (true);
		CheckPontsScript.ChangePos = true;
	}

	private void SetBodyColliders (bool on)
	{
		foreach (Collider part in GetComponentsInChildren<Collider> ()) {
			if (part.gameObject.tag == "head" || part.gameObject.tag == "foot" || part.gameObject.tag == "flop") {
				part.enabled = on;
			}
		}
	}
}
