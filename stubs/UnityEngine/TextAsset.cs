// Stands in for the Unity engine: a text file asset.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text;

        public TextAsset(string text) { this.text = text; }
    }
}
