/*
 * Does the map and time logic of the game form. It finds which block, animal or human lies under a
 * screen point, changes the camera zoom, and advances the in-game clock with its hourly events. It
 * also spawns fish and keeps per-area fish counts, draws the top bar and speech balloons, and
 * builds the static block and chip render passes. ProgressTime is the per-frame driver: it
 * advances the seconds counter in save_.ints[3], rolls the overflow into ints[2], ints[1] and
 * ints[0], and fires the hourly routines when the hour changes, one of them MakeFishToAllArea.
 * Fish counts are shared static state in areaFishCount_, held as [productId, count] pairs that
 * GetAreaFishCount, AddAreaFishCount and SubAreaFishCount read and update. Each render pass clears
 * apdat_'s z-sort list, inserts objects into it, then draws it.
 */
using System;
using System.Linq;

using java.util;
using java.io;
using bririlin.unity;
using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.unity.graphics;
using bririlin.unity.math;

using main;
using surface;
using data;
using game;

using Assets.Scripts.data;
using bririlin.common.cfg;


namespace form
{
    public partial class GameForm : MyFormBase
    {
		/// <summary>
		/// Returns the blocks whose isometric footprint contains the screen point, nearest first.
		/// Pass one probes ordinary top blocks. When expand is non-zero, pass two probes only the
		/// targeted block over a wider pattern. A target hit there replaces the pass-one results.
		/// The result is ordered by descending CulcDepth.
		/// </summary>
		internal java.util.Vector<Block> GetBlock(int x, int y, int px, int py, int expand)
        {
			x = x + SAVE_DATA_EX_GAMESPEED;
			
			// Both lists are fields, so the vector returned is the same instance on every call,
			// and the next call overwrites it.
			blockList.RemoveAllElements();
			blockList2.RemoveAllElements();
			
			for (int i = 0; i < 6; i++)
			{
				for (int blockX = 59; blockX >= 0; --blockX)
				{
					for (int blockY = 59; blockY >= 0; --blockY)
					{
						Block block = allBlock_[blockX][blockY][i];
						if (block == null) continue;
						if (block.crashNow_) continue;
						int depth = depthMap_[blockX][blockY];
						// Only the topmost block of each column is tested, the one whose layer
						// equals depthMap_ for that cell.
						if (i != depth) continue;
						bool isTarget = false;
						if (targetBlock_ != null && (int)targetBlock_.x_ == blockX && (int)targetBlock_.y_ == blockY)
						{
							isTarget = true;
						}	
						if (!isTarget || expand == 0)
						{
						// Taller stacks sit higher on screen, so probe count falls with the layer.
						// Layer 0 gets 30 probes and layer 5 gets 5. Each probe is one pixel
						// lower, sweeping the block's visible side.
						int ofs = (6 - i) * 5;
						for (int dummy = 0; dummy < ofs; dummy++)
						{
							int quaX = x;
							// For i = 0, dummy runs from 0 to 29, so quaY spans y - 36 up to y -
							// 7.
							int quaY = y - i * 5 - 6 + dummy - ofs;
							
							// Inverse of the 2:1 isometric projection, with tiles 56 pixels wide
							// and 28 tall. For example, quaX = 56 and quaY = 28 give ay = 1 + 1 =
							// 2 and ax = 1 - 1 = 0. The (int) cast truncates toward zero.
							int ay = (int)(quaX / 56.0 + quaY / 28.0);
							int ax = (int)(quaX / 56.0 - quaY / 28.0);
							// Several probes can map to the same cell, so one block can be added
							// once per matching probe and appear more than once in the result.
							if (block.arrayX_ == ax && block.arrayY_ == ay)
							{
								// Drop items are refreshed from the kind's template each time the
								// block is picked.
								block.dropItem_1_ = AppData.blockData_[block.kind_].dropItem_1_;
								block.dropItem_2_ = AppData.blockData_[block.kind_].dropItem_2_;
								block.dropItem_3_ = AppData.blockData_[block.kind_].dropItem_3_;
								blockList.AddElement(block);
							}
						}
						}
					}
				}
			}
			
			for (int i2 = 0; i2 < 6; i2++)
			{
				for (int blockX = 59; blockX >= 0; --blockX)
				{
					for (int blockY = 59; blockY >= 0; --blockY)
					{
						Block block2 = allBlock_[blockX][blockY][i2];
						if (block2 == null) continue;
						if (block2.crashNow_) continue;
						int depth = depthMap_[blockX][blockY];
						if (i2 != depth) continue;
						bool isTarget = false;
						if (targetBlock_ != null && (int)targetBlock_.x_ == blockX && (int)targetBlock_.y_ == blockY)
						{
							isTarget = true;
						}	
						// Pass two handles only the block at targetBlock_'s coordinates, which
						// pass one skipped when expand is non-zero.
						if (!isTarget) continue;
						
						if (expand != 0)
						{
							// trunc makes the first target hit clear the pass-one candidates
							// exactly once. Later hits then accumulate on top of it.
							bool trunc = true;
							int ofs = (6 - i2) * 5;
							for (int dummy = 0; dummy < ofs; dummy++)
							{
								// Nine probe points: the centre plus eight around it in a diamond,
								// with X offsets twice the Y offsets to match the 2:1 tiles. With
								// expand = 4 the offsets are (8,0), (4,2), (0,4), (-4,2), (-8,0),
								// (-4,-2), (0,-4) and (4,-2). With expand = 1, expand/2 is 0.
								for (int expLoop = 0; expLoop < 9; expLoop++)
								{
									int quaX = x;
									int quaY = y - i2 * 5 - 6 + dummy - ofs;
									// These probes sit 5 pixels lower than the pass-one probes.
									quaY += 5;
									
									switch (expLoop)
									{
										case 0:
											break;
										case 1:
											quaX += expand * 2;
											break;
										case 2:
											quaX += expand;
											quaY += expand/2;
											break;
										case 3:
											quaY += expand;
											break;
										case 4:
											quaX -= expand;
											quaY += expand/2;
											break;
										case 5:
											quaX -= expand*2;
											break;
										case 6:
											quaX -= expand;
											quaY -= expand/2;
											break;
										case 7:
											quaY -= expand;
											break;
										case 8:
											quaX += expand;
											quaY -= expand/2;
											break;
									}
										
									int ay = (int)(quaX / 56.0 + quaY / 28.0);
									int ax = (int)(quaX / 56.0 - quaY / 28.0);
									if (block2.arrayX_ == ax && block2.arrayY_ == ay)
									{
										if (trunc)
										{
											blockList.RemoveAllElements();
											trunc = false;
										}
										block2.dropItem_1_ = AppData.blockData_[block2.kind_].dropItem_1_;
										block2.dropItem_2_ = AppData.blockData_[block2.kind_].dropItem_2_;
										block2.dropItem_3_ = AppData.blockData_[block2.kind_].dropItem_3_;
										blockList.AddElement(block2);
									}
								}						
							}
						}
					}
				}
			}
			
			int maxDepth1 = 0;
			int maxDepth = 0;
			int maxId = 0;
			
			// Selection sort on CulcDepth, largest first. Only a strictly greater depth replaces
			// the current pick, so on a tie the earliest element wins. Each iteration moves one
			// element, so the loop ends when blockList is empty.
			while (blockList.Size() > 0)
			{
				maxDepth1 = blockList.ElementAt(0).CulcDepth();
				maxId = 0;
				
				for (int i = 0; i < blockList.Size(); i++)
				{
					maxDepth = blockList.ElementAt(i).CulcDepth();
					if (maxDepth1 < maxDepth)
					{
						maxDepth1 = maxDepth;
						maxId = i;
					}
				}
				blockList2.AddElement(blockList.ElementAt(maxId));
				blockList.RemoveElementAt(maxId);
			}
			
			return blockList2;
        }

