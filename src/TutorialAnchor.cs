/*
 * Hides the Image on its GameObject at Start; Update does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialAnchor : MonoBehaviour {


	void Start () {
		GetComponent<Image>().enabled = false;
	}
	
	void Update () {
	
	}

}
