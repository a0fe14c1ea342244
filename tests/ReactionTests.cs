/*
 * Tests the level scripts that judge a robot's actions: LED colour zones, lap lines, traffic
 * lights and other waiting judges, countdowns and a timer, and the memory tile puzzle. Each part
 * starts a fresh level with Level and builds the objects it needs. The robot is moved in and out
 * of trigger zones with Enter, Exit and Touch, while Engine.Step and Engine.Run advance frames or
 * seconds. Components whose fields must be set before they wake are created on inactive objects
 * and switched on afterwards. Outcomes are read from Verdict, from which objects are active, and
 * from the session's achievements.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ReactionTests : Scene
{
    /// <summary>
    /// Adds the component to an object that is already inactive, so its fields can be set before it
    /// wakes; the caller activates the object afterwards.
    /// </summary>
    static T Inactive<T>(string name, Transform parent = null) where T : Component
    {
        GameObject go = Child(name, parent);
        go.SetActive(false);
        return Add<T>(go);
    }

    [Fact]
    public void LedColourIsJudgedInItsZone()
    {
        // A robot without an LED gives no colour.
        Level();
        // The reader is created while the robot has no LED; the next two frames must log no
        // exception, and the colour stays null.
        LEDCurrentColor none = Add<LEDCurrentColor>(new GameObject("LED reader"));
        Assert.DoesNotContain("Exception", Log(2));
        Assert.Null(none.SendColor());

        Level();
        GameObject led = Child("touch LED", robot.transform);
        // The LED is given a reddish colour that the red zone must read as red after two frames.
        led.AddComponent<MeshRenderer>().material.color = new Color(0.875f, 0.375f, 0.375f, 1);
        led.AddComponent<RGB_LED>().ledRenderer = led.GetComponent<Renderer>();
        LEDCurrentColor current = Add<LEDCurrentColor>(new GameObject("LED reader"));
        LEDOnTriggerInstance zone = Inactive<LEDOnTriggerInstance>("red zone");
        zone.colorInstance = "red";
        // The zone is linked to the reader and given its badge and slug before it wakes; entering
        // it while the LED is red adds that slug as the only achievement.
        zone.cc = current;
        zone.badge = true;
        zone.slug = "red-led";
        zone.gameObject.SetActive(true);
        Engine.Step(2);
        Assert.Equal("red", current.SendColor());
        // A reader that wakes after the robot loaded reads it too.
        LEDCurrentColor late = Add<LEDCurrentColor>(new GameObject("late LED reader"));
        Engine.Step();
        Assert.Equal("red", late.SendColor());
        Enter(zone, robot);
        Engine.Step();
        Assert.Equal(new[] { "red-led" }, Session.current.achievements);

        LEDOnTriggerInstance green = Inactive<LEDOnTriggerInstance>("green zone");
        green.colorInstance = "green";
        green.cc = current;
        green.gameObject.SetActive(true);
        Engine.Step();
        // Leaving the red zone and then passing through the green zone while the LED is still red
        // fails the level with the wrong-colour message.
        Exit(zone, robot);
        Enter(green, robot);
        Engine.Step();
        Exit(green, robot);
        Assert.Equal("failed: You never set the LED to the Correct Color", Verdict(cm));

        Level();
        GameObject next = new GameObject("next point");
        next.SetActive(false);
        // The point waits, while the emulator runs, for the colour variable to equal
        // targetColorIndex 3; entering it alone does not move on, and once the value is 3 it
        // activates the next point and switches itself off.
        EV3Threshold point = Add<EV3Threshold>(new GameObject("point"));
        point.nextPoint = next.transform;
        point.targetColorIndex = 3;
        Engine.Step();
        Emulator(TEmulatorState.esRunning);
        Enter(point, robot);
        Engine.Step();
        Assert.False(next.activeSelf);
        BinderData.SetVariable(TBinderVariableKey.Color, 0, 1, 3);
        Engine.Step();
        Assert.True(next.activeSelf);
        Assert.False(point.gameObject.activeSelf);
    }

    [Fact]
    public void LapsAreCountedLineByLine()
    {
        Level();
        List<GameObject> lines = Enumerable.Range(0, 3).Select(i =>
        {
            GameObject line = new GameObject("line " + i);
            line.AddComponent<MeshRenderer>().enabled = false;
            Add<LineCounter>(line);
            return line;
        }).ToList();
        GameObject track = new GameObject("track");
        track.SetActive(false);
        track.AddComponent<LapsCounter>().Lines = lines;
        LineAchievement achievement = track.AddComponent<LineAchievement>();
        achievement.achievement = "one-lap";
        track.SetActive(true);
        Engine.Step();
        Assert.True(lines[1].GetComponent<Renderer>().enabled);
        foreach (GameObject line in lines.Take(2))
        {
            Enter(line.GetComponent<LineCounter>(), robot);
            Exit(line.GetComponent<LineCounter>(), robot);
        }
        Assert.Null(Verdict(cm));
        Assert.True(lines[2].GetComponent<Renderer>().enabled);
        Enter(lines[2].GetComponent<LineCounter>(), robot);
        Assert.Equal("completed", Verdict(cm));

        Level();
        lines = Enumerable.Range(0, 3).Select(i => Add<LineCounter>(new GameObject("line " + i)).gameObject).ToList();
        Add<LapsCounter>(new GameObject("track")).Lines = lines;
        Engine.Step();
        Enter(lines[0].GetComponent<LineCounter>(), robot);
        Exit(lines[0].GetComponent<LineCounter>(), robot);
        Enter(lines[2].GetComponent<LineCounter>(), robot);
        Assert.Equal("failed: Your robot did not follow the intended path", Verdict(cm));

        // The loop is won by stopping within a lap past the target, which shows the box.
        Level();
        lines = Enumerable.Range(0, 3).Select(i => Add<LineCounter>(new GameObject("line " + i)).gameObject).ToList();
        track = new GameObject("loop");
        track.SetActive(false);
        LapsCounter laps = track.AddComponent<LapsCounter>();
        laps.Lines = lines;
        LoopSensorControl loop = track.AddComponent<LoopSensorControl>();
        loop.box = new GameObject("box");
        loop.randomLap = 1;
        loop.slug = "loop";
        track.SetActive(true);
        Emulator(TEmulatorState.esRunning);
        Engine.Step();
        foreach (GameObject line in lines.Take(2)) Enter(line.GetComponent<LineCounter>(), robot);
        Engine.Step(10);
        Assert.True(loop.box.activeSelf);
        // The lap event, read by reflection, must hold exactly one handler after ten frames, so
        // the repeated frames add no further subscriptions.
        Assert.Single(((System.Delegate)Get(laps, "UpdatedLapsCount")).GetInvocationList());
        // Stopping the emulator is what turns the loop into a completed verdict.
        Emulator(TEmulatorState.esStopped);
        Engine.Step();
        Assert.Equal("completed", Verdict(cm));
    }

    [Fact]
    public void WaitingJudgesFailARobotThatStaysStillAfterTheChange()
    {
        Level();
        GameObject light = new GameObject("traffic light");
        GameObject zone = Child("zone", light.transform);
        zone.SetActive(false);
        zone.AddComponent<BoxCollider>();
        TrafficLight trafficLight = zone.AddComponent<TrafficLight>();
        GameObject block = Child("block", light.transform);
        block.AddComponent<MeshFilter>();
        block.AddComponent<DestroyOnContact>();
        trafficLight.greenMesh = new Mesh { name = "green" };
        trafficLight.minWaitTime = 7;
        zone.SetActive(true);
        Engine.Step();
        // The block stays harmless while the light is red; after the 7-second minimum wait plus a
        // margin it takes the green mesh and the static cleared flag is set.
        Assert.False(block.GetComponent<DestroyOnContact>().enabled);
        Enter(trafficLight, robot);
        Engine.Run(7.1f);
        Assert.Equal("green", block.GetComponent<MeshFilter>().mesh.name);
        Assert.True(TrafficLightObstacle.cleared);
        Assert.Null(Verdict(cm));
        // Staying in the zone about two more seconds after the change to green fails the level.
        Engine.Run(2.1f);
        Assert.Equal("failed: You waited too long after the light changed to green!", Verdict(cm));

        // The other lights, the sentry and the obstacle fail a robot that stays still after the change.
        string Linger<T>(System.Action<T> setUp) where T : RobotCollisionBehaviour
        {
            // Linger builds one judge on an inactive child of a new holder, lets setUp fill its
            // fields, switches it on, enters it and then stays still for 9.2 seconds before
            // returning the verdict.
            Level();
            T judge = Inactive<T>("zone", new GameObject("holder").transform);
            setUp(judge);
            judge.gameObject.SetActive(true);
            Engine.Step();
            Enter(judge, robot);
            Engine.Run(9.2f);
            return Verdict(cm);
        }
        Assert.Equal("failed: You waited too long after the light changed to green!", Linger<TrafficLightEV3>(ev3 =>
        {
            ev3.redCrate = Child("red", null).transform;
            ev3.greenCrate = Child("green", null).transform;
        }));
        Assert.Equal("failed: You waited too long after the light changed to green!", Linger<TrafficTheme>(theme =>
        {
            theme.gameObject.AddComponent<BoxCollider>();
            theme.redLigt = Child("red", null).transform;
            theme.greenLight = Child("green", null).transform;
        }));
        GameObject end = null;
        Assert.Equal("failed: You waited too long after the block was removed", Linger<SentrySimulationL2>(sentry =>
        {
            sentry.positions = new List<Transform> { Child("a", null).transform, Child("b", null).transform };
            sentry.endZone = end = new GameObject("end");
            end.SetActive(false);
        }));
        // The sentry's end zone is still inactive after the failure.
        Assert.False(end.activeSelf);
        Assert.Equal("failed: You waited too long!", Linger<ObstacalDetection>(detection => detection.obstacle = new GameObject("obstacle")));
        // cleared is static, so it is reset here to keep it from carrying into other tests.
        TrafficLightObstacle.cleared = false;
    }

    [Fact]
    public void WaitThenReact()
    {
        Level();
        Transform red = Child("red crate", null).transform, green = Child("green crate", null).transform;
        GameObject finish = new GameObject("finish");
        finish.AddComponent<BoxCollider>();
        finish.SetActive(false);
        WaitForGreen wait = finish.AddComponent<WaitForGreen>();
        // Crates are listed green first and red second; after eight seconds with the emulator
        // running, green is on and red is off, and entering the finish then completes the level.
        wait.crates = new List<Transform> { green, red };
        wait.slug = "waited";
        finish.SetActive(true);
        Engine.Step();
        Assert.False(green.gameObject.activeSelf);
        Emulator(TEmulatorState.esRunning);
        Engine.Run(8);
        Assert.True(green.gameObject.activeSelf);
        Assert.False(red.gameObject.activeSelf);
        Enter(wait, robot);
        Assert.Equal("completed", Verdict(cm));

        Level();
        // Parking needs one unbroken stay of about five seconds: the first two-second stay is
        // undone by leaving, and the second stay has no verdict at 4.9 seconds but is completed by
        // 5.1.
        Robocci parking = Add<Robocci>(new GameObject("parking"));
        Engine.Step();
        Enter(parking, robot);
        Engine.Run(2);
        Exit(parking, robot);
        Enter(parking, robot);
        Engine.Run(4.9f);
        Assert.Null(Verdict(cm));
        Engine.Run(0.2f);
        Assert.Equal("completed", Verdict(cm));

        Level();
        TableBotTimer table = Add<TableBotTimer>(new GameObject("table"));
        TableBotCollider wall = Add<TableBotCollider>(new GameObject("wall"));
        Engine.Step();
        // The robot is given a speed and touches the wall; after a little over five seconds
        // against it the level fails as stuck.
        robot.GetComponent<Rigidbody>().velocity = Vector3.forward;
        Touch(wall, robot);
        Engine.Run(5.2f);
        Assert.Equal("failed: Make sure your robot doesn't get stuck against a wall!", Verdict(cm));

        Level();
        Transform door = Child("door", null).transform;
        OnTriggerActivateObj opener = Inactive<OnTriggerActivateObj>("opener");
        // The opener keeps the door hidden until the robot enters it.
        opener.objToActivate = new[] { door };
        opener.gameObject.SetActive(true);
        GameObject end = new GameObject("end");
        end.SetActive(false);
        GameObject fakeEnd = new GameObject("fake end");
        ObstacleCourseZone first = Add<ObstacleCourseZone>(new GameObject("zone 1"));
        ObstacleCourseZone second = Add<ObstacleCourseZone>(new GameObject("zone 2"));
        ObstacleCourseZoneCounter counter = Add<ObstacleCourseZoneCounter>(new GameObject("course"));
        // Entering both course zones in order shows the real end zone and hides the fake one.
        counter.zones = new List<ObstacleCourseZone> { first, second };
        counter.endZone = end;
        counter.fakeEndZone = fakeEnd;
        Engine.Step();
        Assert.False(door.gameObject.activeSelf);
        Enter(opener, robot);
        Assert.True(door.gameObject.activeSelf);
        Enter(first, robot);
        Assert.False(end.activeSelf);
        Enter(second, robot);
        Assert.True(end.activeSelf);
        Assert.False(fakeEnd.activeSelf);
    }

    [Fact]
    public void CountdownsFollowTheRunTimer()
    {
        Level();
        // The three-second countdown does not run while the emulator is stopped, since four
        // seconds pass with no verdict; once it runs, half a second left shows as 1 second, and at
        // 3.1 seconds the level completes.
        Add<MineSweeperCounter>(new GameObject("countdown")).totalTime = 3;
        Engine.Run(4);
        Assert.Null(Verdict(cm));
        Emulator(TEmulatorState.esRunning);
        Engine.Run(2.5f);
        Assert.True(Shows("Label: CountDown : 1 secs"));
        Engine.Run(0.6f);
        Assert.Equal("completed", Verdict(cm));

        Level();
        // The round-up counter fails the level once a little over sixty seconds of running have
        // passed.
        Add<RoundUpCounter>(new GameObject("round up"));
        Emulator(TEmulatorState.esRunning);
        Engine.Run(60.1f);
        Assert.Equal("failed: Time is up!", Verdict(cm));
    }

    [Fact]
    public void TimerCountsOnlyWhileStarted()
    {
        Level();
        // Timer is looked up by name in the assembly that holds RBC and driven by reflection; its
        // seconds come from its implicit conversion to float.
        object timer = System.Activator.CreateInstance(typeof(RBC).Assembly.GetType("Timer"));
        System.Action<string> call = method => timer.GetType().GetMethod(method).Invoke(timer, null);
        System.Func<float> seconds = () => (float)timer.GetType().GetMethod("op_Implicit").Invoke(null, new[] { timer });
        // Only started time counts: 1 second before Start is skipped, 2 are counted, 5 stopped add
        // nothing, one more after restarting gives 3, and Reset starts again from zero, so one
        // second later reads 1.
        Engine.Run(1);
        call("Start");
        Engine.Run(2);
        call("Stop");
        Engine.Run(5);
        Assert.Equal(2, seconds(), 1);
        call("Start");
        Engine.Run(1);
        Assert.Equal(3, seconds(), 1);
        call("Reset");
        Engine.Run(1);
        Assert.Equal(1, seconds(), 1);
    }

    [Fact]
    public void MemoryPuzzleKeepsItsLayoutAndCompletesOnFourPairs()
    {
        Level();
        GameObject holder = new GameObject("tiles");
        holder.AddComponent<TileRandomizer>();
        GameObject manager = new GameObject("puzzle");
        // Eight tiles under a holder with TileRandomizer; the manager stays inactive until its
        // holder and both slugs are set.
        for (int i = 0; i < 8; i++)
        {
            GameObject tile = Child("tile " + i, holder.transform);
            tile.AddComponent<BoxCollider>();
            tile.AddComponent<MeshRenderer>();
            Add<TileHandler>(tile).gameManager = manager;
        }
        manager.SetActive(false);
        PuzzleManager puzzle = Add<PuzzleManager>(manager);
        puzzle.tileHolder = holder;
        puzzle.slugs = new[] { "vex-memory", "ev3-memory" };
        manager.SetActive(true);
        // On waking, the manager saves the layout in the session variable memorygameev3 as the
        // tiles' hidden image names joined by |, using four different images.
        string layout = Session.current.GetUserVariable("memorygameev3");
        List<TileHandler> tiles = holder.transform.Cast<Transform>().Select(t => t.GetComponent<TileHandler>()).ToList();
        Assert.Equal(string.Join("|", tiles.Select(t => t.hiddenImage.name)), layout);
        Assert.Equal(4, tiles.Select(t => t.hiddenImage.name).Distinct().Count());
        Engine.Step();

        // Entering two tiles with different images leaves the second as the active tile after a
        // second and keeps the first tile's collider on.
        TileHandler firstOfPair = tiles[0], other = tiles.First(t => t.hiddenImage.name != firstOfPair.hiddenImage.name);
        Enter(firstOfPair, robot);
        Enter(other, robot);
        Engine.Run(1.1f);
        Assert.Same(other.gameObject, puzzle.activeTile);
        Assert.True(firstOfPair.GetComponent<Collider>().enabled);
        // Matching the active tile's image and then entering both tiles of each remaining image
        // completes the puzzle, with the second slug added last.
        Enter(tiles.First(t => t != other && t.hiddenImage.name == other.hiddenImage.name), robot);
        foreach (string image in tiles.Select(t => t.hiddenImage.name).Distinct().Where(n => n != other.hiddenImage.name))
            foreach (TileHandler t in tiles.Where(t => t.hiddenImage.name == image))
                Enter(t, robot);
        Assert.Equal("completed", Verdict(cm));
        Assert.Equal("ev3-memory", Session.current.achievements.Last());

        // A new visit lays the tiles out as the session kept them.
        Session kept = Session.current;
        // The kept session is put back after Level, so the saved layout is there when the new
        // manager wakes and the tiles come out in the same order.
        Level();
        Session.current = kept;
        holder = new GameObject("tiles");
        holder.AddComponent<TileRandomizer>();
        for (int i = 0; i < 8; i++)
            Add<TileHandler>(Child("tile " + i, holder.transform));
        manager = new GameObject("puzzle");
        manager.SetActive(false);
        Add<PuzzleManager>(manager).tileHolder = holder;
        manager.SetActive(true);
        Assert.Equal(layout, string.Join("|", holder.transform.Cast<Transform>().Select(t => t.GetComponent<TileHandler>().hiddenImage.name)));
    }
}
