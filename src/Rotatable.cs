/*
 * Holds a facing and a pending quarter-turn request that RotatableProcessor consumes.
 */
using UnityEngine;

public class Rotatable : MonoBehaviour {

	public bool RotateRequested = false;
	public Direction currentFacing = Direction.South;

}
