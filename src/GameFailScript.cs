/*
 * Shows the end-of-round summary. On enable it fills in this round's and the saved best jump and
 * flip counts, animates the coin total up from zero, stores the coins and a flip bonus into the
 * saved Cash, and starts a timed flip-award display. iTween calls ChangeCoinText, ChangeFlipText
 * and UpdateCoinsText by name, and UpdateCoinsText carries the coin count on from the round total
 * to the total plus the bonus. The button handlers load scenes or reset the time scale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
 
public class GameFailScript : MonoBehaviour
{
	public Text jumps;
	public Text flips;

	public Text bestjumps;
	public Text bestflips;

	public Text coins;
	public Text FlipsAwardtext;
	public GameObject FlipsAwardObj;
	/// <summary>
	/// FlipsAwardFun sets this only after the flip bonus is stored. Because OnEnable checks it
	/// first, re-enabling the same object skips both Cash deposits.
	/// </summary>
	bool cashAdded;

	void OnEnable ()
	{




			jumps.text = "" + LevelsHandlerScript.point;
			flips.text = "" + FlipCounts.flipCount;

			int level = PlayerPrefs.GetInt ("CurrentLevel");
			// Best values use per-level keys, so level 3 reads Flips3 and Jumps3. A missing key
			// reads as 0.
			int fl = PlayerPrefs.GetInt ("Flips" + level);
			int jum= PlayerPrefs.GetInt ("Jumps" + level);
			bestjumps.text ="" + jum;
			bestflips.text = "" + fl;
		



		iTween.ValueTo (gameObject, iTween.Hash ("from",0, "to", CoinsScript.coins, "time", 0.5f, "easetype", 
			iTween.EaseType.easeInOutCubic, "onupdate", "ChangeCoinText"));

		//adding coins to cash, once a round: showing this screen again adds nothing

		if (!cashAdded) {
			int cash =PlayerPrefs.GetInt ("Cash");
			cash += CoinsScript.coins;

			PlayerPrefs.SetInt ("Cash", cash);
		}

		StartCoroutine (FlipsAwardFun ());





	}

	/// <summary>
	/// iTween finds this by its name string through onupdate, so renaming it stops the coin
	/// animation.
	/// </summary>
	void ChangeCoinText(float val)
	{
		
		coins.text = "" + Mathf.RoundToInt(val);
	}




	IEnumerator FlipsAwardFun()
	{
		FlipsAwardObj.SetActive (true);
		// The bonus is half the flip count, so 10 flips gives 5.
		int flipsAward = Mathf.RoundToInt(FlipCounts.flipCount / 2);

		iTween.ValueTo (gameObject, iTween.Hash ("from",0, "to", flipsAward, "time", 1, "easetype", 
			iTween.EaseType.easeInOutCubic, "onupdate", "ChangeFlipText", "oncomplete",
			"UpdateCoinsText"));

		// Cash gets the bonus before the waits, so leaving this screen sooner still saves it.
		if (!cashAdded) {
			int cash =PlayerPrefs.GetInt ("Cash");
			cash += flipsAward;
			PlayerPrefs.SetInt ("Cash", cash);
			cashAdded = true;
		}

		// The two waits add up to 4 seconds. Both 1-second tweens finish well before the panel is
		// hidden.
		yield return new WaitForSeconds (2);

		yield return new WaitForSeconds (2);

		FlipsAwardObj.SetActive (false);




	}


	void ChangeFlipText(float newval)
	{
		
		FlipsAwardtext.text = "" + Mathf.RoundToInt(newval);
	}




	void UpdateCoinsText()
	{
		int flipsAward = Mathf.RoundToInt(FlipCounts.flipCount / 2);

		print ("Flips Award :" + flipsAward);
		print ("Coins :" + CoinsScript.coins);




		// The count starts at the round's coins, where the first 0.5-second tween ended, so the
		// number keeps climbing without a jump.
		iTween.ValueTo (gameObject, iTween.Hash ("from", CoinsScript.coins , "to", CoinsScript.coins + flipsAward, "time", 1, "easetype", 
			iTween.EaseType.easeInOutCubic, "onupdate", "ChangeCoinsTextUpdated" ));

	}

	void ChangeCoinsTextUpdated(float newval)
	{
		
		coins.text = "" + Mathf.RoundToInt(newval);
	}




	public void MapClicked ()
	{
		Application.LoadLevel("LevelSelection");
	}

	public void CharacterClicked(){
	
		Application.LoadLevel ("CharacterSelection");
	
	}

	public void ResumeClicked(){
		
		Time.timeScale = 1;
	
	}

	public void restartClicked(){

		// This one pair of values sends the player to MainMenu. Any other restart reloads the
		// current scene by index.
		if (PlayerPrefs.GetInt ("C_Level") == 8 && LevelsHandlerScript.point == 9) {

			Application.LoadLevel ("MainMenu");

		} else {

				Application.LoadLevel (Application.loadedLevel);
		}
	}

	public void HomeClicked(){

	

		Application.LoadLevel ("MainMenu");
	}
}
