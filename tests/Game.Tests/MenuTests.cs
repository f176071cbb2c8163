/*
 * Covers the pause menu, the hint pages, and how the toolbar reads its offsets from PlayerPrefs.
 * Hints start locked. Watching the video saves Hint3 as unlock, opens the page and sets
 * AdInterstitial.IsExclusion. After that, the same hint opens straight to its page.
 */
using UnityEngine;
using Xunit;

public class MenuTests : StageTest
{
	[Fact]
	public void A_locked_hint_asks_for_a_video_which_unlocks_and_shows_its_page()
	{
		var game = Load<Manager01>("Stage01");
		var menu = game.ui.menu;

		// Opening the menu also raises the screen blocker and shows the rectangle ad, and closing
		// the menu hides both again.
		Call("ui", "BtnMenuShow");
		Assert.True(menu.obj.activeSelf && game.screen.blocker.activeSelf);
		Assert.Contains("ad: rectangle レクタングル shown", Output);
		Assert.Equal("1", menu.st_num_01.text);

		Call("ui", "BtnHintShow", "Hint_3");
		// A locked hint shows a popup in place of the scroll list.
		Assert.True(menu.hint_popup.activeSelf && !menu.hint_scroll.activeSelf);
		Call("ui.hint", "MovieAds");
		Assert.Equal("unlock", PlayerPrefs.GetString("Hint3"));
		Assert.Contains("web: hint page 3 loaded", Output);
		Assert.True(AdInterstitial.IsExclusion);
		Call("ui", "BtnHintPopupHide");
		Assert.True(!menu.hint_popup.activeSelf && menu.hint_scroll.activeSelf);

		// Only Hint3 was unlocked, so Hint_4 still asks for a video.
		Call("ui", "BtnHintShow", "Hint_4");
		Assert.True(menu.hint_popup.activeSelf);
		Call("ui", "BtnHintPopupHide");
		// The unlocked hint skips both the popup and the scroll and shows its page directly.
		// Hiding the page brings the scroll back.
		Call("ui", "BtnHintShow", "Hint_3");
		Assert.True(!menu.hint_popup.activeSelf && !menu.hint_scroll.activeSelf);
		Assert.EndsWith("web: hint page shown", Output.TrimEnd());
		Call("ui", "BtnHintHide");
		Assert.True(menu.hint_scroll.activeSelf);

		Call("ui", "BtnMenuClose");
		Assert.False(menu.obj.activeSelf || game.screen.blocker.activeSelf);
		Assert.Contains("ad: rectangle レクタングル hidden", Output);
	}

	[Fact]
	public void Toolbar_offsets_follow_the_terminal()
	{
		var game = Load<Manager01>("Stage01");
		var tool = game.ui.tool;
		var top = tool.top.obj.GetComponent<UIAnchor>();
		var bottom = tool.bottom.obj.GetComponent<UIAnchor>();
		// With no terminal saved, both toolbars sit at an offset of 100.
		Assert.Equal(100f, top.pixelOffset.y);
		Assert.Equal(100f, bottom.pixelOffset.y);

		// On an Android tablet, both offsets come from tool_top and tool_bottom, giving 40 and 50.
		PlayerPrefs.SetString("use_terminal", "and_tablet");
		PlayerPrefs.SetInt("tool_top", 40);
		PlayerPrefs.SetInt("tool_bottom", 50);
		tool.Init();
		Assert.Equal(40f, top.pixelOffset.y);
		Assert.Equal(50f, bottom.pixelOffset.y);
		Assert.False(tool.move.obj.activeSelf);

		// On an iOS tablet the top still reads tool_top. The bottom is 80 until tool_bottom_ipad
		// is saved, and then it becomes 70.
		PlayerPrefs.SetString("use_terminal", "ios_tablet");
		tool.Init();
		Assert.Equal(40f, top.pixelOffset.y);
		Assert.Equal(80f, bottom.pixelOffset.y);
		PlayerPrefs.SetInt("tool_bottom_ipad", 70);
		tool.Init();
		Assert.Equal(70f, bottom.pixelOffset.y);

		// For pc, Init leaves both offsets as they were, so the new tool_top of 10 has no effect.
		PlayerPrefs.SetString("use_terminal", "pc");
		PlayerPrefs.SetInt("tool_top", 10);
		tool.Init();
		Assert.Equal(40f, top.pixelOffset.y);
		Assert.Equal(70f, bottom.pixelOffset.y);
	}
}
