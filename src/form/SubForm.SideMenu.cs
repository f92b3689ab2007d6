/*
 * Draws the side menu and a few related controls each frame, and registers a GameView touch area
 * for each visible button. DrawMenu2 draws three layers in order: the submenu column for the
 * selected main row, the five-row icon column with its optional slide-in, and a label row for each
 * menus_ entry. DrawMenu2, DrawMenuOnOffButton and DrawSelectCompositionWindow record the graphics
 * origin, draw at fixed screen positions, and set the origin back before returning. Most touch ids
 * OR a row index into a base value whose low 16 bits are zero, so the index sits in the id's low
 * bits. Shared state lives mostly in static GameForm fields (menu enable flags, "new" checks, the
 * selected dig tool, owned item counts), which these methods read each time they draw.
 * CheckSetChipCaution and MakeItemCompositionForm push a talk form or build a SubForm rather than
 * drawing.
 */
using System;
using System.IO;
using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.unity.surface;
using data;
using main;
using surface;

namespace form
{
    public partial class SubForm : MyFormBase
    {
        /// <summary>
        /// Draws the whole menu for one frame. type indexes widthes, so it must be 0 to 3 or an
        /// IndexOutOfRangeException is thrown. offBaseY only matters for type 1, where it moves the
        /// menu down by whole 40 px rows. Reads select_ (highlighted main row), showSubMenuVal_
        /// (highlighted submenu row), frame_ and showMainMenuFrame_. It leaves nowSubMenuSelectOK_
        /// and loop_ updated.
        /// </summary>
        private void DrawMenu2(Graphics g, int type, int offBaseY)
        {
            // The caller's origin is kept here and restored as the last step, because drawing
            // below runs at origin (0,0).
            int cx = g.GetOriginX();
            int cy = g.GetOriginY();

            int t_frame = 3;
            int h = 40;

            // loop_ advances once per call and drives every blinking badge through loop_ / 8 % 2,
            // which flips between frame 0 and frame 1 every 8 calls. The modulo wraps int.MaxValue
            // to 0 instead of overflowing.
            loop_ = (loop_ + 1) % int.MaxValue;

            int menusNum = menus_.Length;
            // Each menus_ entry gets one 40 px row, plus 3 px of padding at the top and 3 px at
            // the bottom. For example, 5 entries give 206.
            int can_h = h * menusNum + 3 + 3;
            int[] widthes = { 82, TYPE_CHALLENGE_FISH, 42, 50 };
            int can_w = widthes[type];

            int __x = 0;
            int __y = 0;
            g.SetOrigin(0, 0);

            __x = 5;
            __y = 30;

            int baseX = __x;
            int baseY = __y;
            // Type 1 moves down by offBaseY rows plus 24 and right by TYPE_DIALOG_LOCK. For
            // example, offBaseY 2 gives __y = 30 + 80 + 24 = 134.
            if (type == 1)
            {
                __y += offBaseY * h + 24;
                __x += TYPE_DIALOG_LOCK;
            }
            // This tests the form's type_ field, not the type parameter. For the save menu, __y is
            // replaced by half the game form height plus 30, which discards any type 1 vertical
            // shift, and 50 is added to x.
            if (type_ == TYPE_SAVE_MENU)
            {
                __x += 50;
                __y = (int)(GameForm.height_ * 0.5) + 30;
            }

            // Sizes scale with frame_ out of t_frame (3) steps and are clamped at zero. For
            // example, can_w 82 and frame_ 1 give 81 * 1 / 3 = 27.
            int temp_w = (can_w - 1) * frame_ / t_frame;
            int temp_h = (can_h - 1) * frame_ / t_frame;

            if (temp_w < 0)
                temp_w = 0;
            if (temp_h < 0)
                temp_h = 0;

            int base_w = can_w * frame_ / t_frame - 2;
            int base_h = can_h * frame_ / t_frame - 2;

            if (base_w < 0)
                temp_w = 0;
            if (base_h < 0)
                temp_h = 0;

            // m_offY already includes __y, and the submenu rows later add __y again. With __y 30
            // and select_ 2, m_offY is 30 + 80 - 10 = 100, so row 0 is drawn at y 130.
            int m_offY = __y + select_ * 40 - 10;

            g.SetFont(GameForm.font14px_);

            // sub_w (34) is the vertical pitch between submenu rows, and it is also the can_w_
            // value passed to each row's touch area.
            int sub_w = 34;
            int sub_h = TYPE_SUMMON_ANIMAL_DEF_SELECT;
            int can_w_ = sub_w;

            // GAMEVIEW_H is the lowest y the submenu may reach: the game height minus 24.
            int GAMEVIEW_H = GameView.GetInstance().GetGameHeight() - 24;
            int allH = 0;
            int allBottomY = 0;
            int ajT = 0;

            // When the selected submenu (row count times 34 px below m_offY) would run past
            // GAMEVIEW_H, m_offY moves up by the overflow. For example, m_offY 300 with 4 rows
            // ends at 436; with a limit of 400, m_offY becomes 264. For select_ 0 or any value
            // above 4, m_offY is left as it is.
            switch (select_)
            {
                case 0:
                    break;
                case 1: {
                    allH = subMenu1.Length;
                    allBottomY = m_offY + allH * sub_w;
                    ajT = allBottomY - GAMEVIEW_H;
                    if (ajT < 0)
                        ajT = 0;
                    m_offY -= ajT;
                    break;
                }
                case 2: {
                    allH = subMenu2.Length;
                    allBottomY = m_offY + allH * sub_w;
                    ajT = allBottomY - GAMEVIEW_H;
                    if (ajT < 0)
                        ajT = 0;
                    m_offY -= ajT;
                    break;
                }
                case 3: {
                    allH = subMenu3.Length;
                    allBottomY = m_offY + allH * sub_w;
                    ajT = allBottomY - GAMEVIEW_H;
                    if (ajT < 0)
                        ajT = 0;
                    m_offY -= ajT;
                    break;
                }
                case 4: {
                    allH = subMenu4.Length;
                    allBottomY = m_offY + allH * sub_w;
                    ajT = allBottomY - GAMEVIEW_H;
                    if (ajT < 0)
                        ajT = 0;
                    m_offY -= ajT;
                    break;
                }
            }

            // The flag is reset to true on each call. It is set to false only when the highlighted
            // submenu row is a locked concour or comp entry.
            nowSubMenuSelectOK_ = true;

            if (select_ == 0) {
            } else if (select_ == 1) {
                for (int i = 0; i < subMenu1.Length; i++)
                {
                    // Sprite 259 uses frame 3 for a normal row and frame 2 for the row that
                    // matches showSubMenuVal_.
                    int imgNum = 3;

                    if (showSubMenuVal_ == i)
                        imgNum = 2;

                    apdat_.resCom_.DrawSeb(g, 113, __y + m_offY + sub_w * i, 259, imgNum);

                    g.SetColor(255, 255, 255);

                    bool chk_blinkBroder = true;

                    string subMenu_ = subMenu1[i];
                    // The invest gauge is drawn before the label, so the label text is drawn on
                    // top of it.
                    if (subMenu_ == SUB_MENU_INVEST) {
                        GameForm.DrawInvestProgressGauge(g);
                    }

                    g.SetColor(255, 255, 255);
                    g.DrawString(subMenu_, 156, __y + m_offY + sub_w * i + 9, 2);

                    if (chk_blinkBroder == true) { 
                        // The touch id carries the submenu row index i in its low bits, OR-ed into
                        // 1769472 (0x1B0000).
                        GameView.AddTouch(g, 11, 113, __y + m_offY + sub_w * i, sub_h, can_w_, 1769472 | i, TouchOption.Create(8));
                    }
                    else {
                        GameView.AddTouch(g, 11, 113, __y + m_offY + sub_w * i, sub_h, can_w_, 1769472 | i, TouchOption.Create(8));
                    }
                    if(subMenu_ == SUB_MENU_RESEARCH) {
                        // The research row shows blinking badge sprite 167 when any new quest or
                        // new research exists.
                        if(GameForm.CheckNewQuestExist() || GameForm.CheckNewResearchExist()) {
                            AppData.GetInstance().resCom_.DrawSeb(g, 113, __y + m_offY + sub_w * i, 167, loop_ / 8 % 2);
                        }
                    }

                    if(subMenu_ == SUB_MENU_INVEST) {

                        if(GameForm.CheckNewInvestExist()) {
                            AppData.GetInstance().resCom_.DrawSeb(g, 113, __y + m_offY + sub_w * i, 167, loop_ / 8 % 2);
                        }

                        int ofsY = 26;

                        // OrganizeBbsData runs right before bbsDataInvest_.Size() is read. The
                        // number drawn at x 188 is that size, so it reflects the call made in this
                        // same frame.
                        OrganizeBbsData();

                        int size = bbsDataInvest_.Size();
                        apdat_.DrawNumImage(g, 106, size, 188, __y + m_offY + sub_w * i - 2 + ofsY, 4);
                        apdat_.resGame_.DrawSeb(g, 190, __y + m_offY + sub_w * i + ofsY, TYPE_INVITE);

                    }
                }
            } else if (select_ == 2) {
                for (int i = 0; i < subMenu2.Length; i++) {
                    int imgNum = 3;

                    if (showSubMenuVal_ == i)
                        imgNum = 2;

                    apdat_.resCom_.DrawSeb(g, 113, __y + m_offY + sub_w * i, 259, imgNum);

                    g.SetColor(255, 255, 255);

                    bool chk_blinkBroder = true;

                    string subMenu_ = subMenu2[i];
                    // When menu flag 1 is off, the concour label is masked as "????", drawn grey,
                    // and makes the highlighted row unselectable. When the flag is on,
                    // tConcSelectVec_ is rebuilt as {index, level} pairs for each allConcourLv_
                    // entry at level 1 or more, and their count is drawn. For example, levels {0,
                    // 2, 1} give {1,2} and {2,1}, so the count is 2.
                    if(subMenu_ == SUB_MENU_CONCOUR) {
                        if(GameForm.GetMenuEnableFlag(1) == false) {
                            subMenu_ = "????";
                            g.SetColor(130, 130, 130);
                            if(showSubMenuVal_ == i) {
                                nowSubMenuSelectOK_ = false;
                            }
                        } else {
                            tConcSelectVec_.RemoveAllElements();
                            for (int j = 0; j < GameForm.allConcourLv_.Length; j++) {
                                if (GameForm.allConcourLv_[j] >= 1) {
                                    int[] e = new int[2];
                                    e[0] = j;
                                    e[1] = GameForm.allConcourLv_[j];
                                    tConcSelectVec_.AddElement(e);
                                }
                            }

                            int ofsY = 25;
                            apdat_.DrawNumImage(g, 106, tConcSelectVec_.Size(), 188, __y + m_offY + sub_w * i - 2 + ofsY, 4);
                            apdat_.resCom_.DrawSeb(g, 189, __y + m_offY + sub_w * i - 3 + ofsY, 283);
                        }
                    }
                    // When flag 4 is off, the improve row is masked and greyed like the others,
                    // but it does not clear nowSubMenuSelectOK_.
                    if(subMenu_ == SUB_MENU_IMPROVE) {
                        if(GameForm.GetMenuEnableFlag(4) == false) {
                            subMenu_ = "????";
                            g.SetColor(130, 130, 130);
                        }
                    }

                    if(subMenu_ == SUB_MENU_COMP) {
                        if(GameForm.GetMenuEnableFlag(7) == false) {
                            subMenu_ = "????";
                            g.SetColor(130, 130, 130);
                            if(showSubMenuVal_ == i) {
                                nowSubMenuSelectOK_ = false;
                            }
                        }
                    }

                    g.DrawString(subMenu_, 156, __y + m_offY + sub_w * i + 9, 2);

                    if (chk_blinkBroder == true) {
                        GameView.AddTouch(g, 11, 113, __y + m_offY + sub_w * i, sub_h, can_w_, 1769472 | i, TouchOption.Create(8));
                    }
                    else {
                        GameView.AddTouch(g, 11, 113, __y + m_offY + sub_w * i, sub_h, can_w_, 1769472 | i, TouchOption.Create(8));
                    }

                    // These checks use subMenu_ after any "????" substitution, not subMenu2[i].
                    if(subMenu_ == SUB_MENU_CONCOUR) {
                        if(GameForm.CheckNewConcourExist()) {
                            AppData.GetInstance().resCom_.DrawSeb(g, 113, __y + m_offY + sub_w * i, 167, loop_ / 8 % 2);
                        }
                    }

                    if(subMenu_ == SUB_MENU_COMP) {
                        if(GameForm.CheckNewItemGouseiExist()) {
                            AppData.GetInstance().resCom_.DrawSeb(g, 113, __y + m_offY + sub_w * i, 167, loop_ / 8 % 2);
                        }
                    }
                }
            } else if (select_ == 3) {
                for (int i = 0; i < subMenu3.Length; i++) {
                    int imgNum = 3;

                    if (showSubMenuVal_ == i)
                        imgNum = 2;

                    apdat_.resCom_.DrawSeb(g, 113, __y + m_offY + sub_w * i, 259, imgNum);

                    g.SetColor(255, 255, 255);

                    g.DrawString(subMenu3[i], 156, __y + m_offY + sub_w * i + 9, 2);

                    GameView.AddTouch(g, 11, 113, __y + m_offY + sub_w * i, sub_h, can_w_, 1769472 | i, TouchOption.Create(8));

                    // Submenus 3 and 4 have no lock checks, so every row draws white and
                    // nowSubMenuSelectOK_ stays true.
                    nowSubMenuSelectOK_ = true;
                }
            } else if (select_ == 4) {
                for (int i = 0; i < subMenu4.Length; i++) {
                    int imgNum = 3;

                    if (showSubMenuVal_ == i)
                        imgNum = 2;

                    apdat_.resCom_.DrawSeb(g, 113, __y + m_offY + sub_w * i, 259, imgNum);

                    g.SetColor(255, 255, 255);

                    g.DrawString(subMenu4[i], 156, __y + m_offY + sub_w * i + 9, 2);

                    GameView.AddTouch(g, 11, 113, __y + m_offY + sub_w * i, sub_h, can_w_, 1769472 | i, TouchOption.Create(8));

                    nowSubMenuSelectOK_ = true;
                }
            }

            g.SetFont(GameForm.font12px_);

            int target_x = g.GetOriginX();
            int target_y = g.GetOriginY();
            g.SetOrigin(0, 0);

            // A negative showMainMenuFrame_ turns off the slide-in path below. Otherwise it counts
            // up once per call and wraps like loop_.
            if(showMainMenuFrame_ >= 0) {
                showMainMenuFrame_ = (showMainMenuFrame_ + 1) % int.MaxValue;
            }

            // The icon column always has five rows at y = 50 + 40k, whatever menus_.Length is.
            for (int k = 0; k < 5; k++)
            {
                int offX = -7;

                int offY_ = 50 + k * h;

                if(showMainMenuFrame_ >= 0) {
                    int imgNum = 1;
                    if(k == showMainMenuVal_) {
                        imgNum = 0;
                    }

                    // Both x offsets come from Graph.Easing driven by showMainMenuFrame_: -50 to 0
                    // for the bar sprite, and offX to 3 for the icon.
                    int ofs_x = Graph.Easing(-50, 0, 5, showMainMenuFrame_, 120);


                    apdat_.resCom_.DrawSeb(g, ofs_x, offY_, 259, imgNum);

                    int __ox = Graph.Easing(offX, 3, 5, showMainMenuFrame_, 120);

                    // Each icon row has two frames in sprite 54: 2k+1 normally and 2k when k is
                    // select_. For example, row 2 uses frame 5, or frame 4 when it is selected.
                    int __oy = k * 2 + 1;
                    if(k == select_)
                        __oy--;

                    GameForm.DrawSebScaled(g, apdat_.resCom_, __ox - 3, offY_ + 4, 54, __oy, 0.33f);

                    bool chkNew = false;

                    // Row 1 gets a badge for any new quest, research or invest, and row 2 for any
                    // new act. The other rows never get one.
                    if(k == 1) {
                        if(GameForm.CheckNewQuestExist() || GameForm.CheckNewResearchExist() || GameForm.CheckNewInvestExist()) {
                            chkNew = true;
                        }
                    }

                    if (k == 2 && GameForm.CheckNewActExist()) {
                        chkNew = true;
                    }

                    if(chkNew) {
                        apdat_.resCom_.DrawSeb(g, __ox + 11, offY_ + 3, 167, loop_ / 8 % 2);
                    }
                } else {
					// Without the slide-in, the icon sits at the fixed x offX - 3 (-10) and the
					// badge at x 14.
					int oy_ = k * 2 + 1;
					if(k == select_)
						oy_--;


                    GameForm.DrawSebScaled(g, apdat_.resCom_, offX - 3, offY_ + 4, 54, oy_, 0.33f);

                    bool chkNew = false;

                    if(k == 1) {
                        if(GameForm.CheckNewQuestExist() || GameForm.CheckNewResearchExist() || GameForm.CheckNewInvestExist()) {
                            chkNew = true;
                        }
                    }

                    if(k == 2 && GameForm.CheckNewActExist()) {
                        chkNew = true;
                    }

                    if(chkNew) {
                        apdat_.resCom_.DrawSeb(g, 14, offY_ + 3, 167, loop_ / 8 % 2);
                    }
                }

				int add = 12;
				// The touch box is 12 px taller than 30 and starts 6 px higher, so it stays
				// centred on the row. The id ORs k into 851968 (0xD0000), the same base used for
				// the menus_ label rows below, so icon row k and label row k share an id.
				GameView.AddTouch(g, 6, offX, offY_ - add / 2, 100, 30+add, 851968 | k, TouchOption.Create(8));
            }

            // Each menus_ entry is an int array: subs[0] indexes MENU_STR for the label, and
            // subs[1] chooses the colour (0 gives grey).
            for (int i2 = 0; i2 < menus_.Length; i2++)
            {
                int[] subs = menus_[i2];
                int f_0 = frame_ * 100 / t_frame;
                int base_l = type * 2;
                int offsseX = 0;

                if (i2 != select_)
                    base_l++;

                int[] info = apdat_.resCom_.seb[259].GetSprite(base_l, 0);
                int can_x = __y + h * i2 + offsseX + 2;
                int x_ = __x + 10;
                if (type == 0)
                    x_ += 10;
                // The row's y is __y + 5 + 40 * i2, and the label sits 24 px below it plus 1. For
                // example, with __y 30 and i2 2, ajustY = 116 and the text is at y 140.
                int __x_0 = __y + 5 + h * i2;
                int x0_1 = baseY + 5 + h * i2;
                int ajustX = x_;
                int ajustY = __x_0 + 1;

                int dx1 = 0;
                if (type == 1)
                    dx1 = -5;

                int ofsX = 10;

                // For type 0, rejSelectMenu is set when the label equals MENU_STR[34], [35], [37],
                // [20] or [2] while menu flag 0, 1, 2, 3 or 4 (respectively) is off. It is also
                // set for MENU_STR[36] when flags 0, 1 and 2 are all off. C# string == compares
                // contents.
                if (type == 0) {
                    if (type == 0) {
                        ofsX = 0;
                    }

                    bool rejSelectMenu = false;

                    string menu_ = MENU_STR[subs[0]];

                    if (menu_ == MENU_STR[34]) {
                        if(GameForm.GetMenuEnableFlag(0) == false) {
                            rejSelectMenu = true;
                        }
                    }
                    if (menu_ == MENU_STR[35]) {
                        if(GameForm.GetMenuEnableFlag(1) == false) {
                            rejSelectMenu = true;
                        }
                    }

                    if (menu_ == MENU_STR[37]) {
                        if(GameForm.GetMenuEnableFlag(2) == false) {
                            rejSelectMenu = true;
                        }
                    }

                    if (menu_ == MENU_STR[20]) {
                        if(GameForm.GetMenuEnableFlag(3) == false) {
                            rejSelectMenu = true;
                        }
                    }

                    if (menu_ == MENU_STR[2]) {
                        if(GameForm.GetMenuEnableFlag(4) == false) {
                            rejSelectMenu = true;
                        }
                    }

                    if (menu_ == MENU_STR[36]) {
                        if (GameForm.GetMenuEnableFlag(0) == false && GameForm.GetMenuEnableFlag(1) == false && GameForm.GetMenuEnableFlag(2) == false) {
                            rejSelectMenu = true;
                        }
                    }
                }

                string _menu_ = MENU_STR[subs[0]];

                g.SetFont(GameForm.font14px_);


                if (subs[1] == 0) {
                    g.SetColor(Graphics.GetColorOfRGB(104,120,131));
                }
                else {
                    g.SetColor(Graphics.GetColorOfRGB(255,255,255));
                }

                // For the selected row, the label is drawn nine times in white, at every offset
                // within one pixel, to form an outline. It is then redrawn in dark (22,22,22) at
                // the centre. An unselected row gets a single brown copy one pixel lower as a
                // shadow, with the face drawn over it.
                if (i2 == select_) {
                    g.SetColor(Graphics.GetColorOfRGB(255,255,255));

                    g.DrawString(_menu_, ajustX + dx1 + 38 - 1, ajustY+24, 2);
                    g.DrawString(_menu_, ajustX + dx1 + 38    , ajustY+24, 2);
                    g.DrawString(_menu_, ajustX + dx1 + 38 + 1, ajustY+24, 2);

                    g.DrawString(_menu_, ajustX + dx1 + 38 - 1, ajustY+25, 2);
                    g.DrawString(_menu_, ajustX + dx1 + 38    , ajustY+25, 2);
                    g.DrawString(_menu_, ajustX + dx1 + 38 + 1, ajustY+25, 2);

                    g.DrawString(_menu_, ajustX + dx1 + 38 - 1, ajustY+26, 2);
                    g.DrawString(_menu_, ajustX + dx1 + 38    , ajustY+26, 2);
                    g.DrawString(_menu_, ajustX + dx1 + 38 + 1, ajustY+26, 2);
                }
                else {
                    g.SetColor(Graphics.GetColorOfRGB(150,125,100));
                    g.DrawString(_menu_, ajustX + dx1 + 38, ajustY+24+1, 2);
                }

                if (subs[1] == 0) {
                    g.SetColor(Graphics.GetColorOfRGB(104,120,131));
                }
                else {
                    g.SetColor(Graphics.GetColorOfRGB(255,255,255));
                }

                if (i2 == select_) {
                    g.SetColor(Graphics.GetColorOfRGB(22, 22, 22));
                }
                g.DrawString(_menu_, ajustX + dx1 + 38, ajustY+24, 2);

                g.SetFont(GameForm.font12px_);

                // The board badge matches the label by its literal text. It needs menu flag 3 on
                // and the same new-quest, research or invest check as icon row 1.
                if(MENU_STR[subs[0]] == "掲示板") {
                    if (GameForm.GetMenuEnableFlag(3) == true) {
                        if(GameForm.CheckNewQuestExist() || GameForm.CheckNewResearchExist() || GameForm.CheckNewInvestExist()) {
                            AppData.GetInstance().resCom_.DrawSeb(g, ajustX + ofsX - 14 - 3 - 2, ajustY - 3 + 1 - 2, 167, loop_ / 8 % 2);
                        }
                    }
                }

                // Type 0 registers touch kind 8 and other types kind 9. Both use can_w by h with a
                // 10 px margin and the id 851968 | i2.
                if (type == 0) {
                    GameView.AddTouch(g, 8, ajustX - 15, ajustY - 3, can_w, h, 851968 | i2, TouchOption.Create().Margin(10,10,10,10));
                }
                else {
                    GameView.AddTouch(g, 9, ajustX - 15, ajustY - 3, can_w, h, 851968 | i2, TouchOption.Create().Margin(10, 10, 10, 10));
                }
            }

            // Type 1 adds exactly six touch rows at the unshifted base position (baseX - 15, baseY
            // + 5 + 40 * i2) with width widthes[0]. These rows ignore offBaseY and menus_.Length.
            if (type == 1) {
                for (int i2 = 0; i2 < 6; i2++) {
                    int f_0 = frame_ * 100 / t_frame;
                    int base_l = type * 2;
                    int offsseX = 0;

                    if (i2 == select_)
                        base_l++;

                    int[] info = apdat_.resCom_.seb[259].GetSprite(base_l, 0);
                    int can_x = __y + h * i2 + offsseX + 2;
                    int x_ = __x + 10;
                    if (type == 0)
                        x_ += 10;
                    int __x_0 = __y + 5 + h * i2;
                    int x0_1 = baseY + 5 + h * i2;
                    int ajustX = x_;
                    int ajustY = __x_0 + 1;

                    if (i2 == select_) {
                        g.SetColor(Graphics.GetColorOfRGB(255,255,255));
                    }

                    int dx1 = 0;
                    if (type == 1)
                        dx1 = -4;
                    int ofsX = 10;
                    GameView.AddTouch(g, 8, baseX - 15, x0_1, widthes[0], h, 851968 | i2, TouchOption.Create().Margin(10,10,10,10));
                }
            }
            g.SetOrigin(cx, cy);
        }

