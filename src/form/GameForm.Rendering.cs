/*
 * Draws the main game screen each frame and keeps the counters for items, blocks, chips, dig
 * points and medals. RenderGameScreen clears the target and redraws any offscreen static layers
 * flagged in resetOffscreenId_. It then queues tools, items, humans, animals and cursor highlights
 * into apdat_'s z-sort list, runs the overlay draw helpers, and draws the sorted list and effects.
 * Last, it sets status messages and cost readouts from the current build state. ResetStaticId and
 * ResetOffscreenAll only set flags in resetOffscreenId_, which RenderGameScreen acts on and clears
 * on its next call. Every Sub helper returns false without changing anything when the stock is
 * short.
 */
namespace form
{
    using data;
    using game;
    using java.util;
    using bririlin.unity.graphics;
    using bririlin.unity.ui;
    using bririlin.unity.util;
    using main;
    using surface;
    using System;

    public partial class GameForm : MyFormBase
    {
        public static void ReDrawWater(int x, int y, int areaSize)
        {
            int toY = 60 - x;
            int toX = y;
            int row = toY;
            int id = ((toX / 10) * 6) + (row / 10);
        }

        /// <summary>
        /// Returns false without drawing when the offscreen is not empty, this form is not the top
        /// form and buildSelect_ is -2. Otherwise it draws the whole frame and returns true. VIEW_W
        /// and VIEW_H are swapped to the full game size inside the try block, and the finally block
        /// restores them even if a draw call throws.
        /// </summary>
        public bool RenderGameScreen(Graphics g, Offscreen offscreen)
        {
            // All three conditions must hold to skip drawing, so the top form, or any buildSelect_
            // other than -2, always gets a fresh frame.
            if (!offscreen.IsEmpty && !this.apdat_.IsTopForm(this) && (buildSelect_ == -2))
            {
                return false;
            }
            // Clears to RGBA (0,0,0,0) before anything is drawn, so nothing from the previous
            // frame remains behind the new one.
            g.GLClear(false, true, false, Graphics.GetColorOfRGB(0, 0, 0, 0));
            // These offset sizes are the values that the finally block puts back after the frame,
            // whatever the body sets in between.
            VIEW_W = this.view_.GetGameWidth() - VIEW_X;
            VIEW_H = this.view_.GetGameHeight() - VIEW_Y;
            // Keeps scale_ between GetScaleMin() and GetScaleMax() + 60, and calls SetScale only
            // when the value actually changes. For example, with a minimum of 50 and a maximum of
            // 100, a scale_ of 200 becomes 160 and a scale_ of 30 becomes 50.
            int clampedScale = AppData.Clamp(scale_, this.GetScaleMin(), this.GetScaleMax() + 60);
            if (clampedScale != scale_)
            {
                this.SetScale(clampedScale);
            }
            // These saved values are restored in the finally block so that callers outside this
            // method see the offset view size again.
            int savedViewW = VIEW_W;
            int savedViewH = VIEW_H;
            try
            {
                // While the frame draws, the helpers below see the full game width and height
                // instead of the size reduced by VIEW_X and VIEW_Y.
                VIEW_W = this.GetGameWidth();
                VIEW_H = this.GetGameHeight();
                int viewHeight = VIEW_H;
                // errLine_ is set to 6 here and to 20 after the sorted objects are drawn, so its
                // value shows which stage the frame last reached.
                this.errLine_ = 6;
                // Converts world positions to screen positions for the static layers. With camX_
                // 100, camY_ 40, VIEW_X 0 and VIEW_Y 20, dx is -100 and dy is -20. The effects
                // later use the negated values.
                int dx = VIEW_X - ((int)camX_);
                int dy = VIEW_Y - ((int)camY_);
                offscreen.SetStaticsTransform(dx, dy, 0, 1f, 1f);
                // Only flagged layers are rendered again, each through MultiStaticRender. Each
                // flag is cleared right after its layer is rendered, so a layer redraws once per
                // reset request and not on every frame.
                for (int k = 0; k < resetOffscreenId_.Length; k++)
                {
                    if (resetOffscreenId_[k])
                    {
                        offscreen.RenderMultiStatics(k, new Offscreen.MultiRenderMethod(this.MultiStaticRender));
                        resetOffscreenId_[k] = false;
                    }
                }
                // The z-sort list is rebuilt from scratch on every frame. All the InsertGameObject
                // calls below must come after this clear and before DrawZSortObjects.
                this.apdat_.ClearZSortObjects();
                for (int m = 0; m < dangeonTools_.Size(); m++)
                {
                    DangeonTool tool = dangeonTools_.ElementAt(m);
                    // A tool with kind_ 0 is queued wherever it is. Any other tool is queued only
                    // when y_ >= RESTRICT_AREA_Y and x_ <= RESTRICT_AREA_X.
                    if ((tool.kind_ == 0) || ((tool.y_ >= RESTRICT_AREA_Y) && (tool.x_ <= RESTRICT_AREA_X)))
                    {
                        // The depth is CulcDepth plus AdditionalDepth, and AdditionalDepth returns
                        // 0, so the sort key equals CulcDepth.
                        int toolDepth = tool.CulcDepth();
                        toolDepth += this.AdditionalDepth((int)tool.z_);
                        // The list index m is passed along with kind code 8, so the sorted draw
                        // can refer back to this tool. The screen position is GetQuaX/GetQuaY
                        // minus the camera.
                        this.apdat_.InsertGameObject(8, m, (float)toolDepth, 0, tool.frame_, tool.GetQuaX() - ((int)camX_), tool.GetQuaY() - ((int)camY_));
                    }
                }
                for (int n = 0; n < dangeonItems_.Size(); n++)
                {
                    Item item = dangeonItems_.ElementAt(n);
                    // Items get no kind exception, so an item outside the restricted area is never
                    // queued.
                    if ((item.y_ >= RESTRICT_AREA_Y) && (item.x_ <= RESTRICT_AREA_X))
                    {
                        int itemDepth = item.CulcDepth();
                        itemDepth += this.AdditionalDepth((int)item.z_);
                        this.apdat_.InsertGameObject(6, n, (float)itemDepth, 0, item.frame_, item.GetQuaX() - ((int)camX_), item.GetQuaY() - ((int)camY_));
                    }
                }
                for (int humanIndex = 0; humanIndex < allHumans_.Size(); humanIndex++)
                {
                    Human human = allHumans_.ElementAt(humanIndex);
                    if (human.exist_)
                    {
                        int quaX = human.GetQuaX();
                        int quaY = human.GetQuaY();
                        // Culls humans against the camera rectangle with margins of 20 px on the
                        // left, 10 px on the right and 30 px at the bottom, and none at the top.
                        // With camX_ 100 and a game width of 320, a quaX of 85 passes (105 >= 100)
                        // and 80 fails, and any quaX below 430 passes on the right.
                        if ((((quaX + 20) >= camX_) && (quaY >= camY_)) && (((quaX - 10) < (camX_ + this.GetGameWidth())) && ((quaY - 30) < (camY_ + this.GetGameHeight()))))
                        {
                            int drawX = quaX - ((int)camX_);
                            // Humans are drawn 4 px lower than their GetQuaY position.
                            int drawY = (quaY - ((int)camY_)) + 4;
                            int humanDepth = human.CulcDepth();
                            humanDepth += this.AdditionalDepth((int)human.z_ - 1);
                            // Each visible human gets two entries with the same frame and
                            // position: kind 0x17 at the fixed depth 9999, and kind 9 at the
                            // computed depth.
                            this.apdat_.InsertGameObject(0x17, humanIndex, 9999f, 0, human.frame_, drawX, drawY);
                            this.apdat_.InsertGameObject(9, humanIndex, (float)humanDepth, 0, human.frame_, drawX, drawY);
                        }
                    }
                }
                for (int animalIndex = 0; animalIndex < allAnimal_.Size(); animalIndex++)
                {
                    Animal animal = allAnimal_.ElementAt(animalIndex);
                    if (animal.exist_)
                    {
                        // Animals use the same restricted-area test as items, with no camera
                        // culling, and are drawn 3 px lower.
                        if ((animal.y_ >= RESTRICT_AREA_Y) && (animal.x_ <= RESTRICT_AREA_X))
                        {
                            int animalDepth = animal.CulcDepth();
                            animalDepth += this.AdditionalDepth((int)animal.z_ - 1);
                            this.apdat_.InsertGameObject(0x10, animalIndex, (float)animalDepth, 0, animal.frame_, animal.GetQuaX() - ((int)camX_), (animal.GetQuaY() - ((int)camY_)) + 3);
                        }
                    }
                }
                // Dropping nowSetChip_ here lets the single-block and dig-area highlights below
                // run in those states.
                if ((buildSelect_ == 0) || (menuMode_ == 0))
                {
                    nowSetChip_ = null;
                }
                // Highlights are only queued when neither a chip nor an area is being placed.
                if ((nowSetChip_ == null) && (nowSetArea_ == -1))
                {
                    // Needs a placeBlock_, a positive showInfoPopup_ and no road kind selected.
                    if (((placeBlock_ != null) && (this.showInfoPopup_ > 0)) && (nowSetRoadKind_ == -1))
                    {
                        int placeX = placeBlock_.GetQuaX() - ((int)camX_);
                        int placeY = placeBlock_.GetQuaY() - ((int)camY_);
                        int placeDepth = placeBlock_.CulcDepth() + this.AdditionalDepth(placeBlock_.arrayZ_);
                        // The highlight goes in as kind 11 at the block's own depth, and only
                        // inside the restricted area.
                        if (GameForm.CheckInnerRestrictArea((int)placeBlock_.x_, (int)placeBlock_.y_))
                        {
                            int offsetY = 0;
                            this.apdat_.InsertGameObject(11, 0, (float)placeDepth, 0, frame_, placeX, placeY - offsetY);
                        }
                    }
                    // bombInArea is reset on every frame. It becomes true only when a dig tool
                    // from 1 to 4 is active and some cell in its square has an area product id.
                    bombInArea = false;
                    if (((nowSelectDigTool_ == 1) || (nowSelectDigTool_ == 2)) || ((nowSelectDigTool_ == 3) || (nowSelectDigTool_ == 4)))
                    {
                        if (((placeBlock_ != null) && (this.showInfoPopup_ > 0)) && (nowSetRoadKind_ == -1))
                        {
                            int areaW = 0;
                            int areaH = 0;
                            // Tools 1 and 3 cover a 3x3 square and tools 2 and 4 cover a 5x5
                            // square.
                            if (nowSelectDigTool_ == 1)
                            {
                                areaW = 3;
                                areaH = 3;
                            }
                            else if (nowSelectDigTool_ == 2)
                            {
                                areaW = 5;
                                areaH = 5;
                            }
                            else if (nowSelectDigTool_ == 3)
                            {
                                areaW = 3;
                                areaH = 3;
                            }
                            else if (nowSelectDigTool_ == 4)
                            {
                                areaW = 5;
                                areaH = 5;
                            }
                            int x = (int)placeBlock_.x_;
                            int y = (int)placeBlock_.y_;
                            // The square is centred on placeBlock_. With tool 2 at (10,7), halfW
                            // and halfH are 2, so x runs from 8 to 12 and y from 5 to 9.
                            int halfW = (areaW - 1) / 2;
                            int halfH = (areaH - 1) / 2;
                            for (int bx = x - halfW; bx <= (x + halfW); bx++)
                            {
                                for (int by = y - halfH; by <= (y + halfH); by++)
                                {
                                    // This test runs before the null check, so an area product on
                                    // a cell with no block still sets bombInArea.
                                    if (GameForm.GetAreaProductId(bx, by) != -1)
                                    {
                                        bombInArea = true;
                                    }
                                    Block block = GameForm.GetBlockPos(bx, by);
                                    if (block != null)
                                    {
                                        int blockX = block.GetQuaX() - ((int)camX_);
                                        int blockY = block.GetQuaY() - ((int)camY_);
                                        int blockDepth = block.CulcDepth() + this.AdditionalDepth(block.arrayZ_);
                                        if (GameForm.CheckInnerRestrictArea((int)block.x_, (int)block.y_))
                                        {
                                            // Raises the highlight 5 px for each unit returned by
                                            // GetPointWaterBlockAmount. For example, 3 units lift
                                            // it 15 px.
                                            int waterOffset = GameForm.GetPointWaterBlockAmount((int)block.x_, (int)block.y_) * 5;
                                            this.apdat_.InsertGameObject(11, 0, (float)blockDepth, 0, frame_, blockX, blockY - waterOffset);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The overlay helpers run after the z-sort list is built and before it is drawn,
                // all with the camera truncated to int.
                this.DrawSetChipArea(g, nowSetChip_, (int)camX_, (int)camY_);
                this.DrawNaegiSetableCursor(g, (int)camX_, (int)camY_);
                this.DrawEggSetableCursor(g, (int)camX_, (int)camY_);
                this.DrawSetArea(g, (int)camX_, (int)camY_);
                this.FlashNowSelectArea(g, (int)camX_, (int)camY_);
                this.FlashNowSelectReplaceArea(g, (int)camX_, (int)camY_);
                // Cleared right before DrawAreaCommand, so touch entries from earlier frames do
                // not carry over.
                areaMenuTouchList_.RemoveAllElements();
                this.DrawAreaCommand(g, (int)camX_, (int)camY_);
                this.DrawPaintRect(g, (int)camX_, (int)camY_);
                this.DrawChipAffectMapArea(g, (int)camX_, (int)camY_);
                this.DrawCursor(g);
                this.DrawTouchCursor(g);
                this.DrawZSortHuti(g, (int)camX_, (int)camY_);
                this.DrawConstMap();
                // Everything queued above is drawn here, in one pass, in depth order.
                this.apdat_.DrawZSortObjects(g, false);
                this.errLine_ = 20;
                base.DrawAllFukidashi(g);
                // Effects go on depth layer 1 at depth VIEW_H. Their offset of -dx,-dy equals
                // camX_ - VIEW_X and camY_ - VIEW_Y.
                MeshManager manager = g.GetMeshManager();
                manager.SetDepthLayer(1);
                manager.SetDepth(VIEW_H, false);
                this.apdat_.DrawEffect(g, -dx, -dy);
                if (buildSelect_ == 0)
                {
                    this.SetSoftLabel(0, 1);
                }
                // When buildSelect_ is 0, the cost shown at the cursor is the block's digCost_
                // plus GetDigNeedAdjust, and cantSelectCursor_ is set from it.
                if (buildSelect_ == 0)
                {
                    // In paint mode 1, a block with an areaKind_ entry is rejected first, whatever
                    // its cost. A negative cost is rejected next. Otherwise the cost is drawn 12
                    // px right of and 12 px above the cursor.
                    if (buildPaintMode_ == 1)
                    {
                        if (targetBlock_ != null)
                        {
                            int cursorX = targetBlock_.GetQuaX() - ((int)camX_);
                            int cursorY = targetBlock_.GetQuaY() - ((int)camY_);
                            if (buildSelect_ == 0)
                            {
                                int digCost = AppData.blockData_[targetBlock_.kind_].digCost_;
                                digCost += targetBlock_.GetDigNeedAdjust();
                                if (areaKind_[(int)targetBlock_.x_][(int)targetBlock_.y_] != -1)
                                {
                                    digCost = -9999;
                                    cantSelectCursor_ = true;
                                    GameForm.SetReformString("エリア内のブロックは壊せません", 0xff, 0, 0);
                                }
                                else if (digCost < 0)
                                {
                                    cantSelectCursor_ = true;
                                    GameForm.SetReformString("壊せないブロックが含まれています", 0xff, 0, 0);
                                }
                                else
                                {
                                    cantSelectCursor_ = false;
                                    this.DrawNeedDigPower(g, cursorX + 12, cursorY - 12, digCost);
                                }
                            }
                        }
                    }
                    else if (targetBlock_ != null)
                    {
                        int cursorX = targetBlock_.GetQuaX() - ((int)camX_);
                        int cursorY = targetBlock_.GetQuaY() - ((int)camY_);
                        int needPoint = AppData.blockData_[targetBlock_.kind_].digCost_;
                        needPoint += targetBlock_.GetDigNeedAdjust();
                        // Outside paint mode 1, a block is checked only where
                        // GetCheckChipSetablePoint holds. A negative cost blocks the cursor, with
                        // a message that depends on whether buryItemNow_ is set.
                        if (GameForm.GetCheckChipSetablePoint((int)targetBlock_.x_, (int)targetBlock_.y_))
                        {
                            if (needPoint < 0)
                            {
                                cantSelectCursor_ = true;
                                if (buryItemNow_ != null)
                                {
                                    GameForm.SetReformString("埋められないブロックです", 0xff, 0, 0);
                                }
                                else
                                {
                                    GameForm.SetReformString("壊せないブロックです", 0xff, 0, 0);
                                }
                            }
                            else
                            {
                                cantSelectCursor_ = false;
                                if (buildSelect_ == 0)
                                {
                                    this.DrawNeedDigPower(g, cursorX + 12, cursorY - 12, needPoint);
                                }
                            }
                        }
                    }
                }
                else if (buildMode_ == 1)
                {
                    // In buildMode_ 1, nowAreaAmount_ is shown 12 px above the target block.
                    if (targetBlock_ != null)
                    {
                        int cursorX = targetBlock_.GetQuaX() - ((int)camX_);
                        int cursorY = targetBlock_.GetQuaY() - ((int)camY_);
                        this.DrawNeedBlockAmount(g, cursorX, cursorY - 12, nowAreaAmount_);
                    }
                }
                else if ((buildMode_ == 4) && (targetBlock_ != null))
                {
                    // In buildMode_ 4, DrawNeedHaveWater draws 12 px above the target block.
                    int cursorX = targetBlock_.GetQuaX() - ((int)camX_);
                    int cursorY = targetBlock_.GetQuaY() - ((int)camY_);
                    this.DrawNeedHaveWater(g, cursorX, cursorY - 12);
                }
                // Touching a chip while buildSelect_ is 0 blocks the cursor only when an item is
                // being buried. Otherwise it shows a green prompt.
                if ((touchChip_ != null) && (buildSelect_ == 0))
                {
                    if (buryItemNow_ != null)
                    {
                        GameForm.SetReformString("施設がある所には埋められません", 0xff, 0, 0);
                        cantSelectCursor_ = true;
                    }
                    else
                    {
                        GameForm.SetReformString("この施設を回収しますか？", 0, 0xff, 0);
                    }
                }
                // While placing an egg, a touched chip blocks the cursor. With a target block the
                // spot is tested, and with neither a green prompt is shown.
                if (nowSetChallengeEgg_)
                {
                    if (touchChip_ != null)
                    {
                        GameForm.SetReformString("施設がある所には置けません", 0xff, 0, 0);
                        cantSelectCursor_ = true;
                    }
                    else if (touchChip_ != null)
                    {
                        GameForm.SetReformString("施設がある所には置けません", 0xff, 0, 0);
                        cantSelectCursor_ = true;
                    }
                    else if (targetBlock_ != null)
                    {
                        // Every test runs and any one of them sets cantPlace: water amount of 20
                        // or more, GetPosDepth equal to 5, a map cell that is not open, or area
                        // kind 14.
                        int eggX = (int)targetBlock_.x_;
                        int eggY = (int)targetBlock_.y_;
                        bool cantPlace = false;
                        if (GameForm.GetPointWaterAmount(eggX, eggY) >= 20)
                        {
                            cantPlace = true;
                        }
                        int posDepth = GameForm.GetPosDepth(eggX, eggY);
                        if (posDepth == 5)
                        {
                            cantPlace = true;
                        }
                        if (!GameForm.GetOpenMap(eggX, eggY))
                        {
                            cantPlace = true;
                        }
                        int areaKind = GameForm.GetAreaKind(eggX, eggY);
                        if (areaKind == 14)
                        {
                            cantPlace = true;
                        }
                        if (!cantPlace)
                        {
                            GameForm.SetReformString("ここに卵を置きますか？", 0, 0xff, 0);
                            cantSelectCursor_ = false;
                        }
                        else
                        {
                            GameForm.SetReformString("ここに卵は置けません", 0xff, 0, 0);
                            cantSelectCursor_ = true;
                        }
                    }
                    else
                    {
                        GameForm.SetReformString("卵を置く場所を選んでください", 0, 0xff, 0);
                    }
                }
                if (nowSetChallengeNaegi_)
                {
                    // While placing a naegi, a touched chip blocks the cursor. Otherwise the
                    // target block's IsNaegiEnable decides, or a green prompt is shown when there
                    // is no target.
                    if (touchChip_ != null)
                    {
                        GameForm.SetReformString("施設がある所には置けません", 0xff, 0, 0);
                        cantSelectCursor_ = true;
                    }
                    else if (targetBlock_ != null)
                    {
                        if (targetBlock_.IsNaegiEnable())
                        {
                            GameForm.SetReformString("ここに苗木を植えますか？", 0, 0xff, 0);
                            cantSelectCursor_ = false;
                        }
                        else
                        {
                            GameForm.SetReformString("苗木を植えられる地形ではありません", 0xff, 0, 0);
                            cantSelectCursor_ = true;
                        }
                    }
                    else
                    {
                        GameForm.SetReformString("苗木を植える場所を選んでください", 0, 0xff, 0);
                    }
                }
                this.DrawChipDigCost(g);
                // The road cost preview appears only when setRoadModeVal_ >= 0 and both end
                // coordinates are set.
                if (((setRoadModeVal_ >= 0) && (setRoadEndX_ != -1)) && (setRoadEndY_ != -1))
                {
                    int startX = setRoadStartX_;
                    int startY = setRoadStartY_;
                    int endX = setRoadEndX_;
                    int endY = setRoadEndY_;
                    int baseStartX = setRoadStartX_;
                    int baseStartY = setRoadStartY_;
                    int baseEndX = setRoadEndX_;
                    int baseEndY = setRoadEndY_;
                    // Absolute differences decide which axis the road follows.
                    int diffX = endX - startX;
                    int diffY = endY - startY;
                    if (diffX < 0)
                    {
                        diffX *= -1;
                    }
                    if (diffY < 0)
                    {
                        diffY *= -1;
                    }
                    // The road snaps to the axis with the larger span, and a tie goes horizontal.
                    // Start (4,4) and end (9,6) give diffX 5 and diffY 2, so the end becomes
                    // (9,4).
                    if (diffX >= diffY)
                    {
                        endY = baseStartY;
                        startY = baseStartY;
                    }
                    else if (diffY >= diffX)
                    {
                        endX = baseStartX;
                        startX = baseStartX;
                    }
                    // needSetRoadDig is drawn at the snapped end block. Nothing is drawn when that
                    // cell has no block.
                    Block endBlock = GameForm.GetBlockPos(endX, endY);
                    if (endBlock != null)
                    {
                        int roadX = endBlock.GetQuaX() - ((int)camX_);
                        int roadY = endBlock.GetQuaY() - ((int)camY_);
                        if (cantSelectCursor_)
                        {
                            this.DrawSetRoadNeedCoin(g, roadX, roadY, needSetRoadDig);
                        }
                        else
                        {
                            this.DrawSetRoadNeedCoin(g, roadX, roadY, needSetRoadDig);
                        }
                    }
                }
            }
            finally
            {
                // Restores the offset view size so code run between frames sees the same values as
                // before this call.
                VIEW_W = savedViewW;
                VIEW_H = savedViewH;
            }
            return true;
        }

        public static void ResetStaticId(int id)
        {
            // CulcDepthTopKindMap runs for every id, including id 6, which flags no layer.
            CulcDepthTopKindMap();
            // The id is mirrored as 5 - id, the layer that MultiStaticRender draws for it. For
            // example, id 2 resets offscreen layer 3. Id 6 lies below the bottom layer.
            int offscreenId = 5 - id;
            if (offscreenId >= 0)
            {
                ResetOffscreenId(offscreenId, 10);
            }
        }
        /// <summary>
        /// Returns 0 for every depth, so each depth sort key in this class equals its CulcDepth
        /// result.
        /// </summary>
        public int AdditionalDepth(int depth)
        {
            return 0;
        }
        public void AddBlockTargetPlace(int kind, int x, int y)
        {
            // The layer index is 6 - posDepth. For example, a posDepth of 2 changes
            // allBlock_[x][y][4].
            int posDepth = GameForm.GetPosDepth(x, y);
            allBlock_[x][y][6 - posDepth].kind_ = kind;
        }
        /// <summary>
        /// Counts humans that exist, are not clerks, are not workers and are not returning home.
        /// </summary>
        public int GetExistCustomer()
        {
            int count = 0;
            for (int i = 0; i < allHumans_.Size(); i++)
            {
                Human human = allHumans_.ElementAt(i);
                if ((human.exist_ && !human.flagClerk_) && (!human.worker_ && !human.returnHome_))
                {
                    count++;
                }
            }
            return count;
        }
        /// <summary>
        /// Counts the same existing non-clerk, non-worker humans as GetExistCustomer, but only
        /// those with returnHome_ set. Together the two counts cover all such humans.
        /// </summary>
        public int GetExistPasser()
        {
            int count = 0;
            for (int i = 0; i < allHumans_.Size(); i++)
            {
                Human human = allHumans_.ElementAt(i);
                if ((human.exist_ && !human.flagClerk_) && (!human.worker_ && human.returnHome_))
                {
                    count++;
                }
            }
            return count;
        }
        public int GetComePasserId(int hour)
        {
            return this.GetComePasserId(hour, false);
        }
        /// <summary>
        /// Gathers the ids whose charaComerFlag_ is 100 and whose back time is later than hour.
        /// seekAll includes ids already present in nowHumanExist_, and without it those ids are
        /// skipped. Returns a random candidate, or -1 when there is none.
        /// </summary>
        public int GetComePasserId(int hour, bool seekAll)
        {
            int result = -1;
            // There are 0x61 (97) slots filled from slot 0 with no gaps, so ids that qualify after
            // all slots are taken are ignored.
            int[] candidates = new int[0x61];
            for (int i = 0; i < candidates.Length; i++)
            {
                candidates[i] = -1;
            }
            for (int j = 0; j < charaComerFlag_.Length; j++)
            {
                int slot;
                if (((charaComerFlag_[j] == 100) && (hour < AppData.GetTargetBaseHuman(j).GetBackTime())) && seekAll)
                {
                    for (slot = 0; slot < candidates.Length; slot++)
                    {
                        if (candidates[slot] == -1)
                        {
                            candidates[slot] = j;
                            break;
                        }
                    }
                    // The continue stops the second test from adding the same id again.
                    continue;
                }
                if (((charaComerFlag_[j] == 100) && (hour < AppData.GetTargetBaseHuman(j).GetBackTime())) && !nowHumanExist_[j])
                {
                    for (slot = 0; slot < candidates.Length; slot++)
                    {
                        if (candidates[slot] == -1)
                        {
                            candidates[slot] = j;
                            break;
                        }
                    }
                }
            }
            int candidateCount = 0;
            for (int k = 0; k < candidates.Length; k++)
            {
                if (candidates[k] != -1)
                {
                    candidateCount++;
                }
            }
            // When no id qualifies the result is -1, which ComePark treats as nobody to summon.
            if (candidateCount == 0)
            {
                return result;
            }
            // Filled slots are contiguous, so an index below candidateCount lands on a real id.
            // For example, qualifying ids 3 and 7 give [3,7,-1,...] with a count of 2.
            result = candidates[AppData.Random(candidateCount)];
            return result;
        }
        public static void SetNewComerFlag(int id)
        {
            // 100 is the flag value that GetComePasserId looks for.
            charaComerFlag_[id] = 100;
        }
        public void ComePark(int id, bool enterShop)
        {
            this.ComePark(id, enterShop, false);
        }
        public void ComePark(int id, bool enterShop, bool forceEnter)
        {
            this.ComePark(id, enterShop, forceEnter, false, 0);
        }
        public void ComePark(int id, bool enterShop, bool forceEnter, bool ignoreInvalidTime, int nowBand)
        {
            this.ComePark(id, enterShop, forceEnter, ignoreInvalidTime, nowBand, false);
        }
        /// <summary>
        /// The other ComePark overloads all end here. An id of -1, the no-candidate result of
        /// GetComePasserId, summons no one.
        /// </summary>
        public void ComePark(int id, bool enterShop, bool forceEnter, bool ignoreInvalidTime, int nowBand, bool noMedal)
        {
            if (id != -1)
            {
                SummonChara(id, enterShop);
            }
        }
        public static bool SubHaveItem(int kind)
        {
            return SubHaveItem(kind, 1);
        }
        /// <summary>
        /// A kind at or past the end of haveItemAll_ returns false. With 3 in stock and an amount
        /// of 5, it returns false and the stock stays at 3.
        /// </summary>
        public static bool SubHaveItem(int kind, int amount)
        {
            if (kind >= haveItemAll_.Length)
            {
                return false;
            }
            if (haveItemAll_[kind] < amount)
            {
                return false;
            }
            haveItemAll_[kind] -= amount;
            return true;
        }
        public static void AddHaveBlock(int kind)
        {
            AddHaveBlock(kind, 1);
        }
        /// <summary>
        /// Every addition also passes the kind to SetDiscoverBlock.
        /// </summary>
        public static void AddHaveBlock(int kind, int amount)
        {
            haveBlockAll_[kind] += amount;
            SetDiscoverBlock(kind);
        }
        public static bool SubHaveBlock(int kind)
        {
            return SubHaveBlock(kind, 1);
        }
        /// <summary>
        /// Same rules as SubHaveItem: a kind out of range or a short stock returns false and leaves
        /// the count unchanged.
        /// </summary>
        public static bool SubHaveBlock(int kind, int amount)
        {
            if (kind >= haveBlockAll_.Length)
            {
                return false;
            }
            if (haveBlockAll_[kind] < amount)
            {
                return false;
            }
            haveBlockAll_[kind] -= amount;
            return true;
        }
        /// <summary>
        /// Logs every call. A negative kind returns 0 before the array is indexed.
        /// </summary>
        public static int GetHaveBlock(int kind)
        {
            Log.Print("kind : " + kind);
            if (kind < 0)
            {
                return 0;
            }
            return haveBlockAll_[kind];
        }
        /// <summary>
        /// Draws only when menuMode_ is 1. Starting at showIndex_, each kind with a positive count
        /// gets a 21 px (0x15) cell, and column advances only for drawn kinds, so empty kinds leave
        /// no gap. Counts [0,2,5] put kind 1 at x 0 and kind 2 at x 21.
        /// </summary>
        public void DrawHaveBlock(Graphics g)
        {
            if (menuMode_ == 1)
            {
                int column = 0;
                for (int i = showIndex_; i < haveBlockAll_.Length; i++)
                {
                    if (haveBlockAll_[i] > 0)
                    {
                        int cellSize = 0x15;
                        int x = column * cellSize;
                        int y = height_ - 70;
                        int cellHeight = 30;
                        int width = cellSize;
                        // The kind equal to select_ gets a yellow cell background and the rest get
                        // dark grey.
                        if (i == select_)
                        {
                            g.SetColor(0xff, 230, 60);
                        }
                        else
                        {
                            g.SetColor(40, 40, 40);
                        }
                        g.FillRect(x, y - 15, width, cellHeight);
                        Block.DrawBlock(g, i, x, y - 15);
                        this.apdat_.DrawNumImage(g, 10, (long)haveBlockAll_[i], x, y);
                        // The touch code 0x20000 | i carries the block kind in its low bits.
                        GameView.AddTouch(g, 3, x, y, width, cellHeight, 0x20000 | i);
                        column++;
                    }
                }
            }
        }
        public static void AddHaveItem(int kind)
        {
            AddHaveItem(kind, 1);
        }
        /// <summary>
        /// Marks the item in zukanItem_ before adding to the count.
        /// </summary>
        public static void AddHaveItem(int kind, int amount)
        {
            zukanItem_[kind] = true;
            haveItemAll_[kind] += amount;
        }
        public static void AddHaveChip(int kind)
        {
            AddHaveChip(kind, 1);
        }
        /// <summary>
        /// A chip whose rare_ is negative is ignored entirely. A chip of type_ 2 is also marked in
        /// zukanPlant_.
        /// </summary>
        public static void AddHaveChip(int kind, int amount)
        {
            if (AppData.chipData_[kind].rare_ >= 0)
            {
                Chip chip = AppData.chipData_[kind];
                if (chip.type_ == 2)
                {
                    zukanPlant_[kind] = true;
                }
                haveChipAll_[kind] += amount;
            }
        }
        public static void AddHaveChip2(int kind)
        {
            AddHaveChip2(kind, 1);
        }
        /// <summary>
        /// A locked chip has its count replaced by amount and its lock cleared, and an unlocked
        /// chip adds to its count. A locked chip holding 4 becomes 1 after adding 1.
        /// </summary>
        public static void AddHaveChip2(int kind, int amount)
        {
            if (AppData.chipData_[kind].rare_ >= 0)
            {
                Chip chip = AppData.chipData_[kind];
                if (chip.type_ == 2)
                {
                    zukanPlant_[kind] = true;
                }
                if (lockChipList_[kind])
                {
                    lockChipList_[kind] = false;
                    haveChipAll_[kind] = amount;
                }
                else
                {
                    haveChipAll_[kind] += amount;
                }
            }
        }
        public static bool SubHaveChip(int kind)
        {
            return SubHaveChip(kind, 1);
        }
        /// <summary>
        /// A negative kind returns false. A chip with haveInfinity_ returns true without its count
        /// being lowered.
        /// </summary>
        public static bool SubHaveChip(int kind, int amount)
        {
            if (kind < 0)
            {
                return false;
            }
            if (AppData.GetTargetChip(kind).haveInfinity_)
            {
                return true;
            }
            if (haveChipAll_[kind] < amount)
            {
                return false;
            }
            haveChipAll_[kind] -= amount;
            return true;
        }
        public static void AddDigPoint(int amount)
        {
            // showDigPower_ is set to 80 on each gain, the same as in AddMedal.
            digPoint_ += amount;
            showDigPower_ = 80;
        }
        /// <summary>
        /// Negative amounts are rejected, so this can never raise digPoint_. SetUseDigPoint is
        /// called only when points are actually spent.
        /// </summary>
        public static bool SubDigPoint(int amount)
        {
            if ((GetDigPower() >= amount) && (amount >= 0))
            {
                digPoint_ -= amount;
                SetUseDigPoint(amount);
                return true;
            }
            return false;
        }
        public static int GetDigPower()
        {
            return digPoint_;
        }
        /// <summary>
        /// When not forced and no road kind is set, this returns in build states 1 and 2 for every
        /// value of select_, and whenever select_ &gt;= 0. The icon and number are drawn 27 px
        /// (0x1b) below y.
        /// </summary>
        public static void DrawDigPoint(Graphics g, int x, int y, bool showForce)
        {
            showDigPower_ = 1;
            if (((((nowSetRoadKind_ == -1) && !menuOnOff_) && !showForce) && (targetBlock_ == null)) && (touchChip_ == null))
            {
                return;
            }
            if (!showForce && (nowSetRoadKind_ == -1))
            {
                if ((buildSelect_ == 2) && (select_ < 0))
                {
                    return;
                }
                if ((buildSelect_ == 1) && (select_ < 0))
                {
                    return;
                }
                if (select_ >= 0)
                {
                    return;
                }
                if (buryItemNow_ != null)
                {
                    showDigPower_ = 1;
                }
                if ((menuMode_ != 1) && (showDigPower_ == 0))
                {
                    return;
                }
            }
            int offsetY = 0x1b;
            AppData.GetInstance().resCom_.DrawSeb(g, (float)(x - 10), (float)((y + 1) + offsetY), 0xf3);
            AppData.GetInstance().DrawNumImage(g, 0x1d, (long)GetDigPower(), x + 0x2c, (y + 8) + offsetY, 4);
        }
        public static void AddMedal(int amount)
        {
            wanpakuMedal_ += amount;
            showDigPower_ = 80;
        }
        public static bool SubMedal(int amount)
        {
            if ((GetWanpakuMedal() >= amount) && (amount >= 0))
            {
                wanpakuMedal_ -= amount;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Draws the dig point line through DrawDigPoint, then the medal icon and count at the
        /// given position, with the dig points 27 px lower. It decrements showDigPower_ when not
        /// forced.
        /// </summary>
        public static void DrawMedal(Graphics g, int x, int y, bool showForce)
        {
            if (((buildSelect_ == -2) && (select_ == -1)) || (showForce || (nowSetRoadKind_ != -1) || showSouhyou_))
            {
                showDigPower_ = 1;
                if (nowSetRoadKind_ == -1)
                {
                    if ((!menuOnOff_ && (targetBlock_ == null)) && (touchChip_ == null))
                    {
                        return;
                    }
                    if (!showForce)
                    {
                        if ((buildSelect_ == 2) && (select_ < 0))
                        {
                            return;
                        }
                        if ((buildSelect_ == 1) && (select_ < 0))
                        {
                            return;
                        }
                        if (select_ >= 0)
                        {
                            return;
                        }
                        if (buryItemNow_ != null)
                        {
                            showDigPower_ = 1;
                        }
                        if ((menuMode_ != 1) && (showDigPower_ == 0))
                        {
                            return;
                        }
                        if (showDigPower_ > 0)
                        {
                            showDigPower_--;
                        }
                    }
                }
                DrawDigPoint(g, x, y, showForce);
                AppData.GetInstance().resCom_.DrawSeb(g, (float)(x - 10), (float)(y + 1), 0x104);
                AppData.GetInstance().DrawNumImage(g, 0x1d, (long)GetWanpakuMedal(), x + 0x2c, y + 8, 4);
            }
        }
        
        public static void DrawMedal(Graphics g, int x, int y)
        {
            DrawMedal(g, x, y, false);
        }

        public static void DrawMedal(Graphics g)
        {
            // The default position is (187,36) with drawing forced.
            DrawMedal(g, 0xbb, 0x24, true);
        }

        public static void DrawMedal(Graphics g, bool force)
        {
            DrawMedal(g, 0xbb, 0x24, force);
        }

        /// <summary>
        /// Does nothing during egg or naegi placement. In build state 0, targetBlock_ must be
        /// non-null because it is read straight away, and closed map cells draw nothing.
        /// </summary>
        public void DrawNeedDigPower(Graphics g, int x, int y, int needPoint)
        {
            if (nowSetChallengeEgg_ || nowSetChallengeNaegi_)
            {
                return;
            }
            if (buildSelect_ == 0)
            {
                if (!GameForm.GetOpenMap((int)targetBlock_.x_, (int)targetBlock_.y_))
                {
                    return;
                }
                if (buryItemNow_ != null)
                {
                    GameForm.SetReformString("どこに埋めますか？", 0, 0xff, 0);
                }
                else
                {
                    GameForm.SetReformString("どこを壊しましょう？", 0, 0xff, 0);
                }
                int actionId = 0x1d;
                // A block with an area product blocks the cursor. Otherwise, needing 12 points
                // with 8 available switches the number style from 0x1d to 0x54 and blocks the
                // cursor.
                if (GameForm.GetAreaProductId((int)targetBlock_.x_, (int)targetBlock_.y_) != -1)
                {
                    cantSelectCursor_ = true;
                    GameForm.SetReformString("エリア内のブロックは壊せません", 0xff, 0, 0);
                }
                else if (needPoint > GetDigPower())
                {
                    actionId = 0x54;
                    cantSelectCursor_ = true;
                    GameForm.SetReformString(digName_ + "が足りません", 0xff, 0, 0);
                }
                // The cost icon and number appear only for costs of 1 or more, so free blocks show
                // only the message.
                if (needPoint >= 1)
                {
                    this.apdat_.resGame_.DrawSeb(g, (float)(x - 5), (float)(y - 0x10), 0x26, 0);
                    this.apdat_.DrawNumImage(g, actionId, (long)needPoint, x + 3, y + 1, 2);
                }
            }
            else if (buildSelect_ == 2)
            {
                GameForm.SetReformString("どこに施設を設置しますか？", 0, 0xff, 0);
            }
        }

        public static int GetWanpakuMedal()
        {
            return wanpakuMedal_;
        }
        public void DrawNeedBlockAmount(Graphics g, int x, int y, int needPoint)
        {
            this.apdat_.DrawNumImage(g, 10, (long)needPoint, x, y);
        }
        public void UpdateDigPower()
        {
            this.digAddFrame_++;
        }
        /// <summary>
        /// Counts decimal digits: 0 and 9 give 1, 10 gives 2 and 12345 gives 5. Negative numbers
        /// give 1 because the loop never runs.
        /// </summary>
        public static int GetKeta(int num)
        {
            int digits = 1;
            while (num >= 10)
            {
                num /= 10;
                digits++;
            }
            return digits;
        }
        public void DrawBuildBottomInfo(Graphics g)
        {
            // Only positive buildSelect_ values draw the bottom info.
            if (buildSelect_ > 0)
            {
                DrawBuildBottomInfoContent(g, false);
            }
        }
        public static void DrawBuildBottomInfoSmall(Graphics g)
        {
            DrawBuildBottomInfoContent(g, true);
        }
        public static void DrawBuildBottomInfoContent(Graphics g, bool small)
        {
        }
        /// <summary>
        /// buildSelect_ -2 draws the road button, -1 draws three mode buttons, and any other value
        /// goes to DrawMenuBuild.
        /// </summary>
        public void DrawBuildMode(Graphics g)
        {
            if (buildSelect_ == -2)
            {
                SubForm.fps30Now_ = false;
                if (nowSetRoadKind_ != -1)
                {
                    int y = height_ - 34;
                    int frameIndex = 0;
                    // setChipFrame_ 1 shows frame 2 and anything above 1 shows frame 1. At 0,
                    // frame 0 is shown and the button is touchable.
                    if (setChipFrame_ == 1)
                    {
                        frameIndex = 2;
                    }
                    else if (setChipFrame_ > 1)
                    {
                        frameIndex = 1;
                    }
                    this.apdat_.resCom_.DrawSeb(g, 95f, (float)y, 0x80, frameIndex);
                    if (setChipFrame_ == 0)
                    {
                        int margin = 10;
                        // The touch area is 10 px larger on every side than the 50x30 button,
                        // giving (85, y-10) at 70x50.
                        GameView.AddTouch(g, 5, 95 - margin, y - margin, 50 + (margin * 2), 30 + (margin * 2), 0x1c0001);
                    }
                    // When setChipFrame_ is 1, TouchAction runs, the counter goes to 2 and is
                    // reset to 0 in the same call, so each press triggers TouchAction once.
                    if (setChipFrame_ == 1)
                    {
                        this.TouchAction();
                    }
                    if (setChipFrame_ > 0)
                    {
                        setChipFrame_++;
                    }
                    if (setChipFrame_ > 1)
                    {
                        setChipFrame_ = 0;
                    }
                }
            }
            else if (buildSelect_ == -1)
            {
                int margin = 5;
                int x = 20;
                int y = height_ - 0x34;
                int width = 60 + (2 * margin);
                int height = 30 + (2 * margin);
                int spacing = 70;
                // Buttons sit 70 px apart from x 20. Each touch area starts at 25 + 70*i, is
                // 70x40, and uses code 0x120000 | i, with the button index in the low bits.
                for (int i = 0; i < 3; i++)
                {
                    this.apdat_.resCom_.DrawSeb(g, (float)(x + (spacing * i)), (float)y, 0x4f, i);
                    string label = string.Empty;
                    int index = i;
                    switch (index)
                    {
                        case 0:
                            label = "掘る";
                            break;

                        case 1:
                            label = "ﾌﾞﾛｯｸ";
                            break;

                        case 2:
                            label = "施設";
                            break;
                    }
                    g.SetColor(0x4b, 0x24, 5);
                    g.DrawString(label, (float)((x + (spacing * i)) + 0x29), (float)(y + 10), 2);
                    GameView.AddTouch(g, 11, ((x + (spacing * i)) - margin) + 10, y - margin, width, height, 0x120000 | i);
                }
            }
            else
            {
                this.DrawMenuBuild(g, buildSelect_);
            }
        }
        public void setSoftKeyBuildMode()
        {
        }
        public static void ResetOffscreenAll()
        {
            ResetOffscreenAll(-1);
        }
        /// <summary>
        /// Flags every layer except 6 and 7, then runs CulcDepthTopKindMap. The layers are drawn
        /// again on the next RenderGameScreen, which clears the flags.
        /// </summary>
        public static void ResetOffscreenAll(int debugId)
        {
            for (int i = 0; i < resetOffscreenId_.Length; i++)
            {
                if ((i != 7) && (i != 6))
                {
                    resetOffscreenId_[i] = true;
                }
            }
            CulcDepthTopKindMap();
        }
    }
}
