/*
 * Exchanges friend codes with a game server through WWW requests polled in Update. A player may
 * request a code of their own once per 24 hours and redeem other codes; the second accepted code
 * refills energy, after which rewards pause for 24 hours. Progress is kept in the PlayerPrefs keys
 * lastRequest, lastCode, codesUsed and lastReward as Unix seconds from energyPack.timeStamp.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class onlineCode : MonoBehaviour {

	WWW requestURL;
	WWW rewardURL;
	public GameObject loadingSpinner;
	public GameObject textLabel;
	public GameObject rewardsLabel;
	public GameObject warningLabel;
	int todayCode;
	bool isDone;

	public void rewardCode(UILabel label){
		// During the 24-hour wait, time left shows in whole minutes under an hour, else whole
		// hours; 5400 seconds left shows "1 hours".
		if (PlayerPrefs.GetInt ("lastReward", 0) + 24 * 60 * 60 > energyPack.timeStamp ()) {
			int waitLeft = PlayerPrefs.GetInt ("lastReward", 0) + 24 * 60 * 60 - energyPack.timeStamp ();
			if(waitLeft<60*60){
				warningLabel.GetComponent<UILabel>().text="Go back after "+waitLeft/60+" minutes.";
			}
			else{
				warningLabel.GetComponent<UILabel>().text="Go back after "+waitLeft/60/60+" hours.";
			}
			warningLabel.GetComponent<TweenAlpha>().Toggle();
		}
		else if (int.TryParse (label.text, out int code) && PlayerPrefs.GetInt ("lastCode") == code) {
			warningLabel.GetComponent<UILabel>().text="You cannot use your own code.";
			warningLabel.GetComponent<TweenAlpha>().Toggle();
			GameAnalytics.NewDesignEvent("[OnlineCode] You cannot use your own code.");
		}
		else {
			rewardURL=new WWW("http://games-server.example/GamesServer/trafficmadness.php?requestValider="+WWW.EscapeURL(label.text));
		}
	}

	void Start () {
		if (PlayerPrefs.GetInt ("lastRequest", 0) + 24 * 60 * 60 < energyPack.timeStamp ()) {
			textLabel.GetComponent<UILabel> ().text = "GENERATE CODE FOR YOUR FRIENDS";
		}
		else {
			textLabel.GetComponent<UILabel> ().text = "YOUR CODE: " + PlayerPrefs.GetInt ("lastCode");
		}
		if (PlayerPrefs.GetInt ("codesUsed") == 2) {
			rewardsLabel.GetComponent<UILabel>().text="REWARDED!";
		}
		else {
			rewardsLabel.GetComponent<UILabel>().text="Rewards: "+PlayerPrefs.GetInt("codesUsed")+"/2";
		}
		// checkRewards runs once, three seconds after start.
		Invoke ("checkRewards", 3);
	}

	void checkRewards(){
		// Resets the counter only when both rewards were used and 24 hours have passed since the
		// last one.
		if (PlayerPrefs.GetInt ("codesUsed") == 2) {
			if(PlayerPrefs.GetInt ("lastReward", 0) + 24 * 60 * 60 < energyPack.timeStamp ()){
				PlayerPrefs.SetInt ("codesUsed",0);
				rewardsLabel.GetComponent<UILabel>().text="Rewards: "+0+"/2";
			}
		}
	}

	public void requestNewCode(){
		if (PlayerPrefs.GetInt ("lastRequest", 0) + 24 * 60 * 60 < energyPack.timeStamp ()) {
			// Nothing is sent within 24 hours of the last request; spaces in device model and OS
			// become underscores.
			requestURL=new WWW("http://games-server.example/GamesServer/trafficmadness.php?requestCode=new&deviceModel="+SystemInfo.deviceModel.Replace(" ","_")+"&deviceOS="+SystemInfo.operatingSystem.Replace(" ","_"));
			loadingSpinner.SetActive(true);
			textLabel.SetActive(false);
		}
	}

	// Update is called once per frame
	void Update () {
		if (rewardURL != null && rewardURL.isDone && !isDone) {
			isDone=true;
			if(rewardURL.error != null) {
				print (rewardURL.error);
				rewardsLabel.GetComponent<UILabel>().text="Connexion error!";
				GameAnalytics.NewDesignEvent("[OnlineCode] Connexion error! (maybe no internet)");
			}
			else if(rewardURL.text.Equals("VALIDED")){
				if(!PlayerPrefs.HasKey("codesUsed")){
					PlayerPrefs.SetInt("codesUsed",0);
				}
				PlayerPrefs.SetInt("codesUsed",PlayerPrefs.GetInt("codesUsed",0)+1);
				print ("GETINT > "+PlayerPrefs.GetInt("codesUsed"));
				rewardsLabel.GetComponent<UILabel>().text="Rewards: "+PlayerPrefs.GetInt("codesUsed")+"/2";
				if(PlayerPrefs.GetInt("codesUsed") == 2){
					rewardsLabel.GetComponent<UILabel>().text="REWARDED!";
					// The refill goes only to PlayerPrefs, and energyUpdated is raised so
					// energyPack.checkForFullLoad reloads and redraws the meter.
					PlayerPrefs.SetInt("energyLevel",5);
					PlayerPrefs.SetInt("nextLevel",0);
					GoogleIABEventListener.energyUpdated=true;
					PlayerPrefs.SetInt ("lastReward", energyPack.timeStamp ());
				}
			}
			else {
				warningLabel.GetComponent<UILabel>().text="This code is invalid or expired!";
				warningLabel.GetComponent<TweenAlpha>().Toggle();
				GameAnalytics.NewDesignEvent("[OnlineCode] This code is invalid or expired!");
			}
			isDone=false;
			rewardURL=null;
		}
		if (requestURL != null && requestURL.isDone && !isDone) {
			isDone=true;
			if(requestURL.error != null) {
				print (requestURL.error);
				textLabel.GetComponent<UILabel>().text="Connexion error!";
				GameAnalytics.NewDesignEvent("[OnlineCode] Connexion error! (maybe no internet)");
			}
			else if(requestURL.text.Length >= 13 && requestURL.text.Substring(0,4).Equals("CODE")){
				textLabel.GetComponent<UILabel>().text="YOUR CODE: "+requestURL.text.Substring(6,7);
				PlayerPrefs.SetInt("lastCode",int.Parse(requestURL.text.Substring(6,7)));
				PlayerPrefs.SetInt("lastRequest",energyPack.timeStamp());
			}
			else {
				textLabel.GetComponent<UILabel>().text="SERVER ERROR!";
				GameAnalytics.NewDesignEvent("[OnlineCode] SERVER ERROR!");
			}
			loadingSpinner.SetActive(false);
			textLabel.SetActive(true);
			isDone=false;
			requestURL=null;
		}
	}
}
