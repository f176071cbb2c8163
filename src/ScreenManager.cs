/*
 * Switches between the stage's screens by swapping positions: the screen to show is moved to the
 * centre recorded at init, and the screen it replaces takes its old place. now_staget and
 * prev_staget are indexes into screen_set. InitScreen must run before any move.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScreenManager : MonoBehaviour
{
	//****************************
	//****************************
	//******** インスペクタ ********
	//****************************
	//****************************
	public List<GameObject> screen_set;
	public List<string> screen_name;
	public GameObject blocker;

	//*************************
	//*************************
	//******** プロパティ ********
	//*************************
	//*************************
	Vector3 center_pos
	{
		get;
		set;
	}
	public int now_staget
	{
		get;
		set;
	}
	public int prev_staget
	{
		get;
		set;
	}

	//*****************
	//****************
	//******* 初期化 ******
	//****************
	//*****************
	public void InitScreen()
	{
		// The first screen's starting position is used as the centre, so screen 0 is the one on
		// view at start.
		center_pos = screen_set[0].transform.localPosition;
		now_staget = 0;
	}

	//****************
	//* 画像切り替え処理 *
	//****************

	public void ScreenMove(string stagename)
	{
		// Names Screen_00 to Screen_15 select indexes 0 to 15; any other name leaves both indexes
		// as they were.
		switch (stagename)
		{
			case "Screen_00":
				prev_staget = now_staget;
				now_staget = 0;
				break;
			case "Screen_01":
				prev_staget = now_staget;
				now_staget = 1;
				break;
			case "Screen_02":
				prev_staget = now_staget;
				now_staget = 2;
				break;
			case "Screen_03":
				prev_staget = now_staget;
				now_staget = 3;
				break;
			case "Screen_04":
				prev_staget = now_staget;
				now_staget = 4;
				break;
			case "Screen_05":
				prev_staget = now_staget;
				now_staget = 5;
				break;
			case "Screen_06":
				prev_staget = now_staget;
				now_staget = 6;
				break;
			case "Screen_07":
				prev_staget = now_staget;
				now_staget = 7;
				break;
			case "Screen_08":
				prev_staget = now_staget;
				now_staget = 8;
				break;
			case "Screen_09":
				prev_staget = now_staget;
				now_staget = 9;
				break;
			case "Screen_10":
				prev_staget = now_staget;
				now_staget = 10;
				break;
			case "Screen_11":
				prev_staget = now_staget;
				now_staget = 11;
				break;
			case "Screen_12":
				prev_staget = now_staget;
				now_staget = 12;
				break;
			case "Screen_13":
				prev_staget = now_staget;
				now_staget = 13;
				break;
			case "Screen_14":
				prev_staget = now_staget;
				now_staget = 14;
				break;
			case "Screen_15":
				prev_staget = now_staget;
				now_staget = 15;
				break;
			default:
				break;
		}

		var tmp_now_pos = screen_set[now_staget].transform.localPosition;

		// Example: showing Screen_02 from screen 0 puts screen 0 where screen 2 was and screen 2
		// at the centre. Moving to the screen already shown copies its position onto itself and
		// then centres it again.
		screen_set[prev_staget].transform.localPosition = tmp_now_pos;
		screen_set[now_staget].transform.localPosition = center_pos;
	}


}
