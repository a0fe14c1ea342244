/*
 * Each launcher case runs the launcher as a separate mono process and compares the last line it
 * prints, six pipe-joined fields with "-" for anything not chosen, against the expected platform,
 * robot, product, lesson, start point and requested scene. The remaining tests build a
 * ChallengeManager in this process and advance the engine by steps or seconds. They check where
 * the robot spawns, how the run timer counts, that the first verdict is final, and how restart,
 * exit, robot replacement and the emulator buttons change the emulator state and the requested
 * scene.
 */
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

public class LaunchTests : Scene
{
    /// <summary>Starts the lesson launcher in its own process with these command-line words.</summary>
    static string Launch(string platformType, string words)
    {
        // The launcher executable is expected beside the test assembly, so the build must copy
        // Launch.exe there.
        string bin = AppDomain.CurrentDomain.BaseDirectory;
        // The executable path is quoted so that a directory with spaces stays one argument; the
        // platform type goes first because the launcher parses its first word as the emulator's
        // platform type and the rest are the words under test.
        ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(bin, "Launch.exe") + "\" " + platformType + " " + words)
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        using (Process p = Process.Start(start))
        {
            // Standard output is read to the end before waiting, because waiting first can block
            // forever once the child fills the pipe.
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            // Only the last line is compared, so any log lines printed earlier do not matter; Trim
            // drops the final newline, and the second Trim removes a trailing carriage return. For
            // example, "log\nEV3|EV3|lego|-|-|-\n" yields "EV3|EV3|lego|-|-|-".
            string[] lines = output.Trim().Split('\n');
            return lines[lines.Length - 1].Trim();
        }
    }

    [Fact]
    public void LauncherLoadsTheLessonWithRobotAndStartPoint()
    {
        Assert.Equal("EV3|EV3|lego|MOVEMENT/Turning In Place|sp2|EV3_TurningInPlace", Launch("Unknown", "ev3 ev3bot ev3turninginplace sp2"));
        Assert.Equal("VEXIQ|Clawbot IQ - Arm Up|vex|SENSING/Vacuum|sp1|IQ_Vacuum", Launch("Unknown", "-VEXIQ vexiqclawbotarm iqvacuum sp1"));
        // With VEX_EDR as the emulator platform and only a lesson and start point given, the
        // platform field shows VEX_EDR and the robot field shows Clawbot IQ.
        Assert.Equal("VEX_EDR|Clawbot IQ|vex|SENSING/Vacuum|sp1|IQ_Vacuum", Launch("VEX_EDR", "iqvacuum sp1"));
    }

    [Fact]
    public void LauncherFallsBackAndWarns()
    {
        // An unknown robot falls back to the platform's default robot; the emulator's platform
        // wins over the words, which choose it otherwise.
        Assert.Equal("EV3|EV3|lego|-|-|-", Launch("EV3", "vexiq mammalbotx"));
        // The unknown start point sp9 leaves the start-point field "-", while the lesson and its
        // scene are still chosen.
        Assert.Equal("VEXIQ|Clawbot IQ|vex|PROGRAM FLOW/Move Loop|-|IQ_MoveLoop", Launch("VEX_IQ", "iqmoveloop sp9"));
        // A misspelled lesson word leaves the lesson, start point and scene empty, and the robot
        // still comes from the words.
        Assert.Equal("EV3|EV3|lego|-|-|-", Launch("Unknown", "ev3 iqtunrright"));
        // Choosing the NXT platform still reports the EV3 robot.
        Assert.Equal("NXT|EV3|lego|-|-|-", Launch("Unknown", "nxt"));
    }

    [Fact]
    public void RefereeSpawnsTheChosenRobotAtTheChosenStartPoint()
    {
        // These statics are set before the referee exists, because the spawn reads them during its
        // first step.
        RobotInfo.current = RobotInfo.List.Lookup("EV3");
        LevelInfo.currentStartingPoint = new LevelInfo.StartingPoint { name = "sp2" };
        GameObject sp2 = new GameObject("sp2");
        sp2.transform.position = new Vector3(1, 0, 2);
        sp2.transform.rotation = Quaternion.Euler(0, 90, 0);
        ChallengeManager cm = Referee();
        Transform loaded = null;
        // The handler is attached before stepping so that it catches the RobotLoaded event raised
        // in that step.
        cm.RobotLoaded += robot => loaded = robot;
        Engine.Step();

        // The "(Clone)" suffix shows that the robot was instantiated from the EV3 model and not
        // found in the scene.
        Assert.Equal("EV3(Clone)", cm.currentRobot.name);
        Assert.Same(cm.currentRobot.transform, loaded);
        Assert.Equal(new Vector3(1, 0, 2), cm.currentRobot.transform.position);
        Assert.Equal(90, cm.currentRobot.transform.eulerAngles.y, 3);
        // A spawned robot carries a RobotSerializer, while a robot found in the level does not
        // (see the next test).
        Assert.NotNull(cm.currentRobot.GetComponent<RobotSerializer>());

        // A marker start point without the marker on the robot falls back to its parent's pose.
        GameObject parent = new GameObject("Marker parent");
        parent.transform.position = new Vector3(4, 0, 4);
        // The marker object sits at (9,9,9), but the robot has no "front" marker, so the spawn
        // uses the parent's (4,0,4).
        SPchild_robotmarker marker = Child("sp3", parent.transform, new Vector3(9, 9, 9)).AddComponent<SPchild_robotmarker>();
        marker.markerName = "front";
        GameObject third = ChallengeStart.SpawnRobot(new LevelInfo.StartingPoint { name = "sp3" });
        Assert.Equal(new Vector3(4, 0, 4), third.transform.position);

        // No start point chosen: the robot still spawns, at the origin.
        Assert.Equal(Vector3.zero, ChallengeStart.SpawnRobot((LevelInfo.StartingPoint)null).transform.position);
    }

    [Fact]
    public void RefereeFindsARobotAlreadyInTheLevel()
    {
        GameObject robot = Robot(new Vector3(3, 0, 0));
        ChallengeManager cm = Referee();
        Engine.Step();
        Assert.Same(robot, cm.currentRobot);
        Assert.Null(robot.GetComponent<RobotSerializer>());
    }

    [Fact]
    public void RunTimerCountsOnlyWhileTheProgramRuns()
    {
        ChallengeManager cm = Referee();
        Robot();
        Engine.Run(1);
        // While the emulator is not running, one second adds nothing to the timer; the later
        // checks allow a tolerance of one decimal place.
        Assert.Equal(0, cm.getTimer(), 3);
        Emulator(TEmulatorState.esRunning);
        Engine.Run(2);
        Assert.Equal(2, cm.getTimer(), 1);
        Emulator(TEmulatorState.esPaused);
        Engine.Run(1);
        Assert.Equal(2, cm.getTimer(), 1);
        Emulator(TEmulatorState.esRunning);
        Engine.Run(1);
        Assert.Equal(3, cm.getTimer(), 1);
        // Holding the up arrow stops the timer even while the emulator runs: the count stays at 3
        // and resumes to 4 only after release.
        Engine.Hold(KeyCode.UpArrow);
        Engine.Run(1);
        Assert.Equal(3, cm.getTimer(), 1);
        Engine.Release(KeyCode.UpArrow);
        Engine.Run(1);
        Assert.Equal(4, cm.getTimer(), 1);
    }

    [Fact]
    public void VerdictsAreFinalAndSendTheirAchievements()
    {
        ChallengeManager cm = Referee();
        Robot();
        Engine.Step();
        Emulator(TEmulatorState.esRunning);
        cm.Checkpoint("first-room");
        // A null checkpoint adds no achievement.
        cm.Checkpoint(null);
        Assert.Equal(new[] { "first-room" }, Session.current.achievements);
        Engine.Step();
        Assert.True((bool)Get(cm, "showCheckpointPopup"));
        // The checkpoint popup is still showing one step after the checkpoint and is gone after
        // 2.1 s.
        Engine.Run(2.1f);
        Assert.False((bool)Get(cm, "showCheckpointPopup"));

        cm.CompletedChallenge("done");
        // Completing pauses the emulator; the failure that follows changes neither the verdict nor
        // the achievements.
        Assert.Equal(TEmulatorState.esPaused, BinderData.EmulatorState);
        cm.FailedChallenge("too late");
        Assert.Equal("completed", Verdict(cm));
        Assert.Equal(new[] { "first-room", "done" }, Session.current.achievements);

        ChallengeManager other = Referee();
        // A second referee is failed first, so the later completion cannot override that verdict,
        // and the failure message is drawn as a label.
        other.FailedChallenge("You hit an Obstacle!");
        other.CompletedChallenge("done");
        other.Checkpoint("late");
        Assert.Equal("failed: You hit an Obstacle!", Verdict(other));
        Engine.Step();
        Assert.True(Shows("Label: You hit an Obstacle!"));
    }

    [Fact]
    public void RestartExitResetReplaceAndRemotePlayer()
    {
        RobotInfo.current = RobotInfo.List.Lookup("Clawbot IQ");
        ProductInfo.current = ProductInfo.ReadFromResource("Tables/vex");
        ProductInfo.current.levels.Lookup("SENSING/Vacuum").scene.Load();
        Engine.Step();
        // The requested scene is cleared after the lesson loads, so the later checks see only what
        // the referee asks for.
        Engine.LevelRequested = null;
        ChallengeManager cm = Referee();
        Engine.Step();
        GameObject first = cm.currentRobot;
        Assert.Equal(Vector3.zero, first.transform.position);

        first.transform.position = new Vector3(5, 0, 5);
        // Replacing destroys the old robot, which then tests false as a Unity object, and puts the
        // new one where the old one stood.
        cm.ReplaceRobot();
        Engine.Step();
        Assert.False(first);
        Assert.Equal(new Vector3(5, 0, 5), cm.currentRobot.transform.position);

        // A reset ignores the current pose and returns to the start pose, which is the origin
        // here.
        cm.ResetRobotToStart();
        Assert.Equal(Vector3.zero, cm.currentRobot.transform.position);

        GameObject remote = cm.SpawnRemotePlayer(RobotInfo.current.model, new Vector3(2, 0, 0), Quaternion.identity);
        Assert.NotNull(remote.GetComponent<RobotPuppet>());
        Assert.NotNull(remote.GetComponent<TransformPuppet>());

        Emulator(TEmulatorState.esRunning);
        // Restart stops the running emulator and asks for the current lesson's scene again.
        cm.RestartChallenge();
        Assert.Equal(TEmulatorState.esStopped, BinderData.EmulatorState);
        Assert.Equal("IQ_Vacuum", Engine.LevelRequested);

        cm.ExitToMenu();
        Assert.Equal("VexMenu", Engine.LevelRequested);
    }

    [Fact]
    public void EmulatorButtonsAndProgramDownload()
    {
        Emulator(TEmulatorState.esRunning);
        // The referee object is put together by hand, with the components it uses next to
        // ChallengeManager and SmallMainGUI.
        GameObject referee = new GameObject("ChallengeManager");
        referee.AddComponent<InputController>();
        referee.AddComponent<BadgeNotifier>();
        referee.AddComponent<RobotCControl>();
        ChallengeManager cm = Add<ChallengeManager>(referee);
        Add<SmallMainGUI>(referee);
        Robot();
        Engine.Step();
        // Even though the emulator was set running before, the first step leaves it stopped and
        // the simulation running.
        Assert.Equal(TEmulatorState.esStopped, BinderData.EmulatorState);
        Assert.Equal(TSimulationState.ssRunning, BinderData.SimulationState);

        Click("ttPlay");
        Assert.Equal(TEmulatorState.esRunning, BinderData.EmulatorState);
        Click("ttPause");
        Assert.Equal(TEmulatorState.esPaused, BinderData.EmulatorState);

        // While the emulator is still trying to connect, Play leaves the state unchanged and
        // raises the no-robot popup, which is hidden again after 5.1 s.
        Emulator(TEmulatorState.esTryingToConnect);
        Click("ttPlay");
        Assert.Equal(TEmulatorState.esTryingToConnect, BinderData.EmulatorState);
        Assert.True((bool)Get(cm, "showNoRobotCPopup"));
        Engine.Run(5.1f);
        Assert.False((bool)Get(cm, "showNoRobotCPopup"));

        Click("ttMenu");
        // The menu button requests scene "0".
        Assert.Equal("0", Engine.LevelRequested);
        Application.LoadLevel("IQ_Vacuum");
        Engine.Step();
        Engine.LevelRequested = null;
        Robot();
        referee = new GameObject("ChallengeManager");
        referee.AddComponent<InputController>();
        referee.AddComponent<RobotCControl>();
        Add<ChallengeManager>(referee);
        // Setting the SimulationReset flag makes the next step reload the current scene,
        // IQ_Vacuum.
        BinderData.SimulationReset = true;
        Engine.Step();
        Assert.Equal("IQ_Vacuum", Engine.LevelRequested);
    }
}
