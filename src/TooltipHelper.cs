/*
 * Shared tooltip panel. The first instance registers itself in Start and hides. Static calls then
 * show it beside the mouse with the given text, or hide it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TooltipHelper : MonoBehaviour {

	void Start () {
		if(_instance != null) {
			print("More than one Tooltip Helper, Singleton violation");
		}
		else {
			_instance = this;
			_instance.gameObject.SetActive(false);
		}
	}

	static TooltipHelper _instance = null;

	public Text tooltipText = null;
	public RectTransform tooltipRect = null;

	public static TooltipHelper Instance {
		get {
			return _instance;
		}
	}

	/// <summary>
	/// Start must have run first, since _instance is null until then.
	/// </summary>
	public static void DisplayTooltip(string text) {
		_instance.gameObject.SetActive(true);
		Vector3 offset = Vector3.zero;

		// With the mouse in the lower half, the panel goes up and to the left: width 200 and
		// height 50 shift it by (-200, 70). Otherwise it drops 20 pixels.
		if(Input.mousePosition.y < (Screen.height/2)) {
			offset.x = offset.x - _instance.tooltipRect.rect.width;
			offset.y = offset.y + (_instance.tooltipRect.rect.height + 20);
		}
		else {
			offset.y = offset.y - 20;
		}


		_instance.tooltipRect.position = Input.mousePosition + offset;

		_instance.SetTooltipText(text);
	}

	public static void HideTooltip() {
		_instance.gameObject.SetActive(false);
	}

	void MoveTooltip(RectTransform near) {
		Vector3 nearPos = near.position;
		nearPos += new Vector3(0, -near.rect.height, 0);

		tooltipRect.position = nearPos;
	}

	void SetTooltipText(string s) {
		tooltipText.text = s;
	}
}
