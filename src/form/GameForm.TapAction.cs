/*
 * Handles what a touch does on the 60×60 map of block stacks (digging, placing chips and terrain,
 * laying roads over a dragged rectangle, starting challenges) and also holds helpers for night
 * lighting, animal counts and lookups, per-cell stat maps, sending humans home, water queries and
 * the timed news banner. Most of these work on shared static grids: allBlock_ (x, y, layer),
 * depthMap_ (the layer used as the top of each cell), the stat maps, and the lists allAnimal_,
 * allChips_ and allHumans_. Order matters in two places: MakeVariousMapAll must fill the stat maps
 * before the GetAllBlock*Sum methods or CulcAllBlockStatus read them, and DrawAllLight rebuilds
 * lightMap_ through MakeLightMap on every call.
 */
using System;

using bririlin.unity.ui;

using game;
using data;
using main;
using surface;

using java.lang;
using java.util;

using java.io;

namespace form {
public partial class GameForm : MyFormBase {

    /// <summary>
    /// Runs one touch through a chain of modes checked in a fixed order: a pending delayed
    /// placement, road laying, rectangle paint, challenge egg, challenge sapling, and finally a
    /// single-cell action. Only the first branch that matches runs. Every branch except the delayed
    /// placement needs targetBlock_ to be set.
    /// </summary>
    public void TouchAction() {
		// A raised blockTouchCantUse_ swallows exactly one touch and is cleared so the next touch
		// goes through.
		if (blockTouchCantUse_) {
			blockTouchCantUse_ = false;
			return;
        }

		// digFrame_ counts down once per touch. The chip or block is created only on the call that
		// takes it from 1 to 0; a value of 3 means the third touch places it.
		if (digFrame_ > 0) {
			digFrame_--;
			if (digFrame_ == 0) { // ここで初めて作成される
				if (buildSelect_ == 0) { // 削除
				}
				else if (buildSelect_ == 2 &&  tabChipSelect_ < 4) { // 背景、乗っかる、地面に立つ、壁につく
					if (targetBlock_ != null && nowSetChip_ != null && select_ >= 0) {
						// The direction is read from the previous chip before it is replaced, so
						// the new chip keeps the same rotation.
						int dir = nowSetChip_.dir_;
						if (select_ >= 0) {
							nowSetChip_ = new Chip(select_, (double)targetBlock_.arrayX_, (double)targetBlock_.arrayY_);
							nowSetChip_.dir_ = dir;
							nowSetChip_.SetSize();
							SetChipAction();
						}
					}
				} else if (buildSelect_ == 2 &&  tabChipSelect_ == 4) { // 地形ブロック
					bririlin.unity.util.Log.Print(" @@@@ 3 @@@@ ");
					if (targetBlock_ != null && nowSetBlock_ != null && select_ >= 0) {
						if (select_ >= 0) {
							// Terrain blocks are placed at the target's array coordinates with
							// select_ as the kind. targetBlock_ is then cleared so the later
							// branches of this call, which need a target, do nothing.
							nowSetBlock_ = new Block();
							nowSetBlock_.kind_ = select_;
							nowSetBlock_.x_ = targetBlock_.arrayX_;
							nowSetBlock_.y_ = targetBlock_.arrayY_;
							SetBlockAction();
							targetBlock_ = null;
							apdat_.PlaySe(10);
						}
					}
				}
			}
		}


		// If the same block is still targeted while constNow_ is set, the touch stops here, after
		// the delayed placement above has already counted down.
		if (targetBlock_ == targetBlockTemp_ && targetBlock_ != null && constNow_) {
			return;
		}

		// 通路建築のドラッグ範囲決定後、タッチした時、いらないチップがないか厳しくチェックする
		if (setRoadModeVal_ >= 0) {

			// All four checks run before anything changes. If any of them fails, the drag resets
			// and the start point goes back to resetRoadX_/resetRoadY_.
			bool flag = IsSetOkRoad();
			bool flagWater = IsWaterRoad();
			bool flagUnExplorer = IsUnExplorerRoad();
			bool flagOnArea = IsOnAreaRoad();
			if (!flag || flagWater || flagUnExplorer || flagOnArea) {
				resetRoad_ = false;
				// SetRoadStart restores the saved start point, the saved copy is then marked
				// unused with -1, and SetRoadEnd(-1, -1) clears the end so the next touch must
				// pick a new one.
				SetRoadStart(resetRoadX_, resetRoadY_);
				resetRoadX_ = -1;
				resetRoadY_ = -1;
				SetRoadEnd(-1, -1);
				return;
			}

			if (resetRoad_) {
				resetRoad_ = false;
				SetRoadStart(resetRoadX_, resetRoadY_);
				resetRoadX_ = -1;
				resetRoadY_ = -1;
				SetRoadEnd(-1, -1);
				return;
			}

			if (cantSelectCursor_) {
				resetRoad_ = false;
				SetRoadStart(resetRoadX_, resetRoadY_);
				resetRoadX_ = -1;
				resetRoadY_ = -1;
				SetRoadEnd(-1, -1);
				InitTargetRectBlock();
				buildPaintMode_ = 0;
				showInfoPopup_ = 0;
				placeBlock_ = null;
				changePaintModeRect_ = false;
				return;
			}

			// Until both ends of the drag are set, a touch in road mode does nothing.
			if (setRoadEndY_ < 0 || setRoadEndX_ < 0) {
				return;
			}

			if (dontSetRoad2_) {
				return;
			}

			int chipSetCnt = 0;
			// The whole cost is paid up front with SubDigPoint. If the points are short, the else
			// branch only resets the drag, so no partial road is ever laid.
			if (SubDigPoint(needSetRoadDig)) { //　先に建物を削除し終わった後でチップをセットする。ポイントが足りなかったら何も置かない。
				for (int i = 0; i < 60; i++) {
					for (int j = 0; j < 60; j++) {
						// First pass: inside the dragged rectangle, remove the block at each
						// cell's current top layer and count how many were removed.
						int z = depthMap_[i][j];
						if (targetBlockRectTemp_[i][j]) {
							Block block = allBlock_[i][j][z];
							if (block == null) {
								continue;
							}
							block.Crash(block, false);
							chipSetCnt++;
							setRoadEndFlag_ = false;
							allBlock_[i][j][z] = null;
						}
					}
				}

				// The second pass reads depthMap_ again after this call. The first pass nulled the
				// slot at the old depth, so reading that old depth would find null and skip every
				// cell.
				CulcDepthTopKindMap();
				for (int i = 0; i < 60; i++) {
					for (int j = 0; j < 60; j++) {
						int z = depthMap_[i][j];
						if (targetBlockRectTemp_[i][j]) {
							// A cell with nothing left under it (depth 6) gets no road.
							Block block = z < 6 ? allBlock_[i][j][z] : null;
							if (block == null) {
								continue;
							}
							int kind = nowSetRoadKind_;
							// nowSetBlock_ is set for each cell before SetBlock runs, so it holds
							// the road block template while the road is placed.
							nowSetBlock_ = AppData.GetTargetBlock(kind);

							SetBlock(kind, i, j, true);
							SetRoadMap(i, j, nowSetRoadKind_);
						}
					}
				}

				apdat_.PlaySe(10);
				// After a successful build the rectangle selection, both road ends, the paint mode
				// and the popup are all reset, and BlockUpdateOnce runs once for the whole batch.
				InitTargetRectBlock();
				setRoadStartX_ = -1;
				setRoadStartY_ = -1;
                setRoadEndX_ = -1;
                setRoadEndY_ = -1;
                buildPaintMode_ = 0;
				showInfoPopup_ = 0;
				placeBlock_ = null;
				changePaintModeRect_ = false;
				BlockUpdateOnce();
			} else { // ポイントが不足している場合
				resetRoad_ = false;
				SetRoadStart(resetRoadX_, resetRoadY_);
				resetRoadX_ = -1;
				resetRoadY_ = -1;
				SetRoadEnd(-1, -1);
				InitTargetRectBlock();
				buildPaintMode_ = 0;
				showInfoPopup_ = 0;
				placeBlock_ = null;
				changePaintModeRect_ = false;
			}
			// Integer division by 6: removing 14 blocks gives 2, and fewer than 6 gives 0. The
			// same value applies in the short-points case, where nothing is removed, so it is 0
			// there.
			crashPerFrame_ = chipSetCnt / 6;

		} else if (CheckBlockIsInRectArea(targetBlockTemp_) && targetBlock_ != null && buildPaintMode_ == 1 && touchAreaActionEnable_) {
			changePaintModeRect_ = false;
			// touchAreaActionEnable_ is consumed here, so each enable allows one area action.
			touchAreaActionEnable_ = false;
			if (buildPaintMode_ == 1) {
				switch (buildSelect_) {
				case 0: // 建設破壊
					int crashCnt = 0;
					// One payment of needDigAreaPower_ covers the whole area. Only cells that pass
					// GetCheckChipSetablePoint lose their top block, and if the points are short
					// nothing is crashed.
					if (SubDigPoint(needDigAreaPower_)) {
						for (int i = 0; i < 60; i++) {
							for (int j = 0; j < 60; j++) {
								int z = depthMap_[i][j];
								if (targetBlockRectTemp_[i][j] && GetCheckChipSetablePoint(i, j)) {
									Block block = allBlock_[i][j][z];
									if (block == null) {
										continue;
									}
									block.Crash(block, true);
									crashCnt++;
								}
							}
						}
					}
					crashPerFrame_ = crashCnt / 6;
					break;
				case 1: // 建設する
					SetBlockAction(); // チップや地形ブロック設置
					break;
				}
				targetBlock_ = null;
				InitTargetRectBlock();
			}
		} else if (targetBlock_ == targetBlockTemp_ && nowSetChallengeEgg_ && targetBlock_ != null) {
			// A challenge egg needs the confirmed target to pass both IsSetChallengeOK and
			// CheckSetEggOk at its truncated x_/y_. On success both target fields are cleared and
			// the soft labels are reset, so the same touch cannot place a second one.
			if (IsSetChallengeOK((int)targetBlock_.x_, (int)targetBlock_.y_) && CheckSetEggOk((int)targetBlock_.x_, (int)targetBlock_.y_)) {
				GenerateChallengeEgg((int)targetBlock_.x_, (int)targetBlock_.y_);
				nowSetChallengeEgg_ = false;
				apdat_.AddEffectSetBlock(targetBlock_.GetQuaX(), targetBlock_.GetQuaY());
				apdat_.AddPopup("ﾁｬﾚﾝｼﾞが始まりました", 90);
				targetBlock_ = null;
				targetBlockTemp_ = null;
				SetSoftLabel(0, 0);
			}
		} else if (targetBlock_ == targetBlockTemp_ && nowSetChallengeNaegi_ && targetBlock_ != null) {
			// The sapling challenge follows the egg path, except the block itself must report
			// IsNaegiEnable.
			if (IsSetChallengeOK((int)targetBlock_.x_, (int)targetBlock_.y_) && targetBlock_.IsNaegiEnable()) {
				GenerateChallengeNaegi((int)targetBlock_.x_, (int)targetBlock_.y_);
				nowSetChallengeNaegi_ = false;
				apdat_.AddEffectSetBlock(targetBlock_.GetQuaX(), targetBlock_.GetQuaY());
				apdat_.AddPopup("ﾁｬﾚﾝｼﾞが始まりました", 90);
				targetBlock_ = null;
				targetBlockTemp_ = null;
				SetSoftLabel(0, 0);
			}
		} else if (targetBlock_ == targetBlockTemp_ && targetBlock_ != null) {
            changePaintModeRect_ = false;

            // Single-cell actions run only outside rectangle paint mode. Tabs 0 to 3 are accepted
            // but do nothing here.
            if (buildPaintMode_ == 0) {
				switch (tabChipSelect_) {
				case 5: // 掘ること
					// While an item is waiting to be buried, tab 5 buries it (unless the cursor is
					// blocked) and skips digging entirely.
					if (buryItemNow_ != null) {
						if (!cantSelectCursor_) BuryItemNow(targetBlock_);
						break;
					}
					if (GetCheckChipSetablePoint((int)targetBlock_.x_, (int)targetBlock_.y_)) {

						if (buildPaintMode_ == 0) { // PAINT_MODE_RECTでは無い

							if (GetCheckChipSetablePoint((int)targetBlock_.x_, (int)targetBlock_.y_)) {
								int dig = 0;
								// Dig cost is the kind's base digCost_ plus the block's own
								// adjustment. For example, a base of 30 with an adjustment of 5
								// needs 35 points, and nothing happens if SubDigPoint refuses.
								dig = AppData.blockData_[targetBlock_.kind_].digCost_;
								dig += targetBlock_.GetDigNeedAdjust();
								if (IsKaitakuOK((int)targetBlock_.x_, (int)targetBlock_.y_) && !cantSelectCursor_) {
									if (SubDigPoint(dig)) {

										// An already opened cell loses its block. An unopened cell
										// is only half-opened, and the static ids are reset for
										// the target's layer and for the layers directly above and
										// below it.
										if (GetOpenMap((int) targetBlock_.x_, (int) targetBlock_.y_)) {
												targetBlock_.Crash(targetBlock_, true);
										} else {
											bool halfOpen = true;
											SetOpenMap((int)targetBlock_.x_, (int)targetBlock_.y_, halfOpen, true);

											ResetStaticId((int)targetBlock_.z_);
											ResetStaticId((int)targetBlock_.z_ + 1);
											ResetStaticId((int)targetBlock_.z_ - 1);
										}
										// Clearing targetBlock_, targetBlockTemp_ and
										// touchBlockList_ means the next touch has to pick a new
										// block.
										targetBlock_ = null;
										targetBlockTemp_ = null;
										touchBlockList_ = null;
									}
								}
							}
						} else { // PAINT_MODE_RECT
							if (SubDigPoint(needDigAreaPower_)) {
								targetBlock_.Crash(targetBlock_, true);
							}
						}

					}
					break;
				case 4: // 地形ブロック
					SetBlockAction();
					targetBlock_ = null;
					targetBlockTemp_ = null;
					break;
				case 0:
					break;
				case 1:
					break;
				case 2:
					break;
				case 3:
					break;
				}
			}
		}
	}


