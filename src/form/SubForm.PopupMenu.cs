/*
 * Draws and drives a popup command menu, plus a few other SubForm screens. DrawMenu renders each
 * entry of menus_ as a sprite chip with a label. It greys out entries whose GameForm enable flag
 * is off, puts a cursor beside the selected row and registers a touch region for each row.
 * FrameMenu is the per-frame driver: it advances frame_, redraws all forms, moves select_ on key
 * repeat, and either returns the chosen entry or pops the form. DrawHaveItem pages through
 * GameForm.showHaveItem_ six rows at a time, and sortShowItem rebuilds that list from the
 * haveItemAll_ counts. The remaining helpers draw images scaled about their centre, draw the
 * enhancement window and keep nowInfoChipList_ in step with the selected chip tab.
 */
using System;
using bririlin.unity;
using bririlin.unity.ui;
using bririlin.unity.surface;
using main;
using data;

namespace form
{

    public partial class SubForm : MyFormBase
    {

        /// <summary>
        /// The type parameter indexes boxWidth (0 to 3) and selects sprite frames; offBaseY moves
        /// type 1 menus down by whole 24 px rows. The caller's origin is saved here and restored at
        /// the end.
        /// </summary>
        private void DrawMenu(Graphics g, int type, int offBaseY)
        {

            int originX = g.GetOriginX();
            int originY = g.GetOriginY();

            // This must match the cap in FrameMenu, so that frame_ / FRAME_MAX reaches 1 once the
            // opening frames have run.
            int FRAME_MAX = 3;
            int DEF_HEIGHT = 24;

            // The modulo sends loop_ back to 0 when it reaches int.MaxValue, so the badge blink
            // below, loop_ / 8 % 2, keeps alternating every 8 calls.
            loop_++;
            loop_ %= int.MaxValue;

            // Rows are DEF_HEIGHT apart plus 3 px padding at top and bottom; with 4 entries the
            // height is 24 * 4 + 6 = 102.
            int menuHeight = DEF_HEIGHT * menus_.Length + 3 + 3;
            int[] boxWidth = { 82, 75, 42, 50 };

            // A type outside 0 to 3 makes this index throw.
            int width = boxWidth[type];
            int offX = 0;
            int offY = 0;

            // The origin is zeroed so every offset below is an absolute screen position.
            g.SetOrigin(0, 0);

            offX = 5;
            offY = 30;

            int offX1 = offX;
            int offY1 = offY;
            if (type == 1)
            {
                // Example: with offBaseY = 2 the box starts at offY = 30 + 48 + 24 = 102 and offX
                // = 85.
                offY += (offBaseY * 24) + 24;
                offX += 80;
            }

            // type_ is the form's own field, separate from the type parameter; a save menu is
            // always placed 30 px below the vertical middle of the screen.
            if (type_ == TYPE_SAVE_MENU)
            {
                offX += 50;
                offY = ((int)(GameForm.height_ * 0.5) + 30);
            }

            // The box edges grow in proportion to frame_; for width 82 and frame_ = 1, left = 81 *
            // 1 / 3 = 27, and at frame_ = 3 it is 81.
            int left = (width - 1) * frame_ / FRAME_MAX;
            int lefty = (menuHeight - 1) * frame_ / FRAME_MAX;
            if (left < 0)
            {
                left = 0;
            }

            if (lefty < 0)
            {
                lefty = 0;
            }

            int right = width * frame_ / FRAME_MAX - (2);
            int righty = menuHeight * frame_ / FRAME_MAX - (2);
            if (right < 0)
            {
                left = 0;
            }

            if (righty < 0)
            {
                lefty = 0;
            }

            // Each entry is an int array: [0] indexes MENU_STR and [1] chooses the text colour.
            for (int i = 0; i < menus_.Length; i++)
            {

                int[] menu = menus_[i];
                int c_y = ((frame_ * 100) / FRAME_MAX);
                int frameid = type * 2;
                int chipoffX = 0;

                // The selected row uses sprite frame type * 2 from sprite set 53, and the other
                // rows use type * 2 + 1.
                if (i != select_)
                {
                    frameid += 1;
                }
                int[] org_chip = apdat_.resCom_.seb[53].GetSprite(frameid, 0);

                // The chip's y follows the same 24 px row step as DEF_HEIGHT, so chips, labels and
                // touch regions line up.
                int chipoffY = offY + 24 * i + chipoffX + 2;
                apdat_.resCom_.DrawSeb(g, (float)(offX + 1), (float)chipoffY, 53, frameid);


                int rx = offX + 10;
                if (type == 0)
                {
                    rx += 10;
                }

                int y = offY + 5 + 24 * i;
                int org_y = offY1 + 5 + 24 * i;

                int re_rx = rx;
                int re_y = (int)y + 1;



                // Colours are applied in order of precedence: [1] == 0 gives a muted blue-grey,
                // otherwise dark text; the selected row overrides this with white, and a locked
                // entry below overrides it again with grey.
                if (menus_[i][1] == 0)
                {
                    g.SetColor(Graphics.GetColorOfRGB(104, 120, 131));
                }
                else
                {
                    g.SetColor(Graphics.GetColorOfRGB(22, 22, 22));
                }
                if (i == select_)
                {
                    g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
                }


                int chipoffX1 = 0;
                if (type == 1)
                {
                    chipoffX1 = -5;
                }

                int nameWidth = 10;

                if (type == 0 && type == 0)
                {
                    nameWidth = 0;
                    bool isDisEnable = false;
                    String menuString = MENU_STR[menus_[i][0]];
                    if (menuString.Equals(MENU_STR[34]) && !GameForm.GetMenuEnableFlag(0))
                    {
                        isDisEnable = true;
                    }
                    if (menuString.Equals(MENU_STR[35]) && !GameForm.GetMenuEnableFlag(1))
                    {
                        isDisEnable = true;
                    }
                    if (menuString.Equals(MENU_STR[37]) && !GameForm.GetMenuEnableFlag(2))
                    {
                        isDisEnable = true;
                    }
                    if (menuString.Equals(MENU_STR[20]) && !GameForm.GetMenuEnableFlag(3))
                    {
                        isDisEnable = true;
                    }
                    if (menuString.Equals(MENU_STR[2]) && !GameForm.GetMenuEnableFlag(4))
                    {
                        isDisEnable = true;
                    }
                    if (menuString.Equals(MENU_STR[36]) && !GameForm.GetMenuEnableFlag(0) && !GameForm.GetMenuEnableFlag(1) && !GameForm.GetMenuEnableFlag(2))
                    {
                        isDisEnable = true;
                    }

                }

                // A locked entry is shown as "????" in grey. The match is by label text, so once a
                // label is replaced, none of the later checks can match it. Entry 27 shares flag 4
                // with entry 2, and entry 36 is hidden only when flags 0, 1 and 2 are all off.
                String menuStr = MENU_STR[menus_[i][0]];
                if (menuStr.Equals(MENU_STR[34]) && !GameForm.GetMenuEnableFlag(0))
                {
                    menuStr = "????";
                    g.SetColor(130, 130, 130);
                }
                if (menuStr.Equals(MENU_STR[35]) && !GameForm.GetMenuEnableFlag(1))
                {
                    menuStr = "????";
                    g.SetColor(130, 130, 130);
                }
                if (menuStr.Equals(MENU_STR[37]) && !GameForm.GetMenuEnableFlag(2))
                {
                    menuStr = "????";
                    g.SetColor(130, 130, 130);
                }
                if (menuStr.Equals(MENU_STR[20]) && !GameForm.GetMenuEnableFlag(3))
                {
                    menuStr = "????";
                    g.SetColor(130, 130, 130);
                }
                if (menuStr.Equals(MENU_STR[2]) && !GameForm.GetMenuEnableFlag(4))
                {
                    menuStr = "????";
                    g.SetColor(130, 130, 130);
                }

                if (menuStr.Equals(MENU_STR[27]) && !GameForm.GetMenuEnableFlag(4))
                {
                    menuStr = "????";
                    g.SetColor(130, 130, 130);
                }
                if (menuStr.Equals(MENU_STR[36]) && !GameForm.GetMenuEnableFlag(0) && !GameForm.GetMenuEnableFlag(1) && !GameForm.GetMenuEnableFlag(2))
                {
                    menuStr = "????";
                    g.SetColor(130, 130, 130);
                }

                // The label is drawn 32 px right of the text column, so it clears the chip icon;
                // type 1 pulls it 5 px left.
                g.DrawString(menuStr, (float)(re_rx + (int)chipoffX1 + 32), (float)(re_y + 3), 2);
                // The cursor is drawn only while this form is on top, so a form stacked above it
                // hides the cursor.
                if (i == select_ && apdat_.IsTopForm(this))
                {
                    int add_x = 0;
                    if (type == 2)
                    {
                        add_x = 3;
                    }
                    // Menus left of x = 120 get cursor sprite 7 just past the right edge of the
                    // box; others get sprite 8 just left of the box.
                    if (offX < 120)
                    {
                        apdat_.resCom_.seb[7].Draw(g, (float)(offX + 1 + width + 1 + add_x), (float)((offY + 5 + 24 * i + 8)
                            
                            ), apdat_.resCom_.img, -1);
                    }
                    else
                    {
                        apdat_.resCom_.seb[8].Draw(g, (float)(offX - 2), (float)((offY + 5 + 24 * i + 8)
                            ), apdat_.resCom_.img, -1);
                    }
                }

                // The entry with this fixed label gets an animated badge, frame 0 or 1 from loop_,
                // while flag 3 is on and any new quest, research or invest item exists.
                if (MENU_STR[menus_[i][0]].Equals("掲示板") && GameForm.GetMenuEnableFlag(3))
                {
                    if (GameForm.CheckNewQuestExist() || GameForm.CheckNewResearchExist() || GameForm.CheckNewInvestExist())
                    {
                        main.AppData.GetInstance().resCom_.DrawSeb(g, (float)(re_rx + nameWidth + -14 - 3 -2), (float)(re_y + -3 + 1 -2),
                            167, (loop_ / 8 % 2));
                    }
                }


                // The touch id 0x0D0000 | i carries the row index in its low bits. Type 0
                // registers touch kind 8 starting 2 px below the label row; other types register
                // kind 9 starting 3 px above it. Both use a 10 px margin.
                if (type == 0)
                {
                    surface.GameView.AddTouch(g, 8, re_rx - 15, re_y + 2, width, DEF_HEIGHT, 0x0D0000 | i, TouchOption.Create().Margin(10, 10, 10, 10));

                }
                else
                {
                    surface.GameView.AddTouch(g, 9, re_rx - 15, re_y - 3, width, DEF_HEIGHT, 0x0D0000 | i, TouchOption.Create().Margin(10, 10, 10, 10));

                }
            }

            // For type 1, six more touch regions with ids 0x0D0000 | 0 to 5 are registered at the
            // unshifted base position offX1 and org_y, using the type 0 width. Rows at that
            // position therefore stay touchable while the shifted box is shown.
            if (type == 1)
            {
                for (int i = 0; i < 6; i++)
                {

                    int c_y = ((frame_ * 100) / FRAME_MAX);
                    int frameid = type * 2;
                    int chipoffX = 0;

                    if (i == select_)
                    {
                        frameid += 1;
                    }
                    int[] org_chip = apdat_.resCom_.seb[53].GetSprite(frameid, 0);


                    int chipoffY = offY + 24 * i + chipoffX + 2;




                    int rx = offX + 10;
                    if (type == 0)
                    {
                        rx += 10;
                    }

                    int y = offY + 5 + 24 * i;
                    int org_y = offY1 + 5 + 24 * i;

                    int re_rx = rx;
                    int re_y = (int)y + 1;



                    if (i == select_)
                    {
                        g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
                    }


                    int chipoffX1 = 0;
                    if (type == 1)
                    {
                        chipoffX1 = -4;
                    }

                    int nameWidth = 10;

                    surface.GameView.AddTouch(g, 8, offX1 - 15, org_y, boxWidth[0], DEF_HEIGHT, 0x0D0000 | (int)i, TouchOption.Create().Margin(10, 10, 10, 10));


                }

            }


            // Restores the caller's origin, which was zeroed above.
            g.SetOrigin(originX, originY);

        }

