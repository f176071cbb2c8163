/*
 * Coordinates a stage's close-up views, dialogue text, items, menus, fades and scene changes,
 * handing the drawing to the UI, screen, close-up and item managers and switching ad banners to
 * match. Close-up and text state is kept as a stack in up_text. Each Look or item call shows a
 * close-up through up_screen, may start a text event, and then records the shown close-up name and
 * text position with SetLookData, so LookBack can pop back to the previous view. Dialogue advances
 * one parameter at a time through TextRun, with text_pointer as the shared index: TextShow sets it
 * and TextChange moves it forward. Awake must run before any of these, because it creates the
 * stack and looks up the button manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using UnityEngine.SceneManagement;

public class GameEngine : MonoBehaviour {

	//****************************
	//****************************
	//******** インスペクタ ********
	//****************************
	//****************************


	//**************
	//* スクリプト *
	//**************
	public GameObject main_camera;                          //カメラのオブジェクト
	public GameObject ui_camera;                          //カメラのオブジェクト
	public UIManager ui;                                    //UIのオブジェクト
	public ScreenManager screen;                            //画面のオブジェクト
	public UpscreenManager up_screen;                       //アップ演出画面のオブジェクト
	public ItemManager item;                                //アイテムのオブジェクト
	public ClearManager clear;                              //クリア処理のオブジェクト

	//******************
	//* 管理スクリプト *
	//******************
	public List<TextEvent> stage_text;

	private bool log_limiter = false;

	//******************
	//* ボタンマネージャ *
	//******************
	public BtnManager btn
	{
		get;
		private set;
	}

	//********************
	//* ステージナンバー *
	//********************
	public static int stage_num 
	{
		// Static, so every script reads the stage number parsed by the latest Awake; -1 marks a
		// scene whose name lacks "Stage".
		get;
		private set;
	}


	//****************
	//* 各ステージ設定 *
	//****************
	public List<UpscreenText> up_text
	{
		// Stack of shown close-ups, each with its text event and line index; the last entry is the
		// view currently on screen.
		get;
		set;
	}
	/// <summary>
	/// Index of the dialogue parameter being shown, shared by TextShow, TextChange and SetLookData.
	/// </summary>
	public int text_pointer
	{
		get;
		set;
	}


	//*****************
	//****************
	//******* 初期化 ******
	//****************
	//*****************
	public virtual void Awake()
	{
		if (SceneManager.GetActiveScene().name.Contains("Stage"))
		{
			// Uses everything after the first five characters as the number, so a scene named
			// Stage01 gives 1; if those characters are not digits, int.Parse throws.
			stage_num = int.Parse(SceneManager.GetActiveScene().name.Substring(5));
		}
		else
		{
			stage_num = -1;
		}


		up_text = new List<UpscreenText>();
		// btn is read from the same object as ui, so ui must already be assigned before Awake
		// runs.
		btn = ui.GetComponent<BtnManager>();
	}

	//*****************
	//*****************
	//*** Screen処理 ***
	//*****************
	//*****************
	//---------------------------------
	// 表示　全部
	//---------------------------------
	public void LookShow(string upscreen_name, TextEvent text_event, int text_num = -1)
	{
		// UpscreenShow runs first so that SetLookData reads the new name from up_screen.now_up,
		// and TextShow sets text_pointer before it is recorded.
		UpscreenShow(upscreen_name);
		TextShow(text_event, text_num);
		SetLookData(text_event);
	}

	/// <summary>
	/// Works like the TextEvent overload, using the first entry in stage_text whose event_name
	/// matches.
	/// </summary>
	public void LookShow(string upscreen_name, string text_event, int text_num = -1)
	{
		TextEvent tmp_text = null;
		for (int i = 0; i < stage_text.Count; i++)
		{
			if (stage_text[i].event_name == text_event)
			{
				tmp_text = stage_text[i];
				break;
			}
		}
		UpscreenShow(upscreen_name);
		TextShow(tmp_text, text_num);
		SetLookData(tmp_text);
	}

	public void LookChange(string upscreen_name, TextEvent text_event, int text_num = -1)
	{
		UpscreenShow(upscreen_name);
		TextShow(text_event, text_num);
		// Overwrites the top stack entry instead of pushing a new one, so a later LookBack goes
		// straight to the view beneath; the passed entry is only checked for null.
		SetLookData(text_event, up_text[up_text.Count - 1]);
	}

	public void LookBack()
	{
		// With one entry left the whole view closes; otherwise the top entry is popped and the one
		// beneath is shown again, resuming its text at the stored line when it had a text event.
		if (up_text.Count == 1)
		{
			LookClose();
		}
		else
		{
			up_text.RemoveAt(up_text.Count - 1);
			var tmp_text = up_text[up_text.Count - 1];
			UpscreenShow(tmp_text.up_name);
			if (tmp_text.text_event != null)
			{
				TextShow(tmp_text.text_event, tmp_text.text_num);
			}
		}
	}

	//---------------------------------
	// 閉じる
	//---------------------------------
	public void LookClose()
	{
		// UpscreenClose already empties up_text and puts the toolbar back in its all mode;
		// TextClose then hides every character portrait.
		UpscreenClose();
		TextClose();
		up_text.Clear();
	}

	//****************
	//* アップ演出表示 *
	//****************
	public void UpscreenShow(string upscreen_name)
	{
		up_screen.Show(upscreen_name);

		// While a close-up is shown, the screen-move buttons are hidden and the bottom banner is
		// swapped for its close-up variant; UpscreenClose reverses both.
		ui.tool.move.obj.SetActive(false);
		Singleton<AdManager>.Instance.BannerHide("下段バナー");
		Singleton<AdManager>.Instance.BannerShow("下段バナーUP");
	}

	public void UpscreenBack()
	{
		// Pops the stack like LookBack, but only shows the close-up again and leaves any text as
		// it is.
		if (up_text.Count == 1)
		{
			UpscreenClose();
		}
		else
		{
			up_text.RemoveAt(up_text.Count - 1);
			var tmp_text = up_text[up_text.Count - 1];
			UpscreenShow(tmp_text.up_name);
		}
	}

	//****************
	//* アップ演出閉じる *
	//****************
	public void UpscreenClose()
	{
		up_screen.Close();

		ui.tool.move.obj.SetActive(true);
		up_text.Clear();
		ui.tool.BtnActionChange("all");
		Singleton<AdManager>.Instance.BannerHide("下段バナーUP");
		Singleton<AdManager>.Instance.BannerShow("下段バナー");
	}

	//*******************
	//* テキスト表示 ＊＊
	//*******************
	public void TextShow(TextEvent text_event, int text_num = -1)
	{
		// -1 means start the event from its first parameter; any other value resumes at that
		// index, as LookBack does with a stored text_num.
		if (text_num == -1)
		{
			text_pointer = 0;
		}
		else
		{
			text_pointer = text_num;
		}

		// Puts the toolbar in tap mode so taps advance the text; TextRun switches it to close mode
		// at the last line.
		ui.tool.BtnActionChange("tap");
		StartCoroutine(TextRun(text_event, text_pointer, "scroll"));
	}

	//*******************
	//* テキスト交代 ＊＊
	//*******************
	public void TextChange()
	{
		// up_text must hold at least one entry.
		var tmp_text = up_text[up_text.Count - 1].text_event;

		if (ui.text.text_completed)
		{
			text_pointer++;
			StartCoroutine(TextRun(tmp_text, text_pointer, "scroll"));
		}
		else if (!ui.text.text_completed)
		{
			StartCoroutine(TextRun(tmp_text, text_pointer, "skip"));
		}
		// Saves the position in the top stack entry so that LookBack resumes the dialogue where it
		// was left.
		up_text[up_text.Count - 1].text_num = text_pointer;
	}

	//**************
	//* テキスト閉じる ＊＊
	//**************
	public void TextClose()
	{
		// Leaves up_text untouched; LookClose clears it separately.
		text_pointer = 0;
		ui.tool.BtnActionChange("all");
		ui.chara.CharacterHide("all");
	}


	//*****************
	//*****************
	//*** アイテム　***
	//*****************
	//*****************
	//****************
	//* アイテム取得 *
	//****************
	public void ItemGet(int item_num, string use = "on")
	{
		// The sound plays only when use is "on", which is also the case where ItemEnable selects
		// the new item at once.
		if (use == "on")
		{
			AudioController.Play("item_get");
		}
		item.ItemEnable(item_num, use);
	}

	//**************
	//* アイテム選択 *
	//**************
	public void ItemSelect(int item_num)
	{
		// item_num is passed on as a slot index into the item boxes.
		item.ChangeItemState(item_num);

		// Only a second tap on an already selected slot puts the state into its _up form; the
		// slot's sprite name then chooses which close-up to show.
		if (item.item_state.Contains("_up") == true)
		{
			var tmp_name = item.item_sprite[item_num].GetAtlasSprite().name;
			if (up_screen.now_up.Contains("item") == true)
			{
				// If an item close-up is already open it is popped first, so switching items
				// replaces that stack entry instead of stacking item views.
				UpscreenBack();
				UpscreenShow(tmp_name);
				SetLookData();
			}
			else if (up_screen.now_up.Contains("item") == false)
			{
				UpscreenShow(tmp_name);
				SetLookData();
			}
			ui.tool.BtnActionChange("back");
		}
	}

	//************
	//* アイテム使用 *
	//************
	public void ItemUse(int item_num)
	{
		// Empties the first slot holding this item id, and drops the selection if that slot held
		// the selected item.
		item.ItemDisable(item_num);
	}


	//*****************
	//*****************
	//*** UI表示系　***
	//*****************
	//*****************
	//****************
	//* メニュー表示 *
	//****************
	public void MenuShow()
	{
		// While the menu is up, all banners are hidden and the rectangle ad is shown;
		// screen.blocker stops taps from reaching the stage behind it.
		Singleton<AdManager>.Instance.BannerHide("上段バナー");
		Singleton<AdManager>.Instance.BannerHide("下段バナー");
		Singleton<AdManager>.Instance.BannerHide("下段バナーUP");
		Singleton<AdManager>.Instance.RectangleShow("レクタングル");

		screen.blocker.SetActive(true);
		ui.menu.MenuChange(true);

	}

	//****************
	//* メニュー閉じる *
	//****************
	public void MenuClose()
	{
		Singleton<AdManager>.Instance.BannerShow("上段バナー");
		// Brings back the bottom banner that matches the view: the close-up variant while
		// up_screen.now_up names an open close-up, the plain one otherwise.
		Singleton<AdManager>.Instance.BannerShow(up_screen.now_up == string.Empty ? "下段バナー" : "下段バナーUP");
		Singleton<AdManager>.Instance.RectangleHide("レクタングル");

		screen.blocker.SetActive(false);
		ui.menu.MenuChange(false);
		HintPopUpHide();
	}

	public IEnumerator ShowJoint()
	{
		Singleton<AdManager>.Instance.BannerHide("上段バナー");
		Singleton<AdManager>.Instance.BannerHide("下段バナー");
		Singleton<AdManager>.Instance.BannerHide("下段バナーUP");
		Singleton<AdManager>.Instance.RectangleShow("レクタングル");

		// The joint panel appears after a random delay of 0.1 to 0.3 seconds, once the banners are
		// already hidden.
		float wait_show = Random.Range(0.1f, 0.3f);
		yield return new WaitForSeconds(wait_show);
		ui.joint.obj.SetActive(true);
	}

	//****************
	//* ヒント表示 *
	//****************
	public void HintShow(int hint_num)
	{
		// Unlock state is read from PlayerPrefs keys such as "Hint3", defaulting to "lock". An
		// unlocked hint opens the web view directly; a locked one stores target_num and opens the
		// popup.
		if (PlayerPrefs.GetString("Hint" + hint_num, "lock") == "unlock")
		{
			ui.menu.hint_scroll.SetActive(false);
			ui.hint.hint_web.Reload(hint_num);
			ui.hint.hint_web.Show();
		}
		else
		{
			ui.hint.target_num = hint_num;
			ui.menu.hint_scroll.SetActive(false);
			ui.menu.hint_popup.SetActive(true);
		}
	}

	public void HintHide()
	{
		// Returns the menu to its hint list, whether the web view or the popup was open.
		ui.hint.hint_web.Hide();
		ui.menu.hint_scroll.SetActive(true);
		ui.menu.hint_popup.SetActive(false);
	}

	public void HintPopUpHide()
	{
		ui.menu.hint_popup.SetActive(false);
		ui.menu.hint_scroll.SetActive(true);
	}

	//****************
	//* バックログ表示 *
	//****************
	public void BackLogShow()
	{
		ui.log.BackLogActive(true);
	}

	//****************
	//* バックログ閉じる *
	//****************
	public void BackLogClose()
	{
		ui.log.BackLogActive(false);
	}


	//****************
	//* フェード系 ***
	//****************
	public IEnumerator MainFadeIn(float time)
	{
		yield return StartCoroutine(ui.fade.FadeIn(time));
	}

	public IEnumerator MainFadeOut(float time)
	{
		// The blocker is switched on before fading out, and MainFadeIn does not switch it off, so
		// it stays on after a later fade-in.
		screen.blocker.SetActive(true);
		yield return StartCoroutine(ui.fade.FadeOut(time));
	}

	public void MainFadeReset()
	{
		ui.fade.FadeReset();
	}

	//****************
	//* ツールバーフェード系 ***
	//****************
	public IEnumerator ToolFadeIn(float time)
	{
		yield return StartCoroutine(ui.tool.ToolbarFade("fade_in", time));
	}

	public IEnumerator ToolFadeOut(float time)
	{
		yield return StartCoroutine(ui.tool.ToolbarFade("fade_out", time));
	}

	public void ToolFadeReset()
	{
		ui.tool.ToolbarFadeReset();
	}

	//*************
	//* クリア時処理 *
	//*************
	public IEnumerator StageClear()
	{
		// Input stays blocked from here on. The server send runs alongside without being waited
		// for, while the save runs before the banners are hidden.
		screen.blocker.SetActive(true);
		var top_fade = ui.tool.top.obj.GetComponent<ImageFade>();
		var bottom_fade = ui.tool.bottom.obj.GetComponent<ImageFade>();

		StartCoroutine(clear.ServerSend());
		clear.StageSave();
		Singleton<AdManager>.Instance.BannerHide("上段バナー");
		Singleton<AdManager>.Instance.BannerHide("下段バナー");
		Singleton<AdManager>.Instance.BannerHide("下段バナーUP");

		StartCoroutine(top_fade.FadeReverse(2f));
		// Top and bottom toolbars fade over the same 2 seconds; only the bottom fade is awaited,
		// and that covers both.
		yield return StartCoroutine(bottom_fade.FadeReverse(2f));
	}

	//*************
	//* シーン移動系 *
	//*************
	public IEnumerator SceneMove(string scene_name)
	{
		Singleton<AdManager>.Instance.RectangleHide("レクタングル");

		// Fades out for 2 seconds before loading. Only Title, Result and Stage01 are loaded; any
		// other name returns with the screen faded out and blocked.
		yield return StartCoroutine(MainFadeOut(2f));

		switch (scene_name)
		{
			case "Title":
				SceneManager.LoadScene("Title");
				break;
			case "Result":
				SceneManager.LoadScene("Result");
				break;
			case "Stage01":
				SceneManager.LoadScene("Stage01");
				break;
			default:
				break;

		}
	}


	//****************
	//****************
	//*** その他　***
	//****************
	//****************
	//-----------------
	// ブロッカー系
	//-----------------
	public void ScreenActive(bool enable)
	{
		// The flag is inverted: ScreenActive(true) turns both blockers off so taps reach the stage
		// and the close-up, and false turns them on.
		screen.blocker.SetActive(!enable);
		up_screen.blocker.SetActive(!enable);
	}

	public void SetLookData(TextEvent text_event = null, UpscreenText upscreen_text = null)
	{
		string tmp_name = up_screen.now_up;
		UpscreenText tmp_text = new UpscreenText();

		tmp_text.up_name = tmp_name;
		tmp_text.text_event = text_event;
		tmp_text.text_num = text_pointer;

		if (text_event == null)
		{
			tmp_text.text_num = -1;
		}

		if (upscreen_text == null)
		{
			up_text.Add(tmp_text);
		}
		else 
		{
			up_text[up_text.Count - 1] = tmp_text;
		}
	}


	//****************
	//****************
	//* 共用メソッド *
	//****************
	//****************
	//----------------------
	// テキスト表示 & 連結専用メソッド
	//----------------------
	IEnumerator TextRun(TextEvent text_event, int text_num, string mode)
	{
		// Shows one parameter of the event. Portraits and the name label are set first. Scroll
		// mode then logs the line and waits for the scroll, while skip mode shows the line at once
		// without logging it, so a line is logged only when it is scrolled.
		var label = ui.text.text_labels;
		var chara = text_event.parameters[text_num].character;
		var situ = text_event.parameters[text_num].situation;

		TextCharacter(chara, situ);

		if (mode == "scroll")
		{
			TextLog(text_event, text_num);
			yield return StartCoroutine(ui.text.TextScrollShow(label, text_event, text_num));
		}
		else if (mode == "skip")
		{
			ui.text.TextSkipShow(label, text_event, text_num);
		}

		// The event needs an entry after text_num; when that entry is a System one, the current
		// line is the last, so the toolbar switches to close mode.
		if (text_event.parameters[text_num + 1].character == SelectCharacter.System)
		{
			ui.tool.BtnActionChange("close");
		}

	}

	/// <summary>
	/// Appends to the backlog only for events with text_log set. Speaker lines get a "Name:"
	/// prefix, while System and Event lines get none. Example: speaker N saying Hi adds
	/// "N:\nHi\n\n".
	/// </summary>
	void TextLog(TextEvent text_event, int text_num)
	{
		string tmp_text = text_event.parameters[text_num].text;
		SelectCharacter tmp_chara = text_event.parameters[text_num].character;
		string name = string.Empty;
		if (text_event.text_log == true)
		{
			if (tmp_chara != SelectCharacter.System && tmp_chara != SelectCharacter.Event)
			{
				string chara_name = ui.chara.CharacterName(tmp_chara);
				name = chara_name + ":";
			}
			ui.log.label_log.text = ui.log.label_log.text + name + "\n" + tmp_text + "\n\n";
			log_limiter = false;
		}
	}

	void TextCharacter(SelectCharacter select_chara, SelectSituation select_situ)
	{
		var tmp_name = string.Empty;

		// System hides every portrait and clears the name, Event clears only the name and keeps
		// the portraits, and Unknown hides the portraits and shows ???.
		if (select_chara == SelectCharacter.System)
		{
			ui.chara.CharacterHide("all");
			ui.tool.NameLabelChange(string.Empty);

			return;
		}
		else if (select_chara == SelectCharacter.Event)
		{
			ui.tool.NameLabelChange(string.Empty);
			return;
		}
		else if (select_chara == SelectCharacter.Unknown)
		{
			ui.chara.CharacterHide("all");
			ui.tool.NameLabelChange("???");
			return;
		}


		tmp_name = ui.chara.CharacterName(select_chara);
		ui.tool.NameLabelChange(tmp_name);

		// Single and TextOnly layouts clear all portraits first; Multi layouts clear only their
		// own side, so other speakers stay visible.
		switch (select_situ)
		{
			case SelectSituation.TextOnly:
				ui.chara.CharacterHide("all");
				ui.chara.CharacterShow(select_chara, "TextOnly");
				break;
			case SelectSituation.Single_Left:
				ui.chara.CharacterHide("all");
				ui.chara.CharacterShow(select_chara, "Left");
				break;
			case SelectSituation.Single_Right:
				ui.chara.CharacterHide("all");
				ui.chara.CharacterShow(select_chara, "Right");
				break;
			case SelectSituation.Single_Center:
				ui.chara.CharacterHide("all");
				ui.chara.CharacterShow(select_chara, "Center");
				break;
			case SelectSituation.Multi_Left:
				ui.chara.CharacterHide("left");
				ui.chara.CharacterShow(select_chara, "Left");
				break;
			case SelectSituation.Multi_Right:
				ui.chara.CharacterHide("right");
				ui.chara.CharacterShow(select_chara, "Right");
				break;
			case SelectSituation.Multi_Center:
				ui.chara.CharacterHide("center");
				ui.chara.CharacterShow(select_chara, "Center");
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// One stack entry: the close-up name, its text event (null when none) and the line to resume
	/// at (-1 when none).
	/// </summary>
	[System.Serializable]
	public class UpscreenText
	{
		public string up_name;
		public TextEvent text_event;
		public int text_num;
	}
}
