/*
 * Restores a whole game state from one save record into the static fields and lists of GameForm
 * and SubForm and into fields of this AppData. LoadGame takes the slot's bytes from the record
 * store or from the caller and parses them into save_. It then reads sections of save_.bins, each
 * through its own ByteArrayInputStream, in a fixed field order that must match how each section
 * was written. Lists are emptied before they are refilled, and arrays are sized either by
 * constants, by their own lengths, or by a count stored in the stream. After all reads it rebuilds
 * derived maps through GameForm calls and empties the raw sections.
 */
using bririlin.unity.io;
using bririlin.unity.util;
using game;
using data;
using form;
using java.io;
using main;

using System;
using Assets.Scripts.data;

namespace main
{
	public partial class AppData
	{
		/// <summary>
		/// Loads save slot slot into the running game. When data is null, the bytes come from
		/// record store 0, record (auto ? 3 : 1) + slot, so manual slot 0 is record 1 and automatic
		/// slot 0 is record 3. A caller can pass the bytes in data instead, and then no store is
		/// opened. A read error leaves the method as an exception once the finally block has closed
		/// the open stream and store, and game state may already be partly overwritten.
		/// </summary>
		public void  LoadGame(int slot, bool auto, byte[] data = null)
		{
			// Declared outside the try so the finally block can close whichever store and stream
			// are open when a read fails; both stay null until assigned.
			RecordStore rs = null;
			ByteArrayInputStream bis = null;
			// The chosen slot is recorded in currentSaveSlot_ and sysSave_.ints[10], and
			// SaveSystem is called, before anything is read, so this happens even when the slot's
			// data later fails to load.
			currentSaveSlot_ = slot;
			sysSave_.ints[10] = slot;
			SaveSystem();
			try
			{
				if (data == null)
				{
					rs = RecordStore.OpenRecordStore(0);
					// currentSaveSlot_ was just set to slot, so the record number follows the slot
					// argument; rs is the store handle that the finally block closes.
					data = RecordStore.ReadRecord(0, (auto == false?1:3) + currentSaveSlot_);
				}
				// セーブデータ読み込み.
				save_ = new bririlin.unity.util.Property(defSaveP_, defSaveI_, defSaveL_, defSaveS_, defSaveB_);
				// A fresh Property is built from the default tables and then filled from the raw
				// bytes; every later section reads from its ints, strs and bins, so nothing from
				// an earlier load's save_ is reused.
				save_.Load(data);
				
				// Only when the USEBANHAO switch is true is the first string entry passed through
				// GetChangeToStr and stored back.
				if (Assets.Scripts.data.MonkeyForBanhao.USEBANHAO == true) {			
					save_.strs[0] = Assets.Scripts.data.MonkeyGaojiChange.GetChangeToStr(save_.strs[0]);
				}
			
				// 各種massを解放.
				GameForm.dangeonItems_.RemoveAllElements();
				GameForm.allHumans_.RemoveAllElements();
				GameForm.allHumansBaseData_.RemoveAllElements();
				GameForm.dangeonTools_.RemoveAllElements();
				GameForm.allChips_.RemoveAllElements();
				GameForm.allAnimal_.RemoveAllElements();
				GameForm.allEventArea_.RemoveAllElements();
				GameForm.eventData_.RemoveAllElements();
				GameForm.nowAvailChallenge_.RemoveAllElements();
				//
				// mass
				//
				// ロード.
				bis = new ByteArrayInputStream(save_.bins[0]);
				//所持資金.
				secureMoney_ = (bririlin.unity.util.SecureLong) bririlin.unity.util.StreamUtil.ReadLong(bis);
				// 保有従業員数.
				secureUserCount_ = (bririlin.unity.util.SecureLong) bririlin.unity.util.StreamUtil.ReadLong(bis);
				// 保有したブロック.
				int i, j;
				// These lengths come from constants, not from the stream: the section holds
				// Block.KIND_ALL shorts of owned blocks, Chip.KIND_CHIP_ALL shorts of chips,
				// KIND_ALL shorts of levels and KIND_ALL ints of experience, so changing a
				// constant makes older saves read misaligned.
				for (i = 0; i < global::data.Block.KIND_ALL; i++)
				{
					GameForm.haveBlockAll_[i] = bririlin.unity.util.StreamUtil.ReadShort(bis);
				}
				// 保有したチップ.
				for (j = 0; j < global::data.Chip.KIND_CHIP_ALL; j++)
				{
					GameForm.haveChipAll_[j] = bririlin.unity.util.StreamUtil.ReadShort(bis);
				}
				// ブロック レベル 
				for (i = 0; i < global::data.Block.KIND_ALL; i++)
				{
					GameForm.blockLvAll_[i] = bririlin.unity.util.StreamUtil.ReadShort(bis);
				}
				// ブロック熟練度 exp
				for (i = 0; i < global::data.Block.KIND_ALL; i++)
				{
					GameForm.blockExpAll_[i] = bririlin.unity.util.StreamUtil.ReadInt(bis);
				}
				// わんパクメダル
				GameForm.wanpakuMedal_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				// 発掘ポイント
				GameForm.digPoint_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				// 調整チップ販売用.
				GameForm.totalChipProductId_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				// 変体蛙 資金確保よう
				GameForm.karugamoParentAmount_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				// 調整動物販売用.
				GameForm.totalAnimalProductId_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				// 調整道具販売用.
				GameForm.totalDangeonToolProductId_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				// 調整エリア販売用.
				GameForm.totalEventAreaProductId_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				// 調整人材販売用.
				GameForm.totalHumanProductId_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				//	ＢＢＳカウント用
				GameForm.totalBbsDataProductId_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				//	チップ追加情報
				for (i = 0; i < chipData_.Length; i++)
				{
					// Each chipData_ element must already exist; it is filled in place and
					// consumes as many bytes as its own Deserialize reads.
					chipData_[i].Deserialize(bis);
				}
				//雲の数  0が全設置 1が一部設置 2が順次設置中 3未設置
				GameForm.allCloud_ = bririlin.unity.util.StreamUtil.ReadByte(bis);
				// 卵の数  0が全設置 1が一部設置 2が順次設置中 3未設置
				GameForm.allEgg_ = bririlin.unity.util.StreamUtil.ReadByte(bis);

				// 地下水滴の残量
				GameForm.haveWaterAmount_ = bririlin.unity.util.StreamUtil.ReadShort(bis);
				// チップ設置可能かどうか
				for (i = 0; i < 60; i++)
				{
					for (j = 0; j < 60; j++)
					{
						GameForm.canSetChip_[i][j] = bririlin.unity.util.StreamUtil.ReadBoolean(bis);
					}
				}
				// 保有したITEM.
				for (i = 0; i < global::data.Item.ITEM_ALL; i++)
				{
					// haveItemAll_, haveCompItemAll_ and haveAreaAll_ follow one another, sized by
					// ITEM_ALL, COMPITEM_ALL and AREA_ALL; area ownership is stored as bytes, the
					// other two as shorts.
					GameForm.haveItemAll_[i] = bririlin.unity.util.StreamUtil.ReadShort(bis);
				}
				// 保有したITEM.
				for (i = 0; i < Assets.Scripts.data.CompItem.COMPITEM_ALL; i++)
				{
					GameForm.haveCompItemAll_[i] = bririlin.unity.util.StreamUtil.ReadShort(bis);
				}
				// 保有したエリア.
				for (i = 0; i < Assets.Scripts.data.Area.AREA_ALL; i++)
				{
					GameForm.haveAreaAll_[i] = bririlin.unity.util.StreamUtil.ReadByte(bis);
				}
				// すべての白気の数
				GameForm.generateEggPoint_ = bririlin.unity.util.StreamUtil.ReadShort(bis);
				//組成度
				gouseiLv_ = bririlin.unity.util.StreamUtil.ReadShort(bis);
				gouseiExp_ = bririlin.unity.util.StreamUtil.ReadShort(bis);
				//総合評価の種類　
				GameForm.nowSouhyouType_ = bririlin.unity.util.StreamUtil.ReadByte(bis);


				// チャレンジレベル情報
				for (i = 0; i < 3; i++)
				{
					// Three challenge levels come first, then a 3 by 4 block of ints read row by
					// row: all four values for row 0, then row 1, then row 2, twelve ints in all.
					GameForm.challengeLevel_[i] = bririlin.unity.util.StreamUtil.ReadShort(bis);
				}
				for (i = 0; i < 3; i++)
				{
					for (j = 0; j < 4; j++)
					{
						GameForm.chNeedExpRest_[i][j] = bririlin.unity.util.StreamUtil.ReadInt(bis);
					}
				}

				// 開発の状態をロードしステータス適用する.
				GameForm.nowAddSportAll_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				// Four running totals, four per-frame increments and four stat totals are read in
				// the order sport, nature, fun, comfort, then the frame counter and level-up flag;
				// since all twelve are ints, swapping two lines swaps their values without any
				// error.
				GameForm.nowAddNatureAll_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				GameForm.nowAddFunAll_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				GameForm.nowAddComfortAll_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				GameForm.nowAddSportAllPerFrame_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				GameForm.nowAddNatureAllPerFrame_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				GameForm.nowAddFunAllPerFrame_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				GameForm.nowAddComfortAllPerFrame_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				GameForm.sportAll = bririlin.unity.util.StreamUtil.ReadInt(bis);
				GameForm.natureAll = bririlin.unity.util.StreamUtil.ReadInt(bis);
				GameForm.funAll = bririlin.unity.util.StreamUtil.ReadInt(bis);
				GameForm.comfortAll = bririlin.unity.util.StreamUtil.ReadInt(bis);
				GameForm.drawSouhyouFrame_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				GameForm.souhyouLvUp_ = bririlin.unity.util.StreamUtil.ReadBoolean(bis);


				// 投資情報
				for (int incnt = 0; incnt < Assets.Scripts.data.Invest.INVEST_ALL; incnt++)
				{
					// INVEST_ALL and RESEARCH_ALL size both these arrays and the NEW-flag arrays
					// read after the map, so all four loops depend on the same two constants as
					// the writer.
					GameForm.investAvailable_[incnt] = bririlin.unity.util.StreamUtil.ReadShort(bis);
				}
				// 研究情報
				for (int incnt = 0; incnt < Assets.Scripts.data.Research.RESEARCH_ALL; incnt++)
				{
					GameForm.researchAvailable_[incnt] = bririlin.unity.util.StreamUtil.ReadShort(bis);
				}
				
				// マップ情報をロード.
				for (i = 0; i < 60; i++)
				{
					for (j = 0; j < 60; j++)
					{
						// The main map is 60 by 60 ints, 3600 values, row by row.
						GameForm.map_[i][j] = bririlin.unity.util.StreamUtil.ReadInt(bis);
					}
				}
				// 投資NEWフラグ
				for (int incnt = 0; incnt < Assets.Scripts.data.Invest.INVEST_ALL; incnt++)
				{
					GameForm.newFlagInvest_[incnt] = bririlin.unity.util.StreamUtil.ReadBoolean(bis);
				}
				// 研究NEWフラグ
				for (int incnt = 0; incnt < Assets.Scripts.data.Research.RESEARCH_ALL; incnt++)
				{
					GameForm.newFlagResearch_[incnt] = bririlin.unity.util.StreamUtil.ReadBoolean(bis);
				}
				//図鑑確認用第二、永続化フラグを初期化する
				for (i = 0; i < GameForm.spotZukan_.Length; i++)
				{
					// spotZukan_ is read to its own length, so resizing that array changes how
					// many booleans are consumed.
					GameForm.spotZukan_[i] = bririlin.unity.util.StreamUtil.ReadBoolean(bis);
				}
				for (i = 0; i < RESGAME_HUTI_00; i++)
				{
					// The four picture-book arrays are interleaved per index, not stored one after
					// another: with RESGAME_HUTI_00 equal to 2 the stream holds plant0, animal0,
					// item0, play0, plant1, animal1, item1, play1. All four arrays need at least
					// RESGAME_HUTI_00 entries.
					GameForm.zukanPlant_[i] = bririlin.unity.util.StreamUtil.ReadBoolean(bis);
					GameForm.zukanAnimal_[i] = bririlin.unity.util.StreamUtil.ReadBoolean(bis);
					GameForm.zukanItem_[i] = bririlin.unity.util.StreamUtil.ReadBoolean(bis);
					GameForm.zukanPlay_[i] = bririlin.unity.util.StreamUtil.ReadBoolean(bis);
				}
				//達成カウント
				challengeClearCount_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				// These counters are fields of this AppData; GameForm has its own
				// challengeClearCount_, read later from the second section as a short.
				questClearCount_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				laboClearCount_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				investClearCount_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				//もふもふ　けものノミは複数いるかもしれないので配列にする	
				for (i = 0; i < GameForm.charaComerFlag_.Length; i++)
				{
					// Both loops take their counts from the arrays themselves, one byte per entry.
					GameForm.charaComerFlag_[i] = bririlin.unity.util.StreamUtil.ReadByte(bis);
				}
				for (i = 0; i < GameForm.allConcourLv_.Length; i++)
				{
					GameForm.allConcourLv_[i] = bririlin.unity.util.StreamUtil.ReadByte(bis);
				}
				//スイッチ
				for (i = 0; i < 3; i++)
				{
					// flagList_ and enableEventList_ read fixed counts of 3 and 13 booleans, not
					// their array lengths.
					flagList_[i] = bririlin.unity.util.StreamUtil.ReadBoolean(bis);
				}
				//暗号解読
				for (i = 0; i < 13; i++)
				{
					enableEventList_[i] = bririlin.unity.util.StreamUtil.ReadBoolean(bis);
				}
				//設計図
				int blueprintLen = 0;
				for (i = 0; i < GameForm.blueprintFlag_.Length; i++)
				{
					GameForm.blueprintFlag_[i] = bririlin.unity.util.StreamUtil.ReadBoolean(bis);
				}
				//メッセージ道具
				GameForm.comeBandReserv_.RemoveAllElements();
				// The variable named blueprintLen, not used by the blueprint loop above, here
				// holds the short count of comeBandReserv_ entries, each four ints; a count of 3
				// consumes one short and then twelve ints, appended in stored order to the
				// just-emptied list.
				blueprintLen = bririlin.unity.util.StreamUtil.ReadShort(bis);
				int k;
				int[] reserve;
				for (k = 0; k < blueprintLen; k++)
				{
					reserve = new int[4];
					for (int l = 0; l < 4; l++)
					{
						reserve[l] = bririlin.unity.util.StreamUtil.ReadInt(bis);
					}
					GameForm.comeBandReserv_.AddElement(reserve);
				}
				//マップエフェクト
				for (i = 0; i < 60; i++)
				{
					for (j = 0; j < 60; j++)
					{
						for (k = 0; k < 11; k++)
						{
							// Eleven shorts per map cell, 60 × 60 × 11 = 39600 reads, with k
							// varying fastest.
							GameForm.mapBaseEff_[i][j][k] = bririlin.unity.util.StreamUtil.ReadShort(bis);
						}
					}
				}
				//発見ブロック一覧
				for (i = 0; i < GameForm.discoverBlockList_.Length; i++)
				{
					// Each discovery, lock and existence list from here on is read to its own
					// array length, one boolean per entry, in the order shown.
					GameForm.discoverBlockList_[i] = bririlin.unity.util.StreamUtil.ReadBoolean(bis);
				}
				//発見チップ一覧
				for (i = 0; i < GameForm.discoverChipList_.Length; i++)
				{
					GameForm.discoverChipList_[i] = bririlin.unity.util.StreamUtil.ReadBoolean(bis);
				}
				//ロック、最初に解放できないチップ一覧
				for (i = 0; i < GameForm.lockChipList_.Length; i++)
				{
					GameForm.lockChipList_[i] = bririlin.unity.util.StreamUtil.ReadBoolean(bis);
				}
				//発見エリア
				for (i = 0; i < GameForm.discoverAreaList_.Length; i++)
				{
					GameForm.discoverAreaList_[i] = bririlin.unity.util.StreamUtil.ReadBoolean(bis);
				}
				//ロックエリア
				for (i = 0; i < GameForm.lockAreaList_.Length; i++)
				{
					GameForm.lockAreaList_[i] = bririlin.unity.util.StreamUtil.ReadBoolean(bis);
				}
				//人の存在フラグ
				for (i = 0; i < GameForm.nowHumanExist_.Length; i++)
				{
					GameForm.nowHumanExist_[i] = bririlin.unity.util.StreamUtil.ReadBoolean(bis);
				}
				//発見役職フラグ
				for (i = 0; i < GameForm.discoverJobList_.Length; i++)
				{
					GameForm.discoverJobList_[i] = bririlin.unity.util.StreamUtil.ReadBoolean(bis);
				}
				//召喚OK動物フラグ
				for (i = 0; i < GameForm.summonOKAnimalList_.Length; i++)
				{
					GameForm.summonOKAnimalList_[i] = bririlin.unity.util.StreamUtil.ReadBoolean(bis);
				}
				//発見 乗物
				for (i = 0; i < GameForm.discoverVehicleList_.Length; i++)
				{
					GameForm.discoverVehicleList_[i] = bririlin.unity.util.StreamUtil.ReadBoolean(bis);
				}
				//ダンジョンの拡張数
				GameForm.expandAmount_ = bririlin.unity.util.StreamUtil.ReadByte(bis);
				//乗物の経験値
				for (i = 0; i < GameForm.jobVehicleExp_.Length; i++)
				{
					GameForm.jobVehicleExp_[i] = bririlin.unity.util.StreamUtil.ReadShort(bis);
				}
				//道具管理
				for (i = 0; i < GameForm.enableSyaberu_.Length; i++)
				{
					// enableSyaberu_ and enableRod_ use their own lengths, followed by one extra
					// boolean for gathering.
					GameForm.enableSyaberu_[i] = bririlin.unity.util.StreamUtil.ReadBoolean(bis);
				}
				for (i = 0; i < GameForm.enableRod_.Length; i++)
				{
					GameForm.enableRod_[i] = bririlin.unity.util.StreamUtil.ReadBoolean(bis);
				}
				GameForm.enableGather_ = bririlin.unity.util.StreamUtil.ReadBoolean(bis);
				//採算用大項目（評価）
				GameForm.monthSatisfy_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				//大項目（治癒）
				GameForm.monthHeal_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				//大項目（報酬）
				GameForm.monthIncome_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				//メニュー表示
				for (i = 0; i < GameForm.menuEnableFlag_.Length; i++)
				{
					GameForm.menuEnableFlag_[i] = bririlin.unity.util.StreamUtil.ReadBoolean(bis);
				}
				//メニュー表示EX
				for (i = 0; i < GameForm.ExEventFlag_.Length; i++)
				{
					GameForm.ExEventFlag_[i] = bririlin.unity.util.StreamUtil.ReadBoolean(bis);
				}
				//カメラ
				GameForm.camX_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				GameForm.camY_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				GameForm.scale_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				// pinchScaleValue_ is not stored; it is derived from the restored scale as scale_
				// + 30, so a saved scale of 70 gives 100.
				GameForm.pinchScaleValue_ = GameForm.scale_ + 30;
				//地上移動フラグ
				for (i = 0; i < GameForm.haveRoad_.Length; i++)
				{
					GameForm.haveRoad_[i] = bririlin.unity.util.StreamUtil.ReadBoolean(bis);
				}

				// The two RESTRICT_AREA fields are assigned from the stream here like any other
				// saved int.
				GameForm.passBoost_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				GameForm.RESTRICT_AREA_X = bririlin.unity.util.StreamUtil.ReadInt(bis);
				GameForm.RESTRICT_AREA_Y = bririlin.unity.util.StreamUtil.ReadInt(bis);

				SubForm.tConcSelectVec_.RemoveAllElements();
				int len;
				// tConcSelectVec_ holds arrays of varying length: a short count of arrays, then
				// for each a short length followed by that many ints. For example, count 2 with
				// lengths 3 and 1 reads short 2, short 3, three ints, short 1, one int.
				int len1 = bririlin.unity.util.StreamUtil.ReadShort(bis);
				for (i = 0; i < len1; i++)
				{
					len = bririlin.unity.util.StreamUtil.ReadShort(bis);
					int[] temp = new int[len];
					for (int idx = 0; idx < temp.Length; idx++)
					{
						temp[idx] = bririlin.unity.util.StreamUtil.ReadInt(bis);
					}
					SubForm.tConcSelectVec_.AddElement(temp);
				}
				
				
				
				
				//mass2へ
				bis = new ByteArrayInputStream(save_.bins[13]);
				//
				// mass2
				//
				// 総合評価最高点
				GameForm.souhyouRankHighScore_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				GameForm.souhyouHighScoreSatisfy_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				GameForm.souhyouHighScoreHeal_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				GameForm.souhyouHighScoreIncome_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				//存在チップ個数
				for (i = 0; i < global::data.Chip.KIND_CHIP_ALL; i++)
				{
					GameForm.existChipAmount_[i] = bririlin.unity.util.StreamUtil.ReadInt(bis);
				}
				//エントランスフラグ
				GameForm.enableComerFlag_ = bririlin.unity.util.StreamUtil.ReadBoolean(bis);
				//マップ	
				for (i = 0; i < 60; i++)
				{
					// Each of the 3600 cells is one interleaved record: gather flag, open flag,
					// area kind byte, trodden count byte, four shorts of area appearances, an int
					// price ID, a keep-out flag and two shorts of plants.
					for (j = 0; j < 60; j++)
					{
						GameForm.gatherMap_[i][j] = bririlin.unity.util.StreamUtil.ReadBoolean(bis);		//採取エリア
						GameForm.openMap_[i][j] = bririlin.unity.util.StreamUtil.ReadBoolean(bis);			//開放管理
						GameForm.areaKind_[i][j] = bririlin.unity.util.StreamUtil.ReadByte(bis);				//エリア種別
						GameForm.roadMap_[i][j] = bririlin.unity.util.StreamUtil.ReadByte(bis);				//踏み固められた数
						for (k = 0; k < 4; k++)															
						{
							GameForm.areaPopMap_[i][j][k] = bririlin.unity.util.StreamUtil.ReadShort(bis);	//エリア出現数
						}					
						GameForm.areaProductIdMap_[i][j] = bririlin.unity.util.StreamUtil.ReadInt(bis);			//生成エリア価格ID
						GameForm.keepOutArea_[i][j] = bririlin.unity.util.StreamUtil.ReadBoolean(bis);				//侵入禁止
						for (k = 0; k < 2; k++)														//植物数
						{
							GameForm.woodMap_[i][j][k] = bririlin.unity.util.StreamUtil.ReadShort(bis);
						}
					}
				}
				//生成エリアが持っている数
				GameForm.areaFishCount_.RemoveAllElements();
				// From here the list counts are ints, not shorts as in the first section; each
				// fish entry holds two values stored as shorts but kept as ints.
				int fishLen = bririlin.unity.util.StreamUtil.ReadInt(bis);
				for (i = 0; i < fishLen; i++)
				{
					int[] fishCount = new int[2];
					for (j = 0; j < 2; j++)
					{
						fishCount[j] = bririlin.unity.util.StreamUtil.ReadShort(bis);
					}
					GameForm.areaFishCount_.AddElement(fishCount);
				}
				GameForm.areaProductId_ = bririlin.unity.util.StreamUtil.ReadInt(bis);				//現在エリアの最新値段ＩＤ
				//エリアのパラメーター
				GameForm.allAreaParam_.RemoveAllElements();
				int paramLen = bririlin.unity.util.StreamUtil.ReadInt(bis);
				for (i = 0; i < paramLen; i++)
				{
					// Each area parameter entry is eleven ints; a count of 2 consumes one int and
					// then 22 ints.
					int[] areaParam = new int[11];
					for (j = 0; j < 11; j++)
					{
						areaParam[j]	= bririlin.unity.util.StreamUtil.ReadInt(bis);
					}
					GameForm.allAreaParam_.AddElement(areaParam);
				}
				//エリア動物の箱庭用保有数 
				GameForm.areaAnimalAmount_.RemoveAllElements();
				int animalLen = bririlin.unity.util.StreamUtil.ReadInt(bis);
				for (i = 0; i < animalLen; i++)
				{
					// Animal amounts are pairs of ints and start positions are triples of ints;
					// each list is cleared before refilling so entries follow stored order.
					int[] animalAmount = new int[2];
					for (j = 0; j < 2; j++)
					{
						animalAmount[j] = bririlin.unity.util.StreamUtil.ReadInt(bis);
					}
					GameForm.areaAnimalAmount_.AddElement(animalAmount);
				}
				//エリアのスタート値
				GameForm.areaStartPos_.RemoveAllElements();
				int startLen = bririlin.unity.util.StreamUtil.ReadInt(bis);
				for (i = 0; i < startLen; i++)
				{
					int[] startPos = new int[3];
					for (j = 0; j < 3; j++)
					{
						startPos[j] = bririlin.unity.util.StreamUtil.ReadInt(bis);
					}
					GameForm.areaStartPos_.AddElement(startPos);
				}
				//エリア数とエリア動物の総数, 種類区分ごとの箱庭動物(魚)の数
				GameForm.areaAmountSum_ = bririlin.unity.util.StreamUtil.ReadShort(bis);
				GameForm.animalAmountSum_ = bririlin.unity.util.StreamUtil.ReadShort(bis);
				for (i = 0; i < GameForm.allAnimalAmountList_.Length; i++)
				{
					GameForm.allAnimalAmountList_[i] = bririlin.unity.util.StreamUtil.ReadByte(bis);
				}
				for (i = 0; i < GameForm.allAreaAmountList_.Length; i++)
				{
					GameForm.allAreaAmountList_[i] = bririlin.unity.util.StreamUtil.ReadByte(bis);
				}
				
				//コンテスト、チャレンジ情報  			
				for (i = 0; i < RESCOM_SEB_AREA_INFO_FRAME; i++)
				{
					// RESCOM_SEB_AREA_INFO_FRAME sets how many index pairs are read; contest and
					// challenge flags alternate per index, so both arrays need at least that many
					// entries.
					GameForm.contestNew_[i] = bririlin.unity.util.StreamUtil.ReadBoolean(bis);
					GameForm.challengeNew_[i] = bririlin.unity.util.StreamUtil.ReadBoolean(bis);
				}

				for (i = 0; i < challengeData_.Length; i++)
				{
					// Existing challengeData_ objects are filled in place with the flag false; the
					// array length, not the stream, decides how many are read.
					challengeData_[i].Deserialize(bis, false);
				}

				// エリアの新着フラグ
				for (i = 0; i < GameForm.areaNew_.Length; i++)
				{
					GameForm.areaNew_[i] = bririlin.unity.util.StreamUtil.ReadByte(bis);
				}
				//マップ上の建設、改造ボタン、建設、改造リストの新着フラグ
				for (i = 0; i < GameForm.buildCategoryNew_.Length; i++)
				{
					GameForm.buildCategoryNew_[i] = bririlin.unity.util.StreamUtil.ReadShort(bis);
				}
				//
				// チップ新着フラグ、解放数値
				//
				for (i = 0; i < GameForm.chipNewFlag_.Length; i++)
				{
					// chipNewFlag_ drives the loop and each index reads one boolean then one
					// short, so chipUnlockCount_ must be at least as long as chipNewFlag_.
					GameForm.chipNewFlag_[i] = bririlin.unity.util.StreamUtil.ReadBoolean(bis);
					GameForm.chipUnlockCount_[i] = bririlin.unity.util.StreamUtil.ReadShort(bis);
				}
				//現在存在するエリアのproductId
				GameForm.nowExistAreaProductId_.RemoveAllElements();
				int productIdLen = bririlin.unity.util.StreamUtil.ReadInt(bis);
				for (i = 0; i < productIdLen; i++)
				{
					int productId = bririlin.unity.util.StreamUtil.ReadInt(bis);
					GameForm.nowExistAreaProductId_.AddElement(productId);
				}
				//期待エリア入場料金
				GameForm.entranceFee_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				//うさぎお見えOKフラグ
				GameForm.rabbitCome_ = bririlin.unity.util.StreamUtil.ReadByte(bis);
				//オーラが終了すると出現するフラグ
				GameForm.exeAura_ = bririlin.unity.util.StreamUtil.ReadByte(bis);
				//ナツメの花が咲かないフラグ
				GameForm.kaerenai_ = bririlin.unity.util.StreamUtil.ReadBoolean(bis);
				//総発掘回数
				GameForm.digFlowerCount_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				GameForm.animalOkMass_.RemoveAllElements();
				int okMassLen = bririlin.unity.util.StreamUtil.ReadInt(bis);
				for (i = 0; i < okMassLen; i++)
				{
					// Each entry has GameForm.ANIMAL_OK_ALL ints, after an int count of entries.
					int[] okMass = new int[GameForm.ANIMAL_OK_ALL];
					for (j = 0; j < GameForm.ANIMAL_OK_ALL; j++)
					{
						okMass[j] = bririlin.unity.util.StreamUtil.ReadInt(bis);
					}
					GameForm.animalOkMass_.AddElement(okMass);
				}
				//ブロックによってアイテムが取れないフラグ
				for (i = 0; i < GameForm.digBlockDontGetItem_.Length; i++)
				{
					// The inner length is taken from row 0 for every row, so these reads assume
					// every row is as long as the first; bandPermitFlag_ below works the same way.
					for (j = 0; j < GameForm.digBlockDontGetItem_[0].Length; j++)
					{
						GameForm.digBlockDontGetItem_[i][j] = bririlin.unity.util.StreamUtil.ReadByte(bis);
					}
				}
				//ばんだなコン用許可フラグ
				for (i = 0; i < GameForm.bandPermitFlag_.Length; i++)
				{
					for (j = 0; j < GameForm.bandPermitFlag_[0].Length; j++)
					{
						GameForm.bandPermitFlag_[i][j] = bririlin.unity.util.StreamUtil.ReadShort(bis);
					}
				}
				//コンクール、チャレンジ達成数
				GameForm.coucourWinCount_ = bririlin.unity.util.StreamUtil.ReadShort(bis);
				// This is GameForm's own counter, read as a short, separate from the int
				// challengeClearCount_ of this AppData restored earlier.
				GameForm.challengeClearCount_ = bririlin.unity.util.StreamUtil.ReadShort(bis);
				//年での採算用大項目（報酬）
				GameForm.yearIncome_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				GameForm.yearUpkeep_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				//現在のコンクールレベル
				GameForm.nowConcourLv_ = bririlin.unity.util.StreamUtil.ReadByte(bis);
				//道具ｆの管理
				for (i = 0; i < 5; i++)
				{
					// Exactly five dig-tool flags are read, then the selected tool index and the
					// fever values.
					GameForm.enableDigTool_[i] = bririlin.unity.util.StreamUtil.ReadBoolean(bis);
				}
				GameForm.nowSelectDigTool_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				GameForm.feverPoint_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				GameForm.feverCount_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				GameForm.feverTime_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				GameForm.nowFever_ = bririlin.unity.util.StreamUtil.ReadBoolean(bis);
				GameForm.dontChallenge_ = bririlin.unity.util.StreamUtil.ReadBoolean(bis);
				GameForm.dontConcour_ = bririlin.unity.util.StreamUtil.ReadBoolean(bis);
				GameForm.dontChallengeCount_ = bririlin.unity.util.StreamUtil.ReadShort(bis);
				GameForm.dontConcourCount_ = bririlin.unity.util.StreamUtil.ReadShort(bis);
				GameForm.contestClearCount_ = bririlin.unity.util.StreamUtil.ReadShort(bis);
				GameForm.digBlockCount_ = bririlin.unity.util.StreamUtil.ReadInt(bis);
				//エンディングイベント終了フラグ
				for (i = 0; i < GameForm.endEvent_.Length; i++)
				{
					GameForm.endEvent_[i] = bririlin.unity.util.StreamUtil.ReadBoolean(bis);
				}
				//eventで使用する変数
				for (i = 0; i < GameForm.saveDataEx_.Length; i++)
				{
					// saveDataEx_ is read to its own length; the copies below need it to have at
					// least 13 entries.
					GameForm.saveDataEx_[i] = bririlin.unity.util.StreamUtil.ReadInt(bis);
				}
				//グローバル変数の移し替え
				GameForm.allAwardResult_[0]			= GameForm.saveDataEx_[0];
				GameForm.allAwardResult_[1]			= GameForm.saveDataEx_[1];
				GameForm.allAwardResult_[2]			= GameForm.saveDataEx_[2];
				GameForm.allAwardResult_[3]			= GameForm.saveDataEx_[3];
				GameForm.allAwardResult_[4]			= GameForm.saveDataEx_[4];
				GameForm.allAwardResult_[5]			= GameForm.saveDataEx_[5];
				GameForm.allAwardResult_[6]			= GameForm.saveDataEx_[6];
				GameForm.allAwardResult_[7]			= GameForm.saveDataEx_[7];
				GameForm.allAwardResult_[8]			= GameForm.saveDataEx_[8];
				GameForm.allAwardResult_[9]			= GameForm.saveDataEx_[9];
				GameForm.monthVisitor_			= GameForm.saveDataEx_[11];
				GameForm.nowPlayRound_			= GameForm.saveDataEx_[12];
				// DeserializeEffectAnimal continues on the same stream, so its data must come last
				// in bins[13], after everything read above.
				DeserializeEffectAnimal(bis);
				//
				// 連記ブロック情報	ダンジョンマップ情報
				//
				bis = new ByteArrayInputStream(save_.bins[1]);
				int bx, by, bz;
				data.Block allData;
				for (bx = 0; bx < 60; bx++)
				{
					for (by = 0; by < 60; by++)
					{
						for (bz = 0; bz < 6; bz++)
						{
							if (bririlin.unity.util.StreamUtil.ReadByte(bis) == 100)
							{
								GameForm.allBlock_[bx][by][bz] = null;
							}
							else
							{
								// A Block already in the slot is reused and overwritten; a new one
								// is created only when the slot is null.
								if (GameForm.allBlock_[bx][by][bz] == null)
								{
									GameForm.allBlock_[bx][by][bz] = new data.Block();
								}
								GameForm.allBlock_[bx][by][bz].Deserialize(bis);
								allData = GameForm.allBlock_[bx][by][bz];
								// The block gets its own grid indices, which are not part of its
								// stored data.
								allData.arrayX_ = bx;
								allData.arrayY_ = by;
								allData.arrayZ_ = bz;
							}
						}
					}
				}
				//
				// ブロック・サーチ
				//
				bis = new ByteArrayInputStream(save_.bins[12]);
				int dx, dy, dz;
				data.Block defBlock;
				for (dx = 0; dx < 60; dx++)
				{
					for (dy = 0; dy < 60; dy++)
					{
						for (dz = 0; dz < 6; dz++)
						{
							if (bririlin.unity.util.StreamUtil.ReadByte(bis) == 100)
							{
								form.GameForm.defAllBlock_[dx][dy][dz] = null;
							}
							else
							{
								if (form.GameForm.defAllBlock_[dx][dy][dz] == null)
								{
									GameForm.defAllBlock_[dx][dy][dz] = new data.Block();
								}
								GameForm.defAllBlock_[dx][dy][dz].DeserializeBrief(bis);
								defBlock = GameForm.defAllBlock_[dx][dy][dz];
								defBlock.arrayX_ = dx;
								defBlock.arrayY_ = dy;
								defBlock.arrayZ_ = dz;
							}
						}
					}
				}


				// 季節変更
				int season;
				season = save_.ints[1];
				// The season comes from save_.ints[1], not from a byte stream, and is applied only
				// after both block grids are loaded.
				form.GameForm.SeasonChange(season);
				
				//
				// イベント生成エリア
				//
				bis = new ByteArrayInputStream(GetInstance().save_.bins[7]);
				len = bririlin.unity.util.StreamUtil.ReadInt(bis);
				data.EventArea eventAreaData;
				for (i = 0; i < len; i++)
				{
					eventAreaData = new data.EventArea();
					eventAreaData.Deserialize(bis);
					GameForm.allEventArea_.InsertElementAt(eventAreaData, i);
				}
				// event data
				RecordStore rstore = RecordStore.OpenRecordStore(1);
				byte[] eventRecord = rstore.ReadRecord(14);
				rstore.CloseRecordStore();

				String[] eventData1;
				JarInflater jarInflater = null;
				try
				{
					// Any exception while inflating the record or parsing event.txt is swallowed,
					// leaving eventData_ empty or filled up to the failing entry, and the load
					// continues.
					jarInflater = new JarInflater(eventRecord);
            
					eventData1 = StringUtil.LoadStringArray(jarInflater, "event.txt");
					GameForm.eventData_.RemoveAllElements();
					for (i = 0; i < eventData1.Length; i++)
					{
						data.FixEvent fixEventData = new data.FixEvent();
						// Each line of event.txt becomes one FixEvent in eventData_, so a line's
						// position is the index that saved event state is matched to below.
						fixEventData.DataLoad(eventData1[i]);
						GameForm.eventData_.AddElement(fixEventData);
					}
				}
				catch (Exception)
				{
				}
				
				bis = new ByteArrayInputStream(GetInstance().save_.bins[9]);
				len = bririlin.unity.util.StreamUtil.ReadInt(bis);
				// Saved event record i is paired with eventData_ element i through LoadAfterCopy,
				// so eventData_ must hold at least as many entries as the stored count; the new
				// FixEvent is not added to any list.
				for (i = 0; i < len; i++)
				{
					data.FixEvent fixEventData = new data.FixEvent();
					fixEventData.Deserialize(bis);
					fixEventData.LoadAfterCopy(GameForm.eventData_.ElementAt(i));
				}
				
				//
				// ツール
				//
				bis = new ByteArrayInputStream(GetInstance().save_.bins[6]);
				len = bririlin.unity.util.StreamUtil.ReadInt(bis);
				for (i = 0; i < len; i++)
				{
					// Each tool is appended and then fetched back by index i, which finds the new
					// element only because dangeonTools_ was emptied at the start; chips, humans
					// and animals below follow the same pattern.
					GameForm.dangeonTools_.AddElement(new data.DangeonTool());
					GameForm.dangeonTools_.ElementAt(i).Deserialize(bis);
				}
				
				
				//
				// チップ
				//
				bis = new ByteArrayInputStream(GetInstance().save_.bins[2]);
				len = bririlin.unity.util.StreamUtil.ReadInt(bis);
				for (i = 0; i < len; i++)
				{
					GameForm.allChips_.AddElement(new data.Chip());
					GameForm.allChips_.ElementAt(i).Deserialize(bis);
				}
				//
				// チャレンジ
				//
				bis = new ByteArrayInputStream(GetInstance().save_.bins[10]);
				// The loop body runs once: nowChallenge_ is filled in place with the flag true,
				// and the int-counted list of available challenges that follows is read into new
				// objects with false.
				for (i = 0; i < 1; i++)
				{
					GameForm.nowChallenge_.Deserialize(bis, true);
				}
				
				int len2 = bririlin.unity.util.StreamUtil.ReadInt(bis);
				for (i = 0; i < len2; i++)
				{
					Assets.Scripts.data.Challenge challengeData = new Assets.Scripts.data.Challenge();
					challengeData.Deserialize(bis, false);
					GameForm.nowAvailChallenge_.AddElement(challengeData);
				}
				//
				// 基礎情報のみの人
				//
				bis = new ByteArrayInputStream(GetInstance().save_.bins[4]);
				// The base-data humans in bins[4] are read with the flag true and the full humans
				// in bins[3] with false; both lists were emptied at the start.
				len = bririlin.unity.util.StreamUtil.ReadInt(bis);
				for (i = 0; i < len; i++)
				{
					GameForm.allHumansBaseData_.AddElement(new game.Human());
					GameForm.allHumansBaseData_.ElementAt(i).Deserialize(bis, true);
				}
				//
				// 人
				//
				bis = new ByteArrayInputStream(GetInstance().save_.bins[3]);
				len = bririlin.unity.util.StreamUtil.ReadInt(bis);
				for (i = 0; i < len; i++)
				{
					GameForm.allHumans_.AddElement(new game.Human());
					GameForm.allHumans_.ElementAt(i).Deserialize(bis, false);
				}
				
				
				//
				// 役職、乗り物
				//
				bis = new ByteArrayInputStream(GetInstance().save_.bins[11]);
				len = bririlin.unity.util.StreamUtil.ReadInt(bis);
				for (i = 0; i < len; i++)
				{
					// jobData_ elements are filled in place, so the stored count must not exceed
					// jobData_.Length.
					jobData_[i].Deserialize(bis);
				}
				//
				// 動物
				//
				bis = new ByteArrayInputStream(GetInstance().save_.bins[5]);
				len = bririlin.unity.util.StreamUtil.ReadInt(bis);
				for (i = 0; i < len; i++)
				{
					GameForm.allAnimal_.AddElement(new data.Animal());
					GameForm.allAnimal_.ElementAt(i).Deserialize(bis);
				}
				//
				// BBS
				//
				bis = new ByteArrayInputStream(GetInstance().save_.bins[8]);
				GameForm.bbsData_.RemoveAllElements();
				len = bririlin.unity.util.StreamUtil.ReadInt(bis);
				for (i = 0; i < len; i++)
				{
					// bbsData_ is cleared just before this loop, so these entries are
					// appended to an empty list in stored order.
					GameForm.bbsData_.AddElement(new Assets.Scripts.data.BBSData());
					GameForm.bbsData_.ElementAt(i).Deserialize(bis);
				}

				// Called only after every section, including the BBS data, has been read.
				GameForm.ResetOffscreenAll();
				
				// This closes the stream on bins[8], the last one bis refers to.
				bis.Close();
				
				
				
				// These rebuild steps run after all saved data is in place, so each can use the
				// restored grids, lists and counters.
				GameForm.CulcDepthTopKindMap();
				GameForm.MakeVariousMapAll();
				GameForm.UpdateHutiMap();
				GameForm.AllBlockBuryItem();
				GameForm.MakeTresureMap();
				GameForm.MakeExistChipList();
				GameForm.AdjustAllCompItemAmount();
				GameForm.InitUseFishPoint();
				GameForm.MakeDijkstraMap();
				GameForm.CheckAllHumanNotGetReward();
			}
			finally
			{
				// リソース開放.
				if (bis != null)
				{
					bis.Close();
				}
				bis = null;
				if (rs != null)
				{
					rs.CloseRecordStore();
				}
				rs = null;
			}
			// Reached only when the load succeeds: every raw section in save_.bins is replaced by
			// an empty array so the parsed bytes are not kept, while save_.ints and save_.strs
			// stay as loaded.
			for (int i = 0; i < save_.bins.Length; i++)
				save_.bins[i] = new byte[0];
		}
	}
}
