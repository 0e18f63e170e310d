/*
 * Boot script that starts AdBuddiz, Unity Ads and Google Play Games, begins sign-in without
 * waiting on its result, then loads the Menu scene asynchronously.
 */
using UnityEngine;
using System.Collections;

public class firstStart : MonoBehaviour {
	// Use this for initialization
	IEnumerator Start () {
		AdBuddizBinding.SetAndroidPublisherKey("YOUR_ADBUDDIZ_PUBLISHER_KEY");
		AdBuddizBinding.CacheAds();
		UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID",false);
		GooglePlayGames.PlayGamesPlatform.Activate();
		Social.localUser.Authenticate(success => {return;});

		AsyncOperation async = Application.LoadLevelAsync("Menu");

		yield return async;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
