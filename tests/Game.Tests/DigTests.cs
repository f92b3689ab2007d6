using System.Linq;
using Xunit;
using bririlin.unity.ui;
using form;

namespace Game.Tests
{
	public class DigTests
	{
		private static bool InPark()
		{
			return FormManager.GetInstance().GetTopForm() is GameForm && Canvas.GetInstance().GetTouchAreas().Any(t => t.value == 0x1A0000);
		}

		private static void Close()
		{
			for (int i = 0; i < 20 && !InPark(); i++) {
				GameDriver.Key(Def.KEY_ENTER);
				GameDriver.Frames(20);
			}
		}

		private static void EnterPark()
		{
			GameDriver.Boot();
			GameDriver.NewGame("ひまわり公園");
			Close();
		}

		// The camera is put over block (bx, by) and the screen is tapped where GetBlock finds its top.
		private static int Dug()
		{
			int n = 0;
			for (int x = 0; x < 26; x++) for (int y = 34; y < 60; y++) if (GameForm.allBlock_[x][y][4] == null || GameForm.allBlock_[x][y][4].CheckCrash()) n++;
			return n;
		}

		// Block (or chip) tapped, then the dig button.
		private static void Dig(int bx, int by)
		{
			Close();
			GameDriver.TapBlock(bx, by);
			Close();
			GameDriver.TapArea(0x130001);
			GameDriver.Frames(3);
		}

		// Menu flag 6 comes with a resident's reward in play: it is set here. Beside the entrance (x 0-4) the start's ground is flat, two layers high.
		private static void EnterParkToDig()
		{
			EnterPark();
			GameForm.SetMenuEnableFlag(6, true);
		}

		[Fact]
		public void DiggingOpensTheMapThenDigsBlocksAndChipsForDigPoints()
		{
			EnterParkToDig();
			Dig(25, 40);
			Assert.IsType<SubForm>(FormManager.GetInstance().GetTopForm());
			Assert.False(GameForm.GetOpenMap(25, 40));
			Assert.Equal(30, GameForm.digPoint_);
			Dig(25, 40);
			Assert.True(GameForm.GetOpenMap(25, 40));
			Assert.False(GameForm.allBlock_[25][40][4].CheckCrash());
			Assert.Equal(29, GameForm.digPoint_);
			Dig(1, 40);
			Assert.Null(GameForm.allBlock_[1][40][4]);
			Assert.Equal(28, GameForm.digPoint_);
			GameForm.SetChipToMap(0, 3, 50);
			Dig(3, 50);
			Assert.Equal(0, GameForm.allChips_.Size());
			Assert.Equal(28 - main.AppData.chipData_[0].digCost_, GameForm.digPoint_);
			GameForm.digPoint_ = 0;
			Dig(2, 40);
			Assert.NotNull(GameForm.allBlock_[2][40][4]);
			Assert.Equal(0, GameForm.digPoint_);
		}

