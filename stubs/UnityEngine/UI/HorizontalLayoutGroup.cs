// Stands in for the Unity engine: lines a panel's active children up in a row, each frame.
namespace UnityEngine.UI
{
    public class HorizontalLayoutGroup : Behaviour
    {
        public float spacing = 8f;

        void LateUpdate()
        {
            float x = 0f;
            for (int i = 0; i < transform.childCount; i++)
            {
                var child = (RectTransform)transform.GetChild(i);
                if (!child.gameObject.activeSelf) continue;
                child.localPosition = new Vector3(x, 0, 0);
                x += child.sizeDelta.x + spacing;
            }
        }
    }
}
