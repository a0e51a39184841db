using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void PlayGoesThroughLoadingToLevelSelect()
	{
		Launch();
		Run("click MenuHandler OnButtonClick Play", "wait 1");
		Assert.Equal("LoadingScene", Scene);
		Assert.False(string.IsNullOrEmpty(Text("Tip")));
		Run("wait 3");
		Assert.Equal("LevelSelectScene", Scene);
		Assert.Equal(e_MENU_STATE.LEVEL_SELECT, GlobalVariables.mMenuState);
	}
}
