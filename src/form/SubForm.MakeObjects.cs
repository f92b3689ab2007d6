/*
 * Manages the objects dropped into the synthesis area. Each object is a 54-slot float row in
 * makeUseObject_, kept at the same index as its type and kind history lists. The AddMakeUseObject
 * overloads create rows and InitMakeUse removes them. Each frame UpdateMakeUseObject moves the
 * rows under gravity, bounces them and merges landed overlapping pairs, then CheckEvolve looks the
 * summed element points up in evoMapAll_ (rebuilt by SetEvoNeedMapAll through SeE), where
 * GetEvoObject picks the highest-rarity match. DrawMakeUseObject renders rows by type and plays
 * the burst animation counted in slot 21, while a small queue of random event kinds, a merged
 * experience popup and a level-up panel for the base object run alongside.
 */
using UnityEngine;
using java.util;

namespace form
{

	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// Fills every queue slot with a kind from Random(4); ExeEvent maps kinds 0 to 3 to bonus
		/// sizes.
		/// </summary>
		public void InitGouseiEvent()
		{
			for (int i = 0; i < gouseiAllEvent_.Length; i++)
			{
				gouseiAllEvent_[i] = main.AppData.Random(4);
			}
		}

		public void DrawGouseiEventAll(bririlin.unity.ui.Graphics g)
		{
			// Slots are drawn left to right from x 90, 18 pixels apart, so slot 2 sits at x 126.
			int offX = 18;
			for (int j = 0; j < gouseiAllEvent_.Length; j++)
			{
				int x = 90 + offX * j;
				int y = 2;
				DrawGouseiEvent(g, x, y, gouseiAllEvent_[j]);
			}
		}

		public void DrawGouseiEvent(bririlin.unity.ui.Graphics g, int x, int y, int kind)
		{
			apdat_.resGame_.DrawSeb(g, (float)x, (float)y, 46, kind);
		}

		public void ExeEvent()
		{
			// Only the front slot is consumed; a kind outside 0 to 3 spawns nothing but the queue
			// still shifts.
			int eventKind = gouseiAllEvent_[0];
			//「配置させるアイテム」をゲット
			switch (eventKind)
			{
				case 0:
				{
					this.GenerateBonusObject(1);
					break;
				}

				case 1:
				{
					this.GenerateBonusObject(10);
					break;
				}

				case 2:
				{
					this.GenerateBonusObject(20);
					break;
				}

				case 3:
				{
					this.GenerateBonusObject(30);
					break;
				}
			}
			// Shifts the queue one place toward the front; the last slot is not refilled here, so
			// {1,2,3} becomes {2,3,3}.
			for (int i = 0; i < gouseiAllEvent_.Length - 1; i++)
			{
				gouseiAllEvent_[i] = gouseiAllEvent_[i + 1];
			}
		}

		public void InitMakeUseAll()
		{
			// The three vectors are parallel by object index, so they are always cleared or shrunk
			// together.
			makeUseObject_.RemoveAllElements();
			makeUseHistoryKindList_.RemoveAllElements();
			makeUseHistoryTypeList_.RemoveAllElements();
			// 素材IDのリセット
			InitMateDataAll();
			//進化素材エリアのリセットと設定
			SetEvoNeedMapAll();
		}

		public void InitMakeUse(int id)
		{
			//削除
			makeUseObject_.RemoveElementAt(id);
			// Removing at the same index in all three lists keeps them aligned; every later
			// object's index drops by one.
			makeUseHistoryKindList_.RemoveElementAt(id);
			makeUseHistoryTypeList_.RemoveElementAt(id);
		}

