/*
 * Holds the top and bottom bars and the move and action button groups, places the bars using
 * offsets stored in PlayerPrefs, and switches their labels and buttons. Init hides the move group.
 * BtnActionChange and BtnMoveChange hide every button in their group before enabling the chosen
 * ones. ToolbarFade fades both bars together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_Toolbar : MonoBehaviour
{
	public TopToolbar top;
	public BottomToolbar bottom;
	public BtnMove move;
	public BtnAction action;

	[System.Serializable]
	public struct TopToolbar
	{
		public GameObject obj;
		public GameObject btn_hint;
		public UILabel location_label;
	}

	[System.Serializable]
	public struct BottomToolbar
	{
		public GameObject obj;
		public UILabel name_labels;
	}

	[System.Serializable]
	public struct BtnMove
	{
		public GameObject obj;
		public GameObject btn_left;
		public GameObject btn_right;
		public GameObject btn_center;
	}

	[System.Serializable]
	public struct BtnAction
	{
		public GameObject obj;
		public GameObject btn_tap;
		public GameObject btn_back;
		public GameObject btn_close;
	}

	public void Init () {
		// Both offsets default to 100 pixels when unset.
		int tool_top = PlayerPrefs.GetInt ("tool_top", 100);
		int tool_bottom = PlayerPrefs.GetInt ("tool_bottom", 100);
		UIAnchor top_anchor = this.top.obj.GetComponent<UIAnchor> ();
		
		UIAnchor bottom_anchor = this.bottom.obj.GetComponent<UIAnchor> ();
		UIAnchor move_anchor = this.move.obj.GetComponent<UIAnchor> ();
		UIAnchor action_anchor = this.action.obj.GetComponent<UIAnchor> ();
		// The smartphone and Android tablet settings both apply the top and bottom offsets, and an
		// unset setting counts as "smartphone". The iOS tablet setting moves only the bottom bar,
		// using "tool_bottom_ipad" with a default of 80. Any other value leaves both anchors
		// unchanged.
		if (PlayerPrefs.GetString("use_terminal", "smartphone") == "smartphone") {
			top_anchor.pixelOffset = new Vector2 (0, tool_top);
			bottom_anchor.pixelOffset = new Vector2 (0, tool_bottom);
		} else if (PlayerPrefs.GetString("use_terminal", "smartphone") == "and_tablet") {
			top_anchor.pixelOffset = new Vector2 (0, tool_top);
			bottom_anchor.pixelOffset = new Vector2 (0, tool_bottom);
		} else if (PlayerPrefs.GetString("use_terminal", "smartphone") == "ios_tablet") {
			tool_bottom = PlayerPrefs.GetInt ("tool_bottom_ipad", 80);
			bottom_anchor.pixelOffset = new Vector2(0, tool_bottom);
		}
		this.move.obj.SetActive (false);
	}

	public void NameLabelChange(string name) {
		this.bottom.name_labels.text = name;
	}

	public void LocationLabelChange(string name) {
		this.top.location_label.text = name;
	}

	public void BtnActionChange(string btn_name) {
		this.action.btn_tap.SetActive (false);
		this.action.btn_back.SetActive (false);
		this.action.btn_close.SetActive (false);
		// An unknown name leaves all three buttons hidden.
		if (btn_name == "tap") {
			this.action.btn_tap.SetActive (true);
		} else if (btn_name == "back") {
			this.action.btn_back.SetActive (true);
		} else if (btn_name == "close") {
			this.action.btn_close.SetActive (true);
		}
	}

	public void BtnMoveChange(int screen_num) {
		this.move.btn_left.SetActive (false);
		this.move.btn_right.SetActive (false);
		this.move.btn_center.SetActive (false);
		// Screen 0 shows only the left button and screen 3 only the right; any other value,
		// negatives included, shows both, and the center button stays hidden.
		if (screen_num == 0) {
			this.move.btn_left.SetActive (true);
		} else if (screen_num == 3) {
			this.move.btn_right.SetActive (true);
		} else {
			this.move.btn_left.SetActive (true);
			this.move.btn_right.SetActive (true);
		}
	}

	public IEnumerator ToolbarFade(string fade, float time) {
		ImageFade top_fade = this.top.obj.GetComponent<ImageFade> ();
		ImageFade bottom_fade = this.bottom.obj.GetComponent<ImageFade> ();
		if (fade == "fade_in") {
			StartCoroutine (top_fade.FadeStart (time));
			StartCoroutine (bottom_fade.FadeStart (time));
			// Both fades start together, and waiting time seconds lets the caller resume after
			// they finish; any fade string other than these two ends at once.
			yield return new WaitForSeconds (time);
		} else if (fade == "fade_out") {
			StartCoroutine (top_fade.FadeReverse (time));
			StartCoroutine (bottom_fade.FadeReverse (time));
			yield return new WaitForSeconds (time);
		}
	}

	public void ToolbarFadeReset() {
		ImageFade top_fade = this.top.obj.GetComponent<ImageFade> ();
		ImageFade bottom_fade = this.bottom.obj.GetComponent<ImageFade> ();
		top_fade.FadeReset ();
		bottom_fade.FadeReset ();
	}
}
