/*
 * Holds the popup record and its clipped drawing, along with many AppData helpers: linear-scan
 * lookups over the static data tables, money and clear counters, and invest-cost totals kept in
 * save_ slots. It also has form pushing, language checks, and a carry-over snapshot kept in
 * sysSave_.bins. MakeInheritData writes the playthrough count, character and chip levels, money,
 * medals, spot flags and item counts into fixed bins, then calls SaveSystem. LoadInheritData reads
 * the same bins back in the same field order, scaling some values down as it goes. Most lookups
 * return the first entry whose id matches, or null when none does.
 */
using System.Linq;

using Assets.Scripts.data;

using java.io;
using java.util;

using form;

using data;
using game;

using bririlin.unity.graphics;
using bririlin.unity.ui;
using bririlin.unity.form;
using bririlin.unity.util;

using System.Text.RegularExpressions;

using surface;

namespace main
{
    /**
	 * ゲームのﾒｲﾝｸﾗｽ
	 */
    public partial class AppData
    {
        /// <summary>
        /// Data for one popup message. Of the type constants, DrawPopup only checks for
        /// TYPE_CHARA_LVUP; every other type takes the plain frame-and-text path.
        /// </summary>
        public class Popup
        {
            public const int TYPE_HISYO = 0; //秘書
            public const int TYPE_NORMAL = 1; //普通のﾎﾟｯﾌﾟｱｯﾌﾟ
            public const int TYPE_UPDATE_SALES = 2; //増減しながらのﾎﾟｯﾌﾟｱｯﾌﾟ
            public const int TYPE_UPDATE_MINUS_SALES = 3; //増減しながらのﾎﾟｯﾌﾟｱｯﾌﾟ
            public const int TYPE_ITEM = 4; //情報ｱｲﾃﾑ獲得
            public const int TYPE_CHARA = 5; //情報ｶﾞﾁｬ
            public const int TYPE_MONEY_GET = 6; //資金獲得
            public const int TYPE_MEDAL_GET = 7; //ﾒﾀﾞﾙ獲得
            public const int TYPE_BUILD = 8; //建築できた
            public const int TYPE_MATERIAL_LV = 9; //素材のﾚﾍﾞﾙが上がった
            public const int TYPE_SALES = 10;
            public const int TYPE_CHARA_LVUP = 11;
            public const int TYPE_ENTRANCE_FEE = 12;
            /// <summary>
            /// One of the TYPE_ constants; the constructor sets it to TYPE_NORMAL.
            /// </summary>
            public int type_;
            public string text_;
            public int value_;
            public int iconFrame_;
            public int frame_;
            public int frameEnd_;
            public int y_;
            /// <summary>
            /// Passed as the frame argument when DrawPopup draws the popup frame image.
            /// </summary>
            public int frameFrame_;
            public int drawIconId_;

            /// <summary>
            /// Must be set for TYPE_CHARA_LVUP popups, because DrawPopup draws this character and
            /// shows its defaultMoney_ as income. A null here throws inside DrawPopup, and the
            /// catch there only logs it.
            /// </summary>
            public Human lvupHuman_;

            public string charaName_;
            public int lvupMoney_;
            public Material material_;

            /// <summary>
            /// Starts as a normal popup with empty text, value_, iconFrame_, frame_ and frameEnd_
            /// at int.MaxValue, and frameFrame_ at 1.
            /// </summary>
            public Popup()
            {
                type_ = TYPE_NORMAL;
                text_ = string.Empty;
                value_ = int.MaxValue;
                iconFrame_ = int.MaxValue;
                frame_ = int.MaxValue;
                frameEnd_ = int.MaxValue;
                frameFrame_ = 1;
            }
        }