		/// <summary>
		/// Returns the type and kind (rule slots 0 and 1) of the highest-rarity rule whose
		/// requirements tMake meets, or {-1,-1} when none does.
		/// </summary>
		public int[] GetEvoObject(float[] tMake)
		{
			int[] buildIds = new int[2];
			// Candidate rule indices and their rarities go into arrays sized to the rule count,
			// with -1 marking unused slots.
			int[] evoMapIds = new int[evoMapAll_.Size()];
			int[] evoRares = new int[evoMapAll_.Size()];
			buildIds[0] = -1;
			buildIds[1] = -1;
			for (int j = 0; j < evoMapIds.Length; j++)
			{
				evoMapIds[j] = -1;
				evoRares[j] = -1;
			}
			for (int i = 0; i < evoMapAll_.Size(); i++)
			{
				int thisRare = evoMapAll_.ElementAt(i)[40];
				bool flagEvo = true;
				// A type 2 candidate skips every rule whose own type is 0.
				if (tMake[0] == 2 && evoMapAll_.ElementAt(i)[0] == 0)
				{
					continue;
				}
				
				{
					// Each element point (slots 35 to 39) counts as a requirement only when the
					// rule's value is positive, and the candidate fails if it holds less; e.g.
					// candidate {3,0,0,0,0} passes a rule needing {2,0,0,0,0} but fails one
					// needing {5,0,0,0,0}.
					if (tMake[35] < evoMapAll_.ElementAt(i)[35] && evoMapAll_.ElementAt(i)[35] > 0)
					{
						flagEvo = false;
					}
				}
				{
					if (tMake[36] < evoMapAll_.ElementAt(i)[36] && evoMapAll_.ElementAt(i)[36] > 0)
					{
						flagEvo = false;
					}
				}
				{
					if (tMake[37] < evoMapAll_.ElementAt(i)[37] && evoMapAll_.ElementAt(i)[37] > 0)
					{
						flagEvo = false;
					}
				}
				{
					if (tMake[38] < evoMapAll_.ElementAt(i)[38] && evoMapAll_.ElementAt(i)[38] > 0)
					{
						flagEvo = false;
					}
				}
				{
					if (tMake[39] < evoMapAll_.ElementAt(i)[39] && evoMapAll_.ElementAt(i)[39] > 0)
					{
						flagEvo = false;
					}
				}
				if (flagEvo)
				{
					// Each passing rule takes the first free slot, so candidates stay in rule
					// order.
					for (int k = 0; k < evoMapIds.Length; k++)
					{
						if (evoMapIds[k] == -1)
						{
							evoMapIds[k] = i;
							evoRares[k] = thisRare;
							break;
						}
					}
				}
			}
			//ソートをかける
			for (int b = 0; b < evoRares.Length; b++)
			{
				// Bubble sort, descending by rarity; it swaps only on strictly greater values, so
				// among equal rarities the earlier rule stays first, and -1 slots fall behind
				// non-negative rarities.
				for (int d = evoRares.Length - 1; d > b; d--)
				{
					if (evoRares[d] > evoRares[d - 1])
					{
						int temp = evoRares[d];
						evoRares[d] = evoRares[d - 1];
						evoRares[d - 1] = temp;
						temp = evoMapIds[d];
						evoMapIds[d] = evoMapIds[d - 1];
						evoMapIds[d - 1] = temp;
					}
				}
			}
			// Only the winner at index 0 is reported; with no candidates it is still -1 and the
			// result stays {-1,-1}.
			if (evoMapIds[0] != -1)
			{
				buildIds[0] = evoMapAll_.ElementAt(evoMapIds[0])[0];
				buildIds[1] = evoMapAll_.ElementAt(evoMapIds[0])[1];
			}
			return buildIds;
		}

