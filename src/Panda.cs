/*
 * Per-panda eating state and nom text timer, read and updated by PandaProcessor.
 */
using UnityEngine;

[RequireComponent(typeof(WorldBlock))]
public class Panda : MonoBehaviour {

	public enum PandaState {
		Searching,
		Eating
	}

	public PandaState currentState = PandaState.Searching;

	public float timeToNextNom;

}