        /**
		 * ﾎﾟｯﾌﾟｱｯﾌﾟを表示する
		 * @param g
		 * @param x
		 * @param y
		 * @param popup
		 */
        public void DrawPopup(Graphics g,
				int x,
				int y,
				Popup popup)
        {
            // Draws only inside a 22-pixel-high band across the view width, so anything placed
            // outside that band is clipped away whatever x and y are. The band's bottom edge is
            // the game height, lifted 60 pixels in one case and shifted by offy. Nothing is drawn
            // when text_ is null. Any exception is caught and logged with the popup type and
            // state, so a failed popup draw never reaches the caller.
            int state = 0;

            try
            {
                state = 2;
                // Text and character start 6 pixels right of x; fy is then set to 6 pixels below
                // y.
                int fx = x + 6;
                int fy = y + 4;

                fy = y + 6;

                int offy = 0;
                bool flag = false;
                // When a chip is touched or a block is targeted, flag enables the 60-pixel lift
                // below and offy stays 0. Otherwise the band is moved by the bottom human-info
                // offset.
                if (GameForm.touchChip_ != null ||
                    GameForm.targetBlock_ != null)
                {
                    flag = true;
                }
                else
                {
                    offy = GameForm.GetBottomHumanInfoOffY();
                }

                // DataSpaceは上の詳しく見るの処理が実装されるとオーバーラップして見えるので、その対策
                bool isDataSpace = false;
                // Kind 46 forces offy back to 0. Through isDataSpace it also cancels the 60-pixel
                // lift, so the band sits at the plain game height.
                if (GameForm.targetBlock_ != null && GameForm.targetBlock_.kind_ == 46)
                {
                    isDataSpace = true;
                    offy = 0;
                }

                // A null text_ skips all drawing, including the frame.
                if (popup.text_ != null)
                {
                    g.SetColor(COLOR_TEXT_BLACK);

                    if (popup.type_ == Popup.TYPE_CHARA_LVUP)
                    {
                        // Band bottom example: game height 800, bottomInfoShow_ true, flag true
                        // and not kind 46 gives gameH = 740. With offy 0, the clip then covers
                        // rows 718 to 740.
                        int gameH = GameView.GetInstance().GetGameHeight();

                        if (GameForm.bottomInfoShow_)
                        {
                            if (flag)
                            {
                                if (!isDataSpace)
                                {
                                    gameH = gameH - 60;
                                }
                            }
                        }
                        gameH += offy;

                        int fontH = 22;
                        // Frame clip: the full band, so the frame drawn next is cut to it.
                        g.ClipRect(GameForm.VIEW_X, gameH - fontH, GameForm.VIEW_W, fontH, true	);

                        // The frame image is drawn at the caller's x, y; only the part inside the
                        // band shows.
                        resCom_.DrawSeb(
                            g,
                            x,
                            y,
                            RESCOM_SEB_POPUP_FRAME,
                            popup.frameFrame_
                        );


                        // ｷｬﾗ描画
                        g.ClipRect(GameForm.VIEW_X, gameH - fontH + 1, GameForm.VIEW_W, fontH - 2, true);	// はみ出し防止
                        // ｷｬﾗ描画
                        popup.lvupHuman_.Draw(
                            g,
                            fx + (RESCOM_SEB_COMP + 3) - 7,
                            fy + 19,
                            0,
                            false
                        );
                        // Clears the one-pixel-inset clip used for the character before the text
                        // clip is rebuilt.
                        g.ClearClip();

                        // The same band is computed again from the same inputs, since the clip was
                        // cleared for the character step.
                        gameH = GameView.GetInstance().GetGameHeight();

                        if (GameForm.bottomInfoShow_)
                        {
                            if (flag)
                            {
                                if (!isDataSpace)
                                {
                                    gameH = gameH - 60;
                                }
                            }
                        }
                        gameH += offy;

                        fontH = 22;
                        g.ClipRect(GameForm.VIEW_X, gameH - fontH, GameForm.VIEW_W, fontH, true);
                        g.SetColor(COLOR_TEXT_BLACK);
                        // Draws the popup's own text at the offset position within the band.
                        g.DrawString2(
                            popup.text_,
                            fx,
                            fy,
                            1
                        );
                        // The income line's currency suffix depends on the language code: exactly
                        // "zh-CN" gets 币, and every other code gets Ｇ. In both cases the amount is
                        // lvupHuman_.defaultMoney_ with comma grouping, inside inline <co=...>
                        // colour markup.
                        string culture = Language.GetLanguageCode();
                        if ("zh-CN".Equals(culture))
						{
							// The income line uses a fixed x of 214 rather than the popup's x, so
							// it stays in place even if the popup moves sideways.
							g.DrawString2(
								"<co=2222FF>収入</co> <co=222222>+" + CommaSeparate(popup.lvupHuman_.defaultMoney_) + "币</co>",
								214,
								fy,
								4
							);
                        }
                        else
                        {
							// Same line as the zh-CN case, with the Ｇ suffix.
							g.DrawString2(
								"<co=2222FF>収入</co> <co=222222>+" + CommaSeparate(popup.lvupHuman_.defaultMoney_) + "Ｇ</co>",
								214,
								fy,
								4
							);
						}
                    }
                    else
                    {
                        // Plain popup: band clip computed the same way as in the level-up branch,
                        // then frame and text, then the clip is cleared.
                        int gameH = GameView.GetInstance().GetGameHeight();
                        if (GameForm.bottomInfoShow_)
                        {
                            if (flag)
                            {
                                if (!isDataSpace)
                                {
                                    gameH = gameH - 60;
                                }
                            }
                        }
                        gameH += offy;

                        int fontH = 22;
                        g.ClipRect(GameForm.VIEW_X, gameH - fontH, GameForm.VIEW_W, fontH, true);

                        resCom_.DrawSeb(
                            g,
                            x,
                            y,
                            RESCOM_SEB_POPUP_FRAME,
                            popup.frameFrame_
                        );

                        g.DrawString2(
                            popup.text_,
                            fx,
                            fy,
                            1
                        );
                        // Clears the band clip so later drawing isn't cut to it.
                        g.ClearClip();
                    }
                }
            }
            catch (System.Exception)
            {
                // Swallows the exception, so a broken popup is only visible in the log and drawing
                // carries on.
                Log.Print("type:" + popup.type_ + "\t" + state);
            }
        }

