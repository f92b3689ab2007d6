/*
 * Per-frame effect updates, item and gauge drawing, scroll-bar touch regions, road and fence
 * drawing, popup queueing, and small time, rounding and number-formatting helpers for AppData.
 * UpdateEffect walks effect_, a list of float arrays whose slot 0 selects a behaviour. It moves or
 * counts down each entry and removes finished ones. Some entries also award dig points, medals,
 * love or interest through form.GameForm. The AddPopup variants append to popupBuffer_.
 * UpdatePopupBuffer advances frame counters and slide offsets on that buffer, and DrawPopupBuffer
 * draws its first two entries at those offsets. The scroll helpers compute a bar position, then
 * register a touch region with surface.GameView.AddTouch rather than drawing a thumb.
 */
using System;
using java.lang;
using Assets.Scripts.data;
using bririlin.unity;
using bririlin.unity.ui;
using bririlin.unity.util;

namespace main
{
    public partial class AppData
    {
        /// <summary>
        /// Advances every queued effect by one update. Each entry is a float array: e[0] picks the
        /// branch, and most branches use e[3] as a frame counter with a fixed lifetime. The
        /// branches that move use e[1]/e[2] as coordinates and e[4]/e[5] as per-update steps. A few
        /// branches act on game state at their first or last frame.
        /// </summary>
        public void UpdateEffect()
        {
            int i;

            // Walks from the last index down, so RemoveElementAt(i) only shifts entries already
            // visited. An empty list gives i = -1 and the loop never runs.
            i = effect_.Size() - 1;
            while (i >= 0)
            {
                float[] e = effect_.ElementAt(i);
                int id = (int)e[0];

                if (id == 0)
                {
                    // Lifetime is counted by e[3]; starting from 0 the entry survives 6 updates,
                    // reaching 6 on the sixth and being removed then.
                    e[3]++;  // frame
                    if (e[3] >= 6) effect_.RemoveElementAt(i);
                }
                else if (id == 17)
                {
                    // moneyMove_ is indexed with the frame before it is incremented, so starting
                    // from 0 this branch reads indexes 0..39 and id 27 reads 0..59; the table has
                    // to be that long.
                    e[2] -= moneyMove_[(int)e[3]];  // frame
                    e[3]++;
                    if (e[3] >= 40) effect_.RemoveElementAt(i);
                }
                else if (id == 27)
                {
                    e[2] -= moneyMove_[(int)e[3]];  // frame
                    e[3]++;
                    if (e[3] >= 60) effect_.RemoveElementAt(i);
                }
                else if (id == 23)
                {
                    // Same rise as the money branches but driven by scoreMove_, reading indexes up
                    // to 39 when e[3] starts at 0.
                    e[2] -= scoreMove_[(int)e[3]];  // frame
                    e[3]++;
                    if (e[3] >= 40) effect_.RemoveElementAt(i);
                }
                else if (id == 25)
                {
                    e[2] -= scoreMove_[(int)e[3]];  // frame
                    e[3]++;
                    if (e[3] >= 40) effect_.RemoveElementAt(i);
                }
                else if (id == 28)
                {
                    // Ids 28 and 24 only count frames and vanish after 70; ids 16, 26 and 3 below
                    // do the same with 20, id 12 with 10.
                    e[3]++;
                    if (e[3] >= 70) effect_.RemoveElementAt(i);
                }
                else if (id == 24)
                {
                    e[3]++;
                    if (e[3] >= 70) effect_.RemoveElementAt(i);
                }
                else if (id == 16)
                {
                    e[3]++;  // frame
                    if (e[3] >= 20) effect_.RemoveElementAt(i);
                }
                else if (id == 26)
                {
                    e[3]++;
                    if (e[3] >= 20) effect_.RemoveElementAt(i);
                }
                else if (id == 3)
                {
                    e[3]++;
                    if (e[3] >= 20) effect_.RemoveElementAt(i);
                }
                else if (id == 12)
                {
                    e[3]++;  // frame
                    if (e[3] >= 10) effect_.RemoveElementAt(i);
                }
                else if (id == 5)
                {
                    e[3]++;  // frame

                    // A zero horizontal step means not yet chosen, so a random ±0.2 drift is
                    // picked on the first update and kept afterwards.
                    if (e[4] == 0)
                    {
                        int rnd = Random(2);
                        if (rnd == 0) e[4] = -0.2f;
                        else if (rnd == 1) e[4] = +0.2f;
                    }

                    // e[5] grows by 0.2 every update, so the fall accelerates: from e[5] = 0 the
                    // entry drops 0.2, 0.4 and 0.6 on its first three updates, 1.2 in total.
                    e[5] += 0.2f;  // use as constant veocity-down
                    e[1] += e[4];
                    e[2] += e[5];
                    if (e[3] >= 20) effect_.RemoveElementAt(i);
                }
                else if (id == 6)
                {
                    e[3]++;  // frame

                    if (e[4] == 0)
                    {
                        int rnd = Random(2);
                        if (rnd == 0) e[4] = -0.2f;
                        else if (rnd == 1) e[4] = +0.2f;
                    }

                    e[5] += 0.2f;  // use as constant veocity-down
                    e[1] += e[4];
                    e[2] += e[5];
                    if (e[3] >= 20) effect_.RemoveElementAt(i);
                }
                else if (id == 22)
                {
                    e[3]++;  // frame
                    if (e[3] >= 100) effect_.RemoveElementAt(i);
                }
                else if (id == 18 || id == 20)
                {
                    e[3]++;  // frame
                    // Ids 18 and 20 start with a negative e[5] that decays toward 0 and is clamped
                    // there, so the rise slows to a stop: -0.6 becomes -0.48, -0.36, -0.24, -0.12,
                    // then 0 after five updates.
                    e[5] += 0.12f;
                    if (e[5] > 0) e[5] = 0; // LIMIT
                    e[2] += e[5];
                    if (e[3] >= 60) effect_.RemoveElementAt(i);
                }
                else if (id == 30)
                {
                    // e[6] is a start delay. While it counts down the frame counter is frozen and
                    // nothing moves, so the total life is the delay plus 60 updates when e[3]
                    // starts at 0.
                    int waitFrame = (int)e[6];
                    if(waitFrame > 0)
                    {
                        e[6]--;
                    }
                    else
                    {
                        e[3]++;  // frame
                        e[5] += 0.12f;
                        if (e[5] > 0) e[5] = 0; // LIMIT
                        e[2] += e[5];
                        if (e[3] >= 60) effect_.RemoveElementAt(i);
                    }
                }
                else if (id == 7)
                {
                    e[3]++;  // frame

                    if (e[4] == 0)
                    {
                        int rnd = Random(2);
                        if (rnd == 0) e[4] = -0.2f;
                        else if (rnd == 1) e[4] = +0.2f;
                    }

                    e[5] += 0.2f;  // use as constant veocity-down
                    e[1] += e[4];
                    e[2] += e[5];
                    if (e[3] >= 20) effect_.RemoveElementAt(i);
                }

                else if (id == 8)
                {
                    e[3]++;  // frame

                    if (e[4] == 0)
                    {
                        int rnd = Random(2);
                        // The drift is a random number of hundredths rather than a fixed 0.2; if
                        // the roll gives 0, e[4] stays 0 and is re-rolled on the next update.
                        if (rnd == 0) e[4] = -Random(44) / 100f;
                        else if (rnd == 1) e[4] = +Random(44) / 100f;
                    }

                    // The downward acceleration is re-rolled every update instead of the constant
                    // 0.2 used by ids 5 to 7.
                    e[5] += Random(30) / 100f;  // use as constant veocity-down
                    e[1] += e[4];
                    e[2] += e[5];

                    // e[8] is the floor line. Crossing it mirrors the overshoot back: with e[8] =
                    // 100 and e[2] = 103, diff is -3 and e[2] becomes 97. The vertical step is
                    // reversed and reduced by 20%, so 5 becomes -4.
                    if (e[2] >= e[8])
                    {
                        float diff = e[8] - e[2];
                        e[2] = e[2] + diff * 2;
                        e[5] = e[5] * -0.8f;
                    }

                    if (e[3] >= 60)
                        effect_.RemoveElementAt(i);
                }

                else if(id == 31)
                {
                    // The dig-point award runs only while e[3] is still 0, before the first
                    // increment, so it happens once per entry; the rest of the branch is the same
                    // bouncing motion as id 8.
                    if(e[3] == 0)
                    {
                        form.GameForm.AddDigPoint((int)e[6]);
                    }

                    e[3]++;  // frame

                    if (e[4] == 0)
                    {
                        int rnd = Random(2);
                        if (rnd == 0) e[4] = -Random(44) / 100f;
                        else if (rnd == 1) e[4] = +Random(44) / 100f;
                    }

                    e[5] += Random(30) / 100f;  // use as constant veocity-down
                    e[1] += e[4];
                    e[2] += e[5];

                    if (e[2] >= e[8])
                    {
                        float diff = e[8] - e[2];
                        e[2] = e[2] + diff * 2;
                        e[5] = e[5] * -0.8f;
                    }

                    if (e[3] >= 60)
                        effect_.RemoveElementAt(i);
                }

                else if (id == 10)
                {
                    if(e[3] == 0)
                    {
                        // Same one-time trigger as id 31, but awarding a medal with the value in
                        // e[6].
                        form.GameForm.AddMedal((int)e[6]);
                    }

                    e[3]++;  // frame

                    if (e[4] == 0)
                    {
                        int rnd = Random(2);
                        if (rnd == 0) e[4] = -Random(44) / 100f;
                        else if (rnd == 1) e[4] = +Random(44) / 100f;
                    }

                    e[5] += Random(30) / 100f;  // use as constant veocity-down
                    e[1] += e[4];
                    e[2] += e[5];

                    if (e[2] >= e[8])
                    {
                        float diff = e[8] - e[2];
                        e[2] = e[2] + diff * 2;
                        e[5] = e[5] * -0.8f;
                    }

                    if (e[3] >= 60)
                        effect_.RemoveElementAt(i);
                }

                else if (id == 4)
                {
                    // Counts frames and disappears after 30.
                    e[3]++;
                    if (e[3] >= 30) effect_.RemoveElementAt(i);
                }

                else if (id == 1)
                {
                    // Id 1 uses a different layout. e[10] counts up and e[7] is a countdown tested
                    // before it decrements: e[7] = 3 is removed on the fourth update. e[5] is
                    // reduced by e[4], which shrinks by 20% per update and snaps to 0 below 0.1;
                    // starting at 1 it reaches 0 on the eleventh update (0.8^11 ≈ 0.086).
                    e[10]++;
                    if (e[7]-- <= 0) effect_.RemoveElementAt(i);
                    e[5] -= e[4];
                    e[4] *= 0.8f;
                    if (e[4] < 0.1) e[4] = 0;
                }
                else if (id == 2)
                {
                    // Counts e[3] down instead of up and is removed once it reaches 1 or less.
                    e[3]--;  // frame
                    if (e[3] <= 1) effect_.RemoveElementAt(i);
                }
                else if (id == 9)
                {
                    // LVUP_MOVE is read with the already incremented frame and only for frames
                    // below 10. With e[3] starting at 0 that is indexes 1..9; after that the entry
                    // stays in place until frame 40.
                    e[3]++;  // frame
                    int frame = (int)e[3];
                    if (frame < 10) e[2] -= LVUP_MOVE[frame];
                    if (e[3] >= 40) effect_.RemoveElementAt(i);
                }

                else if (id == 11
                      || id == 21)
                {
                    // The drift e[4] is chosen as in the falling effects, but only e[2] is changed
                    // here.
                    e[3]++;  // frame
                    if (e[4] == 0)
                    {
                        int rnd = Random(2);
                        if (rnd == 0) e[4] = -0.2f;
                        else if (rnd == 1) e[4] = +0.2f;
                    }
                    // Adding 0.25 and then resetting any positive result to -0.1 keeps the
                    // vertical step at or below 0. From 0 it settles at -0.1 per update; from -1
                    // it goes -0.75, -0.5, -0.25, 0, then back to -0.1.
                    e[5] += 0.25f;  // use as constant veocity-down
                    if (e[5] > 0) e[5] = -0.1f;
                    e[2] += e[5];
                    // e still refers to the removed array, so its last coordinates can be read
                    // after removal and are passed, offset by (+14, +10), to start the follow-up
                    // effect.
                    if (e[3] >= 20)
                    {
                        effect_.RemoveElementAt(i);
                        float aX = e[1];
                        float aY = e[2];
                        AddEffectSummonHanabi2((int)aX + 14, (int)aY + 10);
                    }
                }
                else if (id == 13)
                {
                    e[3]++;  // frame
                    if (e[4] == 0)
                    {
                        int rnd = Random(2);
                        if (rnd == 0) e[4] = -0.2f;
                        else if (rnd == 1) e[4] = +0.2f;
                    }
                    // The upward speed is re-picked from five values every update, which makes the
                    // rise uneven while the sideways drift stays constant.
                    int rndOne = Random(5);
                    if (rndOne == 0) e[5] = -0.1f;
                    else if (rndOne == 1) e[5] = -0.3f;
                    else if (rndOne == 2) e[5] = -0.5f;
                    else if (rndOne == 3) e[5] = -0.2f;
                    else if (rndOne == 4) e[5] = -0.32f;

                    e[1] += e[4];
                    e[2] += e[5];
                    if (e[3] >= 80)
                        effect_.RemoveElementAt(i);
                }
                else if (id == 19)
                {
                    e[3]++;  // frame
                    if (e[3] >= 80)
                        effect_.RemoveElementAt(i);
                }

                else if (id == 14)
                {
                    // Ids 14 and 15 count frames and vanish after 12.
                    e[3] += 1;  // frame

                    if (e[3] >= 12) effect_.RemoveElementAt(i);
                }
                else if (id == 15)
                {
                    e[3] += 1;  // frame

                    if (e[3] >= 12) effect_.RemoveElementAt(i);
                }

                else if (id == 29)
                {
                    // Thrown-object arc: e[6]/e[7] are per-update steps applied before gravity is
                    // added, so e[7] = -4 moves -4, -3.5, -3 and so on. e[5] counts elapsed
                    // updates and e[8] is the update on which the throw lands. e[10] selects what
                    // happens on landing.
                    float GRAVITY = 0.5f;
                    int workType = (int)e[10];
                    e[1] += e[6];
                    e[2] += e[7];
                    e[7] += GRAVITY;

                    e[5]++;
                    if (e[5] >= e[8])
                    {
                        if(workType == 0)
                        {
                            // Work type 0: e[9] names the product whose animal receives love. If
                            // no animal is found, nothing is applied and the entry is still
                            // removed.
                            var humanId = (int)e[9];
                            var animal = form.GameForm.GetAnimalFromProductId(humanId);
                            if(animal != null)
                            {
                                // e[11] is the id of the human who threw it.
                                var targetId = (int)e[11];
                                var humanData = form.GameForm.GetHumanBaseData(targetId);
                                int love = 1;
                                // The square root is truncated before the integer division. With
                                // staSense_ = 50 and level 7: (int)sqrt(50) = 7, 7 / (7/3 + 1) = 7
                                // / 3 = 2, so love = 3 and then 6 after doubling.
                                love += (int)System.Math.Sqrt(humanData.staSense_) / (animal.GetLv() / 3 + 1);
                                love *= 2;

                                //あっているかのチェック
                                for (int j = 0; j < form.GameForm.allHumans_.Size(); j++)
                                {
                                    var h = form.GameForm.allHumans_.ElementAt(j);
                                    if (h.id_ == targetId)
                                    {
                                        if (animal.kind_ == h.likeAnimalKind_)
                                        {
                                            //ペットあっていたら倍
                                            love *= 2;
                                        }
                                    }
                                }

                                //LOVEコンプレックスアイテムを持っていたらボーナス
                                int targetKind = 6;
                                var targetCompItem = GetTargetCompItem(targetKind);
                                var hitCount = form.GameForm.GetHaveCompItem(targetKind);
                                // Percentage bonus per held item of kind 6, truncated by integer
                                // division: effVal_ = 10 and two items give (100 + 20) * 12 / 100
                                // = 14.
                                love = (100 + (targetCompItem.effVal_ * hitCount)) * love / 100;

                                animal.AddLove(love);
                            }
                        }
                        else if(workType == 1)
                        {
                            // Work type 1 calls SubInterest(-10) on every human whose id matches
                            // e[9].
                            var targetId = (int)e[9];
                            for (int j = 0; j < form.GameForm.allHumans_.Size(); j++)
                            {
                                var h = form.GameForm.allHumans_.ElementAt(j);
                                if (h.id_ == targetId)
                                {
                                    h.SubInterest(-10);
                                }
                            }
                        }
                        // Removal happens on the landing update for every work type, including
                        // values with no matching branch.
                        effect_.RemoveElementAt(i);
                    }
                }

                // Runs after every branch, including removals; because the walk goes backwards,
                // index i - 1 is still the next unvisited entry.
                i--;
            }
        }