        /// <summary>
        /// Draws the break or dig button at (181, 97). When two or more dig tools are usable, it
        /// also draws the tool selector under the button. breakX and breakY pick the cell checked
        /// with GetAreaProductId: a touched chip on a cell with a product (id not -1) shows break
        /// sprite 129 and sets nowBreak_. Otherwise, with menu flag 6 on and no product on the
        /// cell, dig sprite 127 is shown.
        /// </summary>
        public static void DrawDigButton(Graphics g, int breakX, int breakY) {
            if(GameForm.menuMode_ != 0) {
                return;
            }
            if(GameForm.showSouhyou_ == true) {
                return;
            }
            if(GameForm.nowSetArea_ != -1) {
                return;
            }
            // These three extra early exits apply only when no chip is touched.
            if (GameForm.touchChip_ == null) {
                if (GameForm.select_ >= 0)
                    return;
                if (GameForm.menuMode_ != 0)
                    return;
                if (GameForm.nowSetChallengeEgg_ == true || GameForm.nowSetChallengeNaegi_ == true) {
                    return;
                }
            }
            
            if(GameForm.touchChip_ != null) {
                int x = (int)GameForm.touchChip_.x_;
                int y = (int)GameForm.touchChip_.y_;
                // A touched chip or target block must have x at most RESTRICT_AREA_X and y at
                // least RESTRICT_AREA_Y, or the button is not drawn.
                if(x > GameForm.RESTRICT_AREA_X || y < GameForm.RESTRICT_AREA_Y) {
                    return;
                }
            }

            if(GameForm.targetBlock_ != null) {
                int x = (int)GameForm.targetBlock_.x_;
                int y = (int)GameForm.targetBlock_.y_;
                if(x > GameForm.RESTRICT_AREA_X || y < GameForm.RESTRICT_AREA_Y) {
                    return;
                }
            }

            int sx = 181;
            int sy = 97;
            int ajust = 8;

            int pre_ox = g.GetOriginX();
            int pre_oy = g.GetOriginY();
            g.SetOrigin(0, 0);

            // nowBreak_ is cleared here and set to true only in the break branch.
            nowBreak_ = false;
            if(GameForm.touchChip_ != null && GameForm.GetAreaProductId(breakX, breakY) != -1 && GameForm.nowSetChallengeEgg_ == false && GameForm.nowSetChallengeNaegi_ == false) {
                AppData.GetInstance().resCom_.DrawSeb(g, sx, sy, 129, 0);
                // The 50 by 30 button is grown by 8 px on each side, giving a touch box of 66 by
                // 46 from (173, 89).
                GameView.AddTouch(g, 6, sx - ajust, sy - ajust, 50 + ajust * 2, 30 + ajust * 2, 1245185);
                nowBreak_ = true;
            } else if(GameForm.GetMenuEnableFlag(6) == true) {


                if(GameForm.GetAreaProductId(breakX, breakY) == -1) {

                    {

                        AppData.GetInstance().resCom_.DrawSeb(g, sx, sy, 127, 0);
                        GameView.AddTouch(g, 6, sx - ajust, sy - ajust, 50 + ajust * 2, 30 + ajust * 2, 1245185);

                        // The first time this is reached, extra event 10044 (ExEventFlag_ index
                        // 44) is flagged and talk 60 is pushed. The method then returns at once,
                        // so the selector is skipped for that call.
                        if(GameForm.GetEnableDigToolAmount() >= 2) {

                            int eventNum = 10044;

                            if(GameForm.ExEventFlag_[eventNum - 10000] == false) {
                                data.FixEvent event_ = AppData.GetTargetEvent(eventNum);
                                GameForm.SetExEventFlagTrue(eventNum);

                                AppData.GetInstance().Push(MakeTalkForm(main.AppData.GetTargetTalkString(60)));
                                return;
                            }

                            // Sprite 276 cycles through 3 frames and changes every 7 calls of
                            // loopCounter2_.
                            sy += 5;

                            loopCounter2_ = (loopCounter2_ + 1) % int.MaxValue;
                            AppData.GetInstance().resCom_.DrawSeb(g, sx - 10, sy + 37, 276, loopCounter2_ / 7 % 3);

                            // Tool 0 shows sprite 277 instead of a count. Tools 1 to 4 show
                            // haveCompItemAll_[tool - 1]; for example, tool 2 shows
                            // haveCompItemAll_[1].
                            if(GameForm.nowSelectDigTool_ == 0) {
                                AppData.GetInstance().resCom_.DrawSeb(g, sx + 13, sy + 65, 277);
                            }
                            else if(GameForm.nowSelectDigTool_ == 1) {
                                AppData.GetInstance().DrawNumImage(g, TYPE_SUMMON_ANIMAL_DEF_SELECT, GameForm.haveCompItemAll_[0], sx + 21, sy + 65, 2);
                            }
                            else if(GameForm.nowSelectDigTool_ == 2) {
                                AppData.GetInstance().DrawNumImage(g, TYPE_SUMMON_ANIMAL_DEF_SELECT, GameForm.haveCompItemAll_[1], sx + 21, sy + 65, 2);
                            }
                            else if(GameForm.nowSelectDigTool_ == 3) {
                                AppData.GetInstance().DrawNumImage(g, TYPE_SUMMON_ANIMAL_DEF_SELECT, GameForm.haveCompItemAll_[2], sx + 21, sy + 65, 2);
                            }
                            else if(GameForm.nowSelectDigTool_ == 4) {
                                AppData.GetInstance().DrawNumImage(g, TYPE_SUMMON_ANIMAL_DEF_SELECT, GameForm.haveCompItemAll_[3], sx + 21, sy + 65, 2);
                            }
                                // The icon frame for sprite 278 is nowSelectDigTool_ itself.
                                AppData.GetInstance().resCom_.DrawSeb(g, sx + 11, sy + 39, 278, GameForm.nowSelectDigTool_);

                            // There are two 22 by 34 touch areas with different ids: one at sx -
                            // 13, left of the tool icon, and one at sx + 37, right of it.
                            GameView.AddTouch(g, 6, sx - 13, sy - ajust + 41, 22, 34, 0x1f0001);

                            GameView.AddTouch(g, 6, sx + 37, sy - ajust + 41, 22, 34, 0x1e0001);

                        }

                    }

                }

            }
            g.SetOrigin(pre_ox, pre_oy);
        }

