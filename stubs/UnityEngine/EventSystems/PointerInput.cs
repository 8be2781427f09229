// Stands in for the Unity engine's event system: lets the host click a button and move the pointer onto and off an object.
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public static class PointerInput
    {
        // A button takes a click only while it is active and interactable.
        public static bool Click(GameObject target)
        {
            var button = target.GetComponent<Button>();
            if (button == null || !target.activeInHierarchy || !button.interactable) return false;
            button.onClick.Invoke();
            return true;
        }

        public static void Enter(GameObject target)
        {
            foreach (var h in target.GetComponents<IPointerEnterHandler>()) h.OnPointerEnter(new PointerEventData());
        }

        public static void Exit(GameObject target)
        {
            foreach (var h in target.GetComponents<IPointerExitHandler>()) h.OnPointerExit(new PointerEventData());
        }
    }
}
