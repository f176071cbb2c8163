/*
 * Turns UI button presses into calls on the shared GameManager. Each handler plays a sound, then
 * acts only if btn_limiter is clear, and starts ButtonLimiter after acting, so a second press
 * inside the short lock window only plays its sound. Handlers that take a GameObject read a number
 * from its name first.
 */
using UnityEngine;
using System.Collections;

public class BtnManager : MonoBehaviour
{
	public GameManager game;

	/// <summary>
	/// Set and cleared only by ButtonLimiter and shared by every handler, so any accepted press
	/// blocks all buttons, not just the one pressed.
	/// </summary>
	private bool btn_limiter = false;

	//項目表示
	public void BtnMoveLeft() {
		// The sound plays before the gate, so it is heard even when the press is ignored.
		AudioController.Play("btn_move");
		if(!btn_limiter) {
			game.LocationMove("left");
			StartCoroutine(ButtonLimiter());
		}
	}

	public void BtnMoveRight() {
		AudioController.Play("btn_move");
		if(!btn_limiter) {
			game.LocationMove("right");
			StartCoroutine(ButtonLimiter());
		}
	}

	//ゲーム進行させるボタン
	public void BtnTap() {
		AudioController.Play("btn_tap");
		if(!btn_limiter) {
			game.TextChange();
			game.TapBtnAction();
			StartCoroutine(ButtonLimiter());
		}
	}

	//一つ前に戻るボタン
	public void BtnBack() {
		AudioController.Play("btn_close");
		if(!btn_limiter) {
			game.UpscreenBack();
			game.BackBtnAction();
			StartCoroutine(ButtonLimiter());
		}
	}

	//スクリーンが閉じるボタン
	public void BtnClose() {
		AudioController.Play("btn_close");
		if(!btn_limiter) {
			game.LookClose();
			game.BackBtnAction();
			StartCoroutine(ButtonLimiter());
		}
	}

	public void BtnClear() {
		AudioController.Play("btn_clear");
		if(!btn_limiter) {
			// ShowJoint and SceneMove run as coroutines owned by this component, so they stop if
			// this object is disabled or destroyed.
			StartCoroutine(game.ShowJoint());
			StartCoroutine(ButtonLimiter());
		}
	}

	public void BtnItemSelect(GameObject item_box) {
		AudioController.Play("btn_select");
		string item_num = item_box.transform.name;
		System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex("[^0-9]");
		int item_num_current = -1;
		// Strips every non-digit and parses the rest, so "Item_12" becomes 12; a name with no
		// digits gives 0, because TryParse writes 0 on failure and overwrites the -1.
		int.TryParse(reg.Replace(item_num, ""), out item_num_current);
		if(!btn_limiter) {
			game.ItemSelect(item_num_current);
			StartCoroutine(ButtonLimiter());
		}
	}

	//今までのゲームプレイ状況
	public void BtnMenuShow() {
		AudioController.Play("btn_menu");
		if(!btn_limiter) {
			game.MenuShow();
			StartCoroutine(ButtonLimiter());
		}
	}

	public void BtnMenuClose() {
		AudioController.Play("btn_close");
		if(!btn_limiter) {
			game.MenuClose();
			StartCoroutine(ButtonLimiter());
		}
	}

	public void BtnTitle() {
		AudioController.Play("btn_imp");
		if(!btn_limiter) {
			StartCoroutine(game.SceneMove("Title"));
			StartCoroutine(ButtonLimiter());
		}
	}

	public void BtnStageSelect() {
		AudioController.Play("btn_imp");
		if(!btn_limiter) {
			StartCoroutine(game.SceneMove("Select"));
			StartCoroutine(ButtonLimiter());
		}
	}

	//次のステージへ行くためのボタン
	public void BtnNext() {
		AudioController.Play("btn_imp");
		if(!btn_limiter) {
			StartCoroutine(game.SceneMove("Next"));
			StartCoroutine(ButtonLimiter());
		}
	}

	//お助けする
	public void BtnHintShow(GameObject hint_btn) {
		AudioController.Play("btn_hint");
		// Expects a name like "Hint_3", giving 3; any other leftover text makes int.Parse throw,
		// and this happens before the gate is checked.
		int hint_num = int.Parse(hint_btn.transform.name.Replace("Hint_",""));
		if(!btn_limiter) {
			game.HintShow(hint_num);
			StartCoroutine(ButtonLimiter());
		}
	}

	//お助けから抜ける
	public void BtnHintHide() {
		AudioController.Play("btn_close");
		if(!btn_limiter) {
			game.HintHide();
			StartCoroutine(ButtonLimiter());
		}
	}
	
	public void BtnHintPopupHide() {
		AudioController.Play("btn_close");
		if(!btn_limiter) {
			game.HintPopUpHide();
			StartCoroutine(ButtonLimiter());
		}
	}

	//バックログ
	public void BtnBackLogShow() {
		AudioController.Play("btn_imp");
		if(!btn_limiter) {
			game.BackLogShow();
			StartCoroutine(ButtonLimiter());
		}
	}

	public void BtnBackLogClose() {
		AudioController.Play("btn_close");
		if(!btn_limiter) {
			game.BackLogClose();
			StartCoroutine(ButtonLimiter());
		}
	}

	/// <summary>
	/// StartCoroutine runs this up to its first yield at once, so the flag is set before the
	/// handler returns; WaitForSeconds then keeps it set until at least a later frame, even for
	/// 0.01 seconds.
	/// </summary>
	IEnumerator ButtonLimiter(float wait_time=0.01f) {
		btn_limiter = true;
		yield return new WaitForSeconds(wait_time);
		btn_limiter = false;
	}

}