        /// <summary>
        /// Uses -1 as the result when the menu is cancelled.
        /// </summary>
        private int[] FrameMenu()
        {
            return FrameMenu(-1);
        }

        /// <summary>
        /// Called once per frame. It returns the selected entry array on confirm and null
        /// otherwise. On cancel it also sets result_ to backResult and pops the form. frame_ is
        /// capped at FRAME_MAX, which ends the opening growth used by DrawMenu.
        /// </summary>
        private int[] FrameMenu(int backResult)
        {


            int FRAME_MAX = 3;

            frame_++;
            if (frame_ > FRAME_MAX)
            {
                frame_ = FRAME_MAX;
            }

            formMan_.DrawAllForms();

            if (this.canvas_.CheckKeyRepeat(131072))
            {
                // Adding menus_.Length - 1 before the modulo wraps upward movement without a
                // negative remainder; with 4 entries, select_ 0 becomes (0 + 3) % 4 = 3.
                select_ = ((select_ + menus_.Length - 1) % menus_.Length);
            }
            if (this.canvas_.CheckKeyRepeat(524288))
            {
                select_ = ((select_ + 1) % menus_.Length);
            }
            // For type_ 11 an extra key also confirms, and another key also cancels. On confirm
            // the animation jumps to its end and all forms are redrawn once more before the entry
            // is returned.
            if (this.canvas_.CheckKeyPulse(1048576) || (type_ == 11 && canvas_.CheckKeyPulse(262144)))
            {

                frame_ = FRAME_MAX;
                formMan_.DrawAllForms();
                return menus_[select_];
            }
            else if (this.apdat_.IsPushSoftLabel(1) || (type_ == 11 && canvas_.CheckKeyPulse(65536)))
            {
                // result_ is set before Pop, so whatever reads the result after the pop sees
                // backResult.
                this.result_ = backResult;
                this.Pop();
            }
            return null;
        }

