using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;

/// <summary>Starts the game afresh on the start program's scenes and plays it with its typed commands.</summary>
static class Play
{
    public static StringWriter Output;

    /// <summary>A new start: empty prefs, stand-ins unused, the scene loaded and its scripts started.</summary>
    public static void Start(string scene = "First")
    {
        Engine.Reset();
        menu.alreadyLoaded = false;
        trafficController.lastCarFrom1 = trafficController.lastCarFrom2 = 0;
        Scenes.Register();
        System.Console.SetOut(Output = new StringWriter());
        Engine.Load(scene);
        Engine.Run(0.2f);
    }

    /// <summary>A level with these parameters, past its tutorial.</summary>
    public static void Level(float rate = 1000, float time = 60, float scoreNeeded = 20, float speedMin = 5, float speedMax = 5, float reduceRepeat = 0)
    {
        Start("Menu");
        (menuButtons._addingNewCarsRate, menuButtons._carsSpeedMin, menuButtons._carsSpeedMax) = (rate, speedMin, speedMax);
        (menuButtons._reduceRepeat, menuButtons._levelTime, menuButtons._scoreNeeded, menuButtons.levelChoosed) = (reduceRepeat, time, scoreNeeded, 0);
        Reload("Level1", ("notFirstTime", 1));
    }

    public static void Do(params string[] commands)
    {
        foreach (var command in commands) Program.Command(command);
    }

    public static string Screen => Program.Show();
    public static string Log => Output.ToString();

    /// <summary>Sets prefs, then opens the scene again so that its scripts read them.</summary>
    public static void Reload(string scene, params (string key, int value)[] prefs)
    {
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        Engine.Load(scene);
        Engine.Run(0.1f);
    }

    /// <summary>Taps the car through the start program's tap command, by the number the screen gives it.</summary>
    public static void Tap(GameObject car)
    {
        var line = Screen.Split('\n').First(l => l.Contains($"at ({car.transform.position.x:0.0}, {car.transform.position.z:0.0})"));
        Do("tap " + line.Split(' ')[3]);
    }

    public static T Script<T>(string objectName) => GameObject.Find(objectName).GetComponent<T>();

    /// <summary>A car from the level's prefab, at (x, z), heading along +z (yaw 0) or +x (yaw 90).</summary>
    public static GameObject Car(float x, float z, float yaw = 0)
    {
        var prefab = Script<trafficController>("Spawner1").cars[0];
        var car = (GameObject)Object.Instantiate(prefab, new Vector3(x, 0, z), new Quaternion { eulerAngles = new Vector3(0, yaw, 0) });
        Engine.Frame(Engine.FrameTime);
        return car;
    }
}
