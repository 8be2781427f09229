/*
 * Awake has an empty body, so the component runs no code.
 */
using UnityEngine;

public class StartupInitialization : MonoBehaviour {

	void Awake() {

	}

}