        /// <summary>
        /// Checks for this exact Popup object in popupBuffer_ by reference, not by contents.
        /// </summary>
        public bool ExistPopup(Popup popup)
        {
            for (int i = 0; i < popupBuffer_.Size(); i++)
            {
                Popup p = popupBuffer_.ElementAt(i);
                if (p == popup)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks whether any buffered popup has exactly this text, using a case-sensitive string
        /// comparison. Each buffered popup's text_ must be non-null, because Equals is called on
        /// it.
        /// </summary>
        public bool ExistPopup(string text)
        {
            for (int i = 0; i < popupBuffer_.Size(); i++)
            {
                Popup p = popupBuffer_.ElementAt(i);
                if (p.text_.Equals(text))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A null args returns text unchanged; otherwise StringUtil.Replace produces the result.
        /// </summary>
        public string Replace(string text, string args)
        {
            if (args != null)
            {
                text = StringUtil.Replace(text, args);
            }
            return text;
        }

        public void AddMedal(int amount)
        {
        }

        /// <summary>
        /// Saving here is just a full SaveGame call.
        /// </summary>
        public void AutoSave()
        {
            SaveGame();
        }


        /// <summary>
        /// Splits on commas and parses each piece as an int. For example, "3,10,7" gives {3, 10,
        /// 7}.
        /// </summary>
        public static int[] getIntArray(string src)
        {
            string[] temp = StringUtil.Split(src, ",");
            int[] ret = new int[temp.Length];
            for (int i = 0; i < ret.Length; i++)
            {
                ret[i] = java.lang.JInteger.ParseInt(temp[i]);
            }
            return ret;
        }

        /// <summary>
        /// Splits on '&amp;' into rows, then parses each row with getIntArray. For example,
        /// "1,2&amp;3" gives {{1,2},{3}}.
        /// </summary>
        public static int[][] getInt2Array(string src)
        {
            string[] temp = StringUtil.Split(src, "&");
            int[][] ret = new int[temp.Length][];
            for (int i = 0; i < ret.Length; i++)
            {
                ret[i] = getIntArray(temp[i]);
            }
            return ret;
        }

        public int GetGouseiExp()
        {
            int ret = gouseiExp_;

            return ret;
        }
        public int GetNextGouseiExp()
        {
            // Exp needed grows by 30 per level from a base of 50. For example, level 0 needs 50
            // and level 2 needs 110.
            int ret = (50 + (GetGouseiLv() * 30));
            return ret;
        }
        public int GetGouseiLv()
        {
            int ret = 0;
            ret = gouseiLv_;
            return ret;
        }


        public void GouseiLvUp()
        {
            gouseiLv_++;
        }

        public bool AddGouseiExp(int add)
        {
            // 機能停止中
            return false;
        }
        /// <summary>
        /// Deducts only when the balance covers the whole amount. Otherwise the money is left
        /// unchanged and the call returns false. For example, with 500, SubMoney(600) returns false
        /// and the balance stays 500.
        /// </summary>
        public bool SubMoney(int sub)
        {
            if (secureMoney_.Get() >= sub)
            {
                secureMoney_ = (SecureLong)(secureMoney_.Get() - sub);
                return true;
            }
            return false;
        }

        /**
		 * LV1で固定値(min) LV100で固定値(max)を返す。
		 * @param lv
		 * @param min
		 * @param max
		 * @return
		 */
        public int GetLvVal(int lv, int min, int max)
        {
            // Multiplies before dividing, so integer truncation happens only once, at the end.
            // Example: min 10, max 208, lv 50 gives 10 + 198*49/99 = 10 + 98 = 108. Levels outside
            // 1..100 extrapolate along the same line.
            return min + ((max - min) * (lv - 1) / 99);
        }

        /// <summary>
        /// Returns the first character whose id_ matches, or null if none does.
        /// </summary>
        public Character GetCharaData(int id)
        {
            for (int i = 0; i < characters_.Length; i++)
            {
                if (characters_[i].id_ == id)
                {
                    return characters_[i];
                }
            }
            return null;
        }

        public void DrawHasen(Graphics g, int x, int y, int width, int height)
        {
            // The clip rectangle crops the image, drawn at x, y, to width by height. The clip is
            // then cleared so later drawing isn't cut.
            g.SetClip(x, y, width, height);
            resCom_.DrawSeb(g,
                    x,
                    y,
                    RESCOM_SEB_HASEN);
            g.ClearClip();
        }

        public void AddThisMonthInvestCost(int add)
        {
            // Anything added to the monthly invest cost is also added to the yearly total.
            // Clearing the month later leaves the year total as it is.
            AddThisYearInvestCost(add);
            // save_.ints[8] holds the month's invest cost.
            save_.ints[8] += add;
        }

        public void ClearThisMonthInvestCost()
        {
            save_.ints[8] = 0;
        }

        public int GetThisMonthInvestCost()
        {
            return save_.ints[8];
        }

        /// <summary>
        /// save_.ints[9] holds the year's invest cost. It is cleared separately from the monthly
        /// slot.
        /// </summary>
        public void AddThisYearInvestCost(int add) { save_.ints[9] += add; }
        public void ClearThisYearInvestCost() { save_.ints[9] = 0; }
        public int GetThisYearInvestCost() { return save_.ints[9]; }

        /// <summary>
        /// Hands the current form to FormManager along with the new one; FormAdd instead calls the
        /// one-argument Push.
        /// </summary>
        public bool Push(FormBase form)
        {
            FormManager fm = FormManager.GetInstance();
            return fm.Push(fm.GetCurrentForm(), form);
        }

        public bool FormAdd(FormBase form)
        {
            FormManager fm = FormManager.GetInstance();
            return fm.Push(form);
        }

        /// <summary>
        /// The dialog is pushed before the news form, so the two forms go to FormManager in that
        /// order.
        /// </summary>
        public void MakeNews(int id){
            Push(SubForm.MakeDialog("回覧板が回ってきました"));
			
			Push(SubForm.MakeNews(id));
		}
		
		/// <summary>
		/// Does the same pushes as MakeNews.
		/// </summary>
		public void MakeNewsDebug(int id)
		{
			Push(SubForm.MakeDialog("回覧板が回ってきました"));
			Push(SubForm.MakeNews(id));
		}

        /// <summary>
        /// Returns the first talk with a matching talkTag_. On a miss it logs the tag id and
        /// returns null.
        /// </summary>
        public static Talk GetTargetTalk(int tagId)
        {
            for (int i = 0; i < talkData_.Size(); i++)
            {
                Talk t = talkData_.ElementAt(i);
                if (t.talkTag_ == tagId)
                {
                    return t;
                }
            }
            Log.Print("◆◆◆ 会話ﾃﾞｰﾀ取得エラー  tagId : " + tagId + " ◆◆◆");
            return null;
        }

        /// <summary>
        /// Returns null, not an empty string, when the tag is missing. In that case the miss is
        /// logged twice: once by GetTargetTalk and once here.
        /// </summary>
        public static string GetTargetTalkString(int tagId)
        {
            string ret = string.Empty;
            Talk t = GetTargetTalk(tagId);
            if (t != null)
            {
                ret = t.text_;
            }
            else
            {
                Log.Print("◆◆◆ 会話ﾃﾞｰﾀ取得エラー  tagId : " + tagId + " ◆◆◆");
                return null;
            }
            return ret;
        }

        public static FixEvent GetTargetEvent(int id)
        {
            // Negative ids return null before any scan.
            if (id < 0)
            {
                return null;
            }
            for (int i = 0; i < GameForm.eventData_.Size(); i++)
            {
                FixEvent e = GameForm.eventData_.ElementAt(i);
                if (e.id_ == id)
                {
                    return e;
                }
            }
            return null;
        }

        /// <summary>
        /// Negative ids return null; otherwise returns the first job whose id_ matches, or null.
        /// </summary>
        public static Job GetTargetJob(int id)
        {
            if (id < 0)
            {
                return null;
            }
            for (int i = 0; i < jobData_.Length; i++)
            {
                if (jobData_[i].id_ == id)
                {
                    return jobData_[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Negative ids return null; otherwise returns the first rival whose id_ matches, or null.
        /// </summary>
        public static Rival GetTargetRival(int id)
        {
            if (id < 0)
            {
                return null;
            }
            for (int i = 0; i < rivalData_.Length; i++)
            {
                if (rivalData_[i].id_ == id)
                {
                    return rivalData_[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Matches areas on tagId_ rather than id_. Negative ids return null without a scan.
        /// </summary>
        public static Area GetTargetArea(int id)
        {
            if (id < 0)
            {
                return null;
            }
            for (int i = 0; i < areaData_.Length; i++)
            {
                if (areaData_[i].tagId_ == id)
                {
                    return areaData_[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first main skill whose id_ matches tagId, or null.
        /// </summary>
        public static BaseMainSkill GetTargetBaseMainSkill(int tagId)
        {
            for (int i = 0; i < baseMainSkillData_.Length; i++)
            {
                BaseMainSkill bms = baseMainSkillData_.ElementAt(i);
                if (bms.id_ == tagId)
                {
                    return bms;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first sub skill whose id_ matches tagId, or null.
        /// </summary>
        public static BaseSubSkill GetTargetBaseSubSkill(int tagId)
        {
            for (int i = 0; i < baseSubSkillData_.Length; i++)
            {
                BaseSubSkill bss = baseSubSkillData_.ElementAt(i);
                if (bss.id_ == tagId)
                {
                    return bss;
                }
            }
            return null;
        }



        /// <summary>
        /// Returns the first vehicle whose id_ matches tagId, or null.
        /// </summary>
        public static Vehicle GetTargetVehicle(int tagId)
        {
            for (int i = 0; i < vehicleData_.Length; i++)
            {
                Vehicle v = vehicleData_.ElementAt(i);
                if (v.id_ == tagId)
                {
                    return v;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first landmark whose own id_ matches, or null.
        /// </summary>
        public static LandMark GetTargetLandMark(int tagId)
        {
            for (int i = 0; i < AppData.landmarkData_.Length; i++)
            {
                LandMark l = landmarkData_.ElementAt(i);
                if (l.id_ == tagId)
                {
                    return l;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the landmark placed on a chip by comparing its chipTagId_ with the chip's id_. The
        /// chip must be non-null.
        /// </summary>
        public static LandMark GetTargetLandMarkFromChip(Chip c)
        {
            for (int i = 0; i < AppData.landmarkData_.Length; i++)
            {
                LandMark l = landmarkData_.ElementAt(i);
                if (l.chipTagId_ == c.id_)
                {
                    return l;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first chip whose id_ matches, or null.
        /// </summary>
        public static Chip GetTargetChip(int tagId)
        {
            for (int i = 0; i < chipData_.Length; i++)
            {
                Chip c = chipData_[i];
                if (c.id_ == tagId)
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first item whose id_ matches, or null.
        /// </summary>
        public static Item GetTargetItem(int tagId)
        {
            for (int i = 0; i < itemData_.Length; i++)
            {
                Item it = itemData_[i];
                if (it.id_ == tagId)
                {
                    return it;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the first comp item whose id_ matches, or null.
        /// </summary>
        public static CompItem GetTargetCompItem(int tagId)
        {
            for (int i = 0; i < compItemData_.Length; i++)
            {
                CompItem it = compItemData_[i];
                if (it.id_ == tagId)
                {
                    return it;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first animal whose id_ matches, or null.
        /// </summary>
        public static Animal GetTargetAnimal(int tagId)
        {
            for (int i = 0; i < animalData_.Length; i++)
            {
                Animal a = animalData_[i];
                if (a.id_ == tagId)
                {
                    return a;
                }
            }
            return null;
        }

        /// <summary>
        /// Maps an animal kind to the id_ of the first animal of that kind. It returns 0, not -1,
        /// when none matches.
        /// </summary>
        public static int GetTagIdAnimalFromKind(int kind)
        {
            for (int i = 0; i < animalData_.Length; i++)
            {
                Animal a = animalData_[i];
                if (a.kind_ == kind)
                {
                    return a.id_;
                }
            }
            return 0;
        }

        /// <summary>
        /// Matches challenges on tagId_ and returns null when none matches.
        /// </summary>
        public static Challenge GetTargetChallenge(int tagId)
        {
            for (int i = 0; i < challengeData_.Length; i++)
            {
                Challenge o = challengeData_[i];
                if (o.tagId_ == tagId)
                {
                    return o;
                }
            }
            return null;
        }

        /// <summary>
        /// Matches bands on tagId_ and returns null when none matches.
        /// </summary>
        public static Band GetTargetBand(int tagId)
        {
            for (int i = 0; i < bandData_.Length; i++)
            {
                Band o = bandData_[i];
                if (o.tagId_ == tagId)
                {
                    return o;
                }
            }
            return null;
        }


        /// <summary>
        /// Builds a new Award from each table entry and scales the matching one. The table entries
        /// themselves are never assigned to here.
        /// </summary>
        public static Award GetTargetAward(int tagId)
        {
            for (int i = 0; i < awardData_.Length; i++)
            {
                Award o = new Award();
                o.Copy(awardData_[i]);
                if (o.id_ == tagId)
                {
                    // Uses the concourse level at the same index i as the award table, so
                    // GameForm.allConcourLv_ must line up with awardData_.
                    int concourLv = GameForm.allConcourLv_[i];
                    // The factor grows by 0.05 per level, in floating point. Example: level 5
                    // gives 1.25, so a mag of 100 becomes 125 (each result is truncated toward
                    // zero).
                    double value = 1f + concourLv / 20f;
                    o.mag1_ = (int)(o.mag1_ * value);
                    o.mag2_ = (int)(o.mag2_ * value);
                    o.mag3_ = (int)(o.mag3_ * value);
                    o.mag4_ = (int)(o.mag4_ * value);
                    o.mag5_ = (int)(o.mag5_ * value);
                    o.mag6_ = (int)(o.mag6_ * value);
                    o.mag7_ = (int)(o.mag7_ * value);
                    o.mag8_ = (int)(o.mag8_ * value);
                    o.mag9_ = (int)(o.mag9_ * value);
                    o.mag10_ = (int)(o.mag10_ * value);
                    o.mag11_ = (int)(o.mag11_ * value);
                    o.mag12_ = (int)(o.mag12_ * value);
                    o.winPoint_ = (int)(o.winPoint_ * value);
                    // The scaled winPoint_ is capped at RESGAME_HUTI_00.
                    if (o.winPoint_ > RESGAME_HUTI_00)
                    {
                        o.winPoint_ = RESGAME_HUTI_00;
                    }
                    return o;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first block whose id_ matches, or null.
        /// </summary>
        public static Block GetTargetBlock(int tagId)
        {
            for (int i = 0; i < blockData_.Length; i++)
            {
                Block b = blockData_[i];
                if (b.id_ == tagId)
                {
                    return b;
                }
            }
            return null;
        }

        /// <summary>
        /// Searches the base character list in GameForm, returning null when no id_ matches.
        /// </summary>
        public static Human GetTargetBaseHuman(int tagId)
        {
            for (int i = 0; i < GameForm.allHumansBaseData_.Size(); i++)
            {
                Human h = GameForm.allHumansBaseData_.ElementAt(i);
                if (h.id_ == tagId)
                {
                    return h;
                }
            }
            return null;
        }

        /// <summary>
        /// Centers the row on x by starting half the total width to the left. Example: amount 3
        /// gives startPos -12, so the stars go at x-12, x-4 and x+4. An amount of 0 draws nothing.
        /// </summary>
        public void DrawRareStarCenter(Graphics g, int x, int y, int amount)
        {
            int gap = 8;
            int startPos = -(amount * (gap / 2));
            for (int i = 0; i < amount; i++)
            {
                resCom_.DrawSeb(
                    g,
                    x + startPos + (i * gap),
                    y,
                    RESCOM_SEB_RARE_STAR_2);
            }
        }


        public void AddChallengeClearCount()
        {
            challengeClearCount_++;
        }

        public void AddQuestClearCount()
        {
            questClearCount_++;
        }

        public void AddLaboClearCount()
        {
            laboClearCount_++;
        }

        public void AddInvestClearCount()
        {
            investClearCount_++;
        }

        public int GetChallengeClearCount()
        {
            return challengeClearCount_;
        }

        public int GetQuestClearCount()
        {
            return questClearCount_;
        }

        public int GetLaboClearCount()
        {
            return laboClearCount_;
        }

        public int GetInvestClearCount()
        {
            return investClearCount_;
        }

        /// <summary>
        /// Adds money that also counts toward this month's and this year's income.
        /// </summary>
        public void AddMoney(int add)
        {
            AddMoney(add, true);
        }

        /// <summary>
        /// With monthIncome false, only the balance changes and the income totals are left alone.
        /// </summary>
        public void AddMoney(int add, bool monthIncome)
        {
            if (monthIncome){
                GameForm.AddMonthIncome(add);
                GameForm.AddYearIncome(add);
            }
            this.secureMoney_ = (SecureLong)(this.secureMoney_.Get() + add);
        }

        public int GetMoney()
        {
            // The long balance is narrowed to int by the cast.
            return (int)this.secureMoney_.Get();
        }

        public int GetScreenQuality()
        {
            // sysSave_.ints[17] holds the screen quality setting; 0 means high quality.
            return sysSave_.ints[17];
        }
        public bool IsScreenQualityHigh()
        {
            if (GetScreenQuality() == 0)
            {
                return true;
            }
            return false;
        }

        public string GetParkName()
        {
            return (save_.strs[0]);
        }

        /// <summary>
        /// save_.ints[1] is zero-based, so a stored 0 is returned as month 1.
        /// </summary>
        public int GetMonth()
        {
            return (save_.ints[1] + 1);
        }

        /// <summary>
        /// save_.ints[0] is zero-based, so a stored 0 is returned as year 1.
        /// </summary>
        public int GetYear()
        {
            return (save_.ints[0] + 1);
        }

        /// <summary>
        /// Logs and does nothing when the talk id is unknown. Otherwise it pushes the talk form
        /// through the shared AppData instance.
        /// </summary>
        public static void MakeTalkForm2(int talkId)
        {
            Talk t = GetTargetTalk(talkId);
            if (t == null)
            {
                Log.Print("◆◆◆ MakeTalkForm エラー talkId : " + talkId + " ◆◆◆");
                return;
            }
            GetInstance().Push(SubForm.MakeTalkForm(t));
        }


        /// <summary>
        /// Restores the snapshot from sysSave_.bins. Each section is skipped when its bin is empty,
        /// and the fields in each section must be read in the order MakeInheritData wrote them.
        /// Counts are read from the data itself, so the in-memory lists and arrays must be at least
        /// as long as the saved counts.
        /// </summary>
        public void LoadInheritData()
        {
            Log.Print("□■□■ 周回ﾌﾟﾚｲデータ読み込み ■□■□");

            // 周回
            if (sysSave_.bins[12].Length > 0)
            {
                ByteArrayInputStream bais = new ByteArrayInputStream(sysSave_.bins[12]);
                // The count stored here was already incremented when the snapshot was made.
                GameForm.nowPlayRound_ = StreamUtil.ReadInt(bais);
                bais.Close();
            }

            // ｷｬﾗLV
            if (sysSave_.bins[4].Length > 0)
            {
                ByteArrayInputStream bais = new ByteArrayInputStream(sysSave_.bins[4]);

                // Each character record is five shorts: level, then charm, IQ, sense and sport.
                int max_human = StreamUtil.ReadInt(bais);
                for (int i = 0; i < max_human; i++)
                {
                    int lv = StreamUtil.ReadShort(bais);
                    // 0.25倍
                    lv = (int)(lv * 0.25) + 1;
                    // Levels come back at a quarter plus one. For example, a saved 40 becomes 11,
                    // and a saved 1 becomes 1.
                    GameForm.allHumansBaseData_.ElementAt(i).lv_ = lv;
                    GameForm.allHumansBaseData_.ElementAt(i).staCharm_ = StreamUtil.ReadShort(bais);
                    GameForm.allHumansBaseData_.ElementAt(i).staIQ_ = StreamUtil.ReadShort(bais);
                    GameForm.allHumansBaseData_.ElementAt(i).staSense_ = StreamUtil.ReadShort(bais);
                    GameForm.allHumansBaseData_.ElementAt(i).staSport_ = StreamUtil.ReadShort(bais);
                }
                bais.Close();

            }

            //True_Chip_LV
            if (sysSave_.bins[6].Length > 0)
            {
                ByteArrayInputStream bais = new ByteArrayInputStream(sysSave_.bins[6]);

                int max_chip = StreamUtil.ReadInt(bais);
                for (int i = 0; i < max_chip; i++)
                {
                    int lv = StreamUtil.ReadShort(bais);
                    // Chip levels are restored unchanged, by index.
                    chipData_.ElementAt(i).lv_ = lv;
                }
                bais.Close();
            }

            //True_Money
            if (sysSave_.bins[7].Length > 0)
            {
                ByteArrayInputStream bais = new ByteArrayInputStream(sysSave_.bins[7]);
                long money = StreamUtil.ReadLong(bais);
                // A negative saved balance counts as 0 before scaling.
                if (money < 0)
                {
                    money = 0;
                }
                // Carried money is 15% of the saved balance plus 50000. For example, 1,000,000
                // becomes 200,000, and 0 becomes 50,000.
                secureMoney_ = new SecureLong((long)(money * 0.15) + 50000L);
                bais.Close();
            }
            //ｽﾀｰﾄﾜﾝﾊﾟｸﾒﾀﾞﾙ
            if (sysSave_.bins[14].Length > 0)
            {
                ByteArrayInputStream bais = new ByteArrayInputStream(sysSave_.bins[14]);

                // Medals come back as a tenth plus 10 (integer division). For example, 95 becomes
                // 19.
                int medal = StreamUtil.ReadInt(bais) / 10 + 10;
                GameForm.wanpakuMedal_ = medal;
                bais.Close();
            }

            //地区ｽﾎﾟｯﾄ図鑑
            if (sysSave_.bins[8].Length > 0)
            {
                ByteArrayInputStream bais = new ByteArrayInputStream(sysSave_.bins[8]);

                int max = StreamUtil.ReadInt(bais);
                for (int i = 0; i < max; i++)
                {
                    // Restores the spot-book flags by index, one boolean each.
                    GameForm.spotZukan_[i] = StreamUtil.ReadBoolean(bais);
                }
                bais.Close();
            }

            //装飾品までのｱｲﾃﾑの情報
            if (sysSave_.bins[11].Length > 0)
            {
                ByteArrayInputStream bais = new ByteArrayInputStream(sysSave_.bins[11]);

                int max = StreamUtil.ReadInt(bais);
                for (int i = 0; i < max; i++)
                {
                    // Restores comp item counts by index, one short each.
                    GameForm.haveCompItemAll_[i] = StreamUtil.ReadShort(bais);
                }
                bais.Close();
            }

            //情報ｱｲﾃﾑまでのｱｲﾃﾑの情報
            if (sysSave_.bins[13].Length > 0)
            {
                ByteArrayInputStream bais = new ByteArrayInputStream(sysSave_.bins[13]);

                int max = StreamUtil.ReadInt(bais);
                for (int i = 0; i < max; i++)
                {
                    // Restores item counts by index, one short each.
                    GameForm.haveItemAll_[i] = StreamUtil.ReadShort(bais);
                }
                bais.Close();
            }
        }

        /// <summary>
        /// Writes the carry-over snapshot into sysSave_.bins, one slot per field, and ends with
        /// SaveSystem so it is stored. Values are written raw; LoadInheritData applies the
        /// reductions when reading them back.
        /// </summary>
        public void MakeInheritData()
        {
            Log.Print("■□■□ 周回プレイデータ作成 □■□■");


            int size = 0;
            Property bcl = sysSave_;
            ByteArrayOutputStream baos = new ByteArrayOutputStream();

            //周回ｶｳﾝﾄ
            baos = new ByteArrayOutputStream();
            // A count below 1 is raised to 1 and then incremented, so the first snapshot stores 2.
            if (GameForm.nowPlayRound_ < 1)
            {
                GameForm.nowPlayRound_ = 1;
            }
            GameForm.nowPlayRound_++;
            StreamUtil.WriteInt(baos, GameForm.nowPlayRound_);
            bcl.bins[12] = baos.ToByteArray();
            baos.Close();


            //ｷｬﾗLV
            baos = new ByteArrayOutputStream();
            size = GameForm.allHumansBaseData_.Size();
            // The count comes first, so the reader knows how many five-short records follow.
            StreamUtil.WriteInt(baos, size);
            for (int i = 0; i < size; i++)
            {
                // Each stat is written as a 16-bit short, so values outside the short range will
                // not read back as they were.
                StreamUtil.WriteShort(baos, (short)GameForm.allHumansBaseData_.ElementAt(i).lv_);
                StreamUtil.WriteShort(baos, (short)GameForm.allHumansBaseData_.ElementAt(i).staCharm_);
                StreamUtil.WriteShort(baos, (short)GameForm.allHumansBaseData_.ElementAt(i).staIQ_);
                StreamUtil.WriteShort(baos, (short)GameForm.allHumansBaseData_.ElementAt(i).staSense_);
                StreamUtil.WriteShort(baos, (short)GameForm.allHumansBaseData_.ElementAt(i).staSport_);
            }
            bcl.bins[4] = baos.ToByteArray();
            baos.Close();

            //True_Chip_LV
            baos = new ByteArrayOutputStream();
            size = chipData_.Length;
            StreamUtil.WriteInt(baos, size);
            for (int i = 0; i < size; i++)
            {
                StreamUtil.WriteShort(baos, (short)chipData_.ElementAt(i).lv_);
            }
            bcl.bins[6] = baos.ToByteArray();
            baos.Close();

            //金
            baos = new ByteArrayOutputStream();
            // Stores the full long balance; the 15% reduction happens on load.
            StreamUtil.WriteLong(baos, secureMoney_.Get());
            bcl.bins[7] = baos.ToByteArray();
            baos.Close();

            //ｽﾀｰﾄﾜﾝﾊﾟｸﾒﾀﾞﾙ
            baos = new ByteArrayOutputStream();
            StreamUtil.WriteInt(baos, GameForm.GetWanpakuMedal());
            bcl.bins[14] = baos.ToByteArray();
            baos.Close();

            //地区ｽﾎﾟｯﾄ図鑑
            baos = new ByteArrayOutputStream();
            size = GameForm.spotZukan_.Length;
            StreamUtil.WriteInt(baos, size);
            for (int i = 0; i < size; i++)
            {
                StreamUtil.WriteBoolean(baos, GameForm.spotZukan_[i]);

            }
            bcl.bins[8] = baos.ToByteArray();
            baos.Close();

            //装飾品までのｱｲﾃﾑの情報
            baos = new ByteArrayOutputStream();
            size = GameForm.haveCompItemAll_.Length;
            StreamUtil.WriteInt(baos, size);
            for (int i = 0; i < size; i++)
            {
                StreamUtil.WriteShort(baos, (short)GameForm.haveCompItemAll_[i]);

            }
            bcl.bins[11] = baos.ToByteArray();
            baos.Close();

            //情報ｱｲﾃﾑまでのｱｲﾃﾑの情報
            baos = new ByteArrayOutputStream();
            size = GameForm.haveItemAll_.Length;
            StreamUtil.WriteInt(baos, size);
            for (int i = 0; i < size; i++)
            {
                StreamUtil.WriteShort(baos, (short)GameForm.haveItemAll_[i]);

            }
            bcl.bins[13] = baos.ToByteArray();
            baos.Close();

            // Persists the system save so the snapshot survives.
            SaveSystem();
        }


        // 配列から値を探して添え字だけ返す処理
        public static int Search(int[] array, int key)
        {
            // Returns the index of the first match. A null array or a missing key both give -1.
            if (array == null){
                return -1;
            }
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] == key)
                {
                    return i;
                }
            }
            return -1;
        }


        public static string GetFukidashiStr(int fukidashiID)
        {
            return fukidashiAll_[fukidashiID];
        }

        public static void CulcUseChipFukidashi()
        {
            // Rebuilds the list from scratch on each call, so repeated calls don't pile up
            // entries. Duplicate strings from different chips are kept.
            useChipFukidashi_.RemoveAllElements();

            for (int i = 0; i < chipData_.Length; i++)
            {
                Chip chip = chipData_.ElementAt(i);
                Vector<string> list = chip.GetUseTalkAll();
                for (int n = 0; n < list.Size(); n++)
                {
                    useChipFukidashi_.AddElement(list.ElementAt(n));
                }
            }

            // Walks backwards so that removing an element doesn't shift entries that haven't been
            // checked yet. Null, empty and literal "null" strings are dropped.
            for (int i = useChipFukidashi_.Size() - 1; i >= 0; i--)
            {
				if (useChipFukidashi_.ElementAt(i) == null || useChipFukidashi_.ElementAt(i) == string.Empty || useChipFukidashi_.ElementAt(i) == "null") {
                    useChipFukidashi_.RemoveElementAt(i);
                }
            }
        }

        public static int GetAllFukidashiAmount()
        {
            return useChipFukidashi_.Size() + 31; // talk_menu.xmlにきゅうけい中で31件
        }

        /// <summary>
        /// True for any non-null language code other than ja-JP and en-US that doesn't start with
        /// '*'. For example, "zh-CN" gives true and "*xx" gives false.
        /// </summary>
        public static bool IsLanguageThird()
        {
            string t = Language.GetLanguageCode();

            if (t == null)
            {
                return false;
            }

            if (!t.Equals("ja-JP") && !t.Equals("en-US") && !Language.GetLanguageCode().StartsWith("*"))
            {
                return true;
            }

            return false;
        }


        public static bool IsJapaneseStyleTextLayout()
        {
            string t = Language.GetLanguageCode();

            if (t == null)
            {
                return false;
            }

            // A case-insensitive prefix match on ja, zh, th or ar. For example, "zh-CN" and "TH"
            // match, while "en-US" doesn't.
            if (Regex.IsMatch(t, "^(ja|zh|th|ar)", RegexOptions.IgnoreCase))
            {
                return true;
            }

            return false;
        }

    }
}
