/*
 * Treats any head, foot or flop contact with this obstacle as a flop: it stops control and camera
 * follow, sets CheckPontsScript.over and opens the flop dialogs.
 */
using UnityEngine;


public class GameOverScript : MonoBehaviour
{


	private void OnTriggerEnter (Collider col)
	{	if (CheckPontsScript.over == false) {
			print ("Collision");
			if (col.gameObject.tag == "flop" || col.gameObject.tag == "foot" || col.gameObject.tag == "head") {
				print ("FLOPED from Hurdel");
				FindObjectOfType<PlayerScrpt> ().enabled = false;
				FindObjectOfType<SmoothFollow> ().enabled = false;
				CheckPontsScript.over = true;
				FindObjectOfType<CheckPontsScript> ().ShowFlopedDialouge ();
			}
		}
	}

}
