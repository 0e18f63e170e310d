/*
 * Runs a five-slot energy meter whose count and refill deadline sit in static fields and
 * PlayerPrefs, so every instance and later sessions share them. Slot i is shown while i <
 * energyLevel: spending plays a slot's tweens forward and refilling plays them in reverse. Update
 * refills one slot whenever the Unix-time deadline in nextLevel has passed, and useEnergy gates
 * the level-opening methods. Rewarded videos add a slot on their own cooldown, and a flag raised
 * elsewhere makes checkForFullLoad redraw the slots and reload the saved values.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using ChartboostSDK;

public class energyPack : MonoBehaviour {

	public TweenAlpha[] alphaLines;
	public TweenScale[] scaleLines;
	public TweenAlpha energyNo;
	public TweenAlpha videoUnavailable;
	/// <summary>
	/// Energy from 0 to 5; a missing key loads as 5, a full meter.
	/// </summary>
	public static int energyLevel;
	/// <summary>
	/// Unix seconds when the next slot refills; 0 means the meter is full and no refill is pending.
	/// </summary>
	public static int nextLevel;
	public static int nextVideoAvailable;
	public UILabel waitTime;

	// Use this for initialization
	void Start () {
		InvokeRepeating ("checkForFullLoad",1,1);
		if (waitTime) {
			InvokeRepeating("updateWaintingLabel",0,1);
		}
		energyLevel = PlayerPrefs.GetInt ("energyLevel",5);
		nextLevel = PlayerPrefs.GetInt ("nextLevel", 0);
		nextVideoAvailable = PlayerPrefs.GetInt ("nextVideoAvailable", 0);
		// Hides slots from index 4 down to energyLevel; with energyLevel 2, slots 4, 3 and 2 play
		// forward and 0 and 1 stay visible. At 5 nothing plays.
		if (energyLevel == 4) {
			alphaLines[4].PlayForward();
			scaleLines[4].PlayForward();
		}
		else if (energyLevel == 3) {
			alphaLines[4].PlayForward();
			scaleLines[4].PlayForward();
			alphaLines[3].PlayForward();
			scaleLines[3].PlayForward();
		}
		else if (energyLevel == 2) {
			alphaLines[4].PlayForward();
			scaleLines[4].PlayForward();
			alphaLines[3].PlayForward();
			scaleLines[3].PlayForward();
			alphaLines[2].PlayForward();
			scaleLines[2].PlayForward();
		}
		else if (energyLevel == 1) {
			alphaLines[4].PlayForward();
			scaleLines[4].PlayForward();
			alphaLines[3].PlayForward();
			scaleLines[3].PlayForward();
			alphaLines[2].PlayForward();
			scaleLines[2].PlayForward();
			alphaLines[1].PlayForward();
			scaleLines[1].PlayForward();
		}
		else if (energyLevel == 0) {
			alphaLines[4].PlayForward();
			scaleLines[4].PlayForward();
			alphaLines[3].PlayForward();
			scaleLines[3].PlayForward();
			alphaLines[2].PlayForward();
			scaleLines[2].PlayForward();
			alphaLines[1].PlayForward();
			scaleLines[1].PlayForward();
			alphaLines[0].PlayForward();
			scaleLines[0].PlayForward();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// addEnergy adds 540 to the old deadline rather than to now, so time spent away is caught
		// up one slot per frame: with nextLevel 1000 and now 2200, frames raise it to 1540, 2080,
		// then 2620, adding three slots.
		if (nextLevel > 0 && nextLevel < timeStamp ()) {
			addEnergy();
		}
	}

	void addEnergyGraphicToAnother(){
		// energyLevel is already incremented, so energyLevel-1 is the slot just refilled; the
		// Failed panel's own energyPack needs its tweens reversed separately.
		if(GameObject.Find("Failed")){
			GameObject.Find("Failed").GetComponent<energyPack>().alphaLines[energyLevel-1].PlayReverse();
			GameObject.Find("Failed").GetComponent<energyPack>().scaleLines[energyLevel-1].PlayReverse();
		}
	}
	void addEnergy(){
		// Reverses the first empty slot before incrementing; callers reach this only with
		// energyLevel below 5.
		alphaLines[energyLevel].PlayReverse();
		scaleLines[energyLevel].PlayReverse();
		energyLevel++;
		// Reaching 5 clears the deadline so Update stops refilling.
		if (energyLevel == 5) {
			nextLevel=0;
		}
		else {
			nextLevel+=540;
		}
		PlayerPrefs.SetInt("energyLevel",energyLevel);
		PlayerPrefs.SetInt("nextLevel", nextLevel);
		addEnergyGraphicToAnother ();
	}

	public bool useEnergy(){
		if (energyLevel == 0) {
			return false;
		}
		else {
			energyLevel--;
			// Each spend restarts the countdown at 540 seconds from now.
			nextLevel=timeStamp()+540;
			alphaLines[energyLevel].PlayForward();
			scaleLines[energyLevel].PlayForward();
			PlayerPrefs.SetInt("energyLevel",energyLevel);
			PlayerPrefs.SetInt("nextLevel", nextLevel);
			return true;
		}
	}

	public static int timeStamp()
	{
		System.DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
		return (int)(System.DateTime.UtcNow - epochStart).TotalSeconds;
	}

	/// <summary>
	/// Copies the following level's settings from the static tables of menuButtons, which hold
	/// values only for levels whose button has started this session; the scene loads one second
	/// later.
	/// </summary>
	public void openNextLevel(){
		if (this.useEnergy () == false) {
			energyNo.PlayForward();
		}
		else {
			menuButtons.levelChoosed++;
			menuButtons._addingNewCarsRate = menuButtons.taddingNewCarsRate[menuButtons.levelChoosed];
			menuButtons._carsSpeedMin = menuButtons.tcarsSpeedMin[menuButtons.levelChoosed];
			menuButtons._carsSpeedMax = menuButtons.tcarsSpeedMax[menuButtons.levelChoosed];
			menuButtons._reduceRepeat = menuButtons.treduceRepeat[menuButtons.levelChoosed];
			menuButtons._levelTime = menuButtons.tlevelTime[menuButtons.levelChoosed];
			menuButtons._scoreNeeded = menuButtons.tscoreNeeded[menuButtons.levelChoosed];
			Invoke("openScene",1);
		}
	}
	public void openSameLevel(){
		if (this.useEnergy () == false) {
			energyNo.PlayForward();
		}
		else {
			Invoke("openScene",1);
		}
	}
	public void openScene(){
		Application.LoadLevel(menuButtons.levelScenes[menuButtons.levelChoosed]);
	}

	public void restartScene(){
		openScene();
	}
	void updateWaintingLabel(){
		if (nextLevel == 0) {
			waitTime.enabled=false;
		}
		else {
			waitTime.enabled=true;
			// 125 seconds left gives "Wait 2:05".
			waitTime.text="Wait "+(nextLevel-timeStamp())/60+":"+zero((nextLevel-timeStamp())%60);
		}
	}

	public void showVideoAd(){
		if (nextVideoAvailable < timeStamp ()) {
			print ("AA");
			// Unity Ads grants the slot and starts the 420-second cooldown as soon as Show is
			// called; the Chartboost path pauses audio and waits for the handlers below.
			if (Advertisement.isReady()) {
				Advertisement.Show();
				if (energyLevel < 5) {
					addEnergy();
				}
				nextVideoAvailable=timeStamp()+420;
				PlayerPrefs.SetInt("nextVideoAvailable", nextVideoAvailable);
			}
			else{
				AudioListener.pause=true;
				Chartboost.showRewardedVideo(CBLocation.Default);
			}
		}
		else {
			videoUnavailable.Toggle();
		}
	}

	void checkForFullLoad(){
		// The first instance that sees the flag clears it; each slot with alpha below 1 is played
		// back in, then the saved values replace the statics.
		if (GoogleIABEventListener.energyUpdated) {
			if(alphaLines [0].GetComponent<UITexture> ().color.a <1){
				alphaLines[0].PlayReverse();
				scaleLines[0].PlayReverse();
			}
			if(alphaLines [1].GetComponent<UITexture> ().color.a <1){
				alphaLines[1].PlayReverse();
				scaleLines[1].PlayReverse();
			}
			if(alphaLines [2].GetComponent<UITexture> ().color.a <1){
				alphaLines[2].PlayReverse();
				scaleLines[2].PlayReverse();
			}
			if(alphaLines [3].GetComponent<UITexture> ().color.a <1){
				alphaLines[3].PlayReverse();
				scaleLines[3].PlayReverse();
			}
			if(alphaLines [4].GetComponent<UITexture> ().color.a <1){
				alphaLines[4].PlayReverse();
				scaleLines[4].PlayReverse();
			}
			energyLevel = PlayerPrefs.GetInt ("energyLevel",5);
			nextLevel = PlayerPrefs.GetInt ("nextLevel", 0);
			GoogleIABEventListener.energyUpdated = false;
		}
	}

	string zero(int x){
		if (x < 10)
			return "0" + x;
		else
			return "" + x;
	}

	
	void OnEnable() {
		SetupDelegates();
	}

	void SetupDelegates() {
		Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
	}

	void pauseOff(){
		AudioListener.pause = false;
	}

	void didCompleteRewardedVideo(CBLocation location, int reward){
		// Audio resumes 30 seconds after completion.
		Invoke ("pauseOff", 30);
		if (energyLevel < 5) {
			addEnergy();
		}
		nextVideoAvailable = timeStamp () + 420;
		PlayerPrefs.SetInt ("nextVideoAvailable", nextVideoAvailable);
	}

	void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error){
		AudioListener.pause = false;
		videoUnavailable.Toggle ();
	}


}