		/// <summary>
		/// Adds the second object's element points into the first, then asks GetEvoObject for a new
		/// form; true means evolution effects were started.
		/// </summary>
		public bool CheckEvolve(int orderId_1, int orderId_2)
		{
			float[] tList_1 = makeUseObject_.ElementAt(orderId_1);
			float[] tList_2 = makeUseObject_.ElementAt(orderId_2);
			//加算
			for (int k = 35; k < 40; k++) tList_1[k] += tList_2[k];
            int[] evos = GetEvoObject(tList_1);
            if (evos[0] != -1)
            {
				int nowForm = (int)tList_1[1];
				int nowForm_p = (int)tList_2[1];
                // Type and kind are overwritten before the comparison, so the row takes the
                // looked-up type even when its kind is unchanged.
                tList_1[0] = evos[0];
                tList_1[1] = evos[1];
				int resultForm = (int)tList_1[1];
				//変化がなければ進化無し
				if (resultForm == nowForm)
				{
					return false;
				}
				// Resize runs whenever the kind changed, including when the result equals the
				// second object's kind and no effect plays.
				Resize(orderId_1);
				//変化があり融合結果めと進化後の形態が違えば進化開始
				if (resultForm != nowForm && resultForm != nowForm_p)
				{
					// Two effects are queued at the object's position, the first 20 pixels higher;
					// the second carries the new type and kind.
					this.AddMakeEffect(0, tList_1[12], tList_1[13] - 20.0f, 0, 0);
					this.AddMakeEffect(1, tList_1[12], tList_1[13], (int)tList_1[0], (int)tList_1[1]);
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Predicts whether adding addObject would change the stored object's form without touching
		/// its row; the sums are built in the tMake2 scratch array shared across calls.
		/// </summary>
		public bool CheckOnlyEvolve(int orderId, float[] addObject)
		{
			float[] tList = makeUseObject_.ElementAt(orderId);
			//ベース決定
			tMake2[39] = tList[39];
			tMake2[38] = tList[38];
			tMake2[35] = tList[35];
			tMake2[37] = tList[37];
			tMake2[36] = tList[36];
			tMake2[1] = tList[1];
			//加算
			tMake2[39] += addObject[39];
			tMake2[38] += addObject[38];
			tMake2[35] += addObject[35];
			tMake2[37] += addObject[37];
			tMake2[36] += addObject[36];
            int[] evos = GetEvoObject(tMake2);
            if (evos[0] != -1)
            {
				int nowForm = (int)tMake2[1];
				//ベースに調整済み形態をいれる
                tMake2[0] = evos[0];
                tMake2[1] = evos[1];
				//取得時形態
				int resultForm = (int)tMake2[1];
				//形態変わらずなら何もしない
				if (resultForm == nowForm)
				{
					return false;
				}
				//形態変われば　true
				if (resultForm != nowForm)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Appends one rule row: slots 0 and 1 name the result, slot 40 its rarity and slots 35 to
		/// 39 the element points required; every other slot stays 0.
		/// </summary>
		public void SeE(int make_a, int make_b, int rare, int a, int b, int c, int d, int e)
		{
			int[] list = new int[54];
			list[0] = make_a;
			list[1] = make_b;
			list[40] = rare;
			list[35] = a;
			list[36] = b;
			list[37] = c;
			list[38] = d;
			list[39] = e;
			evoMapAll_.AddElement(list);
		}

		public void SetEvoNeedMapAll()
		{
			// Rebuilds the rule table from scratch, one rule per block entry, each with result
			// type 0 and that block's kind.
			evoMapAll_.RemoveAllElements();
			for (int i = 0; i < main.AppData.blockData_.Length; i++)
			{
				data.Block block = main.AppData.blockData_[i];
				SeE(0, block.kind_, block.rare_, block.GetP_nature_(), block.GetP_water_(), block.GetP_stone_(), block.GetP_metal_(), block.GetP_fire_());
			}
		}

		//☆ステして、ばらまくやつ
		public int CulcBurstAmount(int mateAmount)
		{
			// Example: 10 materials give 10 / 4 = 2; 3 materials give 0, which is raised to 1.
			int burstAmount = 0;
			burstAmount = mateAmount / 4;
			//ゼロは禁止
			if (burstAmount <= 0)
			{
				burstAmount = 1;
			}
			return burstAmount;
		}

		public void AddMakeExp(int x, int y, int val)
		{
			// Popup entry: slot 0 is x, 1 is y, 2 the frame counter and 3 the value shown.
			int[] tList = new int[4];
			tList[0] = x;
			tList[1] = y;
			//フレーム数
			tList[2] = 0;
			tList[3] = val;
			//全消去
			if (makeExpAll_.Size() > 0)
			{
				// Existing popups are folded into the new one and removed, so at most one entry
				// remains; pending 5 and 3 plus a new 2 leave one entry showing 10 at the new
				// position with its counter reset.
				for (int i = 0; i < makeExpAll_.Size(); i++)
				{
					//今あるやつを合算
					tList[3] += makeExpAll_.ElementAt(i)[3];
				}
				makeExpAll_.RemoveAllElements();
			}
			makeExpAll_.AddElement(tList);
		}

		public void UpdateMakeExp()
		{
			// Iterates backwards so RemoveElementAt does not skip the following entry.
			for (int i = makeExpAll_.Size() - 1; i >= 0; i--)
			{
				int[] tList = makeExpAll_.ElementAt(i);
				// The counter rises before it is used, so the move table is read at indices 1 to
				// 39; the popup climbs for 39 frames and then stays put until the removal limit.
				tList[2]++;
				if (tList[2] >= 99999999)
				{
					makeExpAll_.RemoveElementAt(i);
					continue;
				}
				//移動
				if (tList[2] < 40)
				{
					tList[1] -= expMoveValList_[tList[2]];
				}
			}
		}

		public void DrawMakeExp(bririlin.unity.ui.Graphics g)
		{
			for (int i = makeExpAll_.Size() - 1; i >= 0; i--)
			{
				int[] tList = makeExpAll_.ElementAt(i);
				// The number and its label both shift left 3 pixels per digit, keeping longer
				// values roughly centred.
				int ketas = GameForm.GetKeta(tList[3]);
				int offX = 3;
				apdat_.DrawNumImage(g, 37, tList[3], tList[0] + 2 + 20 - ketas * offX, tList[1] + 2 - 4 - 4 - 10);
				apdat_.resGame_.DrawSeb(g, (float)(tList[0] - 20 + 20 - ketas * offX), (float)(tList[1] + 3 - 5 - 4 - 10), 75);
			}
		}

		public void DrawMakeLvupWindow(bririlin.unity.ui.Graphics g)
		{
			// The panel appears only once showMakeFirstInfo_ exceeds 1.
			if (showMakeFirstInfo_ <= 1)
			{
				return;
			}
			float[] tList = null;
			{
				// Finds the base object, the row flagged in slot 52, which AddMakeUseObject sets
				// only on the first object added.
				for (int i = 0; i < makeUseObject_.Size(); i++)
				{
					if (makeUseObject_.ElementAt(i)[52] == 1)
					{
						tList = makeUseObject_.ElementAt(i);
						break;
					}
				}
			}
			//まだ存在しない
			if (tList == null)
			{
				return;
			}
			int offX = 67;
			int offY = 11;
			apdat_.resCom_.DrawSeb(g, (float)offX, 11, 173);
			int sport = 0;
			int fun = 0;
			int nature = 0;
			int comfort = 0;
			int lv = 0;
			// Values come from the block table for type 0 and the chip table for type 2; any other
			// type leaves all of them 0 and draws no name.
			if (tList[0] == 0)
			{
				int id = (int)tList[1];
				data.Block block = System.Linq.Enumerable.ElementAt(main.AppData.blockData_, id);
				sport = block.GetParamSport_();
				fun = block.GetParamFun_();
				nature = block.GetParamNature_();
				comfort = block.GetParamComfort_();
				lv = block.GetLv();
				g.SetColor(22, 22, 22);
				g.DrawString(block.GetName(), offX + 4, offY + 2);
			}
			if (tList[0] == 2)
			{
				int id = (int)tList[1];
				data.Chip block = System.Linq.Enumerable.ElementAt(main.AppData.chipData_, id);
				sport = block.GetParamSport_();
				fun = block.GetParamFun_();
				nature = block.GetParamNature_();
				comfort = block.GetParamComfort_();
				lv = block.GetLv();
				g.SetColor(22, 22, 22);
				g.DrawString(block.GetName(), offX + 4, offY + 2);
			}
			// Four parameter columns, 42 pixels apart; a zero value gets an extra overlay sprite
			// in its column.
			int offX2 = 42;
			if (sport == 0)
			{
				main.AppData.GetInstance().resCom_.DrawSeb(g, (float)offX + offX2 * 0 + 1, (float)offY + 15, 145);
			}
			if (fun == 0)
			{
				main.AppData.GetInstance().resCom_.DrawSeb(g, (float)offX + offX2 * 1 + 1, (float)offY + 15, 145);
			}
			if (nature == 0)
			{
				main.AppData.GetInstance().resCom_.DrawSeb(g, (float)offX + offX2 * 2 + 1, (float)offY + 15, 145);
			}
			if (comfort == 0)
			{
				main.AppData.GetInstance().resCom_.DrawSeb(g, (float)offX + offX2 * 3 + 1, (float)offY + 15, 145);
			}
			apdat_.DrawNumImage(g, 29, sport, offX + 41, offY + 20, 4);
			apdat_.DrawNumImage(g, 29, fun, offX + 41 + offX2, offY + 20, 4);
			apdat_.DrawNumImage(g, 29, nature, offX + 41 + offX2 * 2, offY + 20, 4);
			apdat_.DrawNumImage(g, 29, comfort, offX + 41 + offX2 * 3, offY + 20, 4);
			// Alternates between 0 and 1 every 14 frames, so the increase indicators bob by one
			// pixel.
			int moveYM = (frame_ / 14 % 2);
			int numOffXtmp = 8;
			int ketas = 0;
			// An increase indicator is drawn only for a positive gain; its label sits left of the
			// number by 8 pixels per digit plus 9.
			if (makeUpSport > 0)
			{
				int p_sX = offX + 41;
				int p_sY = offY + 29 + moveYM;
				ketas = GameForm.GetKeta(makeUpSport);
				apdat_.resCom_.DrawSeb(g, (float)p_sX - ketas * numOffXtmp - 9, (float)p_sY, 171, 10);
				apdat_.DrawNumImage(g, 171, makeUpSport, p_sX, p_sY, 4);
			}
			if (makeUpFun > 0)
			{
				int p_sX = offX + 41 + offX2;
				int p_sY = offY + 29 + moveYM;
				ketas = GameForm.GetKeta(makeUpFun);
				apdat_.resCom_.DrawSeb(g, (float)p_sX - ketas * numOffXtmp - 9, (float)p_sY, 171, 10);
				apdat_.DrawNumImage(g, 171, makeUpFun, p_sX, p_sY, 4);
			}
			if (makeUpNature > 0)
			{
				int p_sX = offX + 41 + offX2 * 2;
				int p_sY = offY + 29 + moveYM;
				ketas = GameForm.GetKeta(makeUpNature);
				apdat_.resCom_.DrawSeb(g, (float)p_sX - ketas * numOffXtmp - 9, (float)p_sY, 171, 10);
				apdat_.DrawNumImage(g, 171, makeUpNature, p_sX, p_sY, 4);
			}
			if (makeUpComfort > 0)
			{
				int p_sX = offX + 41 + offX2 * 3;
				int p_sY = offY + 29 + moveYM;
				ketas = GameForm.GetKeta(makeUpComfort);
				apdat_.resCom_.DrawSeb(g, (float)p_sX - ketas * numOffXtmp - 9, (float)p_sY, 171, 10);
				apdat_.DrawNumImage(g, 171, makeUpComfort, p_sX, p_sY, 4);
			}
			main.AppData.GetInstance().resCom_.DrawSeb(g, (float)offX + 91, (float)offY + 6, 90);
			apdat_.DrawNumImage(g, 29, lv, offX + 104, offY + 4);
		}

		//爆発
		public void BurstObject(int id)
		{
			// Spawn point is the object's horizontal centre (x plus half the width) at its top
			// edge.
			float[] tList = makeUseObject_.ElementAt(id);
			int buildX = (int)tList[12] + (int)tList[16] / 2;
			int buildY = (int)tList[13];
			//ブロックのみの爆発
			if (tList[0] == 0)
			{
				//破壊
				int mateDataAmount = this.CulcBurstAmount(GetMateDataAmount(id));
				mateDataAmount = mateDataAmount / 2;
				if (mateDataAmount == 0)
				{
					mateDataAmount = 1;
				}
				//5が最高数
				if (mateDataAmount > 5)
				{
					mateDataAmount = 5;
				}
				for (int i = 0; i < mateDataAmount; i = i + 1)
				{
					// Each attempt gets its own launch: x is (Random(30) - 15) / 100 * 8, and y is
					// an upward -2.2 plus a small spread.
					float rand_x = (main.AppData.Random(30) - 15) / 100.0f * 8;
					float rand_y = -2.2f + (main.AppData.Random(60) - 30) / 100.0f;
					int mKind = -1;
					// Rarity (slot 40) sets the chance and the item kind: rarities 1 and 2 need a
					// Random(100) roll under 10 and 30 for kind 42, 3 and 4 under 3 and 8 for kind
					// 43, and 5 under 3 for kind 44; other rarities spawn nothing.
					switch((int)tList[40])
					{
						case 1:
							if (main.AppData.Random(100) < 10)
							{
								mKind = 42;
							}
							break;
						case 2:
							if (main.AppData.Random(100) < 30)
							{
								mKind = 42;
							}
							break;
						case 3:
							if (main.AppData.Random(100) < 3)
							{
								mKind = 43;
							}
							break;
						case 4:
							if (main.AppData.Random(100) < 8)
							{
								mKind = 43;
							}
							break;
						case 5:
							if (main.AppData.Random(100) < 3)
							{
								mKind = 44;
							}
							break;
					}
					if (mKind != -1)
					{
						long star = 0;
						long haveExp = 0;
						long ageCount = 0;
						data.Item item = new data.Item(mKind, star, haveExp, ageCount);
						// Passing breakable 1 stores 1 in slot 19, which UpdateMakeUseObject
						// treats as a fixed object.
						AddMakeUseObject(item, 1, buildX, buildY, rand_x, rand_y);
					}
				}
			}
			switch ((int)tList[0])
			{
				case 0:
					break;
				case 1:
					break;
				case 2:
					// Chips always make 5 attempts with the same rarity table, whatever their
					// material count.
					for (int j = 0; j < 5; j = j + 1)
					{
						float rand_x = (main.AppData.Random(30) - 15) / 100.0f * 8;
						float rand_y = -2.2f + (main.AppData.Random(60) - 30) / 100.0f;
						int mKind = -1;
						switch ((int)tList[40])
						{
							case 1:
								if (main.AppData.Random(100) < 10)
								{
									mKind = 42;
								}
								break;
							case 2:
								if (main.AppData.Random(100) < 30)
								{
									mKind = 42;
								}
								break;
							case 3:
								if (main.AppData.Random(100) < 3)
								{
									mKind = 43;
								}
								break;
							case 4:
								if (main.AppData.Random(100) < 8)
								{
									mKind = 43;
								}
								break;
							case 5:
								if (main.AppData.Random(100) < 3)
								{
									mKind = 44;
								}
								break;
						}
						if (mKind != -1)
						{
							long star = 0;
							long haveExp = 0;
							long ageCount = 0;
							data.Item item = new data.Item(mKind, star, haveExp, ageCount);
							AddMakeUseObject(item, 1, buildX, buildY, rand_x, rand_y);
						}
					}
					
					break;
			}
		}

		/// <summary>
		/// Builds one object row and appends it together with matching type and kind history lists;
		/// nothing is added while pushInvalidTime_ is positive.
		/// </summary>
		public void AddMakeUseObject(int type, int kind, int t1, int t2, int t3, int t4, int t5, int t6, int t7, int t8, int t9, int t10, int t11, int tx, int ty, float vx, float vy, int image_w, int image_h, int t_p1, int t_p2, int t_p3, int t_p4, int t_p5, int rare, int exp)
		{
			if (pushInvalidTime_ > 0)
			{
				return;
			}
			float[] list = new float[54];
			list[0] = type;
			list[1] = kind;
			list[2] = t1;
			list[3] = t2;
			list[4] = t3;
			list[5] = t4;
			list[6] = t5;
			list[7] = t6;
			list[8] = t7;
			list[9] = t8;
			list[10] = t9;
			list[11] = t10;
			// Slot 11 receives t10 and slot 19 receives t11; the typed overloads pass 100 and the
			// breakable flag here.
			list[19] = t11;
			list[35] = t_p1;
			list[36] = t_p2;
			list[37] = t_p3;
			list[38] = t_p4;
			list[39] = t_p5;
			list[18] = 0;
			list[12] = tx;
			list[13] = ty;
			list[14] = vx;
			list[15] = vy;
			list[16] = image_w;
			list[17] = image_h;
			// Slots 22 to 31 start at -1; the landed flag (18) and the frame counter (41) start at
			// 0.
			list[23] = -1;
			list[22] = -1;
			list[25] = -1;
			list[24] = -1;
			list[27] = -1;
			list[26] = -1;
			list[29] = -1;
			list[28] = -1;
			list[31] = -1;
			list[30] = -1;
			list[41] = 0;
			list[40] = rare;
			list[53] = exp;
			// Only the first object in an empty pool becomes the base (slot 52 = 1), which
			// CheckFormerPriority keeps alive in merges.
			if (makeUseObject_.Size() == 0)
			{
				list[52] = 1;
			}
			else
			{
				list[52] = 0;
			}
			makeUseObject_.AddElement(list);
			makeUseHistoryTypeList_.AddElement(new Vector<int>());
			makeUseHistoryKindList_.AddElement(new Vector<int>());
			makeUseHistoryTypeList_.LastElement().AddElement(type);
			makeUseHistoryKindList_.LastElement().AddElement(kind);
			pushInvalidTime_ = 0;
			// The first object sets the window offset to 23 with a 60-frame wait; any later object
			// sets 0 with a 100-frame wait.
			if (makeUseObject_.Size() == 1)
			{
				SubForm.window2_offY_wait_count = 60;
				SubForm.window2_offY_ = 23;
			}
			else
			{
				SubForm.window2_offY_ = 0;
				SubForm.window2_offY_wait_count = 100;
			}
		}

		public void AddMakeUseObject(data.Block obj, int breakable, int x, int y, float vx, float vy)
		{
			// Blocks, like items, are stored at double their image size.
			AddMakeUseObject(0, obj.kind_, obj.par_scene_, obj.par_charm_, obj.par_atmos_, obj.bright_, obj.nature_, obj.clean_, obj.comfort_, obj.fun_, obj.sport_, 100, breakable, x, y, vx, vy, (obj.image_w * 2), (obj.image_h * 2), obj.GetP_nature_(), obj.GetP_water_(), obj.GetP_stone_(), obj.GetP_metal_(), obj.GetP_fire_(), obj.rare_, obj.haveExp_);
			return;
		}

		public void AddMakeUseObject(data.Item obj, int breakable, int x, int y, float vx, float vy)
		{
			AddMakeUseObject(1, obj.kind_, obj.par_scene_, obj.par_charm_, obj.par_atmos_, obj.bright_, obj.nature_, obj.clean_, obj.comfort_, obj.fun_, obj.sport_, 100, breakable, x, y, vx, vy, obj.image_w * (int)2, obj.image_h * (int)2, obj.GetP_nature_(), obj.GetP_water_(), obj.GetP_stone_(), obj.GetP_metal_(), obj.GetP_fire_(), obj.rare_, obj.haveExp_);
			return;
		}

		public void AddMakeUseObject(data.Chip obj, int breakable, int x, int y, float vx, float vy)
		{
			// Chip values come from getter methods, and chips keep their image size.
			AddMakeUseObject(2, obj.kind_, obj.GetParamScene(), obj.GetParamCharm(), obj.GetParamAtmos(), obj.GetParamBright_(), obj.GetParamNature_(), obj.GetParamClean_(), obj.GetParamComfort_(), obj.GetParamFun_(), obj.GetParamSport_(), 100, breakable, x, y, vx, vy, obj.image_w, obj.image_h, obj.GetP_nature_(), obj.GetP_water_(), obj.GetP_stone_(), obj.GetP_metal_(), obj.GetP_fire_(), obj.rare_, obj.haveExp_);
			return;
		}

		public void AddMakeUseObject(data.Block obj, int breakable)
		{
			// shoot_y is recomputed from this object's height, then it launches from the shooter
			// with velocity mu_vx and mu_vy.
			CulcShootY(obj.image_h);
			AddMakeUseObject(obj, breakable, shoot_x, shoot_y, mu_vx, mu_vy);
		}
		
		public void AddMakeUseObject(data.Item obj, int breakable)
		{
			CulcShootY(obj.image_h);
			AddMakeUseObject(obj, breakable, shoot_x, shoot_y, mu_vx, mu_vy);
		}
		
		public void AddMakeUseObject(data.Chip obj, int breakable)
		{
			CulcShootY(obj.image_h);
			AddMakeUseObject(obj, breakable, shoot_x, shoot_y, mu_vx, mu_vy);
		}

		public void AddMakeUseObject(data.Block obj)
		{
			// Default breakable 0, so objects added this way are not fixed.
			this.AddMakeUseObject(obj, 0);
		}

		public void AddMakeUseObject(data.Item obj)
		{
			this.AddMakeUseObject(obj, 0);
		}

		public void AddMakeUseObject(data.Chip obj)
		{
			this.AddMakeUseObject(obj, 0);
		}

		public void CulcShootY(int objHeight)
		{
			// Puts the object's bottom edge at a fixed height: 49 minus its height, e.g. height 16
			// gives 33.
			shoot_y = 17 - objHeight + 32;
		}

		public void UpdateShootX()
		{
			// UpdateMakeUseObject calls this every frame, so a value from SetShootX lasts only
			// until the next update.
			shoot_x = 45;
		}
		public void SetShootX(int x)
		{
			shoot_x = x;
		}

		public void DrawShootX(bririlin.unity.ui.Graphics g)
		{
		}

		//合成に使われるオブジェクト表示
		public void DrawMakeUseObject(bririlin.unity.ui.Graphics g)
		{
			// The caller's origin is saved here and restored at the end so the shifted origin does
			// not leak.
			int curX = g.GetOriginX();
			int curY = g.GetOriginY();
			g.SetOrigin(0, GameForm.height_ - 126 - 163 - 35 + 6 + 18 + typeMakeOffY_);
			nowOffY_ = GameForm.height_ - 126 - 163 - 35 + 6 + 18 + typeMakeOffY_;
			int makeChipId = 0;
			// An out-of-range selection falls back to chip id 0.
			if (select_ >= 0 && select_ < nowCanMakeChip.Length)
			{
				makeChipId = nowCanMakeChip[select_];
			}
			data.Chip m_chip = null;
			if (makeChipId >= 0)
			{
				m_chip = new data.Chip(makeChipId, 0, 0);
			}
			for (int i = 0; i < makeUseObject_.Size(); i++)
			{
				float[] tList = makeUseObject_.ElementAt(i);
				int mKind = (int)tList[1];
				int buildX = (int)tList[12];
				int buildY = (int)tList[13];
				//爆発はチップ移動を邪魔させないために最初に持ってくる
				if (tList[21] > 0)
				{
					// Slot 21 counts up from 1; the frame is (t21 - 1) / 3 mod 4 and opacity is
					// t21 * 40 capped at 255, so t21 = 7 gives frame 2 and 255.
					int imgId = ((int)tList[21] - 1) / 3 % 4;
					int eff_x = buildX;
					int eff_y = buildY + (int)tList[17];
					// Centres the 26-pixel effect on the object and lifts it 58 pixels above the
					// object's bottom.
					eff_x -= (26 - (int)tList[16]) / 2;
					eff_y -= 58;
					g.SetClip(63f, 13f, 177f, 160f);
					apdat_.resEffect_.DrawSeb(g, eff_x, eff_y, 10, imgId);
					int trans = (int)tList[21] * 40;
					if (trans > 255)
					{
						trans = 255;
					}
					if (tList[0] == 0)
					{
						data.Block.DrawBlockScaled(g, mKind, buildX, buildY, 1.2f, trans);
					}
					else if (tList[0] == 1)
					{
						data.Item.DrawDirectScaledTransImage(g, buildX, buildY, mKind, 2f, trans);
					}
					else if (tList[0] == 2)
					{
						data.Chip.DrawChipScaled(g, mKind, buildX, buildY, 1.5f, trans);
					}
					g.ClearClip();
					DrawUpGouseiParam(g, i);
					// Bursting objects skip normal drawing, touch highlight and the growth gauge.
					continue;
				}
				//作りたいチップが有れば
				if (m_chip != null && selMenu_ == 3)
				{
					g.SetColor(255, 0, 0);
					g.DrawString("●印の素材を使用して合成", 120f, 20, 2);
				}
				//ブロック
				if (tList[0] == 0)
				{
					//アイコンのサイズ（ブロック;1.2倍）
					{
						//アイコンのサイズ取得（ブロック;1.2倍）
						tList[34] = 1.2f;
						if (CheckTouchObject(i))
						{
							g.SetRenderMode(1, 190, 65);
						}
						//表示
						g.SetClip(63f, 13f, 177f, 149f);
						// Slot 34, set just above, holds the draw scale: 1.2 for blocks, 2 for
						// items, 1.5 for chips.
						data.Block.DrawBlockOnlyScaled(g, mKind, buildX, buildY, tList[34]);
						g.ClearClip();
						g.SetRenderMode();
						//ブロックを選択して詳細表示
						if (CheckTouchObject(i))
						{
							g.SetRenderMode(1, 190, 65);
							DrawGouseiParam(g, i);
						}
						// The evolve marker shows only while something is touched and
						// PreCheckEvolve accepts this object; slot 41 / 15 mod 2 switches its
						// sprite every 15 frames.
						if (ExistTouchObject())
						{
							if (PreCheckEvolve(i, tList[12], tList[13]))
							{
								int moveY = (int)tList[41] / 15 % 2;
								int offX = -4;
								int offY = -2;
								apdat_.resGame_.DrawSeb(g, (float)buildX + offX, (float)buildY + offY, 43, 4 + moveY);
							}
						}
						DrawGouseiState(g, i, buildX, buildY);
					}
				}
				else if (tList[0] == 1)
				{
					//アイテムを合成するときのサイズ（2倍）
					tList[34] = 2f;
					g.SetClip(63f, 13f, 177f, 149f);
					data.Item.DrawDirectScaledTransImage(g, buildX, buildY, mKind, 2f, 0);
					g.ClearClip();
				}
				else if (tList[0] == 2)
				{
					//アイコンのサイズ（チップ;1.5倍）
					tList[34] = 1.5f;
					g.SetClip(63f, 13f, 177f, 149f);
					data.Chip block = main.AppData.GetTargetChip(mKind);
					//木のチップだったら既存サイズで表示
					if (block.IsWood())
					{
						// Wood chips are drawn at native size with a fixed offset instead of the
						// 1.5 scale.
						main.AppData.GetInstance().DrawSeb(g, buildX + 6, buildY + 46, main.AppData.GetInstance().resChip_.seb[block.GetSebId()], main.AppData.GetInstance().resChip_.img[block.GetImgId()], 0);
					}
					else
					{
						//その他のチップは大きくして表示（1.5倍）
						data.Chip.DrawChipOnlyScaled(g, mKind, buildX, buildY, 1.5f);
					}
					g.ClearClip();
					g.SetRenderMode();
				}
				//チップsの成長ボード
				if (tList[0] == 0 || tList[0] == 2)
				{
					// The gauge's reference y is the object's bottom edge (y plus height) minus
					// 30.
					int buildR = (int)(tList[13] + tList[17]) - 30;
					//time
					if (tList[33] > 0)
					{
						// Slot 33 counts down once per draw; fade is (t33 - 20) * 16 capped at 255
						// and 0 below 20, e.g. t33 = 30 gives 160.
						tList[33]--;
						int trans = 0;
						if (tList[33] < 20)
						{
							trans = 0;
						}
						else
						{
							trans = (int)(tList[33] - 20) * 16;
						}
						if (trans > 255)
						{
							trans = 255;
						}
						g.SetRenderMode(1, trans, 255 - trans);
						// Blocks use fixed gauge values 100 and 0; chips use the need for their
						// level and that need minus nextLvExp_.
						int maxExp = 0;
						int exp = 100;
						if (tList[0] == 2)
						{
							data.Chip chip = main.AppData.chipData_[(int)tList[1]];
							exp = chip.GetNeedExp(chip.GetLv());
							maxExp = exp - chip.nextLvExp_;
						}
						apdat_.DrawGauge(g, 41, 138, buildR + 21 + 6, exp, maxExp);
						g.SetRenderMode();
					}
					if (tList[32] > 0)
					{
						// Slot 32 counts down, re-requesting the level-up sprite on each draw
						// while positive.
						tList[32]--;
						SetDrawLevelUp(137, buildR - 10 - 12);
					}
				}
				DrawUpGouseiParam(g, i);
			}//end of i
			g.SetOrigin(curX, curY);
		}

		public void SetDrawLevelUp(int x, int y)
		{
			drawMakeLvUp_x = x;
			drawMakeLvUp_y = y;
			// Set to 1, so DrawMakeLevelUp shows the sprite for a single call; repeated requests
			// keep it visible.
			drawMakeLvUp = 1;
		}

		public void DrawMakeLevelUp(bririlin.unity.ui.Graphics g)
		{
			if (drawMakeLvUp <= 0)
			{
				return;
			}
			drawMakeLvUp--;
			apdat_.resGame_.DrawSeb(g, (float)drawMakeLvUp_x, (float)drawMakeLvUp_y, 34, 6);
		}

		//合成に使われるオブジェクトアップデート
		public void UpdateMakeUseObject()
		{
			//射出器の更新
			UpdateShootX();
			// Per frame: advance burst counters, move any object whose slot 20 is not 1, then test
			// it against every other object.
			for (int i = 0; i < makeUseObject_.Size(); i++)
			{
				float[] tList = makeUseObject_.ElementAt(i);
				if (tList[21] > 0)
				{
					// A bursting object only advances its counter and is removed once it passes
					// 12.
					tList[21]++;
					if (tList[21] > 12)
					{
						InitMakeUse(i);
					}
					continue;
				}
				tList[41] = (tList[41] + 1) % int.MaxValue;
				if (tList[20] != 1)
				{
					// Position adds velocity, then gravity adds 0.2 to vertical velocity.
					tList[12] += tList[14];
					tList[13] += tList[15];
					tList[15] += 0.2f;
					if (tList[0] != 2)
					{
						// Non-chip objects bounce between x 64 and 240, reversing at 90 percent
						// speed; chips are not bounded sideways.
						if (tList[12] + tList[16] > 240)
						{
							tList[12] = 240 - tList[16];
							tList[14] *= -0.9f;
						}
						if (tList[12] <= 64)
						{
							tList[12] = 64;
							tList[14] *= -0.9f;
						}
					}
					// Reaching makeGround_ snaps the object onto it, marks it landed (slot 18) and
					// stops vertical motion, and horizontal speed decays by 20 percent per
					// grounded frame.
					if (tList[13] + tList[17] > makeGround_)
					{
						tList[13] = makeGround_ - tList[17];
						tList[18] = 1;
						tList[15] = 0;
						//下に置いてるとこに落とすと回転しそうになるため
						if (tList[15] == 0)
						{
							tList[14] *= 0.8f;
						}
					}
				}
				//他のオブジェクトと当たり判定
				for (int j = 0; j < makeUseObject_.Size(); j++)
				{
					if (i == j)
					{
						//同じやつだったらだめ
						continue;
					}
					float[] tList2 = makeUseObject_.ElementAt(j);
					// Merges below need both objects landed; this first check skips only pairs
					// where neither has landed.
					if (tList2[18] == 0 && tList[18] == 0)
					{
						//どっちか一方は地面と当たってないとダメ
						continue;
					}
					if (tList2[21] > 0 || tList[21] > 0)
					{
						//進化してたらだめー
						continue;
					}
					//固定オブジェクトのとき
					if (tList2[19] == 1 && tList[19] == 0 && CheckAtari(tList, j) && tList2[18] == 1 && tList[18] == 1)
					{
						//動いてる過程で上から固定すること無いでしょ
						MergeObject(tList2, tList, CulcGouseiMag(i, j));
						CheckEvolve(i, j);
						Resize(i);
						SetEraseObject(j);
						break;
					}
					//固定オブジェクト同士はよそう
					if (tList2[19] == 1 || tList[19] == 1)
					{
						continue;
					}
					if (CheckAtari(tList, j) && tList2[18] == 1 && tList[18] == 1)
					{
						// The survivor is i unless j is the base; the other object is merged into
						// it, bursts for reward items and is erased, and the survivor gets an
						// upward kick of -0.5.
						if (CheckFormerPriority(tList, tList2))
						{
							MergeObject(tList2, tList, CulcGouseiMag(i, j));
							CheckEvolve(i, j);
							BurstObject(j);
							SetEraseObject(j);
							Resize(i);
							tList[18] = 1;
							//下に置いてるとこに落とすと回転しそうになるため
							tList[15] = -0.5f;
						}
						else
						{
							MergeObject(tList, tList2, CulcGouseiMag(j, i));
							CheckEvolve(j, i);
							BurstObject(i);
							SetEraseObject(i);
							Resize(j);
							tList2[18] = 1;
							//下に置いてるとこに落とすと回転しそうになるため
							tList2[15] = -0.5f;
						}
						// At most one merge per object per frame.
						break;
					}
				}
				Resize(i);
			}//end of i
		}

		//融合順序を考慮-trueで消さないとダメ
		public bool CheckFormerPriority(float[] former, float[] later)
		{
			// Returns false only when later is the base, so the base always survives; otherwise
			// former is kept.
			bool floatFlag = true;
			//土台は消さない
			if (former[52] == 1)
			{
				floatFlag = true;
			}
			if (later[52] == 1)
			{
				floatFlag = false;
			}
			return floatFlag;
		}

		public int GetSumMakePoint(int orderId)
		{
			// Sums the nine parameter slots 2 to 10, leaving out slot 11, and truncates the float
			// total.
			float value = 0;
			float[] tList = makeUseObject_.ElementAt(orderId);
			value += tList[2];
			value += tList[3];
			value += tList[4];
			value += tList[5];
			value += tList[7];
			value += tList[8];
			value += tList[9];
			value += tList[6];
			value += tList[10];
			return (int)value;
		}

		public void MergeObject(float[] obj, float[] dst)
		{
			// Merges with a factor of 1.
			MergeObject(obj, dst, 1);
		}
	}
}
