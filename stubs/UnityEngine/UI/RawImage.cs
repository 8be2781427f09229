// Stands in for the Unity engine: a UI texture.
namespace UnityEngine.UI
{
    public class RawImage : Graphic
    {
    }
}
