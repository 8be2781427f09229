/*
 * Needs a Rotatable and a WorldBlock on the same object, and holds the countdown to its next
 * harvest.
 */
using UnityEngine;

[RequireComponent(typeof(Rotatable))]
[RequireComponent(typeof(WorldBlock))]
public class BlowgunVacuum : MonoBehaviour {
    public float timeToNextHarvest = 1.0f;
}
