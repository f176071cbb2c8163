/*
 * Rebuilds a text parameter by wrapping tagged phrases in markup, then either types it out line by
 * line or shows it at once. Tags without "[" go into text_gimmic instead of the text. Wait tags
 * set the per-character delay for their phrase. text_completed is false while typing, and
 * TextScroll stops once it turns true. TextScrollShow keeps the running coroutine in coroutine so
 * TextSkipShow can stop it.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_Text : MonoBehaviour {
	public UILabel text_labels;
	IEnumerator coroutine;
	float default_wait = 0.1f;
	public bool text_completed = true;

	public string text_gimmic { get; set; }

	public IEnumerator TextScrollShow(UILabel label, TextEvent text_event, int text_num) {
		List<string> temp_text = new List<string> ();
		this.text_gimmic = string.Empty;
		string rebuild_text = this.TextRebuild (text_event.parameters [text_num]);
		temp_text = this.TextLineSplit (rebuild_text);
		label.text = string.Empty;
		text_completed = false;
		for (int i = 0; i < temp_text.Count; i++) {
		    // Each line finishes typing before the next starts, and a newline is added between
		    // lines, not after the last.
		    coroutine = this.TextScroll (label, temp_text [i]);
		    yield return StartCoroutine (coroutine);
			if (i != temp_text.Count - 1) {
				label.text += "\n";
			}
		}
		text_completed = true;
	}

	public void TextSkipShow(UILabel label, TextEvent text_event, int text_num) {
		this.text_gimmic = string.Empty;
		// With skip set, wait tags are dropped, so only the other markup reaches the label.
		string rebuild_text = this.TextRebuild (text_event.parameters [text_num], true);
		label.text = string.Empty;
		text_completed = false;
		StopCoroutine (coroutine);
		label.text = rebuild_text;
		text_completed = true;
	}

	string TextRebuild(TextParameter param, bool skip = false) {
		string return_text = param.text;
		string find_text = string.Empty;
		string change_text = string.Empty;
		List<string> changed_text = new List<string> ();
		List<string> text = new List<string> ();

		for (int i = 0; i < param.tags.Count; i++) {
			// A target "a/b" wraps phrase a inside b: target "red/the red door" with tag "[x]"
			// turns every "the red door" into "the [x]red[-] door". A target without "/" is both
			// the phrase and the text to replace.
			if (param.tags [i].target.Contains ("/")) {
				int index = param.tags [i].target.IndexOf ("/");
				find_text = param.tags [i].target.Substring (0, index);
				change_text = param.tags [i].target.Substring (index + 1);
			} else {
				find_text = param.tags [i].target;
				change_text = param.tags [i].target;
			}
			if (param.tags [i].tag_code.Contains ("[") == false) {
				this.text_gimmic = param.tags [i].tag_code;
			} else if (param.tags [i].tag_code.Contains ("[w")) {
				if (skip == false) {
					string tag_text = find_text.Insert (0, param.tags [i].tag_code);
					tag_text = tag_text.Insert (tag_text.Length, "[/w]");
					changed_text.Add (change_text);
					text.Add (change_text.Replace (find_text, tag_text));
				}
			} else {
				string tag_text = find_text.Insert (0, param.tags [i].tag_code);
				tag_text = tag_text.Insert (tag_text.Length, "[-]");
				change_text.Replace (find_text, tag_text);
				changed_text.Add (change_text);
				text.Add (change_text.Replace (find_text, tag_text));
			}
		}

		for (int i = 0; i < text.Count; i++) {
			if (text.Count != 0) {
				return_text = return_text.Replace (changed_text [i], text [i]);
			}
		}
		return return_text;
	}

	List<string> TextLineSplit (string sprit_text) {
		List<string> return_text = new List<string> ();
        // "ab\n" splits into "ab" and "", and text without a newline gives a single entry.
        while (sprit_text.IndexOf ("\n") != -1) {
			int sprit_temp = sprit_text.IndexOf ("\n");
			return_text.Add (sprit_text.Substring (0, sprit_temp));
			sprit_text = sprit_text.Remove (0, sprit_temp + 1);
		}
		return_text.Add (sprit_text.Substring (0, sprit_text.Length));
		return return_text;
	}

	IEnumerator TextScroll(UILabel label, string scroll_text) {
		float wait_time = this.default_wait;
		for (int i = 0; i < scroll_text.Length; i++) {
			if (text_completed == false) {
				// A "[" followed later by "]" is consumed as one tag with no delay. In "[w0.5]"
				// every character except digits and dots is stripped, setting the wait to 0.5
				// seconds, and a failed parse makes it 0. "[/w]" restores default_wait, and any
				// other tag is copied into the label. A "[" with no later "]" is typed as an
				// ordinary character.
				if (scroll_text [i] == '[' && scroll_text.IndexOf (']', i) != -1) {
					string tag_text = scroll_text.Remove (0, i);
					string judge_text = tag_text.Substring (0, tag_text.IndexOf ("]") + 1);
					i += judge_text.Length - 1;
					if (judge_text.Contains ("[w")) {
						Regex re = new Regex ("[^0-9.]");
						float.TryParse (re.Replace (judge_text, string.Empty), NumberStyles.Float, CultureInfo.InvariantCulture, out wait_time);
					} else if (judge_text.Contains ("[/w")) {
						wait_time = this.default_wait;
					} else {
						label.text += judge_text;
					}
				} else {
					label.text += scroll_text [i];
					yield return new WaitForSeconds (wait_time);
				}
			} else {
				break;
			}
		}
	}
}