        private void SetScale(int scale)
        {
            // The new scale is clamped to the [min, max] pair from GetScaleRange. An unchanged
            // value returns early so the camera is not moved.
            int[] val = GetScaleRange();
            scale = AppData.Clamp(scale, val[0], val[1]);
            if (scale == GameForm.scale_)
            {
                return;
            }
            // The game size is measured before and after scale_ changes. The camera then shifts by
            // half the difference so the view stays centred. For example, a width going from 400
            // to 200 gives camX + 100.
            int gameWidth = GetGameWidth();
            int gameHeight = GetGameHeight();
            GameForm.scale_ = scale;
            SetCameraPosition((int)GameForm.camX_ - (GetGameWidth() - gameWidth) / 2, (int)GameForm.camY_ - (GetGameHeight() - gameHeight) / 2);
        }
		
		public int GetScale()
		{
			return scale_;
		}
		
        public void DrawNowScale(Graphics g)
        {
			// The scale readout draws only in Config.DEBUG builds, only with drawScaleInfo_ set
			// and only while the gamepad is not hidden.
			if(!Config.DEBUG)return;
            if (!drawScaleInfo_)
            {
                return;
            }
            if (surface.GamePad.GetInstance().hide_)
            {
                return;
            }
            apdat_.DrawNumImage(g, 133, (long)this.GetScale(), 1, 25);
        }
		
        internal Animal GetAnimal(int x, int y)
        {
        	return GetAnimal(x, y, 0, 0);
        }
		
