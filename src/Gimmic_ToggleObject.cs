/*
 * Keeps one counter per input object, each cycling from 0 to input_max - 1 on every press. Each
 * counter is applied to its object as a sprite number, a color, a position, a rotation or a
 * rotation tween, picked by mode. ToggleCheck joins the counters in object order and fires clear
 * when the result equals answer_text. TenkeyReset zeroes the counters and puts the objects back in
 * their first state. Start must run before any input, since it sizes the counter array.
 */
using UnityEngine;
using UnityEngine.Events;

public class Gimmic_ToggleObject : MonoBehaviour
{
	[SerializeField]
	private Gimmic_ToggleObject.Mode mode;
	[SerializeField]
	private GameObject[] input_objs;
	[SerializeField]
	private SpriteController[] change_sprt;
	[SerializeField]
	private Vector3[] change_transform;
	[SerializeField]
	private Color[] change_color;
	public string answer_text;
	public int input_max;
	[SerializeField]
	private UnityEvent clear;

	public int[] input_num { get; set; }

	public enum Mode{
		Sprite,
		Color,
		Position,
		Rotation,
		TweenPosition,
		TweenRotation,
	}

	void Start() {
		this.input_num = new int[this.input_objs.Length];
	}

	public void ToggleInput(int num) {
		if (num == 100) {
			ToggleCheck ();
		} else if(num == 101){
			TenkeyReset ();
		} else {
			// The counter wraps around, so with input_max 3 it steps 0, 1, 2, 0; num indexes
			// input_objs, so it must be below their count.
			if (input_num [num] == input_max - 1) {
				input_num [num] = 0;
			} else {
				input_num [num]++;
			}
			ToggleElement (num);
		}
	}

	void ToggleElement(int num) {
		if (this.mode == Gimmic_ToggleObject.Mode.Sprite) {
			SpriteController sprt = this.input_objs [num].GetComponent<SpriteController> ();
			sprt.ChangeNum (input_num [num]);
		} else if (this.mode == Gimmic_ToggleObject.Mode.Color) {
			SpriteRenderer sprt = this.input_objs [num].GetComponent<SpriteRenderer>();
			// The counter indexes change_color here and change_transform below, so those arrays
			// need at least input_max entries.
			sprt.color = change_color [input_num [num]];
		} else if (this.mode == Gimmic_ToggleObject.Mode.Position) {
			Transform sprt = this.input_objs [num].transform;
			sprt.localPosition = change_transform [input_num [num]];
		} else if (this.mode == Gimmic_ToggleObject.Mode.Rotation) {
			Transform sprt = this.input_objs [num].transform;
			sprt.localEulerAngles = change_transform [input_num [num]];
		} else if (this.mode == Gimmic_ToggleObject.Mode.TweenPosition) {
			Transform sprt = this.input_objs [num].transform;
			sprt.localPosition = change_transform [input_num [num]];
		} else if (this.mode == Gimmic_ToggleObject.Mode.TweenRotation) {
			if (this.input_objs [num].GetComponent<TweenRotation> () == null) {
				Debug.Log ("TweenRotation Not Found");
				return;
			}
			TweenRotation tween = this.input_objs [num].GetComponent<TweenRotation> ();
			// The new tween starts from the previous target; when any component of that target is
			// -180, all components are negated, so (0, -180, 0) starts from (0, 180, 0).
			if (tween.to.x == -180 || tween.to.y == -180 || tween.to.z == -180) {
				float x = tween.to.x * -1;
				float y = tween.to.y * -1;
				float z = tween.to.z * -1;
				tween.from = new Vector3 (x, y, z);
			} else {
				tween.from = tween.to;
			}
			tween.to = change_transform [input_num [num]];
			tween.ResetToBeginning ();
			tween.PlayForward ();
		}
	}

	public void TenkeyReset() {
		for (var i = 0; i < this.input_num.Length; i++) {
			this.input_num [i] = 0;
		}
		for (var i = 0; i < this.input_objs.Length; i++) {
			if (this.mode == Gimmic_ToggleObject.Mode.Sprite) {
				SpriteController sprt = this.input_objs [i].GetComponent<SpriteController> ();
				sprt.ChangeNum (0);
			} else if (this.mode == Gimmic_ToggleObject.Mode.Color) {
				SpriteRenderer sprt = this.input_objs [i].GetComponent<SpriteRenderer>();
				sprt.color = change_color [0];
			} else if (this.mode == Gimmic_ToggleObject.Mode.Position) {
				Transform sprt = this.input_objs [i].transform;
				sprt.localPosition = change_transform [0];
			} else if (this.mode == Gimmic_ToggleObject.Mode.Rotation) {
				Transform sprt = this.input_objs [i].transform;
				sprt.localEulerAngles = change_transform [0];
			} else if (this.mode == Gimmic_ToggleObject.Mode.TweenPosition) {
			} else if (this.mode == Gimmic_ToggleObject.Mode.TweenRotation) {
				TweenRotation tween = this.input_objs [i].GetComponent<TweenRotation> ();
				// The counters were just zeroed, so both ends use change_transform[0], and the
				// tween is rewound to its start without playing.
				tween.from = change_transform [this.input_num[i]];
				tween.to = change_transform [this.input_num[i]];
				tween.ResetToBeginning ();
			}
		}
	}

	public void ToggleCheck() {
		string input_text = string.Empty;
		for (var i = 0; i < this.input_objs.Length; i++) {
			// Each counter is appended as decimal text, so counters 1, 0, 2 give "102"; a counter
			// of 10 or more adds two characters.
			input_text += this.input_num [i];
		}
		if (input_text == this.answer_text) {
			clear.Invoke ();
		}
	}
}
