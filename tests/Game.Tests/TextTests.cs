/*
 * Covers the typed dialogue box. LookShow starts a TextEvent whose lines type into text_labels
 * along with the speaker's name and portraits. BtnTap completes the current line or moves to the
 * next, and a System line ends the event and brings up the close button. The tests also check the
 * back log's text and height, and how tags wrap words, slow typing or carry gimmicks.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class TextTests : StageTest
{
	[Fact]
	public void Dialogue_types_out_with_speaker_and_portrait_skips_on_tap_and_closes_at_the_system_line()
	{
		var game = Load<Manager01>("Stage01");
		var label = game.ui.text.text_labels;
		var girl = game.ui.chara.setting[0];
		var owner = game.ui.chara.setting[1];

		Call("Manager01", "LookShow", "Common_Refrige", "intro");
		Wait(0.5f);
		Assert.StartsWith("Line", label.text);
		// After 0.5 s the first line is still only partly typed.
		Assert.True(label.text.Length < 10, label.text);
		Assert.Equal("Girl", game.ui.tool.bottom.name_labels.text);
		Assert.True(girl.left.enabled && !girl.right.enabled);
		Assert.True(game.ui.tool.action.btn_tap.activeSelf);

		// A tap during typing completes the line at once and keeps its colour markup.
		Call("ui", "BtnTap");
		Assert.Equal("Line one with a [ff0000]red[-] word.", label.text);
		Assert.True(game.ui.text.text_completed);

		// A tap on a complete line moves on. The speaker becomes Owner, and the earlier speaker's
		// portrait stays visible at half alpha.
		Call("ui", "BtnTap");
		Wait(0.3f);
		Assert.Equal("Owner", game.ui.tool.bottom.name_labels.text);
		Assert.True(owner.right.enabled && girl.left.enabled);
		Assert.Equal(0.5f, girl.left.color.a);
		Assert.Equal(1f, owner.right.color.a);
		Assert.False(game.ui.tool.action.btn_close.activeSelf);

		// The next line is the System one, so close appears and text_num reads 1.
		Call("ui", "BtnTap");
		Assert.Equal("Line two,\nslowly said.", label.text);
		Assert.True(game.ui.tool.action.btn_close.activeSelf);
		Assert.Equal(1, game.up_text[0].text_num);

		// Closing hides both portraits and leaves the zoom view.
		Call("ui", "BtnClose");
		Assert.False(girl.left.enabled || owner.right.enabled);
		Assert.Equal(string.Empty, game.up_screen.now_up);
	}

	[Fact]
	public void Each_shown_line_is_logged_once_and_the_back_log_opens()
	{
		var game = Load<Manager01>("Stage01");

		Call("Manager01", "LookShow", "Common_Refrige", "intro");
		Wait(3f);
		Call("ui", "BtnTap");
		Wait(0.3f);
		Call("ui", "BtnTap");
		Call("ui", "BtnBackLogShow");

		// The log holds each spoken line once, speaker name first and markup removed, with a blank
		// line after each entry.
		Assert.Equal("Girl:\nLine one with a red word.\n\nOwner:\nLine two,\nslowly said.\n\n", game.ui.log.label_log.text);
		Assert.True(game.ui.log.obj.activeSelf);
		Call("ui", "BtnBackLogClose");
		Assert.False(game.ui.log.obj.activeSelf);
	}

	[Fact]
	public void Back_log_height_counts_newlines_and_wrapped_lines()
	{
		var game = Load<Manager01>("Stage01");
		var log = game.ui.log.label_log;

		// 300 wide at font size 20 holds 15 characters a line.
		log.text = "abc\n" + new string('a', 20);
		Wait(0.04f);
		// "abc" is one line and the 20 a's wrap to two, so 3 lines of 20 give 60.
		Assert.Equal(60, log.height);
		log.spacingY = 4;
		log.text = "abc";
		Wait(0.04f);
		// One line of 20 plus a spacing of 4 gives 24.
		Assert.Equal(24, log.height);
	}

	[Fact]
	public void Markup_wraps_found_words_drops_waits_on_skip_and_keeps_gimmick_tags()
	{
		var game = Load<Manager01>("Stage01");
		// text_log false keeps these lines out of the back log, which is why the log is later
		// expected to be empty.
		var text_event = new TextEvent { event_name = "test", text_log = false };
		text_event.parameters.Add(new TextParameter
		{
			text = "Take a red apple, red, slowly.",
			character = SelectCharacter.Unknown,
			tags = new List<TextTag>
			{
				new TextTag { target = "red/a red apple", tag_code = "[ff0000]" },
				new TextTag { target = "slowly", tag_code = "[w0.3]" },
				new TextTag { target = "apple", tag_code = "open_box" },
			},
		});
		// The empty System line ends the event.
		text_event.parameters.Add(new TextParameter { text = string.Empty, character = SelectCharacter.System });

		game.LookShow("Common_Refrige", text_event);
		Wait(5f);
		var label = game.ui.text.text_labels;
		// The target red/a red apple wraps only the red inside "a red apple", not the later red.
		// The wait tag leaves no trace in the text, and the gimmick tag is stored separately in
		// text_gimmic. Unknown speakers show ???.
		Assert.Equal("Take a [ff0000]red[-] apple, red, slowly.", label.text);
		Assert.Equal("???", game.ui.tool.bottom.name_labels.text);
		Assert.Equal("open_box", game.ui.text.text_gimmic);

		game.LookShow("Common_Refrige", text_event);
		Wait(0.1f);
		// Tapping early skips the waits and shows the same finished text.
		Call("ui", "BtnTap");
		Assert.Equal("Take a [ff0000]red[-] apple, red, slowly.", label.text);
		Assert.Equal(string.Empty, game.ui.log.label_log.text);

		// A "[" with no "]" after it is typed as it is.
		text_event.parameters[0] = new TextParameter { text = "a [b", character = SelectCharacter.Event };
		// Runs on a task with a 5 s limit, so typing that never ends fails the test instead of
		// hanging it.
		var typed = Task.Run(() => { game.LookShow("Common_Refrige", text_event); Wait(1f); });
		Assert.True(typed.Wait(5000), "the typing never ends");
		Assert.Equal("a [b", label.text);
	}

	[Fact]
	public void A_wait_tag_slows_the_typing_of_its_words()
	{
		var game = Load<Manager01>("Stage01");
		var text_event = new TextEvent { event_name = "test" };
		text_event.parameters.Add(new TextParameter
		{
			text = "ab cd",
			character = SelectCharacter.Event,
			tags = new List<TextTag> { new TextTag { target = "cd", tag_code = "[w0.5]" } },
		});
		text_event.parameters.Add(new TextParameter { text = string.Empty, character = SelectCharacter.System });

		game.LookShow("Common_Refrige", text_event);
		Wait(0.5f);
		// "ab" types at the normal pace, but "cd" is slowed, so after 0.5 s only its c is shown.
		Assert.Equal("ab c", game.ui.text.text_labels.text);
		Wait(0.5f);
		Assert.Equal("ab cd", game.ui.text.text_labels.text);
		// Close does not appear until a further 0.4 s after the line is fully typed.
		Assert.False(game.ui.tool.action.btn_close.activeSelf);
		Wait(0.4f);
		Assert.True(game.ui.tool.action.btn_close.activeSelf);
	}
}
