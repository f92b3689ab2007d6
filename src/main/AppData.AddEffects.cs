/*
 * Draws one frame's pool of z-sorted scene entries and queues short-lived visual effects.
 * DrawZSortObjects walks gameObjectPool_ up to gameObjectPoolIndex_ and sets the mesh depth from
 * each entry. It then dispatches on the entry's type code to draw a tool, item, human, block,
 * animal, chip, cursor, label or gauge, reading the GameForm build and selection state to decide
 * whether cursors appear. The AddEffect* methods each append a float[] record to effect_ whose
 * slot 0 is the effect kind, and the kind-specific values follow. SerializeEffectAnimal and
 * DeserializeEffectAnimal save and restore only the kind-29 flying-object records.
 */
using System;
using bririlin.unity;
using bririlin.unity.graphics;
using bririlin.unity.ui;
using bririlin.unity.util;
using data;
using java.io;
using java.util;
using form;
using game;

namespace main
{
	public partial class AppData
	{
		// ----------------------------------------------------------------------------------------- zソート
		public void DrawZSortObjects (Graphics g, bool offscreen, int typeBits)
		{
			Human h = null;
			Human human = null;
			Character c = null;
			Block block = null;
			Item item = null;
			DangeonTool dt = null;
			Chip chip = null;
			Animal animal = null;
			bool isNoCacheDraw = !(g.GetRenderModeOperator () == 0 && g.GetRenderModeSrcRatio () == 255);
			int gameWidth = frmGame_.GetGameWidth ();
			MeshManager mm = g.GetMeshManager ();
			// Each pool entry is an int[] where slot 0 is the type code, slot 2 the depth, and
			// slots 5 and 6 the screen x and y. Slots 1, 3, 4 and 8 carry per-type data such as a
			// list index, frame or packed range.
			for (int i = 0; i < this.gameObjectPoolIndex_; i++) {
				int[] o = this.gameObjectPool_ [i];
				bool isAuto = o [7] == 1;
				int type = o [0];
				// Depth is set before the draw call so every sprite of this entry lands at the
				// entry's z position; the loop order alone does not fix layering.
				mm.SetDepth (o [2], false);

				switch (type) {
				case 8:
					dt = GameForm.dangeonTools_.ElementAt (o [1]);
					dt.Draw (g, o [5], o [6]);
					break;

				case 6:
					item = GameForm.dangeonItems_.ElementAt (o [1]);
					item.Draw (g, o [5], o [6]);
					break;

				case 9:
					human = GameForm.allHumans_.ElementAt (o [1]);
					human.Draw (g, o [5], o [6], o [4], true);
					break;

				// Type 23 draws the same human as type 9, but only at high screen quality and
				// under render mode (1, 75). The mode is restored right after so later entries
				// draw normally.
				case 23:
					human = GameForm.allHumans_.ElementAt (o [1]);
					if (IsScreenQualityHigh ()) {
						g.SetRenderMode (1, 75);
						human.Draw (g, o [5], o [6], o [4], true);
						g.SetRenderMode ();
					}
					break;

				case 5:
					int x = 0;
					int y = 0;
					int z = 0;
					// Slot 1 packs a block position as x + y*60 + z*3600. For example, 7385 gives
					// z = 2, then y = (7385 - 7200) / 60 = 3, then x = 185 - 180 = 5.
					z = o [1] / 3600;
					y = (o [1] - z * 60 * 60) / 60;
					x = o [1] - z * 60 * 60 - y * 60;
					block = GameForm.allBlock_ [x] [y] [z];
					if (block != null) {
						// The block at x 14, y 45 gets the extra true argument to Draw; every
						// other block uses the three-argument overload.
						if (x == 14 && y == 45) {
							block.Draw (g, o [5], o [6], true);
						} else {
							block.Draw (g, o [5], o [6]);
						}
					}
					break;

				case 10:
					DrawOutsideRoad (g, o [5], o [6]);
					break;

				case 11:
					// In road mode the cursor needs a start cell already chosen. Otherwise a
					// selected area product in menu mode 0 shows it, and tab 6 needs a selection.
					// In all other cases it shows unless one of the four empty branches below
					// matches.
					bool showCursor = false;
					if (GameForm.nowSetRoadKind_ >= 0) {
						if (GameForm.setRoadStartX_ != -1 && GameForm.setRoadStartY_ != -1) {
							showCursor = true;
						}
					} else if (GameForm.areaProductId != -1 && GameForm.menuMode_ == 0) {
						showCursor = true;
					} else if (GameForm.tabChipSelect_ == 6) {
						if (GameForm.select_ >= 0) {
							showCursor = true;
						}
					} else {
						if (GameForm.buildSelect_ >= 1 && GameForm.select_ < 0) {

						} else if (GameForm.noHaveDontShowCursor_){

						} else if (GameForm.buildSelect_ == 2
							&& GameForm.tabChipSelect_ <= 3 && GameForm.nowSetChip_ == null) {

						} else if (GameForm.buildSelect_ == 2
							&& GameForm.tabChipSelect_ == 4 && GameForm.nowSetBlock_ == null) {

						} else {
							showCursor = true;
						}
					}
					if (showCursor) {
						// Animation frame steps every 5 ticks through 0 to 3; tempFrame_ 23 gives
						// 4 % 4 = 0, and 37 gives 7 % 4 = 3.
						int frame = GameForm.tempFrame_ / 5 % 4;
						// This writes shared state during drawing. Once set here,
						// cantSelectCursor_ also shifts the frames of later type 33, 29 and 19
						// entries in this same loop, and nothing in this method clears it.
						if (GameForm.timeControl_ != 1 && GameForm.bombInArea) {
							GameForm.cantSelectCursor_ = true;
						}
						if (GameForm.cantSelectCursor_) {
							// Adding 5 moves to the second frame set, 5 to 8, which is used when
							// selection is blocked.
							frame += 5;
						}
						GetInstance ().resGame_.DrawSeb (g, o [5], o [6], 19, frame); // カーソル
					}
					break;

				case 33:
					int frame2 = GameForm.tempFrame_ / 5 % 4;
					if (GameForm.cantSelectCursor_) {
						frame2 += 5;
					}
					GetInstance ().resGame_.DrawSeb (g, o [5], o [6], 103, frame2); // カーソル
					break;

				// Type 29 uses the same show rules as type 11 with sprite 99, but it does not
				// check the bomb flag.
				case 29:
					bool showCursor2 = false;
					if (GameForm.nowSetRoadKind_ >= 0) {
						if (GameForm.setRoadStartX_ != -1 && GameForm.setRoadStartY_ != -1) {
							showCursor2 = true;
						}
					} else if (GameForm.areaProductId != -1 && GameForm.menuMode_ == 0) {
						showCursor2 = true;
					} else if (GameForm.tabChipSelect_ == 6) {
						if (GameForm.select_ >= 0) {
							showCursor2 = true;
						}
					} else {
						if (GameForm.buildSelect_ >= 1 && GameForm.select_ < 0) {

						} else if (GameForm.noHaveDontShowCursor_) {

						} else if (GameForm.buildSelect_ == 2
							&& GameForm.tabChipSelect_ <= 3 && GameForm.nowSetChip_ == null) {

						} else if (GameForm.buildSelect_ == 2
							&& GameForm.tabChipSelect_ == 4 && GameForm.nowSetBlock_ == null) {

						} else {
							showCursor2 = true;
						}
					}
					if (showCursor2) {
						int frame3 = GameForm.tempFrame_ / 5 % 4;
						if (GameForm.cantSelectCursor_) {
							frame3 += 5;
						}
						GetInstance ().resGame_.DrawSeb (g, o [5], o [6], 99, frame3); // カーソル
					}
					break;

				// Type 24 hides during road placement and under the same four suppressing
				// conditions as the cursor rules. It draws sprite 79 without the blocked-frame
				// offset.
				case 24:
					if (GameForm.nowSetRoadKind_ != -1) {
						break;
					}

					if (GameForm.buildSelect_ >= 1 && GameForm.select_ < 0) {
						break;
					}
					if (GameForm.noHaveDontShowCursor_) {
						break;
					} else if (GameForm.buildSelect_ == 2
						&& GameForm.tabChipSelect_ <= 3 && GameForm.nowSetChip_ == null) {
						break;
					} else if (GameForm.buildSelect_ == 2
						&& GameForm.tabChipSelect_ == 4 && GameForm.nowSetBlock_ == null) {
						break;
					}
					int frame4 = GameForm.tempFrame_ / 5 % 4;
					GetInstance ().resGame_.DrawSeb (g, o [5], o [6], 79, frame4); // 太いカーソル
					break;
				// Type 25 matches type 24 except that road placement does not hide it.
				case 25:
					if (GameForm.buildSelect_ >= 1 && GameForm.select_ < 0) {
						break;
					}
					if (GameForm.noHaveDontShowCursor_) {
						break;
					} else if (GameForm.buildSelect_ == 2
						&& GameForm.tabChipSelect_ <= 3 && GameForm.nowSetChip_ == null) {
						break;
					} else if (GameForm.buildSelect_ == 2
						&& GameForm.tabChipSelect_ == 4 && GameForm.nowSetBlock_ == null) {
						break;
					}
					int frame5 = GameForm.tempFrame_ / 5 % 4;
					GetInstance ().resGame_.DrawSeb (g, o [5], o [6], 79, frame5); // 太いカーソル
					break;

				case 21:
					chip = GameForm.nowSetChip_;
					int chipNowAlpha = 90;
					chipNowAlpha = 0;
					g.SetRenderMode (1, 255 - chipNowAlpha, chipNowAlpha);

					// Slot 8 is split into two shorts: the first is a starting frame index and the
					// second a count. The chip is drawn once per index from start to start + count
					// - 1, and a count of 0 draws nothing.
					short[] item1 = BitUtil.Split (o [8]);
					for (int j = 0; j < item1 [1]; j++) {
						chip.Draw (g, o [5], o [6], item1 [0] + j);
					}
					g.SetRenderMode ();
					break;
				case 35:
					chipNowAlpha = 90;
					chipNowAlpha = 0;
					g.SetRenderMode (1, 255 - chipNowAlpha, chipNowAlpha);

					short[] item2 = BitUtil.Split (o [8]);
					for (int j = 0; j < item2 [1]; j++) {
						chip.Draw (g, o [5], o [6], item2 [0] + j);
					}
					g.SetRenderMode ();
					break;
				case 22:
					block = GameForm.nowSetBlock_;

					int blockNowAlpha = 50;
					g.SetRenderMode (1, 255 - blockNowAlpha, blockNowAlpha);
					g.SetRenderMode ();
					block.Draw (g, o [5], o [6]);
					g.SetRenderMode ();

					break;

				// Type 12 draws a placed chip from allChips_ using the same packed frame range in
				// slot 8, with no render-mode change.
				case 12:
					chip = GameForm.allChips_.ElementAt (o [1]);
					short[] item3 = BitUtil.Split (o [8]);
					for (int j = 0; j < item3 [1]; j++) {
						chip.Draw (g, o [5], o [6], item3 [0] + j);
					}
					break;

				// The level label is drawn only while no replace is in progress. Its icon moves
				// left 6 pixels per GetKeta(level), and the number is drawn beside it with a fixed
				// offset of 40, -15.
				case 26:
					if (!GameForm.IsReplaceNow ()) {
						int level = o [1];
						int kc = GameForm.GetKeta (level);
						int xc = o [5];
						int yc = o [6];

						int cost1 = 40;
						int cost2 = -15;
						GetInstance ().resCom_.DrawSeb (g, xc - kc * 6 + cost1, yc + 5 + cost2, 149);
						GetInstance ().DrawNumImage (g, 133, level, xc + 6 + cost1, yc + 2 + cost2, 4);
					}
					break;

				case 34:
					int cost11 = o [1];
					int xc2 = o [5];
					int yc2 = o [6];

					int cost21 = 40;
					int cost22 = -15;
					GetInstance ().resCom_.DrawSeb (g, xc2 + cost21, yc2 + 5 + cost22, RESCOM_SEB_COMP_UP, 0);
					break;

				case 15:
					resGame_.DrawSeb (g, o [5], o [6], 21);
					break;

				case 16:
					animal = GameForm.allAnimal_.ElementAt (o [1]);
					animal.Draw (g, o [5], o [6]);
					break;

				case 17:
					resChip_.DrawSeb (g, o [5], o [6], 17, o [1]); // 葉っぱ
					break;

				case 28:
					int x01 = o [5];
					int y01 = o [6];

					g.SetColor (0, 0, 0);
					g.FillRect (x01, y01, 1, 1);
					resGame_.DrawSeb (g, x01, y01, 98);
					// Slots 3 and 4 are two numbers drawn either side of the icon above the
					// object. They appear only when slot 4 is positive.
					int sec00 = o [3];
					int sec01 = o [4];
					if (sec01 > 0) {
						resCom_.DrawSeb (g, x01 - 2, y01 - 27, RESCOM_SEB_THRASH);
						DrawNumImage (g, RESCOM_SEB_NUM_14, sec00, x01 - 2 - 11, y01 - 28);
						DrawNumImage (g, RESCOM_SEB_NUM_14, sec01, x01 - 2 + 7, y01 - 28);
					}
					break;
					
				case 27:
					int x2 = o [5];
					int y2 = o [6];
					
					int index = o [1];
					int boundaryFrame = o [4];
					// Values below RESGAME_AREA_BOUNDARY_BASE are offsets from RESGAME_HUTI_00.
					// Larger values are used as image indexes unchanged.
					if (index < RESGAME_AREA_BOUNDARY_BASE) {
						index += RESGAME_HUTI_00;
					}
					DrawSeb (g, x2, y2, resGame_.seb[501], resGame_.img[index], boundaryFrame);
					break;

				case 19:
					int X = o [5];
					int Y = o [6];
					// When selection is blocked, sprite 60 is drawn first so sprite 56 sits on top
					// of it.
					if (GameForm.cantSelectCursor_) {
						resGame_.DrawSeb (g, X, Y, 60); // 建設カーソル
					}
					resGame_.DrawSeb (g, X, Y, 56); // 建設カーソル
					break;
				

				case 20:
					int x1 = o [5];
					int y1 = o [6];

					int move = GameForm.touchCursorDrawFrame_;
					// The fade value falls 12 per step of touchCursorDrawFrame_ from 40 above
					// RESCOM_SEB_AREA_INFO_FRAME, then is clamped into 0 to
					// RESCOM_SEB_AREA_INFO_FRAME. At step 0 it clamps to the maximum, and once the
					// step reaches (RESCOM_SEB_AREA_INFO_FRAME + 40) / 12 it is 0.
					int ur = AppData.RESCOM_SEB_AREA_INFO_FRAME - move * 12 + 40;
					if (ur < 0) {
						ur = 0;
					}
					if (ur > AppData.RESCOM_SEB_AREA_INFO_FRAME) {
						ur = AppData.RESCOM_SEB_AREA_INFO_FRAME;
					}
					// While dragging a road from a chosen start, the fade is forced to 0 so the
					// hint and cursor stay fully visible.
					if (GameForm.nowSetRoadKind_ != -1 && GameForm.setRoadStartX_ != -1 && GameForm.setRoadStartY_ != -1) {
						ur = 0;
					}
					g.SetRenderMode (1, AppData.RESCOM_SEB_AREA_INFO_FRAME - ur, ur);

					int kaze7 = 10;
					bool okCursor1 = true;

					// In road mode a blue hint box is drawn below the cursor. Its text depends on
					// whether the start cell can take a chip and has no area product.
					if (GameForm.nowSetRoadKind_ != -1) {
						int width = 98;
						int height = 17;
						int xB = x1 - width / 2 + 14;
						int yB = y1 + 30 + (10) + 3;
						g.SetColor (162, 204, 255);
						g.FillRect (xB, yB, width, height);
						g.SetColor (57, 127, 212);
						g.FillRect (xB + 1, yB + 1, width - 2, height - 2);
						if (ur < AppData.RESCOM_SEB_CONCOUR_LONG_FUKIDASHI) {
							string txt7 = string.Empty;
							// An invalid start cell switches the hint to the touch prompt and
							// clears okCursor1, which suppresses the four corner sprites below.
							if (GameForm.canSetChip_ [GameForm.setRoadStartX_] [GameForm.setRoadStartY_] == false) {
								txt7 = "開始地点をタッチ";
								okCursor1 = false;
							} else if (GameForm.GetAreaProductId (GameForm.setRoadStartX_, GameForm.setRoadStartY_) != -1) {
								txt7 = "開始地点をタッチ";
								okCursor1 = false;
							} else {
								txt7 = "ここからドラッグ";
							}
							g.SetFont (GameForm.font10px_);
							g.SetColor (255, 255, 255);
							g.DrawString (txt7, x1 + 14, yB + 3, 2);
							g.SetFont (GameForm.font12px_);
						}
					}

					// The four corner frames 0 to 3 are drawn 10 pixels left or right and 5 up or
					// down from the cursor centre.
					if (okCursor1) {
						resGame_.DrawSeb (g, x1 - kaze7, y1 - kaze7 / 2, 57, 0); // カーソル
						resGame_.DrawSeb (g, x1 - kaze7, y1 + kaze7 / 2, 57, 1); // カーソル
						resGame_.DrawSeb (g, x1 + kaze7, y1 - kaze7 / 2, 57, 2); // カーソル
						resGame_.DrawSeb (g, x1 + kaze7, y1 + kaze7 / 2, 57, 3); // カーソル
					}
					g.SetRenderMode ();
					break;				
				case 30:
					int upX = o [5];
					int upY = o [6];
					int upAmount = o [4];
					int upKind = o [3];
					
					DrawGauge (g, 100, upX, upY, upAmount, upKind);
					break;

				case 31:
					resGame_.DrawSeb (g, o [5], o [6], 80);
					break;
				}
			}
			// Render mode is reset after the loop so a mode left by any case does not leak into
			// later drawing. The depth is then returned to the front for the UI.
			g.SetRenderMode ();

			mm.SetDepthFront ();
		}

