/*
 * Holds the park's entrance-fee, digging, animal-summon, treasure-marker and per-cell bonus logic,
 * all working on static state shared across the GameForm partial class. Fee changes adjust the raw
 * total entranceFee_, and GetEntranceFee turns a raw total into the displayed fee through a banded
 * curve and a comp-item bonus; DrawEntranceFee uses this to preview a placement.
 * DrawSelectNeedDigPoint shows the cost of the targeted block or chip, and DigAction spends dig
 * points once the digFrame_ countdown ends. GetSortSummonAnimalCategory fills
 * allAnimalSummonData_, which GetSummonAnimalKindAmount reads afterwards. The Culc and Make
 * methods rebuild grids and lists that their getters read as stored, so they must run again after
 * chips move.
 */
using Assets.Scripts.data;
using data;
using java.util;
using bririlin.common.cfg;
using bririlin.unity;
using bririlin.unity.surface;
using bririlin.unity.ui;
using bririlin.unity.util;
using surface;
using System;

namespace form
{
	public partial class GameForm : MyFormBase
	{
		/// <summary>
		/// Forwards with force set to false.
		/// </summary>
		public void DrawNowSetInfo(Graphics g)
		{
			DrawNowSetInfo(g, false);
		}

		public void DrawNowSetInfo(Graphics g, bool force)
		{
		}

		/// <summary>
		/// Raises the raw fee total. The popup string is rebuilt only for a non-zero change, and it
		/// shows the curved value from GetEntranceFee rather than the raw total.
		/// </summary>
		public static void AddEntranceFee(int add)
		{
			entranceFee_ += add;
			if (add != 0)
			{
				entranceFeeStr_ = StringUtil.Replace(MyFormBase.LT("入場料が<co=2222FF><0>Ｇ</co>になりました"), string.Empty + GetEntranceFee());
			}
		}

		/// <summary>
		/// Mirror of AddEntranceFee. It lowers the raw total and rebuilds the message only when sub
		/// is non-zero.
		/// </summary>
		public static void SubEntranceFee(int sub)
		{
			entranceFee_ -= sub;
			if (sub != 0)
			{
				entranceFeeStr_ = StringUtil.Replace(MyFormBase.LT("入場料が<co=2222FF><0>Ｇ</co>になりました"), string.Empty + GetEntranceFee());
			}
		}

		/// <summary>
		/// Resets the raw total to zero.
		/// </summary>
		public static void CulcEntranceFee(bool showPopup)
		{
			entranceFee_ = 0;
		}

		public static int GetEntranceFee()
		{
			return GetEntranceFee(0);
		}

		/// <summary>
		/// yosou is added to the raw total only for this calculation, so callers can preview a fee
		/// without changing entranceFee_. Each band above 200 is flattened by a smaller slope and
		/// then shifted by that band's offset. The result is then scaled by a percentage bonus from
		/// comp item 29. Integer casts truncate at every step.
		/// </summary>
		public static int GetEntranceFee(int yosou)
		{
			int num = entranceFee_ + yosou;
			if (num <= 200)
			{
				// Up to 200 the raw value passes through unchanged.
				num = (int)((float)num * 1f);
			}
			else if (num <= 500)
			{
				// For example, a raw 300 gives (100 * 0.6) + 200 = 260, and a raw 500 gives 380.
				num = (int)((float)(num - 200) * 0.6f) + 200;
			}
			else if (num <= NEED_FEE_3)
			{
				num = (int)((float)(num - 500) * 0.3f) + NEED_P_2;
			}
			else if (num <= NEED_FEE_4)
			{
				// The top two bands share one slope and differ only in their start point and
				// offset.
				num = (int)((float)(num - NEED_FEE_3) * 0.24285714f) + NEED_P_3;
			}
			else
			{
				num = (int)((float)(num - NEED_FEE_4) * 0.24285714f) + NEED_P_4;
			}
			int num2 = 29;
			CompItem targetCompItem = main.AppData.GetTargetCompItem(num2);
			int haveCompItem = GetHaveCompItem(num2);
			// The bonus is effVal_ percent for each held copy. With effVal_ 5 and 2 copies, a
			// curved 380 becomes 110 * 380 / 100 = 418. With no copies it stays at 380.
			return (100 + targetCompItem.effVal_ * haveCompItem) * num / 100;
		}

		/// <summary>
		/// Spawns one kind-10 DangeonTool per medal at the same point, giving each its index and
		/// the total so they can differ, then credits all of them with a single AddMedal call.
		/// </summary>
		public static void GenerateMedal(double x, double y, double z, int amount)
		{
			for (int i = 0; i < amount; i++)
			{
				dangeonTools_.AddElement(new DangeonTool(10, x, y, z, i, (Chip)null, false, amount));
			}
			AddMedal(amount);
		}

