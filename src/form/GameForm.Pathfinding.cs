/*
 * Builds and maintains a movement-cost grid, map_, in which int.MaxValue marks an impassable tile,
 * and spreads cost updates across calls. MakeDijkstraMap recomputes every tile.
 * AddUpdateDijkstraMapList queues single tiles or a chip's footprint, DoDikstraReservMap moves a
 * few reserved tiles into that queue per call, and MakeDijkstraMapVectorList drains the queue,
 * recomputing only those tiles. The same class also maps months to seasons and restyles ground
 * blocks, throttles reserved block-crash effects, generates terrain and animals, and drops or
 * raises blocks. map_ is indexed [y][x], while the block, depth and flag grids are indexed [x][y].
 */
using game;
using bririlin.unity.ui;
using main;
using System;
using UnityEngine;
using Assets.Scripts.data;

namespace form
{
	/// <summary>
	/// ゲームメイン form
	/// </summary>
	public partial class GameForm : MyFormBase
	{
		/// <summary>
		/// 予約された経路更新を処理する
		/// </summary>
		public void DoDikstraReservMap(int amount)
		{
			// The budget grows with the backlog: one extra tile each at 10, 50, 100 and 200
			// reserved entries. For example, amount 1 with 120 entries queued passes the 10, 50
			// and 100 checks, so 4 tiles move this call.
			int reservCount = dijkstraReservMap_.Size();
			if (reservCount >= 10)
			{
				amount++;
			}
			if (reservCount >= 50)
			{
				amount++;
			}
			if (reservCount >= 100)
			{
				amount++;
			}
			if (reservCount >= 200)
			{
				amount++;
			}
			for (int i = 0; i < amount; i++)
			{
				// Size is checked again on each pass because the reservation list can empty before
				// amount is reached; the leftover iterations then do nothing.
				if (dijkstraReservMap_.Size() > 0)
				{
					int[] pos = dijkstraReservMap_.ElementAt(0);
					AddUpdateDijkstraMapList(pos[0], pos[1]);
					// Entries are taken from the front, so reservations are handled in order;
					// clearing reservedMap_ lets the same tile be reserved again.
					reservedMap_[pos[0]][pos[1]] = false;
					dijkstraReservMap_.RemoveElementAt(0);
				}
			}
		}

		/// <summary>
		/// 移動コストマップを作成する
		/// </summary>
		public static void MakeDijkstraMap()
		{
			// Rows come from map_.Length and columns from map_[0].Length, so every row is assumed
			// to be as long as the first.
			for (int y = 0; y < map_.Length; y++)
			{
				for (int x = 0; x < map_[0].Length; x++)
				{
					// Inside an area, only water and occupancy count: enough water blocks the
					// tile; a tile marked not settable costs int.MaxValue with a chip on it and
					// 1000 without one; otherwise the cost is 1.
					if (GetAreaKind(x, y) != -1)
					{
						if (GetPointWaterAmount(x, y) >= CANT_PASS_WATER_AMOUNT)
						{
							map_[y][x] = int.MaxValue;
						}
						else
						{
							map_[y][x] = 1;
							if (!canSetChip_[x][y])
							{
								data.Chip chip = GetPosChip(x, y);
								if (chip != null)
								{
									map_[y][x] = int.MaxValue;
								}
								else
								{
									map_[y][x] = 1000;
								}
							}
						}
					}
					else if (depthMap_[x][y] >= 6)
					{
						// Block layers elsewhere run from z 0 to 5, so a depth of 6 or more has no
						// surface block to read and the tile is made impassable.
						map_[y][x] = int.MaxValue;
					}
					else
					{
						// The surface block sets the base cost: no block costs 1, kind -1 costs
						// 100, and any other kind takes its cost from blockData_.
						data.Block block = allBlock_[x][y][depthMap_[x][y]];
						if (block == null)
						{
							map_[y][x] = 1;
						}
						else
						{
							int blockKind = allBlock_[x][y][depthMap_[x][y]].kind_;
							if (blockKind == -1)
							{
								map_[y][x] = 100;
							}
							else
							{
								map_[y][x] = main.AppData.blockData_[blockKind].GetMovingCost();
							}
							// A data cost of -9999 is turned into int.MaxValue, so later code
							// needs to test only one impassable value.
							if (map_[y][x] == -9999)
							{
								map_[y][x] = int.MaxValue;
							}
							// These checks override the base cost in order. Enough water blocks
							// the tile. An unwalkable tile costs 1 only if a chip of kind 22 is on
							// it, and is blocked otherwise. A walkable tile with x above
							// RESTRICT_AREA_X or y below RESTRICT_AREA_Y is blocked.
							if (GetPointWaterAmount(x, y) >= CANT_PASS_WATER_AMOUNT)
							{
								map_[y][x] = int.MaxValue;
							}
							else if (!GetCheckHumanWalkablePoint(x, y))
							{
								data.Chip chip = GetPosChip(x, y);
								if (chip != null)
								{
									if (chip.kind_ == 22)
									{
										map_[y][x] = 1;
									}
									else
									{
										map_[y][x] = int.MaxValue;
									}
								}
								else
								{
									map_[y][x] = int.MaxValue;
								}
							}
							else if (x > RESTRICT_AREA_X || y < RESTRICT_AREA_Y)
							{
								map_[y][x] = int.MaxValue;
							}
						}
					}
				}
			}
			// After the grid pass, each kind 131 chip forces four tiles to cost 1: columns x+1 and
			// x+3 on rows y and y-1, overriding anything set above. These writes rely on the chip
			// lying far enough inside the grid.
			for (int i = 0; i < allChips_.Size(); i++)
			{
				data.Chip chip = allChips_.ElementAt(i);
				int chipX = (int)chip.x_;
				int chipY = (int)chip.y_;
				if (chip.kind_ == 131)
				{
					map_[chipY][chipX + 1] = 1;
					map_[chipY - 1][chipX + 1] = 1;
					map_[chipY][chipX + 3] = 1;
					map_[chipY - 1][chipX + 3] = 1;
				}
			}
		}

