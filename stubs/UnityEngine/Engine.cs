// Stand-in for the Unity engine (UnityEngine), the host of the game: not rebuilt, only what the game's code calls.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }
}
