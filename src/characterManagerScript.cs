using UnityEngine;

/// <summary>
/// Shows the character picked on the character selection and hides the others.
/// </summary>
public class characterManagerScript : MonoBehaviour
{
	/// <summary>
	/// The shown character. Its parent is the player's object, which holds the Rigidbody and
	/// PlayerScrpt.
	/// </summary>
	public static GameObject SelectedCharcter;

	public GameObject[] Characters;

	private void Awake ()
	{
		int selected = PlayerPrefs.GetInt ("SelectedCharacter", 0);
		for (int i = 0; i < Characters.Length; i++) {
			Characters [i].SetActive (i == selected);
		}
		SelectedCharcter = Characters [selected];
	}
}
