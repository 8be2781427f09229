/*
 * Each frame, applies pending rotate requests. Each one turns the object a quarter turn, going
 * North, East, South, West and back to North, and sets its yaw to match.
 */
using UnityEngine;
using System.Collections;

public class RotatableProcessor : MonoBehaviour {

	void Update() {
		IEnumerable rotatables = FindObjectsOfType<Rotatable>();
		foreach(Rotatable r in rotatables) {
			if(r.RotateRequested) {
				RotateObject(r);
				// The flag is cleared after one turn, so several requests set within a frame give
				// a single turn.
				r.RotateRequested = false;
			}
		}
	}

	void RotateObject(Rotatable r) {
		switch(r.currentFacing) {
		case Direction.North:
			r.currentFacing = Direction.East;
			r.transform.rotation = Quaternion.Euler(0, -90, 0);
			break;
		case Direction.East:
			r.currentFacing = Direction.South;
			r.transform.rotation = Quaternion.Euler(0,  0, 0);
			break;
		case Direction.South:
			r.currentFacing = Direction.West;
			r.transform.rotation = Quaternion.Euler(0,  90, 0);
			break;
		case Direction.West:
			r.currentFacing = Direction.North;
			r.transform.rotation = Quaternion.Euler(0,  180, 0);
			break;
		}

	}

}
