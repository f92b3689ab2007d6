/*
 * Writes the whole game state into one save slot in two phases. First, the slot's current record
 * is read from record store 0, parsed with a Property built from the defSave* values, and copied
 * to a backup record; any failure in that phase is swallowed. Then state from AppData and from
 * fields reached through form.GameForm and form.SubForm is streamed, section by section, into
 * separate byte arrays stored in save_.bins. After that, save_ is flattened and written to the
 * slot record and to a mirror record, the slot summary in sysSave_ is refreshed, and SaveSystem is
 * called. The order and width of every write is the file format, so a loader must read fields in
 * exactly this sequence.
 */
using System;
using Assets.Scripts.data;

namespace main
{
	public partial class AppData
	{
		/// <summary>
		/// auto selects the record family: false uses the manual records and true the auto ones,
		/// each offset by currentSaveSlot_. Example with currentSaveSlot_ = 1: manual gives slot
		/// record 2, backup 7 and mirror 12; auto gives 4, 9 and 14. The second phase has no catch,
		/// so its exceptions reach the caller after the finally block has closed the stream and the
		/// store.
		/// </summary>
		public void SaveGame(bool auto) {
			// Declared outside both try blocks so that each finally can close whichever store
			// instance is open. It is reset to null between the phases.
			bririlin.unity.io.RecordStore recordStoreClass = null;
			try
			{
				// First phase: keep a copy of what the slot held before it is overwritten further
				// down.
				recordStoreClass = bririlin.unity.io.RecordStore.OpenRecordStore(0);
				int recordId = ((!auto) ? 1 : 3) + currentSaveSlot_;
				byte[] data = recordStoreClass.ReadRecord(recordId);
				// loadSave is not used after Load. Only whether ReadRecord or Load throws matters:
				// if either throws, the backup write is skipped and the empty catch lets the save
				// go on.
				bririlin.unity.util.Property loadSave = new bririlin.unity.util.Property(defSaveP_, defSaveI_, defSaveL_, defSaveS_, defSaveB_);
				loadSave.Load(data);
				// Backup record: 6 + slot for manual saves, 8 + slot for auto saves.
				int recordIdBack = ((!auto) ? 6 : 8) + currentSaveSlot_;
				recordStoreClass.WriteRecord(recordIdBack, data);
			}
			catch (Exception)
			{
			}
			finally
			{
				if (recordStoreClass != null)
				{
					recordStoreClass.CloseRecordStore();
				}
				// Cleared so the second phase starts without a stale store; it opens its own store
				// just before writing.
				recordStoreClass = null;
			}
			// From here on there is no catch. An exception anywhere below aborts the save without
			// writing any record.
			java.io.ByteArrayOutputStream bo = null;
			try
			{
				// saveLine_ is zeroed here and set to 31 only after both record writes succeed. If
				// anything throws in between, it stays 0.
				save_.ints[4] = 0;
				saveLine_ = 0;
				// Section for save_.bins[0]. Here data names something other than the byte[] local
				// of the first phase, which is scoped to that try block.
				bo = new java.io.ByteArrayOutputStream();
				// The values are taken through Get() on the secure wrappers and written as longs.
				bririlin.unity.util.StreamUtil.WriteLong(bo, secureMoney_.Get());
				bririlin.unity.util.StreamUtil.WriteLong(bo, secureUserCount_.Get());
				int i;
				for (i = 0; i < data.Block.KIND_ALL; i++)
				{
					// Each count is narrowed to short, so values outside -32768..32767 wrap: 40000
					// is stored as -25536. The same wrapping applies to every (short) cast below,
					// and a (byte) cast turns 300 into 44.
					bririlin.unity.util.StreamUtil.WriteShort(bo, (short)form.GameForm.haveBlockAll_[i]);
				}
				for (i = 0; i < data.Chip.KIND_CHIP_ALL; i++)
				{
					bririlin.unity.util.StreamUtil.WriteShort(bo, (short)form.GameForm.haveChipAll_[i]);
				}
				for (i = 0; i < data.Block.KIND_ALL; i++)
				{
					bririlin.unity.util.StreamUtil.WriteShort(bo, (short)form.GameForm.blockLvAll_[i]);
				}
				for (i = 0; i < data.Block.KIND_ALL; i++)
				{
					bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.blockExpAll_[i]);
				}
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.wanpakuMedal_);
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.digPoint_);
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.totalChipProductId_);
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.karugamoParentAmount_);
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.totalAnimalProductId_);
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.totalDangeonToolProductId_);
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.totalEventAreaProductId_);
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.totalHumanProductId_);
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.totalBbsDataProductId_);
				// Each chip entry writes its own layout. No count is written first, so a reader
				// must already know chipData_.Length.
				for (i = 0; i < chipData_.Length; i++)
				{
					chipData_[i].Serialize(bo);
				}
				bririlin.unity.util.StreamUtil.WriteByte(bo, (byte)form.GameForm.allCloud_);
				bririlin.unity.util.StreamUtil.WriteByte(bo, (byte)form.GameForm.allEgg_);
				bririlin.unity.util.StreamUtil.WriteShort(bo, (short)form.GameForm.haveWaterAmount_);
				// The grid size of 60 is fixed rather than taken from the array. canSetChip_ must
				// have at least 60 rows of 60 entries, or an IndexOutOfRangeException aborts the
				// save. Rows are written outer and columns inner.
				for (i = 0; i < 60; i++)
				{
					for (int j = 0; j < 60; j++)
					{
						bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.canSetChip_[i][j]);
					}
				}
				for (i = 0; i < data.Item.ITEM_ALL; i++)
				{
					bririlin.unity.util.StreamUtil.WriteShort(bo, (short)form.GameForm.haveItemAll_[i]);
				}
				for (i = 0; i < CompItem.COMPITEM_ALL; i++)
				{
					bririlin.unity.util.StreamUtil.WriteShort(bo, (short)form.GameForm.haveCompItemAll_[i]);
				}
				for (i = 0; i < Area.AREA_ALL; i++)
				{
					bririlin.unity.util.StreamUtil.WriteByte(bo, (byte)form.GameForm.haveAreaAll_[i]);
				}
				bririlin.unity.util.StreamUtil.WriteShort(bo, (short)form.GameForm.generateEggPoint_);
				bririlin.unity.util.StreamUtil.WriteShort(bo, (short)gouseiLv_);
				bririlin.unity.util.StreamUtil.WriteShort(bo, (short)gouseiExp_);
				bririlin.unity.util.StreamUtil.WriteByte(bo, (byte)form.GameForm.nowSouhyouType_);
				// Fixed counts here too: three levels, then a 3×4 block of ints written row by
				// row.
				for (i = 0; i < 3; i++)
				{
					bririlin.unity.util.StreamUtil.WriteShort(bo, (short)form.GameForm.challengeLevel_[i]);
				}
				for (i = 0; i < 3; i++)
				{
					for (int j = 0; j < 4; j++)
					{
						bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.chNeedExpRest_[i][j]);
					}
				}
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.nowAddSportAll_);
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.nowAddNatureAll_);
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.nowAddFunAll_);
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.nowAddComfortAll_);
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.nowAddSportAllPerFrame_);
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.nowAddNatureAllPerFrame_);
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.nowAddFunAllPerFrame_);
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.nowAddComfortAllPerFrame_);
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.sportAll);
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.natureAll);
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.funAll);
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.comfortAll);
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.drawSouhyouFrame_);
				bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.souhyouLvUp_);
				// Loops bounded by a constant or by .Length write no length prefix. Resizing any
				// of these arrays changes the format, and older saves would then be read
				// misaligned.
				for (i = 0; i < Invest.INVEST_ALL; i++)
				{
					bririlin.unity.util.StreamUtil.WriteShort(bo, (short)form.GameForm.investAvailable_[i]);
				}
				for (i = 0; i < Research.RESEARCH_ALL; i++)
				{
					bririlin.unity.util.StreamUtil.WriteShort(bo, (short)form.GameForm.researchAvailable_[i]);
				}
				// 3600 ints, one per map cell, in row-major order.
				for (i = 0; i < 60; i++)
				{
					for (int j = 0; j < 60; j++)
					{
						bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.map_[i][j]);
					}
				}
				for (i = 0; i < Invest.INVEST_ALL; i++)
				{
					bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.newFlagInvest_[i]);
				}
				for (i = 0; i < Research.RESEARCH_ALL; i++)
				{
					bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.newFlagResearch_[i]);
				}
				// The length comes from the live array, so the number of flags written tracks
				// spotZukan_.Length.
				for(i = 0; i < form.GameForm.spotZukan_.Length; i++)
				{
					bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.spotZukan_[i]);
				}
				// RESGAME_HUTI_00 is used only as a count. The four zukan arrays are interleaved
				// per index (plant, animal, item, play), so each needs at least that many entries.
				for (i = 0; i < RESGAME_HUTI_00; i++)
				{
					bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.zukanPlant_[i]);
					bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.zukanAnimal_[i]);
					bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.zukanItem_[i]);
					bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.zukanPlay_[i]);
				}
				bririlin.unity.util.StreamUtil.WriteInt(bo, challengeClearCount_);
				bririlin.unity.util.StreamUtil.WriteInt(bo, questClearCount_);
				bririlin.unity.util.StreamUtil.WriteInt(bo, laboClearCount_);
				bririlin.unity.util.StreamUtil.WriteInt(bo, investClearCount_);
				for (i = 0; i < form.GameForm.charaComerFlag_.Length; i++)
				{
					bririlin.unity.util.StreamUtil.WriteByte(bo, (byte)form.GameForm.charaComerFlag_[i]);
				}
				for (i = 0; i < form.GameForm.allConcourLv_.Length; i++)
				{
					bririlin.unity.util.StreamUtil.WriteByte(bo, (byte)form.GameForm.allConcourLv_[i]);
				}
				// Only the first 3 entries of flagList_ and the first 13 of enableEventList_ are
				// saved.
				for (i = 0; i < 3; i++)
				{
					bririlin.unity.util.StreamUtil.WriteBoolean(bo, flagList_[i]);
				}
				for (i = 0; i < 13; i++)
				{
					bririlin.unity.util.StreamUtil.WriteBoolean(bo, enableEventList_[i]);
				}
				for (i = 0; i < form.GameForm.blueprintFlag_.Length; i++)
				{
					bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.blueprintFlag_[i]);
				}
				// A short count prefix comes first, then exactly 4 ints per entry. An entry
				// shorter than 4 throws; any values past index 3 are not saved.
				bririlin.unity.util.StreamUtil.WriteShort(bo, (short)form.GameForm.comeBandReserv_.Size());
				for (i = 0; i < form.GameForm.comeBandReserv_.Size(); i++)
				{
					int[] reserve = form.GameForm.comeBandReserv_.ElementAt(i);
					for (int j = 0; j < 4; j++)
					{
						bririlin.unity.util.StreamUtil.WriteInt(bo, reserve[j]);
					}
				}
				// 60×60×11 = 39600 shorts, with the 11 values of each cell kept together.
				for (i = 0; i < 60; i++)
				{
					for (int j = 0; j < 60; j++)
					{
						for (int k = 0; k < 11; k++)
						{
							bririlin.unity.util.StreamUtil.WriteShort(bo, (short)form.GameForm.mapBaseEff_[i][j][k]);
						}
					}
				}
				for (i = 0; i < form.GameForm.discoverBlockList_.Length; i++)
				{
					bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.discoverBlockList_[i]);
				}
				for (i = 0; i < form.GameForm.discoverChipList_.Length; i++)
				{
					bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.discoverChipList_[i]);
				}
				for (i = 0; i < form.GameForm.lockChipList_.Length; i++)
				{
					bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.lockChipList_[i]);
				}
				for (i = 0; i < form.GameForm.discoverAreaList_.Length; i++)
				{
					bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.discoverAreaList_[i]);
				}
				for (i = 0; i < form.GameForm.lockAreaList_.Length; i++)
				{
					bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.lockAreaList_[i]);
				}
				for (i = 0; i < form.GameForm.nowHumanExist_.Length; i++)
				{
					bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.nowHumanExist_[i]);
				}
				for (i = 0; i < form.GameForm.discoverJobList_.Length; i++)
				{
					bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.discoverJobList_[i]);
				}
				for (i = 0; i < form.GameForm.summonOKAnimalList_.Length; i++)
				{
					bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.summonOKAnimalList_[i]);
				}
				for (i = 0; i < form.GameForm.discoverVehicleList_.Length; i++)
				{
					bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.discoverVehicleList_[i]);
				}
				// expandAmount_ is stored in a single byte.
				bririlin.unity.util.StreamUtil.WriteByte(bo, (byte)form.GameForm.expandAmount_);
				for (i = 0; i < form.GameForm.jobVehicleExp_.Length; i++)
				{
					bririlin.unity.util.StreamUtil.WriteShort(bo, (short)form.GameForm.jobVehicleExp_[i]);
				}
				for (i = 0; i < form.GameForm.enableSyaberu_.Length; i++)
				{
					bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.enableSyaberu_[i]);
				}
				for (i = 0; i < form.GameForm.enableRod_.Length; i++)
				{
					bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.enableRod_[i]);
				}
				bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.enableGather_);
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.monthSatisfy_);
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.monthHeal_);
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.monthIncome_);
				for (i = 0; i < form.GameForm.menuEnableFlag_.Length; i++)
				{
					bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.menuEnableFlag_[i]);
				}
				for (i = 0; i < form.GameForm.ExEventFlag_.Length; i++)
				{
					bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.ExEventFlag_[i]);
				}
				// Camera position and scale are stored as ints.
				bririlin.unity.util.StreamUtil.WriteInt(bo, (int)form.GameForm.camX_);
				bririlin.unity.util.StreamUtil.WriteInt(bo, (int)form.GameForm.camY_);
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.scale_);
				for (i = 0; i < form.GameForm.haveRoad_.Length; i++)
				{
					bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.haveRoad_[i]);
				}
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.passBoost_);
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.RESTRICT_AREA_X);
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.RESTRICT_AREA_Y);
				// The count is a short, and each entry carries its own short length before its
				// ints because entries can differ in size. For example, an entry {5, 7} writes 2,
				// then 5, then 7.
				bririlin.unity.util.StreamUtil.WriteShort(bo, (short)form.SubForm.tConcSelectVec_.Size());
				for (i = 0; i < form.SubForm.tConcSelectVec_.Size(); i++)
				{
					int[] ints = form.SubForm.tConcSelectVec_.ElementAt(i);
					bririlin.unity.util.StreamUtil.WriteShort(bo, (short)ints.Length);
					for(int j = 0; j < ints.Length; j++)
					{
						bririlin.unity.util.StreamUtil.WriteInt(bo, ints[j]);
					}
				}
				// bins[0] is complete. The bins index does not follow write order: the sections
				// fill 0, 13, 1, 12, 7, 9, 6, 2, 10, 4, 3, 11 and 5, and finally 8.
				save_.bins[0] = bo.ToByteArray();
				bo.Close();
				bo = new java.io.ByteArrayOutputStream();
				// Section for save_.bins[13]: scores, chip amounts, per-cell area data, area lists
				// and the extra ints.
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.souhyouRankHighScore_);
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.souhyouHighScoreSatisfy_);
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.souhyouHighScoreHeal_);
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.souhyouHighScoreIncome_);
				for(i = 0; i < data.Chip.KIND_CHIP_ALL; i++)
				{
					bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.existChipAmount_[i]);
				}
				bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.enableComerFlag_);
				// Unlike bins[0], this section is cell-major. Each of the 3600 cells writes all of
				// its values together: two booleans, two bytes, four shorts, an int, a boolean and
				// two shorts.
				for(i = 0; i < 60; i++)
				{
					for(int j = 0; j < 60; j++)
					{
						bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.gatherMap_[i][j]);
						bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.openMap_[i][j]);
						bririlin.unity.util.StreamUtil.WriteByte(bo, (byte)form.GameForm.areaKind_[i][j]);
						bririlin.unity.util.StreamUtil.WriteByte(bo, (byte)form.GameForm.roadMap_[i][j]);
						for(int k = 0; k < 4; k++)
						{
							bririlin.unity.util.StreamUtil.WriteShort(bo, (short)form.GameForm.areaPopMap_[i][j][k]);
						}
						bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.areaProductIdMap_[i][j]);
						bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.keepOutArea_[i][j]);
						for(int k = 0; k < 2; k++)
						{
							bririlin.unity.util.StreamUtil.WriteShort(bo, (short)form.GameForm.woodMap_[i][j][k]);
						}
					}
				}
				// Variable-size lists get an int count prefix. Each entry then writes a fixed
				// number of values (2 here, 11 for allAreaParam_, 2 for areaAnimalAmount_, 3 for
				// areaStartPos_).
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.areaFishCount_.Size());
				for(i = 0; i < form.GameForm.areaFishCount_.Size(); i++)
				{
					for(int j = 0; j < 2; j++)
					{
						bririlin.unity.util.StreamUtil.WriteShort(bo, (short)form.GameForm.areaFishCount_.ElementAt(i)[j]);
					}
				}
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.areaProductId_);
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.allAreaParam_.Size());
				for(i = 0; i < form.GameForm.allAreaParam_.Size(); i++)
				{
					for(int j = 0; j < 11; j++)
					{
						bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.allAreaParam_.ElementAt(i)[j]);
					}
				}
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.areaAnimalAmount_.Size());
				for(i = 0; i < form.GameForm.areaAnimalAmount_.Size(); i++)
				{
					for(int j = 0; j < 2; j++)
					{
						bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.areaAnimalAmount_.ElementAt(i)[j]);
					}
				}
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.areaStartPos_.Size());
				for(i = 0; i < form.GameForm.areaStartPos_.Size(); i++)
				{
					for(int j = 0; j < 3; j++)
					{
						bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.areaStartPos_.ElementAt(i)[j]);
					}
				}
				bririlin.unity.util.StreamUtil.WriteShort(bo, (short)form.GameForm.areaAmountSum_);
				bririlin.unity.util.StreamUtil.WriteShort(bo, (short)form.GameForm.animalAmountSum_);
				// Both lists are written as bytes, so entries above 255 wrap.
				for(i = 0; i < form.GameForm.allAnimalAmountList_.Length; i++)
				{
					bririlin.unity.util.StreamUtil.WriteByte(bo, (byte)form.GameForm.allAnimalAmountList_[i]);
				}
				for(i = 0; i < form.GameForm.allAreaAmountList_.Length; i++)
				{
					bririlin.unity.util.StreamUtil.WriteByte(bo, (byte)form.GameForm.allAreaAmountList_[i]);
				}
				// RESCOM_SEB_AREA_INFO_FRAME is used only as a count. contestNew_ and
				// challengeNew_ are written alternately per index.
				for(i = 0; i < RESCOM_SEB_AREA_INFO_FRAME; i++)
				{
					bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.contestNew_[i]);
					bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.challengeNew_[i]);
				}
				// As with chipData_, challenge entries are written without a count.
				for(i = 0; i < challengeData_.Length; i++)
				{
					challengeData_[i].Serialize(bo);
				}
				for(i = 0; i < form.GameForm.areaNew_.Length; i++)
				{
					bririlin.unity.util.StreamUtil.WriteByte(bo, (byte)form.GameForm.areaNew_[i]);
				}
				for(i = 0; i < form.GameForm.buildCategoryNew_.Length; i++)
				{
					bririlin.unity.util.StreamUtil.WriteShort(bo, (short)form.GameForm.buildCategoryNew_[i]);
				}	
				// chipNewFlag_.Length also bounds chipUnlockCount_, so that array must be at least
				// as long. The flag and count for each index are written together.
				for(i = 0; i < form.GameForm.chipNewFlag_.Length; i++)
				{
					bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.chipNewFlag_[i]);
					bririlin.unity.util.StreamUtil.WriteShort(bo, (short)form.GameForm.chipUnlockCount_[i]);
				}
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.nowExistAreaProductId_.Size());
				for(i = 0; i < form.GameForm.nowExistAreaProductId_.Size(); i++)
				{
					bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.nowExistAreaProductId_.ElementAt(i));
				}
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.entranceFee_);
				bririlin.unity.util.StreamUtil.WriteByte(bo, (byte)form.GameForm.rabbitCome_);
				bririlin.unity.util.StreamUtil.WriteByte(bo, (byte)form.GameForm.exeAura_);
				bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.kaerenai_);
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.digFlowerCount_);
				// Each entry writes ANIMAL_OK_ALL ints. The entry count comes first as an int.
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.animalOkMass_.Size());
				for(i = 0; i < form.GameForm.animalOkMass_.Size(); i++)
				{
					for(int j = 0; j < form.GameForm.ANIMAL_OK_ALL; j++)
					{
						bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.animalOkMass_.ElementAt(i)[j]);
					}
				}
				for(i = 0; i < form.GameForm.digBlockDontGetItem_.Length; i++)
				{
					// The inner bound is taken from row 0 for every row. A shorter later row
					// throws, and extra entries in a longer row are not saved.
					for(int j = 0; j < form.GameForm.digBlockDontGetItem_[0].Length; j++)
					{
						bririlin.unity.util.StreamUtil.WriteByte(bo, (byte)form.GameForm.digBlockDontGetItem_[i][j]);
					}
				}
				for(i = 0; i < form.GameForm.bandPermitFlag_.Length; i++)
				{
					for(int j = 0; j < form.GameForm.bandPermitFlag_[0].Length; j++)
					{
						bririlin.unity.util.StreamUtil.WriteShort(bo, (short)form.GameForm.bandPermitFlag_[i][j]);
					}
				}
				bririlin.unity.util.StreamUtil.WriteShort(bo, (short)form.GameForm.coucourWinCount_);
				bririlin.unity.util.StreamUtil.WriteShort(bo, (short)form.GameForm.challengeClearCount_);
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.yearIncome_);
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.yearUpkeep_);
				bririlin.unity.util.StreamUtil.WriteByte(bo, (byte)form.GameForm.nowConcourLv_);
				for(i = 0; i < 5; i++)
				{
					bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.enableDigTool_[i]);
				}
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.nowSelectDigTool_);
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.feverPoint_);
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.feverCount_);
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.feverTime_);
				bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.nowFever_);
				bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.dontChallenge_);
				bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.dontConcour_);
				bririlin.unity.util.StreamUtil.WriteShort(bo, (short)form.GameForm.dontChallengeCount_);
				bririlin.unity.util.StreamUtil.WriteShort(bo, (short)form.GameForm.dontConcourCount_);
				bririlin.unity.util.StreamUtil.WriteShort(bo, (short)form.GameForm.contestClearCount_);
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.digBlockCount_);
				for(i = 0; i < form.GameForm.endEvent_.Length; i++)
				{
					bririlin.unity.util.StreamUtil.WriteBoolean(bo, form.GameForm.endEvent_[i]);
				}
				// saveDataEx_ carries loose ints: slots 0–9 are copied from allAwardResult_, slot
				// 11 from monthVisitor_ and slot 12 from nowPlayRound_. Slot 10 and any slot past
				// 12 are written with whatever they already hold.
				form.GameForm.saveDataEx_[0] = form.GameForm.allAwardResult_[0];
				form.GameForm.saveDataEx_[1] = form.GameForm.allAwardResult_[1];
				form.GameForm.saveDataEx_[2] = form.GameForm.allAwardResult_[2];
				form.GameForm.saveDataEx_[3] = form.GameForm.allAwardResult_[3];
				form.GameForm.saveDataEx_[4] = form.GameForm.allAwardResult_[4];
				form.GameForm.saveDataEx_[5] = form.GameForm.allAwardResult_[5];
				form.GameForm.saveDataEx_[6] = form.GameForm.allAwardResult_[6];
				form.GameForm.saveDataEx_[7] = form.GameForm.allAwardResult_[7];
				form.GameForm.saveDataEx_[8] = form.GameForm.allAwardResult_[8];
				form.GameForm.saveDataEx_[9] = form.GameForm.allAwardResult_[9];
				form.GameForm.saveDataEx_[11] = form.GameForm.monthVisitor_;
				form.GameForm.saveDataEx_[12] = form.GameForm.nowPlayRound_;
				// The whole array is written, so its length fixes how many ints this part
				// occupies.
				for(i = 0; i < form.GameForm.saveDataEx_.Length; i++)
				{
					bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.saveDataEx_[i]);
				}
				// SerializeEffectAnimal appends to the same stream, so its output forms the tail
				// of bins[13].
				this.SerializeEffectAnimal(bo);
				save_.bins[13] = bo.ToByteArray();
				bo.Close();
				bo = new java.io.ByteArrayOutputStream();
				// Section for save_.bins[1]: a 60×60×6 block grid with one marker byte per slot.
				for(i = 0; i < 60; i++)
				{
					for(int j = 0; j < 60; j++)
					{
						for(int k = 0; k < 6; k++)
						{
							// An empty slot writes only the marker 100. A filled slot writes the
							// RESCOM_SEB_ICON_TOROFI marker followed by the block's own
							// serialization, so a reader decides from the marker whether block
							// data follows.
							if (form.GameForm.allBlock_[i][j][k] == null)
							{
								bririlin.unity.util.StreamUtil.WriteByte(bo, (sbyte)100);
							}
							else
							{
								bririlin.unity.util.StreamUtil.WriteByte(bo, (byte)RESCOM_SEB_ICON_TOROFI);
								form.GameForm.allBlock_[i][j][k].Serialize(bo);
							}
						}
					}
				}
				save_.bins[1] = bo.ToByteArray();
				bo.Close();
				bo = new java.io.ByteArrayOutputStream();
				for(i = 0; i < 60; i++)
				{
					for(int j = 0; j < 60; j++)
					{
						for (int k = 0; k < 6; k++)
						{
							// Same marker scheme for defAllBlock_ into bins[12]. Here
							// SerializeBrief is used instead of Serialize, so the per-block layout
							// differs from bins[1].
							if (form.GameForm.defAllBlock_[i][j][k] == null)
							{
								bririlin.unity.util.StreamUtil.WriteByte(bo, (sbyte)100);
							}
							else
							{
								bririlin.unity.util.StreamUtil.WriteByte(bo, (byte)RESCOM_SEB_ICON_TOROFI);
								form.GameForm.defAllBlock_[i][j][k].SerializeBrief(bo);
							}
						}
					}
				}
				save_.bins[12] = bo.ToByteArray();
				bo.Close();
				bo = new java.io.ByteArrayOutputStream();
				// Each object list from here on goes into its own bin, as an int count followed by
				// each element's Serialize output.
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.allEventArea_.Size());
				for(i = 0; i < form.GameForm.allEventArea_.Size(); i++)
				{
					form.GameForm.allEventArea_.ElementAt(i).Serialize(bo);
				}
				save_.bins[7] = bo.ToByteArray();
				bo.Close();
				bo = new java.io.ByteArrayOutputStream();
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.eventData_.Size());
				for(i = 0; i < form.GameForm.eventData_.Size(); i++)
				{
					form.GameForm.eventData_.ElementAt(i).Serialize(bo);
				}
				save_.bins[9] = bo.ToByteArray();
				bo.Close();
				bo = new java.io.ByteArrayOutputStream();
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.dangeonTools_.Size());
				for(i = 0; i < form.GameForm.dangeonTools_.Size(); i++)
				{
					form.GameForm.dangeonTools_.ElementAt(i).Serialize(bo);
				}
				save_.bins[6] = bo.ToByteArray();
				bo.Close();
				bo = new java.io.ByteArrayOutputStream();
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.allChips_.Size());
				for (i = 0; i < form.GameForm.allChips_.Size(); i++)
				{
					form.GameForm.allChips_.ElementAt(i).Serialize(bo);
				}
				save_.bins[2] = bo.ToByteArray();
				bo.Close();
				bo = new java.io.ByteArrayOutputStream();
				// This loop runs exactly once, so nowChallenge_ is written with no count. It is
				// dereferenced, so a null here throws and aborts the save.
				for(i = 0; i < 1; i++)
				{
					form.GameForm.nowChallenge_.Serialize(bo);
				}
				// The available-challenge list follows in the same bin (10), with its own int
				// count.
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.nowAvailChallenge_.Size());
				for(i = 0; i < form.GameForm.nowAvailChallenge_.Size(); i++)
				{
					form.GameForm.nowAvailChallenge_.ElementAt(i).Serialize(bo);
				}
				save_.bins[10] = bo.ToByteArray();
				bo.Close();
				bo = new java.io.ByteArrayOutputStream();
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.allHumansBaseData_.Size());
				for(i = 0; i < form.GameForm.allHumansBaseData_.Size(); i++)
				{
					// Base human data calls Serialize with true, and the live humans at 549 call
					// it with false. The two bins (4 and 3) therefore come from different calls of
					// the same method.
					form.GameForm.allHumansBaseData_.ElementAt(i).Serialize(bo, true);
				}
				save_.bins[4] = bo.ToByteArray();
				bo.Close();
				bo = new java.io.ByteArrayOutputStream();
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.allHumans_.Size());
				for (i = 0; i < form.GameForm.allHumans_.Size(); i++)
				{
					form.GameForm.allHumans_.ElementAt(i).Serialize(bo, false);
				}
				save_.bins[3] = bo.ToByteArray();
				bo.Close();
				bo = new java.io.ByteArrayOutputStream();
				// Unlike chipData_ and challengeData_, jobData_ is written with an int count
				// prefix.
				bririlin.unity.util.StreamUtil.WriteInt(bo, jobData_.Length);
				for(i = 0; i < jobData_.Length; i++)
				{
					jobData_[i].Serialize(bo);
				}
				save_.bins[11] = bo.ToByteArray();
				bo.Close();
				bo = new java.io.ByteArrayOutputStream();
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.allAnimal_.Size());
				for (i = 0; i < form.GameForm.allAnimal_.Size(); i++)
				{
					form.GameForm.allAnimal_.ElementAt(i).Serialize(bo);
				}
				save_.bins[5] = bo.ToByteArray();
				bo.Close();
				bo = new java.io.ByteArrayOutputStream();
				bririlin.unity.util.StreamUtil.WriteInt(bo, form.GameForm.bbsData_.Size());
				for(i = 0; i < form.GameForm.bbsData_.Size(); i++)
				{
					form.GameForm.bbsData_.ElementAt(i).Serialize(bo);
				}
				save_.bins[8] = bo.ToByteArray();
				bo.Close();
				// The flattened save_ includes every bin filled above. The same bytes go to the
				// slot record and to its mirror.
				byte[] saveBytes = save_.ToByteArray();
				// A new store instance is opened here. The finally block closes it even if a write
				// throws.
				recordStoreClass = bririlin.unity.io.RecordStore.OpenRecordStore(0);
				recordStoreClass.WriteRecord((!auto ? 1 : 3) + currentSaveSlot_, saveBytes);
				// Mirror record: 11 + slot for manual saves, 13 + slot for auto saves.
				int recordId = ((!auto) ? 11 : 13) + currentSaveSlot_;
				recordStoreClass.WriteRecord(recordId, saveBytes);
				// Set only once both writes have returned.
				saveLine_ = 31;
				// Packs three ints as decimal digit pairs: ints 2, 5 and 14 give 2*10000 + 5*100 +
				// 14 = 20514. The packing only stays unambiguous while ints[1] and ints[2] are
				// below 100.
				int value = save_.ints[0] * 100 * 100 + save_.ints[1] * 100 + save_.ints[2];
				string money = java.lang.JString.ValueOf(secureMoney_.Get());
				string name = save_.strs[0];
				// Slot summary in sysSave_: the packed value goes to ints at 6 or 8 + slot. The
				// money text goes to strs at 2 or 6 + slot, and the save's first string goes to
				// strs at 4 or 8 + slot.
				sysSave_.ints[((!auto) ? 6 : 8) + currentSaveSlot_] = value;
				sysSave_.strs[((!auto) ? 2 : 6) + currentSaveSlot_] = money;
				sysSave_.strs[((!auto) ? 4 : 8) + currentSaveSlot_] = name;
				this.SaveSystem();
				// Optional extra export of the flattened save, gated by GameDefines.ISSaveOut.
				if (GameDefines.ISSaveOut)
				{
					Assets.Scripts.data.MonkeyData.SaveDataToAndroidExternDir(this.save_.ToByteArray());
				}
				if (bririlin.common.cfg.Config.PRINT)
				{
					// The size is computed only when printing is on. For example, 5000 bytes gives
					// 5000/1024 = 4 and 904*100/1024 = 88, logged as "4.88kb".
					int length = this.save_.ToByteArray().Length;
					if (bririlin.common.cfg.Config.PRINT)
					{
						bririlin.unity.util.Log.Info(" save:" + length + "byte (" + length / 1024 + "." + length % 1024 * 100 / 1024 + "kb)");
					}
				}
			}
			finally
			{
				if (bo != null)
				{
					// On the normal path bo has already been closed after bins[8]. This close
					// matters when an exception leaves a section's stream open.
					bo.Close();
				}
				bo = null;
				if (recordStoreClass != null)
				{
					// Closes the store from the second phase, whether the writes succeeded or
					// threw.
					recordStoreClass.CloseRecordStore();
				}
				recordStoreClass = null;
			}
		}
	}
}