		/// <summary>
		/// 経路更新リストに座標を追加する
		/// </summary>
		public static void AddUpdateDijkstraMapList(int x, int y)
		{
			// Duplicates are not filtered, so a tile queued twice is recomputed twice.
			int[] pos = new int[] { x, y };
			updateDijkstraList_.AddElement(pos);
		}

		/// <summary>
		/// 経路更新リストにチップの範囲を追加する
		/// </summary>
		public static void AddUpdateDijkstraMapList(data.Chip c)
		{
			// The footprint runs right from x_ and toward smaller y from y_. For example, a 2x3
			// chip at (10, 20) queues x 10 and 11 with y 20, 19 and 18. Tiles outside 0 to 59 are
			// skipped.
			for (int x = (int)c.x_; x < (int)c.x_ + c.GetSizeW(); x++)
			{
				for (int y = (int)c.y_; y > (int)c.y_ - c.GetSizeH(); y--)
				{
					if (x >= 0 && x < 60 && y >= 0 && y < 60)
					{
						AddUpdateDijkstraMapList(x, y);
					}
				}
			}
		}

		/// <summary>
		/// 指定座標の移動コスト
		/// </summary>
		public static int GetMapPosMoveCost(int x, int y)
		{
			// int.MaxValue here means impassable.
			return map_[y][x];
		}

