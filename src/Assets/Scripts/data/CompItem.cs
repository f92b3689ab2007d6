/*
 * Holds one composable item's catalogue row and answers lookups about the whole item table. Rows
 * arrive as tab-separated text through Load, while the id constructor copies an entry already
 * loaded into main.AppData. The static getters read main.AppData.compItemData_ by id.
 * GetCompositionEstimateList rebuilds the shared static estList with the ids the player owns or
 * has every required item for. GetCompositionEstimateListAmount only counts that list, so it
 * reflects the most recent rebuild.
 */
using System;
using Assets.Scripts.data;
using data;
using bririlin.unity.ui;
using bririlin.unity.util;
using form;
using java.lang;

namespace Assets.Scripts.data
{
	public class CompItem : BaseData
	{
		/// <summary>
		/// Number of item ids that GetCompositionEstimateList walks, from 0 up to this value minus
		/// one.
		/// </summary>
		public static int COMPITEM_ALL;
		/// <summary>
		/// Kind codes numbered 0 through 35 without gaps.
		/// </summary>
		public const int KIND_BOMB_S = 0;
		public const int KIND_BOMB_M = 1;
		public const int KIND_BOMB_RARE_S = 2;
		public const int KIND_BOMB_RARE_M = 3;
		public const int KIND_CUSTOMER_SATIS_S = 4;
		public const int KIND_CUSTOMER_SATIS_M = 5;
		public const int KIND_ANIAML_SATIS = 6;
		public const int KIND_INVEST_MINUS = 7;
		public const int KIND_INDEX_UP_S = 8;
		public const int KIND_INDEX_UP_M = 9;
		public const int KIND_AURA_UP_S = 10;
		public const int KIND_AURA_UP_M = 11;
		public const int KIND_CHIP_QUA_UP_S = 12;
		public const int KIND_CHIP_QUA_UP_M = 13;
		public const int KIND_DISCOVER_UP_S = 14;
		public const int KIND_DISCOVER_UP_M = 15;
		public const int KIND_CUS_SPORT_UP_S = 16;
		public const int KIND_CUS_CHARM_UP_S = 17;
		public const int KIND_CUS_LOVE_UP_S = 18;
		public const int KIND_CUS_CHARISMA_UP_S = 19;
		public const int KIND_CUS_SPORT_UP_M = 20;
		public const int KIND_CUS_CHARM_UP_M = 21;
		public const int KIND_CUS_LOVE_UP_M = 22;
		public const int KIND_CUS_CHARISMA_UP_M = 23;
		public const int KIND_CUS_STAMINA_UP_S = 24;
		public const int KIND_CUS_STAMINA_UP_M = 25;
		public const int KIND_CUS_STAMINA_UP_L = 26;
		public const int KIND_FEVER_UP_S = 27;
		public const int KIND_FEVER_UP_M = 28;
		public const int KIND_ENTRANCE_FEE_UP = 29;
		public const int KIND_SUZUME_UP = 30;
		public const int KIND_CHALLENGE_UP = 31;
		public const int KIND_CONCOUR_VOTE_UP = 32;
		public const int KIND_INHERIT_UP = 33;
		public const int KIND_DIG_POINT = 34;
		public const int KIND_MANZOKU_MEDAL = 35;
		public int id_;
		public string name_;
		public int sebFrameId_;
		public int rare_;
		public int buyLimit_;
		public int needItemKind_1;
		public int needItemAmount_1;
		public int needItemKind_2;
		public int needItemAmount_2;
		public int needItemKind_3;
		public int needItemAmount_3;
		public int effVal_;
		public string caption_;
		public int amount_;
		/// <summary>
		/// Shared result buffer for GetCompositionEstimateList. Filled ids are packed at the front
		/// and every unused slot holds -1, so it needs a slot for each id that can qualify.
		/// </summary>
		public static int[] estList;
		/// <summary>
		/// Reused six-slot buffer filled by GetNeedItemList as kind/amount pairs.
		/// </summary>
		public int[] needList_;

		public CompItem(int id)
		{
			this.needList_ = new int[6];
			// Looks up the loaded entry for id and copies its catalogue fields onto this new
			// object. amount_ is not copied, so it stays 0.
			CompItem source = main.AppData.GetTargetCompItem(id);
			source.Copy(this);
		}

		public CompItem(int id, string src)
		{
			this.needList_ = new int[6];
			this.id_ = 0;
			this.name_ = string.Empty;
			this.Load(src);
		}

		/// <summary>
		/// Copies this item's catalogue fields into cItem, leaving cItem's amount_ and needList_ as
		/// they were.
		/// </summary>
		public void Copy(CompItem cItem)
		{
			cItem.id_ = this.id_;
			cItem.name_ = this.name_;
			cItem.sebFrameId_ = this.sebFrameId_;
			cItem.rare_ = this.rare_;
			cItem.buyLimit_ = this.buyLimit_;
			cItem.needItemKind_1 = this.needItemKind_1;
			cItem.needItemAmount_1 = this.needItemAmount_1;
			cItem.needItemKind_2 = this.needItemKind_2;
			cItem.needItemAmount_2 = this.needItemAmount_2;
			cItem.needItemKind_3 = this.needItemKind_3;
			cItem.needItemAmount_3 = this.needItemAmount_3;
			cItem.effVal_ = this.effVal_;
			cItem.caption_ = this.caption_;
		}