        public void DrawHaveItem(Graphics g)
        {
            // scrollMax_ is the last page index at six items per page; 13 items give (13 - 1) / 6
            // = 2, shown as "/3". With 0 items, C# integer division truncates -1 / 6 to 0, leaving
            // one page.
            scrollMax_ = (GameForm.showHaveItem_.Size() - 1) / 6;
            String title = LT("所持ｱｲﾃﾑ一覧") + " " + (scrollPageNow_ + 1) + "/" + (scrollMax_ + 1);
            DrawNewWindow(SHOOT_LIMIT_RIGHT, 168 + 20, g, 16, 44, 203, 142, title);
            g.SetOrigin(g.GetOriginX(), boxOffY_);

            g.SetColor(22, 22, 22);
            g.DrawString("名前", 77, 32, 2);
            g.SetColor(22, 22, 255);
            g.DrawString("所持", 196, 32, 2);

            g.SetColor(22, 22, 22);

            // The left and right page arrows bob outward by frame_ % 20 / 5, which is 0 to 3 px.
            surface.GameView.AddTouch(g, 1, 120 - ARROR_WIDTH - 6 - frame_ % 20 / 5, 17, apdat_.resCom_.seb[TYPE_RANKING], 3, surface.GameView.KEYID_LEFT
                );
            surface.GameView.AddTouch(g, 1, 120 + ARROR_WIDTH + 3 + frame_ % 20 / 5, 17, apdat_.resCom_.seb[TYPE_RANKING], 2, surface.GameView.KEYID_RIGHT
                );

            int itemHeight = 22;

            if (GameForm.showHaveItem_.Size() == 0)
            {
                g.SetColor(22, 22, 22);
                g.DrawString("何も持っていません", 120, 112, 2);
            }
            else
            {
                int offy = 60;



                int ctr = 0;
                // The loop visits indexes scrollPageNow_ * 6 to scrollPageNow_ * 6 + 5 and skips
                // any index past the end of the list. ctr counts only the rows actually drawn, so
                // it sets both the row's y and the striping.
                for (int index = scrollPageNow_ * 6; index < scrollPageNow_ * 6 + 6; index++)
                {
                    if (index >= GameForm.showHaveItem_.Size())
                    {
                        continue;
                    }
                    int item_id = ((Item)GameForm.showHaveItem_.ElementAt(index)).kind_;

                    int i = index - scrollPageNow_;

                    // Even rows get a light tinted stripe 22 px high, equal to itemHeight.
                    if (ctr % 2 == 0)
                    {
                        g.SetColor(232, 242, 229);
                        g.FillRect(21, offy + (ctr) * itemHeight + 6 - 13, 194, 22);
                    }
                    // A fresh Item is built from the kind to obtain its name, icon and rarity; the
                    // count is read from haveItemAll_ by that kind.
                    Item item_ = new Item(item_id, 0, 0, 0);
                    g.SetColor(main.AppData.COLOR_TEXT_BLACK);
                    g.DrawString(item_.name_, 41, ctr * itemHeight + offy);
                    int haveItemCount = GameForm.haveItemAll_[item_.kind_];
                    g.DrawString(LT("", haveItemCount), 208, offy + (ctr) * itemHeight, 4);
                    item_.Draw(g, 31, offy + (ctr) * itemHeight + 6);
                    int rare = item_.rare_;
                    // One star sprite per rarity level, each 6 px apart.
                    for (int j = 0; j < rare; j++)
                    {
                        main.AppData.GetInstance().resCom_.DrawSeb(g, 39 + 6 * j, offy + (ctr) * itemHeight + 6 - 13, 97);
                    }

                    ctr++;

                }
            }
        }

