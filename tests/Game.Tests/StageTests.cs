using UnityEngine;
using Xunit;

public class StageTests : StageTest
{
	[Fact]
	public void Stage01_starts_faded_in_with_toolbars_and_banners()
	{
		var game = Load<Manager01>("Stage01");

		Assert.Equal(1, GameEngine.stage_num);
		Assert.Equal(0, game.screen.now_staget);
		Assert.Equal(0f, game.ui.fade.obj.GetComponent<UISprite>().color.a, 3);
		Assert.True(game.ui.tool.top.obj.activeSelf && game.ui.tool.bottom.obj.activeSelf && game.ui.tool.move.obj.activeSelf);
		Assert.False(game.screen.blocker.activeSelf);
		Assert.Contains("ad: banner 上段バナー shown", Output);
		Assert.Contains("ad: banner 下段バナー shown", Output);
		Assert.Empty(EngineLoop.Exceptions);
	}
}
