// Stands in for the Unity engine: an image asset, named and not decoded.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