		/// <summary>
		/// Returns immediately unless Config.DEBUG is set. Otherwise it sets every menu, rod, area,
		/// chip, invest, research, challenge, animal, concour and band flag to its unlocked state.
		/// The map rebuild calls run last so they see the widened restricted area.
		/// </summary>
		public static void AllFlagOpen()
		{
			if (!Config.DEBUG)
			{
				return;
			}
			for (int i = 0; i < 8; i++)
			{
				SetMenuEnableFlag(i, true);
			}
			for (int i = 0; i < enableRod_.Length; i++)
			{
				enableRod_[i] = true;
			}
			passBoost_ = 2000;
			for (int i = 0; i < charaComerFlag_.Length; i++)
			{
				charaComerFlag_[i] = 100;
			}
			for (int i = 0; i < SAVE_DATA_EX_GAMESPEED; i++)
			{
				main.AppData.SetEnableEventList(i);
			}
			for (int i = 0; i < Area.AREA_ALL; i++)
			{
				AddHaveArea(i, 2);
				discoverAreaList_[i] = true;
			}
			for (int i = 0; i < Chip.KIND_CHIP_ALL; i++)
			{
				// Only chip kinds with a non-negative rare_ are granted and marked discovered.
				if (main.AppData.chipData_[i].rare_ >= 0)
				{
					AddHaveChip(i, 1);
					discoverChipList_[i] = true;
				}
			}
			for (int i = 0; i < discoverJobList_.Length; i++)
			{
				discoverVehicleList_[i] = true;
			}
			for (int i = 0; i < Invest.INVEST_ALL; i++)
			{
				SetInvestAvailable_(i);
			}
			for (int i = 0; i < Research.RESEARCH_ALL; i++)
			{
				SetResearchAvailable_(i);
			}
			AddNewChallengeAll();
			for (int i = 0; i < discoverJobList_.Length; i++)
			{
				discoverVehicleList_[i] = true;
			}
			for (int i = 0; i < Animal.KIND_ALL; i++)
			{
				Animal targetAnimal = main.AppData.GetTargetAnimal(i);
				if (targetAnimal.summonOK_)
				{
					SetSummonableAnimal(i);
				}
			}
			for (int i = 0; i < allCouncourAmount_; i++)
			{
				SetConcourOK(i);
			}
			for (int i = 0; i < bandPermitFlag_.Length; i++)
			{
				// A Band is built here only to read the comeHour_ value that the permit needs.
				Band band = new Band(i);
				SetBandPermit(i, true, band.comeHour_, 100);
			}
			EnableSyaberu(0);
			EnableSyaberu(1);
			EnableSyaberu(2);
			// Every other check in this file compares x <= RESTRICT_AREA_X and y >=
			// RESTRICT_AREA_Y, so these values admit the whole 60-cell grid.
			RESTRICT_AREA_X = 60;
			RESTRICT_AREA_Y = 0;
			AdjustFence();
			ResetOffscreenAll(2);
			MakeDijkstraMap();
			MakeVariousMapAll();
		}

		/// <summary>
		/// Logs the id and pushes nothing when the talk lookup returns null. Otherwise it pushes
		/// the talk form on the app instance.
		/// </summary>
		public static void MakeTalkForm2(int talkId)
		{
			Talk targetTalk = main.AppData.GetTargetTalk(talkId);
			if (targetTalk == null)
			{
				Log.Print("◆◆◆ MakeTalkForm エラー talkId : " + talkId + " ◆◆◆");
			}
			else
			{
				main.AppData.GetInstance().Push(SubForm.MakeTalkForm(targetTalk));
			}
		}

		/// <summary>
		/// menuMode_ 1 also makes DrawMainMenu return early, which hides the main menu while
		/// building. buildSelect_ ends at 2. The four flags at the end are set for other code to
		/// act on.
		/// </summary>
		public static void ToBuildMode()
		{
			menuMode_ = 1;
			buildSelect_ = -1;
			select_ = -1;
			buildSelectFrame_ = 0;
			targetBlockTemp_ = null;
			targetBlock_ = null;
			targetChip_ = null;
			buildSelect_ = 2;
			preSelect_ = -1;
			readyValue_ = -1;
			targetChipTemp_ = null;
			touchChip_ = null;
			SubForm.ResetScrollPos();
			showBuildDetail_ = true;
			countExistChipFlag_ = true;
			sortBuildListFlag_ = true;
			culcSettablePosFlag_ = true;
		}

		/// <summary>
		/// Works in three passes. First it packs the indices of summonable animals to the front of
		/// a -1-padded array, so flags [F,T,T] give [1,2,-1]. Next it builds an [id, area
		/// probability, summon cost] row for each. Last it clears allAnimalSummonData_ and copies
		/// the rows with a positive probability from row 0 onward, as [id, probability,
		/// summonCategory_]. The shared static array is returned without copying, so a later call
		/// overwrites what earlier callers hold.
		/// </summary>
		public static int[][] GetSortSummonAnimalCategory(int nowSummonAreaProductId_)
		{
			int[] array = new int[summonOKAnimalList_.Length];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = -1;
			}
			int num = 0;
			for (int j = 0; j < array.Length; j++)
			{
				if (summonOKAnimalList_[j])
				{
					array[num] = j;
					num++;
				}
			}
			Vector<int[]> vector = new Vector<int[]>();
			for (int k = 0; k < array.Length; k++)
			{
				int num2 = array[k];
				if (num2 != -1)
				{
					Animal animal = new Animal();
					// The probability helper receives a copy of the animal data, not the stored
					// entry.
					main.AppData.GetTargetAnimal(num2).Copy(animal);
					int culcSummonAnimalProbFromArea = SubForm.GetCulcSummonAnimalProbFromArea(animal, GetAreaKindFromProductId(nowSummonAreaProductId_));
					vector.AddElement(new int[3] { num2, culcSummonAnimalProbFromArea, animal.summonCost_ });
				}
			}
			for (int l = 0; l < main.AppData.animalData_.Length; l++)
			{
				for (int m = 0; m < 3; m++)
				{
					allAnimalSummonData_[l][m] = -1;
				}
			}
			int num3 = 0;
			for (int n = 0; n < main.AppData.animalData_.Length; n++)
			{
				// The loop ends at whichever runs out first, the vector or the animal count. Rows
				// past the last positive entry stay at -1.
				if (n >= vector.Size())
				{
					break;
				}
				int[] array2 = vector.ElementAt(n);
				int num4 = array2[0];
				if (num4 == -1)
				{
					break;
				}
				Animal animal2 = new Animal();
				main.AppData.GetTargetAnimal(num4).Copy(animal2);
				if (array2[1] > 0)
				{
					allAnimalSummonData_[num3][0] = array2[0];
					allAnimalSummonData_[num3][1] = array2[1];
					allAnimalSummonData_[num3][2] = animal2.summonCategory_;
					num3++;
				}
			}
			return allAnimalSummonData_;
		}

