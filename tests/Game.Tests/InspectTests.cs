using Xunit;
using main;
using form;
using data;
using game;
using bririlin.unity.ui;

namespace Game.Tests
{
	public class InspectTests
	{
		// A new park with an area and two facilities (as ParkLifeTests), at 10:00,
		// and one resident walked in at the gate.
		private static Human ParkWithVisitor()
		{
			GameDriver.Boot();
			GameDriver.NewGame("ひまわり公園");
			GameDriver.CloseForms();
			for (int x = 3; x < 12; x++) for (int y = 45; y < 53; y++) GameForm.SetAreaKind(x, y, 2);
			GameForm.SetChipToMap(0, 3, 4, 50, true);
			GameForm.SetChipToMap(1, 3, 8, 48, true);
			AppData ap = AppData.GetInstance();
			ap.save_.ints[1] = 0; ap.save_.ints[2] = 1; ap.save_.ints[3] = 60000;
			for (int i = 0; i < 100 && GameForm.allHumans_.Size() == 0; i++) GameDriver.Frames(10);
			// 情報 -> お客一覧: select follows the first visitor, the camera keeps it in the middle, a tap there opens its window
			GameDriver.TapArea(0x1A0003);
			GameDriver.Frames(2);
			GameDriver.TapArea(0x1B0000);
			GameDriver.Frames(2);
			GameDriver.Key(Def.KEY_ENTER);
			GameDriver.Frames(1);
			Human h = GameForm.allHumans_.ElementAt(0);
			Assert.IsType<GameForm>(FormManager.GetInstance().GetTopForm());
			Assert.Equal(h.productId_, GameForm.nowPursuitHumanProductId_);
			GameDriver.Tap((int)((h.GetQuaX() + 12 - GameForm.camX_) * GameForm.scale_ / 100), (int)((h.GetQuaY() - 5 - GameForm.camY_) * GameForm.scale_ / 100) + GameForm.VIEW_Y);
			GameDriver.Frames(2);
			// the window is of the visitor nearest to the tap
			int id = ((SubForm)FormManager.GetInstance().GetTopForm()).humanProductId_;
			for (int i = 0; i < GameForm.allHumans_.Size(); i++) if (GameForm.allHumans_.ElementAt(i).productId_ == id) h = GameForm.allHumans_.ElementAt(i);
			return h;
		}

		// Centres the camera on a map point and taps it there (OnTouchCamera turns the screen back into map units).
		private static void TapMap(int qx, int qy)
		{
			AppData.GetInstance().frmGame_.SetCameraPosition(qx - 120, qy - 100);
			GameDriver.Tap((int)((qx - GameForm.camX_) * GameForm.scale_ / 100), (int)((qy - GameForm.camY_) * GameForm.scale_ / 100) + GameForm.VIEW_Y);
			GameDriver.Frames(2);
		}

		// The resident's window (its job set to job 0), then 転職 (select) opens the list with each job's odds.
		private static Human OpenJobList()
		{
			Human h = ParkWithVisitor();
			h.jobId_ = h.GetThisBaseHuman().jobId_ = 0;
			GameDriver.TapArea(surface.GameView.KEYID_SELECT);
			GameDriver.Frames(1);
			return h;
		}

		private static void Pick(int job)
		{
			for (int i = 0; i < job; i++) GameDriver.Key(Def.KEY_DOWN);
			GameDriver.Key(Def.KEY_ENTER);
			GameDriver.Frames(2);
		}

		[Fact]
		public void TappedVisitorAnimalAndBlockShowTheirDetails()
		{
			Human h = ParkWithVisitor();
			h.GetThisBaseHuman().staCharm_ = 17;
			GameDriver.Frames(1);
			string s = GameDriver.Screen();
			Assert.Contains(h.GetName(), s);
			Assert.Contains(h.GetJob().name_, s);
			Assert.Contains("ｶﾘｽﾏ 17", s);
			Assert.Contains("Lv " + h.GetLv(), s);
			GameDriver.Key(Def.KEY_SOFT2);
			Assert.IsType<GameForm>(FormManager.GetInstance().GetTopForm());
			GameForm.MakeAnimal(1, 6, 48, false, GameForm.GetAreaProductId(6, 48));
			Animal a = GameForm.allAnimal_.LastElement();
			GameForm.allHumans_.RemoveAllElements();
			TapMap(a.GetQuaX() + 12, a.GetQuaY() - 5);
			Assert.Contains(a.GetName(), GameDriver.Screen());
			Assert.Contains("Lv " + a.GetLv(), GameDriver.Screen());
			GameDriver.Key(Def.KEY_ENTER);
			AppData.GetInstance().frmGame_.ShowBlockDetail(GameForm.allBlock_[5][5][5]);
			GameDriver.Frames(2);
			Assert.Contains(AppData.blockData_[0].name_, GameDriver.Screen());
			GameDriver.Key(Def.KEY_ENTER);
			Assert.IsType<GameForm>(FormManager.GetInstance().GetTopForm());
		}

		[Fact]
		public void JobChangeSucceedsOrFailsByItsOdds()
		{
			Human h = OpenJobList();
			Human b = h.GetThisBaseHuman();
			Assert.Contains("仕事7 28%", GameDriver.Screen());	// stats 10 of 35 needed: 7 of 25 each
			Pick(1);											// 5 needed: 100%
			Assert.Contains("仕事1になりました", GameDriver.Screen());
			Assert.Equal(1, h.jobId_);
			Assert.Equal(1, b.jobId_);
			GameDriver.Key(Def.KEY_ENTER);
			b.staSport_ = b.staIQ_ = b.staSense_ = b.staCharm_ = 0;
			GameDriver.Key(Def.KEY_ENTER);
			Pick(7);
			Assert.Contains("仕事7になれませんでした (確率 0%)", GameDriver.Screen());
			Assert.False(SubForm.nowJobChangeSuccess);
			Assert.Equal(1, b.jobId_);
		}

		[Fact]
		public void TheResidentsOwnJobNeedsNoRoll()
		{
			Human h = OpenJobList();
			Pick(0);
			Assert.Contains("今も仕事0です", GameDriver.Screen());
			Assert.True(SubForm.nowJobSame);
			Assert.False(SubForm.nowJobChangeSuccess);
			Assert.Equal(0, h.jobId_);
			// the window closes by itself once its visitor is gone
			GameDriver.Key(Def.KEY_ENTER);
			GameForm.allHumans_.RemoveAllElements();
			GameDriver.Frames(2);
			Assert.IsType<GameForm>(FormManager.GetInstance().GetTopForm());
		}
	}
}
