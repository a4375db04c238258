/*
 * Drives the home menu. It shows the saved stage, the hi-score and the total of all per-level
 * scores, and it toggles the sound setting. It also animates three settings buttons open and
 * closed, and links to Google Play Games sign-in, achievements and the leaderboard, and to the
 * no-ads purchase. Sign-in is attempted only once per app session, through a static flag.
 * isSetting records whether the settings buttons are open, and it selects which coroutine the
 * settings button starts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class HomeController : MonoBehaviour
{
	public static HomeController Ins;
	public GameObject BtnNoads;		
	public List<RectTransform> LsPosMove = new List<RectTransform>();
	bool isSetting;
	public Text TxtLevel,TxtHiScore,SumHiScore;
	void Awake ()
	{
		Ins = this;
	}
	[SerializeField]
	List<Vector3> LsPos;
	void OnEnable ()
	{
		// Taken from the scene layout on the first enable, before the buttons are collapsed. Entry 0
		// is the point the settings buttons collapse to, and entries 1 to 3 are their open
		// positions, so LsPosMove needs at least four items.
		isSetting = false;
		for (int i = LsPos.Count; i < LsPosMove.Count; i++) {
			LsPos.Add (LsPosMove [i].transform.position);
		}
		for (int i = 1; i < 4; i++) {
			LsPosMove [i].gameObject.transform.position = LsPos [0];
			LsPosMove [i].gameObject.SetActive (false);
		}
		TxtLevel.text = "Stage " + PlayerPrefs.GetInt ("LevelStage", 1);
		TxtHiScore.text = PlayerPrefs.GetInt ("HiScore").ToString ();
		// LsScore is replaced by the saved per-level scores, so "120,0,45" shows "Sum Hi-Score
		// 165".
		LsScore=ReadLevel ();
		int Sum = 0;
		foreach (int item in LsScore) {
			Sum += item;
		}
		SumHiScore.text = "Sum Hi-Score " + Sum;
	}

	void Start ()
	{

		Time.timeScale = 1;

		// sAutoAuthenticate is static, so sign-in is attempted on the first Start only, even when
		// this scene is loaded again later.
		if (sAutoAuthenticate) {
			Authenticate ();
			sAutoAuthenticate = false;
		}
		isSetting = false;
		// OnSound 0 means sound is on, and a missing key reads as 0, so a fresh install starts
		// with sound on.
		BtnSound.GetComponent<Image> ().sprite = PlayerPrefs.GetInt ("OnSound") == 0 ? SoundOn : SoundOff;
		print (API.IsRemoveAds);
		// Both handlers hide the no-ads button and the banner once the "noads" product is restored
		// or bought. RestorePurchases then asks the store for earlier purchases so that restore
		// can fire.
		if (!API.IsRemoveAds) {
			UnityIap.Instance.OnRestoreComplete += (List<string> list) => {
				foreach (string idItem in list) {
					if (idItem == "noads") {
						BtnNoads.SetActive (false);
						API.IsRemoveAds = true;
						API.HideBanner ();
					}
				}
			};
			UnityIap.Instance.OnPurchasingComplete += (string s) => {
				if (s == "noads") {
					BtnNoads.SetActive (false);
					API.IsRemoveAds = true;
					API.HideBanner ();
				}
			}; 
			UnityIap.Instance.RestorePurchases ();
		} else {
			BtnNoads.SetActive(false);
		}
	}
	public List<int> LsScore= new List<int>(99);
	/// <summary>
	/// Turns the comma-separated LevelSumScore string into one int per entry. An absent or empty
	/// string gives an empty list, and Convert.ToInt32 throws on an entry that isn't numeric.
	/// </summary>
	public static List<int> ReadLevel ()
	{
		List<int> temp = new List<int> ();
		string levelSumScore = PlayerPrefs.GetString("LevelSumScore");
		if (levelSumScore != string.Empty) {
			string[] arr = levelSumScore.Split (new char[] { ',' });
			for (int i = 0; i < arr.Length; i++) {
				temp.Add (System.Convert.ToInt32 (arr [i]));
			}
		}
		return temp;
	}

	private static bool sAutoAuthenticate = true;
	bool mAuthenticating;
	int mHighestPostedScore = 0;
	public void Authenticate ()
	{
		// A call made while sign-in is pending, or after it has succeeded, only logs a warning.
		if (Authenticated || mAuthenticating) {
			Debug.LogWarning ("Ignoring repeated call to Authenticate().");
			return;
		} 

		// Activate the Play Games platform. This will make it the default
		// implementation of Social.Active
		PlayGamesClientConfiguration config = new
		PlayGamesClientConfiguration.Builder ()
			// enables saving game progress.
			.EnableSavedGames ()
				.Build ();
		PlayGamesPlatform.InitializeInstance (config);
		PlayGamesPlatform.Activate ();
		// Set the default leaderboard for the leaderboards UI
		((PlayGamesPlatform)Social.Active).SetDefaultLeaderboardForUI ("LEADERBOARD_ID_PLACEHOLDER");
		// Sign in to Google Play Games
		mAuthenticating = true;
		// mAuthenticating stays true until this callback runs, whether sign-in succeeds or fails.
		Social.localUser.Authenticate ((bool success) => {
			mAuthenticating = false;
			if (success) {
				Debug.Log ("Login successful!");
			} else {
				Debug.LogWarning ("Failed to sign in with Google Play Games.");
			}
		});
	}

	public bool Authenticated {
		get { return Social.Active.localUser.authenticated; }
	}

	public void ShowAchievementsUI ()
	{
		if (Authenticated) {
			Social.ShowAchievementsUI ();
		}
	}

	public void ShowLeaderboardUI ()
	{
		if (Authenticated) {
			Social.ShowLeaderboardUI ();
		}
		// The saved hi-score is posted whether or not the leaderboard UI opened, because
		// PostToLeaderboard checks authentication itself.
		PostToLeaderboard (PlayerPrefs.GetInt ("HiScore"),"LEADERBOARD_ID_PLACEHOLDER");
	}

	public void PostToLeaderboard (int score,string id)
	{
		// mHighestPostedScore starts at 0 for each instance, so a score is reported only if it
		// beats the last one posted, and 0 is never sent. The field is updated as soon as the
		// request is made, without waiting for its result.
		if (Authenticated && score > mHighestPostedScore) {
			Social.ReportScore (score, id, (bool success) => {
			});
			mHighestPostedScore = score;
		} else {
			Debug.LogWarning ("Not reporting score, auth = " + Authenticated + " " + score + " <= " + mHighestPostedScore);
		}
	}

	public void BtnRateOnClick ()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.tankgame");
	}

	public void BtnAchimentOnClick ()
	{
		ShowAchievementsUI ();
	}

	public void BtnLeaderboardOnClick ()
	{
		ShowLeaderboardUI ();
	}

	public void BtnNoAdsOnClick ()
	{
		UnityIap.Instance.BuyNonConsumable ("noads");
	}

	public void BtnPlayOnClick ()
	{
		SceneManager.LoadScene ("State");

	}
		
	public void BtnSettingOnClick ()
	{
		// Each coroutine flips isSetting at its start, so the next click runs the opposite
		// animation.
		if (!isSetting) {
			StartCoroutine ("SettingShow");
		} else {
			StartCoroutine ("SettingHide");
		}
	}
	public Sprite SoundOn,SoundOff;
	public GameObject BtnSound;

	public void BtnSoundOnClick ()
	{
		if (PlayerPrefs.GetInt ("OnSound") == 0) {
			BtnSound.GetComponent<Image> ().sprite = SoundOff;
			PlayerPrefs.SetInt ("OnSound", 1);
		} else {
			BtnSound.GetComponent<Image> ().sprite = SoundOn;
			PlayerPrefs.SetInt ("OnSound", 0);
		}
	}

	public void BtnNotificationOnClick ()
	{
	}

	public void BtnRestoreOnClick ()
	{
		UnityIap.Instance.RestorePurchases ();
	}

	IEnumerator SettingShow ()
	{
		isSetting = true;
		for (int i = 1; i < 4; i++) {
			// A zero-second wait still yields, so each button starts moving a frame after the one
			// before it.
			yield return new WaitForSeconds (0.0f);
			LsPosMove [i].gameObject.SetActive (true);
			LsPosMove [i].gameObject.transform.DOMove (LsPos [i], 0.2f);
		}
	}

	IEnumerator SettingHide ()
	{
		isSetting = false;
		for (int i = 1; i < 4; i++) {
			yield return new WaitForSeconds (0.0f);
			// index holds a copy of i so that each OnComplete hides its own button. The shared
			// loop variable would already be 4 when the tween ends.
			int index = i;
			LsPosMove [i].gameObject.transform.DOMove (LsPos [0], 0.2f).OnComplete (() => {
				LsPosMove [index].gameObject.SetActive (false);
			});
		}
	}
}
