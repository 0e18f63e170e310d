using System.Linq;
using StandIn;
using UnityEngine;

/// <summary>
/// The game's scenes set up in code, as the engine's scene files would hold them: the objects, names and
/// inspector values that the scripts look up. UI sits in a 2000 x 2000 screen around (0, 0).
/// </summary>
public static class Scenes
{
    public static readonly string[] Levels = { "Level1", "Level2", "Level3" };

    public static void Register()
    {
        Engine.Register("First", () => new GameObject("Boot").AddComponent<firstStart>());
        Engine.Register("Menu", Menu);
        foreach (var level in Levels) Engine.Register(level, Level);
    }

    static void Menu()
    {
        Object("Menu").AddComponent<menu>().isMenu = true;
        var firstScreen = Texture("FirstScreen");
        Tween<TweenScale>(firstScreen, new Vector3(1, 1, 1), new Vector3(0, 0, 0));
        Tween<TweenPosition>(firstScreen, new Vector3(0, 0, 0), new Vector3(0, -2000, 0));
        var title = Texture("Title", null, 0, 200);
        Tween<TweenPosition>(title, title.transform.position, new Vector3(-25, 370, 0));
        var titleText = Label("TitleText", "TRAFFIC", null, 0, 100);
        Tween<TweenPosition>(titleText, titleText.transform.position, new Vector3(25, 63.5f, 0));
        Tween<TweenScale>(titleText, new Vector3(1, 1, 1), new Vector3(0.6f, 0.6f, 0.6f));

        var levelSelect = Texture("LevelSelect");
        levelSelect.transform.localScale = new Vector3(0, 0, 0);
        Tween<TweenScale>(levelSelect, new Vector3(0, 0, 0), new Vector3(1, 1, 1));
        var pack = EnergyPack(Object("EnergyPack", levelSelect), "", true);
        // level, rate, min and max speed, reduceRepeat, time, score needed
        float[][] levels = { new float[] { 0, 4, 6, 8, 10, 30, 21 }, new float[] { 1, 3.5f, 7, 10, 8, 40, 36 }, new float[] { 2, 3, 7, 10, 6, 45, 55 } };
        foreach (var p in levels)
        {
            var name = "Level" + (p[0] + 1);
            var button = Label(name, "LEVEL " + (p[0] + 1), levelSelect).AddComponent<menuButtons>();
            (button.level, button.scene, button.addingNewCarsRate, button.carsSpeedMin, button.carsSpeedMax) = ((int)p[0], name, p[1], p[2], p[3]);
            (button.reduceRepeat, button.levelTime, button.scoreNeeded) = (p[4], p[5], p[6]);
            (button.Button, button.energy, button.energyNo) = (button.gameObject, pack, pack.energyNo);
            (button.StarLeft, button.StarMiddle, button.StarRight) = (Texture(name + "StarLeft", levelSelect), Texture(name + "StarMiddle", levelSelect), Texture(name + "StarRight", levelSelect));
            button.Lock = Texture(name + "Lock", levelSelect);
            button.Lock.SetActive(false);
        }

        var codes = Object("FriendCodes", levelSelect).AddComponent<onlineCode>();
        codes.loadingSpinner = Texture("CodeSpinner", levelSelect);
        codes.loadingSpinner.SetActive(false);
        codes.textLabel = Label("CodeText", "", levelSelect);
        codes.rewardsLabel = Label("CodeRewards", "", levelSelect);
        codes.warningLabel = Notice("CodeWarning", "", levelSelect).gameObject;
        Label("CodeInput", "", levelSelect);
        Label("RateButton", "RATE US", levelSelect).AddComponent<analytics>();

        var windmill = Object("Windmill").AddComponent<windMill>();
        windmill.wheel = Object("WindmillWheel", windmill.gameObject).transform;
        var camera = Object("Main Camera");
        camera.transform.localEulerAngles = new Vector3(40, 77, 0);
        camera.AddComponent<directionCamera>();
    }