		/// <summary>
		/// 経路更新リストの座標だけ移動コストを更新する
		/// </summary>
		public static void MakeDijkstraMapVectorList()
		{
			// Unlike MakeDijkstraMap, this pass has no separate area branch and does not repeat
			// the kind 131 overrides. It drains the whole queue in one call, so each queued tile,
			// duplicates included, is recomputed once per entry.
			if (updateDijkstraList_.Size() == 0)
			{
				return;
			}
			while (updateDijkstraList_.Size() > 0)
			{
				int[] pos = updateDijkstraList_.ElementAt(0);
				updateDijkstraList_.RemoveElementAt(0);
				int x = pos[0];
				int y = pos[1];
				if (depthMap_[x][y] >= 6)
				{
					map_[y][x] = int.MaxValue;
				}
				else
				{
					data.Block block = allBlock_[x][y][depthMap_[x][y]];
					if (block == null)
					{
						map_[y][x] = 1;
					}
					else
					{
						int blockKind = allBlock_[x][y][depthMap_[x][y]].kind_;
						map_[y][x] = blockKind == -1 ? 100 : main.AppData.blockData_[blockKind].GetMovingCost();
						// A block tile inside an area product that is not marked keep-out gets
						// base cost 1 before the water, walkability and restricted-area checks
						// run.
						if (GetAreaProductId(x, y) != -1 && !keepOutArea_[x][y])
						{
							map_[y][x] = 1;
						}
						if (map_[y][x] == -9999)
						{
							map_[y][x] = int.MaxValue;
						}
						// This water test is strict: a tile holding exactly CANT_PASS_WATER_AMOUNT
						// keeps its cost here.
						if (GetPointWaterAmount(x, y) > CANT_PASS_WATER_AMOUNT)
						{
							map_[y][x] = int.MaxValue;
						}
						else if (!GetCheckHumanWalkablePoint(x, y))
						{
							data.Chip chip = GetPosChip(x, y);
							if (chip != null)
							{
								if (chip.kind_ == 22)
								{
									map_[y][x] = 1;
								}
								else
								{
									map_[y][x] = int.MaxValue;
								}
							}
							else
							{
								map_[y][x] = int.MaxValue;
							}
						}
						else if (x > RESTRICT_AREA_X || y < RESTRICT_AREA_Y)
						{
							map_[y][x] = int.MaxValue;
						}
					}
				}
			}
		}

		/// <summary>
		/// 全住人の通行許可マップを初期化する
		/// </summary>
		public static void initHumanPermitMap()
		{
			// Each human holds its own permit map, and this resets all of them.
			for (int i = 0; i < allHumans_.Size(); i++)
			{
				allHumans_.ElementAt(i).InitPermitMap();
			}
		}

		/// <summary>
		/// 住人が指定座標を通行できるかどうか
		/// </summary>
		public static bool CheckPermitMap(int x, int y, game.Human h)
		{
			// The answer is whatever the human's own permit map holds for the tile.
			if (h.GetPermitMap(x, y))
			{
				return true;
			}
			return false;
		}

		public static void GenerateNaegi(int x, int y)
		{
		}

		/// <summary>
		/// チャレンジ用の苗木を生成する
		/// </summary>
		public void GenerateChallengeNaegi(int x, int y)
		{
			// The kind 3 chip is added only if the tile has a surface block, that block allows
			// saplings, and GetCheckCanSetChip accepts the chip. opt_ stores the negated targetId_
			// of the current challenge, and SetCantSetChip then marks the tiles as occupied.
			data.Chip chip = new data.Chip(3, x, y);
			chip.challenge_ = true;
			data.Block block = allBlock_[x][y][GetPosDepth(x, y)];
			if (block == null)
			{
				return;
			}
			if (!block.IsNaegiEnable())
			{
				return;
			}
			if (GetCheckCanSetChip(chip))
			{
				chip.opt_ = -nowChallenge_.targetId_;
				chip.constFinish_ = true;
				allChips_.AddElement(chip);
				SetCantSetChip(chip);
			}
		}

		/// <summary>
		/// チャレンジ用の苗木を取得する
		/// </summary>
		public static data.Chip GetChallengeNaegi()
		{
			// Returns the first challenge chip in list order, or null if there is none.
			for (int i = 0; i < allChips_.Size(); i++)
			{
				data.Chip chip = allChips_.ElementAt(i);
				if (chip.challenge_)
				{
					return chip;
				}
			}
			return null;
		}

		/// <summary>
		/// 全チップの周囲ブロックボーナスを計算する
		/// </summary>
		public static void CulcAllChipBlockBoost()
		{
			for (int i = 0; i < allChips_.Size(); i++)
			{
				allChips_.ElementAt(i).CulcAroundBlockBoost();
			}
		}

		public void DrawNowSetBlockBoostChip(bririlin.unity.ui.Graphics g, int camX, int camY)
		{
			if (buildSelect_ != 1 || select_ < 0)
			{
				return;
			}
		}

		/// <summary>
		/// 現在の季節
		/// </summary>
		public static int GetNowSeason()
		{
			return GetNowSeason(main.AppData.GetInstance().GetMonth());
		}