	/// <summary>
	/// Converts the game clock in seconds to whole hours and reports night for hours 19 through 22
	/// inclusive. For example, 70000 s is hour 19 (true) and 82800 s is hour 23 (false).
	/// </summary>
	public static bool NightLightNow() {
		bool ret = false;
		int second = main.AppData.GetInstance().GetTime();
		int hour = second / 3600;

		if (hour >= 19 && hour <= 22) {
			ret = true;
		}

		return ret;
	}

	/// <summary>
	/// Draws a full-screen tint only on high screen quality, and only when no terrain tab or
	/// selection is active.
	/// </summary>
	public void DrawNightBlack(Graphics g) {

		if (!apdat_.IsScreenQualityHigh()) {
			return;
		}

		if (tabChipSelect_ != 4 &&  select_ < 0) {
		
            GameView view = GameView.GetInstance();
            int second = apdat_.GetTime();
			int hour = second / 3600;
			// There are two time windows: before hour 10 the offset comes from save_.ints[6], and
			// from hour 16 on it comes from save_.ints[7]. Both also need alphaEnable_.
			if (hour < 10 && alphaEnable_) {
				// The caller's origin is saved and restored so the tint is drawn in screen
				// coordinates without shifting later drawing.
				int prevOriginX = g.GetOriginX();
				int prevOriginY = g.GetOriginY();
				g.SetOrigin(0, 0);
				// The division truncates before the value is multiplied by 13 (×1300/100), so the
				// final offset always moves in steps of 13.
				int percent = (CONTEST_NEW_ALL - apdat_.save_.ints[6]) * 100 / BUILD_BOTTOM_LIST_HEIGHT;

				percent = percent * 1300 / 100;
				apdat_.resGame_.DrawSeb(g, 0, percent, 23);

				g.SetOrigin(prevOriginX, prevOriginY);
			} else if (hour >= 16 && alphaEnable_){
				int prevOriginX = g.GetOriginX();
				int prevOriginY = g.GetOriginY();
				g.SetOrigin(0, 0);
				int percent = (CONTEST_NEW_ALL - apdat_.save_.ints[7]) * 100 / BUILD_BOTTOM_LIST_HEIGHT;

				percent = percent * 1300 / 100;
				apdat_.resGame_.DrawSeb(g, 0, percent, 23);

				g.SetOrigin(prevOriginX, prevOriginY);
			}
		}
	}

