// A stand-in for the Unity engine, not the engine: the log, clock, mouse and quit that the game's
// scripts call; the console start in example/ sets their state as Unity's host would.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool leftButtonDown;

        public static bool GetMouseButton(int button)
        {
            return button == 0 && leftButtonDown;
        }
    }

    public static class Application
    {
        public static bool isQuitting;

        public static void Quit()
        {
            isQuitting = true;
        }
    }
}
