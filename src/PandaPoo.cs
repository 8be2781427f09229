/*
 * Behaviour whose Start and Update are both empty.
 */
using UnityEngine;

public class PandaPoo : MonoBehaviour {

	void Start () {

	}
	
	void Update () {
	
	}
}