		/// <summary>
		/// Draws an animal of the given category from SubForm.animalSummonDataAll_. Rows of that
		/// category are gathered, sorted by probability from highest to lowest, and filtered to
		/// positive probabilities in tempAnimalVec_. Each one is then tried in order with the same
		/// RandPer share. At least one positive candidate must exist, because the share is 100
		/// divided by the candidate count.
		/// </summary>
		public static Animal GetSummonAnimalKind(int animalCategory, int[][] summonAnimalDataList)
		{
			Animal animal = null;
			int num = 0;
			int[][] array = JTool.MakeArray<int[][]>(new int[] { main.AppData.animalData_.Length, 3 });
			int num2 = 0;
			for (int i = 0; i < main.AppData.animalData_.Length; i++)
			{
				int[] array2 = SubForm.animalSummonDataAll_[i];
				if (array2[2] == animalCategory)
				{
					array[num2][0] = array2[0];
					array[num2][1] = array2[1];
					array[num2][2] = array2[2];
					num2++;
				}
			}
			for (int i = num2; i < main.AppData.animalData_.Length; i++)
			{
				int[] array3 = SubForm.animalSummonDataAll_[i];
				if (array3[2] == animalCategory)
				{
					array[num2][0] = -1;
					array[num2][1] = -1;
					array[num2][2] = -1;
				}
			}
			// Bubble sort on element 1 that moves higher probabilities toward index 0. The strict
			// comparison keeps equal entries in their existing order.
			for (int j = 0; j < array.Length; j++)
			{
				for (int k = array.Length - 1; k > j; k--)
				{
					int num3 = array[k - 1][1];
					int num4 = array[k][1];
					if (num4 > num3)
					{
						int[] array4 = new int[3];
						for (int l = 0; l < 3; l++)
						{
							array4[l] = array[k - 1][l];
						}
						for (int m = 0; m < 3; m++)
						{
							array[k - 1][m] = array[k][m];
							array[k][m] = array4[m];
						}
					}
				}
			}
			tempAnimalVec_.RemoveAllElements();
			for (int n = 0; n < array.Length; n++)
			{
				int[] array5 = array[n];
				if (array5[1] > 0)
				{
					tempAnimalVec_.AddElement(array5);
				}
			}
			// With 3 candidates each gets RandPer(33) in turn, so earlier entries, which have
			// higher probabilities, are reached more often. If none passes, the last and lowest
			// entry is used.
			int num5 = 100 / tempAnimalVec_.Size();
			for (int num6 = 0; num6 < tempAnimalVec_.Size(); num6++)
			{
				int[] array6 = tempAnimalVec_.ElementAt(num6);
				if (main.AppData.GetInstance().RandPer(num5))
				{
					animal = main.AppData.GetTargetAnimal(array6[0]);
					break;
				}
			}
			if (animal == null)
			{
				int num7 = tempAnimalVec_.LastElement()[0];
				animal = main.AppData.GetTargetAnimal(num7);
			}
			// A pending rabbitCome_ of 1 overrides the draw once with animal 31, and moving it to
			// 2 stops the override repeating.
			if (rabbitCome_ == 1)
			{
				animal = main.AppData.GetTargetAnimal(31);
				rabbitCome_ = 2;
				return animal;
			}
			if (animal == null)
			{
				animal = main.AppData.GetTargetAnimal(31);
			}
			return animal;
		}

		/// <summary>
		/// Counts rows of allAnimalSummonData_ with a matching category, so
		/// GetSortSummonAnimalCategory must run first. Cleared rows carry category -1, so a
		/// category of -1 counts the empty rows.
		/// </summary>
		public static int GetSummonAnimalKindAmount(int category)
		{
			int num = 0;
			for (int i = 0; i < main.AppData.animalData_.Length; i++)
			{
				int num2 = allAnimalSummonData_[i][1];
				int num3 = allAnimalSummonData_[i][2];
				if (category == num3)
				{
					num++;
				}
			}
			return num;
		}

		/// <summary>
		/// Draws nothing while the score screen, build mode, road or challenge placement is active,
		/// while the menu is off, or while another form is on top.
		/// </summary>
		public void DrawMainMenu(Graphics g)
		{
			if (showSouhyou_)
			{
				return;
			}
			if (!menuOnOff_)
			{
				return;
			}
			if (!apdat_.IsTopForm(this))
			{
				return;
			}
			if (menuMode_ == 1)
			{
				return;
			}
			if (nowSetRoadKind_ != -1)
			{
				return;
			}
			if (nowSetChallengeNaegi_)
			{
				return;
			}
			if (nowSetChallengeEgg_)
			{
				return;
			}
			for (int i = 0; i < 5; i++)
			{
				int num = -7;
				// The five buttons sit 40 pixels apart. Each touch id ORs the button index i into
				// 1703936, so the handler can tell the buttons apart.
				int num2 = CANT_PASS_WATER_AMOUNT + i * 40;
				DrawSebScaled(g, apdat_.resCom_, num, num2 + 4, 54, i + SAVE_DATA_EX_SUMMON_ANIMAL_SELECT, 0.33f);
				bool flag = false;
				if (i == 0 && CheckNewBuildExist())
				{
					flag = true;
				}
				if (i == 1 && (CheckNewQuestExist() || CheckNewResearchExist() || CheckNewInvestExist()))
				{
					flag = true;
				}
				if (i == 2 && CheckNewActExist())
				{
					flag = true;
				}
				// The new-content badge alternates its frame every 8 frames, since frame_ / 8 % 2
				// switches between 0 and 1.
				if (flag)
				{
					apdat_.resCom_.DrawSeb(g, 5f, num2 + 3, 167, frame_ / 8 % 2);
				}
				int ww = 40;
				int hh = 41;
				// Button touches are not registered during a drag, so releasing a drag over a
				// button does not press it.
				if (!nowDrag_)
				{
					GameView.AddTouch(g, 4, num - 3, num2 - 3, ww, hh, 1703936 | i, TouchOption.Create(8));
				}
			}
			// 去广告: the remove-ads purchase (SetTouchValue 0x210000)
			g.DrawString("去广告", 218, 24, 2);
			GameView.AddTouch(g, 4, 196, 20, 44, 18, 0x210000, TouchOption.Create(8));
		}

