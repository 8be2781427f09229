/*
 * Behaviour whose Start and Update are both empty.
 */
using UnityEngine;

public class Trophy : MonoBehaviour {

	void Start () {

	}
	
	void Update () {
	
	}
}
