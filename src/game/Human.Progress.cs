/*
 * Handles a person's level rewards, stat growth, stamina, income, home area and the effects
 * triggered around their tile. GetRewardCheck looks up the base record in AppData and, at the
 * first level tier still unclaimed, queues a talk and either runs an event or hands the reward to
 * GetReward. GetReward then queues its own talk and event forms on apdat_ and applies the gain
 * through GameForm. CheckProgressStatus fills the shared tUpStaList_ buffer, and ExeUpStatus
 * applies that buffer through SetProgressEff and clears it, so the two must run in that order.
 * Several getters add owned CompItem bonuses from GameForm to base values.
 */
namespace game
{
    using System;

    using java.util;

    using Assets.Scripts.data;
    using data;
    using form;
    using main;
    using bririlin.unity.util;

    public partial class Human
    {
        /// <summary>
        /// Maps a reward kind and its data id to a rarity. Kinds 1, 2, 8 and 9 read the rarity from
        /// the chip, animal, item or block data. Kinds 3 to 7 are fixed at 3, and kind 0 or any
        /// unlisted kind gives 0.
        /// </summary>
        public static int GetRewardRare(int rewardKind, int rewardVal)
        {
            int ret;

            ret = 0;

            switch (rewardKind)
            {
                case 0:
                    ret = 0;
                    break;

                case 1:
                    Chip c = AppData.GetTargetChip(rewardVal);
                    ret = c.GetRareFromKind(c.kind_);
                    break;

                case 2:
                    Animal a = AppData.GetTargetAnimal(rewardVal);
                    ret = a.GetRareFromKind();
                    break;

                // Kinds 3 through 7 all share the same fixed rarity of 3.
                case 3:
                    ret = 3;
                    break;

                case 4:
                    ret = 3;
                    break;

                case 5:
                    ret = 3;
                    break;

                case 6:
                    ret = 3;
                    break;

                case 7:
                    ret = 3;
                    break;

                case 8:
                    Item i = AppData.GetTargetItem(rewardVal);
                    ret = i.rare_;
                    break;

                case 9:
                    Block b = AppData.GetTargetBlock(rewardVal);
                    ret = b.rare_;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Grants at most one level reward per call. It reads the base record from AppData, not
        /// this instance. It sets the claimed flag on both this instance and that record, so a tier
        /// is skipped once either copy has it.
        /// </summary>
        public void GetRewardCheck()
        {
            Human f = AppData.GetTargetBaseHuman(id_);
            if (f == null)
            {
                Log.Print("★★★★★ GetRewardCheck でキャラ取得失敗 ★★★★★");
                return;
            }

            int kind = -1;
            int val = -1;

            string talkText = string.Empty;
            // The intro talk depends on male_ and on whether age_ is exactly 0; any other age
            // takes the second talk of each pair.
            if (f.male_)
            {
                if (f.age_ == 0)
                {
                    talkText = AppData.GetTargetTalkString((int)Asset.TALK.TALK_EVENT_OLD_MALE);
                }
                else
                {
                    talkText = AppData.GetTargetTalkString((int)Asset.TALK.TALK_EVENT_YOUNG_MALE);
                }
            }
            else if (!f.male_)
            {
                if (f.age_ == 0)
                {
                    talkText = AppData.GetTargetTalkString((int)Asset.TALK.TALK_EVENT_OLD_FEMALE);
                }
                else
                {
                    talkText = AppData.GetTargetTalkString((int)Asset.TALK.TALK_EVENT_YOUNG_FEMALE);
                }
            }

            // Uses the raw lv_ of the base record, which is one below GetLv(). So thresholds 1, 7
            // and 14 correspond to displayed levels 2, 8 and 15.
            int culcLv = f.lv_;
            // The else-if chain claims only the lowest unclaimed tier. A record that jumped past
            // level 14 with nothing claimed collects tier A now, then B and C on later calls.
            if (culcLv >= 1 && getReward_[0] == false && f.getReward_[0] == false)
            {
                apdat_.Push(SubForm.MakeTalkForm(id_, talkText));

                getReward_[0] = true;
                f.getReward_[0] = true;

                kind = reward_A_[0];
                val = reward_A_[1];
            }
            else if (culcLv >= 7 && getReward_[1] == false && f.getReward_[1] == false)
            {
                apdat_.Push(SubForm.MakeTalkForm(id_, talkText));

                getReward_[1] = true;
                f.getReward_[1] = true;

                kind = reward_B_[0];
                val = reward_B_[1];
            }
            else if (culcLv >= 14 && getReward_[2] == false && f.getReward_[2] == false)
            {
                apdat_.Push(SubForm.MakeTalkForm(id_, talkText));

                getReward_[2] = true;
                f.getReward_[2] = true;

                kind = reward_C_[0];
                val = reward_C_[1];
            }

            if (kind != -1)
            {
                // Kind 10 treats val as an event id and runs that event instead of calling
                // GetReward. The follow-up talk is chosen from the first script entry's first
                // value.
                if (kind == 10)
                {
                    int eventId = val;
                    FixEvent fe = AppData.GetTargetEvent(eventId);
                    if (fe != null)
                    {
                        // ExeEvent(true) is called once per entry in moveScript_.
                        for (int j = 0; j < fe.moveScript_.Length; j++)
                        {
                            fe.ExeEvent(true);
                        }
                    }

                    string talk = string.Empty;
                    // Only the listed run types queue a second talk; any other type leaves talk
                    // empty, and the check below then skips the push.
                    int runType = fe.moveScript_[0][0];
                    switch (runType)
                    {
                        case 32:
                            talk = AppData.GetTargetTalkString((int)Asset.TALK.TALK_GET_CHIP);
                            break;

                        case 31:
                            talk = AppData.GetTargetTalkString(616);
                            break;

                        case 7:
                            talk = AppData.GetTargetTalkString((int)Asset.TALK.TALK_GET_INVEST);
                            break;

                        case 8:
                            talk = AppData.GetTargetTalkString((int)Asset.TALK.TALK_GET_RESEARCH);
                            break;

                        case 12:
                            talk = AppData.GetTargetTalkString((int)Asset.TALK.TALK_GET_NEW_CHALLENGE);
                            break;

                        case 21:
                            talk = AppData.GetTargetTalkString((int)Asset.TALK.TALK_GET_ANIMAL);
                            break;
                    }

                    if (talk != string.Empty)
                    {
                        apdat_.Push(SubForm.MakeTalkForm(id_, talk));
                    }
                }
                else
                {
                    GetReward(kind, val, culcLv);
                }
            }
        }

        /// <summary>
        /// Queues the talk for the reward kind, then applies the gain and usually queues an event
        /// form describing it. tLv is the raw level passed by GetRewardCheck; it only scales money
        /// rewards.
        /// </summary>
        public void GetReward(int kind, int val, int tLv)
        {
            int talkId = 0;

            switch (kind)
            {
                case 0:
                    talkId = (int)Asset.TALK.TALK_GET_MONEY;
                    break;

                case 1:
                    talkId = (int)Asset.TALK.TALK_GET_CHIP;
                    break;

                case 2:
                    talkId = (int)Asset.TALK.TALK_GET_ANIMAL;
                    break;

                case 3:
                    talkId = (int)Asset.TALK.TALK_GET_INVEST;
                    break;

                case 4:
                    talkId = (int)Asset.TALK.TALK_GET_RESEARCH;
                    break;

                case 5:
                    talkId = (int)Asset.TALK.TALK_GET_BBS_A;
                    break;

                case 6:
                    talkId = (int)Asset.TALK.TALK_GET_BBS_B;
                    break;

                case 7:
                    talkId = (int)Asset.TALK.TALK_GET_NEW_CHALLENGE;
                    break;

                case 8:
                    talkId = (int)Asset.TALK.TALK_GET_ITEM;
                    break;

                case 9:
                    talkId = (int)Asset.TALK.TALK_GET_BLOCK;
                    break;
            }

            int luckVal = AppData.Random(2);

            luckVal = 1;

            // Money rewards always replace the kind's talk with TALK_GET_MONEY_HAPPEN.
            if (kind == 0)
            {
                talkId = (int)Asset.TALK.TALK_GET_MONEY_HAPPEN;
            }


            // When the talk id has no Talk data, only a log line is written, and the reward below
            // is still applied.
            Talk talk = AppData.GetTargetTalk(talkId);
            if (talk == null)
            {
                Log.Print("◆◆◆ MakeTalkForm エラー talkKind : " + talkId + " ◆◆◆");
            }
            else
            {
                apdat_.Push(SubForm.MakeTalkForm(id_, talk));
            }

            string text = string.Empty;
            switch (kind)
            {
                case 0:
                    if (luckVal == 1)
                    {
                        // The base amount is (Random(4) + 5) × 1000. It is multiplied by 1, 4 or 8
                        // only when tLv equals 1, 7 or 14. For example, Random returning 2 at tLv
                        // 7 gives 7000 × 4 = 28000. Any other tLv keeps the base amount.
                        int m = AppData.Random(4) + 5;
                        m *= 1000;

                        if (tLv == 1)
                        {
                            m *= 1;
                        }
                        if (tLv == 7)
                        {
                            m *= 4;
                        }
                        if (tLv == 14)
                        {
                            m *= 8;
                        }

                        text = StringUtil.Replace(LT("お金を\n<co=2222FF><0>Ｇ</co>もらいました"), string.Empty + m);
                        apdat_.Push(SubForm.MakeEventForm(text, string.Empty, true));
                        apdat_.AddMoney(m);
                    }
                    else
                    {
                        int p = 1;
                        text = StringUtil.Replace(LT("<0>を\n<co=2222FF><1>枚</co>もらいました"), GameForm.wanpakuName_ + "\t" + p);
                        apdat_.Push(SubForm.MakeEventForm(text, string.Empty, true));
                        GameForm.AddMedal(p);
                    }
                    break;

                case 1:
                    Chip chip = AppData.GetTargetChip(val);
                    GameForm.AddHaveChip(chip.kind_);
                    text = StringUtil.Replace(LT("<co=2222FF><0></co>\nをもらいました"), chip.name_);
                    apdat_.Push(SubForm.MakeEventForm(text, string.Empty, true));
                    break;

                case 2:
                    Animal animal = AppData.GetTargetAnimal(val);
                    text = StringUtil.Replace(LT("<co=2222FF><0></co>が\nやってきました"), animal.name_);
                    apdat_.Push(SubForm.MakeNewComerForm(text, string.Empty, val));
                    break;

                // Kinds 3 to 7 only unlock something in GameForm and queue no event form beyond
                // the talk pushed above.
                case 3:
                    GameForm.SetInvestAvailable_(val);
                    break;

                case 4:
                    GameForm.SetResearchAvailable_(val);
                    break;

                case 5:
                    GameForm.AddNewBbsData((int)Bbs.KIND.BBS, val, 9);
                    break;

                case 6:
                    GameForm.AddNewBbsData((int)Bbs.KIND.CONSIDR, val, 10);
                    break;

                case 7:
                    GameForm.AddNewChallenge(val);
                    break;

                case 8:
                    Item item = AppData.GetTargetItem(val);
                    GameForm.AddHaveItem(item.kind_);

                    text = StringUtil.Replace(LT("<co=2222FF><0></co>\nをもらいました"), item.name_);
                    apdat_.Push(SubForm.MakeEventForm(text, string.Empty, true));
                    break;

                case 9:
                    Block block = AppData.GetTargetBlock(val);
                    GameForm.AddHaveBlock(block.kind_);

                    text = StringUtil.Replace(LT("<co=2222FF><0></co>\nをもらいました"), block.name_);
                    apdat_.Push(SubForm.MakeEventForm(text, string.Empty, true));
                    break;
            }
        }

        public Job GetJob()
        {
            return AppData.GetTargetJob(jobId_);
        }

        /// <summary>
        /// Rolls whether using chip c raises one of this person's four stats. It returns false
        /// early for band_ members and on a Random(3) result of 1 or less. Otherwise it leaves at
        /// most one nonzero entry in tUpStaList_, and ExeUpStatus applies it.
        /// </summary>
        public bool CheckProgressStatus(Chip c)
        {
            if (band_)
            {
                return false;
            }

            if (AppData.Random(3) <= 1)
            {
                return false;
            }

            bool upStatus = false;

            tUpStaList_[0] = 0;
            tUpStaList_[1] = 0;
            tUpStaList_[2] = 0;
            tUpStaList_[3] = 0;

            // Each gap is the chip's target value minus the current base stat. For example, a
            // target of 120 against a Sport of 50 gives a gap of 70.
            int[] progressStatusVal = c.GetProgressStaList();
            int tStatusSport = progressStatusVal[0] - GameForm.GetHumanBaseData(id_).staSport_;
            int tStatusIQ = progressStatusVal[1] - GameForm.GetHumanBaseData(id_).staIQ_;
            int tStatusSense = progressStatusVal[2] - GameForm.GetHumanBaseData(id_).staSense_;
            int tStatusCharm = progressStatusVal[3] - GameForm.GetHumanBaseData(id_).staCharm_;
            // A negative target means the chip does not train that stat, so its gap is zeroed
            // whatever the base stat is.
            if (progressStatusVal[0] < 0)
            {
                tStatusSport = 0;
            }
            if (progressStatusVal[1] < 0)
            {
                tStatusIQ = 0;
            }
            if (progressStatusVal[2] < 0)
            {
                tStatusSense = 0;
            }
            if (progressStatusVal[3] < 0)
            {
                tStatusCharm = 0;
            }

            // Each gap is scaled by a random percentage. A gap of 70 with Random(100) returning 40
            // becomes 70 × 40 / 100 = 28.
            tStatusSport = tStatusSport * AppData.Random(100) / 100;
            tStatusIQ = tStatusIQ * AppData.Random(100) / 100;
            tStatusSense = tStatusSense * AppData.Random(100) / 100;
            tStatusCharm = tStatusCharm * AppData.Random(100) / 100;

            // The probability comes from the scaled gap before AdjustStatus replaces it with a
            // step. Swapping these two blocks would feed steps into CulcPercent.
            int probSport, probIQ, probSense, probCharm;
            probSport = CulcPercent(tStatusSport);
            probIQ = CulcPercent(tStatusIQ);
            probSense = CulcPercent(tStatusSense);
            probCharm = CulcPercent(tStatusCharm);

            tStatusSport = AdjustStatus(tStatusSport);
            tStatusIQ = AdjustStatus(tStatusIQ);
            tStatusSense = AdjustStatus(tStatusSense);
            tStatusCharm = AdjustStatus(tStatusCharm);

            // Each stat rolls independently with apdat_.RandPer, so several entries can be set at
            // once.
            if (apdat_.RandPer(probSport))
            {
                tUpStaList_[0] = tStatusSport;
            }
            if (apdat_.RandPer(probIQ))
            {
                tUpStaList_[1] = tStatusIQ;
            }
            if (apdat_.RandPer(probSense))
            {
                tUpStaList_[2] = tStatusSense;
            }
            if (apdat_.RandPer(probCharm))
            {
                tUpStaList_[3] = tStatusCharm;
            }

            int upCount = 0;
            for (int i = 0; i < 4; i++)
            {
                if (tUpStaList_[i] != 0)
                {
                    upCount++;
                }
            }

            // When more than one stat rose, entries are cleared cyclically from a random start
            // until one is left. For example, with rises at 0, 2 and 3 and r = 2, index 2 and then
            // 3 are cleared and Sport survives.
            if (upCount > 1)
            {
                int r = AppData.Random(4);
                for (int i = r; i < r + 4; i++)
                {
                    int ii = i % 4;
                    if (tUpStaList_[ii] != 0)
                    {
                        tUpStaList_[ii] = 0;
                        upCount--;
                        if (upCount <= 1)
                        {
                            break;
                        }
                    }
                }
            }

            // Applies and clears the buffer; upStatus is true when any entry was nonzero.
            upStatus = ExeUpStatus();

            if (upStatus)
            {
                // showTalk31_ is set only while ExEventFlag_[14] is still false. The flag is then
                // set through SetExEventFlagTrue(10014) on every stat rise.
                if (!GameForm.ExEventFlag_[14])
                {
                    GameForm.showTalk31_ = 40;
                }
                GameForm.SetExEventFlagTrue(10014);
            }

            return upStatus;
        }

        /// <summary>
        /// Applies each nonzero tUpStaList_ entry via SetProgressEff in Sport, IQ, Sense, Charm
        /// order. It then zeroes the buffer so a later call cannot reapply the same rises.
        /// </summary>
        public bool ExeUpStatus()
        {
            bool upStatus = false;

            int x, y;
            x = GetQuaX();
            y = GetQuaY();

            if (tUpStaList_[0] != 0)
            {
                SetProgressEff(0, tUpStaList_[0]);
                upStatus = true;
            }
            if (tUpStaList_[1] != 0)
            {
                SetProgressEff(1, tUpStaList_[1]);
                upStatus = true;
            }
            if (tUpStaList_[2] != 0)
            {
                SetProgressEff(2, tUpStaList_[2]);
                upStatus = true;
            }
            if (tUpStaList_[3] != 0)
            {
                SetProgressEff(3, tUpStaList_[3]);
                upStatus = true;
            }

            tUpStaList_[0] = 0;
            tUpStaList_[1] = 0;
            tUpStaList_[2] = 0;
            tUpStaList_[3] = 0;
            return upStatus;
        }

        /// <summary>
        /// Turns a scaled stat gap into a percent chance for apdat_.RandPer. Gaps of 200 or more
        /// give EFFECT_SATISFACTION_FRAME; 80 and up give 40, 40 and up give 30, 20 and up give 20,
        /// and 10 and up give 10. Gaps from -20 to 9 give 0, and gaps below -20 give 30.
        /// </summary>
        public int CulcPercent(int val)
        {
            int ret = 0;
            if (val >= 200)
            {
                ret = EFFECT_SATISFACTION_FRAME;
            }
            else if (val >= 100)
            {
                ret = 40;
            }
            else if (val >= 80)
            {
                ret = 40;
            }
            else if (val >= 60)
            {
                ret = 30;
            }
            else if (val >= 40)
            {
                ret = 30;
            }
            else if (val >= 20)
            {
                ret = 20;
            }
            else if (val >= 10)
            {
                ret = 10;
            }
            else if (val < -20)
            {
                ret = 30;
            }
            return ret;
        }

        /// <summary>
        /// Converts a scaled gap into the signed step stored in tUpStaList_. A zero gap stays zero,
        /// so that stat counts as unchanged.
        /// </summary>
        public int AdjustStatus(int val)
        {
            int ret = 0;
            if (val > 0)
            {
                if (val >= EFFECT_SATISFACTION_FRAME)
                {
                    ret = 3;
                }
                if (val >= 30)
                {
                    ret = 2;
                }
                if (val > 0)
                {
                    ret = 1;
                }
            }
            else
            {
                if (val <= -50)
                {
                    ret = -3;
                }
                if (val <= -30)
                {
                    ret = -2;
                }
                if (val < 0)
                {
                    ret = -1;
                }
            }
            return ret;
        }

        /// <summary>
        /// Active aura flags add to the step cumulatively: yellow +1, red +3, rainbow +5. A step of
        /// 1 with yellow and red active becomes 5.
        /// </summary>
        public void SetProgressEff(int kind, int val)
        {
            if (fireNowYellow_ == true)
            {
                val++;
            }
            if (fireNowRed_ == true)
            {
                val += 3;
            }
            if (fireNowRainbow_ == true)
            {
                val += 5;
            }

            // Removes the aura before the status-up effect is shown.
            EraseAura2();

            apdat_.AddEffectStatusUp(
                GetQuaX() + 8,
                GetQuaY() - 13,
                kind,
                val,
                productId_
            );

            // The boosted value is added to the GameForm base-data record for id_, not to this
            // instance's sta fields. Kinds outside 0 to 3 show the effect but change no stat.
            switch (kind)
            {
                case 0: GameForm.GetHumanBaseData(id_).staSport_ += val; break;
                case 1: GameForm.GetHumanBaseData(id_).staIQ_ += val; break;
                case 2: GameForm.GetHumanBaseData(id_).staSense_ += val; break;
                case 3: GameForm.GetHumanBaseData(id_).staCharm_ += val; break;
            }
        }

        /// <summary>
        /// Returns 0 when jobId_ has no Job data; otherwise it returns that job's stamina boost.
        /// </summary>
        public int GetStaminaFromJob()
        {
            int ret = 0;

            Job j = AppData.GetTargetJob(jobId_);
            if (j != null)
            {
                ret += AppData.GetTargetJob(jobId_).GetStaminaBoost();
            }

            return ret;
        }

        /// <summary>
        /// The maximum is 100 + job boost + 10 per level, plus effVal_ × owned count for three
        /// stamina CompItems. With no boost and no items at level 3, that is 130.
        /// </summary>
        public int GetStaminaMax()
        {
            int ret = 0;

            ret = 100 + GetStaminaFromJob();
            ret += GetLv() * 10;

            CompItem ci;
            int cnt;

            int id = Human.STATE_EGG;
            ci = AppData.GetTargetCompItem(id);
            cnt = GameForm.GetHaveCompItem(id);
            ret += ci.effVal_ * cnt;

            /* なわとび */
            id = Human.STATE_NAWATOBI;
            ci = AppData.GetTargetCompItem(id);
            cnt = GameForm.GetHaveCompItem(id);
            ret += ci.effVal_ * cnt;

            /* カメラ */
            id = Human.STATE_CAMERA;
            ci = AppData.GetTargetCompItem(id);
            cnt = GameForm.GetHaveCompItem(id);
            ret += ci.effVal_ * cnt;

            // The result is clamped to LV_MAX.
            if (ret > LV_MAX)
            {
                ret = LV_MAX;
            }

            return ret;
        }

        /// <summary>
        /// Picks a gauge frame from interest_ as a whole-number percent of GetStaminaMax(). For
        /// example, 50 of 200 gives 25 and frame 2.
        /// </summary>
        public int GetStaminaGaugeFrame()
        {
            int ret = 0;

            // Integer division can make per zero while interest_ is still positive, such as 1 of
            // 130. That case keeps frame 2, and only interest_ of 0 or less shows frame 3.
            int per = interest_ * 100 / GetStaminaMax();
            if (per >= 60)
            {
                ret = 0;
            }
            else if (per >= 30)
            {
                ret = 1;
            }
            else if (per > 0)
            {
                ret = 2;
            }
            else if (per == 0)
            {
                if (interest_ <= 0)
                {
                    ret = 3;
                }
                else
                {
                    ret = 2;
                }
            }

            return ret;
        }

        /// <summary>
        /// Scales the job income by 1 + (level − 1) / 10, truncated to int. For example, 1000 at
        /// level 5 becomes 1000 × 1.4 = 1400.
        /// </summary>
        public int GetIncome()
        {
            Human h = GetThisBaseHuman();
            int ret = 0;

            ret = GetJob().GetIncome();

            int lvUpdata = h.GetLv() - 1;

            double control = 1.0d;

            control = 1.0d + (lvUpdata / 10.0d);

            ret = (int)(ret * control);

            return ret;
        }

        /// <summary>
        /// Returns one tenth of the job income, truncated. That is the amount each level adds in
        /// GetIncome.
        /// </summary>
        public int GetLvUpIncomeUp()
        {
            int ret = 0;

            ret = (int)(GetJob().GetIncome() / 10.0d);

            return ret;
        }

        /// <summary>
        /// Levels are 1-based here while the stored lv_ is 0-based.
        /// </summary>
        public int GetLv()
        {
            return GetThisBaseHuman().lv_ + 1;
        }

        /// <summary>
        /// Maps event option kinds 0, 1 and 2 to dungeon kinds 3, 8 and 13; any other value gives
        /// 0.
        /// </summary>
        public int EventOptKindToDangeonKind(int eventOptKind)
        {
            int ret = 0;

            switch (eventOptKind)
            {
                case 0:
                    ret = 3;
                    break;

                case 1:
                    ret = 8;
                    break;

                case 2:
                    ret = 13;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Releases the current targets: it gives back one use on the target chip and clears the
        /// reserved_ flag on the liked animal. Both references and useChipFrame_ are reset, so
        /// calling it again is harmless.
        /// </summary>
        public void ResetTarget()
        {
            if (targetChip_ != null)
            {
                targetChip_.SubUseCount(1);
                targetChip_ = null;
            }
            if (likeAnimal_ != null)
            {
                likeAnimal_.reserved_ = false;
                likeAnimal_ = null;
                Log.Print("■");
            }
            useChipFrame_ = 0;
        }

        /// <summary>
        /// States 0, 1, 5, 10, 13 and 15 block a reset; every other state allows one.
        /// </summary>
        public bool IsResetOKState()
        {
            bool rEnd = true;

            if (state_ == 1 ||
                state_ == 15 ||
                state_ == 5 ||
                state_ == 10 ||
                state_ == 0 ||
                state_ == 13)
            {
                rEnd = false;
            }

            return rEnd;
        }

        /// <summary>
        /// band_ members get a fixed large requirement instead of the formula.
        /// </summary>
        public int GetNeedNextLvExp()
        {
            if (band_)
            {
                return 99999999;
            }

            int ret = 0;
            int n;

            n = GetLv() + 1;

            // With n = GetLv() + 1, the requirement is (n + 10n²) / 5 + 10 in integer math. For
            // example, at lv_ 0, n = 2 gives 42 / 5 + 10 = 18.
            ret = (n + 10 * n * n) / 5 + 10;

            return ret;
        }

        /// <summary>
        /// Item count is 1 + Random(base IQ) / 100, capped at 10. A base IQ of 450 with a roll of
        /// 320 gives 4. It uses the base record's staIQ_ rather than GetStaIQ_, so CompItem bonuses
        /// do not count.
        /// </summary>
        public int CulcGetItemAmount()
        {
            int ret;

            ret = 1;

            ret += AppData.Random(GameForm.GetHumanBaseData(id_).staIQ_) / 100;
            if (ret > 10)
            {
                ret = 10;
            }

            return ret;
        }

        /// <summary>
        /// Runs only while no home is set (-1). The loop does not break, so the last chip in
        /// allChips_ with baseFlag_ becomes home.
        /// </summary>
        public void SeekAndSetMyHome()
        {
            if (GetMyHomeProductId() == -1)
            {
                for (int i = 0; i < GameForm.allChips_.Size(); i++)
                {
                    Chip c = GameForm.allChips_.ElementAt(i);
                    if (c.baseFlag_)
                    {
                        SetMyHomeProductId(c.productId_);
                    }
                }
            }
        }

        public void SetMyHomeProductId(int id)
        {
            myHomeProductId_ = id;
        }

        public int GetMyHomeProductId()
        {
            return myHomeProductId_;
        }

        /// <summary>
        /// Linear search of allChips_ for the stored home productId; returns null when no chip
        /// matches.
        /// </summary>
        public Chip GetMyHome()
        {
            for (int i = 0; i < GameForm.allChips_.Size(); i++)
            {
                Chip c = GameForm.allChips_.ElementAt(i);
                if (c.productId_ == GetMyHomeProductId())
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds a 60×60 grid that marks the home chip's surrounding area. Everything stays false
        /// when there is no home.
        /// </summary>
        public bool[][] GetNearArea(bool live)
        {
            bool[][] ret = JTool.MakeArray<bool[][]>(new int[]{ 60, 60 });
            int i, j;
            for (i = 0; i < 60; i++)
            {
                for (j = 0; j < 60; j++)
                {
                    ret[i][j] = false;
                }
            }

            Chip home = GetMyHome();
            if (home != null)
            {
                int sx = (int)home.x_;
                int sy = (int)home.y_;
                int sz = home.aroundEffMass_;

                // The marked block spans x from sx − sz to sx + sz and y from sy − 1 − sz to sy +
                // sz − 1, clipped to the grid. With sx = sy = 10 and sz = 2, that is x 8–12 and y
                // 7–11.
                for (int x = sx - sz; x < sx + 1 + sz; x++)
                {
                    if (x < 0 || x >= 60)
                    {
                        continue;
                    }
                    for (int y = sy - 1 - sz; y < sy + sz; y++)
                    {
                        if (y < 0 || y >= 60)
                        {
                            continue;
                        }
                        ret[x][y] = true;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Anyone not live_ treats every point as inside. Otherwise the answer comes from
        /// nowNearArea_, so x and y must be valid indices into it.
        /// </summary>
        public bool GetTargetPointInArea(int x, int y)
        {
            if (!live_)
            {
                return true;
            }

            return nowNearArea_[x][y];
        }

        public void SeekVehicle()
        {
        }

        /// <summary>
        /// The later checks override the earlier ones, so the strongest active aura wins: rainbow
        /// 10, red 7, yellow 4. Any active aura also sets GameForm.auraShowUp_.
        /// </summary>
        public int GetAuraSpeed()
        {
            int ret = 0;

            if (fireNowYellow_)
            {
                ret = 4;
            }
            if (fireNowRed_)
            {
                ret = 7;
            }
            if (fireNowRainbow_)
            {
                ret = 10;
            }

            if (ret > 0)
            {
                GameForm.auraShowUp_ = true;
            }

            return ret;
        }

        /// <summary>
        /// Launches a flying-object effect from just above this person to the animal's screen
        /// position. Nothing happens if no animal has that productId.
        /// </summary>
        public void MakeLikeToAnimal(int animalProductId)
        {
            Animal animal = GameForm.GetAnimalFromProductId(animalProductId);

            if (animal == null)
            {
                return;
            }

            int sx, sy, dx, dy;
            sx = GetQuaX() + 14;
            sy = GetQuaY() - 10;

            dx = animal.GetQuaX() + 14;
            dy = animal.GetQuaY() + 8;

            apdat_.AddEffectFlyingObjectAnimal(sx, sy, dx, dy, animalProductId, id_);
        }

        /// <summary>
        /// Checks the four adjacent tiles. The start points are shifted by ±28 and ±14 screen
        /// pixels per tile step, and every effect flies to the same point near this person.
        /// </summary>
        public void CheckAroundChip()
        {
            int sx, sy, tx, ty;
            sx = GetQuaX() + 14;
            sy = GetQuaY() + 5;

            tx = GetQuaX() + 18;
            ty = GetQuaY() + 6;

            CheckChip((int)x_ - 1, (int)y_, sx - 28, sy + 14, tx, ty);
            CheckChip((int)x_ + 1, (int)y_, sx + 28, sy - 14, tx, ty);
            CheckChip((int)x_, (int)y_ - 1, sx - 28, sy - 14, tx, ty);
            CheckChip((int)x_, (int)y_ + 1, sx + 28, sy + 14, tx, ty);
        }

        /// <summary>
        /// Each neighbour passes a 10% roll on its own. It then spawns one effect if the wood map's
        /// first value is 0 and another if brightness is 100 or more, so one tile can spawn two.
        /// </summary>
        public void CheckChip(int x, int y, int startQuaX, int startQuaY, int endQuaX, int endQuaY)
        {
            int prob = 10;
            if (!apdat_.RandPer(prob))
            {
                return;
            }

            // Tiles outside the 60×60 map are ignored after the roll.
            if (x >= 0 && x < 60 && y >= 0 && y < 60)
            {
                int[] wm = GameForm.GetWoodMap(x, y);
                if (wm[0] == 0)
                {
                    apdat_.AddEffectFlyingObjectFromWood(startQuaX, startQuaY, endQuaX, endQuaY, id_);
                }

                int bm = GameForm.GetBrightMap(x, y);
                if (bm >= 100)
                {
                    apdat_.AddEffectFlyingObjectFromWood(startQuaX, startQuaY, endQuaX, endQuaY, id_);
                }
            }
        }

        /// <summary>
        /// Applies challenge progress from the four adjacent tiles, one call per tile.
        /// </summary>
        public void CheckAroundChallengeObject()
        {
            CheckChallengeObject((int)x_ - 1, (int)y_);
            CheckChallengeObject((int)x_ + 1, (int)y_);
            CheckChallengeObject((int)x_, (int)y_ - 1);
            CheckChallengeObject((int)x_, (int)y_ + 1);
        }

        /// <summary>
        /// A dungeon tool in challenge on the tile takes priority. The first match reduces the
        /// challenge counter and returns, so the chip on that tile is not checked.
        /// </summary>
        public void CheckChallengeObject(int x, int y)
        {
            for (int i = 0; i < GameForm.dangeonTools_.Size(); i++)
            {
                DangeonTool dc = GameForm.dangeonTools_.ElementAt(i);
                if (dc.IsChallengeNow())
                {
                    if ((int)dc.x_ == x &&
                        (int)dc.y_ == y)
                    {
                        // The reduction is 5% of the remaining opt1_, truncated, plus Random(3) +
                        // 1. For example, 200 remaining with a roll of 1 removes 10 + 2 = 12.
                        int add = (int)(GameForm.nowChallenge_.opt1_ * 0.05) + AppData.Random(3) + 1;

                        GameForm.nowChallenge_.opt1_ -= add;
                        if (GameForm.nowChallenge_.opt1_ < 0)
                        {
                            GameForm.nowChallenge_.opt1_ = 0;
                        }

                        int qx, qy;
                        qx = dc.GetQuaX();
                        qy = dc.GetQuaY();

                        apdat_.SubEffectScoreUp(qx + 15, qy + 5, add);
                        return;
                    }
                }
            }

            // Without a matching tool, a chip in challenge on the tile reduces opt1_ the same way.
            // The counter is floored at 0, but the score effect still shows the full add.
            if (x >= 0 && x < 60 && y >= 0 && y < 60)
            {
                Chip c = GameForm.GetPosChip(x, y);
                if (c != null)
                {
                    if (c.IsChallengeNow())
                    {
                        int add = (int)(GameForm.nowChallenge_.opt1_ * 0.05) + AppData.Random(3) + 1;

                        GameForm.nowChallenge_.opt1_ -= add;
                        if (GameForm.nowChallenge_.opt1_ < 0)
                        {
                            GameForm.nowChallenge_.opt1_ = 0;
                        }

                        int qx, qy;
                        qx = c.GetQuaX();
                        qy = c.GetQuaY();

                        apdat_.SubEffectScoreUp(qx + 15, qy + 5, add);
                    }
                }
            }
        }

        /// <summary>
        /// Heal amount is the square root of heal + charm + charisma, truncated and at least 3. For
        /// example, a sum of 50 gives 7.
        /// </summary>
        public int GetCulcAnimalHeal(Animal animal)
        {
            int ret = 0;
            ret = animal.GetParamHeal() + animal.GetParamCharm() + animal.GetParamCharisma();
            ret = (int)Math.Sqrt(ret);
            if (ret < 3)
            {
                ret = 3;
            }
            return ret;
        }

        /// <summary>
        /// Sport is this instance's staSport_ plus effVal_ × owned count for CompItems 16 and 20.
        /// The IQ, Sense and Charm getters below follow the same pattern with their own item pairs.
        /// </summary>
        public int GetStaSport_()
        {
            int ret = staSport_;

            int id = 16;
            CompItem ci;
            int cnt;
            ci = AppData.GetTargetCompItem(id);
            cnt = GameForm.GetHaveCompItem(id);
            ret += ci.effVal_ * cnt;

            id = 20;
            ci = AppData.GetTargetCompItem(id);
            cnt = GameForm.GetHaveCompItem(id);
            ret += ci.effVal_ * cnt;

            return ret;
        }

        public int GetStaIQ_()
        {
            int ret = staIQ_;

            int id = 17;
            CompItem ci;
            int cnt;
            ci = AppData.GetTargetCompItem(id);
            cnt = GameForm.GetHaveCompItem(id);
            ret += ci.effVal_ * cnt;

            id = 21;
            ci = AppData.GetTargetCompItem(id);
            cnt = GameForm.GetHaveCompItem(id);
            ret += ci.effVal_ * cnt;

            return ret;
        }

        public int GetStaSense_()
        {
            int ret = staSense_;

            int id = 18;
            CompItem ci;
            int cnt;
            ci = AppData.GetTargetCompItem(id);
            cnt = GameForm.GetHaveCompItem(id);
            ret += ci.effVal_ * cnt;

            id = 22;
            ci = AppData.GetTargetCompItem(id);
            cnt = GameForm.GetHaveCompItem(id);
            ret += ci.effVal_ * cnt;

            return ret;
        }

        public int GetStaCharm_()
        {
            int ret = staCharm_;

            int id = 19;
            CompItem ci;
            int cnt;
            ci = AppData.GetTargetCompItem(id);
            cnt = GameForm.GetHaveCompItem(id);
            ret += ci.effVal_ * cnt;

            id = 23;
            ci = AppData.GetTargetCompItem(id);
            cnt = GameForm.GetHaveCompItem(id);
            ret += ci.effVal_ * cnt;

            return ret;
        }

        /// <summary>
        /// During round play, setting the return-home flag to true also runs the level-reward
        /// check.
        /// </summary>
        public void SetReturnHome(bool set)
        {
            returnHome_ = set;

            if (GameForm.IsRoundPlay())
            {
                if (set)
                {
                    GetRewardCheck();
                }
            }
        }

        /// <summary>
        /// Passes the text to Language.TranslateText with true; the reward messages above call it
        /// before placeholder substitution.
        /// </summary>
        public static string LT(string text)
        {
            return Language.TranslateText(text, true);
        }
    }
}