		/// <summary>
		/// 月から季節を求める(0:春 1:夏 2:秋 3:冬)
		/// </summary>
		public static int GetNowSeason(int month)
		{
			// Months outside 1 to 12 keep -1. For example, month 12 gives 3 and month 4 gives 0.
			int season = -1;
			switch (month)
			{
				case 1:
				case 2:
				case 12:
					season = 3;
					break;
				case 3:
				case 4:
				case 5:
					season = 0;
					break;
				case 6:
				case 7:
				case 8:
					season = 1;
					break;
				case 9:
				case 10:
				case 11:
					season = 2;
					break;
			}
			return season;
		}

		/// <summary>
		/// 季節に合わせて地面の見た目を切り替える
		/// </summary>
		public static void SeasonChange()
		{
			SeasonChange(main.AppData.GetInstance().GetMonth());
		}

		public static void SeasonChange(int month)
		{
			// Each branch visits all 60x60x6 cells, changes only block kinds 0, 2 and 10, and then
			// resets offscreens with a season-specific second argument. A season of -1 matches no
			// branch, so nothing changes.
			int season = GetNowSeason(month);
			if (season == 2)
			{
				for (int x = 0; x < 60; x++)
				{
					for (int y = 0; y < 60; y++)
					{
						for (int z = 0; z < 6; z++)
						{
							data.Block block = allBlock_[x][y][z];
							if (block == null)
							{
								continue;
							}
							if (block.kind_ == 2 || block.kind_ == 0 || block.kind_ == 10)
							{
								block.wither_ = true;
								block.snow_ = false;
							}
						}
					}
				}
				ResetOffscreenAll();
				ResetOffscreenId(8, 5);
			}
			if (season == 3)
			{
				for (int x = 0; x < 60; x++)
				{
					for (int y = 0; y < 60; y++)
					{
						for (int z = 0; z < 6; z++)
						{
							data.Block block = allBlock_[x][y][z];
							if (block == null)
							{
								continue;
							}
							if (block.kind_ == 2 || block.kind_ == 0 || block.kind_ == 10)
							{
								block.wither_ = false;
								block.snow_ = true;
							}
						}
					}
				}
				ResetOffscreenAll();
				ResetOffscreenId(8, 4);
			}
			if (season == 0 || season == 1)
			{
				for (int x = 0; x < 60; x++)
				{
					for (int y = 0; y < 60; y++)
					{
						for (int z = 0; z < 6; z++)
						{
							data.Block block = allBlock_[x][y][z];
							if (block == null)
							{
								continue;
							}
							if (block.kind_ == 2 || block.kind_ == 0 || block.kind_ == 10)
							{
								block.wither_ = false;
								block.snow_ = false;
							}
						}
					}
				}
				ResetOffscreenAll();
				ResetOffscreenId(8, 3);
			}
		}