        /// <summary>
        /// Defaults to anchor 0, the centred placement.
        /// </summary>
        public void DrawScaledTransItemImage(
            Graphics g,
            int x, int y,
            float scale,
            int trans,
            int kind
            )
        {
            DrawScaledTransItemImage(g, x, y, scale, trans, kind, 0);
        }
        public void DrawScaledTransItemImage(
            Graphics g,
            int x, int y,
            float scale,
            int trans,
            int kind,
            int anchor
            )
        {
            // trans is clamped to 0..RESCOM_SEB_AREA_INFO_FRAME, and the render mode receives the
            // complementary pair (limit - trans, trans).
            if (trans < 0) trans = 0;
            if (trans > RESCOM_SEB_AREA_INFO_FRAME) trans = RESCOM_SEB_AREA_INFO_FRAME;
            g.SetRenderMode(1, RESCOM_SEB_AREA_INFO_FRAME - trans, trans);

            // The item kind maps to a seb entry, and slot 1 of its first sprite is the index into
            // resItem_.img.
            int sIdx = data.Item.GetSebFromKind(kind);

            int temp_sp = resItem_.seb[sIdx].GetSprite(0, 0)[1];
            int temp_imgW = resItem_.img[temp_sp].GetWidth();
            int temp_imgH = resItem_.img[temp_sp].GetHeight();
            float temp_y = 0;
            // Anchor 0 scales around the image's own box: imgH 20 at scale 1.5 gives temp_y = y -
            // 5 and height 30, so the centre stays at y + 10. Anchor 1 puts the bottom edge at y +
            // 5. Any other anchor leaves temp_y at 0.
            if (anchor == 0)
            {
                temp_y = y - temp_imgH * (scale - 1) / 2;
            }
            else if (anchor == 1)
            {
                temp_y = y - temp_imgH * scale + 5;
            }
            // The x offset always centres the scaled width on the unscaled image, whatever the
            // anchor.
            g.DrawScaledImage(resItem_.img[temp_sp],
                x - temp_imgW * (scale - 1) / 2,
                temp_y,
                temp_imgW * scale,
                temp_imgH * scale, 0, 0, temp_imgW, temp_imgH);
            
            // Restores the default render mode so the blend set above does not carry into later
            // draws.
            g.SetRenderMode();
        }
        public void DrawScaledItemImage(
            Graphics g,
            int x, int y,
            float scale,
            int kind)
        {
            DrawScaledItemImage(g, x, y, scale, kind, 0);
        }
        /// <summary>
        /// Same placement as the blended overload but drawn without changing the render mode.
        /// </summary>
        public void DrawScaledItemImage(
            Graphics g,
            int x, int y,
            float scale,
            int kind,
            int anchor)
        {
            int sIdx = data.Item.GetSebFromKind(kind);

            int temp_sp = resItem_.seb[sIdx].GetSprite(0, 0)[1];
            int temp_imgW = resItem_.img[temp_sp].GetWidth();
            int temp_imgH = resItem_.img[temp_sp].GetHeight();
            float temp_y = 0;
            if (anchor == 0)
            {
                temp_y = y - temp_imgH * (scale - 1) / 2;
            }
            else if (anchor == 1)
            {
                temp_y = y - temp_imgH * scale + 5;
            }
            g.DrawScaledImage(resItem_.img[temp_sp],
                x - temp_imgW * (scale - 1) / 2,
                temp_y,
                temp_imgW * scale,
                temp_imgH * scale, 0, 0, temp_imgW, temp_imgH);
        }

