using Xunit;

public class SmokeTests : GameTest
{
	[Fact]
	public void SplashReachesMainMenu()
	{
		StartGame();
		Assert.Contains("Scene MainMenu", Run("show"));
	}
}
