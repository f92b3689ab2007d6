/*
 * Runs one human's per-tick behaviour on a 60-by-60 tile grid. Update is the per-tick entry point.
 * Whenever the script queue is empty it calls ThinkNextAction, whose Seek and GoTo helpers turn
 * the chosen goal into entries through AddScript and InsertScript. UpdateDijkstra fills the static
 * routeMap_, which every Human shares, with least-cost predecessors from a start tile, using the
 * instance's sorted queue list. UpdateInterest and SubInterest wear interest_ down and send the
 * human home at zero. Move2 and Jump integrate velocity with damping and gravity, and GetQuaX,
 * GetQuaY and CulcDepth map that position to screen coordinates and draw order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using java.util;
using bririlin.common.cfg;
using bririlin.unity.ui;
using bririlin.unity.util;

namespace game {
    public partial class Human {
        /// <summary>
        /// Sets at most one of the fire flags, which SubInterest later reads to scale a negative
        /// sub. None of them is cleared here. The first call in a game, while exeAura_ is 0, always
        /// gives yellow and bumps exeAura_ so later calls take the random path.
        /// </summary>
        public void CulcSetFire() {
            if (form.GameForm.exeAura_ == 0) {
                form.GameForm.exeAura_++;
                this.SetFukidashi(main.AppData.GetFukidashiStr(STATE_NAWATOBI), 20, 0);
                this.fireNowYellow_ = true;
                return;
            }
            // The divisor starts at 220 and is reduced by effVal_ times the owned count of comp
            // items 8 and 9. Example: item 8 has effVal_ 20 and two are owned, item 9 none, so num
            // is 180. A sense of 400 then gives num4 = 400 / 180 = 2, and the roll becomes
            // Random(4).
            int num = 220;
            int num2 = 0;
            int num3 = 8;
            Assets.Scripts.data.CompItem targetCompItem = main.AppData.GetTargetCompItem(num3);
            int haveCompItem = form.GameForm.GetHaveCompItem(num3);
            num2 += targetCompItem.effVal_ * haveCompItem;
            num3 = 9;
            targetCompItem = main.AppData.GetTargetCompItem(num3);
            haveCompItem = form.GameForm.GetHaveCompItem(num3);
            num2 += targetCompItem.effVal_ * haveCompItem;
            num -= num2;
            // Keeps the divisor positive, so large comp item totals cannot cause a division by
            // zero.
            if (num <= 0) {
                num = 1;
            }
            int num4 = GetStaSense_() / num;
            if (num4 < 0) {
                num4 = 0;
            }
            // num4 is capped at 4, so the roll below never gets narrower than Random(2).
            if (num4 > 4) {
                num4 = 4;
            }
            if (main.AppData.Random(6 - num4) == 1) {
                string text = string.Empty;
                int num5 = main.AppData.Random(5);
                if (num5 == 0) {
                    text = main.AppData.GetFukidashiStr(STATE_EGG);
                }
                else if (num5 == 1) {
                    text = main.AppData.GetFukidashiStr(STATE_NAWATOBI);
                }
                else if (num5 == 2) {
                    text = main.AppData.GetFukidashiStr(STATE_CAMERA);
                }
                else if (num5 == 3) {
                    text = main.AppData.GetFukidashiStr(STATE_SHABON);
                }
                else if (num5 == 4) {
                    text = main.AppData.GetFukidashiStr(STATE_RAZIKON);
                }
                this.SetFukidashi(text, 20, 0);
                // One roll in Random(100) picks the colour by ascending thresholds: below 5 gives
                // rainbow, below STATE_NAWATOBI gives red, below 90 gives yellow, and anything
                // higher sets no flag.
                int num6 = main.AppData.Random(100);
                if (num6 < 5) {
                    this.fireNowRainbow_ = true;
                }
                else if (num6 < STATE_NAWATOBI) {
                    this.fireNowRed_ = true;
                }
                else if (num6 < 90) {
                    this.fireNowYellow_ = true;
                }
            }
        }

        /// <summary>
        /// Draws nothing while a chip is in use. Otherwise it draws frame % 3 + kind from sprite
        /// sheet entry 175, offset by (14, 4) from the given position.
        /// </summary>
        public void DrawFire(Graphics g, int x, int y, int frame, int kind) {
            if (NowUseChip()) {
                return;
            }
            apdat_.resCom_.seb[175].DrawFrame(g, x + 14, y + 4, apdat_.resCom_.img, frame % 3 + kind, -1);
        }

        public void DrawJumboFire(Graphics g, int x, int y, int frame, int kind) { }

        public void ActEffect() { }

        public void DrawEffectBurst(Graphics g) { }

        /// <summary>
        /// Screen x grows with x + y at 28 pixels per tile. Example: x_ = 2, y_ = 3 gives 140.
        /// </summary>
        public int GetQuaX() {
            int result = (int) (28f * (this.y_ + this.x_));
            return result;
        }

        /// <summary>
        /// Screen y grows with y - x at 14 pixels per tile, and z_ adds 5 pixels per unit of
        /// height. Example: x_ = 2, y_ = 3, z_ = 0 gives 14.
        /// </summary>
        public int GetQuaY() {
            int num = (int) (14f * (this.y_ - this.x_));
            num += (int) (5f * this.z_);
            return num;
        }

        /// <summary>
        /// The draw-order key is (y - x + 1) * 14 plus offsets for state and chip. Base steps of 14
        /// leave room for the small offsets to sort objects within one diagonal row. Example: x_ =
        /// 3, y_ = 5 gives 42, state 6 makes it 49, and GetUseChipDepth adds 7 per level.
        /// </summary>
        public int CulcDepth() {
            double num = (double) (this.y_ - (float) this.x_);
            num += 1.0;
            int num2 = 0;
            if (this.state_ == 6) {
                num2 += 7;
            }
            // While a chip is in use, the chip's kind_ picks an extra offset. Kinds 34 and 74 get
            // STATE_RAZIKON - 3, kinds 99 and 39 get 35, kinds 40 and 41 get 21, kind 95 gets 14,
            // kind 36 gets -5, the other listed kinds get 7, and unlisted kinds get nothing.
            if (this.NowUseChip()) {
                if (this.targetChip_ != null) {
                    if (this.targetChip_.kind_ == 34 || this.targetChip_.kind_ == 74) {
                        num2 += STATE_RAZIKON;
                        num2 -= 3;
                    }
                    else {
                        if (this.targetChip_.kind_ == 75 || this.targetChip_.kind_ == 110 ||
                            this.targetChip_.kind_ == 111 || this.targetChip_.kind_ == 112 ||
                            this.targetChip_.kind_ == 113 || this.targetChip_.kind_ == 114 ||
                            this.targetChip_.kind_ == 115) {
                            num2 += 7;
                        }
                        else {
                            if (this.targetChip_.kind_ == 30) {
                                num2 += 7;
                            }
                            else {
                                if (this.targetChip_.kind_ == 99) {
                                    num2 += 35;
                                }
                                else {
                                    if (this.targetChip_.kind_ == 0 || this.targetChip_.kind_ == 120 ||
                                        this.targetChip_.kind_ == 121 || this.targetChip_.kind_ == 122) {
                                        num2 += 7;
                                    }
                                    else {
                                        if (this.targetChip_.kind_ == 39) {
                                            num2 += 35;
                                        }
                                        else {
                                            if (this.targetChip_.kind_ == 95) {
                                                num2 += 14;
                                            }
                                            else {
                                                if (this.targetChip_.kind_ == 40) {
                                                    num2 += 21;
                                                }
                                                else {
                                                    if (this.targetChip_.kind_ == 41) {
                                                        num2 += 21;
                                                    }
                                                    else {
                                                        if (this.targetChip_.kind_ == 36) {
                                                            num2 -= 5;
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
                }
            }
            num2 += this.GetUseChipDepth() * 7;
            return (int) (num * 14.0) + num2;
        }

        /// <summary>
        /// Returns a fixed 9999 whatever the human's state.
        /// </summary>
        public int GetHaveMoney() {
            return 9999;
        }

        /// <summary>
        /// Copies identity, stats, boost and reward fields into dst. Position, velocity, script,
        /// interest_ and the fire flags in dst are left untouched.
        /// </summary>
        public void CopyHuman(Human dst) {
            dst.productId_ = this.productId_;
            dst.name_ = this.name_;
            dst.jobId_ = this.jobId_;
            dst.head_ = this.head_;
            dst.body_ = this.body_;
            dst.id_ = this.id_;
            dst.exist_ = this.exist_;
            dst.flagClerk_ = this.flagClerk_;
            dst.male_ = this.male_;
            dst.age_ = this.age_;
            dst.physique_ = this.physique_;
            dst.item_boost_make = this.item_boost_make;
            dst.item_boost_speed = this.item_boost_speed;
            dst.item_boost_charge = this.item_boost_charge;
            dst.staSport_ = this.staSport_;
            dst.staIQ_ = this.staIQ_;
            dst.staSense_ = this.staSense_;
            dst.staCharm_ = this.staCharm_;
            dst.reward_A_ = this.reward_A_;
            dst.reward_B_ = this.reward_B_;
            dst.reward_C_ = this.reward_C_;
            dst.live_ = this.live_;
        }

        public void SetFlash() {
            this.flash_ = 8;
        }

        public bool CheckBurstEffectExist() {
            return this.effectBurst_.Size() != 0;
        }

        /// <summary>
        /// Advances one physics tick. Position is clamped to tiles 0 to 59 on x and y, horizontal
        /// speed decays by 4% and snaps to zero below 0.001, and gravity adds 0.045 to vz_ each
        /// tick.
        /// </summary>
        public void Move2() {
            this.x_ += this.vx_;
            this.y_ += this.vy_;
            this.z_ += this.vz_;
            if (this.x_ < 0f) {
                this.x_ = 0f;
            }
            if (this.y_ < 0f) {
                this.y_ = 0f;
            }
            if (this.x_ >= 59f) {
                this.x_ = 59f;
            }
            if (this.y_ >= 59f) {
                this.y_ = 59f;
            }
            this.vx_ *= 0.96f;
            this.vy_ *= 0.96f;
            if ((double) Human.apdat_.Abs((double) this.vx_) <= 0.001) {
                this.vx_ = 0f;
            }
            if ((double) Human.apdat_.Abs((double) this.vy_) <= 0.001) {
                this.vy_ = 0f;
            }
            this.vz_ += 0.045f;
            // Landing clamps z_ to limitDepth_ only while moving downward (vz_ > 0). A jump, which
            // starts with negative vz_, can therefore leave the floor level.
            if (this.z_ > (float) this.limitDepth_ && this.vz_ > 0f) {
                this.z_ = (float) this.limitDepth_;
                this.vz_ = 0f;
            }
        }

        public void SetLimitDepth(int d) {
            this.limitDepth_ = d;
        }

        public ResourceManager GetResource() {
            return Human.apdat_.resChara_;
        }

        /// <summary>
        /// Builds the hit rectangle from sprite entry 0 of the character resources at the truncated
        /// tile position and the current animation frame.
        /// </summary>
        public int[] GetBoundingRect() {
            ResourceManager resource = this.GetResource();
            int[] bRectSeb = Human.apdat_.GetBRectSeb(resource.seb[0], (int) this.x_, (int) this.y_, this.frame_);
            return bRectSeb;
        }

        public static void MakeDijkstraMap() { }

        /// <summary>
        /// Runs a least-cost search from (fromXi, fromYi) and leaves each reached tile's cost and
        /// from_ predecessor in routeMap_, so a route is read back by following from_. A start
        /// outside 0 to 59 on either axis does nothing, and routeMap_ is left as it was.
        /// </summary>
        public void UpdateDijkstra(int fromXi, int fromYi) {
            // Neighbour bounds come from map_ itself: num is the row width (x) and num2 the row
            // count (y). map_ is indexed [y][x].
            int num = form.GameForm.map_[0].Length;
            int num2 = form.GameForm.map_.Length;
            if (!(fromXi < 0 || fromXi >= 60 || fromYi < 0 || fromYi >= 60)) {
                this.MakePermitMap();
                // routeMap_ is reallocated every call. Node takes the column j as x and the row i
                // as y, and 59 fits in sbyte.
                Human.routeMap_ = JTool.MakeArray<Node[][]>(new int[] {60, 60});
                for (int i = 0; i < 60; i++) {
                    for (int j = 0; j < 60; j++) {
                        if (Human.routeMap_[i][j] != null) {
                            Human.routeMap_[i][j].Init();
                        }
                        else {
                            Human.routeMap_[i][j] = new Node((sbyte) j, (sbyte) i);
                        }
                    }
                }
                Human.routeMap_[fromYi][fromXi].cost_ = 0;
                this.PriorityQueuePush(this.queue, Human.routeMap_[fromYi][fromXi]);
                int num3 = 0;
                // At most 10000 pops are made, which bounds the work when many tiles are
                // re-queued.
                while (Enumerable.Count<Node>(this.queue) > 0) {
                    num3++;
                    if (num3 > 10000) {
                        break;
                    }
                    Node node = this.PriorityQueuePop(this.queue);
                    node.done_ = true;
                    // The queue is sorted by cost, so a popped node still at int.MaxValue means
                    // every remaining node is unreached, and the search stops.
                    if ((int) node.cost_ == 2147483647) {
                        break;
                    }
                    for (int k = 0; k < Human.DIRECT.Length; k++) {
                        int num4 = (int) node.x_ + Human.DIRECT[k][0];
                        int num5 = (int) node.y_ + Human.DIRECT[k][1];
                        // Skips neighbours off the map, and tiles whose map_ cost is int.MaxValue
                        // unless CheckPermitMap allows this human onto them.
                        if (num4 < 0 || num <= num4 || num5 < 0 || num2 <= num5) {
                            continue;
                        }
                        if (form.GameForm.map_[num5][num4] == 2147483647 &&
                            !form.GameForm.CheckPermitMap(num4, num5, this)) {
                            continue;
                        }
                        if (node.from_ != null) {
                            int num6 = form.GameForm.hutiMapZSortKind_[(int) node.x_][(int) node.y_];
                            int num7 = form.GameForm.hutiMap_[(int) node.x_][(int) node.y_];
                            int num8 = form.GameForm.hutiMap_[node.from_.GetX()][
                                node.from_.GetY()];
                            int num9 = node.from_.GetX();
                            int num10 = node.from_.GetY();
                            int num11 = (int) node.x_;
                            int num12 = (int) node.y_;
                            // num13 records how node was entered from its predecessor: 0 for
                            // moving to lower y, 1 for higher x, 2 for higher y, 3 for lower x.
                            // This matches the axes Jump uses for direction_.
                            int num13 = -1;
                            if (num9 == num11 && num10 < num12) {
                                num13 = 2;
                            }

                            if (num9 == num11 && num10 > num12) {
                                num13 = 0;
                            }

                            if (num10 == num12 && num9 < num11) {
                                num13 = 1;
                            }

                            if (num10 == num12 && num9 > num11) {
                                num13 = 3;
                            }

                            // hutiMap_ (indexed [x][y]) holds four bits: 8 blocks entry direction
                            // 2, 4 blocks 3, 2 blocks 0, and 1 blocks 1. The test depends only on
                            // node and its predecessor, not on neighbour k, so a matching bit
                            // skips every neighbour of node. Example: value 10 = 8 + 2 blocks a
                            // node that was entered moving to higher y or to lower y.
                            if (num7 >= 8) {
                                num7 -= 8;
                                if (num13 == 2) {
                                    continue;
                                }
                            }

                            if (num7 >= 4) {
                                num7 -= 4;
                                if (num13 == 3) {
                                    continue;
                                }
                            }

                            if (num7 >= 2) {
                                num7 -= 2;
                                if (num13 == 0) {
                                    continue;
                                }
                            }

                            if (num7 >= 1) {
                                num7--;
                                if (num13 == 1) {
                                    continue;
                                }
                            }
                        }

                        // Tiles marked keep-out are never entered, whatever their cost.
                        if (form.GameForm.IsKeepOut(num4, num5)) {
                            continue;
                        }
                        int num14 = node.cost_;
                        if (!(num14 < 2147483647)) {
                            continue;
                        }
                        // A step costs 1 plus a tile cost. From the start node that is the start
                        // tile's own map_ cost. After that it is the predecessor's map_ cost, or a
                        // flat 10000 when CheckPermitMap holds for the predecessor tile. Example:
                        // the predecessor's map_ is 3 and node.cost_ is 5, so the neighbour gets
                        // 9.
                        if (node.from_ == null) {
                            num14++;
                            num14 += form.GameForm.map_[(int) node.y_][(int) node.x_];
                        }
                        else {
                            // Never relaxes back onto the tile node came from.
                            if (node.from_.x_ == num4 && node.from_.y_ == num5) {
                                continue;
                            }
                            num14++;
                            int num15 = form.GameForm.map_[(int) node.from_.y_][(int) node.from_.x_];
                            if (form.GameForm.CheckPermitMap((int) node.from_.x_,
                                (int) node.from_.y_, this)) {
                                num15 = 10000;
                            }

                            num14 += num15;
                        }

                        // Uses <=, so a route of equal cost replaces the stored predecessor. A
                        // node already in the queue keeps its place, because it is pushed only
                        // when absent.
                        if (num14 <= Human.routeMap_[num5][num4].cost_) {
                            Human.routeMap_[num5][num4].from_ = node;
                            Human.routeMap_[num5][num4].cost_ = num14;
                            if (!this.queue.Contains(Human.routeMap_[num5][num4])) {
                                this.PriorityQueuePush(this.queue, Human.routeMap_[num5][num4]);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing while reservGoHome_ is at least 1. Otherwise it routes to the Live or
        /// NotLive planner.
        /// </summary>
        public void ThinkNextAction() {
            if (!(this.reservGoHome_ >= 1)) {
                if (this.live_) {
                    this.ThinkNextAction_Live();
                }
                else {
                    this.ThinkNextAction_NotLive();
                    // A visitor that has not entered yet (and is not band_) gets entrance steps.
                    // If entries already exist, the four steps go through InsertScript with
                    // trailing arguments 0 to 3. Otherwise AddScript appends a route to the
                    // entrance, down to row 59 and code 4.
                    if (!this.entered_ && !this.band_) {
                        if (this.scriptLength_ > 0) {
                            this.InsertScript(3, Human.entrance_x, Human.entrance_y, (int) this.speed_, 0);
                            this.InsertScript(1, Human.entrance_x, Human.entrance_y - 1, (int) this.speed_, 1);
                            this.InsertScript(20, 2);
                            this.InsertScript(1, Human.entrance_x, Human.entrance_y - 2, (int) this.speed_, 3);
                        }
                        else {
                            this.AddScript(3, Human.entrance_x, Human.entrance_y, (int) this.speed_);
                            this.AddScript(1, Human.entrance_x, 59, (int) this.speed_);
                            this.AddScript(4);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Like the normal planner, but SeekTargetChipDebugUse picks the chip, and the result is
        /// queued as code 3 to the chip's start tile followed by code 5.
        /// </summary>
        public void ThinkNextActionDebugUseChip() {
            if (!(this.reservGoHome_ >= 1)) {
                this.SeekTargetChipDebugUse(form.GameForm.allChips_);
                if (this.targetChip_ != null) {
                    this.AddScript(3, this.targetChip_.GetStartX(), this.targetChip_.GetStartY(), (int) this.speed_);
                    this.AddScript(5);
                }
            }
        }

        /// <summary>
        /// band_ members that have not entered get a fresh script through the entrance at fixed
        /// speed 8. Anyone else with no interest left goes home. The rest try an event, then the
        /// shuffled seek order.
        /// </summary>
        public void ThinkNextAction_NotLive() {
            if (this.band_ && !this.entered_) {
                this.ClearScript();
                this.AddScript(3, Human.entrance_x, Human.entrance_y, 8);
                this.AddScript(1, Human.entrance_x, Human.entrance_y - 1, 8);
                this.AddScript(20);
                this.AddScript(1, Human.entrance_x, Human.entrance_y - 2, 8);
            }
            else {
                if (this.interest_ <= 0) {
                    this.GoToHome();
                }
                else {
                    this.thinkCount_++;
                    bool flag3 = false;
                    // When Random(5) returns 1, the visitor looks for an event. If none is found
                    // it creates one, and it queues code 3 to its arrive position plus code 9 only
                    // when it got an attend id.
                    if (main.AppData.Random(5) == 1) {
                        this.SeekEnableEventArea();
                        if (this.nowEvent_ == null) {
                            this.MakeEventArea();
                        }

                        if (this.nowEvent_ != null && this.nowEventAttendId_ != -1) {
                            int[] humanArrivePos = this.nowEvent_.GetHumanArrivePos(this.nowEventAttendId_);
                            this.AddScript(3, humanArrivePos[0], humanArrivePos[1], (int) this.speed_);
                            this.AddScript(9);
                        }

                        // A code 9 entry anywhere in the script, new or already there, skips the
                        // seek order below for this think.
                        for (int i = 0; i < this.scriptLength_; i++) {
                            if (this.script_[i][0] == 9) {
                                flag3 = true;
                                break;
                            }
                        }
                    }

                    if (!flag3) {
                        this.MakeThinkOrder();
                        // Tries the seven slots of thinkOrder_ in order and returns at the first
                        // success. Slot value 5, and any value without a case, tries nothing. Case
                        // 0 sets only likeAnimal_ and queues no script here.
                        for (int j = 0; j < 7; j++) {
                            switch (this.thinkOrder_[j]) {
                                case 0: {
                                    this.likeAnimal_ = this.SeekLikeAnimal();
                                    if (this.likeAnimal_ != null) {
                                        return;
                                    }
                                    break;
                                }
                                case 1: {
                                    this.SeekTargetChip(form.GameForm.allChips_);
                                    if (this.targetChip_ != null) {
                                        this.AddScript(3, this.targetChip_.GetStartX(), this.targetChip_.GetStartY(),
                                            (int) this.speed_);
                                        this.AddScript(5);
                                        return;
                                    }

                                    break;
                                }
                                case 2: {
                                    int enableRodId = form.GameForm.GetEnableRodId();
                                    if (!(enableRodId == -1)) {
                                        this.likeAnimal_ = this.SeekFish();
                                        // During challenge kind 1, up to 8 extra SeekFish calls
                                        // are made until one returns an animal.
                                        int num = 8;
                                        if (form.GameForm.nowChallenge_.GetKind() == 1) {
                                            for (int k = 0; k < num; k++) {
                                                if (this.likeAnimal_ != null) {
                                                    break;
                                                }

                                                this.likeAnimal_ = this.SeekFish();
                                            }
                                        }

                                        if (this.likeAnimal_ != null) {
                                            return;
                                        }
                                    }

                                    break;
                                }
                                case 3: {
                                    // Digging is only tried when Random(4) returns 1, so it comes
                                    // up less often than the other seeks.
                                    if (main.AppData.Random(4) == 1) {
                                        if (this.SeekDigBlock()) {
                                            return;
                                        }
                                    }

                                    break;
                                }
                                case 4: {
                                    if (!this.challengeActioned_) {
                                        if (this.SeekJouroBlock()) {
                                            return;
                                        }
                                    }

                                    break;
                                }
                                case 6: {
                                    if (!this.challengeActioned_) {
                                        if (this.SeekEggBlock()) {
                                            return;
                                        }
                                    }

                                    break;
                                }
                            }
                        }

                        // If no seek queued anything, a random walk target is tried as the
                        // fallback.
                        if (this.scriptLength_ == 0) {
                            this.GoToRandomPlace();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A resident holding an item (getItemKind_ != -1) heads to a cash chip, or goes home when
        /// none is in range. Otherwise it follows the shuffled seek order. Only cases 0 to 4 are
        /// handled here, with no digging roll and no challengeActioned_ checks.
        /// </summary>
        public void ThinkNextAction_Live() {
            if (this.getItemKind_ != -1) {
                if (!this.GoToCash()) {
                    this.GoToHome();
                }
            }
            else {
                this.nowNearArea_ = this.GetNearArea(true);
                if (this.interest_ <= 0) {
                    this.GoToHome();
                }
                else {
                    bool flag4 = false;
                    if (!flag4) {
                        this.MakeThinkOrder();
                        for (int i = 0; i < 7; i++) {
                            switch (this.thinkOrder_[i]) {
                                case 0: {
                                    this.likeAnimal_ = this.SeekLikeAnimal();
                                    if (this.likeAnimal_ != null) {
                                        return;
                                    }

                                    break;
                                }
                                case 1: {
                                    this.SeekTargetChip(form.GameForm.allChips_);
                                    if (this.targetChip_ != null) {
                                        this.AddScript(3, this.targetChip_.GetStartX(), this.targetChip_.GetStartY(),
                                            (int) this.speed_);
                                        this.AddScript(5);
                                        return;
                                    }

                                    break;
                                }
                                case 2: {
                                    int enableRodId = form.GameForm.GetEnableRodId();
                                    if (!(enableRodId == -1)) {
                                        this.likeAnimal_ = this.SeekFish();
                                        if (this.likeAnimal_ != null) {
                                            return;
                                        }
                                    }

                                    break;
                                }
                                case 3: {
                                    if (this.SeekDigBlock()) {
                                        return;
                                    }

                                    break;
                                }
                                case 4: {
                                    if (this.SeekJouroBlock()) {
                                        return;
                                    }

                                    break;
                                }
                            }
                        }

                        // GoToRandomPlace can queue nothing, either by spending an invalidAct_
                        // count or when GetTargetPointInArea queues no entry. Repeating it gives
                        // up to three attempts to leave the script non-empty.
                        if (this.scriptLength_ == 0) {
                            this.GoToRandomPlace();
                        }

                        if (this.scriptLength_ == 0) {
                            this.GoToRandomPlace();
                        }

                        if (this.scriptLength_ == 0) {
                            this.GoToRandomPlace();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills thinkOrder_ with the seven values 0 to 6 in a random order. Each slot takes the
        /// first value after a random start, counting upward and wrapping at 7, that no slot holds
        /// yet. During challenge kind 1, when Random(5) returns at most 3, the start is forced to
        /// 1, so 2 is tried first.
        /// </summary>
        public void MakeThinkOrder() {
            for (int i = 0; i < 7; i++) {
                this.thinkOrder_[i] = -1;
            }

            for (int j = 0; j < 7; j++) {
                int num = main.AppData.Random(7);
                if (form.GameForm.nowChallenge_.GetKind() == 1 && main.AppData.Random(5) <= 3) {
                    num = 1;
                }

                bool flag2 = false;
                // num is advanced before it is checked, so the start value itself is tried last.
                // num2 counts slots that differ from num, and a value is taken only when all 7
                // differ. Example: 2 and 3 are already used and the start is 1, so 2 and 3 are
                // rejected and 4 is stored.
                while (!flag2) {
                    num = (num + 1) % 7;
                    int num2 = 0;
                    for (int k = 0; k < 7; k++) {
                        if (this.thinkOrder_[k] == num) {
                            flag2 = false;
                        }
                        else {
                            num2++;
                        }
                    }

                    if (flag2 || num2 == 7) {
                        this.thinkOrder_[j] = num;
                        flag2 = true;
                    }
                }
            }
        }

        /// <summary>
        /// While invalidAct_ is positive, a call only counts it down and queues nothing.
        /// </summary>
        public void GoToRandomPlace() {
            if (this.invalidAct_ > 0) {
                this.invalidAct_--;
            }
            else {
                // x is offset by 6 from column 0, and y starts at RESTRICT_AREA_Y and stays 6 rows
                // short of the bottom.
                int num = main.AppData.Random(form.GameForm.RESTRICT_AREA_X - 6) + 6;
                int num2 = main.AppData.Random(60 - form.GameForm.RESTRICT_AREA_Y - 6) +
                           form.GameForm.RESTRICT_AREA_Y;
                if (num2 < 0) {
                    num2 = 0;
                }

                this.GetTargetPointInArea(num, num2);
            }
        }

        /// <summary>
        /// Scans every chip once from a random start index, wrapping with modulo. The first usable
        /// kind 3 chip that passes area, open-map and product checks is claimed by setting useOk_
        /// to false, and becomes targetChip_. Its position is queued as code 3 then code 17.
        /// </summary>
        public bool SeekJouroBlock() {
            int num = -1;
            int num2 = -1;
            int num3 = main.AppData.Random(form.GameForm.allChips_.Size());
            for (int i = num3; i < num3 + form.GameForm.allChips_.Size(); i++) {
                int num4 = i % form.GameForm.allChips_.Size();
                data.Chip chip = form.GameForm.allChips_.ElementAt(num4);
                if (chip.kind_ == 3 && chip.useOk_) {
                    num = (int) chip.x_;
                    num2 = (int) chip.y_;
                    if (!this.GetTargetPointInArea(num, num2)) {
                        continue;
                    }
                    if (!form.GameForm.GetOpenMap(num, num2)) {
                        continue;
                    }
                    if (form.GameForm.GetAreaProductId(num, num2) == -1) {
                        continue;
                    }
                    chip.useOk_ = false;
                    this.targetChip_ = chip;
                    break;
                }
            }

            // num stays -1 when the scan met no usable kind 3 chip, and then nothing is queued.
            if (num == -1 || num2 == -1) {
                return false;
            }

            this.AddScript(3, num, num2, (int) this.speed_);
            this.AddScript(17, num, num2, 0);
            return true;
        }

        /// <summary>
        /// Stops at the first kind 0 dangeon tool whose map_ tile is not int.MaxValue, then queues
        /// code 3 to it followed by code 23.
        /// </summary>
        public bool SeekEggBlock() {
            int num = -1;
            int num2 = -1;
            for (int i = 0; i < form.GameForm.dangeonTools_.Size(); i++) {
                data.DangeonTool dangeonTool = form.GameForm.dangeonTools_.ElementAt(i);
                if (dangeonTool.kind_ == 0) {
                    num = (int) dangeonTool.x_;
                    num2 = (int) dangeonTool.y_;
                    if (form.GameForm.map_[num2][num] != 2147483647) {
                        break;
                    }
                }
            }

            if (num == -1 || num2 == -1) {
                return false;
            }

            this.AddScript(3, num, num2, (int) this.speed_);
            this.AddScript(23, num, num2, 0);
            return true;
        }

        /// <summary>
        /// Visits every tile with x in [0, RESTRICT_AREA_X) and y in [RESTRICT_AREA_Y, 60) once,
        /// from a random offset, looking for a block in a product area that has a buried item.
        /// </summary>
        public bool SeekDigBlock() {
            bool flag = false;
            int num = -1;
            int num2 = -1;
            int num3 = main.AppData.Random(form.GameForm.RESTRICT_AREA_X);
            int num4 = main.AppData.Random(60 - form.GameForm.RESTRICT_AREA_Y);
            for (int i = num3; i < form.GameForm.RESTRICT_AREA_X + num3; i++) {
                if (flag) {
                    break;
                }

                for (int j = form.GameForm.RESTRICT_AREA_Y + num4; j < 60 + num4; j++) {
                    int num5 = i;
                    if (num5 >= form.GameForm.RESTRICT_AREA_X) {
                        num5 = i - form.GameForm.RESTRICT_AREA_X;
                    }

                    // The row wraps back to RESTRICT_AREA_Y, not to 0. Example: RESTRICT_AREA_Y =
                    // 10 and num4 = 5 give j from 15 to 64, and j = 60 to 64 maps to rows 10 to
                    // 14, so every row from 10 to 59 is seen once.
                    int num6 = j;
                    if (num6 >= 60) {
                        num6 = j - 60 + form.GameForm.RESTRICT_AREA_Y;
                    }

                    if (form.GameForm.map_[num6][num5] == 2147483647) {
                        continue;
                    }
                    data.Block blockPos = form.GameForm.GetBlockPos2(num5, num6);
                    int areaProductId = form.GameForm.GetAreaProductId(num5, num6);
                    if (blockPos != null && areaProductId != -1 && blockPos.buryItem_ != null) {
                        num = (int) blockPos.x_;
                        num2 = (int) blockPos.y_;
                        if (!this.GetTargetPointInArea(num, num2)) {
                            continue;
                        }
                        if (!form.GameForm.GetOpenMap(num, num2)) {
                            continue;
                        }
                        // break leaves only the row loop. The flag stops the column loop at its
                        // next pass.
                        flag = true;
                        break;
                    }
                }
            }

            if (num == -1 || num2 == -1) {
                return false;
            }

            this.AddScript(3, num, num2, (int) this.speed_);
            this.AddScript(11, num, num2);
            return true;
        }

        /// <summary>
        /// Per-tick entry point. It does nothing for humans whose exist_ is false.
        /// </summary>
        public void Update() {
            if (this.exist_) {
                if (this.live_) {
                    this.SeekAndSetMyHome();
                }

                // A running heal effect counts from 1 to 20 and resets to 0 on reaching 21. While
                // it runs, SubInterest skips its heal bonus.
                if (this.healEffectFrame_ > 0) {
                    this.healEffectFrame_++;
                    if (this.healEffectFrame_ >= 21) {
                        this.healEffectFrame_ = 0;
                    }
                }

                // Planning happens only when the script has run dry. The permit map is rebuilt
                // right after, so it matches the new plan.
                if (this.scriptLength_ == 0) {
                    this.ThinkNextAction();
                    this.MakePermitMap();
                }

                this.CheckForceGoHome();
                // A positive resetPermitMapCount_ counts down once per tick and resets the permit
                // map on the tick it reaches 0.
                if (this.resetPermitMapCount_ > 0) {
                    this.resetPermitMapCount_--;
                    if (this.resetPermitMapCount_ == 0) {
                        this.InitPermitMap();
                    }
                }

                // The modulo wraps frame_ to 0 before it can overflow. Example: int.MaxValue - 1
                // plus 1 gives 0.
                this.frame_ = (this.frame_ + 1) % 2147483647;
                this.CheckFootBlock();
                this.UpdateInterest();
                this.UpdateNoAct();
                this.UpdateTimeLagAddExp();
                if (this.state_ == 0 && this.dirChangeRest_ >= 0) {
                    this.dirChangeRest_--;
                }

                // Debug builds let script exceptions propagate. Other builds log the message and
                // stack trace and carry on with the rest of the tick.
                if (Config.DEBUG) {
                    this.Script();
                }
                else {
                    try {
                        this.Script();
                    }
                    catch (Exception ex) {
                        Log.Print(ex.Message);
                        Log.Print(ex.StackTrace);
                    }
                }

                this.UpdateFukidashi(true);
                this.Move2();
                this.AdjustUseChipDepth();
                // A ridden vehicle advances only while the head entry is code 1. Any other head
                // entry stops it by zeroing nowSpeed_.
                if (this.rideVehicle_ != null && this.scriptLength_ > 0) {
                    if (this.script_[0][0] == 1) {
                        this.rideVehicle_.UpDate();
                    }
                    else {
                        this.rideVehicle_.nowSpeed_ = 0f;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the list sorted by ascending cost. It inserts before the first strictly costlier
        /// node, so equal costs keep arrival order. Each insert is a linear scan.
        /// </summary>
        private void PriorityQueuePush(List<Node> queue, Node node) {
            int num = 0;
            for (; num < Enumerable.Count<Node>(queue); num++) {
                Node node2 = queue[num];
                if (node.cost_ < node2.cost_) {
                    break;
                }
            }

            queue.Insert(num, node);
        }

        /// <summary>
        /// Takes the cheapest node from the front. The list must not be empty, which UpdateDijkstra
        /// checks before calling.
        /// </summary>
        private Node PriorityQueuePop(List<Node> queue) {
            Node result = queue[0];
            queue.RemoveAt(0);
            return result;
        }

        /// <summary>
        /// Gives every existing row of routeMap_ 60 new nodes, so routeMap_ must already have its
        /// rows array.
        /// </summary>
        public void InitRouteMap() {
            for (int i = 0; i < Human.routeMap_.Length; i++) {
                Human.routeMap_[i] = new Node[60];
                for (int j = 0; j < Human.routeMap_[i].Length; j++) {
                    Human.routeMap_[i][j] = new Node((sbyte) j, (sbyte) i);
                }
            }
        }

        /// <summary>
        /// int.MaxValue in both coordinates means no goal, which is the value ExistGoal tests for.
        /// </summary>
        public void InitGoal() {
            this.goalX_ = int.MaxValue;
            this.goalY_ = int.MaxValue;
        }

        public void SetGoal(int x, int y) {
            this.goalX_ = x;
            this.goalY_ = y;
        }

        public bool ExistGoal() {
            bool result = false;
            if (this.goalX_ != 2147483647 && this.goalY_ != 2147483647) {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Sets horizontal speed 0.2 along direction_ (0: -y, 1: +x, 2: +y, 3: -x) and launches
        /// upward with vz_ -1.31. Under Move2's gravity of 0.045 per tick, vz_ turns positive after
        /// about 30 ticks.
        /// </summary>
        public void Jump() {
            int num = this.direction_;
            if (num != 0) {
                if (num != 1) {
                    if (num != 2) {
                        if (num == 3) {
                            this.vx_ = -0.2f;
                        }
                    }
                    else {
                        this.vy_ = 0.2f;
                    }
                }
                else {
                    this.vx_ = 0.2f;
                }
            }
            else {
                this.vy_ = -0.2f;
            }

            this.vz_ -= 1.31f;
            this.jumpNow_ = true;
        }

        /// <summary>
        /// The heal sprite advances every 5 counter steps through 4 images. Example: counter 12
        /// draws image 2.
        /// </summary>
        public void DrawHealEffect(Graphics g, int x, int y) {
            if (!(this.healEffectFrame_ == 0)) {
                Human.apdat_.resEffect_.DrawSeb(g, (float) (x + 15), (float) (y + 7), 17, this.healEffectFrame_ / 5 % 4);
            }
        }

        public void SubInterest(int sub) {
            this.SubInterest(sub, false);
        }

        /// <summary>
        /// Unless forced, a positive sub is ignored for workers, while a chip is in use, while an
        /// item is held, or while the head entry is code 7, 8, 9, 10 or 11. A negative sub raises
        /// interest.
        /// </summary>
        public void SubInterest(int sub, bool force) {
            if (!force && sub > 0) {
                if (this.worker_ || this.NowUseChip() || this.script_[0][0] == 10 ||
                    this.script_[0][0] == 9 || this.script_[0][0] == 7 || this.getItemKind_ >= 0 ||
                    this.script_[0][0] == 8 || this.script_[0][0] == 11) {
                    return;
                }
            }

            // A negative sub outside the heal cooldown is scaled by each fire flag in turn, starts
            // the heal effect and is reported as healing. Example: sub -10 with yellow and red
            // gives -12, then -18, so interest rises by 18 and AddMonthHeal gets 18.
            if (sub < 0 && this.healEffectFrame_ == 0) {
                if (this.fireNowYellow_) {
                    sub = (int) ((double) sub * 1.2);
                }

                if (this.fireNowRed_) {
                    sub = (int) ((double) sub * 1.5);
                }

                if (this.fireNowRainbow_) {
                    sub = (int) ((double) sub * 2.0);
                }

                this.EraseAura2();
                this.healEffectFrame_ = 1;
                form.GameForm.AddMonthHeal(-sub);
            }

            // Interest is floored at 0 and has no upper bound here.
            this.interest_ -= sub;
            if (this.interest_ <= 0) {
                this.interest_ = 0;
            }
        }

        /// <summary>
        /// A non-worker who is not already returning loses 1 interest when Random(10) returns 1. On
        /// reaching 0 it drops its animal and script and heads home.
        /// </summary>
        public void UpdateInterest() {
            if (!this.worker_) {
                if (!this.returnHome_) {
                    if (main.AppData.Random(10) == 1) {
                        this.SubInterest(1);
                    }

                    if (this.interest_ <= 0 && !this.returnHome_) {
                        // Any exception from clearing the animal or script is discarded, so
                        // GoToHome still runs.
                        try {
                            this.InitLikeAnimal();
                            this.ClearScript(6);
                        }
                        catch (Exception) { }

                        this.GoToHome();
                        // When Random(30) returns 1, one of five texts is shown for 40, chosen by
                        // Random(5).
                        if (main.AppData.Random(30) == 1) {
                            string s = string.Empty;
                            int num = main.AppData.Random(5);
                            if (num == 0) {
                                s = main.AppData.GetFukidashiStr(11);
                            }
                            else if (num == 1) {
                                s = main.AppData.GetFukidashiStr(20);
                            }
                            else if (num == 2) {
                                s = main.AppData.GetFukidashiStr(21);
                            }
                            else if (num == 3) {
                                s = main.AppData.GetFukidashiStr(22);
                            }
                            else if (num == 4) {
                                s = main.AppData.GetFukidashiStr(23);
                            }

                            this.SetFukidashi(s, 40, 0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Drops any previous target, picks a cash chip in range and queues code 3 to its start
        /// tile plus code 15. Returns false, with targetChip_ null, when none qualifies.
        /// </summary>
        public bool GoToCash() {
            this.targetChip_ = null;
            this.targetChip_ = this.SeekTargetChipCash();
            bool flag = this.targetChip_ != null;
            bool result;
            if (flag) {
                this.AddScript(3, this.targetChip_.GetStartX(), this.targetChip_.GetStartY(), (int) this.speed_);
                this.AddScript(15);
                result = true;
            }
            else {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Collects chips with baseFlag_ whose area, widened by aroundEffMass_, holds the human's
        /// tile, then returns one at random or null. The area runs right from chip.x_ and upward
        /// from chip.y_. Example: x 10, y 20, W 2, H 3, mass 1 accept x 9 to 12 and y 17 to 21.
        /// </summary>
        public data.Chip SeekTargetChipCash() {
            int num = main.AppData.Random(form.GameForm.allChips_.Size());
            Vector<data.Chip> vector = new Vector<data.Chip>();
            for (int i = num; i < num + form.GameForm.allChips_.Size(); i++) {
                data.Chip chip = form.GameForm.allChips_.ElementAt(i % form.GameForm.allChips_.Size());
                if (chip.baseFlag_) {
                    int aroundEffMass_ = chip.aroundEffMass_;
                    if ((double) ((int) this.x_) <= (double) chip.x_ + (double) chip.GetSizeW() +
                           (double) aroundEffMass_ - 1.0 && (int) this.x_ >= chip.x_ - aroundEffMass_ &&
                        (int) this.y_ >= (double) chip.y_ - (double) chip.GetSizeH() -
                        (double) aroundEffMass_ + 1.0 && (int) this.y_ <= chip.y_ + aroundEffMass_) {
                        vector.Add(chip);
                    }
                }
            }

            bool flag2 = vector.Size() == 0;
            data.Chip result;
            if (flag2) {
                result = null;
            }
            else {
                result = vector.ElementAt(main.AppData.Random(vector.Size()));
            }

            return result;
        }

        /// <summary>
        /// Returns a random chip whose productId_ matches the human's home product, or null when
        /// there is none.
        /// </summary>
        public data.Chip SeekTargetChipHome() {
            Vector<data.Chip> vector = new Vector<data.Chip>();
            for (int i = 0; i < form.GameForm.allChips_.Size(); i++) {
                data.Chip chip = form.GameForm.allChips_.ElementAt(i % form.GameForm.allChips_.Size());
                if (chip.productId_ == this.GetMyHomeProductId()) {
                    vector.Add(chip);
                }
            }

            bool flag2 = vector.Size() == 0;
            data.Chip result;
            if (flag2) {
                result = null;
            }
            else {
                result = vector.ElementAt(main.AppData.Random(vector.Size()));
            }

            return result;
        }

        public void GoToHome() {
            this.GoToHome(false);
        }

        public void GoToHome(bool force) {
            // The first trip home while ExEventFlag_[STATE_CAMERA] is false shows talk 47 and talk
            // form 48 and sets event flag 10026.
            if (!form.GameForm.ExEventFlag_[STATE_CAMERA]) {
                Assets.Scripts.data.Talk targetTalk = main.AppData.GetTargetTalk(47);
                Human.apdat_.Push(form.SubForm.MakeTalkForm(this.id_, targetTalk.text_));
                form.GameForm.MakeTalkForm2(48);
                form.GameForm.SetExEventFlagTrue(10026);
            }

            // Without force, only humans who have entered are sent home. force also routes those
            // who have not.
            if (!force) {
                if (this.entered_) {
                    if (this.live_) {
                        this.GoToHome_Live();
                    }
                    else {
                        if (!this.live_) {
                            this.GoToHome_NotLive();
                        }
                    }
                }
            }
            else {
                if (this.live_) {
                    this.GoToHome_Live();
                }
                else {
                    if (!this.live_) {
                        this.GoToHome_NotLive();
                    }
                }
            }
        }

        /// <summary>
        /// Releases the target chip for others, walks out through the exit when inside, continues
        /// to row 59, ends with code 4 and marks returnHome_.
        /// </summary>
        public void GoToHome_NotLive() {
            if (this.targetChip_ != null) {
                this.targetChip_.useOk_ = true;
            }

            if (this.entered_) {
                this.AddScript(3, Human.exit_x, Human.exit_y, (int) this.speed_);
                this.AddScript(1, Human.exit_x, Human.exit_y + 2, (int) this.speed_);
            }

            this.AddScript(3, Human.exit_x, 59, (int) this.speed_);
            this.AddScript(4);
            this.SetReturnHome(true);
        }

        /// <summary>
        /// Releases the old target and heads for a random home chip with code 18. returnHome_ is
        /// set even when no home chip exists and nothing was queued.
        /// </summary>
        public void GoToHome_Live() {
            if (this.targetChip_ != null) {
                this.targetChip_.useOk_ = true;
            }

            this.targetChip_ = null;
            this.targetChip_ = this.SeekTargetChipHome();
            if (this.targetChip_ != null) {
                this.AddScript(3, this.targetChip_.GetStartX(), this.targetChip_.GetStartY(), (int) this.speed_);
                this.AddScript(18);
            }

            this.SetReturnHome(true);
        }

        /// <summary>
        /// Shows text 4 for 100, then walks to (4, 57) and to the right edge of the restricted
        /// area, at row 57, 58 or 59, depending on Random(3). It ends with code 4.
        /// </summary>
        public void GoToHomeBrief() {
            this.SetFukidashi(4, 100, 0);
            this.AddScript(1, 4, 57, (int) this.speed_);
            this.AddScript(1, form.GameForm.RESTRICT_AREA_X - 1,
                60 - main.AppData.Random(3) - 1, (int) this.speed_);
            this.AddScript(4);
            this.SetReturnHome(true);
        }

        /// <summary>
        /// Chooses a chip to use. Each chip that passes the filters gets a score of GetPop plus
        /// Random(300), the scores are sorted, and candidates are then taken in sorted order with a
        /// one-in-three roll each. The result may be null.
        /// </summary>
        public void SeekTargetChip(Vector<data.Chip> chipAll) {
            int num = chipAll.Size();
            // The previous target's usingNow_ is cleared before any new pick, even if the new
            // search finds nothing.
            if (this.targetChip_ != null) {
                this.targetChip_.usingNow_ = false;
            }

            this.targetChip_ = null;
            if (num == 0) {
                this.targetChip_ = null;
            }
            else {
                // The arrays are sized from chipAll, while the scan reads form.GameForm.allChips_.
                // The callers shown pass that same vector. Only the first num2 entries hold
                // candidates.
                int[] array = new int[num];
                int[] array2 = new int[num];
                int num2 = 0;
                int num3 = main.AppData.Random(form.GameForm.allChips_.Size());
                for (int i = num3; i < num3 + form.GameForm.allChips_.Size(); i++) {
                    int num4 = i % form.GameForm.allChips_.Size();
                    data.Chip chip = form.GameForm.allChips_.ElementAt(num4);
                    if (this.GetTargetPointInArea((int) chip.x_, (int) chip.y_)) {
                        if (!(chip.x_ >= form.GameForm.RESTRICT_AREA_X ||
                              chip.y_ < form.GameForm.RESTRICT_AREA_Y)) {
                            if (form.GameForm.GetOpenMap((int) chip.x_, (int) chip.y_)) {
                                if (!(form.GameForm.GetAreaKind((int) chip.x_, (int) chip.y_) == -1)) {
                                    int num5 = main.AppData.Random(100);
                                    // Age gate: a chip passes when its age percent is above
                                    // Random(100) - 12. Example: at 30%, rolls up to 41 pass.
                                    if (!((double) chip.GetTargetAgePercent(this.age_) <= (double) (num5 - 12))) {
                                        if (!chip.IsOnlyObject()) {
                                            if (!(chip.maxUseAmount_ <= chip.GetUseHumanAmount())) {
                                                if (!this.useChip_[chip.kind_]) {
                                                    if (chip.constFinish_ && chip.CheckSeekUseOk()) {
                                                        array[num2] = num4;
                                                        array2[num2] = chip.GetPop();
                                                        int num6 = main.AppData.Random(300);
                                                        array2[num2] += num6;
                                                        num2++;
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

                int[][] bubbleSort = form.SubForm.GetBubbleSort(array2, array);
                for (int j = 0; j < array.Length; j++) {
                    array2[j] = bubbleSort[0][j];
                    array[j] = bubbleSort[1][j];
                }

                for (int k = 0; k < num2; k++) {
                    if (main.AppData.Random(3) == 1) {
                        data.Chip chip2 = form.GameForm.allChips_.ElementAt(array[k]);
                        // Wood chips are skipped unless CheckGatherMap accepts them. constFinish_
                        // and CheckSeekUseOk are checked again before the chip is claimed by
                        // adding one seeking human.
                        if (!(!form.GameForm.CheckGatherMap(chip2) && chip2.IsWood())) {
                            if (chip2.constFinish_ && chip2.CheckSeekUseOk()) {
                                chip2.AddSeekHumanAmount(1);
                                this.targetChip_ = chip2;
                                break;
                            }
                        }
                    }
                }
            }
        }
    }
}