		// A block of each kind of the start's ground is dug (kind 1 of the base beside the entrance, kind 0 of the random terrain; their drop odds, 30 in 100, made sure), each drops its item; 行動 -> 合成 makes 小さな爆弾 of the two, and the bomb (tool 1) digs its 3x3 square free; with none left it digs nothing; a held 爆弾 (tool 2, of materials the ground does not hold) digs 5x5.
		[Fact]
		public void BombsMadeOfDugItemsDigTheirSquareFreeAndNothingWithout()
		{
			EnterParkToDig();
			GameForm.SetMenuEnableFlag(7, true);
			Assert.Equal(0, GameForm.haveItemAll_[0] + GameForm.haveItemAll_[1]);
			GameForm.allBlock_[0][40][4].dropComp_1_ = 100;
			GameForm.allBlock_[6][40][GameForm.depthMap_[6][40]].dropComp_1_ = 100;
			// The first dig only talks; a visitor in the way takes a tap, and the block is tapped again.
			for (int i = 0; i < 8 && (GameForm.haveItemAll_[0] == 0 || GameForm.haveItemAll_[1] == 0); i++) {
				Close();
				GameDriver.TapBlock(GameForm.haveItemAll_[1] == 0 ? 0 : 6, 40);
				Close();
				if (Canvas.GetInstance().GetTouchAreas().Any(t => t.value == 0x130001)) {
					GameDriver.TapArea(0x130001);
					GameDriver.Frames(3);
				}
			}
			Close();
			GameDriver.ComposeFirstItem();
			Assert.Equal(1, GameForm.haveCompItemAll_[0]);
			GameForm.AddNewCompItem(1);
			int dug = Dug(), dig = GameForm.digPoint_;
			GameDriver.Frames(30);
			Assert.Contains("新しい道具が使え", GameDriver.Screen());
			GameDriver.Key(Def.KEY_ENTER);
			for (int i = 0; i < 5 && !InPark(); i++) {
				GameDriver.Key(Def.KEY_SOFT2);
			}
			Close();
			GameDriver.TapBlock(2, 45);
			Close();
			GameDriver.TapBlock(2, 45);
			Close();
			GameDriver.TapArea(0x1E0001);
			Assert.Equal(1, GameForm.nowSelectDigTool_);
			GameDriver.TapArea(0x130001);
			GameDriver.Frames(3);
			Assert.Equal(dug + 9, Dug());
			Assert.Null(GameForm.allBlock_[3][46][4]);
			Assert.Equal(0, GameForm.haveCompItemAll_[0]);
			Assert.Equal(dig, GameForm.digPoint_);
			Dig(2, 51);
			Assert.Equal(dug + 9, Dug());
			GameDriver.TapArea(0x1E0001);
			Assert.Equal(2, GameForm.nowSelectDigTool_);
			Dig(2, 51);
			Assert.Equal(dug + 34, Dug());
			Assert.Equal(0, GameForm.haveCompItemAll_[1]);
		}
		// J11: a grass area (animals, max 3) and a pond (fish only) placed as the build list's place button does; each hour animals come to the grass only, up to its max.
		[Fact]
		public void AnimalsComeHourlyToAnAnimalAreaUpToItsMax()
		{
			EnterParkToDig();
			var game = (GameForm)FormManager.GetInstance().GetTopForm();
			foreach (int kind in new[] { 3, 4 }) {
				GameForm.nowSetArea_ = GameForm.select_ = kind;
				GameForm.placeBlock_ = GameForm.GetBlockPos(1, 33 + kind * 4);
				game.SetAreaAction();
			}
			Assert.Equal(3, GameForm.GetAreaKind(2, 44));
			Assert.Equal(4, GameForm.GetAreaKind(2, 48));
			int grass = GameForm.GetAreaProductId(2, 44), pond = GameForm.GetAreaProductId(2, 48);
			System.Func<int, bool, int> count = (pid, fish) => Enumerable.Range(0, GameForm.allAnimal_.Size()).Count(i => GameForm.allAnimal_.ElementAt(i).areaProductId_ == pid && (fish || !GameForm.allAnimal_.ElementAt(i).IsFish()));
			for (int h = 0; h < 4; h++) {
				main.AppData.GetInstance().save_.ints[2] = 1;
				main.AppData.GetInstance().save_.ints[3] = (h + 1) * 14400 - 100;
				GameDriver.Frames(40);
				Assert.Equal(System.Math.Min(h + 1, 3), count(grass, true));
			}
			Assert.Equal(0, count(pond, false));
		}
	

		// J11: the grass area's icon tapped opens the summon list; an empty category is refused; a chosen one rolls at the odds of the area's blocks against the animal's needs (dice seeded) and the animal comes to the area.
		[Fact]
		public void AreaIconSummonsAnAnimalOfTheChosenCategory()
		{
			EnterParkToDig();
			var game = (GameForm)FormManager.GetInstance().GetTopForm();
			GameForm.nowSetArea_ = GameForm.select_ = 3;
			GameForm.placeBlock_ = GameForm.GetBlockPos(1, 45);
			game.SetAreaAction();
			int pid = GameForm.GetAreaProductId(2, 44);
			GameForm.SetSummonableAnimal(17);
			GameForm.SetSummonableAnimal(21);
			Close();
			GameDriver.TapBlock(2, 44);
			int[] lo = GameForm.areaMenuTouchList_.ElementAt(0);
			GameDriver.Tap(lo[0] + lo[2] / 2, lo[1] - lo[3] / 2);
			var list = Assert.IsType<SubForm>(FormManager.GetInstance().GetTopForm());
			Assert.Equal(SubForm.TYPE_SUMMON_ANIMAL_DEF_SELECT, list.type_);
			GameDriver.Frames(1);
			Assert.Contains("草むら 2", GameDriver.Screen());
			GameDriver.Key(Def.KEY_ENTER);
			Assert.Same(list, FormManager.GetInstance().GetTopForm());
			GameDriver.Key(Def.KEY_DOWN);
			GameDriver.Key(Def.KEY_ENTER);
			var result = Assert.IsType<SubForm>(FormManager.GetInstance().GetTopForm());
			Assert.Equal(SubForm.TYPE_SUMMON_ANIMAL_DEF, result.type_);
			Assert.Equal(1, SubForm.nowSummonAnimal_.summonCategory_);
			Assert.Equal(75, SubForm.nowAnimalSummonProb_);	// the area's 9 cells of two blocks: 18 of the 24 nature it needs
			Assert.Contains(SubForm.nowSummonAnimal_.name_ + " 75%", GameDriver.Screen());
			int before = GameForm.allAnimal_.Size();
			GameDriver.Key(Def.KEY_ENTER);
			Assert.Same(list, FormManager.GetInstance().GetTopForm());
			Assert.Equal(before + 1, GameForm.allAnimal_.Size());
			Assert.Equal(pid, GameForm.allAnimal_.LastElement().areaProductId_);
			// a block held (as a reward gives) and stacked on a cell of the area in build mode's tab 4:
			// the same animal's odds in the area made so rise to 19 of 24; a tap on the area shows its icon
			for (int i = 0; i < 5 && !InPark(); i++) {
				GameDriver.Key(Def.KEY_SOFT2);
			}
			GameForm.AddHaveBlock(1);
			GameDriver.TapArea(0x1A0000);
			GameDriver.Frames(60);
			GameDriver.SelectUntil(0x150004);
			GameDriver.TapArea(0x150004);
			GameDriver.Frames(3);
			GameDriver.TapArea(0x20001);
			GameDriver.TapBlock(2, 44);
			Assert.Equal(0, GameForm.haveBlockAll_[1]);
			GameDriver.Key(Def.KEY_SOFT2);
			GameDriver.Key(Def.KEY_SOFT2);
			Close();
			GameDriver.TapBlock(3, 45);
			lo = GameForm.areaMenuTouchList_.ElementAt(0);
			GameDriver.Tap(lo[0] + lo[2] / 2, lo[1] - lo[3] / 2);
			GameDriver.Key(Def.KEY_DOWN);
			GameDriver.Key(Def.KEY_ENTER);
			Assert.Equal(79, SubForm.nowAnimalSummonProb_);
			Assert.Contains(SubForm.nowSummonAnimal_.name_ + " 79%", GameDriver.Screen());
			before = GameForm.allAnimal_.Size();
			GameDriver.Key(Def.KEY_ENTER);
			Assert.Equal(before + 1, GameForm.allAnimal_.Size());
		}

