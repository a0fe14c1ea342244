// Starts the lesson launcher as the engine does, with this program's command-line words, and
// prints what it chose: platform, robot, product, lesson, start point and the scene asked for.
// The first word is the emulator's platform type.
using System;
using UnityEngine;

static class Program
{
    static void Main(string[] args)
    {
        BinderData.PlatformType = (TPlatformType)Enum.Parse(typeof(TPlatformType), args[0]);
        new GameObject("RBC").AddComponent<RBC>();
        Engine.Step(2);
        Console.WriteLine(string.Join("|",
            PlatformInfo.current == null ? "-" : PlatformInfo.current.name,
            RobotInfo.current == null ? "-" : RobotInfo.current.name,
            ProductInfo.current == null ? "-" : ProductInfo.current.name,
            LevelInfo.current == null ? "-" : LevelInfo.current.name,
            LevelInfo.currentStartingPoint == null ? "-" : LevelInfo.currentStartingPoint.name,
            Engine.LevelRequested ?? "-"));
    }
}