        /// <summary>
        /// Tests a touch rectangle around each existing animal, enlarged by animalOnlyTouchPlus in
        /// both directions. Among the hits it returns the animal whose GetQuaX/GetQuaY lies closest
        /// to the point, or null if none is hit.
        /// </summary>
        internal Animal GetAnimal(int x, int y, int px, int py)
        {
            int animalOnlyTouchPlus = 20;
            int touchW = SAVE_DATA_EX_16 + px + animalOnlyTouchPlus;
            int touchH = 28 + py + animalOnlyTouchPlus;
            Animal touchAnimal = null;
            // int.MaxValue acts as the start value, so the first hit always becomes the current
            // nearest.
            int mostNearDis = int.MaxValue;
            for (int i = 0; i < allAnimal_.Size(); i++)
            {
                Animal animal = allAnimal_.ElementAt(i);
                if (!animal.exist_)
                {
                    continue;
                }
                int animalPX = animal.GetQuaX() - touchW / 2 - 2 + SAVE_DATA_EX_SUMMON_ANIMAL_SELECT;
                int animalPY = animal.GetQuaY() - px - 15 - 7 + 3 - animalOnlyTouchPlus / 2;
                // The test* fields are overwritten for every existing animal, so after the loop
                // they hold the rectangle of the last one tested.
                testTouchX = x;
                testTouchY = y;
                testAnimalX = animalPX;
                testAnimalY = animalPY;
                testAnimalW = touchW;
                testAnimalH = touchH;
                if (BririlinMath.CheckHitPointRect(x, y, animalPX, animalPY, touchW, touchH))
                {
                    int dx = animal.GetQuaX() - x;
                    int dy = animal.GetQuaY() - y;
                    // Squared distance is enough for ranking and avoids a square root. Strict <
                    // keeps the earlier animal on equal distance.
                    int dis2 = dx * dx + dy * dy;
                    if (dis2 < mostNearDis)
                    {
                        touchAnimal = animal;
                        mostNearDis = dis2;
                    }                   
                }
            }
            return touchAnimal;
        }
        internal Human GetHuman(int x, int y)
        {
        	return GetHuman(x, y, 0, 0);
        }
        /// <summary>
        /// Same rectangle test and nearest-by-squared-distance choice as GetAnimal, over
        /// allHumans_, writing the testHuman* fields instead.
        /// </summary>
        internal Human GetHuman(int x, int y, int px, int py)
        {
            int animalOnlyTouchPlus = 20;
            int touchW = SAVE_DATA_EX_16 + px + animalOnlyTouchPlus;
            int touchH = 28 + py + animalOnlyTouchPlus;
            Human touchHuman = null;
            int mostNearDis = int.MaxValue;
            for (int i = 0; i < allHumans_.Size(); i++)
            {
                Human human = allHumans_.ElementAt(i);
                if (!human.exist_)
                {
                    continue;
                }
                int humanPX = human.GetQuaX() - touchW / 2 - 2 + SAVE_DATA_EX_SUMMON_ANIMAL_SELECT;
                int humanPY = human.GetQuaY() - px - 15 - 7 + 3 - animalOnlyTouchPlus / 2;
                testTouchX = x;
                testTouchY = y;
                testHumanX = humanPX;
                testHumanY = humanPY;
                testHumanW = touchW;
                testHumanH = touchH;
                if (BririlinMath.CheckHitPointRect(x, y, humanPX, humanPY, touchW, touchH))
                {
                    int dx = human.GetQuaX() - x;
                    int dy = human.GetQuaY() - y;
                    int dis2 = dx * dx + dy * dy;
                    if (dis2 < mostNearDis)
                    {
                        touchHuman = human;
                        mostNearDis = dis2;
                    }                   
                }
            }
            return touchHuman;
        }
        public void DrawHumanDragArrow(Graphics g)
        {
            // int.MaxValue is the "no touched human" marker that AdjustTouchHumanPos sets, so no
            // line is drawn then.
            if (touchStartX_ == int.MaxValue || touchStartY_ == int.MaxValue)
            {
                return;
            }
            g.SetColor(0, 100, 255);
            g.DrawLine(touchStartX_, touchStartY_, touchEndX_, touchEndY_, 1f);
        }
        public void AdjustTouchHumanPos()
        {
            if (touchHuman_ != null)
            {
                // Converts the touched human's world position to screen space by subtracting the
                // camera, giving the arrow's start point.
                touchStartX_ = touchHuman_.GetQuaX() - (int)camX_;
                touchStartY_ = touchHuman_.GetQuaY() - (int)camY_;
            }
            else
            {
                touchStartX_ = int.MaxValue;
                touchStartY_ = int.MaxValue;
            }
        }
        public static bool IsHumanEndBlock(int x, int y)
        {
            bool result = false;
            // x and y must be valid indices into humanEndBlock, or the array access throws.
            if (humanEndBlock[x][y])
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Collects each distinct area product id in the unrestricted part of the grid and drops
        /// those whose Area type has fish_ unset. Each remaining area gets one fish per call while
        /// its count is under fishMax_, plus 20 during a kind 1 challenge. ProgressTime calls this
        /// on each hour change, so an area gains at most one fish per hour.
        /// </summary>
        public void MakeFishToAllArea()
        {
            Vector<int[]> pAreaFishMax = new Vector<int[]>();
            for (int x = 0; x < RESTRICT_AREA_X; x++)
            {
                for (int y = RESTRICT_AREA_Y; y < 60; y++)
                {
                    int productId = GetAreaProductId(x, y);
                    int kind = GetAreaKind(x, y);
                    if (productId != -1)
                    {
                        // Duplicates are skipped, so each product id keeps the kind of the first
                        // cell scanned for it.
                        bool isNew = true;
                        for (int i = 0; i < pAreaFishMax.Size(); i++)
                        {
                            if (pAreaFishMax.ElementAt(i)[0] == productId)
                            {
                                isNew = false;
                                break;
                            }
                        }
                        if (isNew)
                        {
                            pAreaFishMax.AddElement(new int[]
                            {
                                productId,
                                kind
                            });
                        }
                    }
                }
            }
            // Iterates backwards so removing an element does not skip the one after it.
            for (int i = pAreaFishMax.Size() - 1; i >= 0; i--)
            {
                int[] pAreaFish = pAreaFishMax.ElementAt(i);
                Area area = AppData.GetTargetArea(pAreaFish[1]);
                if (!area.fish_)
                {
                    pAreaFishMax.RemoveElementAt(i);
                }
            }
            for (int i = 0; i < pAreaFishMax.Size(); i++)
            {
                int[] pAreaFish = pAreaFishMax.ElementAt(i);
                Area area = AppData.GetTargetArea(pAreaFish[1]);
                int productId = pAreaFish[0];
                int challengeAdd = 0;
                if (nowChallenge_ != null && nowChallenge_.kind_ == 1)
                {
                    challengeAdd = 20;
                }
                if (GetAreaFishCount(productId) < area.fishMax_ + challengeAdd)
                {
                    // The count is bumped right after the spawn so the next call sees the new
                    // total.
                    MakeFishToArea(productId);
                    AddAreaFishCount(productId);
                }
            }
        }
        
		// エリアごとの魚の量
        public static int GetAreaFishCount(int pId)
        {
            // Linear search over the pairs. A product id with no entry counts as 0.
            int val = 0;
            for (int i = 0; i < areaFishCount_.Size(); i++)
            {
                int[] pFish = areaFishCount_.ElementAt(i);
                if (pFish[0] == pId)
                {
                    val = areaFishCount_.ElementAt(i)[1];
                    break;
                }
            }
            return val;
        }
        
		public static void AddAreaFishCount(int pId)
        {
            AddAreaFishCount(pId, 1);
        }
        
		public static void AddAreaFishCount(int pId, int add)
        {
            // Adds to an existing pair, or appends a new pair whose starting count is add.
            bool isNew = true;
            for (int i = 0; i < areaFishCount_.Size(); i++)
            {
                int[] array = areaFishCount_.ElementAt(i);
                if (array[0] == pId)
                {
                    areaFishCount_.ElementAt(i)[1] += add;
                    isNew = false;
                    break;
                }
            }
            if (isNew)
            {
                areaFishCount_.AddElement(new int[]
                {
                    pId,
                    add
                });
            }
        }
        
		public static void SubAreaFishCount(int pId)
        {
            SubAreaFishCount(pId, 1);
        }
        
		public static void SubAreaFishCount(int pId, int sub)
        {
            // Only an existing pair is decremented. With no entry nothing happens, and no lower
            // bound is applied, so a count can go below zero.
            for (int i = 0; i < areaFishCount_.Size(); i++)
            {
                int[] array = areaFishCount_.ElementAt(i);
                if (array[0] == pId)
                {
                    areaFishCount_.ElementAt(i)[1] -= sub;
                    break;
                }
            }
        }
        
        /// <summary>
        /// Makes n attempts. Each picks a random start cell and scans the grid from there. It
        /// spawns a fish on the first column-top block that is inside the allowed area and holds at
        /// least 60 water.
        /// </summary>
        public static void MakeFishToWater(int n)
        {
            for (int i = 0; i < n; i++)
            {
                int x = AppData.random_.NextInt(GameForm.RESTRICT_AREA_X);
                int y = AppData.random_.NextInt(60 - GameForm.RESTRICT_AREA_Y) + GameForm.RESTRICT_AREA_Y;
                for (int ix = 0; ix < GameForm.RESTRICT_AREA_X; ix++)
                {
                    for (int iy = GameForm.RESTRICT_AREA_Y; iy < 60; iy++)
                    {
                        // The indices wrap modulo 60. For example, x = 10 with ix = 55 gives lX =
                        // 5. The position is therefore rechecked against the restricted area
                        // below.
                        int lX = (x + ix) % 60;
                        int lY = (y + iy) % 60;
                        int lZ = GameForm.depthMap_[lX][lY];
                        Block block = GameForm.allBlock_[lX][lY][lZ];
                        if (block != null)
                        {
                            if (lX <= GameForm.RESTRICT_AREA_X && lY >= GameForm.RESTRICT_AREA_Y && GetPointWaterAmount(lX, lY) >= 60)
                            {
                                int waterQua = GameForm.CulcWaterQua();
                                int kind = GameForm.GetCulcFishKind(waterQua);
                                if (kind != -1)
                                {
                                    GameForm.allAnimal_.AddElement(new Animal(kind, block.arrayX_, block.arrayY_, GameForm.depthMap_[block.arrayX_][block.arrayY_], null));
                                }
                                // Setting ix to its bound together with break leaves both loops,
                                // so one attempt ends at its first suitable cell. It ends there
                                // even when GetCulcFishKind returns -1 and no fish is made.
                                ix = GameForm.RESTRICT_AREA_X;
                                break;
                            }
                        }
                    }
                }
            }
        }

        public static void MakeFishToWaterPos(int x, int y)
        {
            int pX = x;
            int pY = y;
            int pZ = GameForm.depthMap_[pX][pY];
            Block block = GameForm.allBlock_[pX][pY][pZ];
            // Same spawn as MakeFishToWater, but only at the given cell's top block, and only if
            // that block itself holds at least 60 water.
            if (block != null && block.waterAmount_ >= 60)
            {
                int waterQua = GameForm.CulcWaterQua();
                int kind = GameForm.GetCulcFishKind(waterQua);
                if (kind != -1)
                {
                    GameForm.allAnimal_.AddElement(new Animal(kind, block.arrayX_, block.arrayY_, GameForm.depthMap_[block.arrayX_][block.arrayY_], null));
                }
                return;
            }
        }
        
        /// <summary>
        /// Lists every animal type whose needWaterQua_ is non-negative and met by waterQua plus a
        /// random bonus from AppData.Random(CANT_PASS_WATER_AMOUNT), drawn anew for each type. One
        /// entry of that list is picked with AppData.Random(length). Returns -1 when no type
        /// qualifies.
        /// </summary>
        public static int GetCulcFishKind(int waterQua)
        {
            int result = -1;
            int[] kindBuf = new int[AppData.animalData_.Length];
            for (int i = 0; i < kindBuf.Length; i++)
            {
                kindBuf[i] = -1;
            }

            for (int j = 0; j < AppData.animalData_.Length; ++j)
            {
                Animal animal = AppData.animalData_.ElementAt(j);
                if (animal.needWaterQua_ >= 0 && waterQua + AppData.Random(GameForm.CANT_PASS_WATER_AMOUNT) >= animal.needWaterQua_)
                {
                    for (int k = 0; k < kindBuf.Length; k++)
                    {
                        // Indices are written to the first free slot, so the eligible entries form
                        // a gap-free prefix of length entries. That is what makes
                        // kindBuf[AppData.Random(length)] select only eligible types.
                        if (kindBuf[k] == -1)
                        {
                            kindBuf[k] = j;
                            break;
                        }
                    }
                }
            }
            int length = 0;
            for (int l = 0; l < kindBuf.Length; l++)
            {
                if (kindBuf[l] != -1)
                {
                    length++;
                }
            }
            if (length == 0)
            {
                return result;
            }
            result = kindBuf[AppData.Random(length)];
            return result;
        }

        public void ProgressTime(int add, int frameCount)
        {
            // The clock stands still during egg or seedling placement, road mode and timeControl_
            // == 1.
            if (nowSetChallengeEgg_ || nowSetChallengeNaegi_)
            {
                return;
            }
            if (setRoadModeVal_ >= 0)
            {
                return;
            }

            if (timeControl_ == 1)
            {
                return;
            }
            int mod;
            int second;
            int minute;
            int day_;
            int month_;
            int indiv;
            int second_;
            bool limitAchieve = false;
            int clock1;
            int hour;
            int mod1;

			// clock1 keeps the hour before this advance. Comparing it with the hour after the
			// advance detects an hour boundary.
			mod = apdat_.GetTime();
			hour = mod / 3600;
			clock1 = hour;
			errCode_ = 2010;
			// The add argument is replaced by a step size chosen from the current hour band.
			if (hour >= 7 && hour < 9)	// 早朝
			{
				add = AppData.EARLY_MORNING_FRAME_TIME;
			}
			else if (hour >= 9 && hour < 12)	// 朝
			{
				add = AppData.MORNING_FRAME_TIME;	
			}
			else if (hour >= 12 && hour < SAVE_DATA_EX_15)	// 昼
			{
				add = AppData.AFTERNOON_FRAME_TIME;
			}
			else if (hour >= SAVE_DATA_EX_15 && hour < SAVE_DATA_EX_16)	// おやつ
			{
				add = AppData.OKASHI_FRAME_TIME;
			}
			else if (hour >= SAVE_DATA_EX_16 && hour < 20)	// 夕方
			{
				add = AppData.EVENING_FRAME_TIME;
			}
			else if (hour >= 20 && hour < SAVE_DATA_EX_21)	// 夜
			{
				add = AppData.NIGHT_FRAME_TIME;
			}
			else if (hour == SAVE_DATA_EX_21)	// クローズ直前（客がみんな帰る為ゆっくり進ませる）
			{
				add = AppData.NIGHT_FRAME_TIME;
			}
			else	// クローズ
			{
				add = AppData.CLOSE_FRAME_TIME;
				// While closed, the clock waits for any remaining humans to leave. For hours up to
				// 7, the next line replaces that 0 with the early-morning step.
				if (CheckHumanExist()) add = 0;
				if (hour <= 7) add = AppData.EARLY_MORNING_FRAME_TIME;
			}
			errCode_ = 2011;

			if (add > 0)
			{
				// Any clock advance cancels the pending road-kind selection.
				nowSetRoadKind_ = -1;
			}
			
            // While changeDebugChipMap_ is set the step is zero, so time stops but the rest of the
            // method still runs.
            if (changeDebugChipMap_)
            {
            	add = 0;
            }

            // ints[3] counts seconds in the day, 86400 being 24 × 3600. The loop handles a step
            // larger than a day: ints[2] wraps at 4 into ints[1], which wraps at 12 into ints[0].
            // For example, 86000 + 1000 leaves ints[3] = 600 and adds one to ints[2].
            apdat_.save_.ints[3] += add;
            while (apdat_.save_.ints[3] >= 86400)
            {
                apdat_.save_.ints[2]++;
                apdat_.save_.ints[3] -= 86400;
                if (apdat_.save_.ints[2] >= 4)
                {
                    apdat_.save_.ints[2] = 0;
                    apdat_.save_.ints[1]++;
                    if (apdat_.save_.ints[1] >= 12)
                    {
                        apdat_.save_.ints[1] = 0;
                        apdat_.save_.ints[0]++;
                        // This is true only when ints[0] equals int.MaxValue. It is then set to
                        // one below the maximum, so the next increment cannot overflow.
                        if (apdat_.save_.ints[0] >= int.MaxValue)
                        {
                            apdat_.save_.ints[0] = 2147483646;
                        }
                    }
                }
            }

            errCode_ = 2012;
            // While suzumeShowAmount_ is positive, each call has a chance to spawn animal kind 0
            // on a random dry cell. The amount is decremented on every successful roll, even if
            // the cell check rejects the spawn.
            if (suzumeShowAmount_ > 0 && AppData.Random(20) == 1)
            {
                int px = AppData.Random(GameForm.RESTRICT_AREA_X - 6) + 6;
                int py = AppData.Random(60 - GameForm.RESTRICT_AREA_Y) + GameForm.RESTRICT_AREA_Y - 6;
                if (px >= 0 && px < 60 && py >= 0 && py < 60 && GameForm.GetPointWaterAmount(px, py) == 0)
                {
                    GameForm.allAnimal_.AddElement(new Animal(0, px, py, GameForm.depthMap_[px][py], null));
                }
                suzumeShowAmount_--;
            }
            second = apdat_.save_.ints[3];
            day_ = apdat_.save_.ints[0];
            month_ = apdat_.save_.ints[1];
            // The hour is recomputed after the advance, and all the checks below use this new
            // hour.
            mod1 = apdat_.GetTime();
            hour = mod1 / 3600;
            minute = second / 60 % 60 / 10 * 10;
            indiv = 0;
            limitAchieve = false;
            int year = day_ + 1;
            int month = month_ + 1;
            // Once the year/month limit is reached, sysSave_.ints[11] is set to 1. Nothing here
            // clears it.
            if (year >= GameForm.SAVE_DATA_EX_17)
            {
                limitAchieve = true;
            }
            else if (year >= GameForm.SAVE_DATA_EX_16 && month == 4 && hour >= 8)
            {
                limitAchieve = true;
            }
            else if (year >= GameForm.SAVE_DATA_EX_16 && month >= 5)
            {
                limitAchieve = true;
            }
            if (limitAchieve)
            {
                apdat_.sysSave_.ints[11] = 1;
            }
            // Challenge time accumulates only from hour 8 through CHALLENGE_STOP_HOUR inclusive,
            // using the same step as the clock.
            if (nowChallenge_ != null && hour >= 8 && hour <= GameForm.CHALLENGE_STOP_HOUR)
            {
                nowChallenge_.AddTime(add);
            }
            indiv = GetPasserMax(hour);
            if (hour >= 8 && hour <= 20)
            {
                // During fever, hours 8 to 20 use ADD_FEVER_WIN_CONCOUR as the passer cap. A band
                // arrives each time summonCustomerFeverWait_ drops below zero, and the wait then
                // restarts at a random length.
                if (nowFever_)
                {
                    indiv = GameForm.ADD_FEVER_WIN_CONCOUR;
                }
                if (nowFever_)
                {
                    summonCustomerFeverWait_--;
                    if (summonCustomerFeverWait_ < 0)
                    {
                        MakeSingleBand(hour);
                        summonCustomerFeverWait_ = AppData.Random(GameForm.CANT_PASS_WATER_AMOUNT) + GameForm.SAVE_DATA_EX_15;
                    }
                }
            }
            if (hour <= GameForm.SAVE_DATA_EX_17)
            {
                // The wait counts down by 1 per call, or by 7 during fever. Only when it has run
                // out can a passer be summoned, and only if comers are enabled and there are fewer
                // passers than the cap.
                if (summonCustomerWait_ > 0)
                {
                    summonCustomerWait_--;
                    if (nowFever_)
                    {
                        summonCustomerWait_ -= 6;
                    }
                }
                else if (enableComerFlag_ && GetExistPasser() < indiv)
                {
                    // NextInt() % 100 lies between -99 and 99, so Math.Abs gives 0 to 99. A passer
                    // comes when this roll is at least PASSER_RATIO.
                    int comePer = Math.Abs(random_.NextInt() % 100);
                    int comeId = GetComePasserId(hour);
                    if (comePer >= AppData.PASSER_RATIO)
                    {
                        ComePark(comeId, true);
                    }
                }
            }
            if (hour >= GameForm.SAVE_DATA_EX_18 && hour < 20)
            {
                mod1 = apdat_.GetTime();
                // ints[6] falls linearly over a 120-minute window. Since 1.0667 × 120 = 128, the
                // value moves from 255 down to about 127, and minute 60 gives 255 - 64 = 191.
                minute = mod1 / 60 % 120;
                apdat_.save_.ints[6] = 255 - (int)(1.06666672f * minute);
            }
            if (hour == 6)
            {
                mod1 = apdat_.GetTime();
                minute = mod1 / 60 % 60;
                // In the second half of hour 6, ints[6] climbs back from 128. Minute 45 gives 128
                // + 64 = 192, and minute 59 gives 251, which the next check raises to 255.
                if (minute > 30)
                {
                    apdat_.save_.ints[6] = (128 + (int)(4.26666689f * (minute - 30))) % 256;
                }
                if (apdat_.save_.ints[6] > 250)
                {
                    apdat_.save_.ints[6] = 255;
                }
            }
            if (hour >= GameForm.SAVE_DATA_EX_16 && hour <= 24)
            {
                mod1 = apdat_.GetTime();
                // This uses 4-minute units. The value is capped at 128 before scaling, so ints[7]
                // never drops below 255 - 136 = 119.
                minute = mod1 / 240 % 120;
                second_ = minute + GameForm.CANT_PASS_WATER_AMOUNT;
                if (second_ > 128)
                {
                    second_ = 128;
                }
                apdat_.save_.ints[7] = 255 - (int)(1.06666672f * second_);
            }
            errCode_ = 2015;
            // Events run on every call. From the closing hour on, the go-home check also runs on
            // every call.
            DoEventAll();
            if (hour >= GameForm.SAVE_DATA_EX_21)
            {
                AllHumanGoHomeCheck2();
            }
            // The hourly block runs once per hour change. If one step jumps several hours, only
            // the handlers for the new hour run and those for the skipped hours do not.
            if (hour != clock1)
            {
                AllAreaTimeEla();
                DoEventElaTimeAll();
                if (hour == GameForm.SAVE_DATA_EX_GAMESPEED)
                {
                    CheckDontCount();
                }
                if (hour == 12)
                {
                    HoldRanking(month_);
                }
                if (hour == 9)
                {
                    HoldChallenge(day_, month_);
                }
                if (hour == 0 && month_ == 3)
                {
                    InitAllChipBenefit();
                }
                CheckBandPermit(hour);
                CheckAddVehicleResearch();
                if (hour == GameForm.SAVE_DATA_EX_SUMMON_ANIMAL_SELECT)
                {
                    CheckAndGotoConcour();
                }
                if (hour == 7)
                {
                    SubAllMaintCost();
                }
                if (hour == 10)
                {
                    autoSave_ = true;
                }
                // From hour 6 to 10, each hour change resets suzumeShowAmount_ to 6 plus effVal_
                // times the number of item 30 held.
                if (hour >= 6 && hour <= 10)
                {
                    int itemBirdBell = 30;
                    CompItem targetCompItem = AppData.GetTargetCompItem(itemBirdBell);
                    int compHave = GetHaveCompItem(itemBirdBell);
                    int addWork = targetCompItem.effVal_ * compHave;
                    suzumeShowAmount_ = 6 + addWork;
                }
                MakeFishToAllArea();
                // 動物の住めるエリアには、パラメータに合う生き物がやって来る (満員なら MakeAnimalToArea が断る)
                for (int i = 0; i < allAreaParam_.Size(); i++)
                {
                    int areaPid = allAreaParam_.ElementAt(i)[0];
                    if (AppData.GetTargetArea(GetAreaKindFromProductId(areaPid)).IsAnimal())
                    {
                        MakeAnimalToArea(areaPid, SeekNowComeAnimalTagId(areaPid));
                    }
                }
                if (hour == 2)
                {
                    CheckRechargeGroundBlock(500);
                }
                if (hour == 6)
                {
                    // Daily morning reset: the season is set from month_, human permits are
                    // rebuilt, and every chip's use count and peak flag are cleared.
                    SeasonChange(month_);
                    initHumanPermitMap();
                    for (int i = 0; i < allChips_.Size(); i++)
                    {
                        Chip chip = allChips_.ElementAt(i);
                        chip.useHumanAmount_ = 0;
                        chip.reachedPeak_ = false;
                    }
                }
                if (hour == GameForm.SAVE_DATA_EX_16)
                {
                    // Adds three kind-5 animals at fixed cells while the tonbo count is below its
                    // cap. Those matching IsTonbo are all removed again at hour SAVE_DATA_EX_19.
                    if (GetAnimalTonboAmount() < GameForm.ANIMAL_TONBO_MAX)
                    {
                        allAnimal_.AddElement(new Animal(5, GameForm.SAVE_DATA_EX_SUMMON_ANIMAL_SELECT, 41, depthMap_[GameForm.SAVE_DATA_EX_SUMMON_ANIMAL_SELECT][41], null));
                        allAnimal_.AddElement(new Animal(5, 9, 48, depthMap_[9][48], null));
                        allAnimal_.AddElement(new Animal(5, GameForm.SAVE_DATA_EX_18, 42, depthMap_[GameForm.SAVE_DATA_EX_18][42], null));
                    }
                }
                if (hour == GameForm.SAVE_DATA_EX_19)
                {
                    // Iterates backwards so each removal leaves the indices still to visit
                    // unchanged.
                    for (int i = allAnimal_.Size() - 1; i >= 0; i--)
                    {
                        if (allAnimal_.ElementAt(i).IsTonbo())
                        {
                            allAnimal_.RemoveElementAt(i);
                        }
                    }
                }
                if (hour >= 10 && hour <= GameForm.SAVE_DATA_EX_21)
                {
                    DoInvestDevelop();
                }
                if (hour == 0)
                {
                    // At midnight any active souhyou display is restarted from its first frame,
                    // and save slot SAVE_DATA_EX_SUMMON_ANIMAL_SELECT is reset to -1.
                    if (nowSouhyouType_ != -1)
                    {
                        drawSouhyouFrame_ = 0;
                        souhyouEndFrame_ = 0;
                        souhyouLvUp_ = false;
                        
                        SetSouhyouFirst();
                    }
                    apdat_.save_.ints[GameForm.SAVE_DATA_EX_SUMMON_ANIMAL_SELECT] = -1;
                }
                if (hour >= GameForm.SAVE_DATA_EX_21)
                {
                    AllHumanGoToHomeForce();
                }
                // At hour 7 the order is ShowResultSouhyou, then OpenInit, then InitMonthDataAll,
                // and InitYearData last when month_ is 3.
                if (hour == 7)
                {
                    ShowResultSouhyou();
                    OpenInit();
                }
                if (hour == 7)
                {
                    InitMonthDataAll();
                }
                if (hour == 7 && month_ == 3)
                {
                    InitYearData();
                }
                if (hour == 9)
                {
                    nowSouhyouType_ = -1;
                    Push(SubForm.MakeParkKindForm());
                }
            }
            // UpdateNowChallenge runs on every call, not just on hour changes. The errCode_ values
            // mark how far the method has got.
            UpdateNowChallenge();
            errCode_ = 2017;
        }
        
        private int GetPasserMax(int hour)
        {
            // Each hour band adds its base count to a share of 2 + passBoost_. Morning and
            // afternoon get the full share, early morning a quarter, evening a half and night a
            // third, all by integer division. For example, passBoost_ = 6 gives +2, +8, +4 and +2.
            int passerMax = 2 + passBoost_;
            int indiv;
			// 時間
			if(hour >= 7 && hour < 9)	// 早朝
			{
				indiv = AppData.EARLY_MORNING_PASSER_COUNT + passerMax / 4;
			}
			else if(hour >= 9 && hour < 12)	// 朝
			{
				indiv = AppData.MORNING_PASSER_COUNT + passerMax;
			}
			else if(hour >= 12 && hour < SAVE_DATA_EX_16)	// 昼
			{
				indiv = AppData.AFTERNOON_PASSER_COUNT + passerMax;
			}
			else if(hour >= SAVE_DATA_EX_16 && hour < 20)	// 夕方
			{
				indiv = AppData.EVENING_PASSER_COUNT + passerMax / 2;
			}
			else if(hour >= 20 && hour < SAVE_DATA_EX_21)	// 夜
			{
				indiv = AppData.NIGHT_PASSER_COUNT + passerMax / 3;
			}
			else	// クローズ
			{
				indiv = AppData.CLOSE_PASSER_COUNT;
			}
			return indiv;
        }
        
        public void UpdateOffscreenTopBar(Graphics g)
        {
            int hour = apdat_.GetTime();
            hour /= 3600;
            int[] ints = apdat_.sysSave_.ints;
            // The bar is redrawn only when the tracked year, month or hour differs from the
            // current ones.
            bool _isModified = this.offYear_ != ints[0] || this.offMonth_ != ints[1] || this.offHour_ != hour;
            
            if (!_isModified)
            {
                return;
            }
            
            apdat_.resCom_.DrawSeb(g, 0f, 0f, 35);
            if (showMoney_)
            {
	            apdat_.DrawMoney(g);
            }
            apdat_.DrawSeason(g);
            int time = apdat_.GetTime();
            hour = time / 3600;
            int min = time / 60 % 60 / 10 * 10;
            int y = 3;
            int offX = 23;

            main.AppData.GetInstance().DrawNumImage(g, 83, (long)hour, 87 + offX - 1 + 2, y, 4);
            apdat_.resCom_.DrawSeb(g, (float)(84 + offX + 5), (float)y, 83, 10);
            // min is a multiple of ten. Zero is drawn as two separate zero digits, and 10 to 50 as
            // one two-digit number at the second position.
            if (min == 0)
            {
                apdat_.DrawNumImage(g, 83, 0L, 102 + offX, y, 4);
                apdat_.DrawNumImage(g, 83, 0L, 111 + offX, y, 4);
            }
            else
            {
                apdat_.DrawNumImage(g, 83, (long)min, 111 + offX, y, 4);
            }
            // Year and month are stored zero-based, hence the + 1 for display.
            main.AppData.GetInstance().DrawNumImage(g, 82, (long)(apdat_.save_.ints[0] + 1), 43, 6, 4);
            apdat_.resCom_.DrawSeb(g, 45f, 6f, 82, 10);
            main.AppData.GetInstance().DrawNumImage(g, 82, (long)(apdat_.save_.ints[1] + 1), 74, 6, 4);
            apdat_.resCom_.DrawSeb(g, 76f, 6f, 82, 11);
            DrawFeverGauge(g);
        }
        
        public void ResetTopBar()
        {
            // The -1 values force a mismatch in UpdateOffscreenTopBar as long as the tracked
            // values are non-negative, so the bar is redrawn.
            updateTopBar_ = true;
            offYear_ = -1;
            offMonth_ = -1;
            offHour_ = -1;
            offMinute_ = -1;
            offMoney_ = -1L;
            offSeason_ = -1;
        }

        public static void LoadFukidashi(string src)
        {
            int cnt = 0;
            // Expects one tab-separated line of index, Japanese text and English text. A line with
            // fewer than three fields, or a non-numeric index, throws.
            string[] array = StringUtil.Split(src, "\t");
            int idx = java.lang.JInteger.ParseInt(array[cnt++]);
            string jp = array[cnt++];
            string en = array[cnt++];
            GameForm.FUKIDASHI_DATA[idx][0] = jp;
            GameForm.FUKIDASHI_DATA[idx][1] = en;
        }
        
        public void DrawAllFukidashi(Graphics g)
        {
            int offX = -(int)GameForm.camX_;
            int offY = -(int)GameForm.camY_;
            
            for (int i = 0; i < allHumans_.Size(); i++)
            {
                Human human = allHumans_.ElementAt(i);
                if (!human.exist_)
                {
                    continue;
                }
                int fukidashiOffX = human.fukidashiOffX_;
                int fukidashiOffY = human.fukidashiOffY_;
                // The balloon is placed at the human's world position moved into screen space by
                // the camera, plus a fixed offset and the human's own per-balloon offsets.
                int px = human.GetQuaX() + offX + SAVE_DATA_EX_15 + fukidashiOffX;
                int py = human.GetQuaY() + offY - SAVE_DATA_EX_17 + fukidashiOffY;

                // Free text wins over a numbered balloon. Either one is shown only after
                // fukidashiWait_ has counted down to zero or below.
                if (human.fukidashiStr_ != "null" && human.fukidashiStr_ != string.Empty && human.fukidashiWait_ <= 0)
                {
                    DrawFukidashi(g, px, py, human.fukidashiStr_);
                }
                else if (human.fukidashi_ != -1 && human.fukidashiWait_ <= 0)
                {
                    DrawFukidashi(g, px, py, human.fukidashi_);
                }
            }
        }
        
        public static void DrawFukidashi(Graphics g, int x, int y, int kind)
        {
            // The text is looked up by kind, passed through Language.LT with an empty default, and
            // trimmed. It is drawn with the same colour value as the string overload.
            string str = AppData.GetFukidashiStr(kind);

			str = Language.LT(str, string.Empty).Trim();
            
            Balloon balloon = new Balloon(str, -15972869);
            
            balloon.Draw(g, (float)x, (float)y);
        }

        public static void DrawFukidashi(Graphics g, int x, int y, string str2)
        {
            string text = Language.LT(str2, string.Empty).Trim();
            
            Balloon balloon = new Balloon(text, -15972869);
            balloon.Draw(g, (float)x, (float)y);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        
        public bool StaticRender(bririlin.unity.ui.Graphics g, Offscreen offscreen)
        {
            // Runs one render pass for each id from 0 to MAP_DEPTH_ALL - 1 and always returns
            // true.
            for (int i = 0; i < MAP_DEPTH_ALL; i++)
            {
                MultiStaticRender(g, offscreen, i);
            }
            return true;
        }
        public bool MultiStaticRender(bririlin.unity.ui.Graphics g, Offscreen offscreen, int id)
        {
            // Ids 0 to 5 draw one block layer each and id 8 draws all chips. Any other id just
            // clears and draws an empty z-sort list. Each pass selects its own mesh manager first.
            apdat_.ClearZSortObjects();
			
            g.SetCurrentMeshManager(id);
			if (id < 6)
			{
				// The huti map is rebuilt lazily on the first block pass after the flag is set,
				// then the flag is cleared.
				if (updateHutiFlag_)
				{
					UpdateHutiMap();
					updateHutiFlag_ = false;
				}
				if (updateAreaHutiFlag_)
				{
					updateAreaHutiFlag_ = false;
				}
				// This pass draws the blocks in layer 5 - id.
				int key = 5 - id;
				g.BeginGLRender(true);
				for (int x = 59; x >= 0; --x)
				{
					for (int y = 59; y >= 0; --y)
					{
						for (int layer = 5; layer >= 0; --layer)
						{
							// Cells in the restricted area are never drawn.
							if (y < RESTRICT_AREA_Y || x > RESTRICT_AREA_X)
							{
								continue;
							}
							if (layer != key)
							{
								continue;
							}
							Block block = allBlock_[x][y][layer];
							if (block == null)
							{
								continue;
							}
							int qx = block.GetQuaX();
							int qy = block.GetQuaY();
							// Gives each cell and layer a unique id. For example, x = 3, y = 2,
							// layer = 1 gives 3 + 120 + 3600 = 3723.
							int blockNo = x + y * 60 + 3600 * layer;
							int depth = block.CulcDepth() + AdditionalDepth(layer);
							depth -= 2;
							apdat_.InsertGameObject(5, blockNo, (float)depth, 0, block.frame_, qx, qy);
						}
					}
				}
				g.EndGLRender(false);
			}
			else if (id == 8)
			{
				g.BeginGLRender(true);
				for (int chipIndex = 0; chipIndex < allChips_.Size(); chipIndex++)
				{
					Chip chip = allChips_.ElementAt(chipIndex);
					int depth = chip.CulcDepth();
					// A chip's layer is z_ - 1, and its depth gets that layer's extra offset so it
					// sorts correctly against the blocks.
					depth += AdditionalDepth((int)chip.z_ - 1);
					if (chip.y_ < RESTRICT_AREA_Y || chip.x_ > RESTRICT_AREA_X) continue;
					if (!GetOpenMap((int)chip.x_, (int)chip.y_)) continue;

					int drawFrame = chip.GetDrawFrameFromDir();
					Seb seb = apdat_.resChip_.seb[Chip.GetSebFromKind(chip.kind_)];
					// Each chip sprite is split into depth slices, and every slice becomes its own
					// z-sorted object. BitUtil.Join packs the slice's start and length into a
					// single value.
					DepthInfo[] array = seb.GetDepthInfo(drawFrame, 1, 0);
					try
					{
						for (int sliceIndex = 0; sliceIndex < array.Length; sliceIndex++)
						{
							apdat_.InsertGameObject(12, chipIndex, depth + array[sliceIndex].depth, 0, chip.frame_, chip.GetQuaX(), chip.GetQuaY(), false, BitUtil.Join((short)array[sliceIndex].start, (short)array[sliceIndex].length));
						}
					}
					catch (Exception e)
					{
						Log.Print("chip.kind_ : " + chip.kind_ + "   drawFrame : " + drawFrame); 							
						Log.Print(e.StackTrace);
					}
				}
				g.EndGLRender(false);
			}
            // Sorts and draws everything inserted in this pass.
            apdat_.DrawZSortObjects(g, true);
            return true;
        }
    }
}
