/*
 * Provides a base fixture for tests that build a level's objects by hand, send them trigger and
 * collision messages, and read the referee's verdict and the licence screen's output. The
 * constructor runs before each test and clears the engine, session, globals, the registry branch
 * and the licence classes' static flags; Dispose then deletes the volume licence file. Parallel
 * runs are disabled for the assembly because all of this state is static. Licence tests first
 * write registry values with StoreLicence or LastActiveLicenseType, then call LicenceScreen, then
 * inspect the screen or click controls.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using com.softwarekey.Client.RVW;
using Microsoft.Win32;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, a stopped emulator, a new session, an empty registry and
/// no building licence file; the helpers build a level the way its scene would hold it.
/// </summary>
public abstract class Scene : IDisposable
{
    /// <summary>
    /// The registry key under which every licence store is written; the constructor deletes its
    /// Wow6432Node ancestor, so each test starts with no stored licence.
    /// </summary>
    protected const string Protection = @"Software\Wow6432Node\Norlavex Inc\Intermediate Challenge Pack RVW\Protection";

    protected Scene()
    {
        Engine.Reset();
        BinderData.Reset();
        Session.current = new Session();
        ProductInfo.current = null;
        PlatformInfo.current = null;
        RobotInfo.current = null;
        LevelInfo.current = null;
        LevelInfo.currentStartingPoint = null;
        // Passing false means a missing tree is not an error, so the first test on a clean machine
        // does not throw.
        Registry.CurrentUser.DeleteSubKeyTree(@"Software\Wow6432Node", false);
        LicenseConfiguration.AllowEvaluationPeriod = false;
        // These private static flags survive between tests, so they are cleared through
        // reflection; otherwise a later test would see the start routines as already run or the
        // licence as already valid.
        SetStatic(typeof(SoftwareProtectionLegacyGUI), "intializedStart", false);
        SetStatic(typeof(RBC), "bHasRBCAlreadyRun", false);
        foreach (string flag in new[] { "m_IsLicenseValid", "m_IsEvaluation", "m_IsVolumeLicense", "m_showExpiryWarning" })
            SetStatic(typeof(SoftwareProtection), flag, false);
        SoftwareProtection.LicenseStatus = string.Empty;
    }

    public void Dispose()
    {
        // Deleting an absent file is no error, so tests that never wrote a volume licence still
        // dispose cleanly.
        File.Delete(LicenseConfiguration.VolumeLicenseFilePath);
    }

    protected ChallengeManager cm;
    protected GameObject robot;

    /// <summary>A fresh level: the referee and a robot in it.</summary>
    protected void Level()
    {
        // This repeats only the engine and session reset, not the registry or licence flags, so a
        // licence set up earlier in the test survives the new level.
        Engine.Reset();
        BinderData.Reset();
        Session.current = new Session();
        cm = Referee();
        robot = Robot();
    }

    protected static object Get(object o, string field)
    {
        // GetField returns null for an unknown name, so a misspelled field fails here with a
        // NullReferenceException rather than with a clear message.
        return o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
    }

    protected static void Set(object o, string field, object value)
    {
        o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, value);
    }

    protected static void SetStatic(Type type, string field, object value)
    {
        type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);
    }

    /// <summary>Adds a script as the scene holds it: its styles and images set, not null.</summary>
    protected static T Add<T>(GameObject go) where T : Component
    {
        bool active = go.activeSelf;
        // Adding the component while the object is inactive holds back its start-up until the loop
        // below has filled its fields; restoring activeSelf afterwards lets it run.
        go.SetActive(false);
        T c = go.AddComponent<T>();
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            // Values set by the component's own initialisers are kept; only null public styles,
            // textures and skins are filled in.
            if (f.GetValue(c) != null) continue;
            if (f.FieldType == typeof(GUIStyle)) f.SetValue(c, new GUIStyle(f.Name));
            if (f.FieldType == typeof(Texture2D)) f.SetValue(c, new Texture2D(10, 10));
            if (f.FieldType == typeof(GUISkin)) f.SetValue(c, new GUISkin());
        }
        go.SetActive(active);
        return c;
    }

    protected static GameObject Child(string name, Transform parent, Vector3 position = default(Vector3))
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.position = position;
        return go;
    }

    /// <summary>The referee's object as the level holds it.</summary>
    protected static ChallengeManager Referee()
    {
        GameObject go = new GameObject("ChallengeManager");
        // These are added before the referee, so they already exist when the referee's start-up
        // runs on reactivation.
        go.AddComponent<InputController>();
        go.AddComponent<BadgeNotifier>();
        return Add<ChallengeManager>(go);
    }

    /// <summary>A robot: its root control and body, and a collider on a part below the root.</summary>
    protected static GameObject Robot(Vector3 position = default(Vector3))
    {
        GameObject robot = new GameObject("Robot");
        robot.AddComponent<RobotControl>();
        robot.AddComponent<Rigidbody>();
        robot.transform.position = position;
        // The collider sits on a child rather than on the root, so zones receive a part's
        // collider, as they do in the level.
        Child("Chassis", robot.transform, position).AddComponent<BoxCollider>();
        return robot;
    }

    protected static void Enter(Component zone, GameObject other)
    {
        // SendMessage calls the named method on every script on the zone's object, which bypasses
        // physics entirely.
        zone.SendMessage("OnTriggerEnter", other.GetComponentInChildren<Collider>());
    }

    protected static void Exit(Component zone, GameObject other)
    {
        zone.SendMessage("OnTriggerExit", other.GetComponentInChildren<Collider>());
    }

    protected static void Touch(Component zone, GameObject other)
    {
        zone.SendMessage("OnCollisionEnter", new Collision(other.GetComponentInChildren<Collider>()));
    }

    /// <summary>What the referee has decided: "completed", "failed: reason", or null.</summary>
    protected static string Verdict(ChallengeManager cm)
    {
        // Completion is checked first, so if both flags are set the verdict is "completed".
        if ((bool)Get(cm, "completedChallenge")) return "completed";
        if ((bool)Get(cm, "failedChallenge")) return "failed: " + Get(cm, "failMessage");
        return null;
    }

    protected static void Emulator(TEmulatorState state)
    {
        BinderData.EmulatorState = state;
    }

    protected static string ScreenText()
    {
        return string.Join("\n", Engine.Screen);
    }

    /// <summary>Keeps a licence under the Protection key, in the library's plain format.</summary>
    protected static void StoreLicence(string store, DateTime start, DateTime end, bool evaluation = false,
        int id = 1234, string first = "Ada", string last = "Lovelace", string company = "Norlavex",
        string installation = null, string customData = "")
    {
        // CreateSubKey opens an existing key, so storing the same store twice overwrites its
        // values.
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Protection + "\\" + store))
        {
            key.SetValue("LicenseID", id.ToString());
            key.SetValue("LicenseCounter", "1");
            // A null installation defaults to this machine's name.
            key.SetValue("InstallationID", installation ?? Environment.MachineName);
            key.SetValue("InstallationName", "Lab");
            key.SetValue("Product", "Challenge Pack");
            key.SetValue("LicenseeName", first + " " + last);
            key.SetValue("LicenseeEmail", "ada@example.org");
            key.SetValue("LicenseCustomData", customData);
            key.SetValue("ProductOptionCustomData", "");
            key.SetValue("FirstName", first);
            key.SetValue("LastName", last);
            key.SetValue("CompanyName", company);
            key.SetValue("Unregistered", "False");
            key.SetValue("IsEvaluation", evaluation.ToString());
            // Dates are converted to UTC and written as round-trip strings, so a local start
            // shifts by the machine's offset before it is stored.
            key.SetValue("EffectiveStartDate", start.ToUniversalTime().ToString("o"));
            key.SetValue("EffectiveEndDate", end.ToUniversalTime().ToString("o"));
        }
    }

    protected static void LastActiveLicenseType(string type)
    {
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Protection))
            key.SetValue("LastActiveLicenseType", type);
    }

    /// <summary>Level 0's licence object, as the start builds it, run until the check is done.</summary>
    protected static SoftwareProtection LicenceScreen()
    {
        GameObject go = new GameObject("SoftwareProtection");
        // Both components are configured while the object is inactive, so neither wakes before its
        // skin, banner and link to the GUI are set; five frames then let the check finish.
        go.SetActive(false);
        SoftwareProtectionLegacyGUI gui = go.AddComponent<SoftwareProtectionLegacyGUI>();
        gui.licenseSkin = new GUISkin();
        gui.singleBanner = true;
        gui.platformBanners = new[] { new Texture2D(800, 200) };
        SoftwareProtection sp = go.AddComponent<SoftwareProtection>();
        sp._SoftwareProtectionGUI = gui;
        go.SetActive(true);
        Engine.Step(5);
        return sp;
    }

    protected static bool Shows(string line)
    {
        // This matches whole screen lines only; a fragment of a line does not count.
        return Engine.Screen.Contains(line);
    }

    /// <summary>What the scripts logged while the frames ran.</summary>
    protected static string Log(int frames)
    {
        // The previous error writer is restored in finally, so a step that throws does not leave
        // later tests writing into this log.
        TextWriter console = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        try { Engine.Step(frames); }
        finally { Console.SetError(console); }
        return log.ToString();
    }

    protected static void Click(string control, int frames = 3)
    {
        Engine.Click(control);
        // Stepping frames after the click lets its handler run and redraw the screen before the
        // test checks it.
        Engine.Step(frames);
    }
}
