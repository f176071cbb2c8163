/*
 * Runs the per-frame stage flow on top of GameEngine. Awake builds the shared state and then calls
 * the StageInit hook. In stage scenes, Start sets up the screen, close-up, UI and item managers
 * and moves to the first screen. Each click is raycast in 3D and tested as a 2D point, and hits go
 * to Gimmic, which opens a close-up with a matching name. StageUpdate, LocationEvent and the
 * button actions are empty hooks.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public partial class GameManager : GameEngine
{
	//****************************
	//****************************
	//******** インスペクタ ********
	//****************************
	//****************************
	//****************
	//* 共通システム *
	//****************
	public Common commons;


	//*****************
	//*****************
	//******* 初期化 ******
	//*****************
	//*****************
	public override void Awake()
	{
		base.Awake();

		StageInit();
	}

	public virtual void StageInit()
	{
	}

	protected virtual IEnumerator Start()
	{
		if (stage_num != -1)
		{
			// The managers are set up before StartLocationSet, because ScreenMove uses the centre
			// position and index that InitScreen sets.
			screen.InitScreen();
			up_screen.InitUpscreen();
			ui.InitUI();
			item.InitItem();

			ui.tool.top.obj.SetActive(false);
			ui.tool.bottom.obj.SetActive(false);

			StartLocationSet(stage_num);
		}

		yield return new WaitForSeconds(1f);
	}


	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			// One click can reach Gimmic twice: once for a 3D hit from the main camera and once
			// for a 2D collider under the UI camera.
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit _hit = new RaycastHit();
			if (Physics.Raycast(ray, out _hit, Mathf.Infinity))
			{
				Gimmic(_hit.transform);
			}

			Camera UI_cam = ui_camera.GetComponent<Camera>();
			Vector3 tap_pos = UI_cam.ScreenToWorldPoint(Input.mousePosition);
			Collider2D coll = Physics2D.OverlapPoint(tap_pos);

			if (coll)
			{
				Gimmic(null, coll.transform);
			}
		}
		StageUpdate();
	}

	//****************
	//* 各ステージ設定 *
	//****************
	protected virtual void StageUpdate()
	{
	}

	//***************
	//* 全体・汎用 *
	//**************
	protected virtual void Gimmic(Transform obj3d = null, Transform obj2d = null)
	{
		var tmp_3d = string.Empty;
		var tmp_2d = string.Empty;

		if (obj3d != null)
		{
			tmp_3d = obj3d.name;
			// Matching is by object name against the close-up children; the loop does not stop at
			// a match, so every child with that name runs the sequence.
			for (int i = 0; i < up_screen.objects.Count; i++)
			{
				if (up_screen.objects[i].transform.name == tmp_3d)
				{
					AudioController.Play("upscreen");
					UpscreenShow(tmp_3d);
					SetLookData();
					ui.tool.BtnActionChange("back");
					// UpscreenInvoke keeps the close-up's blocker on for 0.1 seconds after it
					// opens.
					StartCoroutine(UpscreenInvoke());
				}
			}
		}

		if (obj2d != null)
		{
			tmp_2d = obj2d.name;
		}
	}


	IEnumerator UpscreenInvoke()
	{
		up_screen.blocker.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		up_screen.blocker.SetActive(false);

	}

	//****************
	//* ステージ内移動 *
	//****************
	void StartLocationSet(int screen_num)
	{
		// Always starts on Screen_00, whatever number is passed.
		LocationMove("Screen_00");
	}

	public void LocationMove(string location_name)
	{
		int stagenum = screen.now_staget;
		// "left" steps the index up and wraps 3 to 0, "right" steps it down and wraps 0 to 3, and
		// any other value is taken as a screen name. Example: on screen 3, left goes to Screen_00;
		// on screen 1, right also goes to Screen_00.
		if (location_name == "left")
		{
			if (stagenum == 3)
			{
				screen.ScreenMove("Screen_00");
			}
			else
			{
				screen.ScreenMove("Screen_0" + (stagenum + 1));
			}
		}
		else if (location_name == "right")
		{
			if (stagenum == 0)
			{
				screen.ScreenMove("Screen_03");
			}
			else
			{
				screen.ScreenMove("Screen_0" + (stagenum - 1));
			}
		}
		else
		{
			screen.ScreenMove(location_name);
		}
		// LocationEvent receives the index read before the move, while BtnMoveChange gets the new
		// one.
		LocationEvent(stagenum);
		ui.tool.BtnMoveChange(screen.now_staget);
	}

	public virtual void LocationEvent(int screen_num)
	{
	}

	//*************
	//* ボタン処理 *
	//*************
	public virtual void TapBtnAction()
	{
		// The base version does nothing for any text_gimmic value.
		switch (ui.text.text_gimmic)
		{
			case "test":
				break;
			default:
				break;
		}
	}

	public virtual void BackBtnAction()
	{
	}

	//****************
	//* バックグラウンド再開時記憶処理 *
	//****************
	void OnApplicationPause(bool Pause)
	{
		// Acts only when AdInterstitial.IsAd is true. Resuming in a stage scene shows a
		// full-screen ad and unpauses audio; moving to the background pauses audio in any scene.
		if (AdInterstitial.IsAd == true)
		{
			//--- バックグラウンドから再開した時
			if (Pause == false)
			{
				if (stage_num != -1)
				{
					Singleton<AdInterstitial>.Instance.FullScreenAdShow();
					if (AudioController.Instance != null)
					{
						AudioController.UnpauseAll();
					}
				}
			}
			//--- バックグラウンドに移行した時
			else
			{
				if (AudioController.Instance != null)
				{
					AudioController.PauseAll();
				}
			}
		}
	}

	//***************
	//* 日時記録保存 *
	//***************
	void GetDayTime()
	{
		// 現在日時を取得
		DateTime now = DateTime.Now;
		// 現在月日
		string today = string.Empty + now.Month + now.Day;
		// 現在時間
		string time = string.Empty + now.Hour + now.Minute + now.Second;

		// 日時を記憶
		PlayerPrefs.SetString("LastDate", today);
		// The numbers are joined without padding or separators, so month 3, day 5 gives "35" and
		// 9:07:03 gives "973".
		PlayerPrefs.SetString("LastTime", time);
	}
}
