/*
 * Draws every entry in effect_ for one frame. Each entry's world position in slots 1 and 2 becomes
 * a screen position by subtracting the camera offset. Slot 0 of each float array selects the kind,
 * and the other slots are read per kind as a counter, values, flags or a product id. Most kinds
 * draw one sprite from resEffect_, resCom_ or resGame_, with the frame taken from a counter, while
 * number popups go through DrawNumImage. Kinds 28, 24 and 9 find the human in GameForm.allHumans_
 * with a matching productId_ and write its position back into slots 1 and 2, so the effect tracks
 * that human. Branches that change the render mode or clip reset it before the next entry.
 */
using System;
using bririlin.unity.ui;
using bririlin.unity.util;
using java.util;
using game;
using form;
using data;

namespace main
{
	public partial class AppData
	{
		/// <summary>
		/// Entries are visited in list order, so later entries are drawn after earlier ones. A kind
		/// that no branch matches draws nothing, and no entry is removed here.
		/// </summary>
		public void DrawEffect(Graphics g, int camX, int camY)
		{
			for (int i = 0; i < effect_.Size(); i++)
			{
				float[] eff = effect_.ElementAt(i);
				int kind = (int)eff[0];
				if (kind == 0)
				{
					float x = eff[1] - (float)camX;
					float y = eff[2] - (float)camY;
					// The counter in slot 3 is halved and wrapped to 3 frames. For example,
					// counter 7 gives 7/2=3 and 3%3=0, so the frame changes every 2 counts.
					resEffect_.DrawSeb(g, (float)((int)x), (float)((int)y), 2, (int)eff[3] / 2 % 3);
				}
				else if (kind == 17)
				{
					float x = eff[1] - (float)camX;
					float y = eff[2] - (float)camY;
					DrawNumImage(g, 138, (long)((int)eff[4]), (int)x - 1, (int)y, 2);
					int digits = GameForm.GetKeta((int)eff[4]);
					// The number starts at x-1, and frame 10 of group 138 sits to its right, moved
					// 3 px per unit of GetKeta's result. For example, a result of 3 gives x+10.
					resCom_.DrawSeb(g, (float)((int)x + 1 + digits * 3), (float)((int)y), 138, 10);
					// Slot 5 equal to 1 adds resGame_ sprite 85 above and to the left.
					if ((int)eff[5] == 1)
					{
						resGame_.DrawSeb(g, (float)((int)x - 8), (float)((int)y - 9), 85);
					}
				}
				else if (kind == 27)
				{
					// The anchor is moved 27 px right, and the other sprites are placed to its
					// left, moving further left as GetKeta's result grows. For example, 2 gives
					// frame 12 at x-15 and the slot-5 icon of group 190 at x-33.
					float x = eff[1] - (float)camX + 27f;
					float y = eff[2] - (float)camY;
					DrawNumImage(g, 141, (long)((int)eff[4]), (int)x - 1, (int)y, 2);
					int digits = GameForm.GetKeta((int)eff[4]);
					resCom_.DrawSeb(g, (float)((int)x + 1 - digits * 3 - 10), (float)((int)y), 141, 12);
					int baseIcon = (int)eff[5];
					resCom_.DrawSeb(g, (float)((int)x - 1 - digits * 3 - 26), (float)((int)y - 3), 190, baseIcon);
				}
				else if (kind == 23)
				{
					float x = eff[1] - (float)camX;
					float y = eff[2] - (float)camY - 5f;
					int spacing = 3;
					int value = (int)eff[4];
					int digits = GameForm.GetKeta(value);
					// Values above zero use number group 37, and zero or negative values use 264.
					// Both put frame 10 at x - result*3 - 9, so a result of 3 puts it at x-18.
					if (value > 0)
					{
						DrawNumImage(g, 37, (long)value, (int)x - 1 + 1, (int)y, 2);
						resCom_.DrawSeb(g, (float)((int)x - digits * spacing - 14 + 5), (float)((int)y), 37, 10);
					}
					else
					{
						DrawNumImage(g, 264, (long)value, (int)x - 1 + 1, (int)y, 2);
						resCom_.DrawSeb(g, (float)((int)x - digits * spacing - 14 + 5), (float)((int)y), 264, 10);
					}
				}
				else if (kind == 25)
				{
					float x = eff[1] - (float)camX;
					float y = eff[2] - (float)camY - 5f;
					Balloon balloon = null;
					// The flag only chooses the label text. Both balloons use the same color
					// value, font size and spacing.
					if (!GameDefines.ISForShenHe)
					{
						balloon = new Balloon("自然UP", -15972869);
					}
					else
					{
						balloon = new Balloon("自然上升", -15972869);
					}
					balloon.FontSize = 8;
					balloon.SetSpace(-1, -1, -2, -2, null);
					balloon.Draw(g, x + 15f, y + 5f);
				}
				else if (kind == 28)
				{
					// Slot 3 is the counter, slot 4 picks the stat (0 to 3), slot 5 is the signed
					// change and slot 6 is the product id. A negative change selects the down
					// variants of group 208 throughout.
					int frame = (int)eff[3];
					int param = (int)eff[4];
					int delta = (int)eff[5];
					int before = 0;
					int current = 0;
					bool isDown = false;
					if (delta < 0)
					{
						isDown = true;
					}
					float x = 0f;
					float y = 0f;
					int productId = (int)eff[6];
					for (int j = 0; j < GameForm.allHumans_.Size(); j++)
					{
						Human human = GameForm.allHumans_.ElementAt(j);
						if (human.productId_ == productId)
						{
							Human baseHuman = human.GetThisBaseHuman();
							eff[1] = human.GetQuaX();
							eff[2] = human.GetQuaY();
							// The offsets net to x-12 and y-36 from the human's screen position.
							x = eff[1] - (float)camX + 10f - 20f - 2f;
							y = eff[2] - (float)camY - 5f - 25f - 6f - 7f + 7f;
							if (isDown)
							{
								resCom_.DrawSeb(g, x, y, 208, 18);
							}
							else
							{
								resCom_.DrawSeb(g, x, y, 208, 19);
							}
							string label = string.Empty;
							// The earlier value is rebuilt as current minus change, so a stat of
							// 50 with change +5 shows 45 first. A stat index outside 0 to 3 leaves
							// the label empty and both numbers 0.
							switch (param)
							{
							case 0:
								label = "運動";
								current = baseHuman.staSport_;
								before = baseHuman.staSport_ - delta;
								break;
							case 1:
								label = "魅力";
								current = baseHuman.staIQ_;
								before = baseHuman.staIQ_ - delta;
								break;
							case 2:
								label = "ラブ";
								current = baseHuman.staSense_;
								before = baseHuman.staSense_ - delta;
								break;
							case 3:
								label = "ｶﾘｽﾏ";
								current = baseHuman.staCharm_;
								before = baseHuman.staCharm_ - delta;
								break;
							}
							g.SetFont(GameForm.font10px_);
							g.SetColor(230, 230, 230);
							// The label is drawn twice, light gray first and then blue one pixel
							// higher, so the gray shows below the blue text.
							g.DrawString(label, x + 13f, y + 4f + 6f, 34);
							g.SetColor(22, 22, 255);
							g.DrawString(label, x + 13f, y + 4f - 1f + 6f, 34);
							g.SetFont(GameForm.font12px_);
							int offsetY = 0;
							// During counts 23 to 25 the numbers are raised 1 px.
							if (frame >= 23 && frame < 26)
							{
								offsetY = -1;
							}
							// Counts below 30 show the size of the change. The sign is dropped
							// because the up or down sprites already show the direction.
							if (frame < 30)
							{
								int absDelta = delta;
								if (absDelta < 0)
								{
									absDelta *= -1;
								}
								DrawNumImage(g, 165, (long)absDelta, (int)x + 43, (int)y + 4 + offsetY, 2);
							}
							int numSeb = 209;
							if (isDown)
							{
								numSeb = 210;
							}
							// Counts 30 to 35 show the old value and 36 onward show the new one,
							// using group 209 for a rise or 210 for a fall.
							if (frame >= 30 && frame < 36)
							{
								DrawNumImage(g, numSeb, (long)before, (int)x + 38, (int)y + 4 + offsetY, 2);
							}
							else if (frame >= 36)
							{
								DrawNumImage(g, numSeb, (long)current, (int)x + 38, (int)y + 4 + offsetY, 2);
							}
							int arrowFrame = -1;
							int start = 0;
							int step = 6;
							// The arrow windows are [0,3), [3,9), [9,16), [16,24) and [24,30).
							// They give frames 13 to 17 for a rise or 8 to 12 for a fall, and no
							// arrow is drawn from count 30 on.
							if (frame >= start + step * 0 && frame < start + step * 1 - 3)
							{
								arrowFrame = 13;
								if (isDown)
								{
									arrowFrame = 8;
								}
							}
							else if (frame >= start + step * 1 - 3 && frame < start + step * 2 - 3)
							{
								arrowFrame = 14;
								if (isDown)
								{
									arrowFrame = 9;
								}
							}
							else if (frame >= start + step * 2 - 3 && frame < start + step * 3 - 2)
							{
								arrowFrame = 15;
								if (isDown)
								{
									arrowFrame = 10;
								}
							}
							else if (frame >= start + step * 3 - 2 && frame < start + step * 4)
							{
								arrowFrame = 16;
								if (isDown)
								{
									arrowFrame = 11;
								}
							}
							else if (frame >= start + step * 4 && frame < start + step * 5)
							{
								arrowFrame = 17;
								if (isDown)
								{
									arrowFrame = 12;
								}
							}
							if (arrowFrame != -1)
							{
								int shift = 0;
								if (isDown)
								{
									shift = 1;
								}
								// The down arrow is drawn one pixel lower.
								resCom_.DrawSeb(g, (float)((int)x + 13 + 14), (float)((int)y + 4 - 3 + shift), 208, arrowFrame);
							}
							if (!isDown)
							{
								// Only rises get a sparkle: frame 20 for counts 30 to 32, 21 for
								// 33 to 35 and 22 for 36 to 38, then none.
								int sparkleFrame = -1;
								int sparkleStart = 30;
								if (frame >= sparkleStart && frame < sparkleStart + 3)
								{
									sparkleFrame = 20;
								}
								if (frame >= sparkleStart + 3 && frame < sparkleStart + 6)
								{
									sparkleFrame = 21;
								}
								if (frame >= sparkleStart + 6 && frame < sparkleStart + 9)
								{
									sparkleFrame = 22;
								}
								if (sparkleFrame != -1)
								{
									resCom_.DrawSeb(g, (float)((int)x + 13 + 6), (float)((int)y + 4 - 13), 208, sparkleFrame);
								}
							}
							// The search stops at the first matching human. If no human matches,
							// nothing is drawn for this entry.
							break;
						}
					}
				}
				else if (kind == 24)
				{
					int bonus = 0;
					// Slot 5 is used only when no human matches. A match replaces it with the
					// human's nowUpExpRest_, and if nothing matches, x and y stay 0.
					int rest = (int)eff[5];
					float x = 0f;
					float y = 0f;
					int productId = (int)eff[6];
					for (int k = 0; k < GameForm.allHumans_.Size(); k++)
					{
						Human human = GameForm.allHumans_.ElementAt(k);
						if (human.productId_ == productId)
						{
							Human baseHuman = human.GetThisBaseHuman();
							rest = (int)human.nowUpExpRest_;
							eff[1] = human.GetQuaX();
							eff[2] = human.GetQuaY();
							x = eff[1] - (float)camX + 10f;
							y = eff[2] - (float)camY - 5f - 25f - 6f;
							int gaugeWidth = 0;
							int needNextLvExp = baseHuman.GetNeedNextLvExp();
							int nowExp = baseHuman.GetNowExp();
							gaugeWidth = 31;
							// The 31 px gauge takes the needed and current exp from the base
							// human, not from the tracked human.
							DrawExpGauge(g, gaugeWidth, (int)x - 10, (int)y + 11, needNextLvExp, nowExp);
						}
					}
					int digits = GameForm.GetKeta(rest);
					int digitWidth = 8;
					// Half of digitWidth, 4 px, is subtracted per unit of GetKeta's result. With 3
					// the number starts at x+5, frame 10 at x-4 and sprite 86 at x-18.
					DrawNumImage(g, 171, (long)(rest + bonus), (int)x + 8 - digitWidth / 2 * digits + 9, (int)y, 1);
					resCom_.DrawSeb(g, (float)((int)x - 1 - digitWidth / 2 * digits + 9), (float)((int)y), 171, 10);
					int offsetX = 0;
					resGame_.DrawSeb(g, (float)((int)x - 11 + offsetX - digitWidth / 2 * digits + 9 - 4), (float)((int)y + 1 - 3), 86);
					// Slot 7 equal to 1 adds resGame_ sprite 85.
					if ((int)eff[7] == 1)
					{
						resGame_.DrawSeb(g, (float)((int)x - 7), (float)((int)y + 11 - 21), 85);
					}
				}
				else if (kind == 16)
				{
					float x = eff[1] - (float)camX;
					float y = eff[2] - (float)camY;
					// Two frames alternate, each held for 4 counts.
					resEffect_.DrawSeb(g, (float)((int)x), (float)((int)y), 14, (int)eff[3] / 4 % 2);
				}
				else if (kind == 26)
				{
					float x = eff[1] - (float)camX;
					float y = eff[2] - (float)camY;
					resEffect_.DrawSeb(g, (float)((int)x), (float)((int)y), 16, (int)eff[3] / 4 % 2);
				}
				else if (kind == 3)
				{
					float x = eff[1] - (float)camX;
					float y = eff[2] - (float)camY;
					// Five frames change every 4 counts. Kind 12 uses the same group 3 at twice
					// the speed.
					resEffect_.DrawSeb(g, (float)((int)x), (float)((int)y), 3, (int)eff[3] / 4 % 5);
				}
				else if (kind == 12)
				{
					float x = eff[1] - (float)camX;
					float y = eff[2] - (float)camY;
					resEffect_.DrawSeb(g, (float)((int)x), (float)((int)y), 3, (int)eff[3] / 2 % 5);
				}
				else if (kind == 4)
				{
					try
					{
						float x = eff[1] - (float)camX + 4f;
						float y = eff[2] - (float)camY - 26f;
						int frame = (int)eff[3];
						// The item is drawn twice: first with the scale from scaledFrame_ and a
						// second argument of counter*6+60, then at scale 1 with 0.
						DrawScaledTransItemImage(g, (int)x, (int)y, this.scaledFrame_[frame], frame * 6 + 60, Item.GetSebFromKind((int)eff[4]));
						DrawScaledTransItemImage(g, (int)x, (int)y, 1f, 0, Item.GetSebFromKind((int)eff[4]));
					}
					catch (Exception)
					{
						Log.Print(string.Concat(new object[]
						{
							"AppData EFF_GET_ITEMでエラー  (int)eff[4] : ",
							(int)eff[4]
						}));
					}
				}
				else if (kind == 5)
				{
					float x = eff[1] - (float)camX;
					float y = eff[2] - (float)camY;
					resEffect_.DrawSeb(g, (float)((int)x), (float)((int)y), 6, 1);
				}
				else if (kind == 6)
				{
					float x = eff[1] - (float)camX;
					float y = eff[2] - (float)camY;
					resEffect_.DrawSeb(g, (float)((int)x), (float)((int)y), 7, 1);
				}
				else if (kind == 22)
				{
					float x = eff[1] - (float)camX;
					float y = eff[2] - (float)camY;
					DrawFukidashi(g, (int)x, (int)y, "誕生");
				}
				else if (kind == 18 || kind == 20)
				{
					float x = eff[1] - (float)camX;
					float y = eff[2] - (float)camY;
					// Kinds 18 and 20 share a 2-frame cycle of 7 counts per frame and differ only
					// in group, 15 or 19.
					int frame = (int)eff[3] / 7 % 2;
					if (kind == 18)
					{
						resEffect_.DrawSeb(g, (float)((int)x), (float)((int)y), 15, frame);
					}
					if (kind == 20)
					{
						resEffect_.DrawSeb(g, (float)((int)x), (float)((int)y), 19, frame);
					}
				}
				else if (kind == 30)
				{
					// The sprite is drawn only while slot 6 is 0, with its frame taken from slot
					// 4. Each such draw also updates GameForm's talk timer and event flag, so
					// drawing has side effects on game state.
					if (eff[6] == 0f)
					{
						float x = eff[1] - (float)camX;
						float y = eff[2] - (float)camY;
						int frame = (int)eff[4];
						resGame_.DrawSeb(g, (float)((int)x), (float)((int)y), 102, frame);
						if (!GameForm.ExEventFlag_[8])
						{
							GameForm.showTalk30_ = 40;
						}
						GameForm.SetExEventFlagTrue(10008);
					}
				}
				else if (kind == 7)
				{
					float x = eff[1] - (float)camX;
					float y = eff[2] - (float)camY;
					int frame = 0;
					// Slot 6 is compared against the Chip parameter constants. A value with no
					// match keeps frame 0, the same frame as PARAM_SCENE.
					if (eff[6] == Chip.PARAM_SCENE)
					{
						frame = 0;
					}
					else if (eff[6] == Chip.PARAM_CHARM)
					{
						frame = 1;
					}
					else if (eff[6] == Chip.PARAM_ATMOS)
					{
						frame = 2;
					}
					resEffect_.DrawSeb(g, (float)((int)x), (float)((int)y), 8, frame);
				}
				else if (kind == 8)
				{
					float x = eff[1] - (float)camX;
					float y = eff[2] - (float)camY;
					int frame = (int)eff[6];
					resCom_.DrawSeb(g, (float)((int)x), (float)((int)y), 60, frame);
				}
				else if (kind == 10)
				{
					float x = eff[1] - (float)camX;
					float y = eff[2] - (float)camY;
					int frame = (int)eff[3] / 4 % 6;
					resGame_.DrawSeb(g, (float)((int)x), (float)((int)y), 92, frame);
				}
				else if (kind == 31)
				{
					float x = eff[1] - (float)camX;
					float y = eff[2] - (float)camY;
					int frame = 0;
					resGame_.DrawSeb(g, (float)((int)x), (float)((int)y), 38, frame);
				}
				else if (kind == 1)
				{
					double x = (double)(eff[1] - (float)camX);
					// The number is raised by slot 5 and 7 px, while the gauge stays on the
					// unshifted row gaugeY.
					double y = (double)(eff[2] - (float)camY + eff[5] - 7f);
					int gaugeY = (int)eff[2] - camY;
					int gaugeWidth = 11;
					// When slot 8 is zero or less, slot 10 runs group 14 frames 0 to 3. Frame 0
					// covers timers below 6, including negative ones, then each frame lasts 3
					// counts, and nothing is drawn from timer 15 on.
					if ((int)eff[8] <= 0)
					{
						int timer = (int)eff[10];
						int frame = 0;
						if (timer >= 0 && timer < 6)
						{
							frame = 0;
						}
						else if (timer >= 6 && timer < 9)
						{
							frame = 1;
						}
						else if (timer >= 9 && timer < 12)
						{
							frame = 2;
						}
						else if (timer >= 12 && timer < 15)
						{
							frame = 3;
						}
						if (timer < 15)
						{
							resCom_.DrawSeb(g, (float)((int)x), (float)gaugeY, 14, frame);
						}
					}
					else
					{
						resCom_.DrawSeb(g, (float)((int)x), (float)gaugeY, 12, 0);
						// The fill is frame 1 clipped to slot 8 divided by slot 9 of the 11 px
						// bar, starting at x+2. For example, 3 of 6 gives 5.5, truncated to 5 px.
						g.SetClip((int)x + 2, gaugeY, (int)((double)eff[8] / (double)eff[9] * (double)gaugeWidth), 6f);
						resCom_.DrawSeb(g, (float)((int)x), (float)gaugeY, 12, 1);
						g.ClearClip();
					}
					// Slot 12 picks the number sprite group, and slot 3 holds the value.
					int numSeb = (int)eff[12];
					DrawNumImage(g, numSeb, (long)((int)eff[3]), (int)x, (int)y);
				}
				else if (kind == 9)
				{
					float x = 0f;
					float y = 0f;
					int productId = (int)eff[8];
					for (int l = 0; l < GameForm.allHumans_.Size(); l++)
					{
						Human human = GameForm.allHumans_.ElementAt(l);
						if (human.productId_ == productId)
						{
							Human baseHuman = human.GetThisBaseHuman();
							eff[1] = human.GetQuaX();
							eff[2] = human.GetQuaY();
							x = eff[1] - (float)camX + 1f;
							y = eff[2] - (float)camY - 5f - 20f + 5f;
							int elapsed = (int)eff[3];
							// For the first 10 counts the sprite rises by LVUP_MOVE[counter], and
							// after that it holds at LVUP_MOVE[10]. This needs that table to have
							// at least 11 entries.
							if (elapsed < 10)
							{
								y -= AppData.LVUP_MOVE[elapsed];
							}
							else
							{
								y -= AppData.LVUP_MOVE[10];
							}
							int sebFrame = 6;
							// Frames 6 and 7 alternate every 4 counts.
							int blink = (int)eff[3] / 4 % 2;
							sebFrame += blink;
							resGame_.DrawSeb(g, (float)((int)x), (float)((int)y), 34, sebFrame);
						}
					}
				}
				else if (kind == 11)
				{
					float x = eff[1] - (float)camX;
					float y = eff[2] - (float)camY;
					int blockKind = (int)eff[6];
					Block.DrawBlock(g, blockKind, (int)x, (int)y);
				}
				else if (kind == 21)
				{
					float x = eff[1] - (float)camX;
					float y = eff[2] - (float)camY;
					int chipKind = (int)eff[6];
					int dir = (int)eff[8];
					// A throwaway Chip is built only to draw kind slot 6 in direction slot 8.
					Chip chip = new Chip();
					chip.kind_ = chipKind;
					chip.dir_ = dir;
					chip.DrawOrgImg(g, (int)x, (int)y, dir);
				}
				else if (kind == 13)
				{
					float x = eff[1] - (float)camX;
					float y = eff[2] - (float)camY;
					int frm = (int)eff[3] / 4 % 2;
					// Alpha is 295 - 12*counter, clamped to 0 to 255. Counter 0 gives 255, 10
					// gives 175, and 25 or more gives 0. Nothing is drawn unless screen quality is
					// high.
					int alpha = 255 - (int)eff[3] * 12 + 40;
					if (alpha < 0)
					{
						alpha = 0;
					}
					if (alpha > 255)
					{
						alpha = 255;
					}
					if (this.IsScreenQualityHigh())
					{
						g.SetRenderMode(1, alpha, 255 - alpha);
						resEffect_.DrawSeb(g, (float)((int)x), (float)((int)y), 12, frm);
						g.SetRenderMode();
					}
				}
				else if (kind == 19)
				{
					float x = eff[1] - (float)camX;
					float y = eff[2] - (float)camY;
					int frm = (int)eff[3] / 8 % 2;
					g.SetRenderMode(1, 175, 80);
					int offsetX = 0;
					int offsetY = 0;
					for (int m = 0; m < (int)eff[8]; m++)
					{
						for (int n = 0; n < (int)eff[9]; n++)
						{
							// Slots 8 and 9 give the grid size. Each step of m moves +14,-7 and
							// each step of n moves -14,-7, so m=1 with n=1 lands at 0,-14.
							offsetX = m * 14 - n * 14;
							offsetY = (m + n) * -7;
							resCom_.DrawSeb(g, (float)((int)x + offsetX), (float)((int)y + offsetY), 152, frm);
						}
					}
					g.SetRenderMode();
				}
				else if (kind == 14)
				{
					float x = eff[1] - (float)camX;
					float y = eff[2] - (float)camY;
					int frame = (int)eff[3] / 3 % 4;
					int baseX = (int)x;
					int baseY = (int)y - 36;
					g.SetRenderMode(1, 230, 25);
					int offsetX = 0;
					int offsetY = 0;
					for (int m = 0; m < (int)eff[8]; m++)
					{
						for (int n = 0; n < (int)eff[9]; n++)
						{
							offsetX = m * 14 - n * 14;
							offsetY = (m + n) * -7;
							resEffect_.DrawSeb(g, (float)(baseX + offsetX), (float)(baseY + offsetY), 13, frame);
						}
					}
					// Alpha is 295 - 30*counter, so counter 2 gives 235 and counter 10 or more
					// gives 0. The chip is then drawn with the two blend arguments swapped from
					// that alpha.
					int alpha = 255 - (int)eff[3] * 30 + 40;
					if (alpha < 0)
					{
						alpha = 0;
					}
					if (alpha > 255)
					{
						alpha = 255;
					}
					g.SetRenderMode(1, 255 - alpha, alpha);
					// The chip copies only its kind from chipData_[slot 6], with its direction
					// from slot 7.
					Chip source = chipData_[(int)eff[6]];
					Chip chip = new Chip(source.kind_, 0.0, 0.0);
					chip.dir_ = (int)eff[7];
					chip.Draw(g, (int)x, (int)y, 0);
					g.SetRenderMode();
				}
				else if (kind == 15)
				{
					float x = eff[1] - (float)camX;
					float y = eff[2] - (float)camY;
					int frame = (int)eff[3] / 3 % 4;
					int baseX = (int)x;
					int baseY = (int)y - 36;
					g.SetRenderMode(1, 230, 25);
					int offsetX = 0;
					int offsetY = 0;
					for (int m = 0; m < (int)eff[8]; m++)
					{
						for (int n = 0; n < (int)eff[9]; n++)
						{
							offsetX = m * 14 - n * 14;
							offsetY = (m + n) * -7;
							resEffect_.DrawSeb(g, (float)(baseX + offsetX), (float)(baseY + offsetY), 13, frame);
						}
					}
					// The same fade runs at 20 per count, reaching 0 at counter 15. The block
					// copies its kind from blockData_[slot 6] and takes mitameRand_ from slot 7.
					int alpha = 255 - (int)eff[3] * 20 + 40;
					if (alpha < 0)
					{
						alpha = 0;
					}
					if (alpha > 255)
					{
						alpha = 255;
					}
					g.SetRenderMode(1, 255 - alpha, alpha);
					Block source = blockData_[(int)eff[6]];
					Block block = new Block();
					block.mitameRand_ = (int)eff[7];
					block.kind_ = source.kind_;
					block.Draw(g, (int)x, (int)y);
					g.SetRenderMode();
				}
				else if (kind == 29)
				{
					float x = eff[1] - (float)camX;
					float y = eff[2] - (float)camY;
					// Frame 2 of group 21 is drawn with no animation.
					resEffect_.DrawSeb(g, (float)((int)x), (float)((int)y), 21, 2);
				}
			}
		}
	}
}
