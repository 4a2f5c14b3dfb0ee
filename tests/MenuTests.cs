using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MainMenuShowsTitleButtonsAndVersion()
	{
		Game.Start();
		Game.Do("wait 5");
		Assert.True(Game.Drawn("mainBg") && Game.Drawn("bttn-startN_00002") && Game.Drawn("\"v1.0.9\""));
		Assert.Contains("GoogleAnalytics: select_level - MAIN_MENU", Engine.log);
	}

	[Fact]
	public void StartOpensThemes()
	{
		Game.Start();
		Game.Do("tap 640 590");
		Assert.True(Game.Drawn("ThemeIcon1"));
	}
}
