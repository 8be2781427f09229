// Stands in for the Unity engine: the base of scripts; their hook methods are called by name by EngineLoop.
namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) { Debug.Log(message); }
    }
}
