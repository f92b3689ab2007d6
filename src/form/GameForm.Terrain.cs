/*
 * Keeps the 60 by 60 terrain grid, six layers deep, in the shared static arrays allBlock_ and
 * depthMap_ and provides the edits made to it: placing blocks, adding water, and flagging blocks
 * to be dug out along a random walk. Layer 0 is the top and the default ground sits at layers 4
 * and 5. depthMap_ holds, per column, the layer of the highest standing block and is rebuilt by
 * CulcDepthTopKindMap; placement writes one layer above that value, digging starts at it, and the
 * CheckAll*Pos methods pass it to tools, items, chips, humans and animals. The instance methods
 * move the camera and the cursor, which is stored in save slots 10 and 11, and use the block under
 * the cursor to pick the target block, chip and placement preview. The rest removes flagged
 * entities and creates visiting characters, and FirstInit2 builds a fresh game in a fixed order
 * that leaves the map and depth data in place.
 */
namespace form
{
    using Assets.Scripts.data;
    using game;
    using java.util;
    using main;
    using System;
    using data;
	using bririlin.common.cfg;
    public partial class GameForm : MyFormBase
    {
        /// <summary>
        /// Marks a cell as visited for the digging walk; coordinates off the 60 by 60 grid are
        /// ignored.
        /// </summary>
        public static void SetTrueTempMakeMap(int x, int y)
        {
            if ((((x < 0) || (y < 0)) || (x >= 60)) || (y >= 60))
            {
                return;
            }
            tempMakeMap[x][y] = true;
        }

        /// <summary>
        /// Clears every cell of targetBlockRectTemp_ to false.
        /// </summary>
        public static void InitTargetRectBlock()
        {
            for (int i = 0; i < 60; i++)
            {
                for (int j = 0; j < 60; j++)
                {
                    targetBlockRectTemp_[i][j] = false;
                }
            }
        }

        /// <summary>
        /// Off-grid coordinates read as true, so MakeMapCut treats the edge as already visited and
        /// its walk never leaves the grid.
        /// </summary>
        public static bool GetTempMakeMap(int x, int y)
        {
            if ((((x < 0) || (y < 0)) || (x >= 60)) || (y >= 60))
            {
                return true;
            }
            return tempMakeMap[x][y];
        }

        /// <summary>
        /// Adds water in the layer just above the column's top block, at depth minus one; off-grid
        /// columns are ignored. For example, with only the two default ground layers depthMap_ is 4
        /// and the water goes into layer 3.
        /// </summary>
        public static void SetBlockWater(int x, int y, int waterAmount)
        {
            if ((x < 0) || (y < 0))
            {
                return;
            }
            if ((x >= 60) || (y >= 60))
            {
                return;
            }
            SetBlockWater(x, y, depthMap_[x][y] - 1, waterAmount);
        }

        public static void SetBlockWater(int x, int y, int z, int waterAmount)
        {
            SetBlockWater(x, y, z, waterAmount, true);
        }

        /// <summary>
        /// With setWaterForce false, water is added only to a slot that already holds some, so a
        /// dry slot gets none. The slot becomes kind 3 and its amount is capped at 100: 70 plus 50
        /// ends at 100.
        /// </summary>
        public static void SetBlockWater(int x, int y, int z, int waterAmount, bool setWaterForce)
        {
            if (((x < 0) || (y < 0)) || (z < 0))
            {
                return;
            }
            if (((x >= 60) || (y >= 60)) || (z >= 6))
            {
                return;
            }
            // An empty slot gets a new Block here, before the force check, so a call that then
            // returns early still leaves a Block in it; that Block's position fields are not set.
            if (allBlock_[x][y][z] == null)
            {
                allBlock_[x][y][z] = new Block();
            }
            if ((allBlock_[x][y][z].waterAmount_ == 0) && !setWaterForce)
            {
                return;
            }
            allBlock_[x][y][z].kind_ = 3;
            allBlock_[x][y][z].waterAmount_ += waterAmount;
            if (allBlock_[x][y][z].waterAmount_ > 100)
            {
                allBlock_[x][y][z].waterAmount_ = 100;
            }
        }

        /// <summary>
        /// Both shorter overloads end in the five-argument one with simple false, so they always
        /// run the id, map and path refreshes.
        /// </summary>
        public static void SetBlock(int kind, int x, int y)
        {
            SetBlock(kind, x, y, false);
        }

        public static void SetBlock(int kind, int x, int y, bool force)
        {
            SetBlock(kind, x, y, false, false);
        }

