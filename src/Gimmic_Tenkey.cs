/*
 * Collects digit presses into a string capped at input_max and lights the matching display_num
 * sprite for each entered digit. It compares the string with answer_text on demand or, with
 * autocheck, once the cap is reached; a match fires clear, and a mismatch fires ng and clears the
 * input.
 */
using UnityEngine;
using UnityEngine.Events;

public class Gimmic_Tenkey : MonoBehaviour
{
	public GameObject[] display_num;
	public string answer_text;
	public int input_max;
	public bool autocheck;
	[SerializeField]
	private UnityEvent clear;
	[SerializeField]
	private UnityEvent ng;

	public string input_text { get; set; }
	public int input_cnt { get; set; }

	/// <summary>
	/// Codes 100 and 101 mean check and reset; any other value is appended as its decimal text, so
	/// 3 then 7 gives "37".
	/// </summary>
	public void TenkeyInput(int num) {
		if (num == 100) {
			TenkeyCheck ();
		} else if(num == 101){
			TenkeyReset ();
		} else {
			if (input_cnt < this.input_max) {
				this.input_cnt++;
				this.input_text += num;
				NumberDisplay ();
			}
			if(this.autocheck && this.input_cnt == input_max) {
				this.TenkeyCheck ();
			}
		}
	}

	public void TenkeyReset() {
		this.input_cnt = 0;
		this.input_text = string.Empty;
		for (var i = 0; i < this.display_num.Length; i++) {
			this.display_num [i].GetComponent<SpriteRenderer> ().enabled = false;
		}
	}

	public void TenkeyCheck() {
		if (this.input_text == this.answer_text) {
			clear.Invoke ();
		} else {
			ng.Invoke ();
			TenkeyReset ();
		}
	}

	void NumberDisplay() {
		if (this.display_num.Length != 0) {
			for (var i = 0; i < this.display_num.Length; i++) {
				this.display_num [i].GetComponent<SpriteRenderer> ().enabled = false;
			}
			for (var i = 0; i < this.input_cnt; i++) {
				int index = int.Parse (this.input_text.Substring (i, 1));
				this.display_num [i].GetComponent<SpriteRenderer> ().enabled = true;
				this.display_num [i].GetComponent<SpriteController> ().ChangeNum (index);
			}
		}
	}
}
