// Stands in for the Unity engine: an orthographic camera looking straight down; orthographicSize is half the screen's height in world units.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;

        public static Camera main { get { return FindObjectOfType<Camera>(); } }

        float PixelsPerUnit { get { return Screen.height / (2f * orthographicSize); } }

        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Ray(new Vector3(c.x + (p.x - Screen.width / 2f) / PixelsPerUnit, c.y, c.z + (p.y - Screen.height / 2f) / PixelsPerUnit), Vector3.down);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3(Screen.width / 2f + (w.x - c.x) * PixelsPerUnit, Screen.height / 2f + (w.z - c.z) * PixelsPerUnit, c.y - w.y);
        }
    }
}
