// Stands in for the Unity engine: what a pointer event carries.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }
}
