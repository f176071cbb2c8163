/*
 * Exercises the stage 1 item bar through Manager01 and the ui handlers. Getting an item writes its
 * number into box_state and selects it. Taps on a slot cycle item_state between the use and zoom
 * states, and using the item sets its slot to -1. Each test loads a fresh stage and checks side
 * effects in the shared Output log and in PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class ItemTests : StageTest
{
	[Fact]
	public void A_got_item_fills_a_slot_a_second_tap_zooms_it_and_use_empties_the_slot()
	{
		var game = Load<Manager01>("Stage01");
		var slot = game.item.item_box[0];

		// Item 1 goes into the first free slot, index 0, and is selected at once, so item_state
		// reads Item1_use without any tap.
		Call("Manager01", "GetTruffleChoco_01");
		Assert.Contains("sound: item_get", Output);
		Assert.Equal(1, game.item.box_state[0]);
		Assert.Equal("item_truffle_01", game.item.item_sprite[0].spriteName);
		Assert.True(game.item.item_sprite[0].enabled && slot.GetComponent<Collider2D>().enabled);
		Assert.Equal("Item1_use", game.item.item_state);
		Assert.True(slot.transform.Find("ItemSelect").gameObject.activeSelf);
		Call("ui", "BtnClose");

		// On a selected slot, the first tap zooms to the item view, the second clears the
		// selection and removes the marker, and a third selects it again.
		Call("ui", "BtnItemSelect", "item.item_box_0");
		Assert.Equal("Item1_up", game.item.item_state);
		Assert.Equal("item_truffle_01", game.up_screen.now_up);
		Assert.True(game.ui.tool.action.btn_back.activeSelf);
		Call("ui", "BtnItemSelect", "item.item_box_0");
		Assert.Equal(string.Empty, game.item.item_state);
		Assert.False(slot.transform.Find("ItemSelect").gameObject.activeSelf);
		Call("ui", "BtnItemSelect", "item.item_box_0");
		Assert.Equal("Item1_use", game.item.item_state);

		// After use the slot holds -1, its sprite and collider are off, and the chocolate appears
		// placed in the box.
		Call("Manager01", "UseTruffleChoco_01");
		Assert.Equal(-1, game.item.box_state[0]);
		Assert.False(game.item.item_sprite[0].enabled || slot.GetComponent<Collider2D>().enabled);
		Assert.True(game.chocobox_choco[3].activeSelf);
	}

	[Fact]
	public void Selection_moves_between_slots_and_a_full_inventory_takes_no_more()
	{
		var game = Load<Manager01>("Stage01");
		// Passing "off" fills slots 0 to 7 without selecting any of them, so item_state stays
		// empty.
		for (int i = 1; i <= 8; i++)
		{
			game.ItemGet(i, "off");
		}
		Assert.Equal(string.Empty, game.item.item_state);

		// With every slot taken, item 9 is not stored anywhere, and the test expects the logged
		// message shown here.
		game.ItemGet(9);
		Assert.DoesNotContain(9, game.item.box_state);
		Assert.Contains("その番号のアイテムはデータに存在しません", Output);

		// Selecting slot 5 after slot 2 moves the highlight, and slot 2 loses its ItemSelect
		// marker.
		Call("ui", "BtnItemSelect", "item.item_box_2");
		Call("ui", "BtnItemSelect", "item.item_box_5");
		Assert.Equal("Item6_use", game.item.item_state);
		Assert.False(game.item.item_box[2].transform.Find("ItemSelect").gameObject.activeSelf);

		// Item 20 is not in the bar, so ItemUse only logs. Using item 3 then frees index 2, and
		// the next get reuses that slot.
		game.ItemUse(20);
		Assert.Contains("その番号のアイテムはボックスに存在しません", Output);
		game.ItemUse(3);
		game.ItemGet(9, "off");
		Assert.Equal(9, game.item.box_state[2]);
	}

	[Fact]
	public void Item_handlers_act_only_while_their_item_is_held()
	{
		var game = Load<Manager01>("Stage01");
		Call("Manager01", "GetNapkin_01");
		Call("Manager01", "GetPieceChoco_02");

		// Item 4 is held but not selected, so the napkin handler does nothing: the item stays and
		// the dirt collider stays off.
		Call("Manager01", "UetNapkin_01");
		Assert.Contains(4, game.item.box_state);
		Assert.False(game.bear_up_dirt.GetComponent<Collider>().enabled);

		// The piece handler needs no selection here. It removes item 19 and saves item19 as use.
		Call("Manager01", "UsePieceChoco_02");
		Assert.DoesNotContain(19, game.item.box_state);
		Assert.Equal("use", PlayerPrefs.GetString("item19"));

		// Selecting item 4 enables the dirt collider, and only then does the napkin handler
		// consume the item and save it as use.
		Select(game, 4);
		Assert.True(game.bear_up_dirt.GetComponent<Collider>().enabled);
		Call("Manager01", "UetNapkin_01");
		Assert.DoesNotContain(4, game.item.box_state);
		Assert.Equal("use", PlayerPrefs.GetString("item4"));
	}
}
