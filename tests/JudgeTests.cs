/*
 * Runs the challenge judge scripts against the stub engine, one scenario after another. Each
 * scenario starts with Level(), which gives a referee `cm`, a `robot` and an empty achievement
 * list. It then adds the script under test with Add and steps the engine before feeding it trigger
 * and collision contacts (Enter, Exit, Touch), emulator states and moved transforms. Results are
 * read back in two ways: Verdict(cm) gives "completed", "failed: " plus the judge's message, or
 * null while undecided, and Session.current.achievements lists awards in the order given. Rules
 * that depend on time are driven with Engine.Run over a span of seconds.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class JudgeTests : Scene
{
    /// <summary>
    /// Each prop is registered in the scene at once, because the public GameObject constructor
    /// registers it. It gets a box collider, the only collider kind the stub's Physics.Raycast can
    /// meet, and a Rigidbody whose velocity a test can set or read.
    /// </summary>
    static GameObject Prop(string name, string tag = "Untagged", Vector3 position = default(Vector3))
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.transform.position = position;
        go.AddComponent<BoxCollider>();
        go.AddComponent<Rigidbody>();
        return go;
    }

    [Fact]
    public void RobotCollisionsAreCountedPerCollider()
    {
        Level();
        RobotCollisionBehaviour zone = Add<RobotCollisionBehaviour>(new GameObject("zone"));
        Engine.Step();
        Collider body = robot.GetComponentInChildren<Collider>();
        // The wheel sits under the robot, so it counts as a second robot collider. The ball is a
        // free prop and is never a robot collider.
        Collider wheel = Child("wheel", robot.transform).AddComponent<BoxCollider>();
        Collider ball = Prop("ball").GetComponent<Collider>();

        // The zone counts robot colliders: a contact begins only for the first robot collider to
        // enter and ends only when the last one leaves. Body enters (begin), wheel enters (no
        // begin), body leaves (no end, wheel still in), wheel leaves (end, none left).
        Assert.True(zone.IsFirstRobotCollision(body));
        Assert.False(zone.CollisionEnterIsRobot(ball));
        Assert.True(zone.CollisionEnterIsBeginRobot(body));
        Assert.False(zone.CollisionEnterIsBeginRobot(wheel));
        Assert.False(zone.IsFirstRobotCollision(wheel));
        Assert.False(zone.CollisionExitIsEndRobot(body));
        Assert.True(zone.HasRobotCollision());
        Assert.True(zone.CollisionExitIsEndRobot(wheel));
        Assert.False(zone.HasRobotCollision());
    }

    [Fact]
    public void ZonesCompleteTheChallenge()
    {
        Level();
        Checkpoint checkpoint = Add<Checkpoint>(new GameObject("checkpoint"));
        checkpoint.achievement = "checkpoint-1";
        EndZone end = Add<EndZone>(new GameObject("end"));
        end.achievement = "end-1";
        Engine.Step();
        // Reaching the end before the checkpoint brings up the not-finished popup instead of a
        // verdict. The robot must leave and enter again once the checkpoint is taken.
        Enter(end, robot);
        Assert.True((bool)Get(cm, "showNotFinishedPopup"));
        Exit(end, robot);
        Enter(checkpoint, robot);
        Enter(end, robot);
        Assert.Equal("completed", Verdict(cm));
        // Awards come in the order the zones were reached, checkpoint first.
        Assert.Equal(new[] { "checkpoint-1", "end-1" }, Session.current.achievements);

        Level();
        EndZoneWithSecondaryHiddenBadge hidden = Add<EndZoneWithSecondaryHiddenBadge>(new GameObject("end"));
        hidden.achievement = "end-2";
        hidden.hiddenAchievement = "hidden-2";
        Engine.Step();
        Touch(hidden, robot);
        // Only this level's awards appear, so the list from the level before is gone.
        Assert.Equal(new[] { "end-2", "hidden-2" }, Session.current.achievements);
        Assert.True(CS2N.showBadges);

        Level();
        EndZoneAfterExit afterExit = Add<EndZoneAfterExit>(new GameObject("end"));
        Engine.Step();
        // This end zone judges on leaving, not on entering.
        Enter(afterExit, robot);
        Assert.Null(Verdict(cm));
        Exit(afterExit, robot);
        Assert.Equal("completed", Verdict(cm));

        Level();
        EndZoneAfterScore afterScore = Add<EndZoneAfterScore>(new GameObject("end"));
        CubeScore cubeScore = Add<CubeScore>(new GameObject("goal"));
        Engine.Step();
        // This zone completes only after a Grabbable cube has entered the goal. Entering it before
        // that gives no verdict, so the robot leaves and comes back.
        Enter(afterScore, robot);
        Assert.Null(Verdict(cm));
        Exit(afterScore, robot);
        Enter(cubeScore, Prop("cube", "Grabbable"));
        Enter(afterScore, robot);
        Assert.Equal("completed", Verdict(cm));

        Level();
        // With position z 2 and unit scale, the box's collider bounds span z 1.5 to 2.5. At z 1.9
        // the robot is inside them, while at its starting place no verdict follows.
        EndAfterTouch touch = Add<EndAfterTouch>(Prop("box", position: new Vector3(0, 0, 2)));
        Engine.Step();
        Emulator(TEmulatorState.esRunning);
        Engine.Step();
        Assert.Null(Verdict(cm));
        robot.transform.position = new Vector3(0, 0, 1.9f);
        Engine.Step();
        Assert.Equal("completed", Verdict(cm));

        Level();
        EndZoneAfterSingleTurn singleTurn = Add<EndZoneAfterSingleTurn>(new GameObject("end"));
        Engine.Step();
        Enter(singleTurn, robot);
        Emulator(TEmulatorState.esRunning);
        Engine.Step();
        Assert.Equal("completed", Verdict(cm));
    }

    [Fact]
    public void ZonesFailTheChallenge()
    {
        Level();
        Obstacle obstacle = Add<Obstacle>(Prop("obstacle"));
        Engine.Step();
        // Touching the obstacle with something that is not the robot is ignored. Only the robot's
        // touch fails the run.
        Touch(obstacle, Prop("ball"));
        Assert.Null(Verdict(cm));
        Touch(obstacle, robot);
        Assert.Equal("failed: You hit an Obstacle!", Verdict(cm));

        Level();
        GameObject endZone = new GameObject("end");
        endZone.tag = "EndZone";
        VirtualWalls walls = Add<VirtualWalls>(new GameObject("line"));
        Engine.Step();
        Enter(walls, robot);
        Assert.Equal("failed: You've touched a black line. Modify your code and start again.", Verdict(cm));
        // On failure the object tagged EndZone is switched off, so it can no longer be reached.
        Assert.False(endZone.activeSelf);

        Level();
        // `cleared` is static and survives Level(), so the test sets it back to false before the
        // level that expects the obstacle to fail.
        TrafficLightObstacle.cleared = true;
        TrafficLightObstacle light = Add<TrafficLightObstacle>(Prop("light"));
        Engine.Step();
        Touch(light, robot);
        Assert.Null(Verdict(cm));
        TrafficLightObstacle.cleared = false;
        Level();
        light = Add<TrafficLightObstacle>(Prop("light"));
        Engine.Step();
        Touch(light, robot);
        Assert.Equal("failed: You hit an Obstacle!", Verdict(cm));

        Level();
        Add<CheckEdge>(new GameObject("edge"));
        Engine.Step();
        Assert.Null(Verdict(cm));
        // A drop to y -1 counts as falling off. At the start the robot gave no verdict.
        robot.transform.position = new Vector3(0, -1, 0);
        Engine.Step();
        Assert.Equal("failed: You have fallen off the table", Verdict(cm));

        Level();
        InvisibleWall wall = Add<InvisibleWall>(new GameObject("stop line"));
        Engine.Step();
        Enter(wall, robot);
        // Half a second between entering and leaving the stop line is not long enough a stop.
        Engine.Run(0.5f);
        Exit(wall, robot);
        Assert.Equal("failed: Your robot did not stop long enough at each line.", Verdict(cm));

        Level();
        GameObject block = Prop("block");
        Add<ObstacleMovementDetection>(block);
        Engine.Step();
        // A shift of 0.001 is within the judge's tolerance and gives no verdict, while 0.5 fails.
        block.transform.position = new Vector3(0.001f, 0, 0);
        Engine.Step();
        Assert.Null(Verdict(cm));
        block.transform.position = new Vector3(0.5f, 0, 0);
        Engine.Step();
        Assert.Equal("failed: You hit an Obstacle!", Verdict(cm));
        // Reported once: the failure popup closes.
        Click("continueButtonFailedStyle");
        Assert.False((bool)Get(cm, "showFailedPopup"));

        Level();
        FakeEndZone fake = Add<FakeEndZone>(new GameObject("fake"));
        DestroyOnContact wallToBreak = Add<DestroyOnContact>(Prop("wall"));
        Engine.Step();
        // The step after the touch lets the wall's destruction take hold. The stub's Object then
        // converts to false, which the assert relies on.
        Touch(wallToBreak, robot);
        Engine.Step();
        Assert.False(wallToBreak.gameObject);
        Enter(fake, robot);
        // Entering the fake end zone after breaking the wall fails the run, since it is not the
        // intended path.
        Assert.Equal("failed: You did not complete the challenge on the intended path.", Verdict(cm));
    }

    [Fact]
    public void CheckpointsCountOnce()
    {
        Level();
        Checkpoint first = Add<Checkpoint>(new GameObject("first"));
        first.achievement = "room-1";
        Checkpoint second = Add<Checkpoint>(new GameObject("second"));
        second.achievement = "room-2";
        ClearedAllCheckpoints all = Add<ClearedAllCheckpoints>(new GameObject("all"));
        all.slug = "all-rooms";
        Engine.Step();
        Enter(first, robot);
        Exit(first, robot);
        // Entering the same checkpoint twice, with an exit between, awards it once and decides
        // nothing.
        Enter(first, robot);
        Engine.Step();
        Assert.Null(Verdict(cm));
        Enter(second, robot);
        Engine.Step();
        // The all-checkpoints award follows once both distinct checkpoints are in, after their own
        // awards.
        Assert.Equal(new[] { "room-1", "room-2", "all-rooms" }, Session.current.achievements);

        Level();
        GameObject container = Prop("tray", "Container");
        RearPayLoad payload = Add<RearPayLoad>(Prop("payload"));
        Child("handle", payload.transform).AddComponent<CapsuleCollider>();
        SurvivorRoom room = Add<SurvivorRoom>(new GameObject("room"));
        room.slug = "survivor";
        room.rear = payload;
        room.activateCheckpoint = new GameObject("next");
        room.activateCheckpoint.SetActive(false);
        Engine.Step();
        Enter(payload, container);
        Engine.Step();
        // A payload entering a Container-tagged object is moved under it. The room then switches
        // on the next checkpoint and gives its award.
        Assert.Same(container.transform, payload.transform.parent);
        Assert.True(room.activateCheckpoint.activeSelf);
        Assert.Equal(new[] { "survivor" }, Session.current.achievements);

        Level();
        // The mine and the ball both start at y 1, where no award is given. The ball dropping to y
        // -1 earns the award, and the mine dropping fails the run.
        GameObject mine = Prop("mine", "Mine", new Vector3(0, 1, 0));
        GameObject ball = Prop("ball", "Ball", new Vector3(0, 1, 0));
        Add<Minefield>(new GameObject("field"));
        Engine.Step();
        Assert.Empty(Session.current.achievements);
        ball.transform.position = new Vector3(0, -1, 0);
        Engine.Step();
        Assert.Equal(new[] { "RVW-CCTV-1-MINEFIELD-2" }, Session.current.achievements);
        mine.transform.position = new Vector3(0, -1, 0);
        Engine.Step();
        Assert.Equal("failed: You set off one of the opponent's mines", Verdict(cm));
    }

    [Fact]
    public void ObjectGoalsCompleteWhenTheirObjectArrives()
    {
        Level();
        BallGoal goal = Add<BallGoal>(new GameObject("goal"));
        goal.slug = "goal";
        Engine.Step();
        Enter(goal, Prop("cube", "Grabbable"));
        Assert.Null(Verdict(cm));
        // A Grabbable cube entering the goal is ignored; only a Ball-tagged object completes it.
        Enter(goal, Prop("ball", "Ball"));
        Assert.Equal("completed", Verdict(cm));

        Level();
        GameObject can = Prop("can");
        SumoBot sumo = Add<SumoBot>(new GameObject("ring"));
        sumo.canParent = can.transform;
        Engine.Step();
        Exit(sumo, can);
        Assert.Equal(new[] { "RVW-CCTV-2-SUMOBOT-1" }, Session.current.achievements);

        Level();
        HeldObject held = Add<HeldObject>(Prop("dummy"));
        held.slug = "held";
        Engine.Step();
        Assert.Null(Verdict(cm));
        // The judge completes once the held object's owner is the robot's transform.
        held.owner = robot.transform;
        Engine.Step();
        Assert.Equal("completed", Verdict(cm));

        Level();
        GameObject cup = Prop("cup");
        CheckStateWhenObjEnter state = Add<CheckStateWhenObjEnter>(new GameObject("start"));
        state.obj = cup.transform;
        Engine.Step();
        Enter(state, cup);
        // A run of 1.1 s after the cup enters, with no further change, ends in failure.
        Engine.Run(1.1f);
        Assert.Equal("failed: You did not complete the challenge correctly", Verdict(cm));

        Level();
        VEXIQTouchSensorChallenge touch = Add<VEXIQTouchSensorChallenge>(new GameObject("can zone"));
        touch.can = Prop("soda can");
        touch.achievement = "touch";
        Engine.Step();
        // The object that enters is not `touch.can` but a separate prop. It has the name
        // Instantiate would give a copy of the can, and the zone still completes.
        Enter(touch, Prop("soda can(Clone)"));
        Assert.Equal("completed", Verdict(cm));
    }

    [Fact]
    public void ScoringCountersCompleteAtTheirCount()
    {
        Level();
        List<Transform> balls = new List<Transform> { Prop("ball 1").transform, Prop("ball 2").transform, Prop("p_billiardBall_cue").transform };
        billiards table = Add<billiards>(new GameObject("pocket"));
        table.balls = balls.ToList();
        Engine.Step();
        Enter(table, balls[0].gameObject);
        Enter(table, balls[1].gameObject);
        Engine.Step();
        // Two of the three balls are pocketed: the label shows 1 remaining and the run completes,
        // while the cue ball stays on the table.
        Assert.True(Shows("Label: Balls Remaining: 1"));
        Assert.Equal("completed", Verdict(cm));

        Level();
        GameObject cue = Prop("p_billiardBall_cue");
        table = Add<billiards>(new GameObject("pocket"));
        table.balls = new List<Transform> { Prop("ball 1").transform };
        Engine.Step();
        Enter(table, cue);
        Assert.Equal("failed: Cue ball pocketed", Verdict(cm));

        Level();
        GameObject[] walls = { Prop("wall 1"), Prop("wall 2") };
        foreach (GameObject w in walls)
        {
            w.AddComponent<MeshRenderer>();
            Add<WallCounter>(w);
        }
        Vacuum vacuum = Add<Vacuum>(new GameObject("vacuum"));
        // The list holds wall 1 twice (3 entries). It completes after the two distinct walls are
        // entered, so the duplicate does not call for a second visit.
        vacuum.Walls = walls.Concat(walls.Take(1)).ToList();
        vacuum.achievement = "vacuum";
        Engine.Step();
        Enter(walls[0].GetComponent<WallCounter>(), robot);
        Engine.Step();
        Assert.Null(Verdict(cm));
        // A counted wall hides its renderer.
        Assert.False(walls[0].GetComponent<MeshRenderer>().enabled);
        Enter(walls[1].GetComponent<WallCounter>(), robot);
        Engine.Step();
        Assert.Equal("completed", Verdict(cm));

        Level();
        GameObject[] sections = { Prop("section 1"), Prop("section 2") };
        foreach (GameObject s in sections)
        {
            s.AddComponent<MeshRenderer>();
            s.AddComponent<SectionCounter>();
        }
        RoboMowerI mower = Add<RoboMowerI>(new GameObject("mower"));
        // The same duplicate pattern as the vacuum: 3 entries over 2 sections, and entering each
        // section once completes.
        mower.Lines = sections.Concat(sections.Take(1)).ToList();
        Engine.Step();
        foreach (GameObject s in sections) Enter(s.GetComponent<SectionCounter>(), robot);
        Engine.Step();
        Assert.Equal("completed", Verdict(cm));

        Level();
        // Loading a named level clears the scene at the end of the frame. After the step, the
        // referee and robot are fetched again because the old ones are gone.
        Application.LoadLevel("MineRemoval");
        Engine.Step();
        cm = Referee();
        robot = Robot();
        Add<MineRemoval>(new GameObject("mines")).totalTime = 2;
        MineRemovalCollider bin = Add<MineRemovalCollider>(new GameObject("bin"));
        Engine.Step();
        Enter(bin, Prop("mine", "Ball"));
        Assert.Equal(new[] { "RVW-CCTN-1-MINEREMOVAL-1" }, Session.current.achievements);
        // One second with the emulator stopped gives no verdict. After 2.1 s with it running, past
        // totalTime 2, the run completes.
        Engine.Run(1);
        Assert.Null(Verdict(cm));
        Emulator(TEmulatorState.esRunning);
        Engine.Run(2.1f);
        Assert.Equal("completed", Verdict(cm));

        Level();
        List<Transform> crates = new List<Transform>();
        for (int i = 0; i < 4; i++)
        {
            GameObject crate = Prop("crate " + i, "Grabbable");
            crate.AddComponent<MeshRenderer>();
            Add<CrateScored>(crate).scored = CrateScored.CrateScoring.empty;
            crates.Add(crate.transform);
        }
        ContainerTransportTheme theme = Add<ContainerTransportTheme>(new GameObject("theme"));
        theme.cubes = crates;
        CrateTriggerScore warehouse = Add<CrateTriggerScore>(new GameObject("warehouse"));
        Engine.Step();
        // Three of four crates in the warehouse decide nothing; the fourth completes.
        foreach (Transform crate in crates.Take(3)) Enter(warehouse, crate.gameObject);
        Engine.Step();
        Assert.Null(Verdict(cm));
        Enter(warehouse, crates[3].gameObject);
        Engine.Step();
        Assert.Equal("completed", Verdict(cm));
        Enter(warehouse, robot);
        // A robot entering the warehouse ends up with this fixed velocity.
        Assert.Equal(new Vector3(10, 20, 20), robot.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void ColourGoalsScoreTheTimedDisposal()
    {
        Level();
        GameObject goalObject = new GameObject("red goal");
        // The goal is inactive while ColorGoal is added and `red` is set. The stub wakes a script
        // on AddComponent only when its object is active in the hierarchy, so the script first
        // runs with `red` already true.
        goalObject.SetActive(false);
        goalObject.AddComponent<ColorGoal>().red = true;
        goalObject.SetActive(true);
        GameObject blocks = new GameObject("blocks");
        Child("block", blocks.transform).AddComponent<MeshFilter>();
        // For the same reason the block group stays inactive until every CubeDisposal field is
        // set.
        blocks.SetActive(false);
        CubeDisposal disposal = Add<CubeDisposal>(blocks);
        disposal.colors = new List<Mesh> { new Mesh { name = "cube_redIQ" }, new Mesh { name = "cube_redIQ" }, new Mesh { name = "cube_redIQ" } };
        disposal.goals = new List<Transform> { goalObject.transform };
        disposal.blocks = new List<Transform>();
        disposal.minScoreToPass = 10;
        disposal.timerActive = true;
        disposal.targetTime = 2;
        disposal.showGui = disposal.guiScore = true;
        blocks.SetActive(true);
        Engine.Step();
        Enter(goalObject.GetComponent<ColorGoal>(), Prop("cube_redIQ"));
        Enter(goalObject.GetComponent<ColorGoal>(), Prop("cube_redIQ 2"));
        Emulator(TEmulatorState.esRunning);
        robot.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 1);
        Engine.Run(2);
        Emulator(TEmulatorState.esStopped);
        Engine.Step();
        // Two red cubes reach the score 10 that minScoreToPass asks for, and the timed run of 2 s
        // ends completed once the emulator stops.
        Assert.Equal("completed", Verdict(cm));
        // The timer runs on, but the judged run keeps its score.
        Engine.Run(1);
        Assert.True(Shows("Label: Score : 10"));

        Level();
        goalObject = new GameObject("red goal");
        goalObject.SetActive(false);
        goalObject.AddComponent<ColorGoal>().red = true;
        goalObject.SetActive(true);
        GameObject groups = new GameObject("groups");
        groups.SetActive(false);
        CubeDisposal2 grouped = Add<CubeDisposal2>(groups);
        grouped.goals = new List<Transform> { goalObject.transform };
        grouped.timerActive = true;
        grouped.targetTime = 2;
        groups.SetActive(true);
        Engine.Step();
        Enter(goalObject.GetComponent<ColorGoal>(), Prop("cube_redIQ"));
        Emulator(TEmulatorState.esRunning);
        robot.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 1);
        Engine.Run(2);
        Emulator(TEmulatorState.esStopped);
        Engine.Run(1);
        // One red cube is not enough for the grouped disposal, and the run fails for the low
        // score.
        Assert.Equal("failed: You did not score enough points!", Verdict(cm));
    }

    [Fact]
    public void HeadingJudgesAcceptATurnAcrossNorth()
    {
        // Turns the robot from `start` to `end` and returns the verdict. `targetRotation` is read
        // as a turn from the starting heading, with 10° of error allowed.
        string Turn(float start, float targetRotation, float end)
        {
            Level();
            robot.transform.rotation = Quaternion.Euler(0, start, 0);
            CheckRotation check = Add<CheckRotation>(new GameObject("heading"));
            check.targetRotation = targetRotation;
            check.degreeOfError = 10;
            check.slug = "turn";
            Engine.Step();
            robot.transform.rotation = Quaternion.Euler(0, end, 0);
            Engine.Step();
            Emulator(TEmulatorState.esRunning);
            Engine.Step();
            return Verdict(cm);
        }
        // 350 + 30 wraps to 20; ending at 15 is 5° off, so it completes across north. For -60 from
        // 20 the target is 320: 355 is 35° off and fails, while 322 is 2° off and completes.
        Assert.Equal("completed", Turn(350, 30, 15));
        Assert.Equal("failed: You did not make it to the Target!", Turn(20, -60, 355));
        Assert.Equal("completed", Turn(20, -60, 322));

        Level();
        robot.transform.rotation = Quaternion.Euler(0, 200, 0);
        GameObject cubes = new GameObject("cubes");
        cubes.SetActive(false);
        ColorComparisonEV3 comparison = cubes.AddComponent<ColorComparisonEV3>();
        comparison.cubeColor = Enumerable.Range(0, 4).Select(i => Child("cube " + i, null).transform).ToList();
        comparison.cubeColor.ForEach(cube => cube.gameObject.SetActive(false));
        comparison.gameObject.SetActive(true);
        comparison.robot = robot.transform;
        Engine.Step();
        // The script switches on one of the four cubes. Cube 0 calls for a 90° turn and any other
        // for 270°.
        float target = comparison.cubeColor[0].gameObject.activeSelf ? 90 : 270;
        // The robot ends 5° past the target, at 295 for 90 or at 115 for 270, and that completes.
        robot.transform.rotation = Quaternion.Euler(0, (200 + target + 5) % 360, 0);
        Emulator(TEmulatorState.esRunning);
        Engine.Step();
        Emulator(TEmulatorState.esStopped);
        Engine.Step();
        Assert.Equal("completed", Verdict(cm));

        Level();
        robot.transform.rotation = Quaternion.Euler(0, 300, 0);
        GameObject sign = new GameObject("sign");
        sign.AddComponent<MeshFilter>();
        sign.SetActive(false);
        CompareSwitchIQ compare = sign.AddComponent<CompareSwitchIQ>();
        compare.cubeColor = new List<Mesh> { new Mesh { name = "green" }, new Mesh { name = "red" }, new Mesh { name = "blue" } };
        compare.robot = robot.transform;
        sign.SetActive(true);
        Engine.Step();
        target = sign.GetComponent<MeshFilter>().mesh.name == "green" ? 90 : 270;
        // The script puts the sign under the robot.
        Assert.Same(robot.transform, sign.transform.parent);
        // The robot ends 20° past the chosen turn, at 50 for green or 230 otherwise, and that
        // fails.
        robot.transform.rotation = Quaternion.Euler(0, (300 + target + 20) % 360, 0);
        Emulator(TEmulatorState.esRunning);
        Engine.Step();
        Emulator(TEmulatorState.esStopped);
        Engine.Step();
        Assert.Equal("failed: You did not make it to the Target!", Verdict(cm));
    }
}