        /// <summary>
        /// Draws the menu toggle at (0, 34). It is skipped during souhyou display, a selection, a
        /// menu mode or a challenge placement.
        /// </summary>
        public static void DrawMenuOnOffButton(Graphics g) {

            if(GameForm.showSouhyou_ == true) {
                return;
            }
            if (GameForm.select_ >= 0)
                return;
            if (GameForm.menuMode_ != 0)
                return;
            if (GameForm.nowSetChallengeEgg_ == true || GameForm.nowSetChallengeNaegi_ == true) {
                return;
            }
            int sx = 0;
            int sy = 34;
            int ajust = 5;

            int pre_ox = g.GetOriginX();
            int pre_oy = g.GetOriginY();
            g.SetOrigin(0,0);

            int f = 0;
            // Sprite 104 uses frame 1 while the menu is on and frame 0 while it is off.
            if(GameForm.menuOnOff_ == true) {
                f = 1;
            }
            AppData.GetInstance().resGame_.DrawSeb(g, sx, sy, 104, f);

            int ff = 0;
            if(GameForm.menuOnOff_ == true) {
                ff = 1;
            }
            // The id's low bit repeats the state that was drawn (0x1d0000 | 0 or 1). The touch box
            // is 40 by 14 from (-5, 31).
            GameView.AddTouch(g, 6, sx - ajust, sy - ajust + 2, 30 + ajust * 2, 4 + ajust * 2, 0x1d0000 | ff);




            g.SetOrigin(pre_ox, pre_oy);
        }

