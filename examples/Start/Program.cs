// The start: does the engine's part for level 0 and no more. It builds the licence object with
// its two scripts joined, a blank skin and a blank banner, runs the engine stand-in's frames,
// prints the screen's text whenever it changes, and takes one typed line at a time once the
// screen has settled:
//   id TEXT | password TEXT | name TEXT   type into the licence id, password or installation name
//   click TEXT                            click the button with that text (ACTIVATE, CONTINUE, ...)
//   press return                          press the Return key
//   quit                                  end (also at the end of the input)
// A level load ends the run, printing the level.
using System;
using System.Collections.Concurrent;
using System.Threading;
using com.softwarekey.Client.RVW;
using UnityEngine;

static class Program
{
    static readonly string[] Fields = { "id", "password", "name" };

    static int Main()
    {
        GameObject licence = new GameObject("SoftwareProtection");
        licence.SetActive(false);
        SoftwareProtectionLegacyGUI gui = licence.AddComponent<SoftwareProtectionLegacyGUI>();
        gui.licenseSkin = new GUISkin();
        gui.singleBanner = true;
        gui.platformBanners = new[] { new Texture2D(800, 200) };
        licence.AddComponent<SoftwareProtection>()._SoftwareProtectionGUI = gui;
        licence.SetActive(true);

        ConcurrentQueue<string> input = new ConcurrentQueue<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) input.Enqueue(line);
            input.Enqueue("quit");
        }) { IsBackground = true }.Start();

        string shown = null;
        int settled = 0;
        while (true)
        {
            Engine.Step();
            if (Engine.LevelRequested != null)
            {
                Console.WriteLine("Level " + Engine.LevelRequested + " requested: the run ends here.");
                return 0;
            }
            string screen = string.Join(Environment.NewLine, Engine.Screen.FindAll(l => !l.EndsWith(": ")));
            settled = screen == shown ? settled + 1 : 0;
            if (settled == 0)
            {
                Console.WriteLine("---- screen ----" + Environment.NewLine + screen);
                shown = screen;
            }
            string command;
            if (settled >= 25 && input.TryDequeue(out command))
            {
                settled = 0;
                string[] words = command.Trim().Split(new[] { ' ' }, 2);
                string rest = words.Length > 1 ? words[1] : string.Empty;
                int field = Array.IndexOf(Fields, words[0].ToLowerInvariant());
                if (field >= 0) Engine.Type(field, rest);
                else if (words[0] == "click") Engine.Click(rest);
                else if (command.Trim() == "press return") Engine.Press(KeyCode.Return);
                else if (words[0] == "quit") { Engine.Quit(); return 0; }
                else if (words[0] != string.Empty) Console.WriteLine("Unknown command: " + command);
            }
            Thread.Sleep(10);
        }
    }
}
