using Xunit;

public class GameStartTests : EngineTest
{
	[Fact]
	public void G1_NewGameOpensStartMenuAndSaveReopensResume()
	{
		StartGame();
		Assert.Contains("menu: StartMenu", Show());
		Assert.True(Program.Click("StartButton", 1));
		Wait(0.3f);
		Assert.True(Program.Click("BuyButton", 1));
		Wait(2f);
		Restart();
		Assert.Contains("menu: ResumeMenu", Show());
		Assert.Equal(1, C_UnitManager.unitManager.unitProxies[0].unitData.amount);
	}
}
