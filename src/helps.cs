/*
 * Keeps a stock of helps in the PlayerPrefs key helps, which reads as 2 when absent, and lets the
 * player spend one to resume a failed run or earn one from a rewarded video. Videos use their own
 * 420-second cooldown key, nextVideoAvailable2, timed with energyPack.timeStamp. Counts changed
 * elsewhere are picked up by polling GoogleIABEventListener.helpsUpdated each second, and
 * checkIcon swaps the buy and play textures after each change.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using ChartboostSDK;
using GameAnalyticsSDK;

public class helps : MonoBehaviour {
	
	public TweenAlpha videoUnavailable;
	public TweenScale scaleNumber;
	public TweenRotation rotationNumber;
	public UILabel helpsNumber;
	int nextVideoAvailable;
	public UITexture buy;
	public UITexture play;

	// Use this for initialization
	void Start () {
		helpsNumber.text = PlayerPrefs.GetInt ("helps", 2) + "";
		InvokeRepeating ("checkForHelps", 1, 1);
		checkIcon ();
	}

	void OnEnable() {
		SetupDelegates();
	}
	
	void SetupDelegates() {
		Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
	}
	
	/// <summary>
	/// Runs on any Chartboost rewarded-video completion; if an energyPack is also subscribed, its
	/// handler runs for the same video too.
	/// </summary>
	void didCompleteRewardedVideo(CBLocation location, int reward){
		AudioListener.pause = false;
		PlayerPrefs.SetInt ("helps", PlayerPrefs.GetInt ("helps", 2) + 1);
		helpsNumber.text = PlayerPrefs.GetInt ("helps", 2) + "";
		scaleNumber.Toggle ();
		rotationNumber.Toggle ();
		nextVideoAvailable = energyPack.timeStamp () + 420;
		PlayerPrefs.SetInt ("nextVideoAvailable2", nextVideoAvailable);
		checkIcon ();
	}
	
	void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error){
		AudioListener.pause = false;
		videoUnavailable.Toggle ();
	}

	public void getOneFreeHelp(){
		nextVideoAvailable = PlayerPrefs.GetInt ("nextVideoAvailable2", 0);
		// Unity Ads credits the help as soon as Show is called; otherwise audio is paused and the
		// Chartboost result arrives through the two handlers above.
		if (nextVideoAvailable < energyPack.timeStamp ()) {
			if (Advertisement.isReady()) {
                Advertisement.Show();
				PlayerPrefs.SetInt ("helps", PlayerPrefs.GetInt ("helps", 2) + 1);
				helpsNumber.text = PlayerPrefs.GetInt ("helps", 2) + "";
				scaleNumber.Toggle ();
				rotationNumber.Toggle ();
				nextVideoAvailable = energyPack.timeStamp () + 420;
				PlayerPrefs.SetInt ("nextVideoAvailable2", nextVideoAvailable);
				checkIcon ();
			}
			else{
				AudioListener.pause=true;
				Chartboost.showRewardedVideo(CBLocation.Default);
			}
		}
		else {
			videoUnavailable.Toggle ();
		}
	}

	public void useHelp(){
		if (PlayerPrefs.GetInt ("helps", 2) > 0) {
			PlayerPrefs.SetInt("helps",PlayerPrefs.GetInt("helps",2)-1);
			helpsNumber.text = PlayerPrefs.GetInt ("helps", 2) + "";
			// A crash is undone by destroying every car tagged car, restarting timing and traffic,
			// closing the Failed panel and switching music, then clearing the crash flag 0.6
			// seconds later.
			if(score.gameOverReason == "Crashed"){
				GameObject[] obj=  GameObject.FindGameObjectsWithTag("car");
				for(int i=0;i<obj.Length;i++){
					Destroy(obj[i]);
				}
				FindObjectOfType<score>().restartHandleTime();
				trafficController.canAdd=true;
				GameObject.Find("Failed").GetComponent<TweenScale>().PlayReverse();
				GameObject.Find("BlackSprite").GetComponent<TweenScale>().PlayReverse();
				GameObject.Find("Failed").GetComponent<AudioSource>().Stop();
				GameObject.Find("_Main Camera2").GetComponent<AudioSource>().Play();
				Invoke("helpCrashed",0.6f);
				GameAnalytics.NewDesignEvent("HELP-Crashed",menuButtons.levelChoosed+1);
				tracking.send("HELP-Crashed",menuButtons.levelChoosed+1);
			}
			else if(score.gameOverReason == "Low Score"){
				Invoke("addTimeHelp",0.6f);
				FindObjectOfType<score>().restartHandleTime();
				GameObject.Find("BlackSprite").GetComponent<TweenScale>().PlayReverse();
				GameObject.Find("Failed").GetComponent<TweenScale>().PlayReverse();
				GameObject.Find("Failed").GetComponent<AudioSource>().Stop();
				GameObject.Find("_Main Camera2").GetComponent<AudioSource>().Play();
				tracking.send("HELP-LowScore",menuButtons.levelChoosed+1);
				GameAnalytics.NewDesignEvent("HELP-Low Score",menuButtons.levelChoosed+1);
			}
		}
		else {
			// With no helps left, the Failed and BuyMore panels slide instead.
			GameObject.Find("Failed").GetComponent<TweenPosition>().PlayForward();
			GameObject.Find("BuyMore").GetComponent<TweenPosition>().PlayForward();
		}
	}

	void addTimeHelp(){
		print ("ADDTIME");
		score.timeRemaining = 10;
	}

	void helpCrashed(){
		carController.crashed = false;
	}

	void checkForHelps(){
		if (GoogleIABEventListener.helpsUpdated) {
			helpsNumber.text = PlayerPrefs.GetInt ("helps", 2) + "";
			GoogleIABEventListener.helpsUpdated=false;
			checkIcon();
		}
	}

	void checkIcon(){
		if (PlayerPrefs.GetInt ("helps", 2) > 0) {
			buy.enabled=false;
			play.enabled=true;
		}
		else {
			buy.enabled=true;
			play.enabled=false;
		}
	}

}
