/*
 * Level scripts are checked one scenario at a time. Most components are added to inactive objects,
 * their fields are set, and only then is the object activated, so that their start-up logic sees
 * the test's start point, platform and robot. The scenarios cover level setup, random activation,
 * moving props and conveyor belts, camera switching, HUD overlays, the measurement toolkit,
 * recording and playback, and the filter and list helpers. Engine.Step and Engine.Run advance time
 * between setting up and asserting, and Level() or Engine.Reset() starts each scenario from a
 * fresh scene.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Filters;
using UnityEngine;
using Xunit;

public class LevelTests : Scene
{
    /// <summary>
    /// The object is deactivated at once, so components added to it do not start until the caller
    /// activates it after setting their fields.
    /// </summary>
    static GameObject Inactive(string name, Transform parent = null)
    {
        GameObject go = Child(name, parent);
        go.SetActive(false);
        return go;
    }

    [Fact]
    public void LevelSetupFollowsTheChosenStartPlatformAndRobot()
    {
        Level();
        LevelInfo.currentStartingPoint = new LevelInfo.StartingPoint { name = "sp2" };
        GameObject setup = Inactive("finish lines");
        ActiveFinishLine finish = setup.AddComponent<ActiveFinishLine>();
        finish.sp1Finish = Child("sp1 finish", null).transform;
        finish.sp2Finish = Child("sp2 finish", null).transform;
        // Activation with start point sp2 keeps only the matching finish line active.
        setup.SetActive(true);
        Assert.False(finish.sp1Finish.gameObject.activeSelf);
        Assert.True(finish.sp2Finish.gameObject.activeSelf);

        BinderData.PlatformType = TPlatformType.EV3;
        GameObject table = Inactive("table");
        ColorSensorUtilityTable colours = table.AddComponent<ColorSensorUtilityTable>();
        colours.vexObjects = Child("vex", null);
        colours.ev3Objects = Child("ev3", null);
        // On the EV3 platform only the EV3 set of objects stays active.
        table.SetActive(true);
        Assert.True(colours.ev3Objects.activeSelf);
        Assert.False(colours.vexObjects.activeSelf);

        RobotInfo.current = new RobotInfo { name = "VEX Clawbot" };
        GameObject field = Inactive("field");
        field.AddComponent<RescaleLevelForRobots>();
        Transform wall = Child("wall", field.transform, new Vector3(1, 0, 2)).transform;
        Camera top = Child("top camera", field.transform).AddComponent<Camera>();
        field.SetActive(true);
        // With the "VEX Clawbot" robot the field doubles: the wall moves from (1,0,2) to (2,0,4),
        // takes scale 2 and the top camera's orthographic size becomes 10.
        Assert.Equal(new Vector3(2, 0, 4), wall.position);
        Assert.Equal(new Vector3(2, 2, 2), wall.localScale);
        Assert.Equal(10, top.orthographicSize);

        GameObject dance = Inactive("dance");
        SquaredanceRandom random = dance.AddComponent<SquaredanceRandom>();
        random.positions = new List<GameObject> { Child("left", null), Child("right", null) };
        dance.SetActive(true);
        Engine.Step();
        // After a step exactly one of the two positions remains, since a destroyed object tests
        // false.
        Assert.Single(random.positions.Where(p => p));

        // Ev3RotateArm raises the arm within its hinge's limits.
        Level();
        BinderData.PlatformType = TPlatformType.EV3;
        GameObject arm = Child("arm", Child("Arm Motor", robot.transform).transform);
        // Starting from hinge limits -90 to 10, raising the arm makes them 0 to 83, sets the arm's
        // x angle to 287 and leaves the physics joint active.
        arm.AddComponent<HingeJoint>().limits = new JointLimits { min = -90, max = 10 };
        arm.AddComponent<PhysicsJoint>();
        Add<Ev3RotateArm>(new GameObject("arm setup")).armUp = true;
        Engine.Step();
        JointLimits limits = arm.GetComponent<HingeJoint>().limits;
        Assert.Equal(0, limits.min);
        Assert.Equal(83, limits.max);
        Assert.Equal(287, arm.transform.localEulerAngles.x, 2);
        Assert.True(arm.GetComponent<PhysicsJoint>().active);
    }

    [Fact]
    public void RandomActivationCanShowEveryCandidate()
    {
        var shown = new HashSet<string>();
        // Forty seeds, each in a fresh engine, show exactly one of the three candidates per run,
        // and together they show all three.
        for (int seed = 0; seed < 40; seed++)
        {
            Engine.Reset();
            UnityEngine.Random.seed = seed;
            GameObject holder = Inactive("holder");
            RandomTransformActivation activation = holder.AddComponent<RandomTransformActivation>();
            activation.objsToActivate = new[] { Child("a", null).transform, Child("b", null).transform, Child("c", null).transform };
            Transform[] all = activation.objsToActivate.ToArray();
            holder.SetActive(true);
            Assert.Single(all.Where(t => t.gameObject.activeSelf));
            shown.Add(all.First(t => t.gameObject.activeSelf).name);
        }
        Assert.Equal(new[] { "a", "b", "c" }, shown.OrderBy(n => n));

        // Asking for every candidate shows every one.
        GameObject every = Inactive("every");
        RandomTransformActivation allShown = every.AddComponent<RandomTransformActivation>();
        allShown.objsToActivate = new[] { Child("a", null).transform, Child("b", null).transform, Child("c", null).transform };
        // Asking for as many objects as there are candidates activates every one of them.
        allShown.amountToActivate = 3;
        every.SetActive(true);
        Assert.All(allShown.objsToActivate, t => Assert.True(t.gameObject.activeSelf));
    }

    [Fact]
    public void PropsMoveWithTheRun()
    {
        Level();
        GameObject box = Inactive("box");
        MovingBox moving = box.AddComponent<MovingBox>();
        moving.axisDirection = Vector3.right;
        moving.Distance = 1;
        moving.speed = 5;
        box.SetActive(true);
        // The box stays at the origin while the emulator is stopped.
        Engine.Step(5);
        Assert.Equal(Vector3.zero, box.transform.position);
        Emulator(TEmulatorState.esRunning);
        Engine.Step(5);
        float moved = box.transform.position.x;
        // When running, the box moves more than 0.1 but no more than its travel distance of 1;
        // once it touches the robot it stops moving.
        Assert.InRange(moved, 0.1f, 1);
        Touch(moving, robot);
        Engine.Step(5);
        Assert.Equal(moved, box.transform.position.x);

        Level();
        GameObject belt = new GameObject("belt");
        belt.AddComponent<MeshRenderer>().materials = new[] { new Material(), new Material() };
        SimpleBelt simple = Add<SimpleBelt>(belt);
        GameObject crate = new GameObject("crate");
        crate.AddComponent<Rigidbody>();
        crate.AddComponent<BoxCollider>();
        // A collider without a body is not carried, and the crate still is.
        GameObject sign = new GameObject("sign");
        sign.AddComponent<BoxCollider>();
        Engine.Step();
        Enter(simple, sign);
        Enter(simple, crate);
        Engine.Step();
        // A carried body moves at -0.5 on x with its rotation frozen, and the belt's second
        // material scrolls its texture upward.
        Assert.Equal(new Vector3(-0.5f, 0, 0), crate.GetComponent<Rigidbody>().velocity);
        Assert.Equal(RigidbodyConstraints.FreezeRotation, crate.GetComponent<Rigidbody>().constraints);
        Assert.True(belt.GetComponent<Renderer>().materials[1].mainTextureOffset.y > 0);

        Exit(simple, crate);
        // The velocity is reset so that the strawberry belt's check measures only its own push.
        crate.GetComponent<Rigidbody>().velocity = Vector3.zero;
        belt = new GameObject("strawberry belt");
        belt.AddComponent<MeshRenderer>().materials = new[] { new Material(), new Material() };
        Strawberrybelt strawberry = Add<Strawberrybelt>(belt);
        Engine.Step();
        Enter(strawberry, sign);
        Enter(strawberry, crate);
        Emulator(TEmulatorState.esRunning);
        Engine.Step(2);
        Assert.Equal(new Vector3(-0.5f, 0, 0), crate.GetComponent<Rigidbody>().velocity);

        // Without the robot's part to follow, the holders stay put.
        Level();
        // Neither holder finds the robot part it follows, and the last two log entries must
        // contain no exception.
        Add<Horseshoe>(new GameObject("horseshoe"));
        Add<RoboWriter>(new GameObject("writer"));
        Assert.DoesNotContain("Exception", Log(2));

        Level();
        // RoboWriter follows this arm attachment: it takes the attachment's position, and with the
        // attachment rotated (30,90,0) the writer ends at (0,270,0).
        GameObject attachment = Child("v_armAttachment01", robot.transform, new Vector3(0, 0.1f, 0.2f));
        attachment.transform.rotation = Quaternion.Euler(30, 90, 0);
        Transform writer = Add<RoboWriter>(new GameObject("writer")).transform;
        Engine.Step(2);
        Assert.Equal(attachment.transform.position, writer.position);
        Assert.Equal(new Vector3(0, 270, 0), writer.eulerAngles);

        Level();
        GenerateCube generator = Add<GenerateCube>(new GameObject("generator"));
        generator.objectToSpawn = Resources.Load<GameObject>("cube");
        Engine.Step();
        Engine.Press(KeyCode.Space);
        Engine.Step();
        // Pressing Space spawns one cube at (0,0,0.65).
        Assert.Equal(new Vector3(0, 0, 0.65f), GameObject.Find("cube(Clone)").transform.position);

        Level();
        GameObject mud = new GameObject("mud");
        mud.transform.position = new Vector3(0, -0.5f, 0.05f);
        MudZone sink = Add<MudZone>(mud);
        robot.transform.position = new Vector3(0, -0.5f, 0);
        // The robot sinks once, and is let go when that sink ends.
        Engine.Run((float)Get(sink, "speed") + 0.1f);
        Assert.False(robot.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(-0.3f, robot.transform.position.y, 1);
    }

    [Fact]
    public void CameraBarSwitchesViewsAndFollowsTheRobot()
    {
        Level();
        RobotInfo.current = RobotInfo.List.Lookup("EV3");
        robot.transform.rotation = Quaternion.Euler(0, 90, 0);
        GameObject rig = Inactive("Camera");
        rig.AddComponent<Rigidbody>();
        rig.AddComponent<SensorViz>();
        SwitchCamera bar = Add<SwitchCamera>(rig);
        bar.MovingCamera = rig.AddComponent<Camera>();
        bar.StaticCamera = Child("plan camera", null).AddComponent<Camera>();
        rig.SetActive(true);
        Engine.Step();
        // Activating the bar points both camera scripts at the robot, and the follow-back view is
        // the one enabled.
        Assert.Same(robot.transform, rig.GetComponent<FollowBack>().Target);
        Assert.Same(robot.transform, rig.GetComponent<MouseOrbitImproved>().Target);
        Assert.True(rig.GetComponent<FollowBack>().enabled);

        Click("ttCam3");
        Assert.Equal(SwitchCamera.eCamera.CustomView, bar.currentCamera);
        Assert.True(rig.GetComponent<MouseOrbitImproved>().enabled);
        Assert.False(rig.GetComponent<FollowBack>().enabled);
        MouseOrbitImproved orbit = rig.GetComponent<MouseOrbitImproved>();
        Vector3 lookAt = robot.transform.position + robot.transform.TransformDirection(orbit.LookAtOffset);
        Vector3 before = rig.transform.position;
        Engine.Hold(KeyCode.Mouse0);
        Engine.MoveMouse(new Vector3(100, 0, 0));
        Engine.Step();
        Engine.Release(KeyCode.Mouse0);
        Assert.True(Vector3.Distance(before, rig.transform.position) > 10);
        // Dragging the mouse 100 pixels moves the orbit camera more than 10 units but keeps its
        // distance to the look-at point, the robot plus its rotated LookAtOffset.
        Assert.Equal(Vector3.Distance(before, lookAt), Vector3.Distance(rig.transform.position, lookAt), 3);

        Click("ttCam2");
        Assert.True(bar.StaticCamera.enabled);
        Assert.False(bar.MovingCamera.enabled);

        Engine.Press(KeyCode.Alpha1);
        Engine.Step(2);
        Assert.Equal(SwitchCamera.eCamera.OverTheShoulder, bar.currentCamera);
        Assert.True(bar.MovingCamera.enabled);
        // In the robot's frame the camera stays above and beyond the (0,1,1) follow offset of
        // length 65.
        Vector3 behind = robot.transform.InverseTransformPoint(rig.transform.position) - new Vector3(0, 1, 1).normalized * 65;
        Assert.True(behind.y > 0 && behind.z > 0);

        bool sensors = rig.GetComponent<SensorViz>().enabled;
        Click("ttSensorViz");
        Assert.NotEqual(sensors, rig.GetComponent<SensorViz>().enabled);

        LevelInfo.current = new LevelInfo { name = "SENSING/Vacuum" };
        BreadCrumbs crumbs = Add<BreadCrumbs>(rig);
        // Six tab styles are provided for the breadcrumb, which shows the level "SENSING/Vacuum"
        // as "Sensors > Vacuum".
        crumbs.tabs = Enumerable.Range(0, 6).Select(i => new GUIStyle("tab " + i)).ToArray();
        Engine.Step();
        Assert.True(Shows("Label: Sensors > Vacuum"));
    }

    [Fact]
    public void FollowBackKeepsBehindItsTarget()
    {
        Level();
        GameObject rig = new GameObject("Camera");
        FollowBack follow = rig.AddComponent<FollowBack>();
        follow.Target = robot.transform;
        follow.enabled = false;
        // Turning FollowBack off and on again snaps the rig to (0,1,1).normalized * 65, which is
        // about (0, 45.96, 45.96).
        follow.enabled = true;
        Vector3 behind = new Vector3(0, 1, 1).normalized * 65;
        Assert.Equal(behind, rig.transform.position);

        Level();
        rig = Inactive("Camera");
        rig.AddComponent<SensorViz>();
        FollowBackSwitchCam bar = Add<FollowBackSwitchCam>(rig);
        bar.MovingCamera = rig.AddComponent<Camera>();
        bar.DriverCamera = Child("driver camera", null).AddComponent<Camera>();
        RobotInfo.current = RobotInfo.List.Lookup("EV3");
        rig.SetActive(true);
        Engine.Step();
        Assert.Same(robot.transform, rig.GetComponent<MouseOrbitImproved>().Target);
        // The fourth camera button selects the driver view, and one step later that camera is
        // enabled in place of the moving one.
        Click("ttCam4");
        Assert.Equal(FollowBackSwitchCam.eCamera.DriverView, bar.currentCamera);
        Engine.Step();
        Assert.True(bar.DriverCamera.enabled);
        Assert.False(bar.MovingCamera.enabled);
    }

    class LineDrawer : MonoBehaviour
    {
        void OnGUI()
        {
            // The line runs 5 pixels (a 3-4-5 triangle), with width 2.
            Drawing.DrawLine(new Vector2(0, 0), new Vector2(3, -4), Color.red, 2);
        }
    }

    [Fact]
    public void HudOverlaysAndLines()
    {
        Level();
        SelectableOverlay overlay = Add<SelectableOverlay>(new GameObject("overlay"));
        overlay.button = new GUIStyle("map button");
        overlay.overlay.name = "map";
        Add<WASDGui>(new GameObject("help"));
        new GameObject("lines").AddComponent<LineDrawer>();
        Engine.Step();
        Assert.False(Shows("Image: map"));
        Assert.True(Shows("Label: Use the WASD keys to contol the robot."));
        Click("map button");
        Assert.True(overlay.overlayShowing);
        Assert.True(Shows("Image: map"));
        // Drawing a line creates the line texture and resets GUI.color to opaque white.
        Assert.True(Drawing.lineTex);
        Assert.Equal(new Color(1, 1, 1, 1), GUI.color);
    }

    [Fact]
    public void MeasurementToolkitTurnsOnSwitchesModeAndClears()
    {
        Level();
        GlobalVarsMeasurementToolKit._IsON = false;
        GameObject prefab = Resources.Load<GameObject>("MeasurementToolkit");
        // Adding Toolkit to the loaded prefab means every clone of it carries one.
        prefab.AddComponent<Toolkit>();
        MeasurementToolKitControl control = Add<MeasurementToolKitControl>(new GameObject("toolkit control"));
        control.ToolkitPref = prefab;
        control.GoalsToTrack.Add(Child("goal", null, new Vector3(0, 0, 3)));
        Engine.Step();
        Toolkit kit = GameObject.Find("MeasurementToolkit(Clone)").GetComponent<Toolkit>();
        // The control passes its own goal list to the spawned toolkit, so both refer to the same
        // list.
        Assert.Same(control.GoalsToTrack, kit.GoalsToTrack);

        GameObject window = Inactive("toolkit window");
        ToolKitGUI gui = window.AddComponent<ToolKitGUI>();
        gui.MeasurementKit = kit;
        gui.MeasurementKitSkin = new GUISkin { customStyles = Enumerable.Range(0, 8).Select(i => new GUIStyle("style " + i)).ToArray() };
        window.SetActive(true);
        Engine.Step();
        Click("ON");
        Assert.True(GlobalVarsMeasurementToolKit._IsON);
        Assert.True(Shows("Button: OFF"));

        Click("MULTIPLE WP");
        Assert.Equal(Toolkit.WPMode.MULTIPLE, kit.GetMode());
        // A field on the terrain layer under a camera looking down, and a wall beside it.
        GameObject field = new GameObject("field") { layer = 8 };
        field.AddComponent<BoxCollider>();
        field.transform.position = new Vector3(0, -0.05f, 0);
        field.transform.localScale = new Vector3(10, 0.1f, 10);
        Child("wall", null, new Vector3(7, 0, 0)).AddComponent<BoxCollider>();
        Camera view = Child("Main Camera", null, new Vector3(0, 10, 0)).AddComponent<Camera>();
        view.tag = "MainCamera";
        view.transform.rotation = Quaternion.Euler(90, 0, 0);
        foreach (Vector3 at in new[] { new Vector3(0, 0, 1), new Vector3(1, 0, 1), new Vector3(7, 0, 0) })
        {
            Engine.MoveMouse(view.WorldToScreenPoint(at));
            Engine.Press(KeyCode.Mouse0);
            Engine.Step();
        }
        Assert.Equal(2, kit.wayPoints.Count);
        Assert.True(Vector3.Distance(new Vector3(1, 0, 1), kit.wayPoints[1]) < 0.001f);
        Assert.Equal(1, kit.getUSERTapeCount());
        // 1.00 matches the gap between the two waypoints, and 2.24 (the square root of 5) the gap
        // from (1,0,1) to the goal at (0,0,3).
        Assert.True(Shows("Label: 1.00"));
        Assert.True(Shows("Label: 2.24"));
        Click("Clear");
        Assert.Equal(0, kit.getUSERTapeCount());
        // Clicking the mode button again switches to NONE and remembers MULTIPLE as the previous
        // mode.
        Click("MULTIPLE WP");
        Assert.Equal(Toolkit.WPMode.NONE, kit.GetMode());
        Assert.Equal(Toolkit.WPMode.MULTIPLE, kit.GetPrevMode());
        Click("OFF");
        Assert.False(GlobalVarsMeasurementToolKit._IsON);

        // The next level keeps the toolkit and starts its waypoints at the robot.
        GameObject kept = GameObject.Find("MeasurementToolkit(Clone)");
        Application.LoadLevel("IQ_Vacuum");
        Engine.Step();
        // Loading a level destroys the robot but keeps the toolkit clone, whose waypoints restart
        // at the new robot's (2,0,0).
        Assert.False(robot);
        Robot(new Vector3(2, 0, 0));
        Add<MeasurementToolKitControl>(new GameObject("next level control"));
        Engine.Step(2);
        Assert.Equal(new[] { new Vector3(2, 0, 0) }, kept.GetComponent<Toolkit>().wayPoints);
    }

    [Fact]
    public void RecordingPlaysBackOnAPuppet()
    {
        Level();
        string file = Path.GetTempFileName();
        // Saving over a longer file leaves none of its bytes behind.
        File.WriteAllBytes(file, new byte[100000]);
        GameObjectSerializer serializer = robot.AddComponent<RobotSerializer>();
        Recorder recorder = Add<Recorder>(new GameObject("recorder"));
        recorder.filename = file;
        recorder.period = 0.1f;
        recorder.sources = new[] { serializer };
        recorder.record = true;
        Engine.Step();
        // Five samples, x = 1 to 5, are taken 0.1 s apart, one for each recorder period.
        for (int i = 1; i <= 5; i++)
        {
            robot.transform.position = new Vector3(i, 0, 0);
            Engine.Run(0.1f);
        }
        recorder.record = false;
        Engine.Step();
        Assert.True(new FileInfo(file).Length < 100000);

        Engine.Reset();
        GameObject puppet = new GameObject("Robot");
        puppet.AddComponent<RobotSensor>();
        RobotPuppet robotPuppet = puppet.AddComponent<RobotPuppet>();
        // Adding RobotPuppet removes the robot's RobotSensor.
        Assert.Null(puppet.GetComponent<RobotSensor>());
        Playback playback = Add<Playback>(new GameObject("playback"));
        playback.filename = file;
        playback.puppets = new GameObjectPuppet[] { robotPuppet };
        playback.playback = true;
        Engine.Run(2);
        // When playback reaches the end it turns its flag off, and the puppet is left at the last
        // recorded x of 5.
        Assert.False(playback.playback);
        Assert.Equal(5, puppet.transform.position.x, 1);

        // Stopped half-way through, playback can start again.
        playback.playback = true;
        Engine.Run(0.25f);
        playback.playback = false;
        Engine.Step();
        playback.playback = true;
        Engine.Run(2);
        Assert.False(playback.playback);
        Assert.Equal(5, puppet.transform.position.x, 1);

        // A recording that can't be read ends playback, which is not tried again.
        playback.filename = file + ".missing";
        playback.playback = true;
        Engine.Step();
        Assert.False(playback.playback);
        File.Delete(file);
    }

    [Fact]
    public void LibraryFiltersAndListHelpers()
    {
        Engine.Reset();
        Filter fir = new FIR(3);
        foreach (double d in new[] { 1.0, 2, 3, 4 }) fir.push(d);
        // Three taps over 1, 2, 3, 4 keep 2, 3, 4, whose mean is 3.
        Assert.Equal(3, fir.get());

        Filter iir = new IIR(10, 0.5);
        iir.push(20);
        // 0.5 × 10 + 0.5 × 20 = 15.
        Assert.Equal(15, iir.get());

        Filter timed = new TimedIIR(0, 1);
        timed.push(0);
        Engine.Run(1);
        timed.push(8);
        Assert.Equal(4, timed.get(), 3);

        Filter timedFir = new TimedFIR(1);
        timedFir.push(2);
        Engine.Run(0.5f);
        timedFir.push(4);
        // 6 equals 2 + 4, with both samples inside the one-second window; after another 0.7 s the
        // first sample is 1.2 s old, so only 4 remains.
        Assert.Equal(6, timedFir.get(), 3);
        Engine.Run(0.7f);
        Assert.Equal(4, timedFir.get(), 3);

        Filter weighted = new WeightedFIR(0, 1);
        weighted.push(2);
        Engine.Run(1);
        Assert.Equal(2, weighted.get(), 3);
        // reset sets the output directly to the given value.
        weighted.reset(1);
        Assert.Equal(1, weighted.get());

        List<int> list = new List<int> { 1, 2, 3, 4 };
        list.ShiftLeft(1);
        // Shifting left by 1 drops the first item and pads the end with 0; shifting right by 2
        // then gives 0, 0, 2, 3.
        Assert.Equal(new[] { 2, 3, 4, 0 }, list);
        list.ShiftRight(2);
        Assert.Equal(new[] { 0, 0, 2, 3 }, list);
        list.SetAdd(3);
        list.SetAdd(7);
        // SetAdd skips 3, which is already present, and appends 7.
        Assert.Equal(new[] { 0, 0, 2, 3, 7 }, list);
        int a = 1, b = 2;
        ListExtensions.Swap(ref a, ref b);
        Assert.Equal(new[] { 2, 1 }, new[] { a, b });
        Assert.Equal(-1, Operators.Difference(1, 2));
        Assert.Equal(6.0, new List<double>().W(l => l.Add(Operators.Multiply(2.0, 3.0)))[0]);
    }
}