        /// <summary>
        /// Places a block of the given kind on top of column (x, y), at layer depthMap_ minus one.
        /// Water (kind 3) may go into the top layer 0; every other kind needs layer 1 or lower, so
        /// a column already built up to layer 1 refuses it. Negative kinds and off-grid columns are
        /// ignored. depthMap_ itself is not recomputed here.
        /// </summary>
        public static void SetBlock(int kind, int x, int y, bool force, bool simple)
        {
            if (kind >= 0)
            {
                if ((x >= 0) && (y >= 0))
                {
                    if ((x < 60) && (y < 60))
                    {
                        int z = depthMap_[x][y] - 1;
                        if (kind == 3)
                        {
                            if ((z < 0) || (z >= 6))
                            {
                                return;
                            }
                        }
                        else if ((z < 1) || (z >= 6))
                        {
                            return;
                        }
                        // A new slot gets its position and array position set to its grid cell, so
                        // lookups by arrayX_ and arrayY_ find it.
                        if (allBlock_[x][y][z] == null)
                        {
                            allBlock_[x][y][z] = new Block();
                            allBlock_[x][y][z].x_ = x;
                            allBlock_[x][y][z].y_ = y;
                            allBlock_[x][y][z].z_ = z;
                            allBlock_[x][y][z].arrayX_ = x;
                            allBlock_[x][y][z].arrayY_ = y;
                            allBlock_[x][y][z].arrayZ_ = z;
                        }
                        allBlock_[x][y][z].kind_ = kind;
                        // nowSetBlock_ must be non-null here. Its hutiKind_ is taken from the
                        // AppData block for its own kind, not for the kind argument. The placed
                        // block is then passed through Copy to both nowSetBlock_ and the
                        // AppData.blockData_ entry for that kind.
                        Block block = AppData.GetTargetBlock(nowSetBlock_.kind_);
                        nowSetBlock_.hutiKind_ = block.hutiKind_;
                        nowSetBlock_.Copy(allBlock_[x][y][z]);
                        AppData.blockData_[nowSetBlock_.kind_].Copy(allBlock_[x][y][z]);
                        // SetBlockWater recomputes the same layer from the unchanged depthMap_
                        // and, being forced, adds 100, which the cap holds at 100, so new water is
                        // always full.
                        if (kind == 3)
                        {
                            SetBlockWater(x, y, 100);
                        }
                        // Static ids are reset for the placed layer and the layers on either side,
                        // then the various maps are rebuilt and the cell is queued for the path
                        // map update; simple mode skips all of these steps.
                        if (!simple)
                        {
                            ResetStaticId(z);
                            if (z != 0)
                            {
                                ResetStaticId(z - 1);
                            }
                            if (z != 6)
                            {
                                ResetStaticId(z + 1);
                            }
                        }
                        if (!simple)
                        {
                            MakeVariousMapAll();
                            AddUpdateDijkstraMapList(x, y);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Default dig: starts at cell (10, 10), flags two layers per cell and walks 20 steps.
        /// </summary>
        public static void MakeMapCut()
        {
            MakeMapCut(10, 10, 2, 20);
        }

        /// <summary>
        /// Random walk that flags cells for digging. Each step cuts the current cell, marks it
        /// visited, then draws one of four direction orders and moves to the first unvisited
        /// in-grid neighbour in that order. If all four neighbours are visited or off-grid the walk
        /// stays put, so the same cell is cut again on the next step and fewer than cutArea
        /// distinct cells may be dug. InitTempMakeMap is called before any cell is marked.
        /// </summary>
        public static void MakeMapCut(int startX, int startY, int cutAmount, int cutArea)
        {
            InitTempMakeMap();
            int x = startX;
            int y = startY;
            for (int i = 0; i < cutArea; i++)
            {
                SetBlockCut(x, y, cutAmount);
                SetTrueTempMakeMap(x, y);
                // Each case fixes a priority order of neighbours: 0 tries x-1, x+1, y-1, y+1; 1
                // tries y-1, y+1, x-1, x+1; 2 tries x+1, y-1, y+1, x-1; 3 tries y+1, x-1, x+1,
                // y-1.
                switch (AppData.random_.NextInt(4))
                {
                    case 0:
                        if (!GetTempMakeMap(x - 1, y))
                        {
                            x--;
                        }
                        else if (!GetTempMakeMap(x + 1, y))
                        {
                            x++;
                        }
                        else if (!GetTempMakeMap(x, y - 1))
                        {
                            y--;
                        }
                        else if (!GetTempMakeMap(x, y + 1))
                        {
                            y++;
                        }
                        break;

                    case 1:
                        if (!GetTempMakeMap(x, y - 1))
                        {
                            y--;
                        }
                        else if (!GetTempMakeMap(x, y + 1))
                        {
                            y++;
                        }
                        else if (!GetTempMakeMap(x - 1, y))
                        {
                            x--;
                        }
                        else if (!GetTempMakeMap(x + 1, y))
                        {
                            x++;
                        }
                        break;

                    case 2:
                        if (!GetTempMakeMap(x + 1, y))
                        {
                            x++;
                        }
                        else if (!GetTempMakeMap(x, y - 1))
                        {
                            y--;
                        }
                        else if (!GetTempMakeMap(x, y + 1))
                        {
                            y++;
                        }
                        else if (!GetTempMakeMap(x - 1, y))
                        {
                            x--;
                        }
                        break;

                    case 3:
                        if (!GetTempMakeMap(x, y + 1))
                        {
                            y++;
                        }
                        else if (!GetTempMakeMap(x - 1, y))
                        {
                            x--;
                        }
                        else if (!GetTempMakeMap(x + 1, y))
                        {
                            x++;
                        }
                        else if (!GetTempMakeMap(x, y - 1))
                        {
                            y--;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Starts the cut at the column's depthMap_ value, the layer of its highest standing block;
        /// off-grid columns are ignored.
        /// </summary>
        public static void SetBlockCut(int x, int y, int cut)
        {
            if ((x < 0) || (y < 0))
            {
                return;
            }
            if ((x >= 60) || (y >= 60))
            {
                return;
            }
            SetBlockCut(x, y, depthMap_[x][y], cut);
        }

        /// <summary>
        /// Flags crashNow_ on cut layers from z downward toward layer 5, dropping any that would
        /// pass the bottom; cut is capped at 5. Example: z 4 with cut 2 flags layers 4 and 5, and z
        /// 4 with cut 3 still flags only those two. A cut of zero or less flags nothing. The slots
        /// are read without a null check, so they must already hold blocks.
        /// </summary>
        public static void SetBlockCut(int x, int y, int z, int cut)
        {
            if (((x < 0) || (y < 0)) || (z < 0))
            {
                return;
            }
            if (((x >= 60) || (y >= 60)) || (z >= 6))
            {
                return;
            }
            if (cut >= 6)
            {
                cut = 5;
            }
            for (int i = 0; i < cut; i++)
            {
                if ((z + i) < 6)
                {
                    allBlock_[x][y][z + i].crashNow_ = true;
                }
            }
        }

        /// <summary>
        /// Looks up the block under the screen centre in world coordinates, camera offset plus half
        /// the game size. It returns the first block GetBlock lists if that block lies inside the
        /// restricted area, otherwise null. When nothing is under the centre, a fresh Block is
        /// checked instead.
        /// </summary>
        public Block GetCenterCameraBlock()
        {
            Block block = new Block();
            int px = ((int)camX_) + (GetGameWidth() / 2);
            int py = ((int)camY_) + (GetGameHeight() / 2);
            Vector block2 = (Vector)GetBlock(px, py);
            if (block2.Size() > 0)
            {
                block = GetBlock(px, py).ElementAt(0);
            }
            if (CheckInnerRestrictArea((int)block.x_, (int)block.y_))
            {
                return block;
            }
            return null;
        }

        /// <summary>
        /// Does nothing unless cursor movement is enabled and no road end is being picked. While no
        /// road kind is being placed, the cursor in save slots 10 and 11 is moved to the new screen
        /// centre, so the cursor follows the camera. The camera is clamped last, after the cursor
        /// has already been taken from the unclamped position.
        /// </summary>
        public void SetCameraPosition(int x, int y)
        {
            if (enableCursorMove_)
            {
                if (!setRoadEndFlag_)
                {
                    camX_ = x;
                    camY_ = y;
                    if (nowSetRoadKind_ == -1)
                    {
                        apdat_.save_.ints[10] = ((int)camX_) + (GetGameWidth() / 2);
                        apdat_.save_.ints[11] = ((int)camY_) + (GetGameHeight() / 2);
                    }
                    // In menu mode 1 the block under the cursor becomes the target. A chip on its
                    // cell becomes the touched and target chip, reservBreakBlock_ is set to the
                    // target block and dontBreakTargetChip_ is set. The chip or block being placed
                    // is then moved onto the cursor block.
                    if (menuMode_ == 1)
                    {
                        Vector block = (Vector)GetBlock(apdat_.save_.ints[10], apdat_.save_.ints[11]);
                        // When no block lies under the cursor, cursorBlock_ keeps its previous
                        // value; before any block has been under it, it is null and nothing is
                        // targeted.
                        if (block.Size() > 0)
                        {
                            cursorBlock_ = GetBlock(apdat_.save_.ints[10], apdat_.save_.ints[11]).ElementAt(0);
                        }
                        if (cursorBlock_ != null && CheckInnerRestrictArea((int)cursorBlock_.x_, (int)cursorBlock_.y_))
                        {
                            targetBlock_ = cursorBlock_;
                            if (menuMode_ != 0)
                            {
                                Chip posChip = GetPosChip(targetBlock_.arrayX_, targetBlock_.arrayY_);
                                if (posChip != null)
                                {
                                    touchChip_ = posChip;
                                    targetChip_ = posChip;
                                    reservBreakBlock_ = targetBlock_;
                                    dontBreakTargetChip_ = true;
                                }
                                else
                                {
                                    touchChip_ = null;
                                    targetChip_ = null;
                                }
                            }
                            if (nowSetChip_ != null)
                            {
                                nowSetChip_.x_ = cursorBlock_.x_;
                                nowSetChip_.y_ = cursorBlock_.y_;
                                nowSetChip_.z_ = cursorBlock_.z_;
                            }
                            else if (nowSetBlock_ != null)
                            {
                                nowSetBlock_.x_ = cursorBlock_.x_;
                                nowSetBlock_.y_ = cursorBlock_.y_;
                                nowSetBlock_.z_ = cursorBlock_.z_;
                                SetPlaceBlock(cursorBlock_);
                            }
                            else
                            {
                                SetPlaceBlock(cursorBlock_);
                            }
                        }
                        else
                        {
                            touchChip_ = null;
                            targetChip_ = null;
                            targetBlock_ = null;
                            cantSelectCursor_ = false;
                        }
                    }
                    // Menu mode 0 drops every selection.
                    if (menuMode_ == 0)
                    {
                        touchChip_ = null;
                        targetChip_ = null;
                        targetBlock_ = null;
                        cantSelectCursor_ = false;
                    }
                    SetCameraLimit();
                }
            }
        }

        /// <summary>
        /// Clamps camX_ and camY_ to a box built from RESTRICT_AREA_X, RESTRICT_AREA_Y and the game
        /// size. The margin is 100 on three sides and 150 at the minimum Y. The clamp is skipped in
        /// debug builds while changeDebugChipMapVal_ is zero or more.
        /// </summary>
        public void SetCameraLimit()
        {
            if ((changeDebugChipMapVal_ < 0) || !Config.DEBUG)
            {
                // Example: RESTRICT_AREA_Y 30 gives minCamX 28 * 30 - 100 = 740; with
                // RESTRICT_AREA_X 20 as well, openDiagonal is 50 and minCamY is -700 + 840 - 150 =
                // -10.
                int minCamX = (28 * RESTRICT_AREA_Y) - 100;
                int maxCamX = ((28 * (60 + RESTRICT_AREA_X)) - GetGameWidth()) + 100;
                int openWidth = RESTRICT_AREA_X;
                int openHeight = 60 - RESTRICT_AREA_Y;
                int openDiagonal = openWidth + openHeight;
                int minCamY = ((-openDiagonal * 14) + 840) - 150;
                int maxCamY = (840 - GetGameHeight()) + 100;
                int slack = 0;
                // With timeControl_ at 1 each bound is widened by 200.
                if (timeControl_ == 1)
                {
                    slack = 200;
                }
                int looseMinX = minCamX - slack;
                int looseMaxX = maxCamX + slack;
                int looseMinY = minCamY - slack;
                int looseMaxY = maxCamY + slack;
                if (camX_ < looseMinX)
                {
                    camX_ = looseMinX;
                }
                if (camX_ > looseMaxX)
                {
                    camX_ = looseMaxX;
                }
                if (camY_ < looseMinY)
                {
                    camY_ = looseMinY;
                }
                if (camY_ > looseMaxY)
                {
                    camY_ = looseMaxY;
                }
            }
        }

        /// <summary>
        /// Moves the cursor by a delta, and moves the dummy cursor with it unless dummyCursorX_
        /// equals int.MaxValue. The block under the cursor then becomes the target if it is inside
        /// the restricted area; outside it, all selection is cleared. cursorBlock_ keeps its old
        /// value when nothing is under the cursor, and it must be non-null by the time of the area
        /// check.
        /// </summary>
        public void AddCursorPos(int addx, int addy)
        {
            if (enableCursorMove_)
            {
                apdat_.save_.ints[10] += addx;
                apdat_.save_.ints[11] += addy;
                if (dummyCursorX_ != int.MaxValue)
                {
                    dummyCursorX_ += addx;
                    dummyCursorY_ += addy;
                }
                Vector block = (Vector)GetBlock(apdat_.save_.ints[10], apdat_.save_.ints[11]);
                if (block.Size() > 0)
                {
                    cursorBlock_ = GetBlock(apdat_.save_.ints[10], apdat_.save_.ints[11]).ElementAt(0);
                }
                if (CheckInnerRestrictArea((int)cursorBlock_.x_, (int)cursorBlock_.y_))
                {
                    targetBlock_ = cursorBlock_;
                    // While a road end is being picked, the target cell becomes the end point.
                    // Moving onto a different cell than last time clears touchRoadPoint_, and the
                    // cell is kept in oldTouchX_ and oldTouchY_ for that comparison.
                    if (setRoadEndFlag_ && !inTouchRoad_)
                    {
                        setRoadEndX_ = targetBlock_.arrayX_;
                        setRoadEndY_ = targetBlock_.arrayY_;
                        if ((oldTouchX_ != setRoadEndX_) || (oldTouchY_ != setRoadEndY_))
                        {
                            touchRoadPoint_ = false;
                        }
                        oldTouchX_ = setRoadEndX_;
                        oldTouchY_ = setRoadEndY_;
                        if (!inTouchRoad_)
                        {
                            dontSetRoad_ = true;
                        }
                    }
                    // Chip lookup is skipped while an area is being set, that is while nowSetArea_
                    // is 0 or more. A found chip replaces the block as the target: targetBlock_
                    // and targetBlockTemp_ become null and the chip's productId_ is kept.
                    if (menuMode_ != 0)
                    {
                        Chip posChip = GetPosChip(targetBlock_.arrayX_, targetBlock_.arrayY_);
                        if (nowSetArea_ >= 0)
                        {
                            posChip = null;
                        }
                        if (posChip != null)
                        {
                            touchChip_ = posChip;
                            targetChip_ = posChip;
                            targetBlock_ = null;
                            targetBlockTemp_ = null;
                            reservBreakBlock_ = targetBlock_;
                            touchChipProductId_2_ = posChip.productId_;
                        }
                        else
                        {
                            touchChip_ = null;
                            targetChip_ = null;
                        }
                    }
                    // The preview is chosen in this order: the chip being placed, the block being
                    // placed, a touched chip (previewed on cursorBlock_, since targetBlock_ was
                    // set to null), and otherwise the target block.
                    if ((nowSetChip_ != null) && (targetBlock_ != null))
                    {
                        nowSetChip_.x_ = targetBlock_.x_;
                        nowSetChip_.y_ = targetBlock_.y_;
                        nowSetChip_.z_ = targetBlock_.z_;
                    }
                    else if ((nowSetBlock_ != null) && (targetBlock_ != null))
                    {
                        nowSetBlock_.x_ = targetBlock_.x_;
                        nowSetBlock_.y_ = targetBlock_.y_;
                        nowSetBlock_.z_ = targetBlock_.z_;
                        SetPlaceBlock(targetBlock_);
                    }
                    else if (touchChip_ != null)
                    {
                        SetPlaceBlock(cursorBlock_);
                    }
                    else
                    {
                        SetPlaceBlock(targetBlock_);
                    }
                }
                else
                {
                    touchChip_ = null;
                    targetChip_ = null;
                    targetBlock_ = null;
                    cantSelectCursor_ = false;
                }
            }
        }

        /// <summary>
        /// In area-setting mode the cursor is only stored. Otherwise, when movement is enabled, the
        /// cursor is stored, and in menu mode 0 only, the block under it and any chip on its cell
        /// are selected, with a chip taking the block's place. A non-empty selection sets
        /// showInfoPopup_ to a large constant.
        /// </summary>
        public void SetCursorPos(int x, int y)
        {
            if (nowSetArea_ != -1)
            {
                apdat_.save_.ints[10] = x;
                apdat_.save_.ints[11] = y;
            }
            else if (enableCursorMove_)
            {
                apdat_.save_.ints[10] = x;
                apdat_.save_.ints[11] = y;
                if (menuMode_ == 0)
                {
                    Vector block = (Vector)GetBlock(apdat_.save_.ints[10], apdat_.save_.ints[11]);
                    if (block.Size() > 0)
                    {
                        cursorBlock_ = GetBlock(apdat_.save_.ints[10], apdat_.save_.ints[11]).ElementAt(0);
                    }
                    targetBlock_ = cursorBlock_;
                    Chip chip = GetPosChip(targetBlock_.arrayX_, targetBlock_.arrayY_);
                    if (chip != null)
                    {
                        touchChip_ = chip;
                        targetChip_ = chip;
                        targetBlock_ = null;
                        targetBlockTemp_ = null;
                        touchChipProductId_2_ = chip.productId_;
                    }
                    else
                    {
                        touchChip_ = null;
                        targetChip_ = null;
                    }
                    if ((targetBlock_ != null) || (touchChip_ != null))
                    {
                        showInfoPopup_ = 0x5f5e0ff;
                    }
                }
            }
        }

        /// <summary>
        /// Stores the cursor without changing any selection. This happens only when no road kind,
        /// rect touch or area setting is active and movement is enabled.
        /// </summary>
        public void SetCursorPosOnly(int x, int y)
        {
            if (nowSetRoadKind_ == -1)
            {
                if (!nowTouchRect_)
                {
                    if (nowSetArea_ == -1)
                    {
                        if (enableCursorMove_)
                        {
                            apdat_.save_.ints[10] = x;
                            apdat_.save_.ints[11] = y;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the dummy cursor directly; AddCursorPos then shifts it along with the real cursor.
        /// </summary>
        public void SetDammyCursorPosOnly(int x, int y)
        {
            dummyCursorX_ = x;
            dummyCursorY_ = y;
        }

        /// <summary>
        /// Rebuilds depthMap_ for every column as 6 minus the number of layers that hold a block
        /// that is not crashed. Example: the two default ground layers give 4, the layer of the top
        /// block, and a fully dug column gives 6. The count ignores gaps, so it equals the top
        /// layer only while blocks stack up from layer 5.
        /// </summary>
        public static void CulcDepthTopKindMap()
        {
            for (int i = 0; i < 60; i++)
            {
                for (int j = 0; j < 60; j++)
                {
                    int num3 = 0;
                    for (int k = 0; k < 6; k++)
                    {
                        if ((allBlock_[j][i][k] != null) && !allBlock_[j][i][k].CheckCrash())
                        {
                            num3++;
                        }
                    }
                    depthMap_[j][i] = 6 - num3;
                }
            }
        }

        /// <summary>
        /// Off-grid positions return int.MaxValue.
        /// </summary>
        public static int GetPosDepth(int x, int y)
        {
            if ((x < 0) || (x >= 60))
            {
                return int.MaxValue;
            }
            if ((y < 0) || (y >= 60))
            {
                return int.MaxValue;
            }
            return depthMap_[x][y];
        }

        /// <summary>
        /// Works like GetPosDepth, except that a water block anywhere in the column returns 5
        /// instead of the stored depth.
        /// </summary>
        public static int GetPosDepthWater(int x, int y)
        {
            if ((x < 0) || (x >= 60))
            {
                return int.MaxValue;
            }
            if ((y < 0) || (y >= 60))
            {
                return int.MaxValue;
            }
            for (int i = 0; i < 6; i++)
            {
                if (allBlock_[x][y][i] != null)
                {
                    if (allBlock_[x][y][i].kind_ == 3)
                    {
                        return 5;
                    }
                }
            }
            return depthMap_[x][y];
        }

        /// <summary>
        /// Each CheckAll*Pos method passes the depth of the cell under an entity to that entity's
        /// SetLimitDepth; tools also get -1 as a second argument. Positions are truncated to int
        /// cells, and off-grid ones pass int.MaxValue.
        /// </summary>
        public void CheckAllDtoolPos()
        {
            for (int i = 0; i < dangeonTools_.Size(); i++)
            {
                DangeonTool tool = dangeonTools_.ElementAt(i);
                tool.SetLimitDepth(GetPosDepth((int)tool.x_, (int)tool.y_), -1);
            }
        }

        public void CheckAllItemPos()
        {
            for (int i = 0; i < dangeonItems_.Size(); i++)
            {
                Item item = dangeonItems_.ElementAt(i);
                item.SetLimitDepth(GetPosDepth((int)item.x_, (int)item.y_));
            }
        }

        public void CheckAllChipPos()
        {
            for (int i = 0; i < allChips_.Size(); i++)
            {
                Chip chip = allChips_.ElementAt(i);
                chip.SetLimitDepth(GetPosDepth((int)chip.x_, (int)chip.y_));
            }
        }

        /// <summary>
        /// A human in the middle of using a chip is checked at the cell where that use ends, not at
        /// the cell where it stands.
        /// </summary>
        public void CheckAllHumanPos()
        {
            for (int i = 0; i < allHumans_.Size(); i++)
            {
                Human human = allHumans_.ElementAt(i);
                int x = (int)human.x_;
                int y = (int)human.y_;
                if (human.NowUseChip())
                {
                    x += human.GetTargetChipUseEndMoveX();
                    y += human.GetTargetChipUseEndMoveY();
                }
                int posDepth = GetPosDepth(x, y);
                human.SetLimitDepth(posDepth);
            }
        }

        /// <summary>
        /// Fish take the depth that accounts for water.
        /// </summary>
        public void CheckAllAnimalPos()
        {
            for (int i = 0; i < allAnimal_.Size(); i++)
            {
                Animal animal = allAnimal_.ElementAt(i);
                int depth = GetPosDepth((int)animal.x_, (int)animal.y_);
                if (animal.IsFish())
                {
                    depth = GetPosDepthWater((int)animal.x_, (int)animal.y_);
                }
                animal.SetLimitDepth(depth);
            }
        }

        /// <summary>
        /// Rounds up to the next multiple of 10: 23 gives 30, 20 stays 20, and -7 gives 0 because
        /// the floor makes the remainder 3.
        /// </summary>
        public int RoundUp(double n)
        {
            double remainder = n - (Math.Floor(n / 10.0) * 10.0);
            return (int)((remainder > 0.0) ? ((n - remainder) + 10.0) : n);
        }

        /// <summary>
        /// Walks backwards so that RemoveElementAt does not shift entries not yet visited; removed
        /// clouds and eggs lower the allCloud_ and allEgg_ counters.
        /// </summary>
        public void CheckAllDToolDelete()
        {
            for (int i = dangeonTools_.Size() - 1; i >= 0; i--)
            {
                if (dangeonTools_.ElementAt(i).DeleteFlag())
                {
                    if (dangeonTools_.ElementAt(i).IsCloud())
                    {
                        allCloud_--;
                    }
                    if (dangeonTools_.ElementAt(i).IsEgg())
                    {
                        allEgg_--;
                    }
                    dangeonTools_.RemoveElementAt(i);
                }
            }
        }

        /// <summary>
        /// For each flagged animal, kind 7 lowers karugamoParentAmount_. The first
        /// areaAnimalAmount_ entry whose [0] equals the animal's area product id has its [1]
        /// lowered, along with animalAmountSum_ and the per-kind count. Without a matching entry,
        /// only the removal happens.
        /// </summary>
        public void CheckAllAnimalDelete()
        {
            for (int i = allAnimal_.Size() - 1; i >= 0; i--)
            {
                if (allAnimal_.ElementAt(i).DeleteFlag())
                {
                    int kind_ = allAnimal_.ElementAt(i).kind_;
                    if (kind_ == 7)
                    {
                        karugamoParentAmount_--;
                    }
                    int areaProductId = allAnimal_.ElementAt(i).GetAreaProductId();
                    for (int j = 0; j < areaAnimalAmount_.Size(); j++)
                    {
                        int[] numArray = areaAnimalAmount_.ElementAt(j);
                        if (areaProductId == numArray[0])
                        {
                            numArray[1]--;
                            animalAmountSum_--;
                            allAnimalAmountList_[kind_]--;
                            break;
                        }
                    }
                    allAnimal_.RemoveElementAt(i);
                }
            }
        }

        /// <summary>
        /// Backward sweep that removes flagged items.
        /// </summary>
        public void CheckAllItemDelete()
        {
            for (int i = dangeonItems_.Size() - 1; i >= 0; i--)
            {
                if (dangeonItems_.ElementAt(i).DeleteFlag())
                {
                    dangeonItems_.RemoveElementAt(i);
                }
            }
        }

        public void CheckAllTresureDelete()
        {
        }

        /// <summary>
        /// Backward sweep that removes humans with deleteFlag_ set.
        /// </summary>
        public void DeleteHumanCheck()
        {
            for (int i = allHumans_.Size() - 1; i >= 0; i--)
            {
                Human human = allHumans_.ElementAt(i);
                if (human.deleteFlag_)
                {
                    allHumans_.RemoveElementAt(i);
                }
            }
        }

        /// <summary>
        /// The overloads fill missing values with -1, so a character summoned without comePark
        /// keeps position (-1, -1).
        /// </summary>
        public void SummonChara(int kind, bool comePark)
        {
            SummonChara(kind, -1, -1, comePark, false);
        }

        public void SummonChara(int kind, int x, int y, bool comePark, bool band)
        {
            SummonChara(kind, x, y, comePark, band, -1, -1);
        }

        /// <summary>
        /// Builds a Human from the character data for kind, then rejects kinds outside
        /// nowHumanExist_ before that array is touched. With comePark and no forced position, the
        /// human starts at x 8 plus AppData.Random(4), y 59, at that cell's depth; a band member
        /// uses x 9 and gets a name. A forced position replaces the start and picks a chip use, and
        /// exist_ is cleared when no target chip results. Band members are set to depth 4.
        /// </summary>
        public void SummonChara(int kind, int x, int y, bool comePark, bool band, int endX, int endY)
        {
            Human human = new Human();
            human.exist_ = true;
            Character chacterData = apdat_.GetCharaData(kind);
            human.SetCharacter(chacterData);
            human.jobId_ = GetHumanBaseData(human.id_).jobId_;
            human.interest_ = human.GetStaminaMax();
            human.x_ = x;
            human.y_ = y;
            human.z_ = 0f;
            human.band_ = band;
            human.entered_ = false;
            human.challengeActioned_ = false;
            if (kind >= nowHumanExist_.Length)
            {
                return;
            }
            if (kind <= -1)
            {
                return;
            }
            // The exist flag is set before the script check, which can clear it again.
            nowHumanExist_[kind] = true;
            int num = 8 + AppData.Random(4);
            int num2 = 0x3b;
            if (band)
            {
                num = 9;
                human.DecideName();
            }
            if (comePark)
            {
                if ((forceX_ == -1) && (forceY_ == -1))
                {
                    human.x_ = num;
                    human.y_ = num2;
                    human.z_ = GetPosDepth((int)human.x_, (int)human.y_);
                    human.direction_ = 0;
                    human.thinkCount_ = 0;
                    human.ThinkNextAction();
                    human.MakePermitMap();
                }
                else
                {
                    if (forceX_ != -1)
                    {
                        human.x_ = forceX_;
                    }
                    if (forceY_ != -1)
                    {
                        human.y_ = forceY_;
                    }
                    human.z_ = GetPosDepth((int)human.x_, (int)human.y_);
                    human.direction_ = 0;
                    human.ThinkNextActionDebugUseChip();
                    if (human.targetChip_ == null)
                    {
                        human.exist_ = false;
                    }
                    else
                    {
                        human.MakePermitMap();
                    }
                }
            }
            if (human.band_)
            {
                human.z_ = 4f;
                human.limitDepth_ = 4;
            }
            // A script entry whose first value is 4 cancels the summon: the exist flag for kind is
            // cleared and the human is never added.
            for (int i = 0; i < human.scriptLength_; i++)
            {
                int[] numArray = human.script_[i];
                if (numArray[0] == 4)
                {
                    nowHumanExist_[kind] = false;
                    return;
                }
            }
            if (!ExEventFlag_[0x18])
            {
                SetExEventFlagTrue(0x2738);
            }
            AddFever(5);
            allHumans_.AddElement(human);
            // Sets the wait before the next customer from the square root of the passer maximum
            // for the time divided by 3600. Example: a passer maximum of 400 gives a root of 20
            // and a wait of 60 minus AppData.Random(5). Any root above 30 is replaced by 65, so a
            // maximum of 1000 gives a wait of 15 minus that random value.
            int time = apdat_.GetTime();
            int num5 = time / 0xe10;
            int passerMax = GetPasserMax(num5);
            int num7 = (int)Math.Sqrt((double)passerMax);
            if (num7 > 30)
            {
                num7 = 0x41;
            }
            summonCustomerWait_ = (80 - num7) - AppData.Random(5);
        }

        /// <summary>
        /// Resets the soft label with SetSoftLabel(0, 0).
        /// </summary>
        public void FirstInit()
        {
            SetSoftLabel(0, 0);
        }

        /// <summary>
        /// Builds a new game's state in an order that matters where later steps read earlier
        /// results. The ground layers and MakeRandMap must exist before array positions are set,
        /// and CulcDepthTopKindMap must run before the two starting animals read depthMap_.
        /// saveDataEx_ is filled with -1 first, and only some of its slots are overwritten near the
        /// end.
        /// </summary>
        public static void FirstInit2()
        {
            TitleForm.CreateAllCharaData();
            for (int i = 0; i < saveDataEx_.Length; i++)
            {
                saveDataEx_[i] = -1;
            }
            haveBlockAll_ = new int[Block.KIND_ALL];
            haveChipAll_ = new int[Chip.KIND_CHIP_ALL];
            blockLvAll_ = new int[Block.KIND_ALL];
            blockExpAll_ = new int[Block.KIND_ALL];
            blueprintFlag_ = new bool[Chip.KIND_CHIP_ALL];
            for (int j = 0; j < blueprintFlag_.Length; j++)
            {
                blueprintFlag_[j] = false;
            }
            // Blueprints 110 to 118 start as true; every other blueprint starts as false.
            blueprintFlag_[110] = true;
            blueprintFlag_[111] = true;
            blueprintFlag_[112] = true;
            blueprintFlag_[113] = true;
            blueprintFlag_[114] = true;
            blueprintFlag_[115] = true;
            blueprintFlag_[0x74] = true;
            blueprintFlag_[0x75] = true;
            blueprintFlag_[0x76] = true;
            InitMenuEnableFlag();
            InitReformString();
            InitDikstraReservMap();
            InitAllZukan();
            FirstInitDiscoverJob();
            InitSetFirstSummonableAnimal();
            InitEnableParts();
            InitHaveRoad();
            InitGatherMap();
            InitOpenMap();
            // A plain base under the random terrain: every column's two bottom layers of ground
            // (kind 1 over kind 0), which is also the default that recharging and digging read.
            for (int i = 0; i < 60; i++)
            {
                for (int j = 0; j < 60; j++)
                {
                    for (int z = 4; z < 6; z++)
                    {
                        allBlock_[i][j][z] = new Block(5 - z);
                        defAllBlock_[i][j][z] = new Block(5 - z);
                        defAllBlock_[i][j][z].SetArrayPos(i, j, z, true);
                    }
                }
            }
            MakeRandMap();
            // Every block of the start stands where it lies in the map.
            for (int i = 0; i < 60; i++)
            {
                for (int j = 0; j < 60; j++)
                {
                    for (int z = 0; z < 6; z++)
                    {
                        if (allBlock_[i][j][z] != null)
                        {
                            allBlock_[i][j][z].SetArrayPos(i, j, z, true);
                        }
                    }
                }
            }
            InitCanSetChip();
            CulcDepthTopKindMap();
            InitArea();
            InitRoadMap();
            InitAreaPop();
            InitAreaProductIdMap();
            InitAllAreaParam();
            InitHaveBlock();
            InitHaveChip();
            InitBlockLvAll();
            animalOkMass_.RemoveAllElements();
            haveAreaAll_[0] = 0;
            haveAreaAll_[1] = 1;
            AppData.InitEnableEventList();
            SetChipFirstHave();
            // The depth arguments come from depthMap_ and so rely on CulcDepthTopKindMap having
            // run above.
            allAnimal_.AddElement(new data.Animal(9, 13, 0x2c, depthMap_[7][50], (Chip)null));
            allAnimal_.AddElement(new data.Animal(10, 16, 0x2e, depthMap_[11][0x37], (Chip)null));
            FirstInitAllChallenge();
            for (int k = 0; k < allHumansBaseData_.Size(); k++)
            {
                Human human = allHumansBaseData_.ElementAt(k);
                if (human.firstFlag_)
                {
                    SetNewComerFlag(human.id_);
                }
            }
            InitKeepOut();
            for (int m = 0; m < spotZukan_.Length; m++)
            {
                spotZukan_[m] = false;
            }
            FirstSetLockChip();
            FirstSetLockArea();
            // Every area gets AddHaveArea(n, 1).
            for (int n = 0; n < Assets.Scripts.data.Area.AREA_ALL; n++)
            {
                AddHaveArea(n, 1);
            }
            for (int num6 = 0; num6 < ExEventFlag_.Length; num6++)
            {
                ExEventFlag_[num6] = false;
            }
            InitWoodMapAll();
            FirstSetWoodMap();
            CulcAllSightSum();
            entranceFee_ = 100;
            MakeTresureMap();
            // Clears the first 255 contest and challenge flags, so both arrays need at least that
            // many entries.
            for (int num7 = 0; num7 < 0xff; num7++)
            {
                contestNew_[num7] = false;
                challengeNew_[num7] = false;
            }
            for (int num8 = 0; num8 < areaNew_.Length; num8++)
            {
                areaNew_[num8] = 0;
            }
            // Areas 0 and 1 start with a new-mark of 2 and area 2 with 1; all other areas start at
            // 0.
            areaNew_[0] = 2;
            areaNew_[1] = 2;
            areaNew_[2] = 1;
            InitExistChipList();
            InitAllBand();
            for (int num9 = 0; num9 < chipNewFlag_.Length; num9++)
            {
                chipNewFlag_[num9] = false;
                chipUnlockCount_[num9] = 0;
            }
            // FirstInitNewGame runs after the chip and band lists are set up and before
            // SetAllSettablePos.
            FirstInitNewGame();
            SetAllSettablePos(true);
            for (int num10 = 0; num10 < buildCategoryNew_.Length; num10++)
            {
                buildCategoryNew_[num10] = 0;
            }
            // Save slots 0 to 9 and award results 0 to 9 all start at the same constant; slot 11
            // starts at 0, and slot 12 and the game speed slot start at 1.
            saveDataEx_[0] = 0x3e8;
            saveDataEx_[1] = 0x3e8;
            saveDataEx_[2] = 0x3e8;
            saveDataEx_[3] = 0x3e8;
            saveDataEx_[4] = 0x3e8;
            saveDataEx_[5] = 0x3e8;
            saveDataEx_[6] = 0x3e8;
            saveDataEx_[7] = 0x3e8;
            saveDataEx_[8] = 0x3e8;
            saveDataEx_[9] = 0x3e8;
            allAwardResult_[0] = 0x3e8;
            allAwardResult_[1] = 0x3e8;
            allAwardResult_[2] = 0x3e8;
            allAwardResult_[3] = 0x3e8;
            allAwardResult_[4] = 0x3e8;
            allAwardResult_[5] = 0x3e8;
            allAwardResult_[6] = 0x3e8;
            allAwardResult_[7] = 0x3e8;
            allAwardResult_[8] = 0x3e8;
            allAwardResult_[9] = 0x3e8;
            saveDataEx_[11] = 0;
            saveDataEx_[12] = 1;
            saveDataEx_[SAVE_DATA_EX_GAMESPEED] = 1;
            // Every chip present at this point is marked setFirst_.
            for (int num11 = 0; num11 < allChips_.Size(); num11++)
            {
                Chip chip = allChips_.ElementAt(num11);
                chip.setFirst_ = true;
            }
            for (int num12 = 0; num12 < enableDigTool_.Length; num12++)
            {
                enableDigTool_[num12] = false;
            }
            // Only dig tool 0 is enabled at the start.
            enableDigTool_[0] = true;
            for (int num13 = 0; num13 < endEvent_.Length; num13++)
            {
                endEvent_[num13] = false;
            }
            SetConcourOK(0);
            select_ = -1;
        }

        /// <summary>
        /// Opens the starting map through FirstOpenMapSet; FirstInit2 calls it once near the end of
        /// setup.
        /// </summary>
        public static void FirstInitNewGame()
        {
            FirstOpenMapSet();
        }

        /// <summary>
        /// Shorthand for the five-argument GetBlock with the last three arguments zero; callers
        /// take ElementAt(0) as the block under a point.
        /// </summary>
        internal Vector<Block> GetBlock(int x, int y)
        {
            return GetBlock(x, y, 0, 0, 0);
        }
    }
}
