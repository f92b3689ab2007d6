/*
 * Draws the game form's bottom info bar for one of three subjects: a touched chip (type 0), the
 * first character (type 1) or a target block (type 2). It also draws a plain frame strip and an
 * invest banner, and keeps the static challenge bookkeeping. LoadExcelChNeedExp fills
 * chNeedExpData_ per type and level, and SetChRestParam copies one level's four values into
 * chNeedExpRest_. AddChParam counts those values down, and CheckChLevelUpSouhyouEnd raises
 * challengeLevel_ once all four reach zero. ShowResultSouhyou then refills the remaining values
 * from the new level, so the rows must be loaded before FirstInitAllChallenge or any refill runs.
 */
using System;
using System.Linq;
using bririlin.unity.ui;
using bririlin.unity.util;
using data;
using game;
using java.lang;
namespace form
{
public partial class GameForm : MyFormBase
{
    /// <summary>
    /// The early returns at the top all come before the origin is touched, so they draw nothing and
    /// leave the Graphics untouched. Type -1 means no popup; other negative or unknown types pass
    /// these checks.
    /// </summary>
    public void DrawBottomInfoPopup(bririlin.unity.ui.Graphics g, int type)
    {
        // A type 2 block whose kind_ is 46 never gets a popup. A null targetBlock_ skips this
        // check and goes on to the later guards.
        if (type == 2 && targetBlock_ != null)
        {
            if (targetBlock_.kind_ == 46)
            {
                return;
            }
        }
        if (nowSetChallengeNaegi_ || nowSetChallengeEgg_)
        {
            return;
        }
        if (type == -1)
        {
            return;
        }
        if (!object.ReferenceEquals(formMan_.GetTopForm(), this))
        {
            return;
        }
        if (DontShowBottomPopup())
        {
            return;
        }
        // The original origin is saved here and put back at the end. Each SetOrigin below is
        // measured from this saved origin rather than stacked. For example, a hidden bar with
        // buildSelect_ == 0 ends up offset by GetBottomRaise only, not by BOTTOM_INFO_OFF_ZURE_Y
        // plus the raise.
        int num = g.GetOriginX();
        int num2 = g.GetOriginY();
        if (!bottomInfoShow_)
        {
            g.SetOrigin(num, num2 + BOTTOM_INFO_OFF_ZURE_Y);
        }
        if (buildSelect_ == 0)
        {
            g.SetOrigin(num, num2 + GetBottomRaise());
        }
        // Either soft label differing from the first default label is enough to raise the bar.
        if (canvas_.GetSoftLabelL() != main.AppData.softLabels_[0] || canvas_.GetSoftLabelR() != main.AppData.softLabels_[0])
        {
            g.SetOrigin(num, num2 + GetBottomRaise());
        }
        // num3 is the bar's top y and num4 the resource index given to DrawSeb. All three known
        // types use height_ - 60 and 104; any other type keeps 0 and 0.
        int num3 = 0;
        int num4 = 0;
        if (type == 0)
        {
            // A touched chip outside the restricted inner area shows no bar.
            if (!CheckInnerRestrictArea((int)touchChip_.x_, (int)touchChip_.y_))
            {
                return;
            }
            num3 = height_ - 60;
            num4 = 104;
        }
        else if (type == 1)
        {
            num3 = height_ - 60;
            num4 = 104;
        }
        else if (type == 2)
        {
            if (!CheckInnerRestrictArea((int)targetBlock_.x_, (int)targetBlock_.y_))
            {
                return;
            }
            num3 = height_ - 60;
            num4 = 104;
        }
        apdat_.resCom_.DrawSeb(g, 0f, (float)num3, num4);
        // The bar's top edge (all that shows while it is hidden) turns it on and off (SetTouchValue 0x170000).
        surface.GameView.AddTouch(g, 6, 0, num3, 240, 15, 0x170000);
        if (type == 0)
        {
            data.Chip chip = touchChip_;
            // A chip on a map cell that is not yet open shows only a one-line message, with no
            // icon or stats.
            if (!GetOpenMap((int)touchChip_.x_, (int)touchChip_.y_))
            {
                g.SetColor(22, 22, 22);
                g.DrawString2("未開拓です", 50f, (float)(num3 + 29));
            }
            else
            {
                // The icon is clipped to a 40 by 46 box at the left so large chip art cannot spill
                // into the text area.
                g.SetClip(3f, (float)(num3 + 12), 40f, 46f);
                int changeDrawSeb = chip.GetChangeDrawSeb();
                // Wood chips are drawn from the chip resource sheet using the chip's changed seb
                // and image id. Every other chip draws itself through DrawChip2.
                if (chip.IsWood())
                {
                    apdat_.DrawSeb(g, 9, num3 + 36 + 10, apdat_.resChip_.seb[changeDrawSeb], apdat_.resChip_.img[chip.GetImgId()], 0);
                }
                else
                {
                    chip.DrawChip2(g, 23, num3 + 36);
                }
                g.ClearClip();
                g.SetFont(font10px_);
                g.SetColor(255, 255, 255);
                g.SetFont(font12px_);
                // There are three cases. A chip under challenge gets one blue line. A chip with
                // rare_ >= 0, or of kind_ 26, gets the full details. Anything else gets the red
                // message.
                if (chip.challenge_)
                {
                    g.SetColor(22, 22, 255);
                    g.DrawString("ﾁｬﾚﾝｼﾞ挑戦中の苗木です", 143f, (float)(num3 + 29), 2);
                }
                else if (chip.rare_ >= 0 || chip.kind_ == 26)
                {
                    g.SetColor(22, 22, 22);
                    g.DrawString2(chip.name_, 50f, (float)(num3 + 15));
                    g.SetColor(187, 243, 253);
                    g.FillRect(49f, (float)(num3 + 32), 34f, 11f);
                    g.FillRect(49f, (float)(num3 + 45), 34f, 11f);
                    g.SetFont(font10px_);
                    g.SetColor(22, 22, 22);
                    // A negative benefit is drawn in red; zero or positive is drawn in blue.
                    int benefit = chip.GetBenefit();
                    g.DrawString("利用者", 65f, (float)(num3 + 32), 2);
                    g.DrawString("年収支", 65f, (float)(num3 + 45), 2);
                    // The use count is turned into a string and substituted into the template
                    // before drawing, right-aligned at x 131.
                    string text = StringUtil.Replace(MyFormBase.LT("<0>人"), string.Empty + chip.GetUseCount());
                    g.DrawString(text, 131f, (float)(num3 + 32), 4);
                    if (benefit < 0)
                    {
                        g.SetColor(255, 22, 22);
                    }
                    else
                    {
                        g.SetColor(22, 22, 255);
                    }
                    g.DrawString(main.AppData.CommaSeparate(benefit) + main.AppData.YEN_STR_LAN, 131f, (float)(num3 + 45), 4);
                    g.SetFont(font12px_);
                    apdat_.resCom_.DrawSeb(g, 6f, (float)(num3 + 2), 90);
                    int num5 = 0;
                    // The level comes from the master entry in chipData_ for this kind_, not from
                    // the placed chip. num5 is that level, and it gates every find row below.
                    num5 = main.AppData.chipData_[chip.kind_].GetLv();
                    apdat_.DrawNumImage(g, 106, (long)num5, 19, num3 + 1);
                    // The seb 107 header behind the find list appears only for non-base chips.
                    if (!chip.baseFlag_)
                    {
                        apdat_.resCom_.DrawSeb(g, 133f, (float)num3, 107);
                    }
                    // Each of the first three gatherItemList_ rows is read as [0] required level,
                    // [1] base rate and [2] code. A code of 1000 or more becomes a count of code -
                    // 1000, shown with digPointName_. A code from 0 to 999 indexes itemData_, and
                    // a negative code means nothing.
                    int[][] gatherItemList_ = chip.gatherItemList_;
                    int[] array = gatherItemList_[0];
                    int[] array2 = gatherItemList_[1];
                    int[] array3 = gatherItemList_[2];
                    int num6 = array[2];
                    int num7 = array2[2];
                    int num8 = array3[2];
                    int num9 = array[0];
                    int num10 = array2[0];
                    int num11 = array3[0];
                    data.Item item = null;
                    data.Item item2 = null;
                    data.Item item3 = null;
                    int num12 = 0;
                    int num13 = 0;
                    int num14 = 0;
                    // Worked example: code 1003 gives num12 = 3 and a count row. Code 1000 gives
                    // num12 = 0 and leaves item null, so that row falls through to the none case.
                    if (num6 >= 1000)
                    {
                        num12 = array[2] - 1000;
                    }
                    else if (num6 >= 0)
                    {
                        item = main.AppData.itemData_[array[2]];
                    }
                    if (num7 >= 1000)
                    {
                        num13 = array2[2] - 1000;
                    }
                    else if (num7 >= 0)
                    {
                        item2 = main.AppData.itemData_[array2[2]];
                    }
                    if (num8 >= 1000)
                    {
                        num14 = array3[2] - 1000;
                    }
                    else if (num8 >= 0)
                    {
                        item3 = main.AppData.itemData_[array3[2]];
                    }
                    // num15 is the 5-pixel horizontal step between rarity stars.
                    int num15 = 5;
                    int num16 = array[1];
                    int num17 = array2[1];
                    int num18 = array3[1];
                    // The discover bonus is added only to rows with a positive base rate, so a
                    // zero rate stays zero and keeps the row hidden.
                    if (num16 > 0)
                    {
                        num16 += GetDiscoverUp(chip);
                    }
                    if (num17 > 0)
                    {
                        num17 += GetDiscoverUp(chip);
                    }
                    if (num18 > 0)
                    {
                        num18 += GetDiscoverUp(chip);
                    }
                    // Rates are capped at 95 after the bonus. For example, base 90 plus bonus 10
                    // gives 100, which is shown as 95.
                    if (num16 > 95)
                    {
                        num16 = 95;
                    }
                    if (num17 > 95)
                    {
                        num17 = 95;
                    }
                    if (num18 > 95)
                    {
                        num18 = 95;
                    }
                    g.SetFont(font10px_);
                    // Row precedence: a level lock wins first, then a count row, then an item row,
                    // and otherwise none. The grey square and light strip in the lock and none
                    // cases fill the icon and rate slots left empty.
                    if (num5 < num9)
                    {
                        g.SetColor(80, 80, 80);
                        g.FillRect(136f, (float)(num3 + 13), 14f, 14f);
                        g.SetColor(22, 22, 22);
                        string text2 = StringUtil.Replace(MyFormBase.LT("<co=2222FF>Lv<0></co>で発見"), string.Empty + num9);
                        g.DrawString2(text2, 151f, (float)(num3 + 15));
                        g.SetColor(152, 227, 243);
                        g.FillRect(229f, (float)(num3 + 13), 9f, 14f);
                    }
                    else if (num16 > 0 && num12 > 0)
                    {
                        g.SetColor(22, 22, 22);
                        string text3 = StringUtil.Replace(MyFormBase.LT("<0>\t<1>回探索成功で発見"), digPointName_ + "\t" + num12);
                        g.DrawString2(text3, 152f, (float)(num3 + 15));
                        // The rate number is right-aligned at x 227, and seb 261 stands in for an
                        // item icon in count rows.
                        apdat_.DrawNumImage(g, 10, (long)num16, 227, num3 + 15, 4);
                        apdat_.resCom_.DrawSeb(g, 137f, (float)(num3 + 14), 261);
                    }
                    else if (num16 > 0 && item != null)
                    {
                        g.SetColor(22, 22, 22);
                        g.DrawString(item.name_, 152f, (float)(num3 + 15));
                        apdat_.DrawNumImage(g, 10, (long)num16, 227, num3 + 15, 4);
                        g.SetClip(137f, (float)(num3 + 14), 12f, 12f);
                        data.Item.DrawDirect(g, 142, num3 + 21, item.kind_);
                        g.ClearClip();
                        // One seb 97 star is drawn per rare_ point, stepping 5 pixels right from x
                        // 133. A rare_ of 0 or less draws none.
                        for (int i = 0; i < item.rare_; i++)
                        {
                            apdat_.resCom_.DrawSeb(g, (float)(133 + num15 * i), (float)(num3 + 20 - 9), 97);
                        }
                    }
                    else
                    {
                        g.SetColor(80, 80, 80);
                        g.FillRect(136f, (float)(num3 + 13), 14f, 14f);
                        g.SetColor(22, 22, 22);
                        g.DrawString("なし", 151f, (float)(num3 + 15));
                        g.SetColor(152, 227, 243);
                        g.FillRect(229f, (float)(num3 + 13), 9f, 14f);
                    }
                    // The second row repeats the first row's logic 15 pixels lower.
                    if (num5 < num10)
                    {
                        g.SetColor(80, 80, 80);
                        g.FillRect(136f, (float)(num3 + 15 + 13), 14f, 14f);
                        g.SetColor(22, 22, 22);
                        string text3 = StringUtil.Replace(MyFormBase.LT("<co=2222FF>Lv<0></co>で発見"), string.Empty + num10);
                        g.DrawString2(text3, 151f, (float)(num3 + 15 + 15));
                        g.SetColor(152, 227, 243);
                        g.FillRect(229f, (float)(num3 + 15 + 13), 9f, 14f);
                    }
                    else if (num17 > 0 && num13 > 0)
                    {
                        g.SetColor(22, 22, 22);
                        string text4 = StringUtil.Replace(MyFormBase.LT("<0>\t<1>回探索成功で発見"), digPointName_ + "\t" + num13);
                        g.DrawString2(text4, 152f, (float)(num3 + 15 + 15));
                        apdat_.DrawNumImage(g, 10, (long)num17, 227, num3 + 15 + 15, 4);
                        apdat_.resCom_.DrawSeb(g, 137f, (float)(num3 + 15 + 14), 261);
                    }
                    else if (num17 > 0 && item2 != null)
                    {
                        g.SetColor(22, 22, 22);
                        g.DrawString(item2.name_, 152f, (float)(num3 + 15 + 15));
                        apdat_.DrawNumImage(g, 10, (long)num17, 227, num3 + 15 + 15, 4);
                        g.SetClip(137f, (float)(num3 + 15 + 14), 12f, 12f);
                        data.Item.DrawDirect(g, 142, num3 + 15 + 21, item2.kind_);
                        g.ClearClip();
                        for (int j = 0; j < item2.rare_; j++)
                        {
                            apdat_.resCom_.DrawSeb(g, (float)(133 + num15 * j), (float)(num3 + 15 + 20 - 9), 97);
                        }
                    }
                    else
                    {
                        g.SetColor(80, 80, 80);
                        g.FillRect(136f, (float)(num3 + 15 + 13), 14f, 14f);
                        g.SetColor(22, 22, 22);
                        g.DrawString("なし", 151f, (float)(num3 + 15 + 15));
                        g.SetColor(152, 227, 243);
                        g.FillRect(229f, (float)(num3 + 15 + 13), 9f, 14f);
                    }
                    // The third row repeats the same logic 30 pixels lower.
                    if (num5 < num11)
                    {
                        g.SetColor(80, 80, 80);
                        g.FillRect(136f, (float)(num3 + 30 + 13), 14f, 14f);
                        g.SetColor(22, 22, 22);
                        string text5 = StringUtil.Replace(MyFormBase.LT("<co=2222FF>Lv<0></co>で発見"), string.Empty + num11);
                        g.DrawString2(text5, 151f, (float)(num3 + 30 + 15));
                        g.SetColor(152, 227, 243);
                        g.FillRect(229f, (float)(num3 + 30 + 13), 9f, 14f);
                    }
                    else if (num18 > 0 && num14 > 0)
                    {
                        g.SetColor(22, 22, 22);
                        string text6 = StringUtil.Replace(MyFormBase.LT("<0>\t<1>回探索成功で発見"), digPointName_ + "\t" + num14);
                        g.DrawString2(text6, 152f, (float)(num3 + 30 + 15));
                        apdat_.DrawNumImage(g, 10, (long)num18, 227, num3 + 30 + 15, 4);
                        apdat_.resCom_.DrawSeb(g, 137f, (float)(num3 + 30 + 14), 261);
                    }
                    else if (num18 > 0 && item3 != null)
                    {
                        g.SetColor(22, 22, 22);
                        g.DrawString(item3.name_, 152f, (float)(num3 + 30 + 15));
                        apdat_.DrawNumImage(g, 10, (long)num18, 227, num3 + 30 + 15, 4);
                        g.SetClip(137f, (float)(num3 + 30 + 14), 12f, 12f);
                        data.Item.DrawDirect(g, 142, num3 + 30 + 21, item3.kind_);
                        g.ClearClip();
                        for (int k = 0; k < item3.rare_; k++)
                        {
                            apdat_.resCom_.DrawSeb(g, (float)(133 + num15 * k), (float)(num3 + 30 + 20 - 9), 97);
                        }
                    }
                    else
                    {
                        g.SetColor(80, 80, 80);
                        g.FillRect(136f, (float)(num3 + 30 + 13), 14f, 14f);
                        g.SetColor(22, 22, 22);
                        g.DrawString("なし", 151f, (float)(num3 + 30 + 15));
                        g.SetColor(152, 227, 243);
                        g.FillRect(229f, (float)(num3 + 30 + 13), 9f, 14f);
                    }
                    g.SetFont(font12px_);
                    // Column captions are drawn last, in 8px font, and only for non-base chips,
                    // matching the seb 107 header.
                    if (!chip.baseFlag_)
                    {
                        g.SetFont(font8px_);
                        g.SetColor(255, 250, 230);
                        g.DrawString("発見できる物", 150f, (float)(num3 + 2));
                        g.DrawString("発見率", 236f, (float)(num3 + 2), 4);
                        g.SetFont(font12px_);
                    }
                }
                else
                {
                    g.SetColor(main.AppData.COLOR_TEXT_RED);
                    g.DrawString("撤去できない施設です", 143f, (float)(num3 + 29), 2);
                }
                // The experience gauge needs both a non-base chip and rare_ >= 0, so a kind_ 26
                // chip with a negative rare_ gets details but no gauge. The value is the
                // experience earned inside the current level. For example, exp_ 250 with a
                // cumulative need of 200 up to the current level gives 50 out of GetNextExp.
                if (!chip.baseFlag_ && chip.rare_ >= 0)
                {
                    int num19 = 0;
                    int num20 = 0;
                    data.Chip chip2 = main.AppData.chipData_[chip.kind_];
                    num19 = chip2.exp_;
                    num19 -= chip2.GetNeedExpSum(chip2.GetLv());
                    num20 = chip2.GetNextExp();
                    apdat_.DrawGauge(g, 84, 36, num3 + 3, num20, num19);
                }
            }
        }
        else if (type == 1)
        {
            // A temporary Human is built on every draw from the first entry of characters_.
            // ElementAt throws if the collection is empty. Direction fields are set before Draw so
            // the figure faces a fixed way.
            data.Character character = System.Linq.Enumerable.ElementAt(main.AppData.characters_, 0);
            game.Human human = new game.Human();
            human.SetCharacter(character);
            human.direction_ = 2;
            human.dirChangeKind_ = 2;
            human.Draw(g, 9, num3 + 40, 0, false);
            g.SetColor(22, 22, 22);
            g.DrawString(human.GetName(), 51f, (float)(num3 + 16));
            string text7 = StringUtil.Replace(MyFormBase.LT("所持<0>Ｇ"), string.Empty + human.GetHaveMoney());
            g.DrawString(text7, 230f, (float)(num3 + 16), 4);
        }
        else if (type == 2)
        {
            // This is the only null check on targetBlock_ for the block branch's body.
            if (targetBlock_ == null)
            {
                return;
            }
            if (!GetOpenMap((int)targetBlock_.x_, (int)targetBlock_.y_))
            {
                g.SetColor(22, 22, 22);
                g.DrawString2("未開拓です", 50f, (float)(num3 + 29));
            }
            else
            {
                // Data is read from the master Block for this kind_. sample_ is set on that shared
                // master entry and stays set after drawing.
                data.Block block = main.AppData.blockData_[targetBlock_.kind_];
                g.SetClip(3f, (float)(num3 + 11), 41f, 46f);
                block.sample_ = true;
                block.Draw(g, 9, num3 + 25);
                g.ClearClip();
                g.SetColor(22, 22, 22);
                g.DrawString2(targetBlock_.GetName(true), 50f, (float)(num3 + 29));
                apdat_.resCom_.DrawSeb(g, 133f, (float)num3, 107);
                data.Item item4 = null;
                data.Item item5 = null;
                data.Item item6 = null;
                // Each drop index below 0 means that slot has no item.
                if (block.dropItem_1_ >= 0)
                {
                    item4 = main.AppData.itemData_[block.dropItem_1_];
                }
                if (block.dropItem_2_ >= 0)
                {
                    item5 = main.AppData.itemData_[block.dropItem_2_];
                }
                if (block.dropItem_3_ >= 0)
                {
                    item6 = main.AppData.itemData_[block.dropItem_3_];
                }
                // Each block row shows the item, its rate and its stars once the block level
                // reaches the row's limit. Below the limit, a positive dig adjust shows the level
                // at which the item is found. Otherwise the row shows none. Item icons here are
                // not clipped, unlike the chip rows.
                int lv = block.GetLv();
                int dropItem_LimitLv_ = block.dropItem_LimitLv_1_;
                int dropItem_LimitLv_2_ = block.dropItem_LimitLv_2_;
                int dropItem_LimitLv_3_ = block.dropItem_LimitLv_3_;
                int num21 = 5;
                // The adjust values are fetched once for the checks. The displayed rates call the
                // getters again.
                int getDigCompAdjust_ = targetBlock_.GetDigCompAdjust_1();
                int getDigCompAdjust_2 = targetBlock_.GetDigCompAdjust_2();
                int getDigCompAdjust_3 = targetBlock_.GetDigCompAdjust_3();
                if (lv >= dropItem_LimitLv_ && item4 != null)
                {
                    g.SetFont(font10px_);
                    g.DrawString(item4.name_, 151f, (float)(num3 + 15));
                    apdat_.DrawNumImage(g, 10, (long)targetBlock_.GetDigCompAdjust_1(), 227, num3 + 15, 4);
                    data.Item.DrawDirect(g, 142, num3 + 21, item4.kind_);
                    for (int l = 0; l < item4.rare_; l++)
                    {
                        apdat_.resCom_.DrawSeb(g, (float)(133 + num21 * l), (float)(num3 + 20 - 9), 97);
                    }
                    g.SetFont(font12px_);
                }
                else if (getDigCompAdjust_ > 0 && item4 != null)
                {
                    g.SetFont(font10px_);
                    g.DrawString2("<co=2222FF>Lv" + dropItem_LimitLv_ + "</co>で発見", 151f, (float)(num3 + 15));
                    g.SetFont(font12px_);
                    g.SetColor(80, 80, 80);
                    g.FillRect(136f, (float)(num3 + 13), 14f, 14f);
                    g.SetColor(152, 227, 243);
                    g.FillRect(229f, (float)(num3 + 13), 9f, 14f);
                    g.SetColor(22, 22, 22);
                }
                else
                {
                    g.SetColor(80, 80, 80);
                    g.FillRect(136f, (float)(num3 + 13), 14f, 14f);
                    g.SetColor(22, 22, 22);
                    g.DrawString("なし", 151f, (float)(num3 + 15));
                    g.SetColor(152, 227, 243);
                    g.FillRect(229f, (float)(num3 + 13), 9f, 14f);
                }
                // The second drop row follows the first, 15 pixels lower.
                if (lv >= dropItem_LimitLv_2_ && item5 != null)
                {
                    g.SetFont(font10px_);
                    g.DrawString(item5.name_, 151f, (float)(num3 + 15 + 15));
                    apdat_.DrawNumImage(g, 10, (long)targetBlock_.GetDigCompAdjust_2(), 227, num3 + 15 + 15, 4);
                    data.Item.DrawDirect(g, 142, num3 + 15 + 21, item5.kind_);
                    for (int m = 0; m < item5.rare_; m++)
                    {
                        apdat_.resCom_.DrawSeb(g, (float)(133 + num21 * m), (float)(num3 + 15 + 20 - 9), 97);
                    }
                    g.SetFont(font12px_);
                }
                else if (getDigCompAdjust_2 > 0 && item5 != null)
                {
                    g.SetFont(font10px_);
                    g.DrawString2("<co=2222FF>Lv" + dropItem_LimitLv_2_ + "</co>で発見", 151f, (float)(num3 + 15 + 15));
                    g.SetFont(font12px_);
                    g.SetColor(80, 80, 80);
                    g.FillRect(136f, (float)(num3 + 15 + 13), 14f, 14f);
                    g.SetColor(152, 227, 243);
                    g.FillRect(229f, (float)(num3 + 15 + 13), 9f, 14f);
                    g.SetColor(22, 22, 22);
                }
                else
                {
                    g.SetColor(80, 80, 80);
                    g.FillRect(136f, (float)(num3 + 15 + 13), 14f, 14f);
                    g.SetColor(22, 22, 22);
                    g.DrawString("なし", 151f, (float)(num3 + 15 + 15));
                    g.SetColor(152, 227, 243);
                    g.FillRect(229f, (float)(num3 + 15 + 13), 9f, 14f);
                }
                // The third drop row follows the first, 30 pixels lower.
                if (lv >= dropItem_LimitLv_3_ && item6 != null)
                {
                    g.SetFont(font10px_);
                    g.DrawString(item6.name_, 151f, (float)(num3 + 30 + 15));
                    apdat_.DrawNumImage(g, 10, (long)targetBlock_.GetDigCompAdjust_3(), 227, num3 + 30 + 15, 4);
                    data.Item.DrawDirect(g, 142, num3 + 30 + 21, item6.kind_);
                    for (int n = 0; n < item6.rare_; n++)
                    {
                        apdat_.resCom_.DrawSeb(g, (float)(133 + num21 * n), (float)(num3 + 30 + 20 - 9), 97);
                    }
                    g.SetFont(font12px_);
                }
                else if (getDigCompAdjust_3 > 0 && item6 != null)
                {
                    g.SetFont(font10px_);
                    g.DrawString2("<co=2222FF>Lv" + dropItem_LimitLv_3_ + "</co>で発見", 151f, (float)(num3 + 30 + 15));
                    g.SetFont(font12px_);
                    g.SetColor(80, 80, 80);
                    g.FillRect(136f, (float)(num3 + 30 + 13), 14f, 14f);
                    g.SetColor(152, 227, 243);
                    g.FillRect(229f, (float)(num3 + 30 + 13), 9f, 14f);
                    g.SetColor(22, 22, 22);
                }
                else
                {
                    g.SetColor(80, 80, 80);
                    g.FillRect(136f, (float)(num3 + 30 + 13), 14f, 14f);
                    g.SetColor(22, 22, 22);
                    g.DrawString("なし", 151f, (float)(num3 + 30 + 15));
                    g.SetColor(152, 227, 243);
                    g.FillRect(229f, (float)(num3 + 30 + 13), 9f, 14f);
                }
                // For blocks, the caption is drawn whenever the block info is shown, with no base
                // check.
                g.SetFont(font8px_);
                g.SetColor(255, 250, 230);
                g.DrawString("発見できる物", 150f, (float)(num3 + 2));
                g.SetFont(font12px_);
            }
        }
        // Restores the origin saved at the start, so later drawing is not shifted by the bar's
        // offsets.
        g.SetOrigin(num, num2);
    }
    /// <summary>
    /// Draws three nested rectangles, each inset by 1 pixel, to form a 240-wide bordered strip. The
    /// strip sits 18 pixels above the bottom, moved by the same GetBottomRaise used by the popup.
    /// </summary>
    public static void DrawBottomInfoFrame(bririlin.unity.ui.Graphics g)
    {
        int num = height_ - 18 + GetBottomRaise();
        g.SetColor(198, 83, 19);
        g.FillRect(0f, (float)num, 240f, 17f);
        g.SetColor(255, 208, 105);
        g.FillRect(1f, (float)(num + 1), 238f, 15f);
        g.SetColor(255, 255, 246);
        g.FillRect(2f, (float)(num + 2), 236f, 13f);
    }
    /// <summary>
    /// The banner appears only while investNow_ is set. It shows fixed text and the fixed number
    /// 999 near the bottom edge.
    /// </summary>
    public void DrawInvest(bririlin.unity.ui.Graphics g)
    {
        if (!investNow_)
        {
            return;
        }
        int num = height_ - 22;
        apdat_.resCom_.DrawSeb(g, 0f, (float)num, 105);
        g.SetColor(main.AppData.COLOR_TEXT_BLUE);
        g.DrawString("投資「名前名前あああああああ」", 29f, (float)(num + 5));
        apdat_.DrawNumImage(g, 106, 999L, 220, num + 7, 4);
    }
    /// <summary>
    /// Resets all challenge levels to 0, then reloads the remaining values from each type's level 0
    /// row. This requires chNeedExpData_ to be loaded already.
    /// </summary>
    public static void FirstInitAllChallenge()
    {
        for (int i = 0; i < challengeLevel_.Length; i++)
        {
            challengeLevel_[i] = 0;
        }
        SetAllChRestParam();
    }
    /// <summary>
    /// Reads one tab-separated row: type, cost, level, four need values, then two reward values.
    /// The cost comes before the level. For example, "1 500 2 10 20 30 40 7 8" stores {10,20,30,40}
    /// at chNeedExpData_[1][2], {7,8} at chRewardData_[1][2] and 500 at chNeedCostData_[1][2]. A
    /// row with fewer than nine fields throws on array access.
    /// </summary>
    public static void LoadExcelChNeedExp(string src)
    {
        int num = 0;
        string[] array = StringUtil.Split(src, "\t");
        int num2 = JInteger.ParseInt(array[num++]);
        int num3 = JInteger.ParseInt(array[num++]);
        int num4 = JInteger.ParseInt(array[num++]);
        chNeedExpData_[num2][num4][0] = JInteger.ParseInt(array[num++]);
        chNeedExpData_[num2][num4][1] = JInteger.ParseInt(array[num++]);
        chNeedExpData_[num2][num4][2] = JInteger.ParseInt(array[num++]);
        chNeedExpData_[num2][num4][3] = JInteger.ParseInt(array[num++]);
        chRewardData_[num2][num4][0] = JInteger.ParseInt(array[num++]);
        chRewardData_[num2][num4][1] = JInteger.ParseInt(array[num++]);
        chNeedCostData_[num2][num4] = num3;
    }
    /// <summary>
    /// Covers exactly challenge types 0, 1 and 2, each at its current level.
    /// </summary>
    public static void SetAllChRestParam()
    {
        SetChRestParam(0, challengeLevel_[0]);
        SetChRestParam(1, challengeLevel_[1]);
        SetChRestParam(2, challengeLevel_[2]);
    }
    /// <summary>
    /// Overwrites all four remaining values for the type with the row for level lv, which must be
    /// within chNeedExpData_[type].
    /// </summary>
    public static void SetChRestParam(int type, int lv)
    {
        for (int i = 0; i < 4; i++)
        {
            chNeedExpRest_[type][i] = chNeedExpData_[type][lv][i];
        }
    }
    /// <summary>
    /// Subtracts and clamps at zero. For example, 5 remaining minus 8 gives 0. The level-up check
    /// that follows uses nowSouhyouType_, not the type just updated.
    /// </summary>
    public void AddChParam(int type, int kind, int val)
    {
        chNeedExpRest_[type][kind] -= val;
        if (chNeedExpRest_[type][kind] < 0)
        {
            chNeedExpRest_[type][kind] = 0;
        }
        CheckChLevelUpSouhyouEnd();
    }
    /// <summary>
    /// souhyouLvUp_ latches a level-up so the level rises at most once until something else clears
    /// the flag. This method never clears it. drawSouhyouHanabiFrame_ starts a 15-frame count.
    /// </summary>
    public void CheckChLevelUpSouhyouEnd()
    {
        if (souhyouLvUp_)
        {
            return;
        }
        if (CheckChLevelUp(nowSouhyouType_))
        {
            challengeLevel_[nowSouhyouType_]++;
            drawSouhyouHanabiFrame_ = 15;
            souhyouLvUp_ = true;
        }
    }
    /// <summary>
    /// A negative type, such as the -1 of no current type, returns false. Otherwise the type levels
    /// up only when every one of the four remaining values is 0 or below.
    /// </summary>
    public bool CheckChLevelUp(int type)
    {
        if (type < 0)
        {
            return false;
        }
        for (int i = 0; i < 4; i++)
        {
            if (chNeedExpRest_[type][i] > 0)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// When the current type is still complete, three forms are pushed in order and the remaining
    /// values are refilled from the already raised level. A second call then repeats only if that
    /// new row is also all zero.
    /// </summary>
    public void ShowResultSouhyou()
    {
        if (nowSouhyouType_ < 0)
        {
            return;
        }
        if (CheckChLevelUp(nowSouhyouType_))
        {
            Push(SubForm.MakeTalkForm(-2, "どもども。公園のレベルを上げたようですね。おめでとうございます。"));
            Push(SubForm.MakeTalkForm(-2, "お祝いの品を持ってきましたのであげます。"));
            Push(SubForm.MakeEventForm("お祝いの品をもらった", string.Empty, true));
            int num = challengeLevel_[nowSouhyouType_];
            for (int i = 0; i < 4; i++)
            {
                chNeedExpRest_[nowSouhyouType_][i] = chNeedExpData_[nowSouhyouType_][num][i];
            }
        }
    }
    /// <summary>
    /// The item is buried only in blocks whose master entry has a non-negative digCost_ and buryOK_
    /// set. Any item buried there before is replaced.
    /// </summary>
    public static void BuryItemBlock(int kind, int x, int y, int z)
    {
        data.Block block = allBlock_[x][y][z];
        if (main.AppData.blockData_[block.kind_].digCost_ < 0 || !main.AppData.blockData_[block.kind_].buryOK_)
        {
            return;
        }
        block.buryItem_ = new data.Item(kind, (double)x, (double)y, (double)z);
    }
    /// <summary>
    /// Returns true as soon as any of the first four build categories has a positive new count.
    /// result is never changed, so the end of the loop returns false.
    /// </summary>
    public static bool CheckNewBuildExist()
    {
        bool result = false;
        for (int i = 0; i < 4; i++)
        {
            if (buildCategoryNew_[i] > 0)
            {
                return true;
            }
        }
        return result;
    }
}
}
