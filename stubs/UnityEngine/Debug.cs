// Stands in for the Unity engine: the log, printed; a development build, as in the editor.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool isDebugBuild { get { return true; } }

        public static void Log(object message) { Console.WriteLine(message); }
    }
}
