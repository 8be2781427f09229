/*
 * Spawns floating texts from a prefab at a given object's position and returns the new
 * FloatingText. The static accessor hands out the instance that woke most recently, so it returns
 * null before any Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatingTextManager : MonoBehaviour {
    public GameObject FloatingTextPrefab = null;

    static FloatingTextManager _instance = null;

    void Awake() {
        _instance = this;
    }

    public static FloatingTextManager Instance() {
        return _instance;
    }

    /// <summary>
    /// Makes a floating text at o's position showing s.
    /// </summary>
    public FloatingText CreateFloatingText(GameObject o, string s) {
        GameObject text = Instantiate(FloatingTextPrefab, o.transform.position, Quaternion.identity);
        text.GetComponent<Text>().text = s;
        return text.GetComponent<FloatingText>();
    }
}
