/*
 * An extension method that lets any GameObject create floating text through the
 * FloatingTextManager instance.
 */
using UnityEngine;

public static class GameObjectTextExtension {
    public static FloatingText FloatText(this GameObject o, string s)
    {
        return FloatingTextManager.Instance().CreateFloatingText(o, s);
    }
}
