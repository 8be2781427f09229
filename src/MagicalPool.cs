/*
 * Per-pool countdown that MagicalPoolProcessor uses to pace its growth pulses.
 */
using UnityEngine;

[RequireComponent(typeof(WorldBlock))]
public class MagicalPool : MonoBehaviour {

	public float TimeToNextUpdate = 1;

}
