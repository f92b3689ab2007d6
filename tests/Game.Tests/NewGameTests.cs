/*
 * Checks park creation: a name given through NewGame makes the game form current and is saved in
 * save_.strs[0]; a name containing the first banned word shows a refusal, returns to the title,
 * and ENTER waits for a name again.
 */
using Xunit;
using bririlin.unity.ui;

namespace Game.Tests
{
	public class NewGameTests
	{
		[Fact]
		public void NewGameStartsTheParkWithItsName()
		{
			GameDriver.Boot();
			GameDriver.NewGame("ひまわり公園");
			Assert.IsType<form.GameForm>(main.AppData.GetInstance().frmGame_);
			Assert.Same(main.AppData.GetInstance().frmGame_, form.FormManager.GetInstance().GetCurrentForm());
			Assert.Equal("ひまわり公園", main.AppData.GetInstance().save_.strs[0]);
		}

		[Fact]
		public void BannedNameIsRefusedAndThePanelAsksAgain()
		{
			GameDriver.Boot();
			// Two ENTER presses reach the name prompt that Answer replies to.
			GameDriver.Key(Def.KEY_ENTER);
			GameDriver.Key(Def.KEY_ENTER);
			string banned = System.IO.File.ReadAllLines(System.IO.Path.Combine(System.AppContext.BaseDirectory, "res", "banword.txt"))[0];
			dalviren.panel.MainPanel.Answer(banned + "公園");
			GameDriver.Frames(3);
			Assert.Contains("不可使用禁用词", GameDriver.Screen());
			GameDriver.Key(Def.KEY_ENTER);
			Assert.IsType<form.TitleForm>(form.FormManager.GetInstance().GetCurrentForm());
			GameDriver.Key(Def.KEY_ENTER);
			Assert.NotNull(dalviren.panel.MainPanel.Waiting);
		}
	}
}
