/*
 * Keeps one ad controller alive across scenes. A countdown gates a rewarded-video button. Normal
 * ads play on three of four calls. A finished rewarded video restarts the countdown, adds 20 to
 * the stored GEMCOUNT and copies the new total to the player.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour
{
	public static GameObject earnButton;
	public float earningTimer = 60f;
	public float tempTimer;
	private GameObject player;

	public static AdManager instance;

	void Awake ()
	{
		player = GameObject.FindGameObjectWithTag ("Player");
		earnButton = GameObject.FindGameObjectWithTag ("Respawn");

		tempTimer = earningTimer;

		// A later copy destroys itself, so instance stays the first object. earnButton is static,
		// so even that copy has already pointed it at the current scene's button.
		if (instance)
			DestroyImmediate (gameObject);
		else {
			DontDestroyOnLoad (this);
			instance = this;
		}

		hideEarnButton ();
	}

	void Update ()
	{
		// Counts down and clamps at exactly 0, because showEarnButton reveals the button only when
		// tempTimer equals 0f.
		if (tempTimer >= 0f) {
			tempTimer -= Time.deltaTime;
		}
		
		if (tempTimer < 0f)
			tempTimer = 0f;
	}

	public void showEarnButton ()
	{
		if (Advertisement.IsReady ("rewardedVideo")) {
			if (tempTimer == 0f) {
				earnButton.SetActive (true);
			}
		}
	}

	public void hideEarnButton ()
	{
		earnButton.SetActive (false);
	}

	public void normalAd ()
	{
		// Integer Range(0, 4) yields 0 to 3, so an ad is tried on three calls in four.
		int adNumber = Random.Range (0, 4);

		if (adNumber == 1 || adNumber == 2 || adNumber == 3) {

			if (Advertisement.IsReady ()) {
				Advertisement.Show ();			
			}
		}
	}

	public void rewardedAd ()
	{
		if (Advertisement.IsReady ("rewardedVideo")) {
			ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show ("rewardedVideo", options);  
		}
	}

	private void HandleShowResult (ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			tempTimer = earningTimer;
			hideEarnButton ();

			int gemCount = PlayerPrefs.GetInt ("GEMCOUNT");
			gemCount += 20;
			PlayerPrefs.SetInt ("GEMCOUNT", gemCount);

			player = GameObject.FindGameObjectWithTag ("Player");
			player.GetComponent<playerMove> ().temp = PlayerPrefs.GetInt ("GEMCOUNT");

			Camera.main.GetComponent<mainMenu> ().showOK ("Success!");
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}

}
