/*
 * Per-koala craft state and countdown, both read and reset by KoalaProcessor.
 */
using UnityEngine;

[RequireComponent(typeof(WorldBlock))]
[RequireComponent(typeof(Rotatable))]
public class Koala : MonoBehaviour {

	public enum KoalaState {
		Watching,
		Crafting
	}

	public KoalaState currentState = KoalaState.Watching;

	public float TimeToNextCheck = 1;

}