        public int Get2DtoQuaX(float x, float y)
        {
            // The cast applies to x + y before multiplying, so fractions are dropped first: (1.5,
            // 1.0) gives (int)2.5 * 28 = 56.
            return (int)(x + y) * 28;
        }
        public int Get2DtoQuaY(float x, float y, float z)
        {
            // The whole sum is truncated at the end: x = 1, y = 3, z = 2 gives 28 + 10 = 38.
            return (int)((y - x) * 14f + z * 5f);
        }

        // 小数を含む
        public float GetQuaXfrom2D(float x, float y)
        {
            // With z = 0 and no truncation this undoes the two conversions above and returns their
            // y argument: a = 2, b = 3 map to (140, 14), and 140/56 + 14/28 = 3.
            return (x / 56f + y / 28f);
        }
        public float GetQuaYfrom2D(float x, float y)
        {
            // Returns the original x argument under the same conditions: 140/56 - 14/28 = 2.
            return (x / 56f - y / 28f);
        }

        public int GetTime()
        {
            // save_.ints[2] and save_.ints[3] are passed as the week and time arguments of the
            // overload below.
            return GetTime(save_.ints[2], save_.ints[3]);
        }
        public int GetHour() // 予定で使ってる
        {
            var time = GetTime();
            // Whole hours of the combined value. Week 5 and time 10000 give 24100, so hour 6. With
            // week 0..3 and time/4 below 21600 the result stays in 0..23.
            var hour = time / 3600;
            return hour;
        }
        public int GetTime(int week, int time)
        {
            int ret = 0;
            // Only week modulo 4 counts, each step adding 21600; a negative week gives a negative
            // remainder and so a negative result.
            ret += (week % 4) * 21600;
            ret += time / 4;

            return ret;
        }
        public int RoundUp(int val)
        {
            // amari is the last digit. 36 gives 6, and 4 is added to reach 40, while 40 is
            // returned unchanged. For -36, amari is -6, so the value is returned as is.
            int amari = val - (val / 10 * 10);

            int ret = 0;
            if (amari > 0)
            {
                ret = 10 - amari;
            }

            return val + ret;
        }
        public int RoundUpDouble(double val)
        {
            // Adds 1 and then truncates, so 2.3 becomes 3 and 2.0 also becomes 3.
            val += 1;
            int ret = (int)val;
            return ret;
        }
        /// <summary>
        /// Draws the bridge base, bridge surface pieces and fence along the two map edges limited
        /// by RESTRICT_AREA_X and 60 - RESTRICT_AREA_Y, plus corner pieces, offset from the camera.
        /// Each loop runs from the largest i down; larger i is higher on screen, so lower, nearer
        /// pieces are drawn over it.
        /// </summary>
        public void DrawOutsideRoad(Graphics g, int camX, int camY)
        {
            int QUA_W = 14;
            int QUA_H = 7;
            int plus_camX = -26 + camX - RESCOM_SEB_DIFFICULT_STAR + 404;
            int plus_camY =  0 + camY - RESCOM_SEB_MEDAL_FRAME + 410;

            int camPos_addX = 14 * 60;
            int camPos_addY = 870;
            plus_camX += camPos_addX;
            plus_camY += camPos_addY;

            int temp_qua_y = -9;
            int temp_qua_y_plus = 21;
            
            // ハシの基礎
            for (int i = form.GameForm.RESTRICT_AREA_X + 2; i >= 0 + 1; i--)
            {
                // Caps the x edge so that tiles from index 62 up are never drawn even if
                // RESTRICT_AREA_X + 2 is larger.
                if (i >= 62)
                {
                    continue;
                }
                // num_LR alternates between frames 0 and 1 by parity; the second edge adds 2 to
                // use frames 2 and 3.
                int num_LR = 0; if (i % 2 == 0) { num_LR += 1; }
                resGame_.DrawSeb(g,
                    plus_camX + QUA_W * i + 31 - QUA_W,
                    plus_camY - QUA_H * i + temp_qua_y + temp_qua_y_plus,
                    51, num_LR);
            }
            for (int i = 60 - form.GameForm.RESTRICT_AREA_Y + 1; i >= 0 + 1; i--)
            {
                int num_LR = 0; if (i % 2 == 0) { num_LR += 1; }
                resGame_.DrawSeb(g,
                    plus_camX - QUA_W * i + 3 + QUA_W,
                    plus_camY - QUA_H * i + temp_qua_y + temp_qua_y_plus,
                    51, num_LR + 2);
            }
            resGame_.DrawSeb(g,
                plus_camX - QUA_W * (-1) + 3,
                plus_camY - QUA_H * (-1) + temp_qua_y - QUA_H + temp_qua_y_plus,
                50);

            // ハシの表面
            for (int i = form.GameForm.RESTRICT_AREA_X; i >= 0 + 1; i--)
            {
                // Surface pieces appear only at multiples of 13: with RESTRICT_AREA_X = 40 that is
                // i = 39, 26 and 13.
                if (i % 13 != 0)
                {
                    continue;
                }
                resGame_.DrawSeb(g,
                    plus_camX + QUA_W * i + 31,
                    plus_camY - QUA_H * i + temp_qua_y - 15,
                    48, 1);
            }
            for (int i = 60 - form.GameForm.RESTRICT_AREA_Y - 1; i >= 0 + 1; i--)
            {
                if (i % 13 != 0)
                {
                    continue;
                }
                resGame_.DrawSeb(g,
                    plus_camX - QUA_W * i + 3,
                    plus_camY - QUA_H * i + temp_qua_y - 15,
                    48, 0);
            }

            // 柵
            for (int i = form.GameForm.RESTRICT_AREA_X; i >= 0; i--)
            {
                // The fence loops include i = 0. On the x edge, indexes from 60 up are skipped.
                if (i >= 60)
                {
                    continue;
                }

                resChip_.DrawSeb(g,
                    plus_camX + QUA_W * i + 31,
                    plus_camY - QUA_H * i + temp_qua_y,
                    55, 1
                    );
            }
            for (int i = 60 - form.GameForm.RESTRICT_AREA_Y - 1; i >= 0; i--)
            {
                resChip_.DrawSeb(g,
                    plus_camX - QUA_W * i + 3,
                    plus_camY - QUA_H * i + temp_qua_y,
                    55, 0
                    );
            }
            resGame_.DrawSeb(g,
                plus_camX + QUA_W * (-1) + 31,
                plus_camY - QUA_H * (-1) + temp_qua_y,
                49, 0
                );
        }
        public void SetNight(Graphics g)
        {
        }

