/*
 * Checks saving and loading end to end through the game driver. Each test boots, sets up park
 * state, saves it by the system menu, the clock or a soft key, then restarts and checks what the
 * title screen shows and what continuing restores. Money is changed after each save so the asserts
 * can tell the stored value from the live one. The last test damages a record to check that
 * loading falls back to its copy.
 */
using System;
using System.IO;
using Xunit;
using bririlin.unity.form;
using bririlin.unity.io;
using bririlin.unity.ui;
using form;
using main;

namespace Game.Tests
{
	public class SaveTests
	{
		static AppData A { get { return AppData.GetInstance(); } }

		static void Boot() { GameDriver.Boot(); }

		static void Restart() { GameDriver.Restart(); }

		static bool InPark()
		{
			// True only when the park form is the current form, so a load that stops on any other
			// window fails the test.
			return FormManager.GetInstance().GetCurrentForm() == A.frmGame_;
		}

		[Fact]
		public void SystemMenuSaveShowsOnTitleAndContinueRestoresThePark()
		{
			Boot();
			GameDriver.NewGame("ひまわり公園");
			A.secureMoney_ = 51234;
			A.save_.ints[1] = 2;
			A.secureUserCount_ = 7;
			// After loading, this added chip is expected to be the only one, with kind 5.
			GameForm.allChips_.AddElement(new data.Chip(5, 20, 21));
			int animals = GameForm.allAnimal_.Size();
			GameDriver.TapArea(0x1A0004);
			GameDriver.TapArea(0x1B0000);
			Assert.Contains("ゲームセーブ中", GameDriver.Screen());
			GameDriver.Key(Def.KEY_ENTER);
			// Added after the save, so the 51,234 expected after the restart shows the stored
			// value and not the live one.
			A.AddMoney(5000);

			Restart();
			GameDriver.Key(Def.KEY_ENTER);
			GameDriver.Key(Def.KEY_DOWN);
			string title = GameDriver.Screen();
			Assert.Contains("ひまわり公園", title);
			Assert.Contains(" 1年3 月", title);
			Assert.Contains("51,234", title);
			GameDriver.Key(Def.KEY_ENTER);
			Assert.Contains("続きから", GameDriver.Screen());
			GameDriver.Key(Def.KEY_ENTER);
			GameDriver.Frames(3);
			Assert.True(InPark());
			Assert.Equal(51234, A.secureMoney_.Get());
			Assert.Equal(2, A.save_.ints[1]);
			Assert.InRange(A.secureUserCount_.Get(), 7, 8);	// a visitor may arrive in the frames after the load
			Assert.Equal(animals, GameForm.allAnimal_.Size());
			Assert.Equal(1, GameForm.allChips_.Size());
			Assert.Equal(5, GameForm.allChips_.ElementAt(0).kind_);
			Assert.Equal("ひまわり公園", A.save_.strs[0]);
		}

		[Fact]
		public void AutoSaveAtTenOfferedOnTitleAndResumes()
		{
			Boot();
			GameDriver.NewGame("さくら公園");
			A.save_.ints[3] = 4 * 14400 - 40;	// 9:59 of the day's second quarter
			A.secureMoney_ = 50777;
			// Ten frames carry the clock past 10:00, where the suspend data is expected to hold
			// 50,777; the 1000 added next comes too late to be stored.
			GameDriver.Frames(10);
			A.AddMoney(1000);

			Restart();
			GameDriver.Key(Def.KEY_ENTER);
			string title = GameDriver.Screen();
			Assert.Contains("中断データから再開", title);
			Assert.Contains("さくら公園", title);
			Assert.Contains("50,777", title);
			Assert.Contains("空きスロット", title);
			GameDriver.Key(Def.KEY_ENTER);
			GameDriver.Frames(3);
			Assert.True(InPark());
			Assert.Equal(50777, A.secureMoney_.Get());
			Assert.Equal("さくら公園", A.save_.strs[0]);
		}

		[Fact]
		public void SaveKeyThenDeleteEmptiesTheSlot()
		{
			Boot();
			GameDriver.Key(Def.KEY_ENTER);
			GameDriver.Key(Def.KEY_UP);	// no suspend data yet: the cursor stays on the save row
			Assert.Contains("セーブデータを読込", GameDriver.Screen());
			GameDriver.Key(Def.KEY_ENTER);
			dalviren.panel.MainPanel.Answer("もみじ公園");
			GameDriver.Frames(20);
			GameDriver.TapArea(0x1A0001);
			GameDriver.Key(Def.KEY_SOFT1);
			// Entry 6 of the system save is -1 while the slot is empty, as asserted once the
			// delete is done.
			Assert.NotEqual(-1, A.sysSave_.ints[6]);

			Restart();
			GameDriver.Key(Def.KEY_ENTER);
			GameDriver.Key(Def.KEY_DOWN);
			GameDriver.Key(Def.KEY_ENTER);
			GameDriver.Key(Def.KEY_DOWN);
			GameDriver.Key(Def.KEY_DOWN);
			// This key path is expected to reach the delete row; the slot must read empty here and
			// again after a second restart.
			GameDriver.Key(Def.KEY_ENTER);
			Assert.Contains("空きスロット", GameDriver.Screen());
			Restart();
			GameDriver.Key(Def.KEY_ENTER);
			Assert.Contains("空きスロット", GameDriver.Screen());
			Assert.Equal(-1, A.sysSave_.ints[6]);
		}

		[Fact]
		public void BrokenManualRecordLoadsFromItsCopyAndOnlyMendsItself()
		{
			Boot();
			GameDriver.NewGame("ひまわり公園");
			A.secureMoney_ = 50000;
			GameDriver.TapArea(0x1A0001);	// suspend save
			GameDriver.Key(Def.KEY_SOFT1);	// manual save
			A.AddMoney(300);
			GameDriver.Key(Def.KEY_ENTER);
			GameDriver.Key(Def.KEY_SOFT2);
			GameDriver.TapArea(0x1A0001);	// a later suspend save
			// The suspend record is kept to prove that mending the manual record leaves it
			// untouched.
			byte[] suspend = RecordStore.ReadRecord(0, 3);
			Assert.NotEqual(RecordStore.ReadRecord(0, 11), suspend);
			// Three bytes make record 1 unreadable, so the load must come from record 11, its
			// copy.
			RecordStore.WriteRecord(0, 1, new byte[] { 1, 2, 3 });

			Restart();
			GameDriver.Key(Def.KEY_ENTER);
			GameDriver.Key(Def.KEY_DOWN);
			GameDriver.Key(Def.KEY_ENTER);
			GameDriver.Key(Def.KEY_ENTER);
			GameDriver.Frames(3);
			Assert.True(InPark());
			// 50,000 rather than 50,300 shows the data came from the manual save's copy.
			Assert.Equal(50000, A.secureMoney_.Get());
			Assert.Equal(RecordStore.ReadRecord(0, 11), RecordStore.ReadRecord(0, 1));
			Assert.Equal(suspend, RecordStore.ReadRecord(0, 3));
		}
	}
}
