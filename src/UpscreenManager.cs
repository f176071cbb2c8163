/*
 * Shows close-up views by moving child objects. Every child returned by UpscreenSet's lookup,
 * except Blocker, is listed with its starting position; showing one moves it to this object's x
 * and y, and hiding it moves it back. now_up holds the name of the close-up on view, or empty for
 * none, and GameEngine uses it to choose banners and item behaviour. InitUpscreen must run before
 * Show or Close.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpscreenManager : MonoBehaviour
{
	//*****************************
	//*****************************
	//******* インスペクター *******
	//*****************************
	//*****************************
	public GameObject blocker;

	//************
	//*アタッチ名 *
	//************
	public List<GameObject> objects = new List<GameObject>();
	public List<Vector3> positions = new List<Vector3>();

	//*******************
	//*******************
	//******* 初期化 ******
	//*******************
	//*******************

	public string now_up
	{
		get;
		private set;
	}

	public string prev_up
	{
		get;
		private set;
	}

	public void InitUpscreen()
	{
		now_up = string.Empty;
		UpscreenSet();
	}

	//*****************************
	//*****************************
	//******* アップ演出表示 *******
	//*****************************
	//*****************************
	public void Show(string upscreen_name)
	{
		// Showing while another close-up is open first moves that one back to its stored position
		// and keeps its name in prev_up.
		if (now_up == string.Empty)
		{
			UpscreenEnable(upscreen_name);
		}
		else
		{
			prev_up = now_up;
			UpscreenDisable(prev_up);
			UpscreenEnable(upscreen_name);
		}

		now_up = upscreen_name;
	}

	//*****************************
	//*******************       *******
	//******* アップ演出閉じる *******
	//*******************       *******
	//*****************************
	public void Close()
	{
		for (int i = 0; i < objects.Count; i++)
		{
			// Moves every child back, not just the current one, and clears both names.
			objects[i].transform.position = positions[i];
		}

		now_up = string.Empty;
		prev_up = string.Empty;
	}

	//*****************************
	//*****************************
	//*** アップ演出処理・サブ系 ***
	//*****************************
	//*****************************
	void UpscreenEnable(string screen_name)
	{
		var center_pos_x = this.gameObject.transform.position.x;
		var center_pos_y = this.gameObject.transform.position.y;

		for (int i = 0; i < objects.Count; i++)
		{
			if (screen_name == objects[i].transform.name)
			{
				// Keeps the child's own z so its depth is unchanged; only the first child with the
				// name moves, and an unknown name moves nothing.
				var iz = objects[i].transform.position.z;
				objects[i].transform.position = new Vector3(center_pos_x, center_pos_y, iz);
				break;
			}
		}
	}

	void UpscreenDisable(string screen_name)
	{
		for (int i = 0; i < objects.Count; i++)
		{
			if (screen_name == objects[i].transform.name)
			{
				objects[i].transform.position = positions[i];
				break;
			}
		}
	}


	//*********************
	//*********************
	//**** アップ演出画面 ***
	//*********************
	//*********************
	public void UpscreenSet()
	{
		// objects[i] and positions[i] are added together, so the same index pairs a close-up with
		// its home position.
		var tmp_child = this.gameObject.transform.GetChildrenWithoutGrandchildren<Transform>();

		for (int i = 0; i < tmp_child.Count; i++)
		{
			if (tmp_child[i].name == "Blocker")
			{
				blocker = tmp_child[i].gameObject;
				continue;
			}
			objects.Add(tmp_child[i].gameObject);
			positions.Add(tmp_child[i].position);
		}
	}
}