	public void SummonSuzume() {
		int kind = 0;
        int need = 3000;

        if (need < FEVER_TIME_MAX) {
			return;
		}
		if (need < 2000) {
			kind = 1;
		} else if (need < NEED_FEE_5) {
			kind = 2;
		} else if (need < 3000) {
			kind = 3;
		} else {
			kind = 4;
		}
	}

	/// <summary>
	/// Each of the animal counters below scans the whole list once and returns 0 for an empty list.
	/// </summary>
	public static int GetAnimalDogAmount() {
		int dogAmount = 0;
		for (int i = 0; i < allAnimal_.Size(); i++) {
			if (allAnimal_.ElementAt(i).IsDog()) {
				dogAmount++;
			}
		}

		return dogAmount;
	}

	public static int GetAnimalBirdAmount() {
		int birdAmount = 0;
		for (int i = 0; i < allAnimal_.Size(); i++) {
			if (allAnimal_.ElementAt(i).IsBird()) {
				birdAmount++;
			}
		}

		return birdAmount;
	}

	public static int GetAnimalCatAmount() {
		int catAmount = 0;
		for (int i = 0; i < allAnimal_.Size(); i++) {
			if (allAnimal_.ElementAt(i).IsCat()) {
				catAmount++;
			}
		}

		return catAmount;
	}

