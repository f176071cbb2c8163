/*
 * Drives the Stage01 gimmicks the way a player would, through StageTest's helpers. Each test loads
 * the scene, then taps, drags or calls methods directly, and waits so that timed coroutines and
 * tweens can finish before checking state. The tests cover the keypads, the suitcase dial, the
 * drag objects, fades and shakes, sprite and texture swaps, and the touch effect. Output holds the
 * printed text, which the sound, effect and error lines are checked against.
 */
using UnityEngine;
using Xunit;

public class GimmickTests : StageTest
{
	[Fact]
	public void Keypad_takes_its_digits_shows_them_and_opens_on_the_right_code()
	{
		var game = Load<Manager01>("Stage01");
		var display = game.st02_tenkey.display_num;
		// The keypad buttons are reached by zooming into Common_Refrige first. The short wait lets
		// the zoom settle.
		Tap("Common_Refrige");
		Wait(0.2f);

		TapAll("St02_Btn_Choco_1", "St02_Btn_Choco_2", "St02_Btn_Choco_2");
		Assert.Equal("011", game.st02_tenkey.input_text);
		// Display slot 2 holds the third digit and shows frame 1, while slot 3 stays blank.
		Assert.True(display[2].GetComponent<SpriteRenderer>().enabled && !display[3].GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(1, display[2].GetComponent<SpriteController>().GetNowSpriteNum());

		// A fifth digit is not taken.
		TapAll("St02_Btn_Choco_1", "St02_Btn_Choco_2", "St02_Btn_Choco_101");
		// The 0 tap completed 0110, the 1 tap was refused, and the Choco_101 tap then checked the
		// code and cleared it.
		Assert.Equal(4, game.st02_tenkey.input_cnt);
		Assert.Contains("sound: clear", Output);
		Wait(1f);
		Assert.Equal("clear", PlayerPrefs.GetString("btnchoco_01"));
		Assert.False(game.st02_tenkey_obj.activeSelf);
		Assert.Equal(string.Empty, game.up_screen.now_up);
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void A_wrong_code_resets_the_keypad_and_autocheck_checks_at_the_last_digit()
	{
		var game = Load<Manager01>("Stage01");

		// The 1 and 101 taps check the one-digit code "1", which fails. The keypad empties, shows
		// frame 1 and locks its buttons until the wait is over.
		TapAll("St02_Btn_Choco_2", "St02_Btn_Choco_101");
		Assert.Equal(0, game.st02_tenkey.input_cnt);
		Assert.Equal(1, game.st02_tenkey.GetComponent<SpriteController>().GetNowSpriteNum());
		Assert.False(game.btn_choco_black.GetComponent<Collider>().enabled);
		Wait(1f);
		Assert.Equal(0, game.st02_tenkey.GetComponent<SpriteController>().GetNowSpriteNum());
		Assert.True(game.btn_choco_black.GetComponent<Collider>().enabled);

		// With autocheck on, three digits only wait. The fourth completes a wrong code, so the
		// error shows at once and the input clears.
		TapAll("Btn_Screen_Choco_1", "Btn_Screen_Choco_2", "Btn_Screen_Choco_3");
		Assert.False(game.error_sign.activeSelf);
		Assert.False(game.screen_choco_on[0].activeSelf);
		Tap("Btn_Screen_Choco_4");
		Assert.True(game.error_sign.activeSelf);
		Assert.Equal(0, game.st05_tenkey.input_cnt);
		Wait(2.1f);
		Assert.False(game.error_sign.activeSelf);
		Assert.True(game.screen_choco_on[0].activeSelf && !game.screen_choco_off[0].activeSelf);

		game.st05_tenkey.TenkeyInput(3);
		game.st05_tenkey.TenkeyInput(101);
		Assert.Equal(string.Empty, game.st05_tenkey.input_text);
	}

	[Fact]
	public void Dial_wheels_wrap_and_open_only_on_the_joined_answer()
	{
		var game = Load<Manager01>("Stage01");
		var dial = game.suidcase_dial;

		// Eleven turns on a wheel whose input_max is 10 wrap to 11 mod 10 = 1.
		for (int i = 0; i < 11; i++)
		{
			dial.ToggleInput(0);
		}
		Assert.Equal(1, dial.input_num[0]);
		Assert.Equal(1, Obj("suidcase_dial.input_objs_0").GetComponent<SpriteController>().GetNowSpriteNum());
		// At 1, 0, 0 the joined dial reads "100", not "123", so the dial stays open.
		Call("Manager01", "Dial_Btn");
		Wait(0.2f);
		Assert.True(game.suidcase_dial_obj.activeSelf);

		// Wheel 1 goes to 2 and wheel 2 to 3, so the dial reads "123" and opens.
		dial.ToggleInput(1);
		dial.ToggleInput(1);
		dial.ToggleInput(2);
		dial.ToggleInput(2);
		dial.ToggleInput(2);
		Call("Manager01", "Dial_Btn");
		Wait(0.2f);
		Assert.False(game.suidcase_dial_obj.activeSelf);
		Assert.Equal("clear", PlayerPrefs.GetString("suitcase_dial"));
		Assert.Equal("Common_Suitcase", game.up_screen.now_up);

		dial.ToggleInput(101);
		Assert.Equal(new[] { 0, 0, 0 }, dial.input_num);
	}

	[Fact]
	public void Drags_move_within_limits_turn_the_target_and_roll()
	{
		Load<Manager01>("Stage01");
		var drug = Obj("Drug");
		var start = drug.transform.position;

		StageHost.Drag("Drug", 4f, 2f);
		Assert.Equal(start + new Vector3(4f, 2f, 0f), drug.transform.position);
		// The drag is clamped at 20 units from the start: x stops at the maximum and y at the
		// minimum.
		StageHost.Drag("Drug", 300f, -300f);
		Assert.Equal(drug.GetComponent<Drug>().limit_max.x, drug.transform.position.x);
		Assert.Equal(drug.GetComponent<Drug>().limit_min.y, drug.transform.position.y);

		StageHost.Drag("DrugObjectRotation", 4f, 2f);
		var turned = Obj("DrugObjectRotation.drag_target").transform.localEulerAngles;
		// A drag of 4, 2 turns x by dy and y by −dx. With speed 1 this gives x = 2 and y = −4
		// wrapped to 356.
		Assert.Equal(2f, turned.x, 3);
		Assert.Equal(356f, turned.y, 3);

		StageHost.Drag("DrugRoll", 2f, 0f);
		Assert.Equal(2f, Obj("DrugRoll.roll_obj").transform.localEulerAngles.x, 3);
		Obj("DrugRoll").GetComponent<DrugRoll>().Select_Axis = DrugRoll.Coordinate.None;
		Tap("DrugRoll");
		Assert.Equal(new Vector3(0f, 0f, 330f), Obj("DrugRoll.roll_obj").transform.eulerAngles);
	}

	[Fact]
	public void Fades_colour_changes_and_shakes_run_their_time()
	{
		var game = Load<Manager01>("Stage01");
		var overlay = game.ui.fade.obj;

		game.StartCoroutine(game.MainFadeOut(1f));
		Wait(0.5f);
		// Halfway through a one-second fade, the alpha lies in the middle band.
		Assert.InRange(overlay.GetComponent<UISprite>().color.a, 0.3f, 0.7f);
		Wait(0.6f);
		Assert.Equal(1f, overlay.GetComponent<UISprite>().color.a, 3);
		Assert.True(overlay.GetComponent<Collider2D>().enabled);
		game.MainFadeReset();
		Assert.Equal(Color.white, overlay.GetComponent<UISprite>().color);
		game.StartCoroutine(game.MainFadeIn(1f));
		Wait(1.1f);
		Assert.False(overlay.GetComponent<Collider2D>().enabled);

		var colour = Obj("UI_Color").GetComponent<UI_Color>();
		colour.change_color = new Color(1f, 0f, 0f, 1f);
		colour.Init();
		game.StartCoroutine(colour.ColorChange(0.5f));
		// The 2D collider blocks taps only while the colour change runs.
		Assert.True(colour.col2d.enabled);
		Wait(0.6f);
		Assert.Equal(colour.change_color, colour.sprite.color);
		Assert.False(colour.col2d.enabled);
		game.StartCoroutine(colour.ColorReturn(0.5f));
		Wait(0.6f);
		Assert.Equal(Color.white, colour.sprite.color);

		var shake = Obj("ShakeScreen");
		var rest = shake.transform.localPosition;
		game.StartCoroutine(shake.GetComponent<ShakeScreen>().ShakeStart(0.5f, 0.2f));
		Wait(0.1f);
		// The shake has moved the object within the first 0.1 s. By 0.7 s its position tween has
		// stopped.
		Assert.NotEqual(rest, shake.transform.localPosition);
		Wait(0.6f);
		Assert.False(shake.GetComponent<TweenPosition>().enabled);
	}

	[Fact]
	public void Sprites_and_textures_swap_by_name_and_number()
	{
		Load<Manager01>("Stage01");
		var sprite = Obj("Box_Choco_3").GetComponent<SpriteController>();

		// The names come from StageBuilder's Sprites, so "chocobox_choco_5" is frame 5.
		sprite.Change("chocobox_choco_5");
		Assert.Equal(5, sprite.GetNowSpriteNum());
		Assert.Equal("chocobox_choco_5", sprite.GetNowSprite());
		sprite.ChangeNum(7);
		Assert.Equal(7, sprite.GetNowSpriteNum());
		// An unknown name leaves frame 7 in place and prints an error line.
		sprite.Change("missing");
		Assert.Equal(7, sprite.GetNowSpriteNum());
		Assert.Contains("Error: missing is not.", Output);

		var texture = Obj("TextureController").GetComponent<TextureController>();
		texture.ChangeNum(1);
		Assert.Equal(1, texture.GetNowSpriteNum());
		Assert.Equal(texture.change_textures[1].name, texture.GetNowSprite());
		texture.Change(texture.change_textures[0].name);
		Assert.Equal(0, texture.GetNowSpriteNum());
		// A texture that is not one of change_textures reads as −1.
		texture.myself.mainTexture = new Texture { name = "other" };
		Assert.Equal(-1, texture.GetNowSpriteNum());
	}

	[Fact]
	public void A_tap_plays_the_touch_effect_there_and_front_objects_draw_over_the_ui()
	{
		Load<Manager01>("Stage01");

		Tap("truffle_choco_01");
		var effect = Obj("TouchEffect.effect");
		// The effect plays at the tapped object's position, and its line is the last output.
		Assert.Equal(Obj("truffle_choco_01").transform.position, effect.transform.position);
		Assert.EndsWith("effect: TouchEffect.effect at " + effect.transform.position, Output.TrimEnd());

		var front = Obj("RenderFrontThanNGUI");
		// Both the object's own renderer and its first child's renderer are raised to queue 4000.
		Assert.Equal(4000, front.GetComponent<Renderer>().material.renderQueue);
		Assert.Equal(4000, front.transform.GetChild(0).GetComponent<Renderer>().material.renderQueue);
	}
}
