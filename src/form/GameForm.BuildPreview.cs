/*
 * Handles the build screen's map work: it draws the time-of-day sky, keeps a 60×60 grid of tiles
 * where a chip may still be placed, checks whether a chip fits at its spot, and previews the chip
 * and its footprint before placing. The build menu reads the preview result through
 * cantSelectCursor_, setChipFrame_ and the shared selection fields (nowSetChip_, targetBlock_,
 * select_, tempChipDir_), then runs the place or area action. Chip footprints start at the chip's
 * x and y, run w tiles toward larger x and h tiles toward smaller y, and skip tiles outside 0..59.
 * Fence, rectangle-select and dig helpers read the same static allBlock_ and depthMap_ arrays,
 * where depthMap_[x][y] indexes the top block of a column.
 */
namespace form {
    using bririlin.unity.ui;
    using bririlin.unity.util;
    using Assets.Scripts.data;
    using BinaryReader = System.IO.BinaryReader;
    using Random = UnityEngine.Random;
    using Thread = System.Threading.Thread;
    public partial class GameForm:MyFormBase {
        /// <summary>
        /// Blends three sky strips (sprites drawn at x 0, 80 and 160) over a flat fill, from a time
        /// value that the 14時 comment on 50400 = 14×3600 shows is in seconds. Image expansion is
        /// set to 0 for this pass and set back to 0.2 at the end, so other drawing keeps its usual
        /// scale.
        /// </summary>
        public void DrawBackGround( Graphics g) {
            Graphics.SetImageExpand(0F);
            g.BeginGLRender(true);
            surface.GameView gv = surface.GameView.GetInstance();
            int time = apdat_.GetTime();
            int timeH = time / 3600;
            g.SetColor(233, 255, 254);
            g.FillRect(0, 0, 240, height_ / 2);
            g.SetColor(233, 255, 254);
            g.FillRect(0, height_ / 2, 240, height_ / 2);
            // From 14:00 the blend weight rises by 1 every 100 seconds and is capped at 255. At
            // 15:00 (54000) it is (54000−50400)/100 = 36.
            if(time >= 50400)//14時以降
             {
                int time17 = time - 50400;
                int f = time17 / 100;
                if(f > 255) {
                    f = 255;
                }

                // The two weights always add up to 255, so one weight rising makes the other fall.
                g.SetRenderMode(1,f,255 - f);
                apdat_.resCom_.DrawSeb(g, 0, 0, 252);
                apdat_.resCom_.DrawSeb(g, 80, 0, 252);
                apdat_.resCom_.DrawSeb(g, 160, 0, 252);
                g.SetRenderMode();
            }else {//6時以下
                // Before 6:00 the weight falls from 255 by 1 every 200 seconds, so at 6:00 (21600)
                // it is still 255 − 108 = 147. The floor of 0 cannot be reached inside this range.
                if(time < 6 * 3600) {
                    int t = time;
                    int s = 255 - (t / 200);
                    if(s < 0) {
                        s = 0;
                    }

                    g.SetRenderMode(1,s,255 - s);
                    apdat_.resCom_.DrawSeb(g, 0, 0, 252);
                    apdat_.resCom_.DrawSeb(g, 80, 0, 252);
                    apdat_.resCom_.DrawSeb(g, 160, 0, 252);
                    g.SetRenderMode();
                }
            }
            // Between 2:00 and 17:00 the second layer fades in by 1 every 85 seconds. It reaches
            // 255 at 7200 + 255×85 = 28875 seconds and holds there until 17:00.
            if(time > 2 * 3600 && time < 17 * 3600) {
                int t2 = time - 2 * 3600;
                int s2 = t2 / 85;
                if(s2 >= 255) {
                    s2 = 255;
                }

                if(s2 <= 0) {
                    s2 = 0;
                }

                g.SetRenderMode(1,s2,255 - s2);
                apdat_.resCom_.DrawSeb(g, 0, 0, 77);
                apdat_.resCom_.DrawSeb(g, 80, 0, 77);
                apdat_.resCom_.DrawSeb(g, 160, 0, 77);
                g.SetRenderMode();
            }
            // After 17:00 the same layer fades back out at the same rate. It reaches 0 at 61200 +
            // 21675 = 82875 seconds.
            if(time >= 17 * 3600) {
                int t3 = time - 17 * 3600;
                int s3 = 255 - t3 / 85;
                if(s3 >= 255) {
                    s3 = 255;
                }

                if(s3 <= 0) {
                    s3 = 0;
                }

                g.SetRenderMode(1,s3,255 - s3);
                apdat_.resCom_.DrawSeb(g, 0, 0, 77);
                apdat_.resCom_.DrawSeb(g, 80, 0, 77);
                apdat_.resCom_.DrawSeb(g, 160, 0, 77);
                g.SetRenderMode();
            }
            g.EndGLRender(false);
            Graphics.SetImageExpand(0.2F);
        }
        public void DrawConstMode( Graphics g) {
            if(!constNow_) {
                return;
            }
            int x = (constX_ + constY_) * 28;
            int y = (constY_ - constX_) + 14;
        }
        /// <summary>
        /// Marks every in-grid tile under the chip's footprint as taken in canSetChip_. For a chip
        /// at (10,5) with w=2 and h=3, tiles x 10–11 by y 5, 4, 3 become false.
        /// </summary>
        public static void SetCantSetChip( data.Chip c) {
            int x = (int)c.x_;
            int y = (int)c.y_;
            int w = c.GetSizeW();
            int h = c.GetSizeH();
            int depth = 0;
            for(int i = x;i < x + w;i ++) {
                for(int j = y;j > y - h;j --) {
                    if(i < 0 || i >= 60 || j < 0 || j >= 60) {
                        continue;
                    }
                    canSetChip_[i][j] = false;
                }
            }
        }
        /// <summary>
        /// Out-of-grid coordinates count as not settable, so callers can pass neighbours of edge
        /// tiles without a range check.
        /// </summary>
        public static bool GetCheckChipSetablePoint(int x, int y) {
            if(x < 0 || x >= 60 || y < 0 || y >= 60) {
                return false;
            }
            if(!canSetChip_[x][y]) {
                return false;
            }
            return true;
        }
        /// <summary>
        /// A tile that is marked occupied is still walkable when a kind-20 chip covers it. Note
        /// that this footprint test runs y downward (sy to sy-h+1), which matches the
        /// downward footprint used elsewhere.
        /// </summary>
        public static bool GetCheckHumanWalkablePoint(int x, int y) {
            // Starts from the placement grid, then lets any covering kind-20 chip override it.
            bool ret = false;
            ret = GetCheckChipSetablePoint(x, y);
            for(int i = 0;i < allChips_.Size();i ++) {
                data.Chip c = allChips_.ElementAt(i);
                int sx = (int)c.x_;
                int sy = (int)c.y_;
                int w = c.GetSizeW();
                int h = c.GetSizeH();
                if(x >= sx && x < sx + w && y <= sy && y > sy - h) {
                    if(c.kind_ == 20) {
                        return true;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Mirror of SetCantSetChip. It sets the same footprint back to true, for example when a
        /// chip is removed or moved.
        /// </summary>
        public static void SetCanSetChipTrue( data.Chip c) {
            int x = (int)c.x_;
            int y = (int)c.y_;
            int w = c.GetSizeW();
            int h = c.GetSizeH();
            int depth = 0;
            for(int i = x;i < x + w;i ++) {
                for(int j = y;j > y - h;j --) {
                    if(i < 0 || i >= 60 || j < 0 || j >= 60) {
                        continue;
                    }
                    canSetChip_[i][j] = true;
                }
            }
        }
        /// <summary>
        /// Kind-20 chips go by what lies underneath rather than by the free grid. Each in-grid tile
        /// of the footprint must hold a kind-19 chip. Every other kind needs every footprint tile
        /// still free in canSetChip_. A footprint lying fully off the grid leaves ret at true.
        /// </summary>
        public static bool GetCheckCanSetChip( data.Chip c) {
            bool ret = true;
            int x = (int)c.x_;
            int y = (int)c.y_;
            int w = c.GetSizeW();
            int h = c.GetSizeH();
            int depth = 0;
            if(c.kind_ == 20) {
                ret = true;
                for(int i = x;i < x + w;i ++) {
                    for(int j = y;j > y - h;j --) {
                        if(i < 0 || i >= 60 || j < 0 || j >= 60) {
                            continue;
                        }
                        depth = depthMap_[i][j];
                        data.Chip targetChip = GetPosChip(i, j);
                        if(targetChip == null) {
                            ret = false;
                            break;
                        }
                        if(targetChip.kind_ != 19) {
                            ret = false;
                            break;
                        }
                    }
                }
            }else {
                for(int i2 = x;i2 < x + w;i2 ++) {
                    for(int j2 = y;j2 > y - h;j2 --) {
                        if(i2 < 0 || i2 >= 60 || j2 < 0 || j2 >= 60) {
                            continue;
                        }
                        if(!canSetChip_[i2][j2]) {
                            ret = false;
                        }
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Resets all 3600 tiles to free. Chips must then be marked again through SetCantSetChip
        /// for the grid to reflect them.
        /// </summary>
        public static void InitCanSetChip() {
            for(int i = 0;i < 60;i ++) {
                for(int j = 0;j < 60;j ++) {
                    canSetChip_[i][j] = true;
                }
            }
        }
        /// <summary>
        /// Checks a chip against terrain and returns false at the first rule it breaks, after
        /// posting that rule's red message. The origin is the block b, replaced by
        /// tempBlock_x_temp/tempBlock_y_temp when those are not −1, and by nowSetChip_'s position
        /// whenever a chip is being placed. The checks per tile run in this order: site bounds,
        /// same level, block present, no water, no facility, not on ground level 5.
        /// </summary>
        public static bool CheckChipSet( data.Chip c,  data.Block b) {
            if(c == null) {
                return false;
            }
            bool ret = true;
            int depth = -1;
            int sx = (int)b.x_;
            int sy = (int)b.y_;
            if(tempBlock_x_temp != -1) {
                sx = tempBlock_x_temp;
            }
            if(tempBlock_y_temp != -1) {
                sy = tempBlock_y_temp;
            }
            if(nowSetChip_ != null) {
                sx = (int)nowSetChip_.x_;
                sy = (int)nowSetChip_.y_;
            }
            for(int i = sx;i < sx + c.GetSizeW();i ++) {
                for(int j = sy;j > sy - c.GetSizeH();j --) {
                    if(i > RESTRICT_AREA_X || j < RESTRICT_AREA_Y || j >= 55) {
                        SetReformString("敷地外には設置できません", 255, 0, 0);
                        return false;
                    }
                    // The first tile fixes the level. Any later tile at a different depthMap_
                    // level means a step under the footprint.
                    if(depth != -1 && depth != depthMap_[i][j]) {
                        SetReformString("段差がある所には設置できません", 255, 0, 0);
                        return false;
                    }
                    depth = depthMap_[i][j];
                    data.Block ub = allBlock_[i][j][depth];
                    if(ub == null) {
                        SetReformString("敷地外には設置できません", 255, 0, 0);
                        return false;
                    }
                    if(ub.waterAmount_ > 0) {
                        SetReformString("水の上には設置できません", 255, 0, 0);
                        return false;
                    }
                    // This calls the footprint-wide occupancy check, so it uses the chip's own x_
                    // and y_ rather than the sx and sy origin chosen above.
                    if(!GetCheckCanSetChip(c)) {
                        SetReformString("施設がある所には設置できません", 255, 0, 0);
                        return false;
                    }
                    if(depth == 5) {
                        SetReformString("地盤の上には置けません", 255, 0, 0);
                        return false;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Builds the placement preview for one frame. It highlights the footprint, shows the
        /// effect range and decides whether placing is allowed. The result is stored in
        /// cantSelectCursor_ and shown through a status message; game objects are queued through
        /// apdat_.InsertGameObject rather than drawn directly on g.
        /// </summary>
        public  void DrawSetChipArea( Graphics g,  data.Chip c, int camX,int camY) {
            data.Chip tmpChip = null;
            if(nowSetChip_ != null) {
                tmpChip = nowSetChip_;
            }
            // A touched chip takes priority over the chip being placed when both exist.
            if(touchChip_ != null) {
                tmpChip = touchChip_;
            }
            bool canSet = true;
            if(tmpChip == null) {
                return;
            }
            // Chips with baseFlag_ skip the selection and terrain checks and preview themselves in
            // place of the passed chip.
            if(tmpChip.baseFlag_) {
                c = tmpChip;
            }else {
                if(select_ < 0) {
                    return;
                }
                if(!showChipArea_) {
                    return;
                }
                if(c == null) {
                    return;
                }
                if(targetBlock_ == null) {
                    return;
                }
                if(!CheckChipSet(nowSetChip_, targetBlock_)) {
                    canSet = false;
                }
            }
            // Sets the chip's direction and recalculates its size before reading w and h, because
            // turning can change the footprint width and height.
            c.dir_ = tempChipDir_;
            c.SetSize();
            int sx = (int)c.x_;
            int sy = (int)c.y_;
            int w = c.GetSizeW();
            int h = c.GetSizeH();
            int depth = 0;
            // In menu mode 0 only the single origin tile is highlighted.
            if(menuMode_ == 0) {
                w = 1;
                h = 1;
            }
            for(int i = sx;i < sx + w;i ++) {
                for(int j = sy;j > sy - h;j --) {
                    if(i < 0 || i >= 60 || j < 0 || j >= 60) {
                        continue;
                    }
                    // Finds the layer index from how many of the column's 6 slots are empty. With
                    // 4 blocks present, depth = 2 and the block read is allBlock_[i][j][2]; a null
                    // there makes the spot unplaceable.
                    int emptyNum = 0;
                    int tmpNum = 0;
                    for(int k = 0;k < 6;k ++) {
                        if(allBlock_[i][j][k] != null) {
                            tmpNum ++;
                        }
                    }
                    emptyNum = 6 - tmpNum;
                    depth = emptyNum;
                    data.Block tmpb = allBlock_[i][j][depth];
                    if(tmpb == null) {
                        canSet = false;
                        break;
                    }
                    // The highlight (object 11) is drawn 11 depth units above the block so it
                    // sorts in front of the block's surface.
                    int setDepth = tmpb.CulcDepth() + AdditionalDepth(tmpb.arrayZ_);
                    if(replaceChipPID_ != -1) {
                        if(CheckInnerRestrictArea(i, j)) {
                            apdat_.InsertGameObject(11, 0, setDepth + 10 + 1, 0, 0, tmpb.GetQuaX() - camX, tmpb.GetQuaY() - camY);
                        }
                    }else {
                        if(CheckInnerRestrictArea(i, j)) {
                            apdat_.InsertGameObject(11, 0, setDepth + 10 + 1, 0, 0, tmpb.GetQuaX() - camX, tmpb.GetQuaY() - camY);
                        }
                    }
                    // Tiles on a road block placement. The break leaves only the inner y loop, but
                    // canSet stays false.
                    if(GetRoadMap(i, j) != -1) {
                        SetReformString("道の上には設置できません", 255, 0, 0);
                        canSet = false;
                        break;
                    }
                }
            }
            int loopi = -1;
            int loopj = -1;
            // The settable-map pass runs only when the tile pass left canSet true. Its message is
            // picked by priority: deep water (amount over 10) first, then play-only area, eat-only
            // area, dig area kind 14, wood chips, dig-area mode, and finally the general
            // inside-area rule.
            for(int i2 = sx;i2 < sx + w;i2 ++) {
                if(!canSet) {
                    break;
                }
                for(int j2 = sy;j2 > sy - h;j2 --) {
                    if(i2 < 0 || i2 >= 60 || j2 < 0 || j2 >= 60) {
                        continue;
                    }
                    if(!GetSettableMap(i2, j2)) {
                        int sea = GetPointWaterAmount(i2, j2);
                        if(sea > 10) {
                            SetReformString("水がある所には設置できません", 255, 0, 0);
                        }else if(setOnlyPlay_) {
                            SetReformString("遊具は専用のエリアに設置できます", 255, 0, 0);
                        }else if(setOnlyEat_) {
                            SetReformString("飲食施設は専用のエリアに設置できます", 255, 0, 0);
                        }else if(GetAreaKind(i2, j2) == 14) {
                            SetReformString("発掘エリア上には何も設置できません", 255, 0, 0);
                        }else if(c.IsWood()) {
                            SetReformString("「環境」はエリア外に設置できます", 255, 0, 0);
                        }else if(setHakkutuArea_) {
                            SetReformString("発掘エリアには設置できません", 255, 0, 0);
                        }else {
                            SetReformString("「設備」「施設」はエリア内に設置できます", 255, 0, 0);
                        }
                        canSet = false;
                        break;
                    }
                }
            }
            if(tmpChip != null) {
                bool isWidth = true;
                // Chips with aroundEffMass_ > 0 also show their effect range, which is the
                // footprint grown by that many tiles on every side. A 2×2 chip at (10,10) with
                // range 1 covers x 9..12 and y 11..8, which is 16 tiles marked with object 25.
                if(tmpChip.aroundEffMass_ > 0) {
                    if(isWidth) {
                        sx = (int)tmpChip.x_;
                        sy = (int)tmpChip.y_;
                        w = tmpChip.GetSizeW();
                        h = tmpChip.GetSizeH();
                        int roundRange = tmpChip.aroundEffMass_;
                        for(int i3 = sx - roundRange;i3 < sx + w + roundRange;i3 ++) {
                            for(int j3 = sy + roundRange;j3 > sy - h - roundRange ;j3 --) {
                                if(i3 < 0 || i3 >= 60 || j3 < 0 || j3 >= 60) {
                                    continue;
                                }
                                int emptyNum2 = 0;
                                int tmpNum2 = 0;
                                for(int k2 = 0;k2 < 6;k2 ++) {
                                    if(allBlock_[i3][j3][k2] != null) {
                                        tmpNum2 ++;
                                    }
                                }
                                emptyNum2 = 6 - tmpNum2;
                                depth = emptyNum2;
                                data.Block tmpb2 = allBlock_[i3][j3][depth];
                                if(tmpb2 == null) {
                                    canSet = false;
                                    break;
                                }
                                int setDepth2 = tmpb2.CulcDepth() + AdditionalDepth(tmpb2.arrayZ_);
                                if(CheckInnerRestrictArea(i3, j3)) {
                                    apdat_.InsertGameObject(25, 0, setDepth2 + 1, 0, 0, tmpb2.GetQuaX() - camX, tmpb2.GetQuaY() - camY);
                                }
                            }
                        }
                    }
                }
            }
            // The green confirm message appears only when every check passed. cantSelectCursor_
            // tells the menu whether the place button may act.
            if(canSet) {
                SetReformString("ここに設置しますか？", 0, 255, 0);
                cantSelectCursor_ = false;
            }else {
                cantSelectCursor_ = true;
            }
            bool isTarget = false;
            // Blinks the ghost chip: it is shown for 10 frames, then hidden for 10.
            if(frame_ / 10 % 2 == 0) {
                isTarget = true;
            }
            if(nowSetChip_ != null) {
                if(isTarget) {
                    if(buildSelect_ == 2) {
                        data.Chip chip = nowSetChip_;
                        // When none of this chip kind is left, the selection is cleared and the
                        // direction goes back to 3, which ends the preview.
                        if(haveChipAll_[chip.kind_] == 0) {
                            select_ = -1;
                            targetBlockTemp_ = null;
                            tempChipDir_ = 3;
                            readyValue_ = -1;
                        }else {
                            int setDepth3 = chip.CulcDepth();
                            setDepth3 += AdditionalDepth((int)chip.z_ - 1);
                            // A pending replace direction is used once and then cleared to −1, so
                            // later turns are not overridden.
                            if(replaceChipDir_ != -1) {
                                tempChipDir_ = replaceChipDir_;
                                replaceChipDir_ = -1;
                            }
                            chip.dir_ = tempChipDir_;
                            if(chip.y_ >= RESTRICT_AREA_Y && chip.x_ <= RESTRICT_AREA_X) {
                                int drawFrame = chip.GetDrawFrameFromDir();
                                Seb seb = apdat_.resChip_.seb[data.Chip.GetSebFromKind(chip.kind_)];
                                // The chip sprite is split into depth slices, and each one is
                                // queued as its own object 21 at its own depth. The start and
                                // length of each slice are packed into one value with
                                // BitUtil.Join. A failure is logged with the kind and frame and
                                // does not stop the frame.
                                DepthInfo[] depthInfo = seb.GetDepthInfo(drawFrame,1,0);
                                try {
                                    for(int i4 = 0;i4 < depthInfo.Length;i4 ++) {
                                        apdat_.InsertGameObject(21, chip.kind_, setDepth3 + depthInfo[i4].depth + 15, 0, chip.frame_, chip.GetQuaX() - camX, chip.GetQuaY() - camY, false, BitUtil.Join((short)depthInfo[i4].start, (short)depthInfo[i4].length));
                                    }
                                }catch(System.Exception ex) {
                                    Log.Print("chip.kind_ : " + chip.kind_ + "   drawFrame : " + drawFrame);
                                    Log.Print(ex.StackTrace);
                                }
                            }
                        }
                    }
                }
            }
            // Above the chip it shows the number still owned (object 26, at depth 999 so it sorts
            // on top). Object 34 is added when the block-completion check passes for targetBlock_.
            // Chips with haveInfinity_ get no count.
            if(nowSetChip_ != null) {
                if(buildSelect_ == 2) {
                    data.Chip nc = nowSetChip_;
                    if(haveChipAll_[nc.kind_] == 0) {
                        return;
                    }
                    if(nc.y_ < RESTRICT_AREA_Y || nc.x_ > RESTRICT_AREA_X) {
                        return;
                    }
                    if(!nc.haveInfinity_) {
                        int x = nc.GetQuaX() - camX;
                        int y = nc.GetQuaY() - camY;
                        int setFrame = haveChipAll_[nc.kind_];
                        apdat_.InsertGameObject(26, setFrame, 999f, 0, 0, x, y);
                        if(nc.blockCompShow_) {
                            if(nc.CheckBlockCompUp(targetBlock_)) {
                                apdat_.InsertGameObject(34, 0, 999f, 0, 0, x - 48, y + 18 - 60);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Draws the bottom build controls for the current buildSelect_ tab. Tab 2 with nothing
        /// selected may open the first talk. Tab 0 draws medals. Tabs 1 and 2 draw the place/remove
        /// button, run the chosen action on the frame after a press, and finish with the entrance
        /// fee.
        /// </summary>
        public  void DrawMenuBuild( Graphics g,int select) {
            if(buildSelect_ == 2 && select_ < 0) {
                if(main.AppData.CheckFlagAndExe(0)) {
                    int kind = 1;
                    Talk tk = main.AppData.GetTargetTalk(kind);
                    if(tk == null) {
                        Log.Print("◆◆◆ MakeTalkForm エラー talkKind : " + kind + " ◆◆◆");
                    }else {
                        apdat_.Push(SubForm.MakeTalkForm(-1, tk));
                    }
                }
            }else if(buildSelect_ == 0) {
                DrawMedal(g);
            }else if(buildSelect_ == 1 || buildSelect_ == 2) {
                bool canSet = true;
                if(buildSelect_ == 2 && select_ < 0) {
                    canSet = false;
                }
                if(buildSelect_ == 1 && select_ < 0) {
                    canSet = false;
                }
                if(setAreaNG_) {
                    canSet = false;
                }
                // Any missing selection or setAreaNG_ hides the button and skips the action.
                if(canSet) {
                    int dy = height_ - 34;
                    int b = 0;
                    // The button frame b is 2 on the frame where the press is handled and 1 for
                    // later frames.
                    if(setChipFrame_ == 1) {
                        b = 2;
                    }else if(setChipFrame_ > 1) {
                        b = 1;
                    }
                    if(nowSetArea_ == 0) {
                        apdat_.resCom_.DrawSeb(g, 95, dy, 129, b);

                    }else if(nowSetArea_ == 1) {
                    }else {
                        apdat_.resCom_.DrawSeb(g, 95, dy, 128, b);

                    }
                    // The touch area (id 1835009) is widened by 10 pixels on each side beyond the
                    // 50×30 button. No touch is registered while a press is being handled or in
                    // area mode 1.
                    if(setChipFrame_ == 0) {
                        if(nowSetArea_ == 1) {
                        }else {
                            int touchMargin = 10;
                            surface.GameView.AddTouch(g, 5, 95 - touchMargin, dy - touchMargin, 50 + touchMargin * 2, 30 + touchMargin * 2, 1835009);
                        }
                    }
                    // setChipFrame_ == 1 means a press is waiting. Area mode 0 removes the area at
                    // placeBlock_. Chip tabs below 4 rebuild nowSetChip_ at targetBlock_ from
                    // select_, keeping its direction, and then place it. Tab 6 places an area.
                    if(setChipFrame_ == 1) {
                        if(nowSetArea_ == 0) {
                            if(placeBlock_ != null) {
                                RemoveAreaAction((int)placeBlock_.x_, (int)placeBlock_.y_);
                            }
                        }else if(buildSelect_ == 2 && tabChipSelect_ < 4) {
                            if(targetBlock_ != null && nowSetChip_ != null && select_ >= 0) {
                                int dir = nowSetChip_.dir_;
                                if(select_ >= 0) {
                                    nowSetChip_ = new data.Chip(select_, targetBlock_.arrayX_, targetBlock_.arrayY_);
                                    nowSetChip_.dir_ = dir;
                                    nowSetChip_.SetSize();
                                    SetChipAction();
                                }
                            }
                        }else if(buildSelect_ == 2 && tabChipSelect_ == 6) {
                            SetAreaAction();
                        }
                    }
                    // Moves the press state 1 → 2 → 0 in the same call, so each press runs its
                    // action exactly once.
                    if(setChipFrame_ > 0) {
                        setChipFrame_ ++;
                    }
                    if(setChipFrame_ > 1) {
                        setChipFrame_ = 0;
                    }
                    DrawEntranceFee(g);
                }
            }
            // The menu part below runs only in menu mode 1 while no item is selected.
            if(menuMode_ != 1) {
                return;
            }
            if(select_ >= 0) {
                return;
            }
            int dx = 40 - 1;
            int dkind = -1;
            showChipArea_ = false;
            switch(select) {
              case 0:
                dkind = 0;
                SetSoftLabel(0, 1);
                break;
              case 1:
                break;
              case 2:
                // Each tutorial works the same way. If its ExEventFlag_ entry is unset, the
                // counter is set to 1, dropped to 0 right away, the talk opens and the rest of
                // this frame's menu is skipped. A counter of 0 lets drawing go on.
                if(tabChipSelect_ == 6) {
                    if(!ExEventFlag_[15]) {
                        showTalk3_ = 1;
                    }
                    SetExEventFlagTrue(10015);
                    if(showTalk3_ > 0) {
                        showTalk3_ --;
                        if(showTalk3_ == 0) {
                            MakeTalkForm2(3);
                        }
                        return;
                    }
                }
                if(tabChipSelect_ == 1) {
                    if(!ExEventFlag_[17]) {
                        showTalk4_ = 1;
                    }
                    SetExEventFlagTrue(10017);
                    if(showTalk4_ > 0) {
                        showTalk4_ --;
                        if(showTalk4_ == 0) {
                            MakeTalkForm2(4);
                        }
                        return;
                    }
                }
                if(tabChipSelect_ == 2) {
                    if(!ExEventFlag_[18]) {
                        showTalk5_ = 1;
                    }
                    SetExEventFlagTrue(10018);
                    if(showTalk5_ > 0) {
                        showTalk5_ --;
                        if(showTalk5_ == 0) {
                            MakeTalkForm2(5);
                        }
                        return;
                    }
                }
                dkind = 2;
                showChipArea_ = true;
                // The area tutorial is shown only once at least one area exists.
                if(areaAmountSum_ >= 1) {
                    if(!ExEventFlag_[16]) {
                        showTalk6_ = 1;
                    }
                    SetExEventFlagTrue(10016);
                    if(showTalk6_ > 0) {
                        showTalk6_ --;
                        if(showTalk6_ == 0) {
                            MakeTalkForm2(6);
                        }
                        return;
                    }
                }
                // Make info, and the owned-block list on tab 4, are drawn only while this form is
                // on top.
                if(formMan_.GetTopForm() == this) {
                    SubForm.DrawMakeInfo(g, 2, 1, 0, true, true);
                    if(tabChipSelect_ == 4) {
                        DrawHaveBlock(g);
                    }
                }
                SetSoftLabel(0, 1);
                // When another form covers this one, a dark overlay is drawn over the whole game
                // height at origin (0,0). The old origin is restored afterwards so later drawing
                // keeps its offset.
                if(formMan_.GetTopForm() != this) {
                    int oldOX = g.GetOriginX();
                    int oldOY = g.GetOriginY();
                    g.SetOrigin(0, 0);
                    g.SetColor(0, 0, 0);
                    g.SetRenderMode(1,110,145);
                    g.FillRect(0, 0, 240, surface.GameView.GetInstance().GetGameHeight());
                    g.SetRenderMode();
                    g.SetOrigin(oldOX, oldOY);
                }
                break;
            }
        }
        public void DrawChipAffectMapArea( Graphics g, int camX, int camY) {
        }
        /// <summary>
        /// Queues the same highlight (object 11, 11 depth units above the block) for each tile
        /// marked in targetBlockRectTemp_ inside the restricted area. Tiles without a top block are
        /// skipped, and errors are logged with the tile indices and depth.
        /// </summary>
        public void DrawPaintRect( Graphics g, int camX, int camY) {
            for(int i = 0;i < 60;i ++) {
                for(int j = 0;j < 60;j ++) {
                    if(!targetBlockRectTemp_[i][j]) {
                        continue;
                    }
                    int depth = depthMap_[i][j];
                    if(CheckInnerRestrictArea(i, j)) {
                        try {
                            if(!IsReplaceNow()) {
                                data.Block imb = allBlock_[i][j][depth];
                                if(imb == null) {
                                    continue;
                                }
                                int imbDepth = imb.CulcDepth() + AdditionalDepth(imb.arrayZ_);
                                apdat_.InsertGameObject(11, 0, imbDepth + 10 + 1, 0, 0, imb.GetQuaX() - camX, imb.GetQuaY() - camY);
                            }else {
                                data.Block imb = allBlock_[i][j][depth];
                                if(imb == null) {
                                    continue;
                                }
                                int imbDepth = imb.CulcDepth() + AdditionalDepth(imb.arrayZ_);
                                apdat_.InsertGameObject(11, 0, imbDepth + 10 + 1, 0, 0, imb.GetQuaX() - camX, imb.GetQuaY() - camY);
                            }
                        }catch(System.Exception e) {
                            Log.Print("============================================================");
                            Log.Print("矩形選択エラー i:" + i + "  j:" + j + "  d:" + depth);
                            Log.Print("============================================================");
                        }
                    }
                }
            }
        }
        public  void DrawChangePaintModeButton( Graphics g) {
        }
        public  void UpdatePaintMode() {
        }
        /// <summary>
        /// Null blocks count as outside. Otherwise the block's grid indices are looked up in the
        /// rectangle selection.
        /// </summary>
        public bool CheckBlockIsInRectArea( data.Block b) {
            if(b == null) {
                return false;
            }
            bool ret = false;
            int x = b.arrayX_;
            int y = b.arrayY_;
            if(targetBlockRectTemp_[x][y]) {
                ret = true;
            }
            return ret;
        }
        /// <summary>
        /// Sets both drag-start coordinates to int.MaxValue, a value no grid index reaches.
        /// </summary>
        public  void InitTargetBlockDrag() {
            targetBlockDragStart_[0] = int.MaxValue;
            targetBlockDragStart_[1] = int.MaxValue;
        }
        /// <summary>
        /// Returns the lowest depthMap_ level among selected tiles that have a top block, or 6 when
        /// there are none. For selected levels 3, 2 and 4 the result is 2.
        /// </summary>
        public int CulcMinDepth() {
            int ret = 6;
            for(int i = 0;i < 60;i ++) {
                for(int j = 0;j < 60;j ++) {
                    int depth = depthMap_[i][j];
                    if(targetBlockRectTemp_[i][j]) {
                        data.Block b = allBlock_[i][j][depth];
                        if(b == null) {
                            continue;
                        }
                        if(ret > depthMap_[i][j]) {
                            ret = depthMap_[i][j];
                        }
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Crashes every block in the column at (x, y) whose kind data.Block.CheckBridgeUnder
        /// accepts, across all 6 layers.
        /// </summary>
        public static void CrashBridge(int x, int y) {
            for(int i = 0;i < 6;i ++) {
                if(allBlock_[x][y][i] == null) {
                    continue;
                }
                if(data.Block.CheckBridgeUnder(allBlock_[x][y][i].kind_)) {
                    allBlock_[x][y][i].Crash(allBlock_[x][y][i], false);
                }
            }
        }
        public  void CheckAllBridgeFence(int x, int y, int z) {
            CheckAroundFence(allBlock_[x][y][z]);
        }
        /// <summary>
        /// For a bridge block, turns on the fence on each side where the neighbour's top block is
        /// at least 2 layers higher. A bridge at arrayZ_ 1 next to a top block at arrayZ_ 3 gets
        /// that side's fence. Side indices are 0 = y+1, 1 = x−1, 2 = y−1, 3 = x+1. Neighbours off
        /// the 60×60 grid are skipped.
        /// </summary>
        public void CheckAroundFence( data.Block b) {
            if(!b.CheckIsBridge()) {
                return;
            }
            int x = b.arrayX_;
            int y = b.arrayY_;
            int z = b.arrayZ_;
            data.Block tb = null;
            int depth = 0;
            int fenceCheckHeight = 2;
            if(y + 1 < 60) {
                int neighborDepth = depthMap_[x][y + 1];
                tb = allBlock_[x][y + 1][neighborDepth];
                if(tb != null) {
                    // Fences are only ever turned on here. InitAllFence calls InitFence on each
                    // block, and should run before a full re-check.
                    if(tb.arrayZ_ - b.arrayZ_ >= fenceCheckHeight) {
                        b.fence_[0] = true;
                    }
                }
            }
            if(x - 1 >= 0) {
                int neighborDepth = depthMap_[x - 1][y];
                tb = allBlock_[x - 1][y][neighborDepth];
                if(tb != null) {
                    if(tb.arrayZ_ - b.arrayZ_ >= fenceCheckHeight) {
                        b.fence_[1] = true;
                    }
                }
            }
            if(y - 1 >= 0) {
                int neighborDepth = depthMap_[x][y - 1];
                tb = allBlock_[x][y - 1][neighborDepth];
                if(tb != null) {
                    if(tb.arrayZ_ - b.arrayZ_ >= fenceCheckHeight) {
                        b.fence_[2] = true;
                    }
                }
            }
            if(x + 1 < 60) {
                int neighborDepth = depthMap_[x + 1][y];
                tb = allBlock_[x + 1][y][neighborDepth];
                if(tb != null) {
                    if(tb.arrayZ_ - b.arrayZ_ >= fenceCheckHeight) {
                        b.fence_[3] = true;
                    }
                }
            }
        }
        public  void InitAllFence() {
            for(int i = 0;i < 60;i ++) {
                for(int j = 0;j < 60;j ++) {
                    for(int k = 0;k < 6;k ++) {
                        if(allBlock_[i][j][k] == null) {
                            continue;
                        }
                        allBlock_[i][j][k].InitFence();
                    }
                }
            }
        }
        /// <summary>
        /// Adds up the dig cost of the top block of each marked tile, which is the kind's base
        /// digCost_ plus the block's own adjustment. Two marked tiles with costs 5+1 and 3+0 give
        /// 9. Columns at level 6 and missing blocks add nothing.
        /// </summary>
        public int CulcNeedDigAreaPower(bool[][] digArea) {
            int ret = 0;
            for(int i = 0;i < 60;i ++) {
                for(int j = 0;j < 60;j ++) {
                    if(digArea[i][j]) {
                        int depth = depthMap_[i][j];
                        if(depth >= 6) {
                            continue;
                        }
                        data.Block b = allBlock_[i][j][depthMap_[i][j]];
                        if(b != null) {
                            int digCost = main.AppData.blockData_[b.kind_].digCost_;
                            digCost += b.GetDigNeedAdjust();
                            ret += digCost;
                        }
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Counts the marked tiles in a 60×60 area mask, from 0 to 3600.
        /// </summary>
        public int CountNowAreaAmount(bool[][] digArea) {
            int ret = 0;
            for(int i = 0;i < 60;i ++) {
                for(int j = 0;j < 60;j ++) {
                    if(digArea[i][j]) {
                        ret ++;
                    }
                }
            }
            return ret;
        }
    }
}
