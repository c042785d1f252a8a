// The engine's part for the example: builds the scenes the scripts expect (objects, names, tags,
// components, inspector fields), drives the cars as the car physics would, reports the finish
// line's trigger contacts and taps buttons. The tests build their scenes through it too.
using System;
using System.Collections.Generic;
using System.Linq;
using BansheeGz.BGSpline.Components;
using BansheeGz.BGSpline.Curve;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// One frame is 0.02 s. At the player's 42 m/s, that is 0.84 m per frame.
    /// </summary>
    public const float Step = 0.02f;
    /// <summary>
    /// The distance each car has run, keyed by its object. It is cleared in BuildRace so that a new
    /// race's cars start afresh.
    /// </summary>
    static readonly Dictionary<GameObject, float> track = new Dictionary<GameObject, float>();

    // The car physics: each car runs round the loop at a speed from its engine torque (the player at a
    // steady 42 m/s), once its AI is on; crossing the line is a trigger contact.
    public static void DriveCars()
    {
        // With no finish line in the scene, cars still move but no trigger contacts are sent.
        FinishLine line = UnityEngine.Object.FindObjectOfType<FinishLine>();
        foreach (GameObject car in GameObject.FindGameObjectsWithTag("Enemy").Concat(GameObject.FindGameObjectsWithTag("Player")))
        {
            // On first sight a car starts at 1000 + x. A spawn at x = -4.5 gives 995.5, which lies
            // on the loop's last leg at (-4.5, 0, 0), just before the origin, with 0 whole
            // thousands run.
            if (!track.TryGetValue(car, out float s)) s = 1000 + car.transform.position.x;
            RCC_AICarController ai = car.GetComponent<RCC_AICarController>();
            // A car without an AI component is the player, at 42 m/s. An enabled AI drives at
            // engineTorque / 10, so 2000 gives 200 m/s. A disabled AI gives 0, leaving the car
            // parked.
            float speed = ai == null ? 42 : ai.enabled ? car.GetComponent<RCC_CarControllerV3>().engineTorque / 10 : 0;
            float next = s + speed * Step;
            track[car] = next;
            // The loop is exactly 1000 m (200 + 100 + 400 + 100 + 200), so the remainder is the
            // position on the lap.
            car.transform.position = LoopPoint(next % 1000);
            // A crossing is a change in whole thousands: 999.5 + 0.84 = 1000.34 moves from 0 to 1.
            // Enter and exit are both sent in the same frame, as for a car passing through the
            // trigger.
            if ((int)(next / 1000) > (int)(s / 1000) && line != null)
            {
                line.gameObject.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
                line.gameObject.SendMessage("OnTriggerExit", car.GetComponent<Collider>());
            }
        }
    }

    // The track: a 400 by 100 loop whose finish line is at the origin.
    public static readonly Vector3[] corners = { new Vector3(0, 0, 0), new Vector3(200, 0, 0), new Vector3(200, 0, 100), new Vector3(-200, 0, 100), new Vector3(-200, 0, 0), new Vector3(0, 0, 0) };

    /// <summary>
    /// Walks the corners, taking each leg's length off s until s falls inside a leg. For example, s
    /// = 250 passes the 200 m first leg and lands 50 m up the second, at (200, 0, 50). An s beyond
    /// 1000 gives the origin.
    /// </summary>
    public static Vector3 LoopPoint(float s)
    {
        for (int i = 1; i < corners.Length; i++)
        {
            float length = Vector3.Distance(corners[i - 1], corners[i]);
            if (s <= length) return Vector3.Lerp(corners[i - 1], corners[i], s / length);
            s -= length;
        }
        return corners[0];
    }

    public static void BuildMainMenu()
    {
        // The ad object is kept across scene loads, so it is built only on the first menu. A later
        // return to the menu does not build a second one.
        if (GameObject.Find("AdMob") == null)
        {
            GameObject ads = Obj("AdMob");
            ads.AddComponent<GoogleMobileAdsDemoScript>().cpBanner = Add<RectTransform>("CP Banner");
            ads.AddComponent<CrossPromotion>();
            UnityEngine.Object.DontDestroyOnLoad(ads);
            Add<InAppBtn>("OpenIAB");
        }
        // Each scene gets its own new GameManager carrying Profile, Upgrades and AllUpgrades.
        Profile profile = GameManager();
        GameObject canvas = Obj("Canvas");
        GameObject main = Obj("Main Menu UI", canvas);
        // The showroom and level select start hidden. The buttons' handlers are what show them.
        GameObject showroom = Obj("Car Selection UI", canvas, false);
        GameObject levels = Obj("Level Select UI", canvas, false);
        UIManager menu = main.AddComponent<UIManager>();
        menu.profile = profile;
        menu.username = Add<Text>("Username", main);
        menu.carSelectionUI = showroom;
        menu.rateUsUI = Obj("Rate Us UI", canvas, false);
        Button("Play", main, menu.OnPlayClicked);
        Button("Confirm Car", showroom, showroom.AddComponent<ShowroomUI>().OnConfirmClick);
        LevelSelection levelSelection = levels.AddComponent<LevelSelection>();
        levelSelection.profile = profile;
        // Level 1 needs 0 XP, so its button is open from the start. Level 2 needs 5 XP.
        levelSelection.levels = new[] { new LevelData { levelID = 1 }, new LevelData { levelID = 2, xpRequired = 5 } };
        levelSelection.levelButtons = new[] { Button("Level 1", levels), Button("Level 2", levels) };

        // The name screen starts active. Program checks activeSelf on it at the first start.
        GameObject nameUI = Obj("Username UI", canvas);
        UsernameSelection naming = nameUI.AddComponent<UsernameSelection>();
        naming.profile = profile;
        naming.inputName = Add<InputField>("Name Field", nameUI);
        naming.UIManager = main;
        naming.sliderUI = Obj("Slider UI", canvas);
        naming.levelSelectUI = levels;
        naming.maleButton = Button("Male", nameUI, () => naming.OnGenderSelected("male"));
        naming.femaleButton = Button("Female", nameUI, () => naming.OnGenderSelected("female"));
        naming.userName = menu.username;
        naming.youWinUI = YouWinPrefab();
        Button("Confirm", nameUI, naming.OnConfirmClicked);
    }

    /// <summary>
    /// Builds six rows each of names, timers and images, one per car in a six-car race. The five
    /// stars start hidden.
    /// </summary>
    static GameObject YouWinPrefab()
    {
        GameObject panel = new GameObject("YouWin Panel");
        YouWinUI ui = panel.AddComponent<YouWinUI>();
        ui.names = Rows("Names", panel, typeof(Text));
        ui.timers = Rows("Timers", panel, typeof(Text));
        ui.images = Rows("Images", panel, typeof(Image));
        ui.opponentTextures = new[] { new Sprite(), new Sprite() };
        ui.playerNameText = Add<Text>("Player Name", panel);
        ui.playerPositionText = Add<Text>("Player Position", panel);
        ui.playerCashText = Add<Text>("Player Cash", panel);
        ui.playerTimeText = Add<Text>("Player Time", panel);
        ui.playerImage = Add<Image>("Player Image", panel);
        ui.playerStars = Enumerable.Range(1, 5).Select(i => { Image star = Add<Image>("Star " + i, panel); star.gameObject.SetActive(false); return star; }).ToArray();
        return Host.Prefab(panel);
    }

    public static void BuildRace()
    {
        track.Clear();
        GameManager();
        GameObject cars = Obj("Race Manager");
        SpawnPlayerCar spawner = cars.AddComponent<SpawnPlayerCar>();
        // Five opponents plus the player make six cars. This matches the six spawn points,
        // standings rows and result rows.
        spawner.noOfOpponentCars = 5;
        spawner.playerCars = new[] { Car("Player Car", "Player") };
        GameObject enemy = Car("Opponent Car", "Enemy");
        // The same opponent prefab is used five times.
        spawner.opponentCars = Enumerable.Repeat(enemy, 5).ToArray();
        GameObject spawnPoints = Obj("Spawn Points");
        // Spawns at x = -4.5, -3.8 … -1.0, all on the loop's last leg just behind the finish line
        // at the origin.
        for (int i = 0; i < 6; i++) Obj("Spawn " + i, spawnPoints).transform.position = new Vector3(-4.5f + i * 0.7f, 0, 0);

        GameObject bezier = Obj("BezierCurve");
        BGCurve curve = bezier.AddComponent<BGCurve>();
        // The curve follows the loop from (5, 0, 0) round the four far corners to (-5, 0, 0). It
        // leaves a 10 m gap over the finish line, so its length is 195 + 100 + 400 + 100 + 195 =
        // 990.
        foreach (Vector3 p in new[] { new Vector3(5, 0, 0) }.Concat(corners.Skip(1).Take(4)).Concat(new[] { new Vector3(-5, 0, 0) }))
            curve.AddPoint(new BGCurvePoint(curve, p));
        bezier.AddComponent<BGCcMath>();
        GetDistanceFromBezier ranking = bezier.AddComponent<GetDistanceFromBezier>();

        Obj("RCC Camera", null, true, typeof(RCC_Camera), typeof(Camera)).tag = "MainCamera";
        // The BoxCollider on the line is the object DriveCars sends its OnTriggerEnter and
        // OnTriggerExit messages to.
        GameObject finish = Obj("Finish Line", null, true, typeof(BoxCollider));
        FinishLine line = finish.AddComponent<FinishLine>();
        line.curve = ranking;
        line.raceFinCamera = Obj("Race Finish Camera", null, false);
        line.playerRestricter = Obj("Player Restricter");
        Obj("RCCCanvas");
        GameObject ui = Obj("UI Components");
        Add<Text>("RaceTimer", ui);
        GameObject standings = Obj("Standings", ui);
        SetPosition positions = ui.AddComponent<SetPosition>();
        // Six standings rows, each holding a Name text and a Place text. One anchoredPositionX is
        // given per row, 60 apart.
        positions.textParents = Enumerable.Range(1, 6).Select(i => Add<RectTransform>("Row " + i, standings)).ToArray();
        positions.carsTexts = positions.textParents.Select(row => Add<Text>("Name", row.gameObject)).ToArray();
        positions.carPositionTexts = positions.textParents.Select(row => Add<Text>("Place", row.gameObject)).ToArray();
        positions.anchoredPositionX = new float[] { 0, 60, 120, 180, 240, 300 };
        positions.positionSlider = Add<RectTransform>("Position Slider", ui);
        positions.playerPosition = Add<Text>("Player Place", ui);
        positions.totalLaps = Add<Text>("Total Laps", ui);
        positions.playerLap = Add<Text>("Player Lap", ui);
        WrongWay wrongWay = ui.AddComponent<WrongWay>();
        // The wrong-way warning starts hidden.
        wrongWay.wrongWayText = Obj("Wrong Way", ui, false);
    }

    static GameObject Car(string name, string tag)
    {
        GameObject car = Obj(name, null, true, typeof(CarPosition), typeof(RCC_CarControllerV3), typeof(BoxCollider));
        car.tag = tag;
        if (tag == "Enemy")
        {
            // Opponents start with their AI disabled, so DriveCars holds them at speed 0 until the
            // AI is enabled.
            car.AddComponent<RCC_AICarController>().enabled = false;
            InitializeEnemyCars enemy = car.AddComponent<InitializeEnemyCars>();
            enemy.carMesh = new Material("Car Paint");
            enemy.nameText = Add<TextMeshPro>("Name Label", car);
            enemy.positionText = Add<TextMeshPro>("Position Label", car);
        }
        return Host.Prefab(car);
    }

    static Profile GameManager()
    {
        GameObject manager = Obj("GameManager", null, true, typeof(Upgrades), typeof(AllUpgrades));
        return manager.AddComponent<Profile>();
    }

    static GameObject Rows(string name, GameObject parent, Type type)
    {
        GameObject rows = Obj(name, parent);
        // Six children named name 1 to name 6, each with the given component.
        for (int i = 0; i < 6; i++) Obj(name + " " + (i + 1), rows, true, type);
        return rows;
    }

    /// <summary>
    /// The object is created with the listed components, put under the parent if any, and then set
    /// active or inactive.
    /// </summary>
    public static GameObject Obj(string name, GameObject parent = null, bool active = true, params Type[] types)
    {
        var go = new GameObject(name, types);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(string name, GameObject parent = null) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// With no actions given, the button has no listeners and a tap on it only advances a frame.
    /// </summary>
    public static Button Button(string name, GameObject parent, params UnityAction[] onClick)
    {
        Button button = Add<Button>(name, parent);
        foreach (UnityAction action in onClick) button.onClick.AddListener(action);
        return button;
    }

    // As a finger does: only an active, interactable button answers.
    public static void Tap(string name)
    {
        Button button = GameObject.Find(name)?.GetComponent<Button>();
        if (button != null && button.enabled && button.interactable) button.onClick.Invoke();
        // A frame follows every tap, answered or not, so the scripts react before the next step.
        Host.Frame(Step);
    }
}