        // 3桁ごとにコンマを挿入する
        public static string CommaSeparate(long value)
        {
            bool minus = (value < 0);
            if (minus)
            {
                value = -value;
            }

            string str = "" + value;
            string comStr = string.Empty;
            int count = 0;

            for (int idx = StringEx.Length(str) - 1; idx >= 0; --idx)
            {
                if ((count > 0) && ((count % 3) == 0))
                {
                    comStr = ','
                        + comStr;
                }
                comStr = StringEx.CharAt(str, idx)
                    + comStr;
                ++count;
            }

            if (minus)
            {
                comStr = "-" + comStr;
            }

            return comStr;
        }

        // 30.5 -> 31 // 30 -> 30 // 29.5 -> 30
        public int RoundUp(double n)
        {
            // Adding just under 1 before truncating lifts any fraction to the next integer for
            // positive values; -0.5 becomes 0 because the cast truncates toward zero.
            return (int)(n + 0.999999999999999);
        }
        // 30.5 -> 30 // 30 -> 30 // 29.5 -> 29
        public int RoundDown(double n)
        {
            // Truncates toward zero, so -2.5 becomes -2.
            return (int)n;
        }
        // 36 -> 30
        public int RoundDown2(int n)
        {
            // Integer division truncates toward zero here too, so -36 becomes -30.
            return (n / 10) * 10;
        }

