/*
 * Tracks the inventory slots. Each box in item_box has a sprite, a selection highlight and an
 * entry in box_state that holds the item id in that slot, or -1 when the slot is empty. InitItem
 * must run first to build these parallel lists from each box's UseItem and ItemSelect children.
 * ItemEnable fills the first empty slot and ItemDisable empties the slot holding an id.
 * ChangeItemState keeps item_state and pre_item_state, the held item and its slot, in step with
 * the highlights.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemManager : MonoBehaviour
{
	//*****************************
	//*****************************
	//******** インスペクタ ********
	//*****************************
	//*****************************
	public ItemSetting item_setting;
	public List<GameObject> item_box = new List<GameObject>();
	
	
	//*****************************
	//*****************************
	//******** プロパティ ********
	//*****************************
	//*****************************
	public List<UISprite> item_sprite
	{
		get;
		set;
	}

	List<GameObject> item_select
	{
		get;
		set;
	}

	public List<int> box_state
	{
		get;
		set;
	}

	/// <summary>
	/// Slot of the held item, -1 when nothing is held.
	/// </summary>
	int pre_item_state = -1;
	/// <summary>
	/// Empty, or Item&lt;id&gt;_use or Item&lt;id&gt;_up for the held item; GameEngine checks for
	/// the _up form to open an item close-up.
	/// </summary>
	public string item_state;


	//*******************
	//*******************
	//******* 実行  ******
	//*******************
	//*******************
	public void InitItem()
	{
		item_sprite = new List<UISprite>();
		item_select = new List<GameObject>();
		box_state = new List<int>();

		for (int i = 0; i < item_box.Count; i++)
		{
			var sprite = item_box[i].transform.Find("UseItem").GetComponent<UISprite>();
			var select = item_box[i].transform.Find("ItemSelect").gameObject;

			item_sprite.Add(sprite);
			item_select.Add(select);
			box_state.Add(-1);
			item_sprite[i].enabled = false;
			item_box[i].GetComponent<Collider2D>().enabled = false;
		}
	}

	//****************
	//* アイテム取得 *
	//****************
	public void ItemEnable(int item_num, string use = "on")
	{
		for (int i = 0; i < item_sprite.Count; i++)
		{
			// A slot counts as free when its sprite is disabled; if no slot is free nothing
			// changes and a message is logged.
			if (item_sprite[i].enabled == false)
			{
				string tmp_name = item_setting.data[item_num].sprite_name;
				box_state[i] = item_num;
				item_sprite[i].spriteName = tmp_name;
				item_sprite[i].enabled = true;
				item_box[i].GetComponent<Collider2D>().enabled = true;
				// With "on", the new item becomes the held one at once.
				if (use == "on")
				{
					ChangeItemState(i, "use");
				}
				return;
			}
		}
		Debug.Log("その番号のアイテムはデータに存在しません");
	}

	//************
	//* アイテム削除 *
	//************
	public void ItemDisable(int item_num)
	{
		for (int i = 0; i < box_state.Count; i++)
		{
			// Only the first slot holding the id is emptied.
			if (box_state[i] == item_num)
			{
				// Runs before box_state is reset, because ChangeItemState reads the slot's item. Only
				// the held item's slot drops the selection.
				if (pre_item_state == i)
				{
					ChangeItemState(i, "none");
				}
				box_state[i] = -1;
				item_sprite[i].enabled = false;
				item_box[i].GetComponent<Collider2D>().enabled = false;
				return;
			}
		}
		Debug.Log("その番号のアイテムはボックスに存在しません");
	}

	//****************
	//* アイテム選択外観処理*
	//****************
	public void ChangeItemState(int box_num, string state = "")
	{
		// The slot must hold an item, because its id from box_state indexes item_setting.data.
		var tmp_name = item_setting.data[box_state[box_num]].sprite_name;

		// Every highlight is switched off first, so at most one slot is lit after any call.
		for (int i = 0; i < item_select.Count; i++)
		{
			item_select[i].SetActive(false);
		}

		// 選択外
		if (state == "none")
		{
			item_state = string.Empty;
			pre_item_state = -1;
		}
		// 使用中
		else if (state == "use")
		{
			item_state = "Item" + box_state[box_num] + "_use";
			item_select[box_num].SetActive(true);
			pre_item_state = box_num;
		}
		// アップ使用中
		else if (state == "up")
		{
			item_state = "Item" + box_state[box_num] + "_up";
			item_select[box_num].SetActive(true);
			pre_item_state = box_num;
		}
		// スロットタップした場合
		else if (pre_item_state != box_num)
		{
			item_state = "Item" + box_state[box_num] + "_use";
			item_select[box_num].SetActive(true);
			pre_item_state = box_num;
		}
		// アップ使用中 && アイテムと同一スロットタップ
		else if (pre_item_state == box_num && item_state == "Item" + box_state[box_num] + "_up")
		{
			item_state = string.Empty;
			pre_item_state = -1;
		}
		// アイテム選択中 && アイテムと同一スロットタップ
		else if (pre_item_state == box_num)
		{
			item_state = "Item" + box_state[box_num] + "_up";
			item_select[box_num].SetActive(true);
			pre_item_state = box_num;
		}	
	}


	//**************
	//* アイテム全リセット *
	//**************
	public void ItemAllReset()
	{
		// Empties every slot and drops the hold without reading any item data.
		item_state = string.Empty;
		pre_item_state = -1;
		for (int i = 0; i < item_select.Count; i++)
		{
			item_select[i].SetActive(false);
		}
		for (int i = 0; i < box_state.Count; i++)
		{	
			box_state[i] = -1;
			item_sprite[i].enabled = false;
			item_box[i].GetComponent<Collider2D>().enabled = false;
		}
	}
}