		/// <summary>
		/// Expects at least 13 tab-separated fields in this fixed order. A shorter row indexes past
		/// the end of fields and throws.
		/// </summary>
		public void Load(string src)
		{
			int index = 0;
			string[] fields = StringUtil.Split(src, "\t");
			this.id_ = JInteger.ParseInt(fields[index++]);
			this.name_ = fields[index++];
			this.sebFrameId_ = JInteger.ParseInt(fields[index++]);
			this.rare_ = JInteger.ParseInt(fields[index++]);
			this.buyLimit_ = JInteger.ParseInt(fields[index++]);
			this.needItemKind_1 = JInteger.ParseInt(fields[index++]);
			this.needItemAmount_1 = JInteger.ParseInt(fields[index++]);
			this.needItemKind_2 = JInteger.ParseInt(fields[index++]);
			this.needItemAmount_2 = JInteger.ParseInt(fields[index++]);
			this.needItemKind_3 = JInteger.ParseInt(fields[index++]);
			this.needItemAmount_3 = JInteger.ParseInt(fields[index++]);
			this.effVal_ = JInteger.ParseInt(fields[index++]);
			this.caption_ = fields[index++];
		}

		public static string GetName(int id)
		{
			string name = string.Empty;
			// id is used directly as an array index, so an out-of-range id throws. The same holds
			// for GetBuyLimit and GetRare.
			name = main.AppData.compItemData_[id].name_;
			return name;
		}

		public static int GetBuyLimit(int id)
		{
			int limit = 0;
			limit = main.AppData.compItemData_[id].buyLimit_;
			return limit;
		}

		public static int GetRare(int id)
		{
			int rare = 0;
			rare = main.AppData.compItemData_[id].rare_;
			return rare;
		}

		public static string GetCaption(int id)
		{
			// Any negative id, such as the -1 used for empty slots, gives an empty caption instead
			// of indexing the table.
			if (id < 0)
			{
				return string.Empty;
			}
			string caption = string.Empty;
			CompItem item = main.AppData.compItemData_[id];
			caption = item.caption_;
			// Puts effVal_ in place of the "<0>" token. For example, "Up by <0>" with effVal_ 5
			// becomes "Up by 5".
			caption = StringUtil.Replace(caption, "<0>", string.Empty + item.effVal_);
			return caption;
		}

		/// <summary>
		/// Returns the same needList_ array on every call, laid out as kind1, amount1, kind2,
		/// amount2, kind3, amount3. A later call overwrites what an earlier caller holds.
		/// </summary>
		public int[] GetNeedItemList()
		{
			this.needList_[0] = this.needItemKind_1;
			this.needList_[1] = this.needItemAmount_1;
			this.needList_[2] = this.needItemKind_2;
			this.needList_[3] = this.needItemAmount_2;
			this.needList_[4] = this.needItemKind_3;
			this.needList_[5] = this.needItemAmount_3;
			return this.needList_;
		}

		public void DrawIcon(Graphics g, int x, int y)
		{
			// Draws this item's own frame through the static overload.
			CompItem.DrawIcon(g, x, y, this.sebFrameId_);
		}

		public static void DrawIcon(Graphics g, int x, int y, int sebFrame)
		{
			BaseData.apdat_.resCom_.DrawSeb(g, (float)x, (float)y, 275, sebFrame);
		}

		public static int GetCompositionEstimateListAmount()
		{
			int count = 0;
			// Counts the non -1 slots. Because filled ids are packed at the front, this equals the
			// number of ids set by the last rebuild.
			for (int i = 0; i < CompItem.estList.Length; i++)
			{
				if (CompItem.estList[i] != -1)
				{
					count++;
				}
			}
			return count;
		}

		public static int[] GetCompositionEstimateList()
		{
			// Clears the previous result first, so that ids from an earlier call can't remain.
			for (int i = 0; i < CompItem.estList.Length; i++)
			{
				CompItem.estList[i] = -1;
			}
			int count = 0;
			for (int i = 0; i < CompItem.COMPITEM_ALL; i++)
			{
				CompItem item = main.AppData.GetTargetCompItem(i);
				bool owned = false;
				if (form.GameForm.GetHaveCompItem(i) > 0)
				{
					owned = true;
				}
				bool hasNeed1 = false;
				bool hasNeed2 = false;
				bool hasNeed3 = false;
				bool canCompose = false;
				// Requirements are checked only for items the player doesn't own, since owned
				// items qualify anyway.
				if (!owned)
				{
					int[] needItemList = item.GetNeedItemList();
					// A negative kind marks an unused slot and counts as met. Otherwise the slot
					// is met when the player has more than zero of that kind; the required amounts
					// aren't read here.
					if (needItemList[0] >= 0)
					{
						if (form.GameForm.haveItemAll_[needItemList[0]] > 0)
						{
							hasNeed1 = true;
						}
					}
					else
					{
						hasNeed1 = true;
					}
					if (needItemList[2] >= 0)
					{
						if (form.GameForm.haveItemAll_[needItemList[2]] > 0)
						{
							hasNeed2 = true;
						}
					}
					else
					{
						hasNeed2 = true;
					}
					if (needItemList[4] >= 0)
					{
						if (form.GameForm.haveItemAll_[needItemList[4]] > 0)
						{
							hasNeed3 = true;
						}
					}
					else
					{
						hasNeed3 = true;
					}
					// All three slots must be met. For example, with kinds 3, -1 and -1, the item
					// qualifies once the player holds any of item 3.
					if (hasNeed1 && hasNeed2 && hasNeed3)
					{
						canCompose = true;
					}
				}
				if (canCompose || owned)
				{
					bool alreadyListed = false;
					for (int j = 0; j < CompItem.estList.Length; j++)
					{
						if (CompItem.estList[j] == i)
						{
							alreadyListed = true;
							break;
						}
					}
					if (!alreadyListed)
					{
						// count marks the next free slot, which keeps the listed ids contiguous
						// from index 0.
						CompItem.estList[count] = i;
						count++;
					}
				}
			}
			return CompItem.estList;
		}
	}
}
