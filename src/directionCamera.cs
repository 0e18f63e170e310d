/*
 * Sweeps the camera's yaw back and forth between about 60 and 95 degrees at a fixed 40-degree
 * pitch, easing toward each end before turning.
 */
using UnityEngine;

public class directionCamera : MonoBehaviour {
	bool direction;
	float angle;
	void Start () {
		angle=transform.localEulerAngles.y;

	}
	
	// Update is called once per frame
	void Update () {
		if (direction) {
				angle=Mathf.Lerp(angle,60,0.5f*Time.deltaTime);
				transform.localEulerAngles = new Vector3(40,angle, 0);
			// Lerp never quite reaches 60, so the turn happens just below 61.
			if(angle <61){
				direction=!direction;
			}
			} else {
				angle=Mathf.Lerp(angle,95,0.5f*Time.deltaTime);
			    transform.localEulerAngles = new Vector3(40,angle, 0);
			    if(angle >94){
					direction=!direction;
				}
		}
	}
}
