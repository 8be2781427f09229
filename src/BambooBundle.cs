/*
 * Holds a public countdown that starts at ten seconds, for other components to read and change.
 */
using UnityEngine;

public class BambooBundle : MonoBehaviour {
    public float NomTimeRemaining = 10.0f;
}
