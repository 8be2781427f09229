// Stands in for the Unity engine: a UI element drawn in a colour.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }
}