        /// <summary>
        /// Rebuilds the display list in ascending kind order, with one Item for each kind whose
        /// count is above zero. DrawHaveItem only reads the list, so this must run after
        /// haveItemAll_ changes.
        /// </summary>
        public static void sortShowItem()
        {
            GameForm.showHaveItem_.RemoveAllElements();
            for (int i = 0; i < GameForm.haveItemAll_.Length; i++)
            {
                if (GameForm.haveItemAll_[i] > 0)
                {
                    GameForm.showHaveItem_.AddElement(new Item(i, 0, 0, 0));
                }
            }
        }

        
        /// <summary>
        /// Draws the image scaled about the centre of its unscaled rectangle at (x, y). For width
        /// 100 and scale 1.5, scaleWidth is 150 and offX = -50 / 2 = -25, so 25 px spill out on
        /// each side.
        /// </summary>
        public void DrawScaledImage(Graphics g, ResourceManager res, int imgId,int x,int y, float scale) {
            // 取得图片的大小
            int width = res.img[imgId].GetWidth();
            int height = res.img[imgId].GetHeight();

            float scaleWidth = width * scale;
            float scaleHeight = height * scale;

            int offX = -(int)(scaleWidth - width) / 2;
            int offY = -(int)(scaleHeight - height) / 2;
            g.DrawScaledImage(res.img[imgId], x + offX, y + offY, width * scale, height * scale, 0, 0, width, height);
            // Restores the default render mode after the draw.
            g.SetRenderMode();

        }
        public void DrawScaledTransImage(Graphics g, ResourceManager res, int sebId,int frameId ,int x, int y, float scale, int trans) {

            // trans is clamped to 0 to 255 before it is passed to the render mode as trans and as
            // 255 - trans.
            if (trans < 0) {
                trans = 0;
            }

            if (trans > 255) {
                trans = 255;
            }
            g.SetRenderMode(1,255-trans,trans);
            // The image id is taken from element [1] of sprite parts 0, 1 and 2 in turn; the first
            // part that is not negative wins. If none qualifies, nothing is drawn.
            int imgId = res.seb[sebId].GetSprite(frameId, 0)[1];
            if (imgId < 0) {
                imgId = res.seb[sebId].GetSprite(frameId, 1)[1];
            }
            if (imgId < 0) {
                imgId = res.seb[sebId].GetSprite(frameId, 2)[1];
            }
            // 取得图片的大小
            if (imgId >= 0) {
                int width = res.img[imgId].GetWidth();
                int height = res.img[imgId].GetHeight();
                float scaleWidth = width * scale;
                float scaleHeight = height * scale;

                // The centring arithmetic is the same as in DrawScaledImage.
                int offX = -(int)(scaleWidth - width) / 2;
                int offY = -(int)(scaleHeight - height) / 2;
                g.DrawScaledImage(res.img[imgId], x + offX, y + offY, width * scale, height * scale, 0, 0, width, height);

                g.SetRenderMode();
            }
        }