		/// <summary>
		/// Draws every layer of one frame at (x, y), scaling only the destination size. A
		/// 120-pixel-wide layer at 0.33 is drawn 39.6 pixels wide. Sprite slot 1 is the image
		/// index, slots 2 and 3 are the source position, and slots 4 and 5 are the source size.
		/// Per-layer offsets are not applied.
		/// </summary>
		public static void DrawSebScaled(Graphics g, ResourceManager res, int x, int y, int sebId, int frame, float scale)
		{
			int gameHeight = GameView.GetInstance().GetGameHeight();
			Seb seb = res.seb[sebId];
			int maxFrame = seb.GetMaxFrame();
			int layersNum = seb.GetLayersNum();
			int num = frame;
			for (int i = 0; i < layersNum; i++)
			{
				int[] sprite = seb.GetSprite(num, i);
				int num2 = sprite[1];
				float dstX_ = x;
				float dstY_ = y;
				int width = sprite[4];
				int height = sprite[5];
				int srcX = sprite[2];
				int srcY = sprite[3];
				g.DrawScaledImage(res.img[num2], dstX_, dstY_, (float)width * scale, (float)height * scale, srcX, srcY, width, height);
			}
		}

		/// <summary>
		/// Rebuilds the 60×60 discoverUp_ grid from scratch. Each chip with a positive
		/// aroundEffMass_ adds its rare_ to every cell of a square of that radius. A chip at
		/// (10,20) with radius 2 and rare 3 adds 3 to the 25 cells from (8,18) to (12,22).
		/// Overlapping chips add up, and only cells that pass CheckInnerRestrictArea are written.
		/// </summary>
		public static void CulcDiscoverUp()
		{
			for (int i = 0; i < 60; i++)
			{
				for (int j = 0; j < 60; j++)
				{
					discoverUp_[i][j] = 0;
				}
			}
			for (int i = 0; i < allChips_.Size(); i++)
			{
				Chip chip = allChips_.ElementAt(i);
				int num = (int)chip.x_;
				int num2 = (int)chip.y_;
				int num3 = chip.aroundEffMass_;
				if (num3 <= 0)
				{
					continue;
				}
				int num4 = chip.rare_;
				for (int j = num - num3; j <= num + num3; j++)
				{
					for (int k = num2 - num3; k <= num2 + num3; k++)
					{
						if (CheckInnerRestrictArea(j, k))
						{
							discoverUp_[j][k] += num4;
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the value stored by the last CulcDiscoverUp call, with no bounds check.
		/// </summary>
		public static int GetDiscoverUp(int x, int y)
		{
			return discoverUp_[x][y];
		}

		/// <summary>
		/// Chip coordinates are truncated to whole cells.
		/// </summary>
		public static int GetDiscoverUp(Chip c)
		{
			return GetDiscoverUp((int)c.x_, (int)c.y_);
		}

		/// <summary>
		/// Applies the same square-radius rule as CulcDiscoverUp, but fills qualityUp_.
		/// </summary>
		public static void CulcQualityUp()
		{
			for (int i = 0; i < 60; i++)
			{
				for (int j = 0; j < 60; j++)
				{
					qualityUp_[i][j] = 0;
				}
			}
			for (int i = 0; i < allChips_.Size(); i++)
			{
				Chip chip = allChips_.ElementAt(i);
				int num = (int)chip.x_;
				int num2 = (int)chip.y_;
				int num3 = chip.aroundEffMass_;
				if (num3 <= 0)
				{
					continue;
				}
				int num4 = chip.rare_;
				for (int j = num - num3; j <= num + num3; j++)
				{
					for (int k = num2 - num3; k <= num2 + num3; k++)
					{
						if (CheckInnerRestrictArea(j, k))
						{
							qualityUp_[j][k] += num4;
						}
					}
				}
			}
		}

		public static int GetQualityUp(int x, int y)
		{
			return qualityUp_[x][y];
		}

		public static int GetQualityUp(Chip c)
		{
			return GetQualityUp((int)c.x_, (int)c.y_);
		}

		/// <summary>
		/// Each extra event fires once: its flag is read at index id - 10000 and then set by id.
		/// firstExplore_ counts down one per call and stops at zero, so event 10021 fires on the
		/// call that takes it from 1 to 0.
		/// </summary>
		public static void CheckEventFlag()
		{
			if (GetDiscoverChip(69) || GetDiscoverChip(134) || GetDiscoverChip(70) || GetDiscoverChip(133))
			{
				int num = 10019;
				if (!ExEventFlag_[num - 10000])
				{
					FixEvent targetEvent = main.AppData.GetTargetEvent(num);
					targetEvent.ExeEvent();
					SetExEventFlagTrue(num);
				}
			}
			if (auraShowUp_)
			{
				int num2 = 10020;
				if (!ExEventFlag_[num2 - 10000])
				{
					FixEvent targetEvent2 = main.AppData.GetTargetEvent(num2);
					targetEvent2.ExeEvent();
					SetExEventFlagTrue(num2);
				}
			}
			if (firstExplore_ <= 0)
			{
				return;
			}
			firstExplore_--;
			if (firstExplore_ == 0)
			{
				int num3 = 10021;
				if (!ExEventFlag_[num3 - 10000])
				{
					FixEvent targetEvent3 = main.AppData.GetTargetEvent(num3);
					targetEvent3.ExeEvent();
					SetExEventFlagTrue(num3);
				}
			}
		}

		public void DigAction()
		{
			DigAction(false);
		}

		/// <summary>
		/// Acts only on the call that brings digFrame_ to zero. Before any dig, if not breaking and
		/// flag 23 is clear, the dig is cancelled, the flag is set through id 10023 (index 23 under
		/// the id - 10000 rule) and a talk is shown. That talk therefore appears once, and later
		/// digs proceed.
		/// </summary>
		public void DigAction(bool inArea)
		{
			if (digFrame_ <= 0)
			{
				return;
			}
			if (!SubForm.nowBreak_ && !ExEventFlag_[23])
			{
				digFrame_ = 0;
				SetExEventFlagTrue(10023);
				Talk talk = main.AppData.GetTargetTalk(MAP_DEPTH_ALL);
				Push(SubForm.MakeTalkForm(talk));
				return;
			}
			digFrame_--;
			if (digFrame_ != 0)
			{
				return;
			}
			// A targeted block takes priority over a touched chip.
			if (targetBlock_ != null)
			{
				DigTargetBlock(targetBlock_, false);
				placeBlock_ = null;
				return;
			}
			int num = 0;
			if (touchChip_ == null)
			{
				return;
			}
			// The chip's own cost applies on open ground. Under an unopened cell, the cost of the
			// block there plus its distance adjustment replaces it.
			num = main.AppData.chipData_[touchChip_.kind_].digCost_;
			if (!GetOpenMap((int)touchChip_.x_, (int)touchChip_.y_))
			{
				Block blockPos = GetBlockPos((int)touchChip_.x_, (int)touchChip_.y_);
				num = main.AppData.blockData_[blockPos.kind_].digCost_;
				num += blockPos.GetDigNeedAdjust();
			}
			// When the cursor is locked, only calls with inArea set go on to spend points.
			if (cantSelectCursor_ && !inArea)
			{
				return;
			}
			// When SubDigPoint fails, nothing changes and the chip stays selected. The Dijkstra
			// update is queued before RemoveChip, while touchChip_ still refers to the chip.
			if (SubDigPoint(num))
			{
				AddUpdateDijkstraMapList(touchChip_);
				RemoveChip(touchChip_);
				touchChip_ = null;
				targetBlock_ = null;
				targetBlockTemp_ = null;
				touchBlockList_ = null;
				AddFever(10);
			}
		}

		/// <summary>
		/// Visits each of the 3600 cells once, starting at a random cell and wrapping with % 60.
		/// For example, a start of 50 covers rows 50..59 and then 0..49. It drops up to amount
		/// blocks onto eligible cells: inside the area, above row 55, dry and at depth 5 or more.
		/// Because the count is checked after each drop, an amount of 0 still drops one block.
		/// resetStaticFrame_ schedules the offscreen reset in UpdateRechargeGround 40 frames later.
		/// </summary>
		public void CheckRechargeGroundBlock(int amount)
		{
			resetStaticFrame_ = 40;
			int num = 0;
			int num2 = main.AppData.Random(60);
			int num3 = main.AppData.Random(60);
			int num4 = 0;
			int num5 = 0;
			for (int i = num2; i < num2 + 60; i++)
			{
				for (int j = num3; j < num3 + 60; j++)
				{
					num4 = i % 60;
					num5 = j % 60;
					if (num4 <= RESTRICT_AREA_X && num5 >= RESTRICT_AREA_Y && num5 < 55 && GetPointWaterAmount(num4, num5) <= 0 && GetPosDepth(num4, num5) >= 5)
					{
						// The refill kind comes from layer 4 of the default block map, except in
						// one area kind, which uses 59.
						int num6 = defAllBlock_[num4][num5][4].kind_;
						int areaKind = GetAreaKind(num4, num5);
						if (areaKind == SAVE_DATA_EX_SUMMON_ANIMAL_SELECT)
						{
							num6 = 59;
						}
						FallBlock(num4, num5, num6);
						num++;
						if (num >= amount)
						{
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Counts down once per call and calls ResetOffscreenAll(1) only on the call that reaches
		/// zero.
		/// </summary>
		public void UpdateRechargeGround()
		{
			if (resetStaticFrame_ > 0)
			{
				resetStaticFrame_--;
				if (resetStaticFrame_ == 0)
				{
					ResetOffscreenAll(1);
				}
			}
		}

		/// <summary>
		/// Shows the current debug chip id while the debug chip map is active.
		/// </summary>
		public static void DrawWorldUseChip(Graphics g)
		{
			if (changeDebugChipMap_)
			{
				g.SetColor(CONTEST_NEW_ALL, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
				g.DrawString("施設ﾁｪｯｸID : " + changeDebugChipMapVal_, 4f, 40f);
			}
		}

		/// <summary>
		/// Outside debug mode, or with the chip map off, the forced camera point is cleared to -1.
		/// Otherwise each key pulse moves the chip id by 1 or 10. On any change the chips and
		/// humans are cleared and the maps rebuilt before SetWorldUseChip places the new chip, so
		/// it starts on a fresh map.
		/// </summary>
		public void UpdateWorldUseChip()
		{
			if (!Config.DEBUG || !changeDebugChipMap_)
			{
				forceX_ = -1;
				forceY_ = -1;
				return;
			}
			bool flag = false;
			if (canvas_.CheckKeyPulse(262144))
			{
				changeDebugChipMapVal_++;
				flag = true;
			}
			if (canvas_.CheckKeyPulse(65536))
			{
				changeDebugChipMapVal_--;
				flag = true;
			}
			if (canvas_.CheckKeyPulse(131072))
			{
				changeDebugChipMapVal_ += 10;
				flag = true;
			}
			if (canvas_.CheckKeyPulse(524288))
			{
				changeDebugChipMapVal_ -= 10;
				flag = true;
			}
			if (!flag)
			{
				return;
			}
			InitHutiMap();
			InitAreaHutiMap();
			allChips_.RemoveAllElements();
			allHumans_.RemoveAllElements();
			ResetOffscreenAll(SAVE_DATA_EX_SUMMON_ANIMAL_SELECT);
			MakeVariousMapAll();
			SetWorldUseChip(changeDebugChipMapVal_);
			forceX_ = 0;
			forceY_ = 59;
		}

		/// <summary>
		/// Shrinks the area to the chip footprint plus one cell and floors it with kind-42 blocks
		/// on layer 5. A 3×2 chip gives X 4 and Y 57, paving x 0..3 and y 57..59, and the chip is
		/// then placed at (1, 58). map_ is indexed [y][x]. An unknown id changes nothing.
		/// </summary>
		public void SetWorldUseChip(int chipId)
		{
			Chip targetChip = main.AppData.GetTargetChip(chipId);
			if (targetChip != null)
			{
				int sizeW = targetChip.GetSizeW();
				int sizeH = targetChip.GetSizeH();
				RESTRICT_AREA_X = sizeW + 1;
				RESTRICT_AREA_Y = 60 - sizeH - 1;
				for (int i = 0; i < RESTRICT_AREA_X; i++)
				{
					for (int j = RESTRICT_AREA_Y; j < 60; j++)
					{
						for (int k = 5; k < 6; k++)
						{
							allBlock_[i][j][k] = new Block();
							Block block = new Block();
							block.kind_ = 42;
							block.id_ = 42;
							block.moveSpeed_ = 90;
							block.SetPos(i, j, k);
							block.SetArrayPos(i, j, k, true);
							allBlock_[i][j][k] = block;
							map_[j][i] = 1;
						}
					}
				}
				nowSetChip_ = new Chip(chipId, 1.0, RESTRICT_AREA_Y + sizeH - 1);
				SetChipAction();
			}
		}

		/// <summary>
		/// Marks chips that have a burst item and crashRare_ and lie inside the area above row 54,
		/// then sizes tresureMap_ to that count. The second pass resumes after the last match, so
		/// each marked chip is taken once, in list order. Each entry is the chip's GetQuaX + 6,
		/// GetQuaY - 30 and z.
		/// </summary>
		public static void MakeTresureMap()
		{
			bool[] array = new bool[allChips_.Size()];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = false;
			}
			int num = allChips_.Size();
			int num2 = 0;
			for (int i = 0; i < num; i++)
			{
				if (allChips_.ElementAt(i).IsHaveBurstItem() && allChips_.ElementAt(i).crashRare_)
				{
					int num3 = (int)allChips_.ElementAt(i).x_;
					int num4 = (int)allChips_.ElementAt(i).y_;
					if (num3 >= 0 && num3 <= RESTRICT_AREA_X && num4 >= RESTRICT_AREA_Y && num4 < 54)
					{
						num2++;
						array[i] = true;
					}
				}
			}
			tresureMap_ = JTool.MakeArray<int[][]>(new int[] { num2, 3 });
			int num5 = 0;
			for (int j = 0; j < num2; j++)
			{
				for (int k = num5; k < array.Length; k++)
				{
					if (array[k])
					{
						Chip chip = allChips_.ElementAt(k);
						tresureMap_[j][0] = chip.GetQuaX() + 6;
						tresureMap_[j][1] = chip.GetQuaY() - 30;
						tresureMap_[j][2] = (int)chip.z_;
						array[k] = false;
						num5 = k + 1;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Draws only when buildSelect_ is -2 and the menu is on. Positions are made
		/// camera-relative and scaled by scale_ / 100, and the effect frame steps every 3 frames
		/// through 0..4.
		/// </summary>
		public void DrawAllTresureEffect(Graphics g, int camX, int camY)
		{
			if (buildSelect_ == -2 && menuOnOff_)
			{
				g.BeginGLRender(true);
				for (int i = 0; i < tresureMap_.Length; i++)
				{
					int num = tresureMap_[i][0] - camX + 7;
					int num2 = tresureMap_[i][1] - camY + 4 + 27;
					num = num * scale_ / 100;
					num2 = num2 * scale_ / 100;
					float rate = scale_;
					int frame = frame_ / 3 % 5;
					apdat_.DrawSebScale(g, num, num2, apdat_.resEffect_.seb[20], frame, rate);
				}
				g.EndGLRender(false);
			}
		}

		/// <summary>
		/// Shows the dig cost above the targeted block, or else the touched chip. It is skipped
		/// during placement, road setting, selection or any menu mode, and for targets outside the
		/// area.
		/// </summary>
		public void DrawSelectNeedDigPoint(Graphics g, int camX, int camY)
		{
			if (targetBlock_ == null && touchChip_ == null)
			{
				return;
			}
			if (nowSetChallengeEgg_ || nowSetChallengeNaegi_)
			{
				return;
			}
			if (setRoadModeVal_ >= 0)
			{
				return;
			}
			if (select_ >= 0)
			{
				return;
			}
			if (menuMode_ != 0)
			{
				return;
			}
			int costQuaX = -1;
			int costQuaY = -1;
			int digCost = 0;
			if (targetBlock_ != null)
			{
				costQuaX = targetBlock_.GetQuaX();
				costQuaY = targetBlock_.GetQuaY();
				digCost = targetBlock_.digCost_;
				digCost += targetBlock_.GetDigNeedAdjust();
				int cellX = (int)targetBlock_.x_;
				int cellY = (int)targetBlock_.y_;
				if (cellX > RESTRICT_AREA_X || cellY < RESTRICT_AREA_Y)
				{
					return;
				}
			}
			else if (touchChip_ != null)
			{
				costQuaX = touchChip_.GetQuaX();
				costQuaY = touchChip_.GetQuaY();
				digCost = touchChip_.digCost_;
				if (!GetOpenMap((int)touchChip_.x_, (int)touchChip_.y_))
				{
					Block blockPos = GetBlockPos((int)touchChip_.x_, (int)touchChip_.y_);
					digCost = main.AppData.blockData_[blockPos.kind_].digCost_;
					digCost += blockPos.GetDigNeedAdjust();
				}
				int chipX = (int)touchChip_.x_;
				int chipY = (int)touchChip_.y_;
				if (chipX > RESTRICT_AREA_X || chipY < RESTRICT_AREA_Y)
				{
					return;
				}
			}
			// A block inside an area gets cost -9999, which posts the warning and ends the method
			// before any icon is drawn.
			if (targetBlock_ != null)
			{
				cantSelectCursor_ = false;
				if (areaKind_[(int)targetBlock_.x_][(int)targetBlock_.y_] != -1)
				{
					digCost = -9999;
					SetReformString("エリア内のブロックは壊せません", CONTEST_NEW_ALL, 0, 0);
				}
			}
			int iconX = costQuaX - camX + 7 - 3;
			int iconY = costQuaY - camY + 4 - DIG_DRAW_Y;
			iconX = iconX * scale_ / 100;
			iconY = iconY * scale_ / 100;
			float rate = scale_;
			if (digCost < 0)
			{
				return;
			}
			apdat_.DrawSebScale(g, iconX, iconY, apdat_.resCom_.seb[262], 0, rate);
			// Costs are drawn as a tens frame and a units frame, so only costs below 100 give two
			// single digits. A cost of 37 draws 7 at +10 and 3 at +2, while a cost of 7 draws a
			// single digit at +6. Sheet 84 replaces 29 when GetDigPower is below the cost.
			int costTens = digCost / 10;
			int costUnits = digCost - costTens * 10;
			int sebId = 29;
			if (GetDigPower() < digCost)
			{
				sebId = 84;
			}
			if (costTens > 0)
			{
				int unitsX = costQuaX - camX + 7 - 3 + 10;
				int unitsY = costQuaY - camY + 4 - DIG_DRAW_Y + SAVE_DATA_EX_18 + 2;
				unitsX = unitsX * scale_ / 100;
				unitsY = unitsY * scale_ / 100;
				apdat_.DrawSebScale(g, unitsX, unitsY, apdat_.resCom_.seb[sebId], costUnits, rate);
				int tensX = costQuaX - camX + 7 - 3 + 2;
				int tensY = costQuaY - camY + 4 - DIG_DRAW_Y + SAVE_DATA_EX_18 + 2;
				tensX = tensX * scale_ / 100;
				tensY = tensY * scale_ / 100;
				apdat_.DrawSebScale(g, tensX, tensY, apdat_.resCom_.seb[sebId], costTens, rate);
			}
			else
			{
				int unitsX = costQuaX - camX + 7 - 3 + 6;
				int unitsY = costQuaY - camY + 4 - DIG_DRAW_Y + SAVE_DATA_EX_18 + 2;
				unitsX = unitsX * scale_ / 100;
				unitsY = unitsY * scale_ / 100;
				apdat_.DrawSebScale(g, unitsX, unitsY, apdat_.resCom_.seb[sebId], costUnits, rate);
			}
		}

		/// <summary>
		/// Starts a 30-frame display of val in DrawUseDigPoint.
		/// </summary>
		public static void SetUseDigPoint(int val)
		{
			useDigPoint_ = val;
			showUseDigPointFrame_ = 30;
		}

		/// <summary>
		/// Each call consumes one of the 30 frames, so the elapsed count rises from 1 to 30 and
		/// drives the easing of y. The icon is placed keta * 8 + 8 pixels left of x 231.
		/// </summary>
		public static void DrawUseDigPoint(Graphics g)
		{
			if (showUseDigPointFrame_ == 0)
			{
				return;
			}
			if (showUseDigPointFrame_ > 0)
			{
				showUseDigPointFrame_--;
			}
			int num = 30 - showUseDigPointFrame_;
			int num2 = 231;
			int y_ = 64 - Graph.Easing(0, 10, 20, num, 90);
			int keta = GetKeta(useDigPoint_);
			main.AppData.GetInstance().DrawNumImage(g, 162, (long)useDigPoint_, num2, y_, 4);
			main.AppData.GetInstance().resCom_.DrawSeb(g, num2 - keta * 8 - 8, y_, 162, 11);
		}

		public static void SetCameraAutoScroll(bool set)
		{
			SetCameraAutoScroll(set, -1);
		}

		/// <summary>
		/// Only stores set in cameraAutoScrollOn_.
		/// </summary>
		public static void SetCameraAutoScroll(bool set, int logNo)
		{
			cameraAutoScrollOn_ = set;
		}

		public static void InitExistChipList()
		{
			for (int i = 0; i < chipParkExistList_.Length; i++)
			{
				chipParkExistList_[i] = false;
			}
		}

		/// <summary>
		/// Marks, by chip id_, every chip on an open map cell within x &lt; RESTRICT_AREA_X and y
		/// &gt;= RESTRICT_AREA_Y. GetExistChip reads this list and does not rebuild it.
		/// </summary>
		public static void MakeExistChipList()
		{
			InitExistChipList();
			for (int i = 0; i < allChips_.Size(); i++)
			{
				Chip chip = allChips_.ElementAt(i);
				int num = (int)chip.x_;
				int num2 = (int)chip.y_;
				if (GetOpenMap(num, num2) && num >= 0 && num < RESTRICT_AREA_X && num2 >= RESTRICT_AREA_Y && num2 < 60)
				{
					chipParkExistList_[chip.id_] = true;
				}
			}
		}

		public static bool GetExistChip(int id)
		{
			return chipParkExistList_[id];
		}

		/// <summary>
		/// Measures the truncated distance from the (0, 60) corner. At (30, 20) that is √(900 +
		/// 1600) = 50, giving -10 for order 1 and 6 for order 3. Any other order returns 0.
		/// </summary>
		public static int GetDigCompAdjust(int x, int y, int order)
		{
			int num = 0;
			int num4 = x * x;
			int num2 = (y - 60) * (y - 60);
			int num3 = (int)Math.Sqrt(num4 + num2);
			switch (order)
			{
			case 1:
				num = -num3 / 5;
				break;
			case 2:
				num = num3 / SAVE_DATA_EX_SUMMON_ANIMAL_SELECT;
				break;
			case 3:
				num = num3 / 8;
				break;
			}
			return num;
		}

		/// <summary>
		/// Uses the same corner distance as GetDigCompAdjust, with integer division by
		/// SAVE_DATA_EX_16.
		/// </summary>
		public static int GetDigNeedAdjust(int x, int y)
		{
			int result = 0;
			int num = (y - 60) * (y - 60);
			int num2 = x * x + num;
			result = (int)Math.Sqrt(num2) / SAVE_DATA_EX_16;
			return result;
		}

		/// <summary>
		/// Caches the per-kind amounts into existChipKindAmount_ for every chip kind.
		/// </summary>
		public static void CulcExistChipKindAmount()
		{
			for (int i = 0; i < Chip.KIND_CHIP_ALL; i++)
			{
				existChipKindAmount_[i] = GetChipKindAmount(i);
			}
		}

		/// <summary>
		/// Marks all positions settable, then resets offscreens 0..5 in mode 2.
		/// </summary>
		public static void ResetAllBlockOffScreen()
		{
			SetAllSettablePos(true);
			for (int i = 0; i < 6; i++)
			{
				ResetOffscreenId(i, 2);
			}
		}

		/// <summary>
		/// Previews how placing nowSetChip_ changes the curved fee. With a raw total of 300 and a
		/// chip adding 200, the preview gives 380 - 260 = 120, ignoring the comp bonus. A
		/// non-negative change is drawn in blue as the new fee, adding 10 when the chip's block
		/// combo applies to the target. A drop is drawn in red as the current fee plus the change.
		/// </summary>
		public void DrawEntranceFee(Graphics g)
		{
			if (nowSetChip_ == null)
			{
				return;
			}
			if (showSpotInfoTime_ > 0)
			{
				return;
			}
			if (IsReplaceNow())
			{
				return;
			}
			int num = GetEntranceFee(nowSetChip_.GetEntranceFee()) - GetEntranceFee();
			bool flag = false;
			if (num >= 0)
			{
				flag = true;
			}
			if (num < 0)
			{
				flag = false;
			}
			int num2 = 28;
			int num3 = 43;
			apdat_.resCom_.DrawSeb(g, num2, num3, 267);
			g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
			string text = "入場料";
			g.DrawString(text, num2 + SAVE_DATA_EX_SUMMON_ANIMAL_SELECT, num3 + 9);
			int num4 = 0;
			if (targetBlock_ != null && nowSetChip_.blockCompShow_ && nowSetChip_.CheckBlockCompUp(targetBlock_))
			{
				num4 = 10;
			}
			g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
			string languageCode = Language.GetLanguageCode();
			// Simplified Chinese uses the 币 suffix, and every other language uses Ｇ.
			if ("zh-CN".Equals(languageCode))
			{
				if (flag)
				{
					text = string.Concat(string.Empty + GetEntranceFee(), "币 → <co=2222FF>", string.Empty + GetEntranceFee(nowSetChip_.GetEntranceFee(targetBlock_) + num4), "</co>币", " ");
				}
				else if (!flag)
				{
					text = string.Concat(string.Empty + GetEntranceFee(), "币 → <co=FF2222>", string.Empty + (GetEntranceFee() + num), "</co>币", " ");
				}
			}
			else if (flag)
			{
				text = string.Concat(string.Empty + GetEntranceFee(), "Ｇ → <co=2222FF>", string.Empty + GetEntranceFee(nowSetChip_.GetEntranceFee(targetBlock_) + num4), "</co>Ｇ", " ");
			}
			else if (!flag)
			{
				text = string.Concat(string.Empty + GetEntranceFee(), "Ｇ → <co=FF2222>", string.Empty + (GetEntranceFee() + num), "</co>Ｇ", " ");
			}
			g.DrawString2(text, 148f, num3 + 9, 2);
		}

		/// <summary>
		/// Passes x * 10 + y * FEVER_TIME_MAX to Random both as the range and as its third
		/// argument. It returns 1 medal when the value mod 6 is 1, and 0 otherwise.
		/// </summary>
		public static int GetDigAndGetMedal(int x, int y)
		{
			int result = 0;
			int num = main.AppData.Random(x * 10 + y * FEVER_TIME_MAX, true, x * 10 + y * FEVER_TIME_MAX);
			if (num % 6 == 1)
			{
				result = 1;
			}
			return result;
		}
	}
}
