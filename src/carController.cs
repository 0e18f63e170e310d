/*
 * Drives one traffic car: it moves along its local z axis at a speed drawn from the menu's range,
 * and the first tap scores and sends it on at four times that speed. Hitting another car ends the
 * round through the static crashed flag, which every car shares, so one crash freezes all traffic.
 * The crash stops the score timer and traffic spawning, plays effects, reports the failure and
 * schedules an ad two seconds later.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class carController : MonoBehaviour {
	private bool tapped=false;
	public AudioSource engine;
	public AudioSource poc;
	public GameObject boom;
	public GameObject fire;
	public ParticleSystem smoke;
	public float carSpeed;
	public static bool crashed=false;

	void  Start () {
		carSpeed=Random.Range(menuButtons._carsSpeedMin,menuButtons._carsSpeedMax);
		if(GameObject.Find("CrashSound")){
			poc=GameObject.Find("CrashSound").GetComponent<AudioSource>();
		}else{
			GetComponent<AudioSource>().enabled=false;
		}
	}

	void  OnMouseDown () {
		// Score is added only on the first tap, so later taps add nothing.
		if(!tapped){
			FindObjectOfType<score>().addScore();
		}
		tapped=true;
	}

	void  Update () {
		if( crashed || score.timeRemaining <= 0){
			if(engine.volume >=0){
				engine.volume=0;
			}
		}
		// A car stops once it burns, once any car has crashed, or once timeRemaining is -1 or
		// lower; a tapped car also eases its pitch toward 1.6 and smokes.
		if(!fire.activeSelf && score.timeRemaining>-1 && !crashed){
			if (!tapped){
				transform.Translate (new Vector3 (0,0,carSpeed*Time.deltaTime));
			}else{
				engine.pitch=Mathf.Lerp(engine.pitch,1.6f,0.5f*Time.deltaTime);
				smoke.emissionRate=30;
				transform.Translate (new Vector3 (0,0,carSpeed*4*Time.deltaTime));
			}
		}
	}

	void  OnCollisionEnter ( Collision collision ){
		if(collision.gameObject.tag == "deadzone"){
			Destroy(gameObject);
		}
		if(collision.gameObject.tag=="car"){
			name="CrashedCar";
			// Only a car whose boom is still set runs this; boom is destroyed a second later, so
			// later hits on that car skip it.
			if(boom){
				score.gameOverReason="Crashed";

				FindObjectOfType<score>().stopHandleTime();
				trafficController.canAdd=false;
				smoke.enableEmission=false;
				poc.Play();
				boom.SetActive(true);
				// Because crashed is static, reporting and the ad run once even when both
				// colliding cars get here.
				if(!crashed){
					
					GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusFail,"Crashed","Time remaining: "+GameObject.Find("LabelTime").GetComponent<UILabel>().text, score.scor);

					tracking.send("GameOver:Crashed",menuButtons.levelChoosed+1,true,score.scor,GameObject.Find("LabelTime").GetComponent<UILabel>().text);
					Invoke("showAd",2);
				}
				crashed=true;
			}
			if(!trafficController.canAdd){
				// The failure panel opens only while its scale is still zero and time remains.
				if(GameObject.Find("Failed").GetComponent<Transform>().localScale.x == 0 && score.timeRemaining > 0){
					GameObject.Find("Failed").GetComponent<UITexture>().enabled=true;
					GameObject.Find("Failed").GetComponent<TweenScale>().PlayForward();
					
					GameObject.Find("BlackSprite").GetComponent<UISprite>().enabled=true;
					GameObject.Find("BlackSprite").GetComponent<TweenScale>().PlayForward();
					GameObject.Find("Failed").GetComponent<AudioSource>().Play();
					GameObject.Find("_Main Camera2").GetComponent<AudioSource>().Pause();
				}
			}
			Destroy(boom,1);
			fire.SetActive(true);
		}
	}
	void showAd(){
		if(GoogleIABEventListener.noADS==false){
			// Integer Range(0,3) gives 0, 1 or 2, so one value in three shows no ad.
			int ads= Random.Range(0,3);
			print(ads);
			if(ads==0){
				AdBuddizBinding.ShowAd();
			}else if(ads==1){
				ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
			}
			

		}

	}
}
