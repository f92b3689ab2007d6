using System;
using Xunit;
using bririlin.unity.form;
using bririlin.unity.ui;

namespace Game.Tests
{
	public class PurchaseTests
	{
		private static main.AppData Ad { get { return main.AppData.GetInstance(); } }

		/// <summary>A new park whose date is set to year 1, month 3 (year*12+month = 15).</summary>
		private static void ParkAtGate()
		{
			GameDriver.Boot();
			GameDriver.NewGame("ひまわり公園");
			Ad.save_.ints[0] = 1;
			Ad.save_.ints[1] = 3;
		}

		/// <summary>Puts back what the purchase flows and the extras leave in statics.</summary>
		private static void Reset()
		{
			Dialog.Answers.Clear();
			CYReceiver.SetPaid(false);
			CYReceiver.PayFailed = false;
			ThirdPartyPlatform.IsBuyGameNextPlayer = false;
			ThirdPartyPlatform.iBuyGameNextPlayer = 0;
			main.AppData.IsBuyGameNextPlayer = 0;
			GameDefines.ISGONEXT = 0;
			main.Main.QRCode = false;
		}

		[Fact]
		public void FullGameGateStaysShutUnpaidAndOpensOnlyWhenPaid()
		{
			try {
				ParkAtGate();
				// buy -> login, order: unpaid, the failure dialog; quit -> "否" -> the prompt again
				Dialog.Answers.Enqueue(1);
				Dialog.Answers.Enqueue(2);
				Dialog.Answers.Enqueue(2);
				GameDriver.Frames(30);
				Assert.Equal("付费购买", Dialog.LastShown.GetTitle());
				Assert.Equal(0, ThirdPartyPlatform.iBuyGameNextPlayer);
				int clock = Ad.save_.ints[3];
				GameDriver.Frames(10);
				Assert.Equal(clock, Ad.save_.ints[3]);
				Assert.False(main.AppData.CheckIsBuyGameTicket());

				// the test's own calls: the order and payment finish, then the platform says bought
				CYReceiver.SetPaid(true);
				Dialog.Answers.Enqueue(1);
				GameDriver.Frames(10);
				Assert.Equal(5, ThirdPartyPlatform.iBuyGameNextPlayer);
				ThirdPartyPlatform.IsBuyGameNextPlayer = true;
				GameDriver.Frames(3);
				Assert.Equal("购买成功", Dialog.LastShown.GetTitle());
				Assert.Equal(0, ThirdPartyPlatform.iBuyGameNextPlayer);
				clock = Ad.save_.ints[3];
				GameDriver.Frames(10);
				Assert.NotEqual(clock, Ad.save_.ints[3]);
			} finally {
				Reset();
			}
		}

		[Fact]
		public void QuittingAtTheGateEndsTheGame()
		{
			try {
				ParkAtGate();
				Dialog.Answers.Enqueue(2);
				Dialog.Answers.Enqueue(1);
				Assert.Throws<InvalidOperationException>(() => GameDriver.Frames(30));
				Assert.Equal("确认退出", Dialog.LastShown.GetTitle());
				Assert.True(IApplication.GetCurrentApp().IsTerminated());
			} finally {
				Reset();
			}
		}

		[Fact]
		public void RemoveAdsUnpaidEndsInItsFailureAndAdsStayOnFromTheTitleAndThePark()
		{
			try {
				// the title: a cancel at the price dialog leaves the title on its menu
				GameDriver.Boot();
				Dialog.Answers.Enqueue(2);
				GameDriver.TapArea(0x210000);
				GameDriver.Frames(3);
				Assert.Equal("付费去广告", Dialog.LastShown.GetTitle());
				Assert.Equal(0, GameDefines.ISGONEXT);
				Assert.Contains("スタート", GameDriver.Screen());
				// buy, retry once, cancel: on the title, then in the park
				for (int park = 0; park < 2; park++) {
					if (park == 1) {
						GameDriver.NewGame("ひまわり公園");
					}
					Dialog.Answers.Enqueue(1);
					Dialog.Answers.Enqueue(1);
					Dialog.Answers.Enqueue(2);
					GameDriver.TapArea(0x210000);
					GameDriver.Frames(10);
					Assert.Equal("购买失败", Dialog.LastShown.GetTitle());
					Assert.Equal(0, GameDefines.ISGONEXT);
				}
				Assert.IsType<form.GameForm>(form.FormManager.GetInstance().GetTopForm());
				Assert.True(GameDefines.ADMOB_ENABLE);
				Assert.Equal(0, main.AppData.m_IsPaySuccess_removeAD);
				Assert.NotEqual(1, Ad.sysSave_.ints[main.AppData.SYSSAVEI_CLOSEAD]);
			} finally {
				Reset();
			}
		}

		// The site soft key on the title; in the park's menu TapTap twice, then 二维码: the host's QR view,
		// closed by a tap or by back, gives the park back; none of them presses the menu's row.
		[Fact]
		public void ExtrasDoOnlyTheirOwnActAndTheQRViewCloses()
		{
			try {
				GameDriver.Boot();
				Canvas.LastBrowserUrl = null;
				GameDriver.Key(Def.KEY_SOFT1);
				Assert.NotNull(Canvas.LastBrowserUrl);
				Assert.Contains("スタート", GameDriver.Screen());

				GameDriver.NewGame("ひまわり公園");
				GameDriver.TapArea(0x1A0004);
				GameDriver.Frames(3);
				FormBase menu = form.FormManager.GetInstance().GetTopForm();
				for (int i = 0; i < 2; i++) {
					GameDriver.TapArea(0x240000);
					GameDriver.Frames(3);
				}
				Assert.Same(menu, form.FormManager.GetInstance().GetTopForm());

				IApplication.GetCurrentApp().SetOrientation(1);
				GameDriver.TapArea(0x220000);
				Assert.True(main.Main.QRCode);
				Assert.True(GameDefines.canclickbutton);
				Assert.Equal(0, IApplication.GetCurrentApp().GetOrientation());
				GameDriver.Frames(5);
				Assert.Equal("", GameDriver.Screen());
				GameDriver.Tap(120, 140);
				Assert.False(main.Main.QRCode);
				Assert.False(GameDefines.canclickbutton);
				Assert.Equal(1, IApplication.GetCurrentApp().GetOrientation());
				Assert.Equal(0, GameDefines.nowScreen);
				Assert.Contains("セーブ", GameDriver.Screen());
				GameDriver.TapArea(0x220000);
				GameDriver.Key(Def.KEY_SOFT2);
				Assert.False(main.Main.QRCode);
				Assert.Same(menu, form.FormManager.GetInstance().GetTopForm());
				Assert.Contains("セーブ", GameDriver.Screen());
			} finally {
				Reset();
				IApplication.GetCurrentApp().SetOrientation(0);
			}
		}
	}
}
