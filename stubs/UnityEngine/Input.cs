// Stands in for the Unity engine: mouse and keys as the host sets them; a press lasts one frame.
namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition;
        public static int mouseButtonDown = -1;
        public static KeyCode? keyDown;

        public static bool GetMouseButtonDown(int button) { return mouseButtonDown == button; }
        public static bool GetKeyDown(KeyCode key) { return keyDown == key; }
    }
}
