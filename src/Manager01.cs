/*
 * Runs one puzzle stage as a chain of handlers: taps and item uses open doors, play short
 * animations, take items in with ItemGet and spend them with ItemUse. Most Use handlers first
 * check item.item_state for the item they need. Progress is kept in PlayerPrefs: each item under
 * "itemN" as "get" or "use", and solved puzzles under their own keys as "clear". Start replays
 * those keys through ContinueObject and ContinueItem before the fade-in, so handlers that change
 * the scene for good write the keys those two methods read back. Most animations raise ui.blocker
 * and hide the action button until they finish.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.Advertisements;
using System.Collections.Generic;

/// <summary>
/// Inherits item, screen and ui state and helpers such as ItemGet, ItemUse and UpscreenShow from
/// GameManager; the inspector fields below are grouped by puzzle under the Header attributes.
/// </summary>
public class Manager01 : GameManager
{

	//_________________________________________
	
	[Header ("問題１")]
	//みっくちょこを取る
	public GameObject truffle_choco_01;
	//1店左上の星チョコを取る
	public GameObject[] star_choco_01;
	//1セットした時のお皿
	public GameObject up_dish;
	//蛇口を取る
	public GameObject faucet_01;
	//ナフキンを取る
	public GameObject napkin_01;
	//右の戸棚の扉１
	public GameObject[] shelfright_door_01;
	//右の戸棚の扉２
	public GameObject[] shelfright_door_02;
	//蛇口を捻る
	public SpriteRenderer common_fauset;
	/// <summary>
	/// fauset_close and fauset_handle are swapped when the faucet part is fitted; the handle's
	/// renderer is then turned on and off together with chocoWater_01.
	/// </summary>
	public GameObject fauset_close;
	public GameObject fauset_handle;
	//チョコの量水
	public GameObject chocoWater_01;
	
	[Header ("問題２")]
	//左の戸棚の扉１
	public GameObject[] shelfleft_door_01;
	//左の戸棚の扉２
	public GameObject[] shelfleft_door_02;
	//テンキーを起動
	public Gimmic_Tenkey st02_tenkey;
	/// <summary>
	/// Hidden when the chocolate keypad is solved, both in ClearAnimation and on restore from the
	/// btnchoco_01 key.
	/// </summary>
	public GameObject st02_tenkey_obj;
	//黒のテンキーを押す
	public GameObject btn_choco_black;
	//白のテンキーを押す
	public GameObject btn_choco_white;
	//青のテンキーを押す
	public GameObject btn_choco_blue;
	//テンキーのOKを押す
	public GameObject[] btn_choco_enter;
	//チャック蓋を開ける
	public GameObject[] up_board_choco_01;
	/// <summary>
	/// These colliders are switched off during the keypad's success animation so no more key taps
	/// reach it.
	/// </summary>
	public GameObject[] up_shelf_btn;
	//ウォレットを取る
	public GameObject board_choco_01;
	//ハートチョコボックスを取る
	public GameObject heart_choco_01;
	
	[Header ("問題３")]
	//チョコボックスの正解処理
	public GameObject[] common_box;
	/// <summary>
	/// The array order sets the order of the digits in the string that ChocoBoxSortCheck builds;
	/// indices 3 and 6 are the slots that items 1 and 6 fill.
	/// </summary>
	public GameObject[] chocobox_choco;
	//ハートチョコ取ったらでるGO
	public GameObject box_useitem;
	/// <summary>
	/// Compared as text against each piece's sprite number joined in array order, e.g. sprite
	/// numbers 3,0,2,1 must match "3021".
	/// </summary>
	public string answer_position;
	public GameObject chocobox_top;
	//パッカン鍋を見る
	public GameObject[] pot_01;
	/// <summary>
	/// Its TweenAlpha is played first in BalanceAnime, two seconds before balance_02's.
	/// </summary>
	public GameObject choco_source;
	//てんびんを見る
	public SpriteRenderer common_balance;
	public GameObject balance_01;
	public GameObject balance_02;
	public GameObject balance_close;
	//鍵を取る
	public GameObject[] key_01;
	//鍵穴を起動
	public GameObject[] scale_choco;
	/// <summary>
	/// Shown when ScaleChocoAnime ends and hidden again by ReGetPot_02.
	/// </summary>
	public GameObject scale_num;
	public GameObject[] up_key_hole;
	/// <summary>
	/// Counts the suitcase locks opened so far, key and dial in either order; the suitcase opens
	/// when it reaches 2. It isn't saved itself: ContinueObject rebuilds it from the suitcase_key
	/// and suitcase_dial keys.
	/// </summary>
	private int suitcase_open;
	//ダイヤルを開ける
	public Gimmic_ToggleObject suidcase_dial;
	public GameObject suidcase_dial_obj;
	public GameObject suidcase_btn;
	//スーツケースを明ける
	public GameObject[] up_suitcase;
	/// <summary>
	/// Only switched off on restore once the dial has been solved, so the dial can't be turned
	/// again.
	/// </summary>
	public Collider[] up_suitcase_dial;
	public GameObject up_suitcase_open;
	//チョコ型を取る
	public GameObject up_suitcase_mold;
	
	[Header ("問題４")]
	//冷蔵庫を開ける
	public GameObject[] refrige_door_01;
	public GameObject[] refrige_door_02;
	//冷蔵庫の中をみる
	public GameObject fridge_mold_01;
	/// <summary>
	/// Counts LocationEvent calls while the mold sits in the fridge; the count is never reset, so
	/// the check for 5 fires only once per scene load.
	/// </summary>
	private int move_cnt;
	//テンキーを起動
	public GameObject st04_tenkey_obj;
	public Gimmic_Tenkey st04_tenkey;
	/// <summary>
	/// Index i matches a button named St04_Btn_Alpha_(i+1); their colliders stay off until item 13
	/// is used.
	/// </summary>
	public GameObject[] btn_alpha;
	public GameObject btn_alpha_dummy;
	//スポンジを取る
	public GameObject sponge_01;
	
	[Header ("問題５")]
	//オーブン
	public GameObject[] kitchen_oven;
	public GameObject oven_sponge_01;
	public GameObject oven_sponge_02;
	public GameObject[] bear_sponge_03;
	public GameObject register_screen;
	/// <summary>
	/// screen_choco_on and screen_choco_off are paired by index: ScreenChocoInput swaps one pair
	/// and ErrorAnime swaps all of them back.
	/// </summary>
	public GameObject[] screen_choco_on;
	public GameObject[] screen_choco_off;
	public Gimmic_Tenkey st05_tenkey;
	public GameObject bear_up_usb;
	public GameObject bear_up_dirt;
	//USBをさす
	public GameObject up_usb;
	//クリア表示
	public GameObject clear_sign;
	//エラー表示
	public GameObject error_sign;
	//キッチンレジ
	public GameObject[] kitchen_register;
	//お会計ビュー
	public GameObject up_register_open;
	//お会計ビューの鍵を取る
	public GameObject up_doorkey;
	
	//エンディング
	public GameObject ending;
	/// <summary>
	/// EndingAnimation plays TweenAlpha on elements 0, 1 and 2, so it needs at least three entries,
	/// each with that component.
	/// </summary>
	public GameObject[] ending_sprite;
	
	//問題１
	//_________________________________________
	
	public override void StageInit ()
	{
		

	}

	protected override IEnumerator Start ()
	{
		// The base start has to finish first, because the restore calls below use the item and ui
		// state it prepares.
		yield return StartCoroutine (base.Start ());
		
		//問題１
		ContinueObject ();
		// Scene objects are restored before items. The fade runs afterwards, so the player never
		// sees the unrestored layout.
		ContinueItem ();
		
		//フェードイン表示
		yield return StartCoroutine (MainFadeIn(1.5f));
			
		// The toolbars are shown and screen.blocker is lifted only after the fade, so nothing can
		// be tapped during it.
		ui.tool.top.obj.SetActive (true);
		ui.tool.bottom.obj.SetActive (true);
		ui.tool.move.obj.SetActive (true);
		screen.blocker.SetActive (false);
		
		AdManager.Instance.BannerShow("上段バナー");
		AdManager.Instance.BannerShow("下段バナー");

		yield return new WaitForSeconds(1f);
	}

	//毎フレーム呼ばれる
	protected override void StageUpdate ()
	{
		// Runs every frame: the dirt on the bear can be touched only while item 4 is in the state
		// string.
		if (item.item_state.Contains("Item4")) {
			bear_up_dirt.GetComponent<Collider>().enabled = true;
		} else {
			bear_up_dirt.GetComponent<Collider>().enabled = false;
		}
		
		// Once the dirt sprite's alpha has fallen to 0.1 or lower, item 4 is consumed. The check
		// repeats on every frame the alpha stays that low.
		if (bear_up_dirt.GetComponent<SpriteRenderer>().color.a <= 0.1f) {
			ItemUse (4);
		}
	}

	//アイテム処理
	protected override void Gimmic (Transform obj3d = null, Transform obj2d = null)
	{
		// The base handling runs first. Names default to empty so that the Contains checks below
		// are false when a transform is missing.
		base.Gimmic (obj3d,obj2d);
		
		//明示的にnull代入
		//nullを調べる初期化
		string name3d = string.Empty;
		string name2d = string.Empty;


		if (obj3d != null) {
			name3d = obj3d.name;
		}
		if (obj2d != null) {
			name2d = obj2d.name;
		}
		
		//指定のタグ毎の処理
		if (name3d.Contains ("St02_Btn_Choco_")) {
			AudioController.Play ("stage_tenkey");
			// Button names are 1-based and the keypad gets 0-based values, e.g. St02_Btn_Choco_2
			// gives 1 (white). The blue key has to be named St02_Btn_Choco_101 to give the 100
			// that BtnChoco_01 expects.
			int num = int.Parse ( name3d.Replace ("St02_Btn_Choco_", string.Empty));
			num --;
			StartCoroutine ( BtnChoco_01 (num));
		}
		
		if (name3d.Contains ("Box_Choco_")) {
			// Box_Choco_1 selects chocobox_choco[0]; every tap on a piece goes through the two-tap
			// swap in ChocoBoxSort.
			int num = int.Parse (name3d.Replace ("Box_Choco_", string.Empty));
			num --;
			ChocoBoxSort (num);
		}
		
		if (name3d.Contains ("St04_Btn_Alpha_")) {
			AudioController.Play ("stage_tenkey");
			// St04_Btn_Alpha_N flashes btn_alpha[N-1], which then sends N-1 to st04_tenkey.
			int num = int.Parse (name3d.Replace ("St04_Btn_Alpha_", string.Empty));
			num --;
			StartCoroutine (ShelfInput (num));
		}
		
		if (name3d.Contains ("Btn_Screen_Choco_")) {
			AudioController.Play ("stage_tenkey");
			// Btn_Screen_Choco_N switches pair N-1 to its off sprite and sends N-1 to st05_tenkey.
			int num = int.Parse (name3d.Replace ("Btn_Screen_Choco_", string.Empty));
			num --;
			ScreenChocoInput (num);
		}
		
	}

	//場所イベント
	public override void LocationEvent (int screen_num)
	{
		// Counting starts only after UseMold_02 has put the mold in the fridge. On the fifth
		// screen change the mold becomes tappable and the view jumps to Screen_00 with the fridge
		// close-up open.
		if (fridge_mold_01.activeSelf) {
			move_cnt ++;
			if (move_cnt == 5) {
				fridge_mold_01.GetComponent<Collider>().enabled = true;
				screen.ScreenMove("Screen_00");
				ui.tool.BtnMoveChange(screen.now_staget);
				UpscreenShow("Common_Refrige");
				SetLookData();
				ui.tool.BtnActionChange("back");
			}
		}
	}

	//
	//ボタン処理
	//
	public override void TapBtnAction ()
	{
		// No case matches any text gimmick yet, so only the base action runs.
		base.TapBtnAction ();
		//UITextのギミック判別を切替
		switch (ui.text.text_gimmic) {
			
		//問題１
		//_________________________________________
		default:
			break;
		}
		
	}
	
	public override void BackBtnAction ()
	{
		// Leaving a close-up closes every door view and turns the faucet flow off. Both keypads
		// are reset so that half-entered codes are cleared.
		base.BackBtnAction ();
		//問題１
		//_________________________________________

		//戸棚の切り替え
		shelfright_door_01[1].SetActive (false);
		shelfright_door_02[1].SetActive (false);
		
		//蛇口の切り替え
		ToggleFauset_01 (false);
		
		//チョコなしのテンキー
		shelfleft_door_01[1].SetActive (false);
		shelfleft_door_02[1].SetActive (false);
		//支障がないようにテンキー押したけど開かなかったでテンキーリセット
		st02_tenkey.TenkeyReset ();
		
		//スーツケースの切り替え
		if (suitcase_open == 2) {
			// Once both locks are open, the suitcase closes again whenever the player backs out.
			up_suitcase[1].GetComponent<SpriteRenderer>().enabled = true;
			up_suitcase_open.SetActive (false);
		}

		//冷蔵庫の切り替え
		refrige_door_01[1].SetActive (false);
		refrige_door_02[1].SetActive (false);
		//支障がないようにテンキー押したけど開かなかったでテンキーリセット
		st04_tenkey.TenkeyReset ();
	}
	
	
	//問題１
	//_________________________________________
	
	//みっくちょこを取る
	public void GetTruffleChoco_01 ()
	{
		truffle_choco_01.SetActive (false);
		
		// The item is granted, shown in close-up, and only then marked "get", which ContinueItem
		// uses to hide the pickup later.
		ItemGet (1,"on");


		//ここからアプリ演出
		UpscreenShow ("item_truffle_01");
		SetLookData();
		ui.tool.BtnActionChange ("back");

		
		PlayerPrefs.SetString ("item1", "get");
	}
	
	//1店左上の星チョコを取る
	public void GetStarChoco_01 ()
	{
		// Every star chocolate sprite is hidden and the plate shown, the same state ContinueItem
		// rebuilds for item 2.
		foreach (GameObject temp in star_choco_01) {
			temp.SetActive (false);
		}
		up_dish.SetActive (true);
		
		ItemGet (2,"on");
		//ここからアプリ演出
		UpscreenShow ("item_chocostar_01");
		SetLookData();
		ui.tool.BtnActionChange ("back");

		PlayerPrefs.SetString ("item2", "get");
	}
	
	//蛇口を取る
	public void GetFaucet_01 ()
	{
		faucet_01.SetActive (false);
		ItemGet (3,"on");
		UpscreenShow ("item_faucet_01");
		SetLookData();
		ui.tool.BtnActionChange ("back");
		PlayerPrefs.SetString ("item3", "get");
	}
	
	//右の戸棚の扉を開ける
	public void ToggleShelfRight_01 ()
	{
		AudioController.Play ("stage_shelf");
		// The two right doors shut each other: opening door 1 first closes door 2 if it is open,
		// and a second tap closes door 1.
		if (!shelfright_door_01[1].activeSelf) {
			if (shelfright_door_02[1].activeSelf) {
				shelfright_door_02[1].SetActive (false);
			}
			shelfright_door_01[1].SetActive (true);
		} else {
			shelfright_door_01[1].SetActive (false);
		}
	}
	public void ToggleShelfRight_02 ()
	{
		AudioController.Play ("stage_shelf");
		if (!shelfright_door_02[1].activeSelf) {
			if (shelfright_door_01[1].activeSelf) {
				shelfright_door_01[1].SetActive (false);
			}
			shelfright_door_02[1].SetActive (true);
		} else {
			shelfright_door_02[1].SetActive (false);
		}
	}
	
	//きっちんペーパーを取る
	public void GetNapkin_01 ()
	{
		napkin_01.SetActive (false);
		ItemGet (4,"on");
		UpscreenShow ("item_towel_01");
		SetLookData();
		ui.tool.BtnActionChange ("back");
		PlayerPrefs.SetString ("item4", "get");
	}
	
	//蛇口を回す
	public void UseFaucet_01 ()
	{
		// Fitting the faucet consumes item 3 and saves faucet_01 as clear; without item 3 in the
		// state string nothing happens.
		if (item.item_state.Contains ("Item3")) {
			ItemUse (3);
			AudioController.Play ("stage_server_set");
			common_fauset.enabled = false;
			fauset_close.SetActive (false);
			fauset_handle.SetActive (true);
			PlayerPrefs.SetString ("item3", "use");
			PlayerPrefs.SetString ("faucet_01", "clear");
		}
	}
	
	//蛇口を開ける
	public void TapFauset_01 ()
	{
		// The flow's active state decides the toggle: off turns the flow on with a sound, on turns
		// it off silently.
		if (!chocoWater_01.activeSelf) {
			AudioController.Play ("stage_server_open");
			ToggleFauset_01 (true);
		} else {
			ToggleFauset_01 (false);
		}
	}
	
	/// <summary>
	/// Sets the chocolate stream and the handle's renderer to the same state; BackBtnAction calls
	/// it with false to stop the flow when leaving.
	/// </summary>
	private void ToggleFauset_01 (bool flip)
	{
		if (!flip) {
			chocoWater_01.SetActive (false);
			fauset_handle.GetComponent<SpriteRenderer>().enabled = false;
		} else if (flip) {
			chocoWater_01.SetActive (true);
			fauset_handle.GetComponent<SpriteRenderer>().enabled = true;
		}
	}
	
	//左の戸棚の扉を開ける
	public void ToggleShelfLeft_01 ()
	{
		AudioController.Play ("stage_shelf");
		if (!shelfleft_door_01[1].activeSelf) {
			if (shelfleft_door_02[1].activeSelf) {
				shelfleft_door_02[1].SetActive (false);
			}
			shelfleft_door_01[1].SetActive (true);
		} else {
			shelfleft_door_01[1].SetActive (false);
		}
	}
	public void ToggleShelfLeft_02 ()
	{
		AudioController.Play ("stage_shelf");
		if (!shelfleft_door_02[1].activeSelf) {
			if (shelfleft_door_01[1].activeSelf) {
				shelfleft_door_01[1].SetActive (false);
			}
			shelfleft_door_02[1].SetActive (true);
		} else {
			shelfleft_door_02[1].SetActive (false);
		}
	}

	//左のテンキー
	private IEnumerator BtnChoco_01 (int btn)
	{
		// Only 0 (black), 1 (white) and 100 (blue, which also swaps the enter sprite) select a
		// renderer.
		SpriteRenderer btn_select = null;
		if (btn == 0) {
			btn_select = btn_choco_black.GetComponent<SpriteRenderer>();
		} else if (btn == 1) {
			btn_select = btn_choco_white.GetComponent<SpriteRenderer>();
		} else if (btn == 100) {
			btn_select = btn_choco_blue.GetComponent<SpriteRenderer>();
		}
		
		btn_select.enabled = true;
		
		if (btn == 100) {
			btn_choco_enter[0].SetActive (false);
			btn_choco_enter[1].SetActive (true);
		}
		
		yield return new WaitForSeconds (0.1f);
		
		btn_select.enabled = false;
		
		if (btn == 100) {
			btn_choco_enter[0].SetActive (true);
			btn_choco_enter[1].SetActive (false);
		}
		
		// The digit reaches the keypad only after the 0.1 s flash, so any clear or error feedback
		// comes after the button is released.
		st02_tenkey.TenkeyInput (btn);
	}

	public void BtnChoco_01Clear ()
	{
		AudioController.Play ("clear");
		StartCoroutine(ClearAnimation());
	}

	private IEnumerator ClearAnimation ()
	{
		// Taps are blocked for one second before the keypad is removed and the view returns.
		ui.blocker.SetActive (true);
		ui.tool.action.obj.SetActive (false);
		for (int i=0;i<up_shelf_btn.Length;i++) {
			up_shelf_btn[i].GetComponent<Collider>().enabled = false;
		}
		yield return new WaitForSeconds (1f);
		ui.blocker.SetActive (false);
		ui.tool.action.obj.SetActive (true);
		st02_tenkey_obj.SetActive (false);
		// Shows the second left door's closed sprite and then toggles it, which opens that door
		// (and shuts door 1) if it was closed.
		shelfleft_door_02[0].SetActive (true);//隠し切り替わり
		ToggleShelfLeft_02();//隠し切り替わり
		UpscreenBack();
		PlayerPrefs.SetString ("btnchoco_01", "clear");
	}

	public void BtnChoco_01Ng ()
	{
		AudioController.Play ("error");
		StartCoroutine (BtnChoco_01NgAnime ());
	}

	private IEnumerator BtnChoco_01NgAnime ()
	{
		// On a wrong code the keypad shows sprite 1, and the keys and enter are disabled for one
		// second before everything is put back.
		st02_tenkey.GetComponent<SpriteController>().ChangeNum (1);
		btn_choco_black.GetComponent<Collider>().enabled = false;
		btn_choco_white.GetComponent<Collider>().enabled = false;
		btn_choco_blue.GetComponent<Collider>().enabled = false;
		btn_choco_enter[0].SetActive (false);
		ui.blocker.SetActive (true);
		ui.tool.action.obj.SetActive (false);
		yield return new WaitForSeconds (1f);
		st02_tenkey.GetComponent<SpriteController>().ChangeNum (0);
		btn_choco_black.GetComponent<Collider>().enabled = true;
		btn_choco_white.GetComponent<Collider>().enabled = true;
		btn_choco_blue.GetComponent<Collider>().enabled = true;
		btn_choco_enter[0].SetActive (true);
		ui.blocker.SetActive (false);
		ui.tool.action.obj.SetActive (true);
	}
	
	//チャック蓋を開ける
	public void ToggleBoardChoco_01 ()
	{
		// Swaps the closed wallet sprite for the open one, which ZipperOpen then animates.
		up_board_choco_01[0].SetActive (false);
		up_board_choco_01[1].SetActive (true);
	}
	//ウォレットを取る
	public void GetBoardChoco_01 ()
	{
		board_choco_01.SetActive (false);
		
		ItemGet (5,"on");
		UpscreenShow ("item_wallet_01");
		SetLookData();
		PlayerPrefs.SetString ("item5", "get");
	}
	
	//ウォレットチャックを開ける
	public void ZipperOpen ()
	{
		StartCoroutine (ZipperOpenAnimation ());
	}

	private IEnumerator ZipperOpenAnimation ()
	{
		// Steps the wallet through sprites 1 and 2 with a 0.2 s gap, then makes it untappable and
		// shows the heart chocolate.
		SpriteController _sprite = up_board_choco_01[1].GetComponent<SpriteController>();
		_sprite.ChangeNum (1);
		yield return new WaitForSeconds (0.2f);
		_sprite.ChangeNum (2);
		up_board_choco_01[1].GetComponent<Collider>().enabled = false;
		heart_choco_01.SetActive (true);
	}
	//ハートチョコを取る
	public void GetHeartChoco_01 ()
	{
		// Taking the heart spends the wallet (item 5) and grants item 6, saving both keys.
		heart_choco_01.SetActive (false);
		
		ItemUse (5);
		ItemGet (6,"on");
		UpscreenClose ();
		UpscreenShow ("item_chocoheart_01");
		ui.tool.BtnActionChange ("back");
		SetLookData();
		PlayerPrefs.SetString ("item5", "use");
		PlayerPrefs.SetString ("item6", "get");
	}

	
	//_________________________________________
	
	public void UseTruffleChoco_01 ()
	{
		// Uses exact comparisons, so only those two state strings count as holding item 1.
		if (item.item_state == "Item1_use" || item.item_state == "Item1_up") {
			ItemUse (1);
			
			//みっくちょこ
			chocobox_choco[3].SetActive (true);
			
			//正解確認
			if (chocobox_choco[3].activeSelf && chocobox_choco[6].activeSelf) {
				// The box counts as filled once pieces 3 and 6 are both shown, whichever was
				// placed last. Then every piece becomes tappable for sorting, and items 1 and 6
				// are saved as used.
				box_useitem.SetActive (false);
				common_box[1].SetActive (false);
				PlayerPrefs.SetString ("chocobox_chocoset", "clear");
				
				foreach (GameObject temp in chocobox_choco) {
					temp.GetComponent<Collider>().enabled = true;
				}
				PlayerPrefs.SetString ("item1", "use");
				PlayerPrefs.SetString ("item6", "use");
			}
		}
	}
	public void UseHeartChoco_01 ()
	{
		if (item.item_state.Contains ("Item6")) {
			ItemUse (6);
			
			//チェココですゆえはーと
			chocobox_choco[6].SetActive (true);
			
			// Same completion check as UseTruffleChoco_01, so filling the box in either order
			// gives the same result.
			if (chocobox_choco[3].activeSelf && chocobox_choco[6].activeSelf) {
				//正解条件クリア
				box_useitem.SetActive (false);
				common_box[1].SetActive (false);
				PlayerPrefs.SetString ("chocobox_chocoset", "clear");
				
				foreach (GameObject temp in chocobox_choco) {
					temp.GetComponent<Collider>().enabled = true;
				}
				PlayerPrefs.SetString ("item1", "use");
				PlayerPrefs.SetString ("item6", "use");
			}
		}
	}
	
	//箱チョコ並び替え
	private int chocobox_num = -1;
	
	public void ChocoBoxSort (int num)
	{
		// First tap: the piece is enlarged to 1.1 and its index stored. Second tap: the two pieces
		// swap sprite numbers and the first shrinks to 0.9, e.g. pieces showing 4 and 1 swap to 1
		// and 4. Tapping the same piece twice swaps it with itself.
		if (chocobox_num == -1) {
			chocobox_choco[num].transform.localScale = new Vector3 (1.1f, 1.1f, 1.1f);
			chocobox_num = num;
		} else {
			int now_num = chocobox_choco[chocobox_num].GetComponent<SpriteController>().GetNowSpriteNum();
			int next_num = chocobox_choco[num].GetComponent<SpriteController>().GetNowSpriteNum();
			chocobox_choco[num].GetComponent<SpriteController>().ChangeNum (now_num);
			chocobox_choco[chocobox_num].GetComponent<SpriteController>().ChangeNum (next_num);
			// Only the first-tapped piece is rescaled; -1 marks that nothing is selected.
			chocobox_choco[chocobox_num].transform.localScale = new Vector3 (0.9f, 0.9f, 0.9f);
			chocobox_num = -1;
		}
		
		
		// Runs after every tap, including the first tap of a pair, when no sprite has changed.
		ChocoBoxSortCheck ();
		
	}
	
	//それぞれの順番を文字列にして配置を確認
	private void ChocoBoxSortCheck ()
	{
		string now_position = string.Empty;
		// Each sprite number is added as decimal text, so a number of 10 or more adds more than
		// one character.
		for (int i=0;i<chocobox_choco.Length;i++) {
			int num = chocobox_choco[i].GetComponent<SpriteController>().GetNowSpriteNum();
			now_position += num;
		}
		
		
		//正解文字列と同じ場合
		if (now_position == answer_position) {
			ChocoBoxSortClear ();
		}
	}
	
	//箱チョコ正解
	private void ChocoBoxSortClear ()
	{
		// Solving locks every piece, shows the lid and saves chocobox as clear; ContinueObject
		// repeats these steps on load.
		AudioController.Play ("clear");
		foreach (GameObject temp in chocobox_choco) {
			temp.GetComponent<Collider>().enabled = false;
		}
		chocobox_top.SetActive (true);
		common_box[0].GetComponent<SpriteRenderer>().enabled = false;
		
		PlayerPrefs.SetString ("chocobox", "clear");
	}
	
	
	//星チョコを使う
	public void UseStarChoco_01 ()
	{
		if (item.item_state.Contains ("Item2")) {
			ItemUse (2);
			PlayerPrefs.SetString ("item2", "use");
			StartCoroutine (GetPot_01 ());
		}
	}
	
	/// <summary>
	/// Swaps pot sprites over three seconds, then grants item 8 and saves it, so a quit during the
	/// animation leaves item 2 used but item 8 not yet saved.
	/// </summary>
	private IEnumerator GetPot_01 ()
	{
		AudioController.Play ("stage_conro");
		ui.blocker.SetActive (true);
		ui.tool.action.obj.SetActive (false);
		
		pot_01[0].SetActive (false);
		pot_01[2].SetActive (true);
		yield return new WaitForSeconds (0.5f);
		pot_01[3].SetActive (true);
		yield return new WaitForSeconds (2.5f);
		pot_01[1].SetActive (false);
		
		ui.blocker.SetActive (false);
		ui.tool.action.obj.SetActive (true);
		
		ItemGet (8, "on");
		UpscreenShow("item_pot_01");
		SetLookData();
		PlayerPrefs.SetString ("item8", "get");
		
	}
	
	//鍋を使う
	public void UsePot_01 ()
	{
		if (item.item_state.Contains ("Item8")) {
			ItemUse (8);
			
			StartCoroutine(BalanceAnime());
			
			PlayerPrefs.SetString ("item8", "use");
		}
	}


	/// <summary>
	/// Plays the two fades two seconds apart, then removes the closed balance and its close-up,
	/// shows the keys and grants item 9.
	/// </summary>
	public IEnumerator BalanceAnime ()
	{
		ui.blocker.SetActive (true);
		ui.tool.action.obj.SetActive (false);
		
		choco_source.GetComponent<TweenAlpha>().PlayForward();
		yield return new WaitForSeconds(2f);
		balance_02.GetComponent<TweenAlpha>().PlayForward();
		yield return new WaitForSeconds(2f);
		
		//差し替え
		balance_01.SetActive(false);
		balance_close.SetActive(false);
		common_balance.enabled = false;
		
		
		// Shows every key object at once; GetKey_01 hides all of them together.
		for(int i=0;i<key_01.Length;i++){
			key_01[i].SetActive(true);
		}
		
		ui.blocker.SetActive (false);
		ui.tool.action.obj.SetActive (true);
		
		ItemGet (9, "on");
		PlayerPrefs.SetString ("item9", "get");
		PlayerPrefs.SetString ("balance", "clear");
	}
	
	//鍋を使う
	public void UsePot_02 ()
	{
		if (item.item_state.Contains ("Item9")) {
			ItemUse (9);
			StartCoroutine(ScaleChocoAnime());			
		}
	}
	
	//てんびんアニメーション
	private IEnumerator ScaleChocoAnime ()
	{
		// The second chocolate fades in over the first, and its collider is enabled only after the
		// fade so it can be taken back with ReGetPot_02.
		ui.blocker.SetActive (true);
		ui.tool.action.obj.SetActive (false);
		
		scale_choco[0].SetActive(true);
		yield return new WaitForSeconds(1f);
		scale_choco[1].SetActive(true);
		scale_choco[1].GetComponent<TweenAlpha>().PlayForward();
		yield return new WaitForSeconds(2f);
		scale_choco[0].SetActive(false);
		scale_choco[1].GetComponent<Collider>().enabled = true;
		
		ui.blocker.SetActive (false);
		ui.tool.action.obj.SetActive (true);
		
		scale_num.SetActive(true);
		// The animation ends by granting item 17, which ReGetPot_02 trades back for item 9.
		GetPot_03();
	}
	
	//鍋を取る
	public void GetPot_03 ()
	{
		ItemGet (17, "on");

	}
	//鍋を使う
	public void ReGetPot_02 ()
	{
		// Undoes ScaleChocoAnime: item 17 is swapped for item 9 and the tween is rewound so the
		// scale can be used again. Neither step writes PlayerPrefs.
		if (item.item_state.Contains ("Item17")) {
			ItemUse (17);
			ItemGet (9, "on");
			
			scale_choco[1].GetComponent<Collider>().enabled = false;
			scale_choco[1].GetComponent<TweenAlpha>().ResetToBeginning();
			scale_choco[1].SetActive(false);
			scale_num.SetActive(false);
			//ここからアプリ演出
			UpscreenShow ("item_pot_02");
			SetLookData();

		}
	}
	
	//鍵を取る
	public void GetKey_01 ()
	{
		// Hides all key objects, grants item 20 and replaces the current close-up with the key's.
		for(int i=0;i<key_01.Length;i++){
			key_01[i].SetActive(false);
		}
		ItemGet (20, "on");
		UpscreenClose ();
		UpscreenShow ("item_key_01");
		ui.tool.BtnActionChange ("back");
		SetLookData();
		PlayerPrefs.SetString ("item20", "get");
	}
	
	//鍵を使う
	public void UseKey_01 ()
	{
		if (item.item_state.Contains ("Item20")) {
			ItemUse (20);
			
			PlayerPrefs.SetString ("item20", "use");
			StartCoroutine(KeyHoleOpen ());	
		}
	}
	
	//鍵穴を開ける
	private IEnumerator KeyHoleOpen ()
	{
		// Shows the key turning for one second, then swaps in the unlocked hole. suitcase_open
		// counts this lock.
		ui.blocker.SetActive (true);
		ui.tool.action.obj.SetActive (false);
		
		up_key_hole[0].SetActive(true);
		yield return new WaitForSeconds(1f);
		AudioController.Play("stage_key");
		up_key_hole[0].SetActive(false);
		up_key_hole[1].SetActive(true);
		up_key_hole[2].GetComponent<SpriteRenderer>().enabled = false;
		yield return new WaitForSeconds(1f);
		
		// If the dial was already open this makes 2 and SuitcaseOpen takes over the blocker;
		// otherwise the blocker is lifted here.
		suitcase_open ++;
		
		if (suitcase_open == 2) {
			StartCoroutine(SuitcaseOpen());
		}else{
			ui.blocker.SetActive (false);
			ui.tool.action.obj.SetActive (true);
		}
		
		
		PlayerPrefs.SetString ("suitcase_key", "clear");
	}
	
	public void Dial_Sound ()
	{
		AudioController.Play ("stage_dial");
	}
	
	public void Dial_Btn ()
	{
		AudioController.Play ("stage_tenkey");
		StartCoroutine (Dial_Check ());
	}
	
	/// <summary>
	/// Flashes the button for 0.1 s and then hands over to suidcase_dial.ToggleCheck.
	/// </summary>
	private IEnumerator Dial_Check ()
	{
		suidcase_btn.GetComponent<SpriteRenderer>().enabled = true;
		yield return new WaitForSeconds (0.1f);
		suidcase_btn.GetComponent<SpriteRenderer>().enabled = false;
		suidcase_dial.ToggleCheck ();
	}
	
	public void Dial_Clear ()
	{
		AudioController.Play ("clear");
		// The dial is the second lock counted in suitcase_open. If the key is already used it
		// opens the suitcase, otherwise it returns to the suitcase close-up.
		suitcase_open ++;
		suidcase_btn.GetComponent<SpriteRenderer>().enabled = true;
		suidcase_dial_obj.SetActive (false);
		if (suitcase_open == 2) {
			StartCoroutine(SuitcaseOpen());
		}else{
			UpscreenClose();
			UpscreenShow("Common_Suitcase");
			SetLookData();
			ui.tool.BtnActionChange ("back");
		}

		
		
		PlayerPrefs.SetString ("suitcase_dial", "clear");
	}
	
	/// <summary>
	/// Opens the suitcase close-up, waits, removes the lock cover, then makes the lid tappable for
	/// ToggleSuitcase.
	/// </summary>
	private IEnumerator SuitcaseOpen ()
	{
		ui.blocker.SetActive (true);
		ui.tool.action.obj.SetActive (false);
		
		UpscreenClose();
		UpscreenShow("Common_Suitcase");
		SetLookData();
		ui.tool.BtnActionChange ("back");
		yield return new WaitForSeconds(1f);
		
		AudioController.Play("btn_move");
		up_suitcase[2].SetActive(false);
		yield return new WaitForSeconds(1f);
		
		// The lid's collider stays off until this point, so ToggleSuitcase can't run before both
		// locks are open.
		up_suitcase[1].GetComponent<Collider>().enabled = true;
		
		ui.blocker.SetActive (false);
		ui.tool.action.obj.SetActive (true);
	}
	
	public void ToggleSuitcase ()
	{
		AudioController.Play ("stage_frige");
		// The open view is on when the closed sprite's renderer is off, and the other way round.
		if (!up_suitcase_open.activeSelf) {
			up_suitcase[1].GetComponent<SpriteRenderer>().enabled = false;
			up_suitcase_open.SetActive (true);
		} else {
			up_suitcase[1].GetComponent<SpriteRenderer>().enabled = true;
			up_suitcase_open.SetActive (false);
		}
	}
	
	public void GetMold_01 ()
	{
		up_suitcase_mold.SetActive (false);
		
		ItemGet (11,"on");
		UpscreenShow ("item_chocomold_01");
		SetLookData();
		PlayerPrefs.SetString ("item11", "get");
	}
	
	//冷蔵庫の扉を開ける
	public void ToggleRefrige_01 ()
	{
		AudioController.Play ("stage_frige");
		if (!refrige_door_01[1].activeSelf) {
			if (refrige_door_02[1].activeSelf) {
				refrige_door_02[1].SetActive (false);
			}
			refrige_door_01[1].SetActive (true);
		} else {
			refrige_door_01[1].SetActive (false);
		}
	}
	public void ToggleRefrige_02 ()
	{
		AudioController.Play ("stage_frige");
		if (!refrige_door_02[1].activeSelf) {
			if (refrige_door_01[1].activeSelf) {
				refrige_door_01[1].SetActive (false);
			}
			refrige_door_02[1].SetActive (true);
		} else {
			refrige_door_02[1].SetActive (false);
		}
	}
	
	//チョコの型を使う
	public void UseMold_01 ()
	{
		// Spending item 11 grants item 12 at once through GetMold_02.
		if (item.item_state.Contains ("Item11")) {
			ItemUse (11);
			
			PlayerPrefs.SetString ("item11", "use");
			GetMold_02 ();
		}
	}
	
	//チョコの型
	public void GetMold_02 ()
	{
		ItemGet (12,"on");
		UpscreenShow ("item_chocomold_02");
		SetLookData();
		PlayerPrefs.SetString ("item12", "get");
	}
	
	//チョコの型を使う
	public void UseMold_02 ()
	{
		if (item.item_state.Contains ("Item12")) {
			ItemUse (12);
			// Putting the mold in the fridge starts the move count in LocationEvent. Item 12 is
			// saved as used only later, in GetMold_03.
			fridge_mold_01.SetActive (true);
		}
	}
	
	//チョコの型
	public void GetMold_03 ()
	{
		fridge_mold_01.SetActive (false);
		
		// Taking the set mold grants item 21, which GetAlphaChoco_01 turns into item 13.
		ItemGet (21,"on");
		UpscreenShow ("item_chocomold_03");
		SetLookData();
		
		PlayerPrefs.SetString ("item12", "use");
		PlayerPrefs.SetString ("item21", "get");
	}
	
	
	
	//テンキーボタンを使用
	public void GetAlphaChoco_01 ()
	{
		// Item 13 is granted before item 21 is spent, then the close-up changes and both keys are
		// saved.
		ItemGet (13,"on");
		ItemUse (21);
		UpscreenClose ();
		UpscreenShow ("item_alpha_01");
		SetLookData();
		ui.tool.BtnActionChange ("back");
		PlayerPrefs.SetString ("item21", "use");
		PlayerPrefs.SetString ("item13", "get");
	}
	
	public void UseAlphaChoco_01 ()
	{
		if (item.item_state.Contains ("Item13")) {
			ItemUse (13);
			
			PlayerPrefs.SetString ("item13", "use");
			
			btn_alpha_dummy.SetActive (false);
			
			// Using item 13 removes the dummy cover and makes every letter button tappable.
			foreach (GameObject temp in btn_alpha) {
				temp.GetComponent<Collider>().enabled = true;
			}
		}
	}	
	
	//ボタンを切り替える
	private IEnumerator ShelfInput (int btn)
	{
		// The button's collider is off during the 0.1 s flash, so a second tap can't send the same
		// letter twice.
		btn_alpha[btn].GetComponent<SpriteRenderer>().enabled = true;
		btn_alpha[btn].GetComponent<Collider>().enabled = false;
		yield return new WaitForSeconds (0.1f);
		
		btn_alpha[btn].GetComponent<SpriteRenderer>().enabled = false;
		btn_alpha[btn].GetComponent<Collider>().enabled = true;
		
		st04_tenkey.TenkeyInput (btn);
	}
	
	//棚入力クリア
	public void ShelfInputClear ()
	{
		AudioController.Play ("clear");
		// Locks the letter buttons, removes the keypad and opens the first fridge door through the
		// same hidden switch as the left shelf.
		PlayerPrefs.SetString ("shelfinput", "clear");
		foreach (GameObject temp in btn_alpha) {
			temp.GetComponent<Collider>().enabled = false;
		}
		
		st04_tenkey_obj.SetActive (false);
		// Shows the first fridge door's closed sprite, then toggles it open (closing door 2).
		refrige_door_01[0].SetActive (true);//隠し切り替わり
		ToggleRefrige_01();//隠し切り替わり
		UpscreenBack();
	}
	
	//スポンジ
	public void GetSponge_01 ()
	{
		// One pickup grants items 14 and 22, showing each close-up in turn.
		ItemGet (14,"on");
		ItemGet (22,"on");
		sponge_01.SetActive (false);
		UpscreenShow ("item_sponge_01");
		SetLookData();
		UpscreenShow ("item_berry_01");
		SetLookData();
		PlayerPrefs.SetString ("item14", "get");
		PlayerPrefs.SetString ("item22", "get");
	}
	
	//オーブンを開ける
	public void ToggleKitchenOven ()
	{
		AudioController.Play ("stage_oven");
		// The oven door toggles on the active state of kitchen_oven[1]; OvenAnimation reuses this
		// method.
		if (!kitchen_oven[1].activeSelf) {
			kitchen_oven[1].SetActive (true);
		} else {
			kitchen_oven[1].SetActive (false);
		}
	}
	
	//スポンジ
	public void UseSponge_01 ()
	{
		if (item.item_state.Contains ("Item14")) {
			ItemUse (14);
			
			
			// The sponge is activated here, but its renderer is turned on only inside the
			// animation.
			oven_sponge_01.SetActive (true);
			StartCoroutine (OvenAnimation ());
		}
	}
	
	private IEnumerator OvenAnimation ()
	{
		ui.blocker.SetActive (true);
		ui.tool.action.obj.SetActive (false);
		
		// Shows the sponge in the oven, flips the door, runs the baking view for two seconds, then
		// shows the baked sponge (oven_sponge_02) for GetSponge_02.
		kitchen_oven[0].SetActive (false);
		oven_sponge_01.GetComponent<SpriteRenderer>().enabled = true;
		yield return new WaitForSeconds (1f);
		
		// ToggleKitchenOven reads kitchen_oven[1]'s state, so how the door ends depends on whether
		// it was open when the sponge went in.
		ToggleKitchenOven ();
		kitchen_oven[2].SetActive (true);
		
		yield return new WaitForSeconds (2f);
		
		AudioController.Play ("stage_oven_finish");
		oven_sponge_01.SetActive (false);
		oven_sponge_02.SetActive (true);
		kitchen_oven[2].SetActive (false);
		kitchen_oven[0].SetActive (true);
		
		ui.blocker.SetActive (false);
		ui.tool.action.obj.SetActive (true);
	}
	
	//スポンジ
	public void GetSponge_02 ()
	{
		oven_sponge_02.SetActive (false);
		ItemGet (15,"on");
		
		UpscreenShow ("item_sponge_02");
		SetLookData();
		PlayerPrefs.SetString ("item14", "use");
		PlayerPrefs.SetString ("item15", "get");
	}
	
	//スポンジ
	public void GetSponge_16 ()
	{
		// Item 9 is needed to turn the baked sponge (15) into item 16; both inputs are spent.
		if (item.item_state.Contains ("Item9")) {
			ItemUse (9);
			ItemUse (15);
			ItemGet (16,"on");
			UpscreenClose ();
			UpscreenShow ("item_cake_01");
			SetLookData();
			ui.tool.BtnActionChange ("back");
			PlayerPrefs.SetString ("item9", "use");
			PlayerPrefs.SetString ("item15", "use");
			PlayerPrefs.SetString ("item16", "get");
		}

		
		
	}
	
	//スポンジ
	public void GetSponge_32 ()
	{
		// Item 22 is needed to turn item 16 into item 23.
		if (item.item_state.Contains("Item22")) {
			ItemUse (16);
			ItemUse (22);
			ItemGet (23,"on");
			UpscreenClose ();
			UpscreenShow ("item_cake_02");
			SetLookData();
			ui.tool.BtnActionChange ("back");
			PlayerPrefs.SetString ("item16", "use");
			PlayerPrefs.SetString ("item22", "use");
			PlayerPrefs.SetString ("item23", "get");
		}

		
		
	}
	
	//ケーキを使う
	public void UseSponge_03 ()
	{
		if (item.item_state.Contains ("Item23")) {
			ItemUse (23);
			AudioController.Play ("stage_dish");
			PlayerPrefs.SetString ("item23", "use");
			PlayerPrefs.SetString ("bear_cake", "clear");
			// Swaps the bear's sprites to the fed state; ContinueObject repeats these three steps
			// for bear_cake.
			bear_sponge_03[0].GetComponent<SpriteRenderer>().enabled = false;
			bear_sponge_03[1].SetActive (false);
			bear_sponge_03[2].SetActive (true);
			
		}
	}
	
	//ナプキンを使う
	public void UetNapkin_01 ()
	{
		// Spends item 4 if it is in the state string and saves it as used.
		if (item.item_state.Contains ("Item4")) {
			ItemUse (4);
			PlayerPrefs.SetString ("item4", "use");
		}
	}
	
	//クマさんのお口のチョコを取る
	public void GetPieceChoco_02 ()
	{
		ItemGet (19,"on");
		UpscreenShow ("item_usb_02");
		SetLookData();
		// The spot becomes untappable and shows its sprite, the state ContinueItem restores for
		// item 19.
		bear_up_usb.GetComponent<Collider>().enabled = false;
		bear_up_usb.GetComponent<SpriteRenderer>().enabled = true;
		PlayerPrefs.SetString ("item19", "get");
	}
	
	//USBを使う
	public void UsePieceChoco_02 ()
	{
		if (item.item_state.Contains ("Item19")) {
			ItemUse (19);
			PlayerPrefs.SetString ("item19", "use");
			UpscreenShow ("item_usb_02");
			SetLookData();
		}
	}

	//レジ画面
	private void ScreenChocoInput (int num)
	{
		// The tapped chocolate shows as pressed until ErrorAnime resets all buttons; a correct
		// code leaves them pressed.
		screen_choco_off [num].SetActive (true);
		screen_choco_on [num].SetActive (false);
		
		st05_tenkey.TenkeyInput (num);
	}

	//クリア
	public void ScreenChocoClear ()
	{
		AudioController.Play ("clear");
		StartCoroutine (ClearAnime ());
	}

	private IEnumerator ClearAnime ()
	{
		// Shows the clear sign for two seconds, swaps the register sprites, opens the register
		// close-up and, one second later, the open drawer.
		ui.blocker.SetActive (true);
		ui.tool.action.obj.SetActive (false);
		clear_sign.SetActive(true);
		yield return new WaitForSeconds (2f);
		clear_sign.SetActive(false);
		kitchen_register[0].SetActive(false);
		kitchen_register[1].SetActive(true);
		
		UpscreenClose();
		UpscreenShow("Common_Register_02");
		SetLookData();
		ui.tool.BtnActionChange ("back");
		
		yield return new WaitForSeconds (1f);
		AudioController.Play("stage_rezi");
		up_register_open.SetActive(true);
		
		ui.blocker.SetActive (false);
		ui.tool.action.obj.SetActive (true);
		// Item 19 is saved as used only here, after the register opens, and not when the USB is
		// inserted.
		PlayerPrefs.SetString ("item19", "use");
		PlayerPrefs.SetString ("register_clear", "clear");
	}

	public void ScreenChocoError ()
	{
		StartCoroutine (ErrorAnime ());
	}

	private IEnumerator ErrorAnime ()
	{
		ui.blocker.SetActive (true);
		ui.tool.action.obj.SetActive (false);
		error_sign.SetActive(true);
		yield return new WaitForSeconds (2f);
		error_sign.SetActive(false);
		ui.blocker.SetActive (false);
		ui.tool.action.obj.SetActive (true);
		// Both arrays are read with the same index, so screen_choco_off must have at least as many
		// entries as screen_choco_on.
		for (int i=0;i<screen_choco_on.Length;i++) {
			screen_choco_off[i].SetActive (false);
			screen_choco_on[i].SetActive (true);
		}
	}


	//USBを使う
	public void UseUsb_01 ()
	{
		if (item.item_state.Contains ("Item19")) {
			// The item is spent inside USBAnimation, after the blocker is raised.
			StartCoroutine (USBAnimation ());
		}
	}

	//USBアニメーション
	private IEnumerator USBAnimation ()
	{
		ui.blocker.SetActive (true);
		ui.tool.action.obj.SetActive (false);
		// The inserted USB shows and becomes untappable; one second later the register screen
		// appears and accepts input.
		ItemUse (19);
		up_usb.GetComponent<SpriteRenderer>().enabled = true;
		up_usb.GetComponent<Collider>().enabled = false;
		yield return new WaitForSeconds (1f);
		register_screen.SetActive (true);
		ui.blocker.SetActive (false);
		ui.tool.action.obj.SetActive (true);
	}


	//レジを閉めるの鍵を取る
	public void GetKey_02 ()
	{
		// Grants item 24 and hides the key in the open register.
		ItemGet (24,"on");
		up_doorkey.SetActive (false);
		UpscreenShow ("item_key_02");
		SetLookData();
		
		PlayerPrefs.SetString ("item24", "get");
		PlayerPrefs.SetString ("item4", "use");
	}
	//5番レジの鍵を使う
	public void Ending ()
	{
		if (item.item_state.Contains ("Item24")) {
			ItemUse (24);
			PlayerPrefs.SetString ("item24", "use");
			StartCoroutine (EndingAnimation ());
		}
	}
	private IEnumerator EndingAnimation ()
	{
		// Hides the banners and every toolbar and blocks the screen, so nothing can be tapped
		// during the ending.
		AdManager.Instance.BannerHide("上段バナー");
		AdManager.Instance.BannerHide("下段バナー");
		
		ui.tool.top.obj.SetActive (false);
		ui.tool.bottom.obj.SetActive (false);
		ui.tool.move.obj.SetActive (false);
		ui.tool.action.obj.SetActive (false);
		screen.blocker.SetActive (true);
		
		ending.SetActive(true);
		yield return new WaitForSeconds(1f);
		
		ending_sprite[0].GetComponent<TweenAlpha>().PlayForward();
		yield return new WaitForSeconds(1.5f);
		ending_sprite[1].GetComponent<TweenAlpha>().PlayForward();
		yield return new WaitForSeconds(1.5f);
		ending_sprite[2].GetComponent<TweenAlpha>().PlayForward();
		yield return new WaitForSeconds(1.5f);
		
		// Waits for the clearstage log (value 1) to be sent before the scene changes.
		yield return StartCoroutine (ActTransmission.DataTransmission.LogToServer (
			false,
			new ActTransmission.PostData("clearstage",1)));
		
		// Started without yield, so this coroutine ends while the scene change goes on.
		StartCoroutine( SceneMove ("Result"));
	}

	//問題１
	//_________________________________________

	//アクション
	public void ContinueObject ()
	{
		//蛇口を捻る
		if (PlayerPrefs.GetString ("faucet_01", string.Empty) == "clear") {
			// Each block below rebuilds the end state of one solved puzzle from its PlayerPrefs
			// key, without sounds or animations.
			common_fauset.enabled = false;
			fauset_close.SetActive (false);
			fauset_handle.SetActive (true);
		}
		//チョコなしのテンキー
		if (PlayerPrefs.GetString ("btnchoco_01", string.Empty) == "clear") {
			st02_tenkey_obj.SetActive (false);
			shelfleft_door_02[0].SetActive (true);
		}

		//チョコボックスの正解処理
		if (PlayerPrefs.GetString ("chocobox_chocoset", string.Empty) == "clear") {
			// Shows pieces 3 and 6 and makes every piece tappable, as on solving the box set. The
			// chocobox block then locks them again if sorting was solved too.
			box_useitem.SetActive (false);
			chocobox_choco[3].SetActive (true);
			chocobox_choco[6].SetActive (true);
			common_box[1].SetActive (false);
			
			foreach (GameObject temp in chocobox_choco) {
				temp.GetComponent<Collider>().enabled = true;
			}
		}
		if (PlayerPrefs.GetString ("chocobox", string.Empty) == "clear") {
			foreach (GameObject temp in chocobox_choco) {
				temp.GetComponent<Collider>().enabled = false;
			}
			chocobox_top.SetActive (true);
			common_box[0].GetComponent<SpriteRenderer>().enabled = false;
		}

		if (PlayerPrefs.GetString ("balance", string.Empty) == "clear") {
			// Puts the balance in its end state without the tweens: balance_02 is set straight to
			// opaque white, and the keys are shown.
			balance_02.GetComponent<SpriteRenderer>().color = Color.white;
			balance_01.SetActive(false);
			balance_close.SetActive(false);
			common_balance.enabled = false;
			for(int i=0;i<key_01.Length;i++){
				key_01[i].SetActive(true);
			}
		}


		if (PlayerPrefs.GetString ("suitcase_key", string.Empty) == "clear") {
			up_key_hole[0].SetActive(false);
			up_key_hole[1].SetActive(true);
			up_key_hole[2].GetComponent<SpriteRenderer>().enabled = false;
			// Each solved lock adds one here, so the check for 2 below gives the same open state
			// that SuitcaseOpen would have.
			suitcase_open++;
		}
		
		if (PlayerPrefs.GetString ("suitcase_dial", string.Empty) == "clear") {
			suidcase_btn.GetComponent<SpriteRenderer>().enabled = true;
			for (int i=0;i<up_suitcase_dial.Length;i++) {
				up_suitcase_dial[i].enabled = false;
			}
			suidcase_dial_obj.SetActive (false);
			suitcase_open++;
		}
		
		
		// Both locks open: the lid becomes tappable and the lock cover is removed.
		if (suitcase_open == 2) {
			up_suitcase[1].GetComponent<Collider>().enabled = true;
			up_suitcase[2].SetActive (false);
		}

		//棚入力クリア
		if (PlayerPrefs.GetString ("shelfinput", string.Empty) == "clear") {
			foreach (GameObject temp in btn_alpha) {
				temp.GetComponent<Collider>().enabled = false;
			}
			
			st04_tenkey_obj.SetActive (false);
			// Leaves the first fridge door's closed sprite showing without opening it, as
			// ShelfInputClear's hidden switch does before its toggle.
			refrige_door_01[0].SetActive (true);//隠し切り替わり
		}
		
		if (PlayerPrefs.GetString ("bear_cake", string.Empty) == "clear") {
			
			bear_sponge_03[0].GetComponent<SpriteRenderer>().enabled = false;
			bear_sponge_03[1].SetActive (false);
			bear_sponge_03[2].SetActive (true);
		}
		
		if (PlayerPrefs.GetString ("register_clear", string.Empty) == "clear") {
			kitchen_register[0].SetActive(false);
			kitchen_register[1].SetActive(true);
			up_register_open.SetActive(true);
		}

	}



	public void ContinueItem ()
	{
		
		// Covers keys item1 to item24; both ends are included.
		int count = 24;
		
		for (int i=1;i<=count;i++) {
		
			string str = "item"+i;
			
			//置き換わるアイテム
			//取得していた場合
			if (PlayerPrefs.GetString (str, string.Empty) == "get") {
				// Only items still held ("get") go back into the inventory, with "off" in place of
				// the "on" used at pickup. Used items aren't added back.
				ItemGet (i, "off");
			}
			
			//置換しないアイテムで取得した場合
			if (PlayerPrefs.GetString (str, string.Empty) == "get"
			    || PlayerPrefs.GetString (str, string.Empty) == "use"
			) {
				// For items either held or used, the pickup in the scene is removed. Numbers
				// without a case, such as 7, 9, 12 and 16, have no pickup restored here.
				switch (i) {
				
				case 1:
					truffle_choco_01.SetActive (false);
					break;
				case 2:
				
					foreach (GameObject temp in star_choco_01) {
						temp.SetActive (false);
					}
					up_dish.SetActive (true);
					break;
				case 3:
					faucet_01.SetActive (false);
					break;
				case 4:
					napkin_01.SetActive (false);
					break;
				case 5:
					board_choco_01.SetActive (false);
					break;
				case 6:
					heart_choco_01.SetActive (false);
					break;
				case 8:
					pot_01[0].SetActive (false);
					pot_01[1].SetActive (false);
					break;
				case 11:
					up_suitcase_mold.SetActive (false);
					break;
				case 13:
					btn_alpha_dummy.SetActive (false);
			
					foreach (GameObject temp in btn_alpha) {
					temp.GetComponent<Collider>().enabled = true;
					}
					break;
				case 14:
					sponge_01.SetActive (false);
					break;
				case 15:
					oven_sponge_02.SetActive (false);
					break;
				case 19:
					bear_up_usb.GetComponent<Collider>().enabled = false;
					bear_up_usb.GetComponent<SpriteRenderer>().enabled = true;
					break;
				case 20:
					for(int num=0;num<key_01.Length;num++){
						key_01[num].SetActive(false);
					}
					break;
				case 24:
					up_doorkey.SetActive (false);
					break;

				default:
					break;
				}
			}
		}
		
		
	}

}
