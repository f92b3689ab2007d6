/*
 * Static fields of the partial class back the game-screen logic for digging and bombing blocks,
 * discovery and dig tallies, yearly income and upkeep, band arrivals, the fever gauge, seasonal
 * contests and a paid ad-removal flow. DoBomb consumes one tool item and calls DigTargetBlock for
 * each cell in its rectangle, and each bombed cell also adds fever points. DigTargetBlock charges
 * dig points, opens or crashes the block and drops medals. AddFever can start a fever through
 * DoFever, which UpdateFever then counts down during daytime hours. Cached tables such as
 * areaParamMax_ and listChipAll_ are rebuilt by CheckAllAreaParamMax and SortChipForList before
 * their values are read. Several one-shot events run only while their ExEventFlag_ slot (event id
 * minus 10000) is still false, then set it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using bririlin.unity.ui;
using bririlin.unity;
using bririlin.unity.util;
using Coroutine = bririlin.unity.util.KCoroutine;
using Stage = bririlin.unity.ui.Stage;
using Assets.Scripts.data;
using Dictionary = System.Collections.Generic.Dictionary<object, object>;

namespace form
{
    // ゲーム画面.
	public partial class GameForm : MyFormBase
	{
		//---------------------------------------------------------------------
		// 探索状況取得.
		//---------------------------------------------------------------------

		//　掘った周辺のエリア数を取る.
		public static int GetDiscoverAreaAmount() {
			// Counts the true entries of discoverAreaList_ and then subtracts a fixed 2, so five
			// discovered flags give 3 and a single flag gives -1.
			int ret = 0;
			for (int i = 0; i < discoverAreaList_.Length; i++) {
				if (discoverAreaList_[i] == true) {
					ret++;
				}
			}
			ret -= 2;
			return ret;
		}

        //　動物図鑑が埋まっている数を返す
		public static int GetDiscoverAnimalAmount() {
            // Delegates to the picture-book animal count, so this and GetNowAvailAnimalAmount both
            // read the animal book.
            return GetZukanAnimalAmount();
        }

        //　チップ図鑑の総数 チップ発見数
		public static int GetDiscoverChipAmount() {
			// A plain count of true flags in discoverChipList_, with no offset applied.
			int ret = 0;
			for (int i = 0; i < discoverChipList_.Length; i++) {
				if (discoverChipList_[i]) {
					ret++;
				}
			}
			return ret;
		}
		//---------------------------------------------------------------------
		// 各エリアの生産最高値保存.
		//---------------------------------------------------------------------

        // エリア別のParam最大値を配列areaParamMax_に格納.
		public static void CheckAllAreaParamMax() {
            // 更新するので一回値をゼロにして全エリアの品質最高値（近接）を調べる
			for (int i = 0; i < areaParamMax_.Length; i++) {
				// Every slot is cleared first so a maximum from an area that no longer exists
				// cannot survive the rebuild.
				areaParamMax_[i] = 0;
			}
			for (int i = 0; i < nowExistAreaProductId_.Size(); i++) {
                // i番目のエリア種別について.
                int s = nowExistAreaProductId_.ElementAt(i);
                // ブロックの時はここは通過しない.
                if (s == -1) {
                    // An id of -1 marks a block cell, so it has no area parameters to read.
                    continue;
                }
                int[] param = GetTargetProductIdAreaParam(s);
				// The parameter array is remapped into the max table: param[4] feeds slot 1,
				// param[3] slot 5, param[5] slot 4 and param[6] slot 3. Slots 0 and 2 are never
				// raised and stay 0 after a rebuild.
				if (param[4] > areaParamMax_[1]) {
					areaParamMax_[1] = param[4];
				}
				if (param[3] > areaParamMax_[5]) {
					areaParamMax_[5] = param[3];
				}
				if (param[5] > areaParamMax_[4]) {
					areaParamMax_[4] = param[5];
				}
				if (param[6] > areaParamMax_[3]) {
					areaParamMax_[3] = param[6];
				}
			}
		}

        // 入力されたタイプの近接最大値を返す.
		public static int GetAreaMaxParam(int paramType) {
			int ret = 0;
			// Reads the cache filled by CheckAllAreaParamMax, so the value is only as fresh as the
			// last rebuild; paramType indexes the array directly with no range check.
			ret = areaParamMax_[paramType];
			return ret;
		}

		//---------------------------------------------------------------------
		// 掘った数カウント.
		//---------------------------------------------------------------------
		public static void CountDigBlockAndRare(int kind, int rare) {
			// The counter is per block kind and rarity. It saturates at 100, so 100 increments and
			// 150 increments both read back as 100.
			digBlockDontGetItem_[kind][rare]++;
			if (digBlockDontGetItem_[kind][rare] > 100) {
				digBlockDontGetItem_[kind][rare] = 100;
			}
		}

		public static int GetDigBlockAndRare(int kind, int rare) {
			return digBlockDontGetItem_[kind][rare];
		}

		/// <summary>
		/// Resets only the one kind/rarity pair, and leaves the other counters as they are.
		/// </summary>
		public static void InitDigBlockAndRare(int kind, int rare) {
			digBlockDontGetItem_[kind][rare] = 0;
		}

		//---------------------------------------------------------------------
		// バンドの到来フラグ管理.
		//---------------------------------------------------------------------
		public static void InitAllBand() {
			// Clearing uses come=false, hour -1 and chance 0. CheckBandPermit skips a row with
			// flag 0, so no band can arrive until SetBandPermit enables it again.
			for (int i = 0; i < bandPermitFlag_.Length; i++) {
				SetBandPermit(i, false, -1, 0);
			}
		}

        //　それぞれのバンドの到着条件を配列に格納する
		public static void SetBandPermit(int bandId, bool come, int hour, int comp) {
			// Each band row is laid out as [arrival flag 0/1, hour, percent chance].
			int b = 0;
			if (come) {
				b = 1;
			}
			bandPermitFlag_[bandId][0] = b;
			bandPermitFlag_[bandId][1] = hour;
			bandPermitFlag_[bandId][2] = comp;
		}

        //　配列内のバンドの到着条件と今の時間を比べて同じなら到着処理を行う
		public static void CheckBandPermit(int hour) {
			for (int i = 0; i < bandPermitFlag_.Length; i++) {
				int[] p = bandPermitFlag_[i];
				// A band is considered only on the exact matching hour. It then needs the
				// percentage roll on p[2] to pass, and a separate 50/50 roll picks the flag passed
				// to MakeComeBand. For example, a row [1, 14, 30] arrives at hour 14 with a 30%
				// chance.
				if (p[0] == 1 && p[1] == hour) {
					if (main.AppData.GetInstance().RandPer(p[2])) {
                        bool b = false;
                        if (main.AppData.Random(2) == 1) {
                            b = true;
                        }
						MakeComeBand(i, b);
					}
				}
			}
		}

        //　到来バンドの処理
		public void MakeSingleBand(int hour) {
			// Unlike CheckBandPermit, this path does no chance roll: it fetches a passer id for
			// the hour and summons that character directly.
			int id = GetComePasserId(hour, true);
			SummonChara(id, -1, -1, true, true);
		}

		//---------------------------------------------------------------------
		// 年間収入管理.
		//---------------------------------------------------------------------
		public static void InitYearData() {
			yearIncome_ = 0;
			yearUpkeep_ = 0;
		}

		/// <summary>
		/// Income is a plain running sum with no clamp, so SubYearIncome can drive it below zero.
		/// </summary>
		public static void AddYearIncome(int add) {
			yearIncome_ += add;
		}

		public static void SubYearIncome(int sub) {
			yearIncome_ -= sub;
		}

		public static int GetYearIncome() {
			return yearIncome_;
		}

		public static int GetUpkeepAll() {
			return yearUpkeep_;
		}

        //　維持費の計算
		public static void CulcUpkeepAll() {
			// Upkeep is recomputed from zero each time as the sum of GetMaintCost over chips whose
			// CheckEnable is true. Disabled chips cost nothing, and no value carries over from an
			// earlier call.
			yearUpkeep_ = 0;
			for (int i = 0; i < allChips_.Size(); i++) {
				data.Chip chip = allChips_.ElementAt(i);
				if (chip.CheckEnable()) {
					int m = chip.GetMaintCost();
					yearUpkeep_ += m;
				}
			}
		}

		public static bool SubCompItem(int id, int amount) {
			// Deduction is all-or-nothing: with 2 held and 3 requested, nothing changes and false
			// is returned. Callers use the return value to decide whether the item-consuming
			// action happens.
			if (haveCompItemAll_[id] >= amount) {
				haveCompItemAll_[id] -= amount;
				return true;
			}
			return false;
		}

		public static int GetHaveCompItem(int id) {
			return haveCompItemAll_[id];
		}

		//---------------------------------------------------------------------
		// 採掘処理.
		//---------------------------------------------------------------------
        //　ブロック堀る処理の後半
		public void DigTargetBlock(data.Block digBlock, bool dontSubDig) {
			// Overload without the rare boost; it forwards rareBoost = false.
			DigTargetBlock(digBlock, dontSubDig, false);
		}

		public void DigTargetBlock(data.Block digBlock, bool dontSubDig, bool rareBoost) {
			// The block is stored in targetBlock_ before any checks. It is cleared only on the
			// success path at the end.
			targetBlock_ = digBlock;
			if (targetBlock_ == null) {
				return;
			}
			int useAP = 0;
			// Cost is the kind's base dig cost plus the block's own adjustment. dontSubDig zeroes
			// only a positive total, so a negative total is still passed to SubDigPoint.
			useAP = main.AppData.blockData_[targetBlock_.kind_].digCost_;
			useAP += targetBlock_.GetDigNeedAdjust();
			if (dontSubDig) {
				if (useAP > 0) {
					useAP = 0; // AUT探索等の場合.
				}
			}
			// Three gates must all pass before anything is dug: the cell must allow cultivation,
			// cursor selection must not be blocked, and SubDigPoint must succeed in paying the
			// cost.
			if (IsKaitakuOK((int)targetBlock_.x_, (int)targetBlock_.y_)) {
	            if (cantSelectCursor_ == false) {
                    if (SubDigPoint(useAP)) {
                        int x = (int)targetBlock_.x_;
                        int y = (int)targetBlock_.y_;
                        // 掘り終わったら既存のチップやらなんやら削除処理.
                        if (GetOpenMap(x, y)) {
                            // On an already open cell, the listed kinds are not crashed. They are
                            // replaced by a new block built from layer 4 of defAllBlock_ for this
                            // cell, copied from the dug block. The pathfinding map, road map and
                            // edge map are then refreshed for the cell.
                            if (targetBlock_.kind_ == 6 ||
                                targetBlock_.kind_ == 17 ||
                                targetBlock_.kind_ == 35 || 
                                targetBlock_.kind_ == 39 ||
                                targetBlock_.kind_ == 40 ||
                                targetBlock_.kind_ == 41 ||
                                targetBlock_.kind_ == 42 ||
                                targetBlock_.kind_ == 43) {
                                int d = defAllBlock_[x][y][4].kind_;
                                nowSetBlock_ = new data.Block(d);
                                nowSetBlock_.Copy(targetBlock_);
                                resetAllStaticWait_ = 1;
                                AddUpdateDijkstraMapList(x, y);
                                SetRoadMap(x, y, -1);
                                UpdateHutiMap();
                                digBlockCount_++;
                            } else {
                                // Every other kind goes through Crash, which receives rareBoost.
                                // Kind 10 also counts toward digFlowerCount_.
                                targetBlock_.Crash(targetBlock_, true, true, rareBoost);
                                if (targetBlock_.kind_ == 10) {
                                    digFlowerCount_++;
								}
                                digBlockCount_++;
                            }
                            SetExEventFlagTrue(10022);
                        } else {
                            // A closed cell is opened rather than dug. The static ids for z and
                            // both neighbouring z values are reset so those layers redraw.
                            SetOpenMap((int)targetBlock_.x_, (int)targetBlock_.y_, true, true);
                            ResetStaticId((int)targetBlock_.z_);
                            ResetStaticId((int)targetBlock_.z_ + 1);
                            ResetStaticId((int)targetBlock_.z_ - 1);
                            digBlockCount_++;
						}
                        // 金
                        int emit = GetDigAndGetMedal(x, y);
                        if (emit > 0) {
                            GenerateMedal(x - 0.1, y + 0.4, 0d, emit);
                            int i1 = 10029;
                            if (ExEventFlag_[i1 - 10000] == false) {
                                data.FixEvent e = main.AppData.GetTargetEvent(i1);
                                e.ExeEvent();
                                SetExEventFlagTrue(i1);
                            }
                        }
                        // Clearing the target, the temporary target and the touch list ends the
                        // selection, so the same block is not dug again.
                        targetBlock_ = null;
                        targetBlockTemp_ = null;
                        touchBlockList_ = null;
                        main.AppData.GetInstance().PlaySe(9);
					}
				}
			}
		}

		public void DoBomb(int w, int h) {
			// Overload without the rare boost.
			DoBomb(w, h, false);
		}

		public void DoBomb(int w, int h, bool rareBoost) {
			// The bomb centre is placeBlock_; nothing happens without one or while bombInArea is
			// set.
			data.Block b = placeBlock_;
			if (b == null) {
				return;
			}
			if (bombInArea) {
				return;
			}
			// digFrame_ works as a countdown: each call lowers it by one, and the blast runs only
			// on the call where it reaches exactly 0. If it is already 0, calls do nothing.
			if (digFrame_ > 0) {
				digFrame_--;
				if (digFrame_ == 0) {
					// Selected tools 1 to 4 map to held-item ids 0 to 3. One item of that id must
					// be consumed, or there is no blast and placeBlock_ is kept.
					int tool = -1;
					if (nowSelectDigTool_ == 1) {
						tool = 0;
					}
					if (nowSelectDigTool_ == 2) {
						tool = 1;
					}
					if (nowSelectDigTool_ == 3) {
						tool = 2;
					}
					if (nowSelectDigTool_ == 4) {
						tool = 3;
					}
					if (SubCompItem(tool, 1)) {
                        int ofsx = (int)b.x_;
						int ofsy = (int)b.y_;
						// The rectangle spans x from ofsx - w/2 to ofsx - w/2 + w - 1. With w = 3
						// and ofsx = 10 that is 9..11; with w = 4 it is 8..11, one column more on
						// the low side.
						int hw = w / 2;
						int hh = h / 2;
						for (int i = 0; i < w; i++) {
							for (int j = 0; j < h; j++) {
								int x = ofsx - hw + i;
								int y = ofsy - hh + j;
								// Cells past the right limit or above the top limit are skipped
								// entirely and add no fever.
								if (x > RESTRICT_AREA_X || y < RESTRICT_AREA_Y) {
									continue;
								}
								bool rCp = false;
                                // チップなら.
								data.Chip chip = GetPosChip(x, y);
								if (chip != null) {
									// A default chip shields its cell, so the block under it is
									// not dug. Any other chip is removed and the block under it is
									// dug.
									if (chip.IsDefaultChip()) {
										rCp = true;
									} else {
										RemoveChip(chip);
									}
								}
                                if (rCp == false) {
									data.Block block = GetBlockPos2(x, y);
                                    b = block;
                                    // Bomb digs pass dontSubDig = true, so no dig points are
                                    // charged per cell. The shared rareBoost value is forwarded to
                                    // each one.
                                    DigTargetBlock(b, true, rareBoost);
								}
								// Each in-range cell adds 10 fever points, shielded cells
								// included. A 3×3 blast inside the area therefore offers 90 points
								// before item bonuses.
								AddFever(10);
							}
						}
						placeBlock_ = null;
                    }
				}
			}
		}

		//---------------------------------------------------------------------
		// その他.
		//---------------------------------------------------------------------
		public static void ReCulcChipParam() {
			// Each reserved kind is applied to every placed chip of that kind, which takes lv_
			// from the master chip data. The reservation list is emptied afterwards, so each
			// reservation takes effect once.
			for (int j = 0; j < nowReCulcChipKind_.Size(); j++) {
				int reKind = nowReCulcChipKind_.ElementAt(j);
				for (int i = 0; i < allChips_.Size(); i++) {
					data.Chip chip = allChips_.ElementAt(i);
					if (chip.kind_ == reKind) {
						data.Chip baseChip = main.AppData.GetTargetChip(reKind);
						chip.lv_ = baseChip.lv_;
					}
				}
			}
			nowReCulcChipKind_.RemoveAllElements();
		}

		public static void ReservReCulcChip(int kind) {
			// Duplicate reservations are ignored, which keeps ReCulcChipParam from repeating work
			// for one kind.
			for (int i = 0; i < nowReCulcChipKind_.Size(); i++) {
				if (nowReCulcChipKind_.ElementAt(i) == kind) {
					return;
				}
			}
			nowReCulcChipKind_.Add(kind);
		}

		public void InitAllChipBenefit() {
			for (int i = 0; i < allChips_.Size(); i++) {
				data.Chip chip = allChips_.ElementAt(i);
				chip.InitBenefit();
			}
		}

		public static int GetEnableDigToolAmount() {
			int amount = 0;
			for (int i = 0; i < enableDigTool_.Length; i++) {
				if (enableDigTool_[i]) {
					amount++;
				}
			}
			return amount;
		}

		public static void SetEnableDigTool(int digtoolKind) {
            // Enabling any tool other than kind 0 runs event 10038 the first time. Its flag then
            // stops the event from repeating.
            if (digtoolKind != 0) {
                int i1 = 10038;
                if (ExEventFlag_[i1 - 10000] == false) {
                    data.FixEvent e = main.AppData.GetTargetEvent(i1);
                    e.ExeEvent();
                    SetExEventFlagTrue(i1);
                }
            }
            enableDigTool_[digtoolKind] = true;
		}

		public static bool IsEnableDigTool(int digtoolKind) {
			if (enableDigTool_[digtoolKind]) {
				return true;
			}
			return false;
		}

		public static void SortChipForList() {
			// 建設済みチップリスト用にソート.
			for (int i = 0; i < listChipAll_.Length; i++) {
				for (int j = 0; j < 3; j++) {
					listChipAll_[i][j] = 0;
				}
			}
			for (int i = 0; i < allChips_.Size(); i++) {
				data.Chip chip = allChips_.ElementAt(i);
				int x = (int)chip.x_;
				int y = (int)chip.y_;
				// Only chips on open cells inside the restricted area that pass CheckEnable2 are
				// tallied.
				if (GetOpenMap(x, y) == false) {
					continue;
				}
				if (x > RESTRICT_AREA_X) {
					continue;
				}
				if (y < RESTRICT_AREA_Y) {
					continue;
				}
				if (chip.CheckEnable2() == false) {
					continue;
				}
				listChipAll_[chip.kind_][1] = chip.kind_;
				listChipAll_[chip.kind_][0]++;
				listChipAll_[chip.kind_][2] += chip.GetBenefit();
			}
			// Empty rows are compacted out by shifting every later row one step left. Row j takes
			// row j+1, and the last row keeps its own values. b caps the retries at the table
			// length, so a table whose remaining rows are all zero still ends the while loop.
			for (int i = 0; i < listChipAll_.Length - 1; i++) {
				int b = 0;
				while (listChipAll_[i][0] == 0) {
					for (int j = i; j < listChipAll_.Length - 1; j++) {
						listChipAll_[j][0] = listChipAll_[j + 1][0];
						listChipAll_[j][1] = listChipAll_[j + 1][1];
						listChipAll_[j][2] = listChipAll_[j + 1][2];
					}
					b++;
					if (b >= listChipAll_.Length) {
						break;
					}
				}
			}
		}

		//---------------------------------------------------------------------
		// フィーバー.
		//---------------------------------------------------------------------
		public void DrawPaperSnow(Graphics g) {
			// Drawn only during a fever and clipped to a 240×35 strip starting at y = 24.
			if (nowFever_ == false) {
				return;
			}
			int ofsX = 10;
			g.SetClip(0, 24, 240, 35);
			apdat_.resGame_.DrawSeb(g, 0, -ofsX, 108, frame_ / 4);
			// The second layer runs 60 frames ahead modulo 40, so it sits half of the 40-frame
			// cycle from frame_ and its sub-image index stays 0 to 9.
			int frm4 = (frame_ + 20 + 40) % 40;
			apdat_.resGame_.DrawSeb(g, 0, -ofsX, 108, frm4 / 4);
			g.ClearClip();
		}

		public static int GetFeverMax() {
			int f = 0;
			// Each fever already triggered raises the threshold by 200 above FEVER_TIME_MAX,
			// capped at 3000. After 3 fevers the threshold is FEVER_TIME_MAX + 600, unless that
			// passes 3000.
			f = feverCount_ * 200 + FEVER_TIME_MAX;
			if (f >= 3000) {
				f = 3000;
			}
			return f;
		}

		public static void DoFever() {
			int i1 = 10042;
			if (ExEventFlag_[i1 - 10000] == false) {
				data.FixEvent e = main.AppData.GetTargetEvent(i1);
				e.ExeEvent();
				SetExEventFlagTrue(i1);
            }
            // A fever starts with the full time, raises the threshold for the next one and empties
            // the point gauge. nowFever_ is turned on later by UpdateFever.
            feverTime_ = FEVER_TIME_MAX;
			feverCount_++;
			InitFever();
		}

		public void UpdateFever() {
			// Time counts down only when timeControl_ is not 1, and only between hours 8 and 21
			// inclusive. A fever started at night waits until morning to become active.
			if (timeControl_ == 1) {
				return;
			}
			// フィーバーランク.
			int hour = apdat_.GetHour();
			if ((hour >= 8 && hour <= 21) && feverTime_ > 0) {
				nowFever_ = true;
				feverTime_--;
				if (feverTime_ <= 0) {
					nowFever_ = false;
				}
			}
		}

		public static void AddFever(int add) {
			// Points are not collected while a fever is running.
			if (nowFever_ == true) {
				return;
			}
			// Held items 27 and 28 each add their effVal_ times the held count. A base of 10 with
			// effVal_ 2 and 3 of item 27 held becomes 16.
			int id = 27;
			Assets.Scripts.data.CompItem ct1 = main.AppData.GetTargetCompItem(id);
			int uc1 = GetHaveCompItem(id);
			add += ct1.effVal_ * uc1;
			id = 28;
			Assets.Scripts.data.CompItem ct2 = main.AppData.GetTargetCompItem(id);
			int uc2 = GetHaveCompItem(id);
			add += ct2.effVal_ * uc2;
			feverPoint_ += add;
			// Reaching the threshold clamps the points to it and starts a fever, which resets them
			// to 0.
			if (feverPoint_ >= GetFeverMax()) {
				feverPoint_ = GetFeverMax();
				DoFever();
			}
		}

		public static void InitFever() {
            feverPoint_ = 0;
        }

		public void DrawFeverGauge(Graphics g) {
			int sx = 92;
			int sy = 15;
			// During a fever the gauge shows the remaining time against FEVER_TIME_MAX. Otherwise
			// it shows collected points against the current threshold, and the icon frame switches
			// to match.
			if (nowFever_) {
				apdat_.DrawGauge(g, 110, sx + 4, sy, FEVER_TIME_MAX, feverTime_);
				int i1 = 1;
				apdat_.resGame_.DrawSeb(g, sx, sy, 109, i1);
			} else {
				apdat_.DrawGauge(g, 110, sx + 4, sy, GetFeverMax(), feverPoint_);
				int i2 = 0;
				apdat_.resGame_.DrawSeb(g, sx, sy, 109, i2);
			}
		}

		public void CheckDontCount() {
			bool change = false;
			int dCC = 0;
			// A total of all concourse levels of 56 or more resets the skip counter.
			for (int i = 0; i < allConcourLv_.Length; i++) {
				dCC += allConcourLv_[i];
			}
			if (dCC >= 56) {
				dontConcourCount_ = 0;
			}
			// dontConcour_ is set true at the end of every call, so the counter only advances when
			// the flag is still true from an earlier call and menu 1 is enabled. The fifth such
			// call shows talk 63 and restarts the count.
			if (dontConcour_ == true) {
                if (GetMenuEnableFlag(1)) {
                    dontConcourCount_++;
                    if (dontConcourCount_ >= 5) {
                        MakeTalkForm2(63);
                        dontConcourCount_ = 0;
                        change = true;
                    }
                }
			}
            dontConcour_ = true;
		}

		//---------------------------------------------------------------------
		// 特別コンテスト.
		//---------------------------------------------------------------------
		public void HoldRanking(int month) {
            // month is zero-based, so only the twelfth month (month 11) holds the ranking. It
            // stops once five contests have been cleared.
            if (contestClearCount_ >= 5) {
                return;
            }
			int m = month + 1;
			if (m != 12) {
				return;
			}
			MakeTalkForm2(67);
			Push(SubForm.MakeRankingSaitenForm());   
		}

		public void HoldChallenge(int year, int month) {
			int m = month + 1;
			// Challenges run in months 1, 4, 7 and 10. Year 0 skips month 4 and uses a different
			// talk for month 7, so year 0 month index 3 does nothing while year 1 month index 3
			// shows talk 69.
			if (year == 0 && m == 4) {
				return;
			}
			if (year == 0 && m == 7) {
				MakeTalkForm2(68);
				Push(new SubForm(51));
			} else if (m == 4 || m == 7 || m == 10 || m == 1) {
                MakeTalkForm2(69);
				Push(new SubForm(51));
			}
		}

        // 新チップレシピが使用可能になった時のイベント.
		public static void OpenSetChip(int tId) {
			SetDiscoverChip(tId);
			// Only tId is flagged in the array passed to the develop-chip form. The chip's name
			// fills the <0> slot of the localized message, and the chip is then unlocked.
			bool[] ids = new bool[data.Chip.KIND_CHIP_ALL];
			int i;
			for (i = 0; i < main.AppData.chipData_.Length; i++) {
				ids[i] = false;
			}
			ids[tId] = true;
			data.Chip chip = main.AppData.GetTargetChip(tId);
			string str1 = StringUtil.Replace(MyFormBase.LT("<0>\nが使用可能になりました"), chip.GetName());
			main.AppData.GetInstance().Push(SubForm.MakeDevelopChipForm(str1, string.Empty, ids));
			SetLockChip(tId, false);
        }

		public static void SetEndEvent(int eventId, bool val) {
			// Event end flags are indexed by event id directly.
			endEvent_[eventId] = val;
		}

		public static bool IsEndEvent(int eventId) {
			return endEvent_[eventId];
		}

		// いわゆるドロッ率的な
		public static int GetCulcBuryItem() {
			int ret = 0;
			// The generator is reseeded on every call from the user count plus randomCount_, which
			// increases each call so seeds differ.
			java.util.JRandom r = new java.util.JRandom((long)((int)main.AppData.GetInstance().secureUserCount_.Get() + randomCount_++));
			// Of the 200 outcomes, only 1 picks the rare table, the 30 values 0 and 2–30 pick
			// uncommon, and the other 169 pick common.
			int v = r.NextInt(200);
			if (v == 1) {
				ret = DigTableRare_[r.NextInt(DigTableRare_.Length)];
			} else if (v <= 30) {
				ret = DigTableUncommon_[r.NextInt(DigTableUncommon_.Length)];
			} else {
				ret = DigTableCommon_[r.NextInt(DigTableCommon_.Length)];
			}
			return ret;
		}

		public static int GetWaterSum() {
			int ret = 0;
			for (int i = 0; i < allChips_.Size(); i++) {
				data.Chip chip = allChips_.ElementAt(i);
				// Chips inside the area contribute their own water amount. Each water block in the
				// same area, over rows up to 60, adds 100 per unit.
				if ((int)chip.x_ < RESTRICT_AREA_X && (int)chip.y_ >= RESTRICT_AREA_Y) {
					ret += chip.GetWaterAmount();
				}
			}
			for (int j = 0; j < RESTRICT_AREA_X; j++) {
				for (int i = RESTRICT_AREA_Y; i < 60; i++) {
					ret += GetPointWaterBlockAmount(j, i) * 100;
				}
			}
			return ret;
		}

        //　引数のエリアid値に合致するチップだけピックアップして、そのエリアを調べさせる
		public static void CheckAreaChipSpot(int areaProductId) {
			java.util.Vector<data.Chip> v = new java.util.Vector<data.Chip>();
			v.RemoveAllElements();
			// Chips found on any of the 60×60 cells carrying the given area id are collected
			// first. Each collected chip then has its spot list emptied and rebuilt.
			for (int i = 0; i < 60; i++) {
				for (int j = 0; j < 60; j++) {
					if (areaProductIdMap_[i][j] == areaProductId) {
                        data.Chip chip = GetPosChip2(i, j);
                        if (chip != null) {
                            v.AddElement(chip);
                        }
                    }
				}
			}
			for (int i = 0; i < v.Size(); i++) {
				v.ElementAt(i).haveSpot_.RemoveAllElements();
				v.ElementAt(i).CheckSpot();
			}
		}

		public static bool IsRoundPlay() {
			// Counts as a repeat play from the second round on.
			if (nowPlayRound_ >= 2) {
				return true;
			}
			return false;
		}

		public static void DeleteEgg() {
			// Iterating backwards lets kind-0 tools be removed by index without skipping the
			// element that shifts into a removed slot.
			for (int i = dangeonTools_.Size() - 1; i >= 0; i--) {
				data.DangeonTool dt = dangeonTools_.ElementAt(i);
				if (dt.kind_ == 0) {
					dangeonTools_.RemoveElementAt(i);
				}
			}
		}

		public void DrawHayaokuri(Graphics g) {
			int hour = apdat_.GetHour();
			if (IsHayaokuriTime() == false) {
				return;
			}
			// Blinks with a 22-frame period: hidden for 11 frames, shown for 11.
			if ((frame_ / 11) % 2 == 0) {
				return;
			}
			apdat_.resGame_.DrawSeb(g, 221, 25, 113);
		}

		public static bool IsHayaokuriTime() {
            int hour = main.AppData.GetInstance().GetHour();
            // True from CHALLENGE_STOP_HOUR onward for the rest of the day.
            if (hour < CHALLENGE_STOP_HOUR) {
                return false;
            }
            return true;
        }

		public static int GetNowAvailAnimalAmount() {
			int amount = 0;
			for (int i = 0; i < zukanAnimal_.Length; i++) {
				if (zukanAnimal_[i]) {
					amount++;
				}
			}
			return amount;
		}

        public static int GetBottomRaise() {
            return BOTTOM_RAISE;
        }

		public void GotoSetChip() {
			GotoSetChip(false);
		}

		public void GotoSetChip(bool ignoreLock) {
			data.Chip ch = main.AppData.chipData_.ElementAt(select_);
			// A locked chip opens the unlock form and drops the selection unless ignoreLock is
			// set. Otherwise placement mode is prepared: settable positions are recomputed,
			// offscreen layers 0–5 are reset, and the soft label depends on cantReflect_.
			if (GetLockChip(select_) && !ignoreLock) {
				Push(SubForm.MakeChipUnlockForm(ch));
				select_ = -1;
			} else {
                ResetAllBlockOffScreen();
                CulcSetablePos();
                for (int i = 0; i < 6; i++) {
                    ResetOffscreenId(i, 11);
                }
				if (ch.cantReflect_) {
					SetSoftLabel(0, 1);
				} else {
					SetSoftLabel(16, 1);
				}
                SubForm.CheckSetChipCaution(select_);
            }
		}

        public void ModoruFromBuild() {
            // Leaving build mode always marks the chip count, build list and settable positions
            // for recalculation.
            countExistChipFlag_ = true;
            sortBuildListFlag_ = true;
            culcSettablePosFlag_ = true;
            // Tabs 0–2 clear their own new-item badge, and tab 6 clears badge slot 3.
            if (tabChipSelect_ >= 0 && tabChipSelect_ < 3) { // 天気・寝床・移動
                buildCategoryNew_[tabChipSelect_] = 0;
            } else if (tabChipSelect_ == 6) { // スポット
                buildCategoryNew_[3] = 0;
            }
            // Branch order matters: an open sort menu is only closed, and no other state changes
            // in that case.
            if (showSortMenu_) {
                showSortMenu_ = false;
            } else if (tabChipSelect_ == 5) { // アイテム置いてるなら "アイテム"の画面に戻る.
                menuMode_ = 1;
                buildSelect_ = -1;
                select_ = -1;
                buildSelectFrame_ = 0;
                targetBlockTemp_ = null;
                targetBlock_ = null;
                targetChip_ = null;
                SetStateSoftLabel(6);
                buildSelect_ = 2;
                tabChipSelect_ = 0;
			} else if (buildSelect_ > 0) { // チップ選択してる.
                buryItemNow_ = null;
                nowSetArea_ = -1;
                InitTargetRectBlock();
                nowSetChip_ = null;
                if (select_ == -1) {
                    InitBackToMain();
                } else {
                    select_ = -1;
  					targetBlockTemp_ = null;
					tempChipDir_ = 3;
					replaceChipDir_ = -1;
	                readyValue_ = -1;
				}
            } else { // 건축선택메뉴로 돌아간다.
                buildSelect_ = -2;
                menuMode_ = 0;
				SetStateSoftLabel(1);
			}
			// A tap on the map left a switch to paint mode for the next drag: it ends with build mode.
			changePaintModeRect_ = false;
			ResetAllBlockOffScreen();
        }

		//---------------------------------------------------------------------
		// お魚関係.
		//---------------------------------------------------------------------
		public static void DelAllWaterlessFish() {
			// Backward removal for the same reason as DeleteEgg; only fish flagged nothingWater_
			// are removed.
			for (int i = allAnimal_.Size() - 1; i >= 0; i--) {
				data.Animal an = allAnimal_.ElementAt(i);
				if (an.IsFish() && an.nothingWater_) {
					allAnimal_.RemoveElementAt(i);
				}
			}
		}

		public static void AdjustAllCompItemAmount() {
			// Clamps each held count to that item's buy limit and never raises a count.
			for (int i = 0; i < haveCompItemAll_.Length; i++) {
				Assets.Scripts.data.CompItem ct = main.AppData.GetTargetCompItem(i);
				if (haveCompItemAll_[i] > ct.buyLimit_) {
					haveCompItemAll_[i] = ct.buyLimit_;
				}
			}
		}

		public static void SetUseFishPoint(int x, int y, bool set) {
			useFishPoint_[x][y] = set;
		}

		public static bool GetUseFishPoint(int x, int y) {
			return useFishPoint_[x][y];
		}

		public static void InitUseFishPoint() {
			// The fish point grid is fixed at 60×60.
			for (int i = 0; i < 60; i++) {
				for (int j = 0; j < 60; j++) {
					useFishPoint_[i][j] = false;
				}
			}
		}

        //☆EXチャレンジ
        public void ResetAllChallengeRandomSeed() {
            for (int i = 0; i < nowAvailChallenge_.Size(); i++) {
                Assets.Scripts.data.Challenge c = nowAvailChallenge_.ElementAt(i);
                // Every currently available challenge gets a fresh seed in the range up to
                // int.MaxValue.
                c.randSeedVal_ = main.AppData.Random(int.MaxValue, true);
            }
		}

        //　お宝系二回受け取り防止
        public static void CheckAllHumanNotGetReward() {
            for (int i = 0; i < allHumansBaseData_.Size(); i++) {
                // Only characters whose comer flag equals 100 are checked.
                if (charaComerFlag_[i] == 100) {
                    game.Human human = GetTargetHumanBaseData(i);
                    int rewardType = -1;
                    int eventId = -1;
                    // The same check runs for reward slots A, B and C. For a reward already
                    // received, if its type is 10 and the linked event has never run (exeCount_
                    // 0), ExeEvent(true) is called once per entry in that event's moveScript_.
                    if (human.getReward_[0]) {
                        rewardType = human.reward_A_[0];
                        eventId = human.reward_A_[1];
                        if (rewardType == 10) {
                            data.FixEvent e = main.AppData.GetTargetEvent(eventId);
                            if (e.exeCount_ == 0) {
                                for (int j = 0; j < e.moveScript_.Length; j++) {
                                    e.ExeEvent(true);
                                }
                            }
                        }
                    }
                    if (human.getReward_[1]) {
                        rewardType = human.reward_B_[0];
                        eventId = human.reward_B_[1];
                        if (rewardType == 10) {
                            data.FixEvent e = main.AppData.GetTargetEvent(eventId);
                            if (e.exeCount_ == 0) {
                                for (int j = 0; j < e.moveScript_.Length; j++) {
                                    e.ExeEvent(true);
                                }
                            }
                        }
                    }
                    if (human.getReward_[2]) {
                        rewardType = human.reward_C_[0];
                        eventId = human.reward_C_[1];
                        if (rewardType == 10) {
                            data.FixEvent e = main.AppData.GetTargetEvent(eventId);
                            if (e.exeCount_ == 0) {
                                for (int j = 0; j < e.moveScript_.Length; j++) {
                                    e.ExeEvent(true);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// click the ”pay” button
        /// </summary>
        public bool PayForRemoveAD() {
            // State machine driven by GameDefines.ISGONEXT, one step per call: 1 asks the user, 2
            // sends the order, 3 waits for the order, 4 waits for payment, and 5 finishes. The
            // method returns false only when the user cancels or when a failure comes with IsBuy
            // equal to 0; in every other case it returns true.
            if (GameDefines.ISGONEXT == 1) {
                // The prompt appears only after login, when the server price is not 0.00 and ad
                // removal is not yet paid. Otherwise the state stays at 1 and true is returned.
                if (GameDefines.USERLOGINISFINISH == true && !"0.00".Equals(Assets.MonkeyScript.MonkeyGameLog.OfflineGamePrice) && GameDefines.PaySuccess_removeAD == false) {
                    Debug.LogWarning("从服务器返回的价格是：" + Assets.MonkeyScript.MonkeyGameLog.OfflineGamePrice + "----TK");
                    Dialog d = new bririlin.unity.ui.Dialog(3, "付费去广告");
                    d.SetText("只需" + Assets.MonkeyScript.MonkeyGameLog.OfflineGamePrice + "元 ,即可去除广告，畅玩狗狗乐园！");
                    d.SetButtons(new string[] { "前往购买", "取消" });
                    int res = d.Show();
                    // Dialog result 4 moves on to ordering. Results 8 and 2 cancel, which resets
                    // the state to 0 and clears the purchase flag; any other result leaves state 1
                    // unchanged.
                    if (res == 4) { //"前往购买"按钮
                        Debug.LogWarning("点击了是按钮");
                        GameDefines.ISGONEXT = 2;
                        return true;
                    } else if (res == 8 || res == 2) //取消 or "不要"按钮
                    {
                        Debug.LogWarning("点击了否或者取消按钮");
                        GameDefines.ISGONEXT = 0;
                        main.AppData.b_isClickToPurchase = false;
                        return false;
                    }
                }
                return true;
            } else if (GameDefines.ISGONEXT == 2) {
                // The order request is sent once here, and the state moves to 3 so it is not sent
                // again on the next call.
                NetSender.Instance.RequestPayAddOrder(GameDefines.GoodsId, ThirdPartyPlatform.PayChannelID, ThirdPartyPlatform.ChannelId);
                Debug.LogWarning("向服务器发送了订单信息的包----TK");
                GameDefines.ISGONEXT = 3;
                return true;
            } else if (GameDefines.ISGONEXT == 3) {
                // On success, the order id is written into BuyGameorderID for the payment check in
                // state 4.
                if (Singleton<Globals>.Instance.MCYReceiver.IfGetOrderFinish(GameDefines.GoodsId, out main.AppData.BuyGameorderID)) {
                   GameDefines.ISGONEXT = 4;
                   Debug.LogWarning("GameDefines.ISGONEXT = " + GameDefines.ISGONEXT);
                } else {
                    // On a reported failure, the user can retry, which resends the order and stays
                    // in state 3, or cancel, which returns to 0.
                    if (CYReceiver.PayFailed) {
                        Debug.LogWarning("购买失败----TK");
                        CYReceiver.PayFailed = false;
                        Dialog d = new Dialog(3, "购买失败");
                        d.SetText("购买失败，请重新购买");
                        d.SetButtons(new string[] { "购买", "取消" });
                        int n = d.Show();
                        if (n == 4) {
                            Debug.LogWarning("点击了是按钮");
                            NetSender.Instance.RequestPayAddOrder(GameDefines.GoodsId, ThirdPartyPlatform.PayChannelID, ThirdPartyPlatform.ChannelId);
                            Debug.LogWarning("再次向服务器发送了订单信息的包----TK");
                            return true;
                        } else if(n == 8 || n == 2){
                            GameDefines.ISGONEXT = 0;
                            main.AppData.b_isClickToPurchase = false;
                            return false;
                        }
                    }
                }
                return true;
            } else if (GameDefines.ISGONEXT == 4) {
                if (Singleton<Globals>.Instance.MCYReceiver.IfPayOrderFinish(main.AppData.BuyGameorderID)) {
                    Debug.LogWarning("IfPayOrderFinish包验证的结果是：" + Singleton<Globals>.Instance.MCYReceiver.IfPayOrderFinish(main.AppData.BuyGameorderID) + "----TK");
                    //服务器验证是否支付成功
                    NetSender.Instance.SendGetPayIsBuy();
                    Debug.LogWarning("GameDefines.ISGONEXT = " + GameDefines.ISGONEXT + "----TK");         
                } else {
                    if (CYReceiver.PayFailed) {
                        // SENDPACKAGAIN allows one repeat of the confirmation request and is then
                        // cleared.
                        if (GameDefines.SENDPACKAGAIN) {
                            NetSender.Instance.SendGetPayIsBuy();
                            GameDefines.SENDPACKAGAIN = false;
                        }
                        if (GameDefines.IsBuy == 0) {
                            return false;                            
                        } 
                         if (GameDefines.IsBuy == 2) {
                            CYReceiver.PayFailed = false;
                            Debug.LogWarning("购买失败----TK");
                            Dialog d = new Dialog(3, "购买失败");
                            d.SetText("购买失败，请重新购买");
                            d.SetButtons(new string[] { "购买", "取消" });
                            int n = d.Show();
                            if (n == 4) {
                                Debug.LogWarning("点击了是按钮");
                                NetSender.Instance.RequestPayAddOrder(GameDefines.GoodsId, ThirdPartyPlatform.PayChannelID, ThirdPartyPlatform.ChannelId);
                                Debug.LogWarning("再次向服务器发送了订单信息的包----TK");
                                return true;
                            } else if (n == 8 || n == 2) {
                                GameDefines.ISGONEXT = 0;
                                main.AppData.b_isClickToPurchase = false;
                                return false;
                            }
                            // Reached only when the retry dialog returns a result other than 4, 8
                            // or 2, and it resets IsBuy to 0.
                            GameDefines.IsBuy = 0;
                        }
                    }
                }
                return true;
            } else if (GameDefines.ISGONEXT == 5) {
                Debug.LogWarning("GameDefines.ISGONEXT =" + GameDefines.ISGONEXT + "----TK");
                Debug.LogWarning("支付完成---TK");
                Debug.LogWarning("开始关闭广告---TK");
                // Ads are closed and the result saved before the state resets and the success
                // dialog is shown.
                CloseAD_Success();
                Debug.LogWarning("关闭广告成功---TK");               
                GameDefines.ISGONEXT = 0;
                main.AppData.b_isClickToPurchase = false;
                Dialog d1 = new Dialog(0, "去广告成功");
                d1.SetText("恭喜去广告成功！！");
                d1.Show();
                return true;
            }
            return true;
        }
        public void CloseAD_Success()
        {           
            // Tells the analytics class to close ads, marks payment done in app data, and turns
            // off the ad flag. The close-ad slot of the system save is set to 1 and written at
            // once so the setting persists across restarts.
            Debug.LogWarning("通知TalkingDataGA调取AndroidADClose()方法----TK");
            TalkingDataGA.AndroidADClose();
            Debug.LogWarning("TalkingDataGA调取AndroidADClose()方法完毕----TK");
            main.AppData.m_IsPaySuccess_removeAD = 1;
            GameDefines.ADMOB_ENABLE = false;
            apdat_.sysSave_.ints[main.AppData.SYSSAVEI_CLOSEAD] = 1;
            apdat_.SaveSystem();
        }
	}
}
