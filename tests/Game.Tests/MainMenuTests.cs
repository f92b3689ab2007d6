using Xunit;

namespace Game.Tests
{
	public class MainMenuTests
	{
		[Fact]
		public void SystemButtonOpensTheMenuAndItsRowOpensTheSettings()
		{
			GameDriver.Boot();
			GameDriver.NewGame("ひまわり公園");
			GameDriver.TapArea(0x1A0004);
			GameDriver.Frames(2);
			Assert.Contains("設定変更", GameDriver.Screen());
			GameDriver.TapArea(0x1B0001);
			GameDriver.Frames(3);
			string screen = GameDriver.Screen();
			Assert.Contains("ｽﾋﾟｰﾄﾞ", screen);
			Assert.Contains("効果音", screen);
		}
	}
}