        /// <summary>
        /// The amount is drawn twice, first one pixel lower in a grey taken from a constant for all
        /// three channels, then on top in black or, when negative, red, so the lower copy shows as
        /// a shadow.
        /// </summary>
        public void DrawMoney(Graphics g)
        {
            string yen = CommaSeparate(secureMoney_.Get());

            int temp_col = RESCOM_SEB_ICON_TOROFI;
            g.SetColor(temp_col, temp_col, temp_col);
            g.DrawString(yen + YEN_STR_LAN, 234, 8, 4);

            if (secureMoney_.Get() < 0)
            {
                g.SetColor(COLOR_TEXT_RED);
            }
            else
            {
                g.SetColor(0, 0, 0);
            }
            
            g.DrawString(yen + YEN_STR_LAN, 234, 7, 4);
        }

        public void DrawSeason(Graphics g)
        {
            // save_.ints[1] is treated as a zero-based month, hence the +1 in the switch.
            // Out-of-range values leave temp_season at -1, which is still passed to DrawSeb.
            int month = save_.ints[1];

            int temp_season = -1;
            switch (month + 1)
            {
                case 1: temp_season = SEASON_WINTER; break;
                case 2: temp_season = SEASON_WINTER; break;
                case 3: temp_season = SEASON_SPRING; break;
                case 4: temp_season = SEASON_SPRING; break;
                case 5: temp_season = SEASON_SPRING; break;
                case 6: temp_season = SEASON_SUMMER; break;
                case 7: temp_season = SEASON_SUMMER; break;
                case 8: temp_season = SEASON_SUMMER; break;
                case 9: temp_season = SEASON_AUTUMN; break;
                case 10: temp_season = SEASON_AUTUMN; break;
                case 11: temp_season = SEASON_AUTUMN; break;
                case 12: temp_season = SEASON_WINTER; break;
                default: break;
            }
            resCom_.DrawSeb(g, 5, 2, 52, temp_season);
        }