        /// <summary>
        /// This overload passes the chip's kind_ on.
        /// </summary>
        public static void CheckSetChipCaution(data.Chip c) {
            CheckSetChipCaution(c.kind_);
        }

        // 設置時に注意メッセージを出すかチェック
        public static void CheckSetChipCaution(int setChipKind) {

            // A play-machine chip selects talk 43 unless some area with a count above zero has
            // play_. An eat chip selects talk 44 unless such an area has eat_. If a chip has both
            // flags, the eat check runs last and overwrites the result. For example, with no play
            // area but an owned eat area, messageNum ends at -1.
            data.Chip tc = AppData.GetTargetChip(setChipKind);

            int messageNum = -1;

            if(tc.playMachine_ == true) {
                messageNum = 43;

                for (int i = 0; i < GameForm.allAreaAmountList_.Length; i++)
                {
                    if (GameForm.allAreaAmountList_[i] > 0)
                    {
                        Assets.Scripts.data.Area area = AppData.GetTargetArea(i);
                        if (area.play_ == true)
                        {
                            messageNum = -1;
                            break;
                        }
                    }
                }
            }

            if(tc.eatFlag_ == true) {
                messageNum = 44;

                for (int i = 0; i < GameForm.allAreaAmountList_.Length; i++)
                {
                    if (GameForm.allAreaAmountList_[i] > 0)
                    {
                        Assets.Scripts.data.Area area = AppData.GetTargetArea(i);
                        if (area.eat_ == true)
                        {
                            messageNum = -1;
                            break;
                        }
                    }
                }
            }

            // The talk form is pushed only when a message number remains.
            if(messageNum != -1) {

                Assets.Scripts.data.Talk t = AppData.GetTargetTalk(messageNum);
                AppData.GetInstance().Push(MakeTalkForm(t));

            }


        }