		public double Abs (double n)
		{
			if (n < 0) {
				return -1 * n;
			}
			return n;
		}

		public int Abs (int n)
		{
			if (n < 0) {
				return -1 * n;
			}
			return n;
		}

		public bool RandPer (int percent)
		{
			// Rolls 1 to 100 and succeeds when the roll is at most percent. So 30 succeeds on 30
			// of 100 rolls, 0 or less never succeeds, and 100 or more always does.
			int per = random.NextInt (100) + 1;
			if (per <= percent) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Same roll with 1 to 1000 for tenth-of-a-percent odds; 5 succeeds on 5 of 1000 rolls.
		/// </summary>
		public bool RandPer1000 (int percent)
		{
			int per = random.NextInt (1000) + 1;
			if (per <= percent) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Kind 0 record: position and a zero in slot 3. It is also queued by AddEffectGetBlock and
		/// AddEffectGetChip.
		/// </summary>
		public void AddEffectDamageHanabi (int x, int y)
		{
			effect_.AddElement (new float[] {
				0,
				x,
				y,
				0
			});
		}

		public void AddEffectGetMoney (int x, int y, int add, bool showBonus)
		{
			// A zero or negative amount adds neither the effect nor money.
			if (add <= 0) {
				return;
			}

			int bonus = 0;
			if (showBonus) {
				bonus = 1;
			}

			effect_.AddElement (new float[] {
				17,
				x,
				y,
				0,
				add,
				bonus
			});

			// The money is credited here as well, so callers must not call AddMoney again for the
			// same gain.
			AddMoney (add);
		}

		public void AddEffectChipAddBaseParam (int x, int y, int add, int kind)
		{
			if (add <= 0) {
				return;
			}

			effect_.AddElement (new float[] {
				27,
				x,
				y,
				0,
				add,
				kind
			});
		}

		public void AddEffectScoreUp (int x, int y, int add)
		{
			effect_.AddElement (new float[] {
				23,
				x,
				y,
				0,
				add
			});
		}

		/// <summary>
		/// Reuses kind 23 with a negated amount, so a sub of 5 is stored as -5.
		/// </summary>
		public void SubEffectScoreUp (int x, int y, int sub)
		{
			effect_.AddElement (new float[] {
				23,
				x,
				y,
				0,
				-sub
			});
		}

		/// <summary>
		/// Kind 24 stores productId in slot 6. AddEffectLevelUp searches that slot to find and end
		/// this effect.
		/// </summary>
		public void AddEffectExpUp (int x, int y, int kind, int add, int productId, bool showBonus)
		{
			int bonus = 0;
			if (showBonus) {
				bonus = 1;
			}

			effect_.AddElement (new float[] {
				24,
				x,
				y,
				0,
				kind,
				add,
				productId,
				bonus
			});
		}

		public void AddEffectStatusUp (int x, int y, int kind, int add, int productId)
		{
			effect_.AddElement (new float[] {
				28,
				x,
				y,
				0,
				kind,
				add,
				productId
			});
		}

		public void AddEffectKirakira (int x, int y)
		{
			effect_.AddElement (new float[] {
				16,
				x,
				y,
				0
			});
		}

		public void AddEffectKirakira2 (int x, int y)
		{
			effect_.AddElement (new float[] {
				26,
				x,
				y,
				0
			});
		}

		public void AddEffectSummonHanabi (int x, int y)
		{
			effect_.AddElement (new float[] {
				3,
				x,
				y,
				0
			});
		}

		public void AddEffectSummonHanabi2 (int x, int y)
		{
		}


		public void AddEffectHeart (int x, int y)
		{
			effect_.AddElement (new float[] {
				5,
				x,
				y,
				0,
				0,
				-2,
			});
		}

		public void AddEffectOnpu (int x, int y)
		{
			effect_.AddElement (new float[] {
				6,
				x,
				y,
				0,
				0,
				-2,
			});
		}

		public void AddEffectGeneratePlant (int x, int y)
		{
			effect_.AddElement (new float[] {
				22,
				x,
				y,
				0,
				0,
				-2,
			});
		}

		public void AddEffectOccurSpot (int x, int y, Chip c)
		{
			// Offsets the point by the chip's footprint: 8 pixels sideways per unit of width minus
			// height, and up 4 per unit of width plus height. A 3-by-1 chip moves 16 right and 16
			// up.
			int tempX = (c.GetSizeW () - c.GetSizeH ()) * 8;
			int tempY = -(c.GetSizeW () + c.GetSizeH ()) * 4;
			effect_.AddElement (new float[] {
				18,
				x + tempX,
				y + tempY,
				0,
				0,
				-2,
			});
		}

		public void AddEffectOccurZone (int x, int y)
		{
			int tempX = 0;
			int tempY = 0;
			effect_.AddElement (new float[] {
				20,
				x + tempX,
				y + tempY,
				0,
				0,
				-2,
			});
		}

		public void AddEffectChipFukidashi (int x, int y, Chip c, int upkind, int wait)
		{
			int kind = upkind;
			int tempX = (c.GetSizeW () - c.GetSizeH ()) * 8;
			int tempY = -(c.GetSizeW () + c.GetSizeH ()) * 4;
			effect_.AddElement (new float[] {
				30,
				x + tempX,
				y + tempY,
				0,
				kind,
				-2,
				wait,
			});
		}

		// 範囲内にアビリティ統合した場合、ボーナスがついたように見える。
		public void AddEffectUpChipParam (int x, int y, int kind, float amount, int count, int aroundChipProductId, int setChipProductId)
		{
			// The only visible result is a kind-26 sparkle offset 10 left and 3 down, queued when
			// amount is positive.
			if (amount <= 0) {
				return;
			}

			AddEffectKirakira2 (x - 10, y + 3);
		}


		public void AddEffectLevelUp (int x, int y, int kind, int frame, int productId)
		{
			// Kind 9 keeps productId in slot 8 and kind in slot 6.
			effect_.AddElement (new float[] {
				9,
				x,
				y,
				0,
				0,
				-2,
				kind,
				0,
				productId
			});
			// 経験値UPエフェクト削除
			for (int i = 0; i < effect_.Size(); i++) {
				float[] item = effect_.ElementAt (i);
				// Only the first kind-24 record with a matching productId gets slot 3 set to 9999,
				// and the method returns there. Later matching records are left as they are.
				if (item [0] == 24) {
					int pid = (int)item [6];
					if (pid == productId) {
						item [3] = 9999;
						return;
					}
				}
			}
		}

		public void AddEffectGetItem (int x, int y, int kind)
		{
			effect_.AddElement (new float[] {
				4,
				x,
				y,
				0,
				kind,
				0,
				0,
				0,
				0
			});
		}

		public void AddEffectDamage (int x, int y, int damage, int hp, int maxHp, int seb)
		{
			float up = 3;
			// With NextInt(20) from 0 to 19, the initial rise is 3.0 to 4.9, and x2 below is -1.0
			// to 0.9.
			up += random_.NextInt (20) / 10.0f;
			float x2 = 0.0f;
			x2 += (random_.NextInt (20) - 10.0f) / 10.0f;

			int wait_damage = 0;
			int kaze = 3;
			effect_.AddElement (new float[] {
				1,
				x,
				y,
				damage,
				up, // Y方向初速
				wait_damage,
				kaze,
				18,
				hp,
				maxHp,
				0,
				x2,
				seb
			});
		}

		/// <summary>
		/// Kind 2 stores val in slot 3, where most other kinds keep 0.
		/// </summary>
		public void AddEffectRockFallSign (int x, int y, int val)
		{
			effect_.AddElement (new float[] {
				2,
				x,
				y,
				val
			});
		}

		/// <summary>
		/// Slot 2 holds y - 1 while slot 8 keeps the original y. Slot 5 starts at -2.5, as in the
		/// medal and dig records.
		/// </summary>
		public void AddEffectSubParamUp (int x, int y, int kind, int amount)
		{
			effect_.AddElement (new float[] {
				8,
				x,
				y - 1,
				0,
				0,
				-2.5f,
				kind,
				amount,
				y,
			});
		}

		/// <summary>
		/// Kind 10 stores upVal in both slot 6 and slot 7.
		/// </summary>
		public void AddEffectMedalUp (int x, int y, int upVal)
		{
			int amount = upVal;
			effect_.AddElement (new float[] {
				10,
				x,
				y - 1,
				0,
				0,
				-2.5f,
				upVal,
				amount,
				y,
			});
		}

		public void AddEffectDigUp (int x, int y, int upVal)
		{
			int amount = upVal;
			effect_.AddElement (new float[] {
				31,
				x,
				y - 1,
				0,
				0,
				-2.5f,
				upVal,
				amount,
				y,

			});
		}

		/// <summary>
		/// The record is placed 6 left and 4 up from the given point. A kind-0 effect is also
		/// queued at 1 left and 8 up.
		/// </summary>
		public void AddEffectGetBlock (int x, int y, int kind)
		{
			int type = 1;

			effect_.AddElement (new float[] {
				11,
				x - 6,
				y - 4,
				0,
				0,
				-3.2f,
				kind,
				type,
			});

			AddEffectDamageHanabi (x - 1, y - 8);
		}

		public void AddEffectGetChip (int x, int y, int kind, int dir)
		{
			int type = 1;

			effect_.AddElement (new float[] {
				21,
				x - 6,
				y - 4,
				0,
				0,
				-3.2f,
				kind,
				type,
				dir,
			});

			AddEffectDamageHanabi (x - 1, y - 8);
		}

		public void AddEffectBlockSmoke (int x, int y)
		{
			int type = 1;
			effect_.AddElement (new float[] {
				13,
				x,
				y,
				0,
				0,
				-3.2f,
				type,
			});	
		}

		/// <summary>
		/// Kind 14 copies the chip's kind, direction and size, so later changes to the chip do not
		/// alter the effect.
		/// </summary>
		public void AddEffectSetChip (int x, int y, Chip chip)
		{
			effect_.AddElement (new float[] {
				14,
				x,
				y,
				0,
				0,
				-3.2f,
				chip.kind_,
				chip.dir_,
				chip.GetSizeW (),
				chip.GetSizeH (),
			});
		}

		/// <summary>
		/// A plain block reuses kind 14 with kind 0, direction 0 and a 1-by-1 size.
		/// </summary>
		public void AddEffectSetBlock (int x, int y)
		{
			effect_.AddElement (new float[] {
				14,
				x,
				y,
				0,
				0,
				-3.2f,
				0,
				0,
				1,
				1,
			});
		}

		public void AddEffectChipSpot (int x, int y, Chip chip)
		{
			effect_.AddElement (new float[] {
				19,
				x,
				y,
				0,
				0,
				-3.2f,
				chip.kind_,
				chip.dir_,
				chip.GetSizeW (),
				chip.GetSizeH (),
			});
		}

		/// <summary>
		/// This overload uses kind 15 and stores the block's mitameRand_ in slot 7.
		/// </summary>
		public void AddEffectSetBlock (int x, int y, Block block)
		{
			effect_.AddElement (new float[] {
				15,
				x,
				y,
				0,
				0,
				-3.2f,
				block.kind_,
				block.mitameRand_,
				1,
				1,
			});
		}

		public void AddEffectFlyingObjectAnimal (int sX, int sY, int eX, int eY, int animalProductId, int humanId)
		{
			int flyingWait = 30;
			float gravity = 0.5f;
			float vx = 0;
			float vy = 0;
			// The horizontal step covers the distance in flyingWait steps. The vertical step adds
			// gravity*flyingWait/2 to the straight-line rise, then the sign is flipped. From (0,
			// 100) to (60, 40) over 30 steps, vx = 2 and vy = -(2 + 7.5) = -9.5.
			vx = ((float)(eX - sX) / flyingWait);
			vy = ((float)(sY - eY) / flyingWait) + gravity * flyingWait * 0.50f;
			vy = -vy;
			effect_.AddElement (new float[] {
				29,
				sX, // dx0
				sY, // dy0
				eX, // dx1
				eY, // dy1
				0, // count_
				vx, // vx
				vy, // vy
				flyingWait,
				animalProductId,
				0, // 飛行物体の種類
				humanId, // 誰によって飛ばされたのか
			});
		}

		/// <summary>
		/// The same arc with 6 steps and slot 10 set to 1. The human id sits in slot 9, and there
		/// is no slot 11.
		/// </summary>
		public void AddEffectFlyingObjectFromWood (int sX, int sY, int eX, int eY, int humanId)
		{
			int flyingWait = 6;
			float gravity = 0.5f;
			float vx = 0;
			float vy = 0;
			vx = ((float)(eX - sX) / flyingWait);
			vy = ((float)(sY - eY) / flyingWait) + gravity * flyingWait * 0.50f;
			vy = -vy;
			effect_.AddElement (new float[] {
				29,
				sX, // dx0
				sY, // dy0
				eX, // dx1
				eY, // dy1
				0, // count_
				vx, // vx
				vy, // vy
				flyingWait,
				humanId,
				1, // 飛行物体の種類
			});
		}

		// セーブ専用(表示中の投擲物だけセーブする)。
		public void SerializeEffectAnimal (OutputStream stream)
		{
			// The first pass only counts records so the count can be written ahead of them. The
			// filter must stay identical to the write pass, or the reader would read the wrong
			// number of records.
			int cnt = 0;
			for (int i = 0; i < effect_.Size(); i++) {
				float[] item = effect_.ElementAt (i);
				if (item [0] == 29) {
					if (item [10] == 0 || item [10] == 1) {
						cnt++;
					}
				}
			}
			StreamUtil.WriteInt (stream, cnt);
			for (int i = 0; i < effect_.Size(); i++) {
				float[] item = effect_.ElementAt (i);
				if (item [0] == 29) {
					if (item [10] == 0 || item [10] == 1) {
						// Only slots 0 to 10 are written, 11 floats per record. That covers both
						// flying kinds, since slot 10 is the last slot of a wood record.
						for (int c = 0; c < 11; c++) {
							StreamUtil.WriteFloat (stream, item [c]);
						}
					}
				}
			}
		}

		// ロード専用。
		public void DeserializeEffectAnimal (InputStream stream)
		{
			// The count written first tells the loop how many 11-float records follow. The
			// restored records are appended after any effects already queued.
			int size = StreamUtil.ReadInt (stream);
			for (int i = 0; i < size; i++) {
				// Each saved record is read back as the 11 floats that SerializeEffectAnimal
				// writes; slot 11 is left 0, so an animal record loses its thrower id.
				float[] data = new float[12];
				for (int c = 0; c < 11; c++) {
					data [c] = StreamUtil.ReadFloat (stream);
				}
				effect_.AddElement (data);
			}
		}
	}
}