		// J11: a visitor's throw at an animal adds love by that visitor's own sense, doubled when it likes the animal's kind; one saved in flight lands after the load.
		[Fact]
		public void AVisitorsThrowAddsLoveByThatVisitorsSense()
		{
			EnterParkToDig();
			var game = (GameForm)FormManager.GetInstance().GetTopForm();
			GameForm.nowSetArea_ = GameForm.select_ = 3;
			GameForm.placeBlock_ = GameForm.GetBlockPos(1, 45);
			game.SetAreaAction();
			main.AppData.GetInstance().save_.ints[2] = 1;
			main.AppData.GetInstance().save_.ints[3] = 14400 - 100;
			GameDriver.Frames(40);
			data.Animal animal = GameForm.allAnimal_.LastElement();
			int kind = main.AppData.characters_.First(c => c.id_ > 0 && c.likeAnimalKind_ == animal.kind_).id_;
			// a summon is called off when the visitor finds nothing to do: it is tried again
			for (int i = 0; i < 20 && !GameForm.nowHumanExist_[kind]; i++) game.SummonChara(kind, true);
			game.Human visitor = GameForm.allHumans_.LastElement();
			Assert.Equal(kind, visitor.id_);
			int love = animal.love_;
			int expected = (1 + (int)System.Math.Sqrt(GameForm.GetHumanBaseData(kind).staSense_) / (animal.GetLv() / 3 + 1)) * 2 * 2;
			visitor.MakeLikeToAnimal(animal.productId_);
			GameDriver.Frames(32);
			Assert.Equal(expected, animal.love_ - love);
			// a throw saved in flight (its thrower's id is not saved) lands after the load
			visitor.MakeLikeToAnimal(animal.productId_);
			GameDriver.Frames(3);
			GameDriver.TapArea(0x1A0004);
			GameDriver.TapArea(0x1B0000);
			GameDriver.Key(Def.KEY_ENTER);
			GameDriver.Restart();
			foreach (int key in new[] { Def.KEY_ENTER, Def.KEY_DOWN, Def.KEY_ENTER, Def.KEY_ENTER }) GameDriver.Key(key);
			love = GameForm.GetAnimalFromProductId(animal.productId_).love_;
			GameDriver.Frames(32);
			Assert.True(GameForm.GetAnimalFromProductId(animal.productId_).love_ > love);
		}

		// J11: with a facility on every cell of the grass area, an animal summoned from its icon still comes to it.
		[Fact]
		public void AnimalSummonedToAnAreaFullOfFacilitiesComes()
		{
			EnterParkToDig();
			var game = (GameForm)FormManager.GetInstance().GetTopForm();
			GameForm.nowSetArea_ = GameForm.select_ = 3;
			GameForm.placeBlock_ = GameForm.GetBlockPos(1, 45);
			game.SetAreaAction();
			int pid = GameForm.GetAreaProductId(2, 44);
			GameForm.SetSummonableAnimal(17);
			GameForm.SetSummonableAnimal(21);
			Close();
			GameDriver.TapBlock(2, 44);
			int[] lo = GameForm.areaMenuTouchList_.ElementAt(0);
			for (int x = 1; x <= 3; x++) for (int y = 43; y <= 45; y++) GameForm.SetChipToMap(0, 3, x, y, true);
			GameDriver.Tap(lo[0] + lo[2] / 2, lo[1] - lo[3] / 2);
			GameDriver.Key(Def.KEY_DOWN);
			GameDriver.Key(Def.KEY_ENTER);
			int before = GameForm.allAnimal_.Size();
			GameDriver.Key(Def.KEY_ENTER);
			Assert.Equal(before + 1, GameForm.allAnimal_.Size());
			Assert.Equal(pid, GameForm.allAnimal_.LastElement().areaProductId_);
		}
	}
}