        /// <summary>
        /// Draws nested filled rectangles relative to the current origin: a 1 px coloured border, a
        /// white inner area, then two tinted columns inset by 2 px. The columns are 51 px wide at
        /// x+2 and 36 px wide at x+54, both h-4 tall. For example, at x 10 they cover x 12 to 62
        /// and 64 to 99.
        /// </summary>
        public static void DrawTotalInfoMiniFrame(Graphics g, int x, int y, int w, int h) {
            g.SetColor(21, 130, TYPE_CUSTOMER_DATA_2);
            g.FillRect(x, y, w, h);
            g.SetColor(255, 255, 255);
            g.FillRect(x + 1, y + 1, w - 2, h - 2);
            g.SetColor(210, 255, 198);
            g.FillRect(x + 2, y + 2, 51f, h - 4);
            g.SetColor(178, 239, 221);
            g.FillRect(x + 54, y + 2, 36f, h - 4);
        }

        /// <summary>
        /// Draws one page of up to six entries from CompItem.GetCompositionEstimateList. Each entry
        /// shows its stock, owned count, icon, rarity and name. The method highlights equipSelect_
        /// with its caption and registers touch areas for the rows and the page arrows. The title
        /// is built before pageMaxNow_ is recomputed below, so the title uses the value from the
        /// previous call.
        /// </summary>
        public void DrawSelectCompositionWindow(Graphics g) {
            int pre_ox = g.GetOriginX();
            int pre_oy = g.GetOriginY();

            int ofsY = 0;

            g.SetOrigin(pre_ox, pre_oy + ofsY);

            {

                DrawNewWindow(222, 180, g, 14, 47, 211, 120, LT("どれを作りますか？<0>/<1>", (page_ + 1) + "\t" + (pageMaxNow_ + 1)));
                // The origin is set in absolute terms, which replaces the earlier ofsY shift: x 0
                // and y boxOffY_ALL_ + 9 after the next line.
                g.SetOrigin(0, boxOffY_ALL_ + 20);
                g.SetOrigin(0, g.GetOriginY() - 11);

                int lineOff = 0;

                int off_y = 0;

                int offY_range = 0;

                int height = 120;

                int sumHaveOfsY = 0;

                int setH = 18;

                lineOff = 20;
                off_y = -10;

                sumHaveOfsY = 34;

                g.SetColor(AppData.COLOR_TEXT_BLUE);
                g.DrawString("名称", 46, 65);
                g.DrawString(LF(",-5"), "所持", 186, 65);
                g.DrawString(LF(",-5"), "在庫", 139, 65);

                int ofsY2 = -1;

                int[] list = Assets.Scripts.data.CompItem.GetCompositionEstimateList();
                int size = 0;
                int hogeHoge = 0;
                // The list ends at the first -1. If there is no -1, every element is counted.
                for (int i = 0; i < list.Length; i++) {
                    if (list[i] == -1)
                        break;

                    hogeHoge++;
                }

                size = hogeHoge;

                // pageMaxNow_ is the zero-based last page. For example, 13 items give 12 / 6 = 2
                // (pages 0 to 2). An empty list gives -1 / 6, which truncates to 0.
                pageMaxNow_ = (size - 1) / 6;

                int numMax = 6;

                int now = 0;

                // i is the absolute list index, from page_ * 6 up to five more, and now is the
                // screen row from 0 to 5. For an empty list, the "no candidates" text is drawn
                // once and the loop stops.
                for (int i = page_ * 6; i < page_ * 6 + numMax; i++) {
                    if(size <= 0) {
                        g.SetColor(AppData.COLOR_TEXT_BLACK);
                        g.DrawString("合成ｱｲﾃﾑ候補がありません", 120, 90 + ofsY2 + 44, 2);
                        break;
                    }

                    if (i >= size)
                        break;

                    g.SetColor(AppData.COLOR_SELECT_FILL);

                    // equipSelect_ is compared with the absolute index i. The highlight is drawn
                    // only while useItemEffectFrame_ is 0.
                    if (i == equipSelect_ && useItemEffectFrame_ == 0) {
                        g.FillRect(22, 90 + now * setH - 3 + ofsY2 - 1, 193, 18);
                    }

                    Assets.Scripts.data.CompItem compItem = AppData.GetTargetCompItem(list[i]);

                    int num = GameForm.haveCompItemAll_[list[i]];

                    // Stock is buyLimit_ minus the owned count, clamped at 0. For example, limit 5
                    // with 2 owned gives 3, and 7 owned gives 0. A result of exactly 9999 hides
                    // the owned number and shows sprite 277 in place of the stock.
                    int num2 = compItem.buyLimit_ - num;

                    if(num2 < 0) {
                        num2 = 0;
                    }

                    if(num2 == 9999) {

                    } else {
                        AppData.GetInstance().DrawNumImage(g, 10, num, 206, 98 + off_y + now * setH + ofsY2 + 2, 2);
                        apdat_.resCom_.DrawSeb(g, 186, 98 + off_y + now * setH + ofsY2 + 2 + 1, TYPE_RANKING_INVITATION);
                    }
                    int ajustOffX = -47;
                    int ToolTipY = 10;
                    // When the stock is 0, the first number argument to DrawNumImage changes from
                    // 10 to 281.
                    if(num2 == 0) {
                        ToolTipY = 281;
                    }
                    if(num2 == 9999) {
                        apdat_.resCom_.DrawSeb(g, 206 + ajustOffX - 8, 98 + off_y + now * setH + ofsY2 + 2, 277);
                    } else {
                        AppData.GetInstance().DrawNumImage(g, ToolTipY, num2, 206 + ajustOffX, 98 + off_y + now * setH + ofsY2 + 2, 2);
                    }
                    apdat_.resCom_.DrawSeb(g, 186 + ajustOffX, 98 + off_y + now * setH + ofsY2 + 2 + 1, TYPE_RANKING_INVITATION);

                    compItem.DrawIcon(g, 24, now * setH + 92 + ofsY2 - 4 + 16 - 3 - 13);

                    int rare = 0;                    
                    rare = Assets.Scripts.data.CompItem.GetRare(list[i]);

                    int ofs_x = 46;
                    int ofs_y = now * setH + 92  - 2 + ofsY2 - 4 + 16 - 3 - 13;

                    DrawRareGauge(g, rare, ofs_x, ofs_y);

                    // The name is drawn in near-black when CheckCompositable is true, and grey
                    // when it is not.
                    if (CheckCompositable(list[i]) == true) {
                        g.SetColor(11, 11, 11);
                    }
                    else {
                        g.SetColor(155, 155, 155);
                    }
                    g.DrawString(LF("9"), Assets.Scripts.data.CompItem.GetName(list[i]), 46, now * setH + 92 - 2 + ofsY2 + 2);
                    g.SetColor(AppData.COLOR_TEXT_BLACK);

                    // now + page_ * 6 equals i. The caption bar is drawn at the fixed y 202, and
                    // the cursor sprite seb[7] appears at the row's right edge only while the
                    // effect is idle.
                    if (now + page_ * 6 == equipSelect_) {
                        g.SetColor(192, 249, 164);
                        g.FillRect(15, 202, 210, 17);
                        g.SetColor(22, 22, 22);
                        string str = string.Empty;


                        str = Assets.Scripts.data.CompItem.GetCaption(list[i]);



                        g.DrawString2(LF("9,,+1"), str, 120, 205, 2);

                        if (useItemEffectFrame_ == 0) {
                            apdat_.resCom_.seb[7].Draw(g, 221, 97 + setH * now - 1, apdat_.resCom_.img, -1);
                        }
                    }
                    if (useItemEffectFrame_ == 0) {

                        // The first screen row, and the last drawn row (screen row 5 or the final
                        // item), get 15 instead of 2 in the third or fourth Margin argument
                        // respectively. A single item on row 0 takes only the first branch.
                        if (now == 0) {
                            GameView.AddTouch(g, 10, 25, now * setH + 92 - 3 + ofsY2 - 2, 190, 16, 1114112 | i, TouchOption.Create(16).Margin(50,50,15,2));
                        } else if (now == 5 || i == size - 1) {
                            GameView.AddTouch(g, 10, 25, now * setH + 92 - 3 + ofsY2 - 2, 190, 16, 1114112 | i, TouchOption.Create(16).Margin(50,50,2,15));
                        } else {
                            GameView.AddTouch(g, 10, 25, now * setH + 92 - 3 + ofsY2 - 2, 190, 16, 1114112 | i, TouchOption.Create(16).Margin(50,50,2,2));
                        }
                    }

                    now++;

                }

                int arrorOfsY = 223;

                int centerY = TYPE_SORT;


                int center_x = 120;

                int a_ofs = 4;
                // Arrows appear only when there are two or more pages. Each moves outward by
                // frame_ % 20 / 5 (0 to 3 px); for example, frame_ 13 gives 2.
                if (pageMaxNow_ >= 1) {
                    GameView.AddTouch(g, 1, center_x - ARROR_WIDTH - 6 - frame_ % 20 / 5, 49, apdat_.resCom_.seb[TYPE_RANKING], 3, GameView.KEYID_LEFT);
                    GameView.AddTouch(g, 1, center_x + ARROR_WIDTH + 3 + frame_ % 20 / 5, 49, apdat_.resCom_.seb[TYPE_RANKING], 2, GameView.KEYID_RIGHT);
                }
            }

            g.SetOrigin(pre_ox, pre_oy);
        }