        /// <summary>
        /// Fills the track, then computes a thumb position and height only to decide whether to
        /// register the touch region; the thumb itself is not drawn here.
        /// </summary>
        public void DrawVerticalScroll2(Graphics g, int x, int y, int w, int h,
                int value, int maximum, int largeChange, int gameViewVal)
        {
            g.SetColor(Graphics.GetColorOfRGB(52, 109, RESCOM_SEB_NUMBER00_GREEN));
            g.FillRect(x, y + 1, w, h - 2);

            // maximum is raised to at least largeChange - 1 and then to at least 0, so maximum + 1
            // is never below 1 in the divisions below.
            if (maximum < (largeChange - 1))
            {
                maximum = largeChange - 1;
            }
            if (maximum < 0)
            {
                maximum = 0;
            }
            // With h = 100, value 0, maximum 9 and largeChange 5: temp_y = y and temp_h = 5 * 100
            // / 10 = 50. largeChange 0 gives temp_h 0 and returns without registering.
            int temp_y = y + value * h / (maximum + 1);
            int temp_h = largeChange * h / (maximum + 1);
            if (temp_y + temp_h > (y + h))
            {
                temp_h = h - temp_y;
            }
            if (temp_h <= 0)
            {
                return;
            }

            // Passes the item count as maximum + 1 and an expand of 6, which makes the touch
            // height exactly h.
            DrawScroll(g, x - 3, y, w, h, maximum + 1,
                largeChange, 6, gameViewVal);
        }
        public void DrawVerticalScroll2(Graphics g, int x, int y, int w, int h,
                int value, int maximum, int largeChange)
        {
            // Uses 131072 as the default gameViewVal.
            DrawVerticalScroll2(g, x, y, w, h, value, maximum, largeChange, 131072);
        }
        public static void DrawScroll(Graphics g, int x, int y, int w, int h,
            int num, int showMax, int expand, int selectValueType)
        {
            // Registers a touch region of kind 12, two pixels wide, at x + 4. Its height is h - 2
            // + (expand - 4); for example h = 100 and expand 6 give 100. The option array carries
            // num, showMax and selectValueType.
            int temp_expand = expand - 4;

            surface.GameView.AddTouch(g, 12,
                x + 4, y + 1,
                2, (y + h) - y - 2 + temp_expand,
                262144,
                bririlin.unity.surface.TouchOption.Create(new int[] { num, showMax, selectValueType })
             );
        }
        public static void DrawScrollVertical(Graphics g, int x, int y, int w, int h,
                int num, int showMax, int expand, int selectValueType)
        {
            int temp_expand = expand - 4;

            // Same registration as DrawScroll, with the same kind and geometry.
            surface.GameView.AddTouch(g, 12,
                x + 4, y + 1,
                2, (y + h) - y - 2 + temp_expand,
                262144,
                bririlin.unity.surface.TouchOption.Create(new int[] { num, showMax, selectValueType })
             );
        }

        public void DrawHorizontalScroll2(Graphics g, int x, int y, int w, int h,
                int value, int maximum, int largeChange)
        {
            // Sets a colour but fills nothing before the bounds check.
            g.SetColor(Graphics.GetColorOfRGB(52, 109, RESCOM_SEB_NUMBER00_GREEN));

            if (maximum < (largeChange - 1))
            {
                maximum = largeChange - 1;
            }
            if (maximum < 0)
            {
                maximum = 0;
            }
            int temp_x = x + value * w / (maximum + 1);
            int temp_w = largeChange * w / (maximum + 1);
            if (temp_x + temp_w > (x + w))
            {
                temp_w = w - temp_x;
            }

            if (temp_w <= 0)
            {
                return;
            }

            // Unlike the vertical version, this passes maximum itself rather than maximum + 1, and
            // uses largeChange both as the visible count and as the extra width.
            DrawScrollHorizontal(g, x - 3, y, w, h, maximum,
                largeChange, largeChange, 262144);
        }

        public static void DrawScrollHorizontal(Graphics g, int x, int y, int w, int h,
                int num, int showMax, int expand, int selectValueType)
        {
            // Registers a touch region of kind 25, four pixels tall, widened by expand beyond w.
            surface.GameView.AddTouch(g, 25,
                x + 4, y + 2,
                w + expand, 4,
                262144,
                bririlin.unity.surface.TouchOption.Create(new int[] { num, showMax, selectValueType })
             );
        }

        public void DrawVerticalScroll(Graphics g, int x, int y, int w, int h,
            int value, int maximum, int largeChange)
        {
            // Only raises maximum to largeChange - 1; there is no clamp at 0 as in
            // DrawVerticalScroll2.
            if (maximum < (largeChange - 1))
            {
                maximum = largeChange - 1;
            }

            int temp_col = -1;

            temp_col = RESCOM_SEB_CONCOUR_LONG_FUKIDASHI;
            g.SetColor(Graphics.GetColorOfRGB(temp_col,
                RESCOM_SEB_ICON_PLUS, RESCOM_SEB_NUM_EXP));
            // The track is drawn as a one-pixel border, a dark fill and a lighter inner fill inset
            // by one pixel on each side.
            g.FillRect(x - 1, y - 1, w + 2, h + 2);

            g.SetColor(Graphics.GetColorOfRGB(88, 23, 5));
            g.FillRect(x, y, w, h);
            temp_col = RESCOM_SEB_MATERIAL_INFO;
            g.SetColor(Graphics.GetColorOfRGB(temp_col, 56, 23));
            g.FillRect(x + 1, y, w - 2, h);

            int temp_y = y + value * h / (maximum + 1);
            int temp_h = largeChange * h / (maximum + 1);
            if (temp_y + temp_h > (y + h))
            {
                temp_h = h - temp_y;
            }
            // A thumb shorter than 18 pixels is enlarged to 18 and repositioned over the remaining
            // travel: h = 100, maximum 99, largeChange 10 and value 99 give 10, then 18 at y + 82
            // * 99 / 99 = y + 82, ending at the bottom.
            if ((temp_h < 18) && (maximum >= 1))
            {
                temp_h = 18;
                temp_y = y + (h - temp_h) * value / maximum;
            }

            // The thumb is drawn as four stacked rectangles with shrinking heights to give it an
            // edged look.
            g.SetColor(Graphics.GetColorOfRGB(0, 120, RESCOM_SEB_NUM_14_BLUE));
            g.FillRect(x, temp_y, w, temp_h);
            temp_col = RESCOM_SEB_CHIP_INFO_POPUP;
            g.SetColor(Graphics.GetColorOfRGB(0, temp_col, RESCOM_SEB_LV_MINI_2));
            g.FillRect(x, temp_y, w, temp_h - 1);
            temp_col = RESCOM_SEB_EGG_HISYO;
            g.SetColor(Graphics.GetColorOfRGB(42, temp_col, RESCOM_SEB_AREA_INFO_FRAME));
            g.FillRect(x, temp_y + 1, w - 1, temp_h - 3);
            temp_col = RESCOM_SEB_SPOT_LIGHT;
            g.SetColor(Graphics.GetColorOfRGB(87, temp_col, RESCOM_SEB_AREA_INFO_FRAME));
            g.FillRect(x, temp_y + 1, w - 1, temp_h - 3);
        }