    static void Level()
    {
        Object("Menu").AddComponent<menu>();
        foreach (var name in new[] { "Tutorial1", "Tutorial1Image", "Tutorial2", "Tutorial2Image" })
            Texture(name).GetComponent<UITexture>().enabled = false;

        var score = Object("Score").AddComponent<score>();
        var scoreLabel = Label("ScoreLabel", "0");
        score.uiScore = scoreLabel.GetComponent<UILabel>();
        score.colorScore = Tween<TweenColor>(scoreLabel, new Color(1, 1, 1, 1), new Color(1, 1, 0, 1));
        score.scaleScore = Tween<TweenScale>(scoreLabel, new Vector3(1, 1, 1), new Vector3(1.3f, 1.3f, 1.3f));
        score.rotScore = Tween<TweenRotation>(scoreLabel, new Vector3(0, 0, 0), new Vector3(0, 0, 10));
        score.uiTime = Label("LabelTime", "").GetComponent<UILabel>();

        var black = Object("BlackSprite");
        black.AddComponent<UISprite>().enabled = false;
        black.transform.localScale = new Vector3(0, 0, 0);
        Tween<TweenScale>(black, new Vector3(0, 0, 0), new Vector3(1, 1, 1));
        score.uiTimeFinish = Label("TimeFinish", "", black).GetComponent<UILabel>();
        score.uiScoreFinish = Label("ScoreFinish", "", black).GetComponent<UILabel>();
        score.success = Texture("Success", black);
        score.success.SetActive(false);
        score.starLeft = Texture("SuccessStarLeft", score.success).GetComponent<UITexture>();
        score.starMiddle = Texture("SuccessStarMiddle", score.success).GetComponent<UITexture>();
        score.starRight = Texture("SuccessStarRight", score.success).GetComponent<UITexture>();

        var failed = Texture("Failed");
        failed.GetComponent<UITexture>().enabled = false;
        failed.transform.localScale = new Vector3(0, 0, 0);
        Tween<TweenScale>(failed, new Vector3(0, 0, 0), new Vector3(1, 1, 1));
        Tween<TweenPosition>(failed, new Vector3(0, 0, 0), new Vector3(0, 2000, 0));
        failed.AddComponent<AudioSource>();
        score.levelCrashed = Label("FailedReason", "Crashed!", failed).GetComponent<UILabel>();
        EnergyPack(failed, "Failed", false);
        var helps = Object("Helps", failed).AddComponent<helps>();
        var number = Label("HelpsNumber", "", failed);
        helps.helpsNumber = number.GetComponent<UILabel>();
        helps.scaleNumber = Tween<TweenScale>(number, new Vector3(1, 1, 1), new Vector3(1.5f, 1.5f, 1.5f));
        helps.rotationNumber = Tween<TweenRotation>(number, new Vector3(0, 0, 0), new Vector3(0, 0, 20));
        helps.buy = Texture("HelpBuy", failed).GetComponent<UITexture>();
        helps.play = Texture("HelpPlay", failed).GetComponent<UITexture>();
        helps.videoUnavailable = Notice("HelpVideoUnavailable", "Video unavailable, come back later", failed);

        var buyMore = Texture("BuyMore", null, 0, -2000);
        Tween<TweenPosition>(buyMore, buyMore.transform.position, new Vector3(0, 0, 0));
        Label("BuyMoreText", "NO HELPS LEFT: BUY MORE", buyMore);
        Object("_Main Camera2").AddComponent<AudioSource>().Play();
        Object("CrashSound").AddComponent<AudioSource>();

        // Two roads crossing at (0, 0): one along +z, one along +x, each from a spawner 60 before the
        // crossing to a deadzone 22 after it.
        var car = Object("Car");
        car.tag = "car";
        car.AddComponent<SphereCollider>().radius = 2;
        var driver = car.AddComponent<carController>();
        driver.engine = car.AddComponent<AudioSource>();
        (driver.boom, driver.fire) = (Object("Boom", car), Object("Fire", car));
        driver.boom.SetActive(false);
        driver.fire.SetActive(false);
        driver.smoke = Object("Smoke", car).AddComponent<ParticleSystem>();
        Engine.Prefab(car);
        for (int id = 1; id <= 2; id++)
        {
            var spawner = Object("Spawner" + id).AddComponent<trafficController>();
            (spawner.id, spawner.cars) = (id, new[] { car });
            spawner.transform.position = id == 1 ? new Vector3(0, 0, -60) : new Vector3(-60, 0, 0);
            spawner.transform.localEulerAngles = new Vector3(0, id == 1 ? 0 : 90, 0);
            var deadzone = Object("Deadzone" + id);
            deadzone.tag = "deadzone";
            deadzone.AddComponent<SphereCollider>().radius = 3;
            deadzone.transform.position = id == 1 ? new Vector3(0, 0, 22) : new Vector3(22, 0, 0);
        }
    }

    /// <summary>Five energy lines, the "no energy" and "video unavailable" notices, and the waiting label.</summary>
    static energyPack EnergyPack(GameObject holder, string prefix, bool waitingLabel)
    {
        var pack = holder.AddComponent<energyPack>();
        var lines = Enumerable.Range(1, 5).Select(i => Texture(prefix + "Energy" + i, holder)).ToArray();
        pack.alphaLines = lines.Select(l => Tween<TweenAlpha>(l, 1f, 0f)).ToArray();
        pack.scaleLines = lines.Select(l => Tween<TweenScale>(l, new Vector3(1, 1, 1), new Vector3(0.5f, 0.5f, 0.5f))).ToArray();
        pack.energyNo = Notice(prefix + "NoEnergy", "No energy left!", holder);
        pack.videoUnavailable = Notice(prefix + "VideoUnavailable", "Video unavailable, come back later", holder);
        if (waitingLabel) pack.waitTime = Label("WaitTime", "", holder).GetComponent<UILabel>();
        return pack;
    }

    static GameObject Object(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var o = new GameObject(name);
        o.transform.SetParent(parent?.transform);
        o.transform.position = new Vector3(x, y, 0);
        return o;
    }

    static GameObject Texture(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var o = Object(name, parent, x, y);
        o.AddComponent<UITexture>();
        return o;
    }

    static GameObject Label(string name, string text, GameObject parent = null, float x = 0, float y = 0)
    {
        var o = Object(name, parent, x, y);
        o.AddComponent<UILabel>().text = text;
        return o;
    }

    /// <summary>A label that is invisible until its alpha tween plays.</summary>
    static TweenAlpha Notice(string name, string text, GameObject parent)
    {
        var o = Label(name, text, parent);
        o.GetComponent<UILabel>().color.a = 0;
        return Tween<TweenAlpha>(o, 0f, 1f);
    }

    static T Tween<T>(GameObject o, dynamic from, dynamic to) where T : UITweener, new()
    {
        dynamic tween = o.AddComponent<T>();
        (tween.from, tween.to) = (from, to);
        return tween;
    }
}
