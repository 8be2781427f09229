// Stands in for the Unity engine: the plane of points p with Dot(normal, p) + distance = 0.
namespace UnityEngine
{
    public struct Plane
    {
        public Vector3 normal;
        public float distance;

        public Plane(Vector3 normal, float distance) { this.normal = normal; this.distance = distance; }

        public bool Raycast(Ray ray, out float enter)
        {
            float along = Vector3.Dot(normal, ray.direction);
            enter = along == 0f ? 0f : -(Vector3.Dot(normal, ray.origin) + distance) / along;
            return along != 0f && enter > 0f;
        }
    }
}
