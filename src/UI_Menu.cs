/*
 * Shows the tens and units digits of GameEngine.stage_num on two labels, so stage 105 shows "0"
 * and "5", and toggles the menu object's active state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UI_Menu : MonoBehaviour
{
	public GameObject obj;
	public GameObject close;
	public UILabel st_num_01;
	public UILabel st_num_10;
	public GameObject hint_popup;
	public GameObject hint_scroll;

	public void Init() {
		int st_10 = GameEngine.stage_num / 10 % 10;
		int st_01 = GameEngine.stage_num / 1 % 10;
		st_num_10.text = st_10.ToString();
		st_num_01.text = st_01.ToString();
	}

	// メニュー画面のアクティブ切替
	public void MenuChange(bool enable) {
		this.obj.SetActive (enable);
	}
}
