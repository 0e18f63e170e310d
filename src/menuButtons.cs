/*
 * Each instance stands for one level button: on Start it registers its level's settings and scene
 * into static tables indexed by level, which energyPack reads to advance levels, and shows the
 * lock and stars from saved progress. openLevel spends energy, copies the settings into the static
 * fields a level reads, records levelChoosed and loads the scene one second later.
 */
using UnityEngine;

public class menuButtons : MonoBehaviour {

	public int level;
	public string scene;
	public float addingNewCarsRate;
	public float carsSpeedMin;
	public float carsSpeedMax;
	public float reduceRepeat;
	public float levelTime;
	public float scoreNeeded;
	public static float _addingNewCarsRate,_carsSpeedMin,_carsSpeedMax,_reduceRepeat,_levelTime,_scoreNeeded;
	/// <summary>
	/// Sized for 100 levels, so level must be 0 to 99; an entry stays empty until that level's
	/// button starts.
	/// </summary>
	public static string[] levelScenes=new string[100];
	public static float[] taddingNewCarsRate=new float[100];
	public static float[] tcarsSpeedMin=new float[100];
	public static float[] tcarsSpeedMax=new float[100];
	public static float[] treduceRepeat=new float[100];
	public static float[] tlevelTime=new float[100];
	public static float[] tscoreNeeded=new float[100];
	public GameObject Button;
	public GameObject StarLeft;
	public GameObject StarMiddle;
	public GameObject StarRight;
	public GameObject Lock;
	public energyPack energy;
	public TweenAlpha energyNo;
	public static int levelChoosed;
	void Start () {
		taddingNewCarsRate[level]=addingNewCarsRate;
		tcarsSpeedMin[level]=carsSpeedMin;
		tcarsSpeedMax[level]=carsSpeedMax;
		treduceRepeat[level]=reduceRepeat;
		tlevelTime[level]=levelTime;
		tscoreNeeded[level]=scoreNeeded;
		levelScenes [level] = scene;
		bool[] completedLevels =	PlayerPrefsX.GetBoolArray( "levels",false,100 );
		int[] completedLevelsStars = PlayerPrefsX.GetIntArray( "levelsStars", 0, 100 );
		// Level 0 is never locked; other levels are locked while their entry in the saved levels
		// array is false.
		if (level == 0) {
			// Star count 0 hides all stars, 1 leaves only the middle one, 2 leaves left and right;
			// any other value shows all three.
			if(completedLevelsStars[0] == 0){
				StarMiddle.SetActive(false);
				StarLeft.SetActive(false);
				StarRight.SetActive(false);
			}
			else if(completedLevelsStars[0] == 1){
				StarLeft.SetActive(false);
				StarRight.SetActive(false);
			}
			else if(completedLevelsStars[0] == 2){
				StarMiddle.SetActive(false);
			}
		}
		else {
			if(!completedLevels[level]){
				Button.SetActive(false);
				Lock.SetActive(true);
			}
			if(completedLevelsStars[level] == 0){
				StarMiddle.SetActive(false);
				StarLeft.SetActive(false);
				StarRight.SetActive(false);
			}
			else if(completedLevelsStars[level] == 1){
				StarLeft.SetActive(false);
				StarRight.SetActive(false);
			}
			else if(completedLevelsStars[level] == 2){
				StarMiddle.SetActive(false);
			}
		}
	}
	public void openLevel(){
		if (energy.useEnergy () == false) {
			energyNo.PlayForward();
		}
		else {
			_addingNewCarsRate = addingNewCarsRate;
			_carsSpeedMin = carsSpeedMin;
			_carsSpeedMax = carsSpeedMax;
			_reduceRepeat = reduceRepeat;
			_levelTime = levelTime;
			_scoreNeeded = scoreNeeded;
			Invoke("openScene",1);
			levelChoosed = level;
		}
	}
	public void openScene(){
		Application.LoadLevel (scene);
	}
}
