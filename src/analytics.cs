/*
 * Reports a GameAnalytics design event named after the passed GameObject.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class analytics : MonoBehaviour {
	public void sendCustomDesign(GameObject custom){
		GameAnalytics.NewDesignEvent(custom.name);
	}
}
