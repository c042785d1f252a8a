/*
 * Tests a set of small game scripts: a fading dark panel, a driving-behaviour cycler, a colour
 * picker, a drag handler, touch helpers, a civilian's reaction to being hit, and scene starters.
 * Most tests build their objects with the base class helpers and set public fields directly. They
 * then advance the engine host by frames or by seconds before asserting on component state or on
 * the host log.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

public class SmallPartsTests : EngineTest
{
    [Fact]
    public void TheDarkPanelFadesToBlackAndBackToClear()
    {
        var manager = Add<GameManagerScript>("Game Manager");
        manager.darkPanel = Add<Image>("Dark Panel");
        manager.darkPanel.color = Color.clear;
        // The fade runs over time, so two seconds of host time pass before each check. The 0.99
        // and 0.01 thresholds allow for the alpha not landing exactly on 1 or 0.
        manager.darkPanelFunc();
        Host.Run(2f);
        Assert.True(manager.darkPanel.color.a > 0.99f);
        manager.colorRevert();
        Host.Run(2f);
        Assert.True(manager.darkPanel.color.a < 0.01f);
    }

    [Fact]
    public void EachPressMovesToTheNextDrivingBehaviour()
    {
        var checker = Add<fpschecker>("FPS");
        checker.rccsettings = ScriptableObject.CreateInstance<RCC_Settings>();
        checker.rccsettings.behaviorType = RCC_Settings.BehaviorType.Fun;
        checker.controlMode = Add<Text>("Mode");
        // One frame of startup must already have moved the behaviour from Fun to Drift, so the
        // press sequence below starts from Drift.
        Host.Frame();
        Assert.Equal(RCC_Settings.BehaviorType.Drift, checker.rccsettings.behaviorType);
        // Seven presses run through all six labels once and wrap from FUN back to DRIFT, so the
        // behaviour check after the loop expects Drift again.
        string[] labels = { "DRIFT", "CUSTOM", "RACING", "SEMI-ARCADE", "SIMULATOR", "FUN", "DRIFT" };
        foreach (string label in labels)
        {
            checker.buttonFunc();
            Assert.Equal(label, checker.controlMode.text);
        }
        Assert.Equal(RCC_Settings.BehaviorType.Drift, checker.rccsettings.behaviorType);
    }

    [Fact]
    public void APickedColourTintsTheCarAndShowsItsHexCode()
    {
        // A camera tagged MainCamera exists before the receiver is added, so any Camera.main
        // lookup during startup finds it.
        new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
        var receiver = Add<ExampleColorReceiver>("Colour Picker");
        receiver.carColor = Add<MeshRenderer>("Car Body");
        receiver.carColor.material = new Material("Paint");
        // Hue 0 at full saturation and brightness is pure red. The material's _BaseColor must
        // therefore be (1,0,0,1), and the last log line must be its hex form.
        receiver.gameObject.SendMessage("OnColorChange", new HSBColor(0f, 1f, 1f));
        Host.Frame();
        Assert.Equal(new Color(1, 0, 0, 1), receiver.carColor.material.GetColor("_BaseColor"));
        Assert.Equal("#FF0000", Host.Log[Host.Log.Count - 1]);
    }

    [Fact]
    public void ADraggedObjectFollowsThePointerAndIsNamedOnlyWhileDragged()
    {
        var drag = Add<DragHandler>("Sticker");
        // A pointer event with no event system is enough, because the asserts expect the position
        // to come from Input.mousePosition.
        var pointer = new PointerEventData(null);
        drag.OnBeginDrag(pointer);
        Assert.Same(drag.gameObject, DragHandler.itembeingDragged);
        Input.mousePosition = new Vector3(100, 200, 0);
        drag.OnDrag(pointer);
        Assert.Equal(new Vector3(100, 200, 0), drag.transform.position);
        // Ending the drag also moves the object to the latest pointer position and clears the
        // shared static reference.
        Input.mousePosition = new Vector3(300, 50, 0);
        drag.OnEndDrag(pointer);
        Assert.Null(DragHandler.itembeingDragged);
        Assert.Equal(new Vector3(300, 50, 0), drag.transform.position);
    }

    [Fact]
    public void TouchHelpersFindTheColliderUnderASingleTouchAndTestclickLogsATap()
    {
        new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
        var button = new GameObject("Button", typeof(BoxCollider2D)).AddComponent<testclick>();
        var box = button.GetComponent<BoxCollider2D>();
        // The screen centre is where both click checks and isCollided_Fast are expected to find
        // the box.
        var centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
        Host.Frame();

        // A Began touch on the box counts as a click but not as a release, and getPositionVector2
        // still returns zero.
        Input.touches.Add(new Touch { position = centre, phase = TouchPhase.Began });
        Assert.True(UtilityAds.isClicked_2D(box));
        Assert.False(UtilityAds.isClickedUp_2D(box));
        Assert.Equal(Vector2.zero, UtilityAds.getPositionVector2());
        Host.Frame();
        Assert.Contains("SDSDs", Host.Log);

        // An Ended touch 400 pixels off centre misses the box. An Ended touch on the box is a
        // release, not a click.
        Input.touches.Add(new Touch { position = centre + new Vector2(400, 0), phase = TouchPhase.Ended });
        Assert.False(UtilityAds.isClickedUp_2D(box));
        Input.touches.Add(new Touch { position = centre, phase = TouchPhase.Ended });
        Assert.False(UtilityAds.isClicked_2D(box));
        Input.mousePosition = centre;
        Assert.True(UtilityAds.isCollided_Fast(box));
        // A default BoxCollider2D is a 1 by 1 box centred on the origin, so x = 0.4 lies inside it
        // and x = 0.6 lies outside.
        Assert.True(UtilityAds.is2dColliderFound_underWorldPositionVector2D(new Vector2(0.4f, 0), box));
        Assert.False(UtilityAds.is2dColliderFound_underWorldPositionVector2D(new Vector2(0.6f, 0), box));

        // Portrait mode also keeps the screen from sleeping. Landscape mode sets the main camera
        // aspect to 16:9.
        UtilityAds.MobileSettings(UtilityAds.potrait);
        Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        UtilityAds.MobileSettings(UtilityAds.landscape);
        Assert.Equal(16f / 9f, Camera.main.aspect);
    }

    [Fact]
    public void ACivilianHitByThePlayerFallsOutOfItsAIAndIsPushed()
    {
        var player = Make("Player Car");
        player.tag = "Player";
        // At a yaw of 90 the player faces +x, which matches the x part of the expected push.
        player.transform.eulerAngles = new Vector3(0, 90, 0);
        var civilian = new GameObject("Civilian", typeof(Rigidbody), typeof(Animator), typeof(BoxCollider),
            typeof(AICharacterControl), typeof(ThirdPersonCharacter), typeof(NavMeshAgent), typeof(CivilianScript));
        Host.Frame();

        // A collision with a non-player object leaves the civilian unchanged. Only the
        // Player-tagged car disables its collider, sets BackImpact, turns off the AI, character
        // and nav agent, and applies a force of about (500, 500, 0).
        civilian.SendMessage("OnCollisionEnter", new Collision(Make("Wall")));
        Assert.True(civilian.GetComponent<Collider>().enabled);
        civilian.SendMessage("OnCollisionEnter", new Collision(player));
        Assert.False(civilian.GetComponent<Collider>().enabled);
        Assert.True(civilian.GetComponent<Animator>().GetBool("BackImpact"));
        Assert.False(civilian.GetComponent<AICharacterControl>().enabled);
        Assert.False(civilian.GetComponent<ThirdPersonCharacter>().enabled);
        Assert.False(civilian.GetComponent<NavMeshAgent>().enabled);
        Assert.True(Vector3.Distance(new Vector3(500, 500, 0), civilian.GetComponent<Rigidbody>().GetAccumulatedForce()) < 0.01f);
    }

    [Fact]
    public void SceneStartersShowTheSelectedCarResetRotationsAndHandOverControl()
    {
        // selectionIndex is static, so it is set before the frame runs. Index 1 should show Car 1
        // and hide Car 0.
        CarSelection.selectionIndex = 1;
        var freeroam = Add<FreeroamCars>("Freeroam");
        freeroam.cars = new[] { Make("Car 0", false), Make("Car 1", false) };
        var reset = Add<reseter>("Reset");
        GameObject[] cars = { reset.car1 = Make("A"), reset.car2 = Make("B"), reset.car3 = Make("C"), reset.car4 = Make("D"), reset.car5 = Make("E") };
        // Giving all five cars non-zero angles makes the reset to zero observable.
        foreach (GameObject car in cars) car.transform.eulerAngles = new Vector3(10, 20, 30);
        var test = Add<RGSK.TestScript>("Test");
        test.carController = Add<RGSK.Car_Controller>("RGSK Car");
        // One frame runs the starters. Freeroam shows the chosen car, and the RGSK test script
        // makes its controller controllable.
        Host.Frame();

        Assert.True(freeroam.cars[1].activeSelf);
        Assert.False(freeroam.cars[0].activeSelf);
        Assert.True(test.carController.controllable);
        reset.Ressett();
        Assert.All(cars, car => Assert.Equal(Vector3.zero, car.transform.eulerAngles));
    }
}
