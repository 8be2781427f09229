/*
 * Shows a star image that starts large, shrinks toward normal size and spins while it shrinks,
 * then hides. Pulse starts an animation and Update runs it.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlyingStar : MonoBehaviour {
    private const float RotationPerSecond = 360.0f;

    public float ScalePerSecond;
    public float TimeToHiding = 0.0f;
    public float CurrentRotation = 0.0f;

    public void Awake() {
        GetComponent<RawImage>().enabled = false;
    }

    public void Pulse() {
        TimeToHiding = 1.5f;
        float startScale = 5.0f;
        transform.localScale = new Vector3(startScale, startScale, 1.0f);
        // Going from 5 to 1 in 1.5 s gives about 2.67 units per second.
        ScalePerSecond = (startScale - 1.0f) / TimeToHiding;
        CurrentRotation = 0.0f;
        GetComponent<RawImage>().enabled = true;
    }

    // Update is called once per frame
    void Update () {
        TimeToHiding -= Time.deltaTime;
        // After it hides the timer keeps falling, so the image stays hidden until the next Pulse.
        if (TimeToHiding < 0.0f) {
            GetComponent<RawImage>().enabled = false;
        }
        else {
            // Shrink and spin
            Vector3 scale = new Vector3(transform.localScale.x - ScalePerSecond * Time.deltaTime, transform.localScale.y - ScalePerSecond * Time.deltaTime, transform.localScale.z);
            transform.localScale = scale;
            // At 360 degrees per second a 1.5 s pulse turns about 540 degrees.
            CurrentRotation += RotationPerSecond * Time.deltaTime;
            transform.localRotation = Quaternion.Euler(0.0f, 0.0f, CurrentRotation);
        }
    }
}
