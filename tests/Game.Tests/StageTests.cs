/*
 * Drives Stage01 and Stage04 through Load, Call, Tap and Wait, checking the shared Output log,
 * PlayerPrefs and EngineLoop.Exceptions. The tests cover the starting state, view movement, the
 * zoom view history, scene changes after fades, saving and reporting a stage clear, pause
 * handling, and restoring saved progress. They also include a full play of stage 1. The Wait
 * lengths bound how long each fade or animation may take before the next assertion.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StageTests : StageTest
{
	[Fact]
	public void Stage01_starts_faded_in_with_toolbars_and_banners()
	{
		var game = Load<Manager01>("Stage01");

		// A fresh load starts on view 0 with the fade fully clear, all three toolbars shown, the
		// top toolbar opaque, and both banners up.
		Assert.Equal(1, GameEngine.stage_num);
		Assert.Equal(0, game.screen.now_staget);
		Assert.Equal(0f, game.ui.fade.obj.GetComponent<UISprite>().color.a, 3);
		Assert.True(game.ui.tool.top.obj.activeSelf && game.ui.tool.bottom.obj.activeSelf && game.ui.tool.move.obj.activeSelf);
		Assert.Equal(1f, game.ui.tool.top.obj.GetComponent<UISprite>().color.a);
		Assert.False(game.screen.blocker.activeSelf);
		Assert.Contains("ad: banner 上段バナー shown", Output);
		Assert.Contains("ad: banner 下段バナー shown", Output);
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void Move_buttons_wrap_around_the_four_views_with_arrows_per_view()
	{
		var game = Load<Manager01>("Stage01");
		var move = game.ui.tool.move;
		var center = game.screen.screen_set[0].transform.localPosition;
		var spot = game.screen.screen_set[1].transform.localPosition;

		// From view 0, left goes to view 1 and swaps the two positions. The new view moves to the
		// centre, and the old one takes view 1's spot.
		Call("ui", "BtnMoveLeft");
		Assert.Equal(1, game.screen.now_staget);
		Assert.Equal(center, game.screen.screen_set[1].transform.localPosition);
		Assert.Equal(spot, game.screen.screen_set[0].transform.localPosition);
		Assert.True(move.btn_left.activeSelf && move.btn_right.activeSelf);

		// Two rights from view 1 pass through 0 and wrap to 3. One left from 3 wraps back to 0.
		// View 3 shows only the right arrow, and view 0 only the left.
		Call("ui", "BtnMoveRight");
		Call("ui", "BtnMoveRight");
		Assert.Equal(3, game.screen.now_staget);
		Assert.True(move.btn_right.activeSelf && !move.btn_left.activeSelf);
		Call("ui", "BtnMoveLeft");
		Assert.Equal(0, game.screen.now_staget);
		Assert.True(move.btn_left.activeSelf && !move.btn_right.activeSelf);

		// A second press in the same frame is ignored.
		game.btn.BtnMoveLeft();
		game.btn.BtnMoveLeft();
		// Only the first press counts, so the view moves from 0 to 1 rather than to 2.
		Assert.Equal(1, game.screen.now_staget);
	}

	[Fact]
	public void A_tapped_room_object_opens_its_zoom_view_and_back_walks_the_history()
	{
		var game = Load<Manager01>("Stage01");
		// The zoom object's resting position is kept so the test can check it is parked there
		// again after closing.
		var view = game.up_screen.objects.Find(obj => obj.name == "Common_Refrige");
		var parked = view.transform.position;

		// Tapping raises the zoom view to the up screen's height and replaces the move buttons
		// with back. It also raises a blocker that drops within 0.1 s.
		Tap("Common_Refrige");
		Assert.Equal("Common_Refrige", game.up_screen.now_up);
		Assert.Equal(game.up_screen.transform.position.y, view.transform.position.y);
		Assert.True(game.ui.tool.action.btn_back.activeSelf);
		Assert.False(game.ui.tool.move.obj.activeSelf);
		Assert.True(game.up_screen.blocker.activeSelf);
		Wait(0.1f);
		Assert.False(game.up_screen.blocker.activeSelf);

		// Getting an item while zoomed pushes the item view onto the history.
		Call("Manager01", "GetTruffleChoco_01");
		Assert.Equal("item_truffle_01", game.up_screen.now_up);
		// Going back to a view without text shows it again.
		Call("Manager01", "LookShow", "Common_Refrige", "intro");
		Call("Manager01", "LookBack");
		Assert.Equal("item_truffle_01", game.up_screen.now_up);
		Assert.Empty(EngineLoop.Exceptions);
		// Each back pops one view: first the item, then the fridge, then none. Reaching none
		// restores the move bar and hides the raised bottom banner.
		Call("ui", "BtnBack");
		Assert.Equal("Common_Refrige", game.up_screen.now_up);
		Call("ui", "BtnBack");
		Assert.Equal(string.Empty, game.up_screen.now_up);
		Assert.Equal(parked, view.transform.position);
		Assert.True(game.ui.tool.move.obj.activeSelf);
		Assert.Contains("ad: banner 下段バナーUP hidden", Output);
	}

	[Fact]
	public void Title_loads_after_the_fade_out_and_other_names_only_fade()
	{
		var game = Load<Manager01>("Stage01");

		// BtnNext only fades. After 2.5 s the scene is unchanged and fully black, with the blocker
		// up.
		Call("ui", "BtnNext");
		Wait(2.5f);
		Assert.Equal("Stage01", SceneManager.GetActiveScene().name);
		Assert.Equal(1f, game.ui.fade.obj.GetComponent<UISprite>().color.a, 3);
		Assert.True(game.screen.blocker.activeSelf);

		// BtnTitle loads Title only after its fade, somewhere between 1.8 and 2.1 s, and leaves
		// StageHost.game null.
		Call("ui", "BtnTitle");
		Wait(1.8f);
		Assert.Equal("Stage01", SceneManager.GetActiveScene().name);
		Wait(0.3f);
		Assert.Equal("Title", SceneManager.GetActiveScene().name);
		Assert.Null(StageHost.game);
	}

	[Fact]
	public void Stage_clear_reports_saves_the_chapter_fades_the_toolbars_and_shows_the_joint()
	{
		var game = Load<Manager01>("Stage01");

		// Clearing the stage sends stage 1, saves chapter 1, hides the top banner, and fades both
		// toolbars out within 2.1 s.
		Call("Manager01", "StageClear");
		Assert.Contains("server: clearstage=1", Output);
		Assert.Equal(1, PlayerPrefs.GetInt("Stage1_Chapter"));
		Assert.Contains("ad: banner 上段バナー hidden", Output);
		Wait(2.1f);
		Assert.Equal(0f, game.ui.tool.top.obj.GetComponent<UISprite>().color.a, 3);
		Assert.Equal(0f, game.ui.tool.bottom.obj.GetComponent<UISprite>().color.a, 3);

		// StageReset writes 0, so the read returns 0 rather than the -1 default.
		Call("clear", "StageReset");
		Assert.Equal(0, PlayerPrefs.GetInt("Stage1_Chapter", -1));

		// After 0.3 s, BtnClear opens the joint screen with the stage number split into tens and
		// ones digits, 0 and 1. The menu shows the same ones digit.
		Call("ui", "BtnClear");
		Wait(0.3f);
		Assert.True(game.ui.joint.obj.activeSelf);
		Assert.Equal("0", game.ui.joint.st_num_10.text);
		Assert.Equal("1", game.ui.joint.st_num_01.text);
		Assert.Equal("1", game.ui.menu.st_num_01.text);
	}

	[Fact]
	public void Chapter_counters_stop_at_six_and_the_server_gets_stage_plus_chapter()
	{
		var game = Load<Manager01>("Stage01");
		// stage_num is a static property, so SetValue takes null as its target.
		var stage_num = typeof(GameEngine).GetProperty("stage_num");

		// A chapter that is already at 6 stays at 6 after saving.
		PlayerPrefs.SetInt("Stage1_Chapter", 6);
		game.clear.StageSave();
		Assert.Equal(6, PlayerPrefs.GetInt("Stage1_Chapter"));

		// Saving stage 27 writes to Stage6_Chapter, which goes from unset to 1.
		stage_num.SetValue(null, 27);
		game.clear.StageSave();
		Assert.Equal(1, PlayerPrefs.GetInt("Stage6_Chapter"));
		// Saving stage 6 raises that counter to 2, and the server then gets 6 + 2 = 8.
		stage_num.SetValue(null, 6);
		game.clear.StageSave();
		game.StartCoroutine(game.clear.ServerSend());
		Assert.Contains("server: clearstage=8", Output);

		// Stage 29 is sent as 29, with nothing added.
		stage_num.SetValue(null, 29);
		game.StartCoroutine(game.clear.ServerSend());
		Assert.Contains("server: clearstage=29", Output);

		// For stage 7, Stage6_Chapter stays at 2 and the server is sent 0.
		stage_num.SetValue(null, 7);
		game.clear.StageSave();
		game.StartCoroutine(game.clear.ServerSend());
		Assert.Contains("server: clearstage=0", Output);
		Assert.Equal(2, PlayerPrefs.GetInt("Stage6_Chapter"));
	}

	[Fact]
	public void Pause_and_resume_pause_the_sound_and_show_the_resume_ad_only_with_ads_on()
	{
		Load<Manager01>("Stage01");

		// Pausing pauses all sound. Resuming shows the full-screen ad first and only then resumes
		// the sound.
		EngineLoop.SendAll("OnApplicationPause", true);
		Assert.Contains("sound: all paused", Output);
		EngineLoop.SendAll("OnApplicationPause", false);
		Assert.Contains("ad: full-screen ad", Output);
		Assert.Contains("ad: nend interstitial shown", Output);
		Assert.True(Output.IndexOf("ad: full-screen ad") < Output.IndexOf("sound: all resumed"));

		// IsAd is static and shared by every test, so it is restored in finally even when an
		// assertion fails.
		AdInterstitial.IsAd = false;
		try
		{
			// With ads off, a pause followed by a resume writes nothing at all to the log.
			var before = Output;
			EngineLoop.SendAll("OnApplicationPause", true);
			EngineLoop.SendAll("OnApplicationPause", false);
			Assert.Equal(before, Output);
		}
		finally
		{
			AdInterstitial.IsAd = true;
		}
	}

	[Fact]
	public void Progress_is_restored_on_a_new_start()
	{
		var game = Load<Manager01>("Stage01");
		// Item 1 is taken and kept, and the faucet is taken and used before the stage is loaded
		// again.
		Call("Manager01", "GetTruffleChoco_01");
		Call("Manager01", "GetFaucet_01");
		Call("Manager01", "UseFaucet_01");

		// After reload, slot 0 holds item 1, slot 1 is -1, nothing is selected, and the room shows
		// the faucet as used.
		game = Load<Manager01>("Stage01");
		Assert.Equal(1, game.item.box_state[0]);
		Assert.Equal(-1, game.item.box_state[1]);
		Assert.Equal(string.Empty, game.item.item_state);
		Assert.False(game.truffle_choco_01.activeSelf);
		Assert.False(game.faucet_01.activeSelf);
		Assert.True(game.fauset_handle.activeSelf);
		Assert.False(game.common_fauset.enabled);
	}

	[Fact]
	public void Each_saved_puzzle_is_restored_as_solved()
	{
		// Every puzzle key is saved as clear, and item13 is saved as use. Each must bring back its
		// solved room state on load.
		foreach (var key in new[] { "btnchoco_01", "chocobox_chocoset", "chocobox", "balance", "suitcase_key", "suitcase_dial",
			"shelfinput", "bear_cake", "register_clear" })
		{
			PlayerPrefs.SetString(key, "clear");
		}
		PlayerPrefs.SetString("item13", "use");

		var game = Load<Manager01>("Stage01");
		Assert.False(game.st02_tenkey_obj.activeSelf);
		Assert.True(game.shelfleft_door_02[0].activeSelf);
		Assert.True(game.chocobox_choco[3].activeSelf && game.chocobox_choco[6].activeSelf);
		Assert.False(game.chocobox_choco[0].GetComponent<Collider>().enabled);
		Assert.True(game.chocobox_top.activeSelf);
		Assert.Equal(1f, game.balance_02.GetComponent<SpriteRenderer>().color.a);
		Assert.True(game.key_01[0].activeSelf);
		Assert.True(game.up_suitcase[1].GetComponent<Collider>().enabled);
		Assert.False(game.up_suitcase[2].activeSelf);
		Assert.False(game.btn_alpha_dummy.activeSelf);
		Assert.False(game.st04_tenkey_obj.activeSelf);
		Assert.True(game.bear_sponge_03[2].activeSelf);
		Assert.True(game.up_register_open.activeSelf);
		// The used item13 comes back in slot 0 as -1.
		Assert.Equal(-1, game.item.box_state[0]);
	}

	[Fact]
	public void Stage01_plays_from_the_first_item_through_the_ending_to_the_result_scene()
	{
		var game = Load<Manager01>("Stage01");

		Call("Manager01", "GetTruffleChoco_01");
		Call("Manager01", "GetStarChoco_01");
		Call("Manager01", "GetFaucet_01");
		Call("Manager01", "UseFaucet_01");
		Call("Manager01", "GetNapkin_01");
		Call("ui", "BtnClose");

		Tap("Common_Refrige");
		Wait(0.2f);
		// The button order 1, 2, 2, 1, 101 solves btnchoco_01 within 1 s.
		TapAll("St02_Btn_Choco_1", "St02_Btn_Choco_2", "St02_Btn_Choco_2", "St02_Btn_Choco_1", "St02_Btn_Choco_101");
		Wait(1f);
		Assert.Equal("clear", PlayerPrefs.GetString("btnchoco_01"));

		Call("Manager01", "ToggleBoardChoco_01");
		Call("Manager01", "GetBoardChoco_01");
		Call("Manager01", "ZipperOpen");
		Wait(0.3f);
		Call("Manager01", "GetHeartChoco_01");
		// Select picks an item by number before its Use handler runs.
		Select(game, 1);
		Call("Manager01", "UseTruffleChoco_01");
		Select(game, 6);
		Call("Manager01", "UseHeartChoco_01");
		Assert.Equal("clear", PlayerPrefs.GetString("chocobox_chocoset"));
		TapAll("Box_Choco_1", "Box_Choco_2");
		Assert.Equal("clear", PlayerPrefs.GetString("chocobox"));

		Select(game, 2);
		Call("Manager01", "UseStarChoco_01");
		// Each wait covers an animation before the next step. The balance puzzle is solved after
		// the first pot.
		Wait(3.1f);
		Select(game, 8);
		Call("Manager01", "UsePot_01");
		Wait(4.1f);
		Assert.Equal("clear", PlayerPrefs.GetString("balance"));
		Select(game, 9);
		Call("Manager01", "UsePot_02");
		Wait(3.1f);
		Select(game, 17);
		Call("Manager01", "ReGetPot_02");
		Call("Manager01", "GetKey_01");
		Call("Manager01", "UseKey_01");
		Wait(2.1f);
		// Wheel 0 is pressed once, wheel 1 twice and wheel 2 three times before Dial_Btn checks
		// the dial.
		foreach (var wheel in new[] { "0", "1", "1", "2", "2", "2" })
		{
			Call("suidcase_dial", "ToggleInput", wheel);
		}
		Call("Manager01", "Dial_Btn");
		Wait(2.3f);
		Assert.Equal("Common_Suitcase", game.up_screen.now_up);
		Call("Manager01", "ToggleSuitcase");
		Call("Manager01", "GetMold_01");
		Call("Manager01", "UseMold_01");
		Call("Manager01", "UseMold_02");
		Call("ui", "BtnClose");
		// The test expects the fridge zoom to be open after five left moves.
		for (int i = 0; i < 5; i++)
		{
			Call("ui", "BtnMoveLeft");
		}
		Assert.Equal("Common_Refrige", game.up_screen.now_up);
		Call("Manager01", "GetMold_03");
		Call("Manager01", "GetAlphaChoco_01");
		Select(game, 13);
		Call("Manager01", "UseAlphaChoco_01");
		Call("ui", "BtnClose");

		Tap("Common_Refrige");
		Wait(0.2f);
		// The letter keypad order 3, 1, 4, 2 solves shelfinput.
		TapAll("St04_Btn_Alpha_3", "St04_Btn_Alpha_1", "St04_Btn_Alpha_4", "St04_Btn_Alpha_2");
		Assert.Equal("clear", PlayerPrefs.GetString("shelfinput"));

		Call("Manager01", "GetSponge_01");
		Select(game, 14);
		Call("Manager01", "UseSponge_01");
		Wait(3.1f);
		Call("Manager01", "GetSponge_02");
		Select(game, 9);
		Call("Manager01", "GetSponge_16");
		Select(game, 22);
		Call("Manager01", "GetSponge_32");
		Call("Manager01", "UseSponge_03");
		Assert.Equal("clear", PlayerPrefs.GetString("bear_cake"));
		Select(game, 4);
		Call("Manager01", "UetNapkin_01");
		Call("Manager01", "GetPieceChoco_02");
		Call("Manager01", "UseUsb_01");
		Wait(1.1f);
		// The screen order 4, 2, 3, 1 clears the register once its 3 s animation ends.
		TapAll("Btn_Screen_Choco_4", "Btn_Screen_Choco_2", "Btn_Screen_Choco_3", "Btn_Screen_Choco_1");
		Wait(3f);
		Assert.Equal("clear", PlayerPrefs.GetString("register_clear"));
		Call("Manager01", "GetKey_02");
		// Within 8 s the ending reports stage 1 and loads Result. It leaves no item saved as get.
		Call("Manager01", "Ending");
		Wait(8f);

		Assert.Contains("server: clearstage=1", Output);
		Assert.Equal("Result", SceneManager.GetActiveScene().name);
		for (int i = 1; i <= 24; i++)
		{
			Assert.NotEqual("get", PlayerPrefs.GetString("item" + i));
		}
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void Stage04_screws_give_the_molds_and_its_keypad_opens_the_shelf()
	{
		// Stage04 loads with the same starting state as Stage01 and with stage_num 4. Item 10 is
		// given directly.
		var game = Load<Manager04>("Stage04");
		Assert.Equal(4, GameEngine.stage_num);
		Assert.Equal(0f, game.ui.fade.obj.GetComponent<UISprite>().color.a, 3);
		Assert.True(game.ui.tool.top.obj.activeSelf && game.ui.tool.bottom.obj.activeSelf && !game.screen.blocker.activeSelf);
		Assert.Contains("ad: banner 上段バナー shown", Output);
		game.ItemGet(10);

		// Four driver uses, one per screw index, turn item 10 into item 11 in slot 0 and zoom to
		// it.
		for (int i = 0; i < 4; i++)
		{
			Call("Manager04", "UseDriver_01", i.ToString());
		}
		Assert.Equal(11, game.item.box_state[0]);
		Assert.Equal("item_chocomold_01", game.up_screen.now_up);
		Call("Manager04", "UseMold_01");
		Assert.Equal(12, game.item.box_state[0]);
		Assert.Equal("item_chocomold_02", game.up_screen.now_up);
		Call("Manager04", "UseMold_02");
		Assert.True(game.fridge_mold_01.activeSelf);
		// Three left moves change the view, which swaps which fridge mold is shown.
		for (int i = 0; i < 3; i++)
		{
			Call("ui", "BtnMoveLeft");
		}
		Assert.True(game.fridge_mold_02.activeSelf && !game.fridge_mold_01.activeSelf);
		Call("Manager04", "GetAlphaChoco_01");
		Assert.Equal("item_alpha_01", game.up_screen.now_up);
		Call("Manager04", "UseAlphaChoco_01");
		Assert.Equal("use", PlayerPrefs.GetString("item13"));
		Call("Manager04", "GetSponge_01");
		Assert.Equal("item_sponge_01", game.up_screen.now_up);

		// The same keypad order solves shelfinput on this stage too and plays the keypad sound.
		TapAll("St04_Btn_Alpha_3", "St04_Btn_Alpha_1", "St04_Btn_Alpha_4", "St04_Btn_Alpha_2");
		Assert.Equal("clear", PlayerPrefs.GetString("shelfinput"));
		Assert.Contains("sound: stage_tenkey", Output);
		Assert.Empty(EngineLoop.Exceptions);
	}
}
