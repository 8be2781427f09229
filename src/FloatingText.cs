using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A short text at a world position; Drift is in units per second, and the text fades out over
/// FadeTime, then removes itself.
/// </summary>
[RequireComponent(typeof(Text))]
public class FloatingText : MonoBehaviour {
    public Color TextColor = Color.white;
    public float FadeTime = 2.0f;
    public int TextSize = 24;
    public Vector3 Drift = new Vector3(0.0f, 1.0f, 0.0f);

    private float age = 0.0f;

    // Update is called once per frame
    void Update () {
        age += Time.deltaTime;
        transform.position += Drift * Time.deltaTime;
        Text text = GetComponent<Text>();
        text.fontSize = TextSize;
        text.color = new Color(TextColor.r, TextColor.g, TextColor.b, TextColor.a * (1.0f - age / FadeTime));
        if (age >= FadeTime) {
            Destroy(gameObject);
        }
    }
}