	public static int GetAnimalDuckAmount() {
		int duckAmount = 0;
		for (int i = 0; i < allAnimal_.Size(); i++) {
			if (allAnimal_.ElementAt(i).IsDuck()) {
				duckAmount++;
			}
		}

		return duckAmount;
	}

	public static int GetAnimalTonboAmount() {
		int tonboAmount = 0;
		for (int i = 0; i < allAnimal_.Size(); i++) {
			if (allAnimal_.ElementAt(i).IsTonbo()) {
				tonboAmount++;
			}
		}

		return tonboAmount;
	}

	public static int GetAnimalTyoutyoAmount() {
		int tyoTyoAmount = 0;
		for (int i = 0; i < allAnimal_.Size(); i++) {
			if (allAnimal_.ElementAt(i).IsTyoutyo()) {
				tyoTyoAmount++;
			}
		}

		return tyoTyoAmount;
	}

	public static int GetAnimalFishAmount() {
		int fishAmount = 0;
		for (int i = 0; i < allAnimal_.Size(); i++) {
			if (allAnimal_.ElementAt(i).IsFish()) {
				fishAmount++;
			}
		}

		return fishAmount;
	}

    /// <summary>
    /// Rebuilds animalMap_ from scratch. Every cell is reset to -1 (no animal), then each in-range
    /// animal writes its kind into its truncated cell.
    /// </summary>
    public void CulcAnimalMap() {
        for (int i = 0; i < 60; i++) {
            for (int j = 0; j < 60; j++) {
                animalMap_[i][j] = -1;
            }
        }
        for (int i = 0; i < allAnimal_.Size(); i++) {
            int checkX = (int)allAnimal_.ElementAt(i).x_;
            int checkY = (int)allAnimal_.ElementAt(i).y_;
            int animalkind = allAnimal_.ElementAt(i).kind_;

            if (checkX < 0 || checkX >= 60 || checkY < 0 || checkY >= 60) {
                continue;
            }

            // When two animals share a cell, the first one in list order keeps it.
            if (animalMap_[checkX][checkY] == -1) {
                animalMap_[checkX][checkY] = animalkind;
            }
        }
    }
    /// <summary>
    /// animalMap_ is used only to reject empty cells quickly, so it must have been rebuilt by
    /// CulcAnimalMap. x and y must be 0 to 59 because they are not range-checked.
    /// </summary>
    public static Animal GetAnimalFromAnimalMap(int x, int y) {
        if (animalMap_[x][y] == -1) {
            return null;
        }

        for (int i = 0; i < allAnimal_.Size(); i++) {
            Animal animal = allAnimal_.ElementAt(i);

            // The animal's raw x_ and y_ must equal the integers exactly, and only animals that
            // pass IsComeHumanAnimal are returned.
            if (animal.x_ == x && animal.y_ == y) {
                if (animal.IsComeHumanAnimal()) {
                    return animal;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Does not use animalMap_. It scans the full list and returns the first fish whose position
    /// equals (x, y) exactly, or null.
    /// </summary>
    public static Animal GetFishFromAnimalMap(int x, int y) {

        for (int i = 0; i < allAnimal_.Size(); i++) {
            Animal animal = allAnimal_.ElementAt(i);

            if (animal.x_ == x && animal.y_ == y) {
                if (animal.IsFish()) {
                    return animal;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// -1 stands for no product and returns null straight away. Otherwise the first animal with a
    /// matching productId_ is returned.
    /// </summary>
    public static Animal GetAnimalFromProductId(int id) {
        if (id == -1) {
            return null;
        }

        for (int i = 0; i < allAnimal_.Size(); i++) {
            if (allAnimal_.ElementAt(i).productId_ == id) {
                return allAnimal_.ElementAt(i);
            }
        }

        return null;
    }


    
    
    /// <summary>
    /// Builds lightMap_ in two passes. The first pass marks and counts the light chips; the second
    /// fills one row per light with x, y and layer, in list order.
    /// </summary>
    public void MakeLightMap() {
        bool[] searchedFlag = new bool[allChips_.Size()];
        for (int i = 0; i < searchedFlag.Length; i++) {
            searchedFlag[i] = false;
        }

        int allChipSize = allChips_.Size();
        int lightChipSize = 0;

        for (int i = 0; i < allChipSize; i++) {
            if (allChips_.ElementAt(i).IsLight()) {
                lightChipSize++;
                searchedFlag[i] = true;
            }
        }


        // Each row has three ints: x shifted by +6, y shifted by -30, and the truncated z_.
        lightMap_ = java.util.JTool.MakeArray<int[][]>(new int[] { (int) lightChipSize, 3 });

        int listNow = 0;
        // listNow resumes the scan just past the last light found. If the lights sit at indices 2
        // and 5, row 0 takes index 2 and the search for row 1 starts at index 3.
        for (int i = 0; i < lightChipSize; i++) {
            for (int j = listNow; j < searchedFlag.Length; j++) {
                if (searchedFlag[j]) {
                    lightMap_[i][0] = allChips_.ElementAt(j).GetQuaX() + 6;
                    lightMap_[i][1] = allChips_.ElementAt(j).GetQuaY() - 30;
                    lightMap_[i][2] = (int)allChips_.ElementAt(j).z_;

                    searchedFlag[j] = false;
                    listNow = j + 1;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Draws lights only during NightLightNow hours and rebuilds the light table on every call, so
    /// chips added since the last frame appear at once.
    /// </summary>
    public void DrawAllLight(Graphics g, int camX, int camY) {

        if (!NightLightNow()) {
            return;
        }

        MakeLightMap();

        g.BeginGLRender(true);

        for (int i = 0; i < lightMap_.Length; i++) {
            // Camera-relative position plus a small fixed offset, scaled by scale_ as a
            // percentage. For example, x 200 with camX 100 gives 107, and at scale 150 that
            // becomes 160 after truncation.
            int gameX = lightMap_[i][0] - camX + 7;
            int gameY = lightMap_[i][1] - camY + 4;

            gameX = gameX * scale_ / 100;
            gameY = gameY * scale_ / 100;

            float enlageSize = scale_;
            apdat_.DrawSebScale(g, gameX, gameY, apdat_.resGame_.seb[24], 0, enlageSize);
        }
        g.EndGLRender(false);
    }

    public void InitConstMapAll() {
        for (int i = 0; i < 60; i++) {
            for (int j = 0; j < 60; j++) {
                InitConstMap(i, j);
            }
        }
    }

    /// <summary>
    /// -1 marks a cell as having no construction entry.
    /// </summary>
    public void InitConstMap(int x, int y) {
        constMap_[x][y] = -1;
    }

    /// <summary>
    /// Expects a block at GetPosDepth for every marked cell, because its depth and screen position
    /// are read without a null check.
    /// </summary>
    public void DrawConstMap() {
        for (int i = 0; i < 60; i++) {
            for (int j = 0; j < 60; j++) {
                if (constMap_[i][j] != -1) {
                    int depth = GetPosDepth(i, j);
                    Block targetTemp = allBlock_[i][j][depth];

                    int sumDepth = targetTemp.CulcDepth();
                    sumDepth += AdditionalDepth((int)targetTemp.z_) + 1;
                    apdat_.InsertGameObject(SAVE_DATA_EX_17, i, sumDepth, 0, 0,
                        (int)targetTemp.GetQuaX() - (int)camX_,
                        (int)targetTemp.GetQuaY() - (int)camY_);
                }
            }
        }
    }

    /// <summary>
    /// Zeroes all five stat maps, then adds the values of every non-null layer in each cell. The
    /// GetAllBlock*Sum methods and CulcAllBlockStatus depend on this having run.
    /// </summary>
    public static void MakeVariousMapAll() {
        ResetOffscreenId(8, 8);
        // 各マスの値は、そのマスに積まれたブロックの値の合計
        for (int i = 0; i < 60; i++) {
            for (int j = 0; j < 60; j++) {
                natureMap_[i][j] = cleanMap_[i][j] = comfortMap_[i][j] = funMap_[i][j] = sportMap_[i][j] = 0;
                foreach (Block b in allBlock_[i][j]) {
                    if (b != null) {
                        natureMap_[i][j] += b.nature_;
                        cleanMap_[i][j] += b.clean_;
                        comfortMap_[i][j] += b.comfort_;
                        funMap_[i][j] += b.fun_;
                        sportMap_[i][j] += b.sport_;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the first chip whose truncated anchor equals (x, y). A multi-cell chip matches only
    /// at its anchor cell.
    /// </summary>
    public static Chip SeekChipAtPos(int x, int y) {
        for (int n = 0; n < allChips_.Size(); n++) {
            if ((int)(allChips_.ElementAt(n).x_) == x && (int)(allChips_.ElementAt(n).y_) == y) {
                return allChips_.ElementAt(n);
            }
        }

        return null;
    }

	/// <summary>
	/// Returns 0 from hour 7 through SAVE_DATA_EX_18; at other hours it returns the stored
	/// brightness truncated to int.
	/// </summary>
	public static int GetBrightMap(int x, int y) {
        int second = AppData.GetInstance().GetTime();
        int hour = second / 3600;

        if (hour >= 7 && hour <= SAVE_DATA_EX_18) {
			return 0;
        }
		return (int)brightMap_[x][y];

	}
    /// <summary>
    /// The sums cover only cells with x below RESTRICT_AREA_X and y from RESTRICT_AREA_Y up to 59.
    /// They are added up as floats and truncated at the end.
    /// </summary>
    public static int GetAllBlockNatureSum() {
        float all = 0;
        for (int i = 0; i < RESTRICT_AREA_X; i++) {
            for (int j = RESTRICT_AREA_Y; j < 60; j++) {
                all += natureMap_[i][j];
            }
        }

        // Nature, comfort, fun and sport each add GetAllChipSpotParam with index 0 to 3
        // respectively; the clean sum adds nothing from chips.
        all += GetAllChipSpotParam(0);
        return (int) all;
    }

    public static int GetAllBlockCleanSum() {
        float all = 0;
        for (int i = 0; i < RESTRICT_AREA_X; i++) {
            for (int j = RESTRICT_AREA_Y; j < 60; j++) {
                all += cleanMap_[i][j];
            }
        }
        return (int)all;
    }

    public static int GetAllBlockComfortSum() {
        float all = 0;
        for (int i = 0; i < RESTRICT_AREA_X; i++) {
            for (int j = RESTRICT_AREA_Y; j < 60; j++) {
                all += comfortMap_[i][j];
            }
        }
        all += GetAllChipSpotParam(1);
        return (int)all;
    }

    public static int GetAllBlockFunSum() {
        float all = 0;
        for (int i = 0; i < RESTRICT_AREA_X; i++) {
            for (int j = RESTRICT_AREA_Y; j < 60; j++) {
                all += funMap_[i][j];
            }
        }
        all += GetAllChipSpotParam(2);
        return (int)all;
    }

    public static int GetAllBlockSportSum() {
        float all = 0;
        for (int i = 0; i < RESTRICT_AREA_X; i++) {
            for (int j = RESTRICT_AREA_Y; j < 60; j++) {
                all += sportMap_[i][j];
            }
        }
        all += GetAllChipSpotParam(3);
        return (int)all;
    }

    /// <summary>
    /// Uses the same window as the sums but without the chip spot parameters. AllBlockBright_ is
    /// only reset to zero here.
    /// </summary>
    public static void CulcAllBlockStatus() {
        AllBlockBright_ = 0f;
        AllBlockNature_ = 0f;
        AllBlockClean_ = 0f;
        AllBlockComfort_ = 0f;
        AllBlockFun_ = 0f;
        AllBlockSport_ = 0f;

        for (int i = 0; i < RESTRICT_AREA_X; i++) {
            for (int j = RESTRICT_AREA_Y; j < 60; j++) {
                AllBlockNature_ += natureMap_[i][j];
                AllBlockClean_ += cleanMap_[i][j];
                AllBlockComfort_ += comfortMap_[i][j];
                AllBlockFun_ += funMap_[i][j];
                AllBlockSport_ += sportMap_[i][j];
            }
        }
    }

    /// <summary>
    /// Runs only when Config.DEBUG and drawAllBlockStatusFlag_ are both set. It recomputes the
    /// totals and draws six values stacked 14 px apart, starting at y 48.
    /// </summary>
    public void DrawAllBlockStatus(Graphics g) {
        if (!bririlin.common.cfg.Config.DEBUG || !drawAllBlockStatusFlag_) {
            return;
        }

        CulcAllBlockStatus();

        int fontHeight = 14;
        apdat_.DrawNumImage(g, 10, (long) AllBlockBright_, 10, 48 + fontHeight * 0);
        apdat_.DrawNumImage(g, 10, (long) AllBlockNature_, 10, 48 + fontHeight * 1);
        apdat_.DrawNumImage(g, 10, (long) AllBlockClean_, 10, 48 + fontHeight * 2);
        apdat_.DrawNumImage(g, 10, (long) AllBlockComfort_, 10, 48 + fontHeight * 3);
        apdat_.DrawNumImage(g, 10, (long) AllBlockFun_, 10, 48 + fontHeight * 4);
        apdat_.DrawNumImage(g, 10, (long) AllBlockSport_, 10, 48 + fontHeight * 5);

        g.SetColor(20, 20, 20);
        g.FillRect(5, 44 + fontHeight * 0 - 18, 80, 20);
    }

    /// <summary>
    /// Maps a value to grade 0 to 7, with the top grade at FEVER_TIME_MAX. For example, 420 gives
    /// 3, and a negative value stays at 0.
    /// </summary>
    public static int GetGrade(int val) {
        int img = 0;

        if (val >= FEVER_TIME_MAX) {
            img = 7;
        } else if (val >= 800) {
            img = 6;
        } else if (val >= 650) {
            img = 5;
        } else if (val >= 500) {
            img = 4;
        } else if (val >= 350) {
            img = 3;
        } else if (val >= 200) {
            img = 2;
        } else if (val >= 100) {
            img = 1;
        } else if (val >= 0) {
            img = 0;
        }
        return img;
    }

    /// <summary>
    /// Uses the same steps as GetGrade, but there is no 650 step and the top step is at 1500. For
    /// example, 700 gives 4 and 1600 gives 6.
    /// </summary>
    public static int GetGradeStatus(int val) {
        int img = 0;

        if (val >= 1500) {
            img = 6;
        } else if (val >= 800) {
            img = 5;
        } else if (val >= 500) {
            img = 4;
        } else if (val >= 350) {
            img = 3;
        } else if (val >= 200) {
            img = 2;
        } else if (val >= 100) {
            img = 1;
        } else if (val >= 0) {
            img = 0;
        }
        return img;
    }



    /// <summary>
    /// Lets every animal and chip run its own OpenInit first, then clears the event areas and runs
    /// the map-wide resets in a fixed order.
    /// </summary>
    public void OpenInit() { // ゲーム開始時にセットする。
        for (int i = 0; i < allAnimal_.Size(); i++) {
            allAnimal_.ElementAt(i).OpenInit();
        }

        for (int i = 0; i < allChips_.Size(); i++) {
            allChips_.ElementAt(i).OpenInit();
        }

        allEventArea_.RemoveAllElements();
        AllBlockBuryItem();
        DeleteEgg();
        DelAllWaterlessFish();
        AdjustAllCompItemAmount();
        InitUseFishPoint();
        ResetAllChallengeRandomSeed();
        SetSoftLabel(0, 0);
    }

    /// <summary>
    /// Only humans in a reset-OK state whose GetBackTime has been reached are sent home. Their
    /// target and script are cleared first, so nothing resumes after GoToHome.
    /// </summary>
    public static void CheckAllHumanGoToHome(int hour) {
        for (int i = 0; i < allHumans_.Size(); i++) {
            Human human = allHumans_.ElementAt(i);
            if (human.IsResetOKState() && hour >= (human.GetBackTime())) {
                human.ResetTarget();
                human.ClearScript();
                human.GoToHome();
                human.ignoreHeight_ = true;
            }
        }
    }

    public static void AllHumanGoToHome() {
        for (int i = 0; i < allHumans_.Size(); i++) {
            HumanGoToHome(i);
        }
    }

    /// <summary>
    /// If the element at that index is null, nothing happens. Otherwise the human's script is
    /// cleared before GoToHome(true).
    /// </summary>
    public static void HumanGoToHome(int humanElementAt) {
        Human human = allHumans_.ElementAt(humanElementAt);
        if (human == null) {
            return;
        }
        allHumans_.ElementAt(humanElementAt).ClearScript();
        allHumans_.ElementAt(humanElementAt).GoToHome(true);
        allHumans_.ElementAt(humanElementAt).ignoreHeight_ = true;
    }

    /// <summary>
    /// Staggers homecoming. Each call moves at most one human from state 0 to 1, and at most one
    /// human in state 1 that is not already returning from 1 to 2 by sending it home. With humans A
    /// and B both at 0, the first call sends A and the second call sends B.
    /// </summary>
    public static void AllHumanGoHomeCheck2() {
        for (int i = 0; i < allHumans_.Size(); i++) {
            if (allHumans_.ElementAt(i).reservGoHome_ == 0) {
                allHumans_.ElementAt(i).reservGoHome_ = 1;
                break;
            }
        }
        for (int i = 0; i < allHumans_.Size(); i++) {
            Human human = allHumans_.ElementAt(i);
            if (human.reservGoHome_ == 1 && !human.returnHome_) {
                human.GoToHome(false);
                human.reservGoHome_ = 2;
                break;
            }
        }
    }

    public static void AllHumanInitForGoHome() {

    }

    public static void AllHumanGoToHomeForce() {
        for (int i = 0; i < allHumans_.Size(); i++) {
            Human human = allHumans_.ElementAt(i);
            human.CheckForceGoHome();
        }
    }

    public static void AllHumanClearScript() {
        for (int i = 0; i < allHumans_.Size(); i++) {
            Human human = allHumans_.ElementAt(i);
            human.ClearScript();
        }
    }

    /// <summary>
    /// Returns true as soon as any human has live_ false. It returns false when all are live or the
    /// list is empty.
    /// </summary>
    public bool CheckHumanExist() {
        bool ret = true;
        int liveAmount = 0;
        for (int i = 0; i < allHumans_.Size(); i++) {
            Human human = allHumans_.ElementAt(i);
            if (!human.live_) {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// allCloud_ caps clouds at one; the new DangeonTool gets a random value from
    /// AppData.Random(40) plus 2.
    /// </summary>
    public void GenerateCloud() {
        if (allCloud_ >= 1) {
            return;
        }
        int num = 0;

        dangeonTools_.AddElement(new DangeonTool(2, 50, AppData.Random(40) + 2, 3, num, null));
        allCloud_++;
    }

    /// <summary>
    /// Out-of-range coordinates give 0. Otherwise this returns waterAmount_ of the first non-null
    /// layer in index order, whatever its kind, or 0 for an empty stack.
    /// </summary>
    public static int GetPointWaterAmount(int x, int y) {
        if (x < 0 || x >= 60 || y < 0 || y >= 60) {
            return 0;
        }

        int amount = 0;

        for (int i = 0; i < 6; i++) {
            Block target = allBlock_[x][y][i];
            if (target == null) {
                continue;
            }
            return target.waterAmount_;
        }
        return amount;
    }

    /// <summary>
    /// Reports whether any layer is of kind 3. The coordinates must already be 0 to 59 because they
    /// are not checked here.
    /// </summary>
    public static bool IsExistWater(int x, int y) {
        bool ret = false;

        for (int i = 0; i < 6; i++) {
            Block target = allBlock_[x][y][i];
            if (target == null) {
                continue;
            }

            if (target.kind_ == 3) {
                return true;
            }
        }
        return ret;
    }

    /// <summary>
    /// Counts kind 3 layers that hold water, so the result is between 0 and 6.
    /// </summary>
    public static int GetPointWaterBlockAmount(int x, int y) {
        if (x < 0 || x >= 60 || y < 0 || y >= 60) {
            return 0;
        }

        int amount = 0;

        for (int i = 0; i < 6; i++) {
            Block target = allBlock_[x][y][i];
            if (target == null) {
                continue;
            }

            if (target.kind_ != 3) {
                continue;
            }

            if (target.waterAmount_ > 0) {
                amount++;
            }
        }
        return amount;
    }

    /// <summary>
    /// A chip covers chipW cells rightward from its anchor x and chipH cells upward from its anchor
    /// y, over y in (chipY - chipH, chipY]. Chips anchored to the right of x or above y are skipped
    /// before their size is read.
    /// </summary>
    public static Chip GetPosChip(int x, int y) {
        Chip retChip = null;
        for (int i = 0; i < allChips_.Size(); i++) {
            Chip chip = allChips_.ElementAt(i);
            int chipX = (int)chip.x_;
            if (x < chipX) { //■←■のようなブロック構造をしている場合、右は見ない
                continue;
            }
            int chipY = (int)chip.y_;
            if (y > chipY) { //■<br>■　のようなブロック構造をしている場合、下は見ない
                continue;
            }
            int chipW = chip.GetSizeW();
            int chipH = chip.GetSizeH();

            // For example, a chip anchored at (10, 20) with size 2×3 covers x 10 to 11 and y 18 to
            // 20. The first chip in list order that covers the cell is returned.
            if (x >= chipX && x < chipX + chipW && y > chipY - chipH && y <= chipY) {
                retChip = chip;
                break;
            }
        }
        return retChip;
    }
    /// <summary>
    /// Treats every chip as 1×1, so the range test reduces to the point matching the chip's
    /// truncated anchor.
    /// </summary>
    public static Chip GetPosChip2(int x, int y) {
        Chip retChip = null;
        for (int i = 0; i < allChips_.Size(); i++) {
            Chip chip = allChips_.ElementAt(i);
            int chipX = (int)chip.x_;
            int chipY = (int)chip.y_;
            int chipW = 1;
            int chipH = 1;

            if (x >= chipX && x < chipX + chipW && y > chipY - chipH && y <= chipY) {
                retChip = chip;
                break;
            }
        }
        return retChip;
    }

    /// <summary>
    /// Draws the news banner and its text according to the hour. -1 in drawSouhyouFrame_ or
    /// nowSouhyouType_ means there is nothing to show. souhyouNow_ is true only while one of the
    /// two time windows is active.
    /// </summary>
    public void DrawMonthlyNewsOnlyString2(Graphics g, bool black) {
        if (drawSouhyouFrame_ == -1) { //最初
            return;
        }

        if (nowSouhyouType_ == -1) {
            return;
        }

        int second = apdat_.GetTime();
        int hour = second / 3600;
        int timeBase = 0;
        int timeBase2 = 8;
        souhyouNow_ = false;
        // Hours 7 and 8 take this slide-out branch, which is driven by souhyouEndFrame_. The
        // slide-in branch below therefore handles hours 0 through 6.
        if (hour >= timeBase2-1 && hour <= timeBase2) {
            souhyouNow_ = true;
            int per = Graph.Easing(0, 22, 20, souhyouEndFrame_, 90);
            apdat_.resGame_.DrawSeb(g, 0, 22 - per,SAVE_DATA_EX_18 + 29);

            int p1 = 0;
            int p2 = Graph.Easing(0,64, 20, souhyouEndFrame_, 90);
            p1 = view_.GetGameHeight() - p2;
            apdat_.resGame_.DrawSeb(g, 0, view_.GetGameHeight() + p2 - 64, SAVE_DATA_EX_18 + 21);
            DrawSouhyouString(g, -p2 + 64);
        } else if (hour >= timeBase && hour < timeBase2) {
			souhyouNow_ = true;
			// During the slide-in, the top strip moves down by up to 22 px and the bottom strip
			// rises by up to 64 px, both eased on drawSouhyouFrame_.
			int per = Graph.Easing(0, 22, 20, drawSouhyouFrame_, 90);
			apdat_.resGame_.DrawSeb(g, 0, per, SAVE_DATA_EX_18 + 29);

            int p1 = 0;
            int p2 = Graph.Easing(0, 64, 20, drawSouhyouFrame_, 90);
            p1 = view_.GetGameHeight() - p2;
            apdat_.resGame_.DrawSeb (g, 0, p1, SAVE_DATA_EX_18 + 21);
            if (hour == timeBase) {
                // During hour 0 the text fades in over its first half hour. At 900 s the alpha is
                // 900*127/1800 = 63, doubled to 126, and it is capped at CONTEST_NEW_ALL. The
                // render mode is then set back to normal.
                int alpha = ((second - 3600 * timeBase) * 127 / 1800);
                alpha = alpha * 2;
                if (alpha > CONTEST_NEW_ALL) {
                    alpha = CONTEST_NEW_ALL;
                }
                g.SetRenderMode(1, alpha, CONTEST_NEW_ALL - alpha);
                DrawSouhyouString(g, p2);
                g.SetRenderMode(0, CONTEST_NEW_ALL, 0 );
            } else if (hour == timeBase2) {
                ;
            } else {
                DrawSouhyouString(g, p2);
                g.SetRenderMode(0, CONTEST_NEW_ALL, 0);
            }
        } else {
            // Outside hours 0 to 8, monthNewsFrame_ is reset to 0.
            monthNewsFrame_ = 0;
        }

        if (drawSouhyouHanabiFrame_ > 2) {
            // Once the counter is past 2, the fireworks frame steps through 5, 4, 3, 2, 1 every
            // three ticks. For example, a counter of 9 gives 5 - 3 = 2.
            int challengeNowAni = 5 - (drawSouhyouHanabiFrame_ / 3) % 5;
            apdat_.resEffect_.DrawSeb(g, 23, height_ - 28, 3, challengeNowAni);
        }
    }
}
}