        public void DrawGauge(Graphics g, int sebId, int x, int y, int maxVal, int nowVal)
        {
            // Sprite 0 of the seb is the frame and sprite 1 the fill. The frame's slot 4 gives the
            // width, and the fill's slots 3, 5 and 7 give its source offset, height and y offset.
            int[] temp_uSeb_aKind = resGame_.seb[sebId].GetSprite(0, 0);
            int[] temp_gauge_aKind = resGame_.seb[sebId].GetSprite(1, 0);

            int gauge_uWid = temp_uSeb_aKind[4];
            int gauge_aX = temp_gauge_aKind[3];
            int gauge_aY = temp_gauge_aKind[7];
            int gauge_aW = gauge_uWid - 2;
            int gauge_aH = 0;

            // Fill length is the ratio times the frame width minus 2, truncated: width 52, now 30
            // and max 120 give 12.5, so 12.
            gauge_aH = (int)(((double)nowVal / (double)maxVal) * gauge_aW);

            resGame_.DrawSeb(g, x, y, sebId, 0);
            // Cuts a strip from the frame's image starting at source x 1, with the fill length as
            // its width, and draws it one pixel inside the frame.
            g.DrawImage(resGame_.img[temp_uSeb_aKind[1]],
                x + 1, y + gauge_aY,
                1, gauge_aX, gauge_aH, temp_gauge_aKind[5]);
        }
        public void DrawExpGauge(Graphics g, int sebId, int x, int y, int maxVal, int nowVal)
        {
            // Same as DrawGauge but shifted one pixel right.
            DrawGauge(g, sebId, x + 1, y, maxVal, nowVal);
        }

        public void DrawChipDetailGauge(
            Graphics g,
            int x, int y,
            int maxVal,
            int nowVal,
            int kind)
        {
            // Zero draws only the empty shadow sprite and returns before the frame is drawn.
            if (nowVal == 0)
            {
                resCom_.DrawSeb(g, x - 1, y, RESCOM_SEB_NO_PARAM_SHADOW);
                return;
            }

            int seb = RESCOM_SEB_CHIP_DETAIL_GAUGE;
            int[] uSeb_aKind = resCom_.seb[seb].GetSprite(0, 0);
            int BASE_W = 8;
            int BASE_H = 15;
            int gauge_uIdMax = BASE_H;

            int gauge_aH = 0;

            // The ratio result is kept only for negative nowVal; any positive value is overwritten
            // by the threshold ladder below.
            gauge_aH = (int)(((double)nowVal / (double)maxVal) * gauge_uIdMax);

            // Fixed thresholds map the value to a height of 1 to 15 pixels regardless of maxVal;
            // for example 100 is above 80, so the height is 4.
            if(nowVal > 900)
            {
                gauge_aH = 15;
            }
            else if (nowVal > 800)
            {
                gauge_aH = 14;
            }
            else if (nowVal > 700)
            {
                gauge_aH = 13;
            }
            else if (nowVal > 600)
            {
                gauge_aH = 12;
            }
            else if (nowVal > RESGAME_AREA_BOUNDARY_BASE)
            {
                gauge_aH = 11;
            }
            else if (nowVal > 420)
            {
                gauge_aH = 10;
            }
            else if (nowVal > 350)
            {
                gauge_aH = 9;
            }
            else if (nowVal > RESCOM_SEB_TOP_MINI_INFO)
            {
                gauge_aH = 8;
            }
            else if (nowVal > RESCOM_SEB_CONCOUR_LONG_FUKIDASHI)
            {
                gauge_aH = 7;
            }
            else if (nowVal > RESCOM_SEB_MAKE_WINDOW_2)
            {
                gauge_aH = 6;
            }
            else if (nowVal > 120)
            {
                gauge_aH = 5;
            }
            else if (nowVal > 80)
            {
                gauge_aH = 4;
            }
            else if (nowVal > 50)
            {
                gauge_aH = 3;
            }
            else if (nowVal > 20)
            {
                gauge_aH = 2;
            }
            else if(nowVal > 0)
            {
                gauge_aH = 1;
            }
            else if(nowVal == 0)
            {
                gauge_aH = 0;
            }

            resCom_.DrawSeb(g, (x - 1), (y - BASE_H - 1), RESCOM_SEB_INFO_BASE_FRAME);
            int temp_spType = RESCOM_SEB_CHIP_DETAIL_BASE;
            // kind selects an 8-pixel column of the source image, and the source y of 15 - height
            // shows its bottom part. With height 4 the strip is drawn from y - 4 up to y, growing
            // upward.
            g.DrawImage(resCom_.img[temp_spType], x, y - gauge_aH,
                BASE_W * kind, gauge_uIdMax - gauge_aH, BASE_W, gauge_aH);
        }

        public void DrawInterestGauge(Graphics g, int x, int y, int maxVal, int nowVal)
        {
            // Uses seb 83: its frame sprite supplies the image, and the fill is a 4-pixel-wide
            // strip from source (7, 1).
            int sebId = 83;
            int[] temp_uSeb_aKind = resGame_.seb[sebId].GetSprite(0, 0);
            int[] temp_gauge_aKind = resGame_.seb[sebId].GetSprite(1, 0);

            int gauge_aW = temp_uSeb_aKind[4];
            int gauge_aX = temp_gauge_aKind[5];
            int gauge_aH = 15;

            int gauge_compareH = 0;
            // The fill is scaled to 15 pixels and drawn from the bottom up: now 2 and max 3 give
            // 10, placed at y + 6.
            gauge_compareH = (int)(((double)nowVal / (double)maxVal) * gauge_aH);

            resGame_.DrawSeb(g, x, y, sebId, 0);
            g.DrawImage(resGame_.img[temp_uSeb_aKind[1]],
                x + 1, (y + 1) + gauge_aH - gauge_compareH,
                7, 1, 4, gauge_compareH);
        }