        /// <summary>
        /// Builds a type 20 SubForm at (0, 0) with a 172 by 60 text layout. It also rebuilds
        /// GameForm.haveCompItemTemp_ and sets equipSelect_, scrollMax_ and scrollPageNow_. Those
        /// three are used from this static method without sf, so they are static fields shared by
        /// every SubForm, not fields of the new form.
        /// </summary>
        public static SubForm MakeItemCompositionForm() {
            SubForm sf = new SubForm();

            sf.type_ = 20;

            sf.x_ = 0;
            sf.y_ = 0;

            sf.select_ = 0;

            sf.textAry_ = StringUtil.Split("ああああ", "\t");
            sf.textIdx_ = 0;
            sf.textLay_ = new TextLayout();
            sf.textLay_.SetSize(172, 60);
            sf.textLay_.SetSpeed(3000);
            sf.textLay_.SetColor(Graphics.GetColorOfRGB(7,7,7));
            sf.textLay_.SetLineSpace(4);
            sf.textLay_.SetText("ああああ");
            sf.eventAnim_ = new int[4];

            int a = 0;
            int total = 0;

            {

                // The list is cleared first, so repeated calls do not add duplicates. It then gets
                // one CompItem for each kind with a count above zero, with amount_ set to that
                // count.
                GameForm.haveCompItemTemp_.RemoveAllElements();
                for (int i = 0; i < GameForm.haveCompItemAll_.Length; i++)
                {
                    if (GameForm.haveCompItemAll_[i] > 0)
                    {
                        GameForm.haveCompItemTemp_.AddElement(new Assets.Scripts.data.CompItem(i));
                        ((Assets.Scripts.data.CompItem)GameForm.haveCompItemTemp_.LastElement()).amount_ = GameForm.haveCompItemAll_[i];
                        total++;
                    }
                }

                equipSelect_ = 0;
                // scrollMax_ is the number of owned kinds beyond six visible rows, never below 0.
                // For example, 9 kinds give 3 and 4 kinds give 0.
                scrollMax_ = total - 6;

                if (scrollMax_ <= 0)
                {
                    scrollMax_ = 0;
                }

                scrollPageNow_ = 0;

            }
            return sf;
        }
    }
}