        /// <summary>
        /// Darkens everything behind this window, then places the origin so the panel, 126 + 163 px
        /// tall, sits at the bottom of the screen, shifted by typeMakeOffY_.
        /// </summary>
        public void DrawMakeWindow(Graphics g) {
            DrawAllBackBlack(g);
            int originX = g.GetOriginX();
            int originY = g.GetOriginY();
            g.SetOrigin(0, GameForm.height_- 126- 163 +typeMakeOffY_);

            apdat_.resCom_.DrawSeb(g, 0, (0), 65);
            apdat_.resCom_.DrawSeb(g, 0, (0), 151);
            apdat_.resCom_.DrawSeb(g,  (63), 126, 169);
            // With nothing chosen, a translucent dark fill covers the 177 x 163 area right of x =
            // 63, and a prompt is drawn over it.
            if (makeUseObject_.Size() == 0) {
                g.SetRenderMode(1, 120);
                g.SetColor(0,7,35);
                g.FillRect(63,0,177,163);
                 g.SetRenderMode();
                apdat_.resCom_.DrawSeb(g, 88, 56,168);
                g.SetColor(255,255,255);
                g.DrawString("強化する物を\n選んで下さい",152,69,2);

            }



            // The info panel is drawn 13 px below the caller's origin, plus typeMakeOffY_.
            g.SetOrigin(originX, originY + 13+ typeMakeOffY_);

            DrawMakeInfo(g,selMenu_,select_, scrollValue_,true,false,true);



        }




        /// <summary>
        /// Forwards with both flags false.
        /// </summary>
        public static void DrawMakeInfo(Graphics g, int selMenu_, int select, int scrollValue) {
            DrawMakeInfo(g, selMenu_, select, scrollValue, false, false);
        }

        /// <summary>
        /// Marks each chip index whose chipData_ type equals the selected tab. The loop length
        /// comes from nowInfoChipList_, so chipData_ needs at least that many entries.
        /// </summary>
        public static void SortInfoList() {
            for (int i = 0; i < nowInfoChipList_.Length; i++) {
                if (main.AppData.chipData_[i].GetType() == GameForm.tabChipSelect_) {
                    nowInfoChipList_[i] = true;
                } else {
                    nowInfoChipList_[i] = false;
                }   
            }
        }


        /// <summary>
        /// Forwards with the last flag false.
        /// </summary>
        public static void DrawMakeInfo(Graphics g,int selMenu_,int select,int scrollValue,bool touchInvalidTImeEnable,bool showDig)
        {
            DrawMakeInfo(g, selMenu_, select, scrollValue,touchInvalidTImeEnable,showDig,false);
        }

    }
}
