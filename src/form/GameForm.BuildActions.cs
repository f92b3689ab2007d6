/*
 * Build-mode actions on the 60 by 60 park grid: moving, removing and querying areas, placing and
 * breaking chips and blocks, and hit-testing the two-row bottom selection list. An area move takes
 * two calls: ReplaceAreaActionStart saves every cell of an area into the shared tReplaceData_ list
 * and anchor fields, and ReplaceAreaActionEnd removes the area, shifts that saved list and
 * rebuilds the area from it. Most state lives in static GameForm fields (target and place blocks,
 * the chip being set, replace, drag and one-shot flags), which these methods both read and set.
 * The rest loads tab-separated spot, zone and name rows, keeps bulletin entries and timed banners,
 * and charges upkeep.
 */
using System;
using Assets.Scripts.data;
using data;
using java.lang;
using bririlin.unity.ui;
using bririlin.unity.util;
using main;
using UnityEngine;

namespace form
{
    public partial class GameForm : MyFormBase
    {
        /// <summary>
        /// First half of an area move. Returns at once when (x, y) belongs to no area. Otherwise
        /// the area's product id selects every cell on the map that shares it. Each cell is
        /// recorded as {x, y, chip kind, chip dir, product id}, with -1 for kind and dir when the
        /// cell holds no chip. ReplaceAreaActionEnd checks oldAreaKind_ before acting on this data.
        /// </summary>
        public void ReplaceAreaActionStart(int x, int y)
        {
            int areaProductId = GetAreaProductId(x, y);
            if (areaProductId == -1)
            {
                return;
            }
            int areaKind = GetAreaKind(x, y);
            // Clears the membership grid left by any earlier move before this area is marked in
            // it.
            for (int i = 0; i < 60; i++)
            {
                for (int j = 0; j < 60; j++)
                {
                    GameForm.oldAreaExist_[i][j] = false;
                }
            }
            // The anchor starts at extreme values so the scan below can pull it to the smallest x
            // and largest y of the area's cells: [0] starts from ADD_FEVER_WIN_CONCOUR and is
            // lowered by any smaller x, and [1] is raised from -9999 by any larger y.
            GameForm.oldAreaPosStart_[0] = GameForm.ADD_FEVER_WIN_CONCOUR;
            GameForm.oldAreaPosStart_[1] = -9999;
            GameForm.oldAreaKind_ = areaKind;
            // Earlier entries are dropped so that End replays only this area.
            GameForm.tReplaceData_.RemoveAllElements();
            for (int k = 0; k < 60; k++)
            {
                for (int l = 0; l < 60; l++)
                {
                    if (GameForm.GetAreaProductId(k, l) == areaProductId)
                    {
                        int keepOut = 0;
                        if (GameForm.IsKeepOut(k, l))
                        {
                            keepOut = 1;
                        }
                        int pointWaterAmount = GameForm.GetPointWaterAmount(k, l);
                        // Layout that ReplaceAreaActionEnd reads back: [0] and [1] are shifted
                        // there, [2] decides whether a chip is rebuilt, and [3] restores its
                        // direction.
                        int[] element = new int[]
                        {
                            k,
                            l,
                            -1,
                            -1,
                            areaProductId
                        };
                        // A cell without a chip keeps -1 in both chip slots, which End treats as
                        // nothing to rebuild.
                        data.Chip posChip = GameForm.GetPosChip2(k, l);
                        if (posChip != null)
                        {
                            element[2] = GameForm.GetPosChip2(k, l).kind_;
                            element[3] = posChip.dir_;
                        }
                        else
                        {
                            element[2] = -1;
                            element[3] = -1;
                        }
                        GameForm.tReplaceData_.AddElement(element);
                        GameForm.oldAreaExist_[k][l] = true;
                        // Example: cells (5,8), (6,8) and (5,9) give anchor (5,9), the lowest x
                        // paired with the highest y, whether or not a single cell has both.
                        if (GameForm.oldAreaPosStart_[0] > k)
                        {
                            GameForm.oldAreaPosStart_[0] = k;
                        }
                        if (GameForm.oldAreaPosStart_[1] < l)
                        {
                            GameForm.oldAreaPosStart_[1] = l;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Second half of an area move, dropping the saved area at (x, y). The area is removed
        /// first, then every saved cell is moved by the offset from the anchor to (x, y), so the
        /// shape keeps its layout relative to that corner. Example: anchor (5,9) dropped at (8,7)
        /// gives offset (3,-2), so cell (6,8) moves to (9,6).
        /// </summary>
        public void ReplaceAreaActionEnd(int x, int y)
        {
            if (GameForm.oldAreaKind_ == -1)
            {
                return;
            }
            // Removal uses the anchor kept by Start. It must run before SetAreaPos and the chip
            // rebuild, because RemoveAreaAction clears the chips and area entries on every cell
            // carrying the area's product id.
            this.RemoveAreaAction(GameForm.oldAreaPosStart_[0], GameForm.oldAreaPosStart_[1]);
            int newX = x;
            int newY = y;
            int offsetX = newX - GameForm.oldAreaPosStart_[0];
            int offsetY = newY - GameForm.oldAreaPosStart_[1];
            // Entries are shifted in place, so afterwards the list holds the new coordinates.
            for (int i = 0; i < GameForm.tReplaceData_.Size(); i++)
            {
                GameForm.tReplaceData_.ElementAt(i)[0] += offsetX;
                GameForm.tReplaceData_.ElementAt(i)[1] += offsetY;
            }
            // The area is laid at the drop point with the kind that Start saved, before any chips
            // are placed on it.
            this.SetAreaPos(newX, newY, GameForm.oldAreaKind_);
            for (int j = 0; j < GameForm.tReplaceData_.Size(); j++)
            {
                int[] replaceData = GameForm.tReplaceData_.ElementAt(j);
                int chipX = replaceData[0];
                int chipY = replaceData[1];
                int chipKind = replaceData[2];
                // Cells recorded without a chip (kind -1) are skipped.
                if (chipKind != -1)
                {
                    // Each chip goes through the normal placement path. A fresh copy of the kind's
                    // template becomes nowSetChip_, and targetBlock_ is pointed at the shifted
                    // cell at the depth GetPosDepth reports there. Only then does SetChipAction
                    // run.
                    GameForm.nowSetChip_ = new data.Chip();
                    main.AppData.GetTargetChip(chipKind).Copy(GameForm.nowSetChip_);
                    GameForm.targetBlock_.x_ = chipX;
                    GameForm.targetBlock_.y_ = chipY;
                    GameForm.targetBlock_.z_ = GameForm.GetPosDepth(chipX, chipY);
                    this.SetChipAction();
                    // The direction is written after placement, onto the chip now found at that
                    // cell, because nowSetChip_ was built from the kind's template and not from
                    // the saved chip.
                    data.Chip posChip = GameForm.GetPosChip2(chipX, chipY);
                    posChip.dir_ = replaceData[3];
                }
            }
            // Area, block, discover and quality totals are recomputed once, after every chip is in
            // place.
            GameForm.CulcAllAreaParam();
            GameForm.ResetOffscreenAll(6);
            GameForm.BlockUpdateOnce();
            GameForm.CulcDiscoverUp();
            GameForm.CulcQualityUp();
        }

        /// <summary>
        /// Deletes the whole area whose product id is at (x, y); a cell outside any area returns at
        /// once. Bookkeeping tied to the id runs first: start position, per-kind count, icons,
        /// animals, the live id list and fish. Then each of the 3600 cells carrying that id is
        /// restored, and park totals are recomputed at the end.
        /// </summary>
        public void RemoveAreaAction(int x, int y)
        {
            int areaProductId = GameForm.GetAreaProductId(x, y);
            if (areaProductId == -1)
            {
                return;
            }
            this.DeleteAreaStartPosFromProductId(areaProductId);
            // The kind is read before the loop below resets each cell's kind to -1; after that
            // reset the kind could no longer be read here.
            int areaKind = GetAreaKind(x, y);
            GameForm.allAreaAmountList_[areaKind]--;
            GameForm.DeleteAnimalOKIcon(areaProductId);
            GameForm.DeleteAreaIcon(areaProductId);
            GameForm.RemoveAnimalOnArea(areaProductId);
            // Removes only the first entry that matches the id, then stops.
            for (int i = 0; i < GameForm.nowExistAreaProductId_.Size(); i++)
            {
                int productId = GameForm.nowExistAreaProductId_.ElementAt(i);
                if (productId == areaProductId)
                {
                    GameForm.nowExistAreaProductId_.RemoveElementAt(i);
                    break;
                }
            }
            // Runs backwards so that RemoveElementAt does not shift an unvisited animal into the
            // index just checked.
            for (int j = GameForm.allAnimal_.Size() - 1; j >= 0; j--)
            {
                data.Animal animal = GameForm.allAnimal_.ElementAt(j);
                if (animal.IsFish() && animal.GetAreaProductId() == areaProductId)
                {
                    GameForm.SubAreaFishCount(areaProductId);
                    GameForm.allAnimal_.RemoveElementAt(j);
                }
            }
            for (int k = 0; k < 60; k++)
            {
                for (int l = 0; l < 60; l++)
                {
                    if (GetAreaProductId(k, l) == areaProductId)
                    {
                        this.SetKeepOut(false, k, l);
                        GameForm.RemoveChip(GameForm.GetPosChip(k, l), false);
                        // After these two calls, GetAreaProductId and GetAreaKind no longer count
                        // this cell as part of the area.
                        GameForm.InitAreaProductId(k, l);
                        GameForm.SetAreaKind(k, l, -1);
                        int posDepth = GetPosDepth(k, l);
                        // The cell's surface block is reset from defAllBlock_ when both copies
                        // exist. Copy writes into its argument, as in the template copy in
                        // ReplaceAreaActionEnd.
                        if (GameForm.defAllBlock_[k][l][posDepth] != null && GameForm.allBlock_[k][l][posDepth] != null)
                        {
                            data.Block block = GameForm.allBlock_[k][l][posDepth];
                            GameForm.defAllBlock_[k][l][posDepth].Copy(block);
                        }
                        // All six depth layers are checked: any block holding water is set to zero
                        // and then overwritten with its default.
                        for (int depth = 0; depth < 6; depth++)
                        {
                            if (GameForm.allBlock_[k][l][depth] != null && GameForm.allBlock_[k][l][depth].waterAmount_ > 0)
                            {
                                GameForm.allBlock_[k][l][depth].waterAmount_ = 0;
                                GameForm.defAllBlock_[k][l][depth].Copy(GameForm.allBlock_[k][l][depth]);
                            }
                        }
                        // A surface at depth 5 is given kind 5, dig cost -99999 and move cost 2
                        // after the default copy, so these values replace whatever defAllBlock_
                        // held.
                        if (posDepth == 5)
                        {
                            GameForm.allBlock_[k][l][posDepth].kind_ = 5;
                            GameForm.allBlock_[k][l][posDepth].digCost_ = -99999;
                            GameForm.allBlock_[k][l][posDepth].moveCost_ = 2;
                        }
                        // Each freed cell is queued for the path map, because its block and move
                        // cost were just reset.
                        AddUpdateDijkstraMapList(k, l);
                    }
                }
            }
            // The season, area and offscreen refresh runs once after all cells, not once per cell.
            GameForm.SeasonChange();
            GameForm.CulcAllAreaParam();
            GameForm.ResetOffscreenAll(5);
            GameForm.areaAmountSum_--;
        }

        public static void SetAreaKind(int x, int y, int kind)
        {
            GameForm.areaKind_[x][y] = kind;
        }

        /// <summary>
        /// Marks all 3600 cells as belonging to no area (-1).
        /// </summary>
        public static void InitArea()
        {
            for (int i = 0; i < 60; i++)
            {
                for (int j = 0; j < 60; j++)
                {
                    GameForm.SetAreaKind(i, j, -1);
                }
            }
        }

        /// <summary>
        /// Cells outside CheckInnerRestrictArea report -1, the same value as cells with no area, so
        /// callers cannot tell the two cases apart.
        /// </summary>
        public static int GetAreaKind(int x, int y)
        {
            if (!GameForm.CheckInnerRestrictArea(x, y))
            {
                return -1;
            }
            return GameForm.areaKind_[x][y];
        }

        /// <summary>
        /// True when any of the four orthogonal neighbours holds an area; diagonals are not
        /// checked. Neighbours off the 60 by 60 grid are skipped before GetAreaKind is called, and
        /// the first hit returns. The result variable is never changed from false.
        /// </summary>
        public static bool CheckAreaNextToArea(int x, int y)
        {
            bool result = false;
            int checkX = -1;
            int checkY = -1;
            checkX = x;
            checkY = y - 1;
            if (checkX >= 0 && checkX < 60 && checkY >= 0 && checkY < 60 && GetAreaKind(checkX, checkY) != -1)
            {
                return true;
            }
            checkX = x;
            checkY = y + 1;
            if (checkX >= 0 && checkX < 60 && checkY >= 0 && checkY < 60 && GetAreaKind(checkX, checkY) != -1)
            {
                return true;
            }
            checkX = x - 1;
            checkY = y;
            if (checkX >= 0 && checkX < 60 && checkY >= 0 && checkY < 60 && GetAreaKind(checkX, checkY) != -1)
            {
                return true;
            }
            checkX = x + 1;
            checkY = y;
            if (checkX >= 0 && checkX < 60 && checkY >= 0 && checkY < 60 && GetAreaKind(checkX, checkY) != -1)
            {
                return true;
            }
            return result;
        }

        /// <summary>
        /// Shows the effect of placing chip c. When c's aroundEffMass_ is nonzero, each distinct
        /// chip within that many cells of c's footprint gets speech bubbles and a parameter-up
        /// effect for c's around-effect. c itself always gets four effects for its own sport, fun,
        /// nature and comfort values. effectCount counts the affected neighbours and is passed to
        /// each effect call.
        /// </summary>
        public void CheckChipAffect(data.Chip c)
        {
            int mass = c.aroundEffMass_;
            int effectCount = 0;
            int particleX = 0;
            int particleY = 0;
            int chipW = 0;
            int chipH = 0;
            int particleHMax = 0;
            if (mass != 0)
            {
                int chipX = (int)c.x_;
                int chipY = (int)c.y_;
                int sizeW = c.GetSizeW();
                int sizeH = c.GetSizeH();
                // The footprint extends right from x_ and up from y_. So for c at (10,10) with
                // width 2, height 3 and mass 1, the scanned box is x 9..12 and y 7..11.
                int left = chipX - mass;
                int right = chipX + (sizeW - 1) + mass;
                int top = chipY - (sizeH - 1) - mass;
                int bottom = chipY + mass;
                // Holds up to 20 distinct product ids, with -1 marking a free slot. Once all 20
                // slots are used, further ids find no free slot and are dropped.
                int[] affectedIds = new int[20];
                int k;
                for (k = 0; k < affectedIds.Length; k++)
                {
                    affectedIds[k] = -1;
                }
                int foundCount = 0;
                for (int i = left; i <= right; i++)
                {
                    for (int j = top; j <= bottom; j++)
                    {
                        if (i >= 0 && i < 60)
                        {
                            if (j >= 0 && j < 60)
                            {
                                data.Chip posChip = GameForm.GetPosChip(i, j);
                                if (posChip != null)
                                {
                                    // Only the cell at (chipX, chipY) is skipped here.
                                    if (i != chipX || j != chipY)
                                    {
                                        // The chip picked up for replacement is left out.
                                        if (posChip.productId_ != GameForm.replaceChipPID_)
                                        {
                                            bool isNew = true;
                                            // A linear check against the ids already collected, so
                                            // a neighbour covering several cells is counted once.
                                            for (int l = 0; l < affectedIds.Length; l++)
                                            {
                                                if (affectedIds[l] == posChip.productId_)
                                                {
                                                    isNew = false;
                                                    break;
                                                }
                                            }
                                            if (isNew)
                                            {
                                                for (int m = 0; m < affectedIds.Length; m++)
                                                {
                                                    if (affectedIds[m] == -1)
                                                    {
                                                        affectedIds[m] = posChip.productId_;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                for (int n = 0; n < affectedIds.Length; n++)
                {
                    int productId = affectedIds[n];
                    if (productId != -1)
                    {
                        // The first chip in allChips_ with that id supplies the position. Its slot
                        // is then reset to -1 and the search stops.
                        for (int chipIndex = 0; chipIndex < GameForm.allChips_.Size(); chipIndex++)
                        {
                            data.Chip chip = GameForm.allChips_.ElementAt(chipIndex);
                            if (chip.productId_ == productId)
                            {
                                particleX = chip.GetQuaX();
                                chipW = chip.GetSizeW();
                                chipH = chip.GetSizeH();
                                // The particle position comes from the chip's screen anchor: x
                                // shifts 7 per unit of width minus height, and y rises 7 per unit
                                // of the larger side. Example: width 2 and height 1 give x = QuaX
                                // + 7 and y = QuaY + 11 - 14 = QuaY - 3.
                                particleX += (chip.GetSizeW() - chip.GetSizeH()) * 7;
                                particleHMax = chip.GetSizeW();
                                if (chip.GetSizeH() > particleHMax)
                                {
                                    particleHMax = chip.GetSizeH();
                                }
                                particleY = chip.GetQuaY() + 11 - particleHMax * 7;
                                int img_Y = c.aroundEffKind_;
                                // Scales a percent value to a fraction; for example, 150 becomes
                                // 1.5.
                                float effVal = c.aroundEffVal_ / 100f;
                                // Only around-effect kinds 0 to 3 show effects, matching the four
                                // parameter slots used below. effectCount still advances for other
                                // kinds.
                                if (img_Y >= 0 && img_Y <= 3)
                                {
                                    this.apdat_.AddEffectUpChipParam(particleX + 8, particleY - 2, img_Y, effVal, effectCount, chip.productId_, c.productId_);
                                    // Each neighbour gets two bubbles, the second with arguments 1
                                    // and 20 instead of 0 and 0.
                                    this.apdat_.AddEffectChipFukidashi(chip.GetQuaX() - 2, chip.GetQuaY() - 10, chip, 0, 0);
                                    this.apdat_.AddEffectChipFukidashi(chip.GetQuaX() - 2, chip.GetQuaY() - 10, chip, 1, 20);
                                }
                                effectCount++;
                                affectedIds[n] = -1;
                                break;
                            }
                        }
                    }
                }
            }
            // The same placement formula is applied to c itself. These calls run even when mass is
            // 0, in which case effectCount is 0.
            particleX = c.GetQuaX();
            chipW = c.GetSizeW();
            chipH = c.GetSizeH();
            particleX += (c.GetSizeW() - c.GetSizeH()) * 7;
            particleHMax = c.GetSizeW();
            if (c.GetSizeH() > particleHMax)
            {
                particleHMax = c.GetSizeH();
            }
            particleY = c.GetQuaY() + 11 - particleHMax * 7;
            // Parameter slots 0 to 3 are sport, fun, nature and comfort, and c's product id is
            // passed in both id positions.
            this.apdat_.AddEffectUpChipParam(particleX + 8, particleY - 2, 0, c.GetParamSport_(), effectCount, c.productId_, c.productId_);
            this.apdat_.AddEffectUpChipParam(particleX + 8, particleY - 2, 1, c.GetParamFun_(), effectCount, c.productId_, c.productId_);
            this.apdat_.AddEffectUpChipParam(particleX + 8, particleY - 2, 2, c.GetParamNature_(), effectCount, c.productId_, c.productId_);
            this.apdat_.AddEffectUpChipParam(particleX + 8, particleY - 2, 3, c.GetParamComfort_(), effectCount, c.productId_, c.productId_);
        }

        /// <summary>
        /// Because &amp;&amp; short-circuits, SubHaveBlock runs only after the target, block and
        /// open-map checks pass, so no stock is spent on a placement that cannot happen.
        /// </summary>
        public void SetBlockAction()
        {
            // 持っている地形ブロックを1つ使い、開拓済みのマスの上に積む (SetChipAction と同じ順)
            if (GameForm.targetBlock_ != null && GameForm.nowSetBlock_ != null && GameForm.GetOpenMap((int)GameForm.targetBlock_.x_, (int)GameForm.targetBlock_.y_) && GameForm.SubHaveBlock(GameForm.nowSetBlock_.kind_))
            {
                // Placement uses the target's array indices, while the open-map check above read
                // its x_ and y_.
                GameForm.SetBlock(GameForm.nowSetBlock_.kind_, GameForm.targetBlock_.arrayX_, GameForm.targetBlock_.arrayY_);
                this.apdat_.AddEffectSetBlock(GameForm.targetBlock_.GetQuaX(), GameForm.targetBlock_.GetQuaY());
            }
        }

        /// <summary>
        /// Replace mode is active while replaceChipPID_ holds a product id; -1 means no chip is
        /// being replaced.
        /// </summary>
        public static bool IsReplaceNow()
        {
            if (GameForm.replaceChipPID_ != -1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Commits the current build selection, and only in build mode 2. When an area tool is
        /// active (nowSetArea_ and select_ both non-negative), mode 1 picks the chip under
        /// placeBlock_ for replacement and mode 0 removes the area there. Any other area mode lays
        /// an area unless dontSetChip_ or cantSetArea_ blocks it. Otherwise a chip selection is
        /// checked with CheckChipSet at targetBlockTemp_ and then placed.
        /// </summary>
        public void SetNowSetChip()
        {
            if (GameForm.buildSelect_ == 2)
            {
                if (GameForm.nowSetArea_ >= 0 && GameForm.select_ >= 0)
                {
                    // Replacement starts only when no drag is in progress and invalidReplace_ is
                    // -1.
                    if (GameForm.nowSetArea_ == 1 && !GameForm.nowDrag_ && GameForm.invalidReplace_ == -1)
                    {
                        if (GameForm.placeBlock_ != null)
                        {
                            int x = (int)GameForm.placeBlock_.x_;
                            int y = (int)GameForm.placeBlock_.y_;
                            if (GameForm.GetOpenMap(x, y))
                            {
                                data.Chip posChip = GameForm.GetPosChip(x, y);
                                if (posChip != null)
                                {
                                    // Default chips and chips with setFirst_ cannot be replaced;
                                    // each refusal shows its own talk message (10520 and 10521)
                                    // instead.
                                    if (!posChip.IsDefaultChip() && !posChip.setFirst_)
                                    {
                                        // Switches into replace mode: the chip's id, direction,
                                        // kind and tab become the current selection. Setting
                                        // nowSetArea_ to -1 sends the next call down the chip
                                        // branch instead of the area branch.
                                        GameForm.replaceChipPID_ = posChip.productId_;
                                        GameForm.replaceChipDir_ = posChip.dir_;
                                        GameForm.select_ = posChip.kind_;
                                        GameForm.nowSetArea_ = -1;
                                        GameForm.buildSelect_ = 2;
                                        GameForm.tabChipSelect_ = posChip.type_;
                                        this.GotoSetChip(true);
                                        // targetBlockRectTemp_ is cleared and then set over the
                                        // chip's footprint. Example: a chip at (4,6) with width 2
                                        // and height 3 marks x 4..5 and y 4..6.
                                        for (int i = 0; i < 60; i++)
                                        {
                                            for (int j = 0; j < 60; j++)
                                            {
                                                GameForm.targetBlockRectTemp_[i][j] = false;
                                            }
                                        }
                                        for (int k = (int)posChip.x_; k < (int)posChip.x_ + posChip.GetSizeW(); k++)
                                        {
                                            for (int l = (int)posChip.y_ - posChip.GetSizeH() + 1; l < (int)posChip.y_ + 1; l++)
                                            {
                                                GameForm.targetBlockRectTemp_[k][l] = true;
                                            }
                                        }
                                    }
                                    else if (posChip.IsDefaultChip())
                                    {
                                        GameForm.MakeTalkForm2(10520);
                                    }
                                    else if (posChip.setFirst_)
                                    {
                                        GameForm.MakeTalkForm2(10521);
                                    }
                                }
                            }
                        }
                    }
                    else if (GameForm.nowSetArea_ == 0 && GameForm.placeBlock_ != null)
                    {
                        if (!this.dontSetChip_)
                        {
                            this.RemoveAreaAction((int)GameForm.placeBlock_.x_, (int)GameForm.placeBlock_.y_);
                        }
                    }
                    else if (!this.dontSetChip_ && GameForm.cantSetArea_ == -1)
                    {
                        this.SetAreaAction();
                    }
                }
                else if (GameForm.targetBlockTemp_ != null && GameForm.nowSetChip_ != null && GameForm.select_ >= 0)
                {
                    // A failed CheckChipSet still resets the temporary position to -1 before
                    // returning, just as the success path does.
                    if (!GameForm.CheckChipSet(GameForm.nowSetChip_, GameForm.targetBlockTemp_))
                    {
                        GameForm.tempBlock_x_temp = -1;
                        GameForm.tempBlock_y_temp = -1;
                        return;
                    }
                    // The direction is read from the old nowSetChip_ before that chip is replaced,
                    // so the current rotation carries over.
                    int dir = GameForm.nowSetChip_.dir_;
                    if (GameForm.select_ >= 0)
                    {
                        // The chip is rebuilt from select_ at targetBlockTemp_'s array indices,
                        // and SetSize runs after the direction is set.
                        GameForm.nowSetChip_ = new data.Chip(GameForm.select_, (double)GameForm.targetBlockTemp_.arrayX_, (double)GameForm.targetBlockTemp_.arrayY_);
                        GameForm.nowSetChip_.dir_ = dir;
                        GameForm.nowSetChip_.SetSize();
                        if (!this.dontSetChip_)
                        {
                            this.SetChipAction();
                        }
                    }
                    GameForm.tempBlock_x_temp = -1;
                    GameForm.tempBlock_y_temp = -1;
                }
            }
        }

        /// <summary>
        /// Moves the chip preview to targetBlock_ without placing it. Cursor movement is enabled
        /// only while the camera is repositioned, then turned off again. The new chip takes its
        /// kind from select_ and does not copy the previous dir_.
        /// </summary>
        public void SetNowSetChipOnlySetPos()
        {
            GameForm.enableCursorMove_ = true;
            this.SetCameraPosition((int)GameForm.camX_, (int)GameForm.camY_);
            if (GameForm.buildSelect_ == 2)
            {
                if (GameForm.targetBlock_ != null && GameForm.nowSetChip_ != null && GameForm.select_ >= 0 && GameForm.select_ >= 0)
                {
                    GameForm.nowSetChip_ = new data.Chip(GameForm.select_, (double)GameForm.targetBlock_.arrayX_, (double)GameForm.targetBlock_.arrayY_);
                    GameForm.nowSetChip_.SetSize();
                }
            }
            GameForm.enableCursorMove_ = false;
        }

        /// <summary>
        /// Builds a fresh preview block of kind select_ at targetBlock_'s array indices, but only
        /// when a preview block already exists.
        /// </summary>
        public void SetNowSetBlockOnlySetPos()
        {
            GameForm.enableCursorMove_ = true;
            this.SetCameraPosition((int)GameForm.camX_, (int)GameForm.camY_);
            if (GameForm.nowSetBlock_ != null)
            {
                if (GameForm.select_ >= 0 && GameForm.select_ >= 0)
                {
                    GameForm.nowSetBlock_ = new data.Block();
                    GameForm.nowSetBlock_.kind_ = GameForm.select_;
                    GameForm.nowSetBlock_.x_ = GameForm.targetBlock_.arrayX_;
                    GameForm.nowSetBlock_.y_ = GameForm.targetBlock_.arrayY_;
                }
            }
            GameForm.enableCursorMove_ = false;
        }

        /// <summary>
        /// Handles a tap in build mode 0. It hit-tests the tap and makes the touched block the
        /// target. It breaks the chip there only when the tap began and ended on that chip and
        /// enough dig points remain.
        /// </summary>
        public void BreakTargetChip(int touch_X, int touch_Y)
        {
            // dontBreakTargetChip_ suppresses exactly one call and is cleared as it is used.
            if (GameForm.dontBreakTargetChip_)
            {
                GameForm.dontBreakTargetChip_ = false;
                return;
            }
            if (GameForm.buildSelect_ != 0)
            {
                return;
            }
            // Only the first block in the hit list is used, and an empty list ends the call.
            GameForm.touchBlockList_ = this.GetBlock(touch_X, touch_Y, 0, 0, 0);
            if (GameForm.touchBlockList_.Size() == 0)
            {
                return;
            }
            data.Block block = GameForm.touchBlockList_.ElementAt(0);
            data.Chip posChip = GameForm.GetPosChip((int)block.x_, (int)block.y_);
            // The target moves to the tapped block only when no drag or rectangle touch is in
            // progress.
            if (!GameForm.nowDrag_ && !GameForm.nowTouchRect_)
            {
                this.SetPlaceBlock(block);
                GameForm.targetBlock_ = block;
            }
            if (posChip != null)
            {
                // With a chip under the tap, both recorded touch ids must equal its product id, so
                // a press and release on different chips breaks nothing.
                if (GameForm.touchChipProductId_1_ != GameForm.touchChipProductId_2_)
                {
                    return;
                }
                if (GameForm.touchChipProductId_1_ != posChip.productId_)
                {
                    return;
                }
                if (GameForm.touchChipProductId_2_ != posChip.productId_)
                {
                    return;
                }
            }
            if (GameForm.touchChip_ != null && GameForm.buildSelect_ == 0)
            {
                // The dig cost is the chip's own cost when a chip is present. With no chip, it is
                // int.MaxValue when IsKaitakuOK rejects the target cell and stays 0 when it
                // accepts. The block-table cost applies only when targetBlock_ is null and
                // touchChip_ lies on unopened map.
                int digCost = 0;
                if (posChip != null)
                {
                    digCost = posChip.digCost_;
                }
                else if (GameForm.targetBlock_ != null)
                {
                    if (!this.IsKaitakuOK((int)GameForm.targetBlock_.x_, (int)GameForm.targetBlock_.y_))
                    {
                        digCost = int.MaxValue;
                    }
                }
                else if (GameForm.touchChip_ != null && !GameForm.GetOpenMap((int)GameForm.touchChip_.x_, (int)GameForm.touchChip_.y_))
                {
                    data.Block blockPos = GameForm.GetBlockPos((int)GameForm.touchChip_.x_, (int)GameForm.touchChip_.y_);
                    digCost = main.AppData.blockData_[blockPos.kind_].digCost_;
                }
                // Breaking requires touchChip_ to be the same instance as the chip under the tap,
                // not just a chip with the same id.
                if (posChip != null && (object)GameForm.touchChip_ == (object)posChip)
                {
                    if (GameForm.SubDigPoint(digCost))
                    {
                        if (posChip.IsShowEnableInfo())
                        {
                            // Every reference to the chip and the target is cleared before
                            // RemoveChip. The path map is then queued for update from the removed
                            // chip.
                            GameForm.touchChip_ = null;
                            GameForm.targetChip_ = null;
                            GameForm.targetChipTemp_ = null;
                            GameForm.RemoveChip(posChip);
                            block = null;
                            GameForm.targetBlock_ = null;
                            GameForm.targetBlockTemp_ = null;
                            this.changePaintModeRect_ = false;
                            GameForm.AddUpdateDijkstraMapList(posChip);
                        }
                    }
                }
            }
            // Reached by every call that gets past the early returns, whether or not anything was
            // broken.
            GameForm.reservBreakBlock_ = null;
        }

        /// <summary>
        /// Overload that passes nowImprove as false.
        /// </summary>
        public static int GetTouchListSelect(int type, int x, int y)
        {
            return GameForm.GetTouchListSelect(type, x, y, false);
        }

        /// <summary>
        /// Maps a tap to an entry of the two-row bottom list. Type 1 returns a held block kind, type 2
        /// a chip kind, type 3 an item kind, and type 4 either a road index plus 10000 or an area
        /// kind. Any other type returns -1.
        /// </summary>
        public static int GetTouchListSelect(int type, int x, int y, bool nowImprove)
        {
            int result = -1;
            // Cells are 60 wide and 63 tall in two rows, filled column by column, so index i sits
            // in column i/2 and row i%2. Example: index 5 is column 2, row 1, so cellX = 120 -
            // makeInfoScroll_ and cellY = listTop + 63.
            int mCELL_Y = 63;
            int mCELL_X = 60;
            // The list's top edge follows the screen height, the bottom raise and the extra
            // offset.
            int listTop = GameForm.height_ - GameForm.BUILD_BOTTOM_LIST_HEIGHT + GameForm.GetBottomRaise() - GameForm.SAVE_DATA_EX_16;
            if (type != 1)
            {
                if (type == 2)
                {
                    int cellIndex = 0;
                    // Both tabs walk chipOrder the same way. Only kinds that have nowInfoChipList_
                    // set and are discovered take a cell, and only those advance cellIndex.
                    if (GameForm.tabChipSelect_ == 1)
                    {
                        for (int i = 0; i < data.Chip.KIND_CHIP_ALL; i++)
                        {
                            int chipKind = GameForm.chipOrder[i];
                            if (!SubForm.nowInfoChipList_[chipKind])
                            {
                                continue;
                            }
                            if (GameForm.GetDiscoverChip(chipKind))
                            {
                                int cellX = mCELL_X * (cellIndex / 2) - GameForm.makeInfoScroll_;
                                int cellY = mCELL_Y * (cellIndex % 2) + listTop;
                                cellIndex++;
                                // Columns outside -60..240 are not hit-tested but still use up an
                                // index. The bounds are inclusive, so a tap exactly on a shared
                                // border returns the earlier cell.
                                if (cellX >= -60 && cellX <= 240)
                                {
                                    if (x >= cellX && x <= cellX + mCELL_X && y >= cellY && y <= cellY + mCELL_Y)
                                    {
                                        return chipKind;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0; j < data.Chip.KIND_CHIP_ALL; j++)
                        {
                            int chipKind = GameForm.chipOrder[j];
                            if (!SubForm.nowInfoChipList_[chipKind])
                            {
                                continue;
                            }
                            if (GameForm.GetDiscoverChip(chipKind))
                            {
                                int cellX = mCELL_X * (cellIndex / 2) - GameForm.makeInfoScroll_;
                                int cellY = mCELL_Y * (cellIndex % 2) + listTop;
                                cellIndex++;
                                if (cellX >= -60 && cellX <= 240)
                                {
                                    if (x >= cellX && x <= cellX + mCELL_X && y >= cellY && y <= cellY + mCELL_Y)
                                    {
                                        return chipKind;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (type == 3)
                {
                    int cellIndex = 0;
                    for (int k = 0; k < data.Item.ITEM_ALL; k++)
                    {
                        // Only held items that are not ignored take cells.
                        if (!data.Item.CheckIgnoreItem(k) && GameForm.haveItemAll_[k] > 0)
                        {
                            int cellX = mCELL_X * (cellIndex / 2) - GameForm.makeInfoScroll_;
                            int cellY = mCELL_Y * (cellIndex % 2) + listTop;
                            cellIndex++;
                            if (cellX >= -60 && cellX <= 240)
                            {
                                if (x >= cellX && x <= cellX + mCELL_X && y >= cellY && y <= cellY + mCELL_Y)
                                {
                                    return k;
                                }
                            }
                        }
                    }
                }
                else if (type == 4)
                {
                    int cellIndex = 0;
                    // Roads fill the first cells and are returned with 10000 added. Discovered
                    // areas continue from the same cellIndex, so they follow the roads in the
                    // list.
                    for (int l = 0; l < GameForm.GetAvailRoadAmount(); l++)
                    {
                        int cellX = mCELL_X * (cellIndex / 2) - GameForm.makeInfoScroll_;
                        int cellY = mCELL_Y * (cellIndex % 2) + listTop;
                        cellIndex++;
                        if (cellX >= -60 && cellX <= 240 && x >= cellX && x <= cellX + mCELL_X && y >= cellY && y <= cellY + mCELL_Y)
                        {
                            return l + 10000;
                        }
                    }
                    for (int m = 0; m < Assets.Scripts.data.Area.AREA_ALL; m++)
                    {
                        if (GameForm.GetDiscoverArea(m))
                        {
                            int cellX = mCELL_X * (cellIndex / 2) - GameForm.makeInfoScroll_;
                            int cellY = mCELL_Y * (cellIndex % 2) + listTop;
                            cellIndex++;
                            if (cellX >= -60 && cellX <= 240)
                            {
                                if (x >= cellX && x <= cellX + mCELL_X && y >= cellY && y <= cellY + mCELL_Y)
                                {
                                    return m;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                int cellIndex = 0;
                // Type 1 lists only the block kinds currently held.
                for (int k = 0; k < GameForm.haveBlockAll_.Length; k++)
                {
                    if (GameForm.haveBlockAll_[k] > 0)
                    {
                        int cellX = mCELL_X * (cellIndex / 2) - GameForm.makeInfoScroll_;
                        int cellY = mCELL_Y * (cellIndex % 2) + listTop;
                        cellIndex++;
                        if (cellX >= -60 && cellX <= 240 && x >= cellX && x <= cellX + mCELL_X && y >= cellY && y <= cellY + mCELL_Y)
                        {
                            return k;
                        }
                    }
                }
            }
            // Returns -1 when no cell was hit or the type is not one of the four handled.
            return result;
        }

        /// <summary>
        /// Clamps scrollValue_ into 0..tScrollMax_. The upper check runs second, so a negative
        /// tScrollMax_ wins.
        /// </summary>
        public static void AdjustScrollValue()
        {
            if (GameForm.scrollValue_ < 0)
            {
                GameForm.scrollValue_ = 0;
            }
            if (GameForm.scrollValue_ >= GameForm.tScrollMax_)
            {
                GameForm.scrollValue_ = GameForm.tScrollMax_;
            }
        }

        public static void UpdateBbsdataAll()
        {
            // Runs backwards so removals don't skip entries; each entry is updated before it is
            // asked whether to remove itself.
            for (int i = GameForm.bbsData_.Size() - 1; i >= 0; i--)
            {
                Assets.Scripts.data.BBSData bbsdata = GameForm.bbsData_.ElementAt(i);
                bbsdata.Update();
                if (bbsdata.CheckEraseMySelf())
                {
                    GameForm.bbsData_.RemoveElementAt(i);
                }
            }
        }

        /// <summary>
        /// Forwards to the bool overload with the popup enabled.
        /// </summary>
        public static void AddNewBbsData(int kind, int dataKind, int log)
        {
            GameForm.AddNewBbsData(kind, dataKind, true);
        }

        public static void AddNewBbsData(int kind, int dataKind, bool popup)
        {
            // The lifetime is 2 plus Random(4) days, in seconds; for example, 3 days gives 3 *
            // 86400 = 259200.
            int days = 2 + main.AppData.Random(4);
            int secander = days * 60 * 60 * 24;
            int order = 8;
            Assets.Scripts.data.BBSData bbsdata = new Assets.Scripts.data.BBSData(false, kind, secander, order, false, dataKind);
            // Kinds 0 and 1 are flagged new and can show the request-added popup; other kinds are
            // added without either.
            if (kind == 1 || kind == 0)
            {
                bbsdata.newFlag_ = true;
                if (popup)
                {
                    main.AppData.GetInstance().AddPopup("依頼が追加されました", 70, 4);
                }
            }
            GameForm.bbsData_.AddElement(bbsdata);
        }

        /// <summary>
        /// Adds one to the item count and unlocks a dig tool: item ids 0 to 3 enable tools 1 to 4,
        /// and other ids only add to the count.
        /// </summary>
        public static void AddNewCompItem(int compItemId)
        {
            GameForm.haveCompItemAll_[compItemId]++;
            if (compItemId == 0)
            {
                GameForm.SetEnableDigTool(1);
            }
            if (compItemId == 1)
            {
                GameForm.SetEnableDigTool(2);
            }
            if (compItemId == 2)
            {
                GameForm.SetEnableDigTool(3);
            }
            if (compItemId == 3)
            {
                GameForm.SetEnableDigTool(4);
            }
        }

        /// <summary>
        /// Collects the held item indices into the front of kinds, then picks one with
        /// Random(count). Example: holdings {0, 2, 0, 5} give kinds {1, 3} and count 2.
        /// </summary>
        public static int GetHaveAnyItemKind()
        {
            int result = 0;
            int[] kinds = new int[GameForm.haveItemAll_.Length];
            int count = 0;
            for (int i = 0; i < GameForm.haveItemAll_.Length; i++)
            {
                if (GameForm.haveItemAll_[i] > 0)
                {
                    kinds[count] = i;
                    count++;
                }
            }
            result = kinds[main.AppData.Random(count)];
            return result;
        }

        /// <summary>
        /// The same pick over the whole item table, limited to entries whose rare_ equals rare.
        /// </summary>
        public static int GetAnyItemRareKind(int rare)
        {
            int result = 0;
            int[] kinds = new int[main.AppData.itemData_.Length];
            int count = 0;
            for (int i = 0; i < main.AppData.itemData_.Length; i++)
            {
                if (main.AppData.itemData_[i].rare_ == rare)
                {
                    kinds[count] = i;
                    count++;
                }
            }
            result = kinds[main.AppData.Random(count)];
            return result;
        }

        /// <summary>
        /// Same pick as GetHaveAnyItemKind, applied to held blocks.
        /// </summary>
        public static int GetHaveAnyBlockKind()
        {
            int result = 0;
            int[] kinds = new int[GameForm.haveBlockAll_.Length];
            int count = 0;
            for (int i = 0; i < GameForm.haveBlockAll_.Length; i++)
            {
                if (GameForm.haveBlockAll_[i] > 0)
                {
                    kinds[count] = i;
                    count++;
                }
            }
            result = kinds[main.AppData.Random(count)];
            return result;
        }

        /// <summary>
        /// Only blocks with a positive dig cost and the given rarity are candidates.
        /// </summary>
        public static int GetAnyBlockRareKind(int rare)
        {
            int result = 0;
            int[] kinds = new int[main.AppData.blockData_.Length];
            int count = 0;
            for (int i = 0; i < main.AppData.blockData_.Length; i++)
            {
                if (main.AppData.blockData_[i].digCost_ > 0)
                {
                    if (main.AppData.blockData_[i].rare_ == rare)
                    {
                        kinds[count] = i;
                        count++;
                    }
                }
            }
            result = kinds[main.AppData.Random(count)];
            return result;
        }

        /// <summary>
        /// DrawNowScale runs before the drawParkStatus_ check, so the scale is drawn even when the
        /// status lines are off.
        /// </summary>
        public void DrawParkStatus(bririlin.unity.ui.Graphics g, int x, int y)
        {
            g.BeginGLRender(true);
            DrawNowScale(g);
            if (!GameForm.drawParkStatus_)
            {
                return;
            }
            int lineHeight = 20;
            g.DrawString("自然 " + GetAllBlockNatureSum(), x, y + lineHeight * 0);
            g.DrawString("快適 " + GetAllBlockComfortSum(), x, y + lineHeight * 1);
            g.DrawString("娯楽 " + GetAllBlockFunSum(), x, y + lineHeight * 2);
            g.DrawString("運動 " + GetAllBlockSportSum(), x, y + lineHeight * 3);
            g.EndGLRender(false);
        }

        /// <summary>
        /// Counts the rows of listChipAll_ whose first entry is positive.
        /// </summary>
        public static int GetInfoEnableChipAmount()
        {
            int count = 0;
            for (int i = 0; i < GameForm.listChipAll_.Length; i++)
            {
                if (GameForm.listChipAll_[i][0] > 0)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Charges upkeep. Each enabled chip's maintenance is taken from money and added to
        /// yearUpkeep_ and the chip's running cost total, and is also passed to SubBenefit. Yearly
        /// income is then reduced by GetUpkeepAll's total, and a popup shows that total.
        /// </summary>
        public void SubAllMaintCost()
        {
            GameForm.CulcUpkeepAll();
            int upkeepAll = GameForm.GetUpkeepAll();
            for (int i = 0; i < GameForm.allChips_.Size(); i++)
            {
                data.Chip chip = GameForm.allChips_.ElementAt(i);
                if (chip.CheckEnable())
                {
                    int maintCost = chip.GetMaintCost();
                    GameForm.yearUpkeep_ += maintCost;
                    AppData appData = AppData.GetInstance();
                    // Money is held as SecureLong, so it is converted to long for the subtraction
                    // and then cast back.
                    appData.secureMoney_ = (SecureLong)((long)appData.secureMoney_ - maintCost);
                    chip.mCostTotal_ += maintCost;
                    chip.SubBenefit(maintCost);
                }
            }
            GameForm.SubYearIncome(upkeepAll);
            string text = StringUtil.Replace(MyFormBase.LT("維持費 <co=FF2222><0>Ｇ</co>が引かれました"), main.AppData.CommaSeparate(upkeepAll));
            this.apdat_.AddPopup(text, 90, 2);
        }

        public static int GetChipKindAmount(int kind)
        {
            int count = 0;
            for (int i = 0; i < GameForm.allChips_.Size(); i++)
            {
                if (GameForm.allChips_.ElementAt(i).kind_ == kind)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Returns the position of the human with that id in the list, not the id itself; -1 when
        /// none matches.
        /// </summary>
        public static int GetHumanBaseDataId(int id)
        {
            for (int i = 0; i < GameForm.allHumansBaseData_.Size(); i++)
            {
                if (GameForm.allHumansBaseData_.ElementAt(i).id_ == id)
                {
                    return i;
                }
            }
            return -1;
        }

        public static game.Human GetHumanBaseData(int id)
        {
            int humanBaseDataId = GameForm.GetHumanBaseDataId(id);
            if (humanBaseDataId == -1)
            {
                return null;
            }
            return GameForm.allHumansBaseData_.ElementAt(humanBaseDataId);
        }

        /// <summary>
        /// Parses one tab-separated spot row of nine columns: key, name, three spot values and four
        /// effect values. spotAll_, spotEffAll_ and spotNameAll_ grow in step, so a spot's index in
        /// all three is its row order, which GetSpotName relies on.
        /// </summary>
        public static void LoadSpot(string src)
        {
            int index = 0;
            string[] columns = StringUtil.Split(src, "\t");
            int key = JInteger.ParseInt(columns[index++]);
            string value = columns[index++];
            int a = JInteger.ParseInt(columns[index++]);
            int b = JInteger.ParseInt(columns[index++]);
            int c = JInteger.ParseInt(columns[index++]);
            GameForm.SetTempSpot(a, b, c);
            int a2 = JInteger.ParseInt(columns[index++]);
            int b2 = JInteger.ParseInt(columns[index++]);
            int c2 = JInteger.ParseInt(columns[index++]);
            int d = JInteger.ParseInt(columns[index++]);
            GameForm.SetSpotEff(a2, b2, c2, d);
            GameForm.spotNameAll_.AddElement(value);
        }

        public static void SetTempSpot(int a, int b, int c)
        {
            int[] element = new int[]
            {
                a,
                b,
                c
            };
            GameForm.spotAll_.AddElement(element);
        }

        public static void SetSpotEff(int a, int b, int c, int d)
        {
            int[] element = new int[]
            {
                a,
                b,
                c,
                d
            };
            GameForm.spotEffAll_.AddElement(element);
        }

        /// <summary>
        /// The index is the load order from LoadSpot.
        /// </summary>
        public static string GetSpotName(int kind)
        {
            return GameForm.spotNameAll_.ElementAt(kind);
        }

        /// <summary>
        /// Drains spotOccurChipList_ from the end, playing the appear and set effects for each
        /// chip. showTalk14_ is set to 40 only while ExEventFlag_[1] is false, and flag 10001 is
        /// set for every chip drained.
        /// </summary>
        public void OccurSpot()
        {
            for (int i = GameForm.spotOccurChipList_.Size() - 1; i >= 0; i--)
            {
                data.Chip chip = GameForm.spotOccurChipList_.ElementAt(i);
                this.apdat_.AddEffectOccurSpot(chip.GetQuaX() - 2, chip.GetQuaY() - 10, chip);
                this.apdat_.AddEffectSetChip(chip.GetQuaX(), chip.GetQuaY(), chip);
                GameForm.spotOccurChipList_.RemoveElementAt(i);
                if (!GameForm.ExEventFlag_[1])
                {
                    GameForm.showTalk14_ = 40;
                }
                GameForm.SetExEventFlagTrue(10001);
            }
        }

        public static void AddSpotOccurChip(data.Chip c)
        {
            GameForm.spotOccurChipList_.AddElement(c);
        }

        /// <summary>
        /// Starts an 80-tick banner; &lt;0&gt; in the localized template is replaced with the spot
        /// name.
        /// </summary>
        public static void SetSpotInfo(int kind)
        {
            GameForm.showSpotInfoTime_ = 80;
            string text = StringUtil.Replace(MyFormBase.LT("<co=0044FF><0>ｽﾎﾟｯﾄ</co>が誕生しました"), GameForm.GetSpotName(kind));
            GameForm.showSpotInfoName_ = text;
        }

        /// <summary>
        /// Counts down by one per call and stops at 0.
        /// </summary>
        public static void UpdateSpotInfo()
        {
            if (GameForm.showSpotInfoTime_ > 0)
            {
                GameForm.showSpotInfoTime_--;
            }
        }

        /// <summary>
        /// Draws only while the timer is positive; the panel sits 20 px below its base position of
        /// 30.
        /// </summary>
        public static void DrawSpotInfo(bririlin.unity.ui.Graphics g)
        {
            if (GameForm.showSpotInfoTime_ <= 0)
            {
                return;
            }
            int offsetY = 20;
            main.AppData.GetInstance().resCom_.DrawSeb(g, 0f, (float)(30 + offsetY), 153);
            g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
            g.DrawString2(GameForm.showSpotInfoName_, 120f, (float)(DIG_DRAW_Y + offsetY), 2);
        }

        public static int GetAllChipSpotParam(int paramKind)
        {
            int sum = 0;
            return sum;
        }

        /// <summary>
        /// Zone rows have six columns: key, name, two zone values and two effect values. They are
        /// appended in step like spots, so load order is the index GetZoneName uses.
        /// </summary>
        public static void LoadZone(string src)
        {
            int index = 0;
            string[] columns = StringUtil.Split(src, "\t");
            int key = JInteger.ParseInt(columns[index++]);
            string value = columns[index++];
            int a = JInteger.ParseInt(columns[index++]);
            int b = JInteger.ParseInt(columns[index++]);
            GameForm.SetTempZone(a, b);
            int a2 = JInteger.ParseInt(columns[index++]);
            int b2 = JInteger.ParseInt(columns[index++]);
            GameForm.SetZoneEff(a2, b2);
            GameForm.zoneNameAll_.AddElement(value);
        }

        public static void SetTempZone(int a, int b)
        {
            int[] element = new int[]
            {
                a,
                b
            };
            GameForm.zoneAll_.AddElement(element);
        }

        public static void SetZoneEff(int a, int b)
        {
            int[] element = new int[]
            {
                a,
                b
            };
            GameForm.zoneEffAll_.AddElement(element);
        }

        public static string GetZoneName(int kind)
        {
            return GameForm.zoneNameAll_.ElementAt(kind);
        }

        /// <summary>
        /// Same drain as OccurSpot, but with zone effects and no event flags.
        /// </summary>
        public void OccurZone()
        {
            for (int i = GameForm.zoneOccurBlockList_.Size() - 1; i >= 0; i--)
            {
                data.Block block = GameForm.zoneOccurBlockList_.ElementAt(i);
                this.apdat_.AddEffectOccurZone(block.GetQuaX() - 2, block.GetQuaY() - 10);
                this.apdat_.AddEffectSetBlock(block.GetQuaX(), block.GetQuaY());
                GameForm.zoneOccurBlockList_.RemoveElementAt(i);
            }
        }

        public static void AddZoneOccurBlock(data.Block b)
        {
            GameForm.zoneOccurBlockList_.AddElement(b);
        }

        /// <summary>
        /// 80-tick zone banner, with its text built by concatenation.
        /// </summary>
        public static void SetZoneInfo(int kind)
        {
            GameForm.showZoneInfoTime_ = 80;
            GameForm.showZoneInfoName_ = "<co=0044FF>" + GameForm.GetZoneName(kind) + "ｿﾞｰﾝ</co>が誕生しました";
        }

        public static void UpdateZoneInfo()
        {
            if (GameForm.showZoneInfoTime_ > 0)
            {
                GameForm.showZoneInfoTime_--;
            }
        }

        public static void DrawZoneInfo(bririlin.unity.ui.Graphics g)
        {
            if (GameForm.showZoneInfoTime_ <= 0)
            {
                return;
            }
            int offsetY = 20;
            main.AppData.GetInstance().resCom_.DrawSeb(g, 0f, (float)(30 + offsetY), 153);
            g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
            g.DrawString2(GameForm.showZoneInfoName_, 120f, (float)(DIG_DRAW_Y + offsetY), 2);
        }

        public static int GetAllBlockZoneParam(int paramKind)
        {
            int sum = 0;
            return sum;
        }

        /// <summary>
        /// Stores each name row as {key, name, param1, param2} in an object array, so the ints are
        /// boxed and readers must cast them.
        /// </summary>
        public static void LoadNameData(string src)
        {
            int index = 0;
            string[] columns = StringUtil.Split(src, "\t");
            int key = JInteger.ParseInt(columns[index++]);
            string value = columns[index++];
            int param1 = JInteger.ParseInt(columns[index++]);
            int param2 = JInteger.ParseInt(columns[index++]);
            object[] element = new object[]
            {
                key,
                value,
                param1,
                param2
            };
            GameForm.nameData_.AddElement(element);
        }

        /// <summary>
        /// True when every listed chip kind is held at least once. Entries of -99 are skipped, and
        /// an empty array returns true.
        /// </summary>
        public static bool CheckConstEnable(int[] spotData)
        {
            for (int i = 0; i < spotData.Length; i++)
            {
                int chipKind = spotData[i];
                if (chipKind == -99)
                {
                    continue;
                }
                if (GameForm.haveChipAll_[chipKind] <= 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Counts the true entries in spotZukan_.
        /// </summary>
        public static int GetEnableSpotZukanAmount()
        {
            int count = 0;
            for (int i = 0; i < GameForm.spotZukan_.Length; i++)
            {
                if (GameForm.spotZukan_[i])
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Logs the id, then sets the flag; passing val as false clears it.
        /// </summary>
        public static void SetSpotZukan(int id, bool val)
        {
            bririlin.unity.util.Log.Print("SetSpotZukan 発見ID : " + id);
            GameForm.spotZukan_[id] = val;
        }
    }
}