        public void AddPopup(string text, int frameEnd)
        {
            AddPopup(text, frameEnd, 1);
        }
        public void AddPopup(string text, int frameEnd, int frameFrame)
        {
            // When ExistPopup(text) is true the popup is not queued, so repeated messages do not
            // stack.
            if (ExistPopup(text))
            {
                return;
            }

            AppData.Popup popup = new AppData.Popup();
            // Plain popups are type 0; frameFrame defaults to 1 in the two-argument overload.
            popup.type_ = 0;
            popup.text_ = text;
            popup.frame_ = 0;
            popup.frameEnd_ = frameEnd;
            popup.frameFrame_ = frameFrame;
            popupBuffer_.AddElement(popup);
        }

        public void AddPopupEntranceFee(string text, int frameEnd)
        {
            // The duplicate check runs first, so a repeated text keeps the old entry and removes
            // nothing.
            if (ExistPopup(text))
            {
                return;
            }

            // Removes every queued type-12 popup, walking backwards so removals do not skip
            // entries; only the newest fee popup remains.
            for(int i = popupBuffer_.Size() - 1; i >= 0; i--)
            {
                var item = popupBuffer_.ElementAt(i);
                if(item.type_ == 12)
                {
                    popupBuffer_.RemoveElementAt(i);
                }
            }

            AppData.Popup popup = new AppData.Popup();
            popup.type_ = 12;
            popup.text_ = text;
            popup.frame_ = 0;
            popup.frameEnd_ = frameEnd;
            popup.frameFrame_ = 1;
            popupBuffer_.AddElement(popup);
        }

        public void AddPopupCharaLevelUp(string text, int frameEnd,
            game.Human charaTemp, int upIncome)
        {
            if (ExistPopup(text))
            {
                return;
            }

            AppData.Popup popup = new AppData.Popup();
            popup.type_ = 11;
            popup.text_ = text;
            popup.frame_ = 0;
            popup.frameEnd_ = frameEnd;

            popup.charaName_ = charaTemp.name_;
            // CopyHuman is called with the popup's own Human as its target, and then that object's
            // direction, visibility and defaultMoney_ are set, with upIncome stored in
            // defaultMoney_.
            if (popup.lvupHuman_ == null)
            {
                popup.lvupHuman_ = new game.Human();
            }
            charaTemp.CopyHuman(popup.lvupHuman_);
            popup.lvupHuman_.direction_ = 3;
            popup.lvupHuman_.exist_ = true;
            popup.lvupHuman_.defaultMoney_ = upIncome;

            popup.frameFrame_ = 3;
            popupBuffer_.AddElement(popup);
        }
        /// <summary>
        /// Queues a prepared popup without the duplicate check, resetting only its offset and
        /// frame; frameEnd_ and type_ are taken as the caller set them.
        /// </summary>
        public void AddPopup(AppData.Popup item)
        {
            item.y_ = 0;
            item.frame_ = 0;
            popupBuffer_.AddElement(item);
        }
        public void DrawPopupBuffer(Graphics g, int x, int y)
        {
            // Only the first two queued popups are drawn, each shifted by the slide offset stored
            // in y_.
            int max = (popupBuffer_.Size() >= 2) ? (2) : popupBuffer_.Size();
            for (int i = 0; i < max; ++i)
            {
                AppData.Popup item = popupBuffer_.ElementAt(i);
                DrawPopup(g, x, y + item.y_, item);
            }
        }

        /// <summary>
        /// Advances the head popup and, while a popup is within its last 12 frames, also the one
        /// after it, so the next popup starts sliding in while the previous one leaves. nRemove,
        /// bounded by the starting size, limits how many removals one call can make.
        /// </summary>
        public void UpdatePopupBuffer()
        {
            int index = 0;
            int nRemove = 0;
            int size = popupBuffer_.Size();
            while (nRemove < size)
            {
                if (index >= popupBuffer_.Size()) break;

                AppData.Popup popup = popupBuffer_.ElementAt(index);
                // A frame_ of int.MaxValue holds a popup still: its frame is not advanced, its
                // offset stays 0 and it is never removed here.
                if (popup.frame_ != int.MaxValue)
                {
                    if(popup.frame_ == 0)
                    {
                        // The sound plays on the update that moves a popup off frame 0, i.e. when
                        // it first appears.
                        PlaySe(27);
                    }
                    ++popup.frame_;
                    if (popup.frame_ >= popup.frameEnd_)
                    {
                        // The entry at position 0 is removed and index is not advanced, so the
                        // loop looks at the same position again.
                        popupBuffer_.RemoveElementAt(0);
                        ++nRemove;
                        continue;
                    }
                }

                int w = 0;
                if (popup.frame_ != int.MaxValue)
                {
                    if (popup.type_ != 4)
                    {
                        // Slides 4 pixels per frame in and out and holds at -22: frame 3 gives
                        // -12, and with frameEnd_ 100, frame 97 also gives -12.
                        if (popup.frame_ < 6)
                        {
                            w = popup.frame_ * 2 * -2;
                        }
                        else if (popup.frame_ > (popup.frameEnd_ - 6))
                        {
                            w = (popup.frameEnd_ - popup.frame_) * 2 * -2;
                        }
                        else
                        {
                            w = -22;
                        }
                        
                        if (w < -22)
                        {
                            w = -22;
                        }
                    }
                    else
                    {
                        // Type 4 uses 6 pixels per frame and a -35 cap, so frame 5 gives -30 and
                        // the middle frames -35.
                        if (popup.frame_ < 6)
                        {
                            w = popup.frame_ * 2 * -3;
                        }
                        else if (popup.frame_ > (popup.frameEnd_ - 6))
                        {
                            w = (popup.frameEnd_ - popup.frame_) * 2 * -3;
                        }
                        else
                        {
                            w = -35;
                        }
                        if (w < -35)
                        {
                            w = -35;
                        }
                    }
                }
                popup.y_ = w;
                ++index;

                // Moves on to the next popup only during this one's last 12 frames; with frameEnd_
                // 60, frames 49 and later also advance the next entry.
                if (popup.frame_ > popup.frameEnd_ - 12)
                {
                    continue;
                }

                break;
            }
        }
    }
}