		/// <summary>
		/// 予約されたブロック破壊を処理する
		/// </summary>
		public void CheckCrashReserv()
		{
			// Only negative values are reset. A value of 0 still lets one crash run, because after
			// the first one crashCount >= 0 returns.
			if (crashPerFrame_ < 0)
			{
				crashPerFrame_ = 1;
			}
			int crashCount = 0;
			// The scan runs from high x to low, with y ascending within each x, and stops after
			// crashPerFrame_ entries; the rest wait for later calls. Each entry spawns an effect 6
			// to the right of the tile's screen position, plays a sound and is cleared.
			for (int x = 59; x >= 0; x--)
			{
				for (int y = 0; y < 60; y++)
				{
					if (crashReservList_[x][y] != -1)
					{
						crashCount++;
						int depth = GetPosDepth(x, y);
						int quaX = apdat_.Get2DtoQuaX(x, y);
						int quaY = apdat_.Get2DtoQuaY(x, y, depth);
						apdat_.AddEffectGetBlock(quaX + 6, quaY, crashReservList_[x][y]);
						crashReservList_[x][y] = -1;
						apdat_.PlaySe(9);
						if (crashCount >= crashPerFrame_)
						{
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// ブロック破壊予約を初期化する
		/// </summary>
		public void InitCrashReserv()
		{
			// -1 marks a tile with no crash reserved.
			for (int x = 0; x < 60; x++)
			{
				for (int y = 0; y < 60; y++)
				{
					crashReservList_[x][y] = -1;
				}
			}
		}

		/// <summary>
		/// ランダムな地形を作成する
		/// </summary>
		public static void MakeRandMap()
		{
			// Squares with a random side of 2 to 6 and a random height 0 to 6 tile tempMap. Each x
			// step uses the size drawn last in the inner loop, and a square reaching index 60 is
			// skipped whole, so tempMap keeps its earlier values there.
			int size = main.AppData.Random(5) + 2;
			int x = 0;
			while (x < 60)
			{
				size = main.AppData.Random(5) + 2;
				int y = 0;
				while (y < 60)
				{
					size = main.AppData.Random(5) + 2;
					int height = main.AppData.Random(7);
					for (int i = x; i < x + size; i++)
					{
						for (int j = y; j < y + size; j++)
						{
							if (x + size >= 60 || y + size >= 60)
							{
								continue;
							}
							tempMap[i][j] = height;
						}
					}
					y += size;
				}
				x += size;
			}
			// Layers from 5 down to the tile's height are filled with kind 0 blocks, for x 5 to 59
			// and y 0 to 54. A height of 0 fills all six layers; a height of 6 adds none.
			for (int i = 5; i < 60; i++)
			{
				for (int j = 0; j < 55; j++)
				{
					for (int z = 5; z >= tempMap[i][j]; z--)
					{
						allBlock_[i][j][z] = null;
						allBlock_[i][j][z] = new data.Block();
						allBlock_[i][j][z].SetKind(0);
					}
				}
			}
		}

		/// <summary>
		/// 上限に満たない動物を生成する
		/// </summary>
		public static void GenerateManyAnimal()
		{
			// When a count is below its maximum, a fixed batch is added in full, so counts can
			// exceed the maximum. The batch is two birds, two dogs, one cat, five kind 8 plus one
			// kind 7, one tonbo, one tyoutyo of kind 9 or 10 at even odds, and one fish. Depth is
			// read from depthMap_ at fixed points that can differ from the spawn coordinates.
			if (GetAnimalBirdAmount() < ANIMAL_BIRD_MAX)
			{
				allAnimal_.AddElement(new data.Animal(0));
				allAnimal_.AddElement(new data.Animal(6));
			}
			if (GetAnimalDogAmount() < ANIMAL_DOG_MAX)
			{
				allAnimal_.AddElement(new data.Animal(3, 46, 47, depthMap_[20][20], (data.Chip)null));
				allAnimal_.AddElement(new data.Animal(11, 48, 48, depthMap_[40][20], (data.Chip)null));
			}
			if (GetAnimalCatAmount() < ANIMAL_CAT_MAX)
			{
				allAnimal_.AddElement(new data.Animal(4, 20, 50, depthMap_[20][20], (data.Chip)null));
			}
			if (GetAnimalDuckAmount() < ANIMAL_DUCK_MAX)
			{
				allAnimal_.AddElement(new data.Animal(8, 18, 45, depthMap_[28][28], (data.Chip)null));
				allAnimal_.AddElement(new data.Animal(8, 18, 46, depthMap_[28][28], (data.Chip)null));
				allAnimal_.AddElement(new data.Animal(8, 18, 47, depthMap_[28][28], (data.Chip)null));
				allAnimal_.AddElement(new data.Animal(8, 18, 48, depthMap_[28][28], (data.Chip)null));
				allAnimal_.AddElement(new data.Animal(8, 18, 49, depthMap_[28][28], (data.Chip)null));
				allAnimal_.AddElement(new data.Animal(7, 18, 50, depthMap_[28][28], (data.Chip)null));
			}
			if (GetAnimalTonboAmount() < ANIMAL_TONBO_MAX)
			{
				allAnimal_.AddElement(new data.Animal(5, 20, 20, depthMap_[20][20], (data.Chip)null));
			}
			if (GetAnimalTyoutyoAmount() < ANIMAL_TYOUTYO_MAX)
			{
				if (main.AppData.Random(2) == 1)
				{
					allAnimal_.AddElement(new data.Animal(9, 30, 30, depthMap_[30][30], (data.Chip)null));
				}
				else
				{
					allAnimal_.AddElement(new data.Animal(10, 30, 30, depthMap_[30][30], (data.Chip)null));
				}
			}
			if (GetAnimalFishAmount() < ANIMAL_FISH_MAX)
			{
				allAnimal_.AddElement(new data.Animal(12, 49, 40, depthMap_[49][40], (data.Chip)null));
			}
		}

		public void CheckCantSelect()
		{
		}

		/// <summary>
		/// 指定座標にブロックを落下させる
		/// </summary>
		public static void FallBlock(int x, int y, int kind)
		{
			// The drop is refused if the tile is not settable or has no surface block. It is also
			// refused if the block kind's digCost_ is negative (unless it is kind 5), the kind is
			// in the listed set, or the height is 0 or less.
			int depth = GetPosDepth(x, y);
			if (!canSetChip_[x][y])
			{
				return;
			}
			if (allBlock_[x][y][depth] == null)
			{
				return;
			}
			int blockKind = allBlock_[x][y][depth].kind_;
			if (main.AppData.blockData_[blockKind].digCost_ < 0 && blockKind != 5)
			{
				return;
			}
			switch (blockKind)
			{
				case 1:
				case 4:
				case 6:
				case 7:
				case 8:
				case 11:
				case 12:
				case 15:
				case 17:
				case 23:
				case 24:
				case 25:
				case 26:
				case 35:
					return;
			}
			int height = depthMap_[x][y];
			if (height <= 0)
			{
				return;
			}
			// Two DangeonTool entries carry the kind: type 1 at height - 10 and type 4 at the
			// height itself.
			dangeonTools_.AddElement(new data.DangeonTool(1, x, y, height - 10, kind, (data.Chip)null, 0, 0, 0, 0));
			dangeonTools_.AddElement(new data.DangeonTool(4, x, y, height, kind, (data.Chip)null, 0, 0, 0, 0));
		}

		/// <summary>
		/// ランダムな座標にブロックを落下させる
		/// </summary>
		public static void FallBlockRandom(int kind)
		{
			// The offsets keep x at 5 or more and y at RESTRICT_AREA_Y or more. FallBlock can
			// still reject the chosen tile, in which case nothing falls.
			int x = main.AppData.Random(RESTRICT_AREA_X - 5) + 5;
			int y = main.AppData.Random(60 - RESTRICT_AREA_Y - 5) + RESTRICT_AREA_Y;
			FallBlock(x, y, kind);
		}

		/// <summary>
		/// 指定座標のブロックを隆起させる
		/// </summary>
		public void UpliftBlock(int x, int y)
		{
			UpliftBlock(x, y, false);
		}

		public void UpliftBlock(int x, int y, bool ignoreChipCheck)
		{
			// Unlike FallBlock, digCost_ is read from the block instance rather than from
			// blockData_.
			int depth = GetPosDepth(x, y);
			if (!canSetChip_[x][y])
			{
				return;
			}
			if (allBlock_[x][y][GetPosDepth(x, y)] == null)
			{
				return;
			}
			if (allBlock_[x][y][GetPosDepth(x, y)].digCost_ < 0)
			{
				return;
			}
			int height = depthMap_[x][y];
			if (height <= 0)
			{
				return;
			}
			// For each layer z from depth to 4, Copy is called on layer z with layer z-1 as its
			// argument; layer z-1 is created first if it is empty. Layer 4 is then rebuilt from
			// originalAllBlockKind_, and offscreens are reset.
			for (int z = depth; z < 5; z++)
			{
				if (z - 1 >= 0)
				{
					if (allBlock_[x][y][z - 1] == null)
					{
						allBlock_[x][y][z - 1] = new data.Block();
					}
					allBlock_[x][y][z].Copy(allBlock_[x][y][z - 1]);
				}
			}
			if (depth >= 0 && depth < 6)
			{
				allBlock_[x][y][4] = new data.Block(originalAllBlockKind_[x][y]);
			}
			ResetOffscreenAll(10);
		}

		/// <summary>
		/// 下部ポップアップを表示しないかどうか
		/// </summary>
		public static bool DontShowBottomPopup()
		{
			// Any one of the four conditions is enough to hide the popup.
			bool dontShow = false;
			if (nowSetArea_ != -1)
			{
				dontShow = true;
			}
			if (buildSelect_ == -1)
			{
				dontShow = true;
			}
			if (IsCameraScrollOnly())
			{
				dontShow = true;
			}
			if (setRoadModeVal_ >= 0)
			{
				dontShow = true;
			}
			return dontShow;
		}
	}
}
