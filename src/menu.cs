/*
 * Drives the menu's first screen and the first-play tutorial in game scenes. The static
 * alreadyLoaded survives scene loads, so once Play has been pressed a return to the menu skips the
 * first screen and puts the title and level select straight at their end positions. On first entry
 * to a non-menu scene time is frozen and two tutorial pages appear; clickTutorial1 then
 * clickTutorial2 must be pressed in turn to restore time.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames; 

using System;
using GameAnalyticsSDK;

public class menu : MonoBehaviour {

	public bool isMenu;
	public static bool alreadyLoaded;
	
	void Start(){
		if (isMenu && alreadyLoaded) {
			Destroy(GameObject.Find("FirstScreen"));
			GameObject.Find("Title").GetComponent<Transform>().position=new Vector3(-25,370,0);
			GameObject.Find("TitleText").GetComponent<Transform>().position=new Vector3(25,63.5f,0);
			GameObject.Find("TitleText").GetComponent<Transform>().localScale=new Vector3(0.6f,0.6f,0.6f);
			GameObject.Find("LevelSelect").GetComponent<Transform>().localScale=new Vector3(1,1,1);
			tracking.send("Direct_LVLSelect");
			GameAnalytics.NewDesignEvent("Direct LVL Select");
		}
		// Runs on every Start until Play sets alreadyLoaded, counting app opens in PlayerPrefs.
		if (!alreadyLoaded) {
			PlayerPrefs.SetInt("nrOfOpens",PlayerPrefs.GetInt("nrOfOpens",0)+1);
			tracking.send("OpenNO:"+PlayerPrefs.GetInt("nrOfOpens"));
			GameAnalytics.NewDesignEvent("Open number",PlayerPrefs.GetInt("nrOfOpens"));
		}
		if (!isMenu && !PlayerPrefs.HasKey ("notFirstTime")) {
			// Stays 0 until clickTutorial2 sets it back to 1.
			Time.timeScale = 0;
			GameObject.Find ("Tutorial1").GetComponent<UITexture> ().enabled = true;
			GameObject.Find ("Tutorial1Image").GetComponent<UITexture> ().enabled = true;
			PlayerPrefs.SetInt ("notFirstTime", 1);
		}
	}

	public void Play(){
		alreadyLoaded=true;
		GameObject.Find ("FirstScreen").GetComponent<TweenScale> ().PlayForward ();
		GameObject.Find ("FirstScreen").GetComponent<TweenPosition> ().PlayForward ();
		GameObject.Find ("Title").GetComponent<TweenPosition> ().PlayForward ();
		GameObject.Find ("TitleText").GetComponent<TweenPosition> ().PlayForward ();
		GameObject.Find ("TitleText").GetComponent<TweenScale> ().PlayForward ();
		GameObject.Find ("LevelSelect").GetComponent<TweenScale> ().PlayForward ();
	}
	public void shareOnFacebook() {
		string url = "https://www.facebook.com/sharer/sharer.php?u=" + Uri.EscapeUriString("https://play.google.com/store/apps/details?id=com.example.trafficmadness");
		Application.OpenURL (url);
	}

	static Action<bool> jo;

	public void openLeaderboard() {
		// When not signed in, only sign-in is attempted; showing the leaderboard needs another
		// call after it succeeds.
		if (!Social.localUser.authenticated) {
			Social.localUser.Authenticate(success => {return;});
		}
		else {
			Social.ShowLeaderboardUI ();
		}
	}

	public void clickTutorial1() {
		GameObject.Find ("Tutorial1").GetComponent<UITexture> ().enabled = false;
		GameObject.Find ("Tutorial1Image").GetComponent<UITexture> ().enabled = false;
		GameObject.Find ("Tutorial2").GetComponent<UITexture> ().enabled = true;
		GameObject.Find ("Tutorial2Image").GetComponent<UITexture> ().enabled = true;
	}

	public void clickTutorial2() {
		GameObject.Find ("Tutorial2").GetComponent<UITexture> ().enabled = false;
		GameObject.Find ("Tutorial2Image").GetComponent<UITexture> ().enabled = false;
		Time.timeScale = 1;
	}
}
