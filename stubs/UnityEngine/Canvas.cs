// Stands in for the Unity engine: the root of the UI, in screen pixels.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
    }
}
