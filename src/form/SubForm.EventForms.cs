/*
 * Builds the dialog sub-forms that the game shows for talk, news, events, discoveries, unlocks,
 * contests, challenge results and quest details, and tears down their per-type state when a form
 * finishes. Most factories follow one pattern: set type_, zero the position and selection, split
 * the text on tabs into textAry_, and load the first segment into a new TextLayout. Many also
 * write static fields (jingleReserv_, nowBBSData_, questKind_, contest actors and scores,
 * challenge results) that the form's later update and draw code reads. So each factory must run
 * right before its form is shown, and a second factory call overwrites the state of the first.
 * Finish runs base.Finish first and then releases or commits whatever the form's type_ left
 * pending.
 */
using System;
using System.Linq;

using bririlin.unity.ui;
using main;
using data;
using Assets.Scripts.data;
using game;
using bririlin.unity.util;

namespace form {
	public partial class SubForm : MyFormBase {
		private bool CheckSkillUseOk(Chip c) {
			return c.CheckHaveUseMainSkill();
		}

		/// <summary>
		/// Clears the "new" mark of the quest stored by MakeQuestDetailForm when the selection
		/// moved away from oldSelect or when forced. Kinds 0 and 1 clear the flag on the BBSData
		/// itself. Kinds 2 and 3 pass needAmount_ to GameForm as the key. Any other kind does
		/// nothing. Every handled kind reads nowBBSData_, so it must be set before this is called.
		/// </summary>
		public void DeleteNewFlag(int oldSelect, bool deleteNewFlag) {
			if(oldSelect != this.select_ || deleteNewFlag) {
				switch(questKind_) {
					case 0: nowBBSData_.newFlag_ = false; break;
					case 1: nowBBSData_.newFlag_ = false; break;
					case 2: GameForm.DeleteNewInvest(nowBBSData_.needAmount_); break;
					case 3: GameForm.DeleteNewResearch(nowBBSData_.needAmount_); break;
				}
			}
		}

		/// <summary>
		/// Always returns true; the per-type branches are exclusive, so at most one cleanup runs.
		/// </summary>
		public override bool Finish() {
			base.Finish();
			SubForm.fps30Now_ = false;
			if( this.type_ == TYPE_RESEARCH ) {
				// Research "new" marks gathered while the form was open are committed only here.
				// The loop runs over tempDeleteNewResearch_, so GameForm.newFlagResearch_ must be
				// at least that long.
				for(int i=0; i<tempDeleteNewResearch_.Length; ++i) {
					if(tempDeleteNewResearch_[i]) {
						GameForm.newFlagResearch_[i] = false;
					}
				}
			} else if( this.type_ == 5 || this.type_ == 26 || this.type_ == 51 
			           || this.type_ == TYPE_CHALLENGE_FISH || this.type_ == TYPE_CHALLENGE_PLANT || this.type_ == 60) {
				// Event-style forms share one resource on AppData; it is disposed and then nulled,
				// so the next event form starts with none.
				if(this.apdat_.resEvent_ != null) this.apdat_.resEvent_.Dispose();
				this.apdat_.resEvent_ = null;
			} else if( this.type_ == 30 ) {
				DoDelNewIconInvest();
			} else if( this.type_ == 53 ) {
				// apdat_ is fetched here if unset, because this branch goes on to use AppData.
				if(apdat_ == null) {
					apdat_ = AppData.GetInstance();
				}
				if(this.apdat_.resEvent_ != null) this.apdat_.resEvent_.Dispose();
				this.apdat_.resEvent_ = null;
				bool miss = false;
				// miss is set only when AppData.Random(2) returns 1, and it is passed to
				// MakeComeBand together with comeBandKind_.
				if(AppData.Random(2) == 1) {
					miss = true;
				}
				GameForm.MakeComeBand(comeBandKind_, miss);
			} else if( this.type_ == 23 ) {
				GameForm.ReCulcChipParam();
			}
			
			return true;
		}

		public override bool Resume() {
			base.Resume();
			return true;
		}

		/// <summary>
		/// Grows menus_ by one row, copying the old row references and appending {menuId, state}. A
		/// null menus_ is treated as empty. For example, with two rows a three-row array is made,
		/// rows 0 and 1 are copied, and row 2 becomes {menuId, state}. Each add costs a full copy.
		/// </summary>
		private void AddMenu(int menuId, int state) {
			if(this.menus_ == null) {
				this.menus_ = new int[0][];
			}
			int[][] newMenus = new int[this.menus_.Length + 1][];
			if(this.menus_.Length > 0) {
				java.lang.JSystem.Arraycopy(this.menus_, 0, newMenus, 0, this.menus_.Length);
			}
			newMenus[newMenus.Length-1] = new int[]{menuId, state};
			this.menus_ = newMenus;
		}

		/// <summary>
		/// Column 3 of the configData_ row for this form's type marks whether the form is a menu.
		/// </summary>
		public bool IsMenu() {
			return SubForm.configData_[this.type_][3] == 1;
		}

		/// <summary>
		/// Columns 0 and 1 of the config row index softLabels_ for the two labels. When
		/// showSortMenu_ is set, the two-int overload runs afterwards, so its labels are applied
		/// last.
		/// </summary>
		public void SetSoftlabel() {
			int labelIndices = SubForm.configData_[this.type_][0];
			int labelIndicess = SubForm.configData_[this.type_][1];
			this.SetSoftLabel(AppData.softLabels_[labelIndices], AppData.softLabels_[labelIndicess], null, null);
			if(SubForm.showSortMenu_) {
				this.SetSoftLabel(0, 1);
			}
		}
		
		public static SubForm MakeNews(int id) {
			return SubForm.MakeNews(id, string.Empty);
		}

		/// <summary>
		/// Builds the news form for entry id. arg is substituted first, then &lt;0&gt; becomes the
		/// park name and &lt;1&gt; the rounded user count. newsTop_ is static and holds the title
		/// for whoever draws the news.
		/// </summary>
		public static SubForm MakeNews(int id, string arg) {
			AppData apdat = AppData.GetInstance();
			string t = apdat.Replace(apdat.newsTexts_[id], arg);
			t = bririlin.unity.util.StringUtil.Replace(t, "<0>", AppData.GetInstance().GetParkName());
			newsTop_ = apdat.newsTitles_[id];
			t = bririlin.unity.util.StringUtil.Replace(t, "<1>", "" + AppData.GetInstance().RoundDown2((int)AppData.GetInstance().secureUserCount_));
			
			SubForm pf = new SubForm();

			pf.type_ = 24;
			pf.x_ = 0;
			pf.y_ = 0;
			pf.select_ = 0;
			pf.text_ = t;
			pf.textLay_ = new bririlin.unity.ui.TextLayout(false, true);
			// Japanese-style layout uses line spacing 6. Otherwise spacing 8 and font size 10 are
			// used.
			bool japan = AppData.IsJapaneseStyleTextLayout();
			int space = 6;
			if(!japan) {
				space = 8;
			}
			int plusLines = 0;
			// News of type 1 gets one extra line, which adds 18 pixels to the box height and one
			// line to NEWS_LINES for this form.
			if(apdat.newsTypes_[id] == 1) {
				plusLines = 1;
			}
			pf.textLay_.SetSize(146f, 106 + plusLines * 18);
			pf.textLay_.SetColor(Graphics.GetColorOfRGB(37, 35, 54));
			pf.textLay_.SetLineSpace(space);
			if(!japan) {
				pf.textLay_.SetFontSize(10);
			}
			pf.textLay_.SetText(t);
			pf.textLay_.Flush();
			pf.NEWS_LINES += plusLines;
			pf.page_ = 0;
			// Lines are estimated as (height + space) / 18. Adding NEWS_LINES - 1 before dividing
			// makes the page count round up. For example, a 250-pixel text with space 6 gives 256
			// / 18 = 14 lines; with 5 lines per page, (14 + 4) / 5 = 3 pages.
			pf.pagesNum_ = ((pf.textLay_.GetHeight()+space) / 18 + (pf.NEWS_LINES-1)) / pf.NEWS_LINES;
			pf.value1_ = apdat.newsTypes_[id];
			pf.object_ = apdat.newsTitles_[id];
			return pf;
		}

		/// <summary>
		/// A character index of -1 is passed when only text is given.
		/// </summary>
		public static SubForm MakeTalkForm(string text) {
			return SubForm.MakeTalkForm(-1, text);
		}

		/// <summary>
		/// talk is dereferenced directly, so a null Talk throws here, whereas the (int, Talk)
		/// overload returns null.
		/// </summary>
		public static SubForm MakeTalkForm(Talk talk) {
			return SubForm.MakeTalkForm(talk.charaId_, talk.text_);
		}

		public static SubForm MakeTalkForm(int characterIndex, Talk t) {
			if(t == null) {
				return null;
			}
			return SubForm.MakeTalkForm(characterIndex, t.text_);
		}

		/// <summary>
		/// Placeholders filled here: &lt;0&gt; is the park name, &lt;1&gt; the rounded user count,
		/// &lt;5&gt; the dig block count and &lt;6&gt; the temporary chip name.
		/// </summary>
		public static SubForm MakeTalkForm(int characterIndex, string text) {
			SubForm pf = new SubForm();

			text = bririlin.unity.util.StringUtil.Replace(text, "<0>", AppData.GetInstance().GetParkName());
			text = bririlin.unity.util.StringUtil.Replace(text, "<1>", "" + AppData.GetInstance().RoundDown2((int)AppData.GetInstance().secureUserCount_));

			// <5> is replaced only when the count is positive and is rounded down to hundreds, so
			// 1234 shows as 1200. With a zero count the token stays in the text.
			if(GameForm.digBlockCount_ > 0) {
				int bBlockC = GameForm.digBlockCount_;
				bBlockC = (bBlockC / 100) * 100;
				text = bririlin.unity.util.StringUtil.Replace(text, "<5>", "" + bBlockC);
			}
			text = bririlin.unity.util.StringUtil.Replace(text, "<6>", "" + GameForm.tempTermChipName_);

			pf.type_ = 0;
			pf.x_ = 0;
			pf.y_ = 0;
			pf.select_ = 0;
			pf.humanCharaIndex_ = characterIndex;
			pf.textAry_ = bririlin.unity.util.StringUtil.Split(text, "\t", true);
			pf.textIdx_ = 0;
			pf.textLay_ = new bririlin.unity.ui.TextLayout();
			pf.textLay_.SetSize(172f, 60f);
			// This talk form types at speed 2200; the other text forms here use 3000.
			pf.textLay_.SetSpeed(2200);
			pf.textLay_.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(7, 7, 7));
			pf.textLay_.SetLineSpace(4);
			pf.textLay_.SetText(pf.textAry_[0]);
			return pf;
		}

		/// <summary>
		/// Finds the speaker from the first tab-separated segment by comparing it with each
		/// character's name_ and taking that character's id_. If no name matches, the index stays
		/// 0.
		/// </summary>
		public static SubForm MakeTalkForm(string text, string arg) {
			AppData apdat = AppData.GetInstance();
			if(arg != null) {
				text = bririlin.unity.util.StringUtil.Replace(text, arg);
			}

			string[] sp = bririlin.unity.util.StringUtil.Split(text, "\t");
			string eventCharaName = sp[0];
			int eventCharaIndex = 0;
			for (int i = 0; i < AppData.characters_.Length; i++) {
				Character chara = AppData.characters_.ElementAt(i);
				if(chara.name_ == eventCharaName) {
					eventCharaIndex = chara.id_;
					break;
				}

			}
			// Reached only when a matched character itself has id_ -1; that value is mapped to 0
			// as well.
			if(eventCharaIndex == -1) {
				eventCharaIndex = 0;
			}

			SubForm pf = new SubForm();
			pf.talkArg_ = arg;
			pf.type_ = 0;
			pf.x_ = 0;
			pf.y_ = 0;
			pf.select_ = 0;
			pf.humanCharaIndex_ = eventCharaIndex;
			pf.textAry_ = bririlin.unity.util.StringUtil.Split(text, "\t", true);
			pf.textIdx_ = 0;
			pf.textLay_ = new bririlin.unity.ui.TextLayout();
			pf.textLay_.SetSize(172f, 60f);
			pf.textLay_.SetSpeed(3000);
			pf.textLay_.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(7, 7, 7));
			pf.textLay_.SetLineSpace(4);
			pf.textLay_.SetText(pf.textAry_[pf.textIdx_]);
			return pf;
		}

		public static SubForm MakeTalkForm(int characterIndex, string text,
		                                   string arg) {
			return MakeTalkForm(characterIndex, text, arg, false);
		}

		/// <summary>
		/// Animal-aware talk form. It stores the speaker in animalCharaIndex_ rather than
		/// humanCharaIndex_, and nowTalkAnimal_ records which kind is speaking. Unlike the human
		/// talk form, no park or user-count placeholders are filled.
		/// </summary>
		public static SubForm MakeTalkForm(int characterIndex, string text,
		                                   string arg, bool animal) {
			if(arg != null) {
				text = bririlin.unity.util.StringUtil.Replace(text, arg);
			}

			SubForm pf = new SubForm();
			pf.talkArg_ = arg;

			pf.type_ = 0;
			pf.x_ = 0;
			pf.y_ = 0;
			pf.select_ = 0;
			pf.animalCharaIndex_ = characterIndex;
			pf.nowTalkAnimal_ = animal;
			pf.textAry_ = bririlin.unity.util.StringUtil.Split(text, "\t");
			pf.textIdx_ = 0;
			pf.textLay_ = new bririlin.unity.ui.TextLayout();
			pf.textLay_.SetSize(172f, 60f);
			pf.textLay_.SetSpeed(3000);
			pf.textLay_.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(37, 35, 54));
			pf.textLay_.SetLineSpace(4);
			pf.textLay_.SetText(pf.textAry_[pf.textIdx_]);
			pf.textLay_.SetTextCheckSize(-1);
			return pf;
		}

		/// <summary>
		/// Same as the four-argument overload; only the order of the arguments differs.
		/// </summary>
		public static SubForm MakeTalkForm(bool animal, int characterIndex, string text,
		                                   string arg) {
			return SubForm.MakeTalkForm(characterIndex, text, arg, animal);
		}

		/// <summary>
		/// Builds event form type 5, which is one of the types whose AppData resource Finish
		/// disposes. Substitutions depend on global state left by other code. &lt;2&gt; is the egg
		/// challenge animal's name when nowChallengeEgg_ is not -1, and &lt;3&gt; is the chip name
		/// when nowChallengeNaegi_ is not -1. &lt;4&gt; is the dig points and &lt;5&gt; the
		/// unrounded block count, each only when positive.
		/// </summary>
		public static SubForm MakeEventForm(string var_event, string arg, bool happy) {
			if(arg != null) {
				var_event = bririlin.unity.util.StringUtil.Replace(var_event, arg);
			}
			
			SubForm pf = new SubForm();
			pf.eventHappy_ = happy;
			
			if(GameForm.nowChallengeEgg_ != -1) {
				Animal a = AppData.GetTargetAnimal(GameForm.nowChallengeEgg_);
				var_event = bririlin.unity.util.StringUtil.Replace(var_event, "<2>", a.GetName());
			}
			if(GameForm.nowChallengeNaegi_ != -1) {
				Chip c = AppData.GetTargetChip(GameForm.nowChallengeNaegi_);
				var_event = bririlin.unity.util.StringUtil.Replace(var_event, "<3>", c.name_);
			}
			if(nowGetDigPoint_ > 0) {
				var_event = bririlin.unity.util.StringUtil.Replace(var_event, "<4>", "" + nowGetDigPoint_);
			}
			if(GameForm.digBlockCount_ > 0) {
				var_event = bririlin.unity.util.StringUtil.Replace(var_event, "<5>", "" + GameForm.digBlockCount_);
			}
			
			pf.talkArg_ = arg;
			pf.type_ = 5;
			pf.x_ = 0;
			pf.y_ = 0;
			pf.select_ = 0;
			pf.textAry_ = bririlin.unity.util.StringUtil.Split(var_event, "\t");
			pf.textIdx_ = 0;
			pf.textLay_ = new bririlin.unity.ui.TextLayout();
			pf.textLay_.SetSize(172f, 60f);
			pf.textLay_.SetSpeed(3000);
			pf.textLay_.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(7, 7, 7));
			pf.textLay_.SetLineSpace(4);
			string eventText = pf.textAry_[pf.textIdx_];
			pf.textLay_.SetText(eventText);
			pf.eventAnim_ = new int[4];
			// The jingle is only reserved here in a static field, 19 for a happy event and 21
			// otherwise, so a later event form replaces an unplayed reservation.
			if(happy) {
				SubForm.jingleReserv_ = 19;
			} else {
				SubForm.jingleReserv_ = 21;
			}
			return pf;
		}

		/// <summary>
		/// Builds type 82 for an arriving character; comeCharaId_ identifies who arrives, and
		/// jingle 19 is reserved.
		/// </summary>
		public static SubForm MakeNewComerHumanForm(string var_event, string arg, int comeCharaId) {
			if(arg != null) {
				var_event = bririlin.unity.util.StringUtil.Replace(var_event, arg);
			}
			
			SubForm pf = new SubForm();
			
			pf.talkArg_ = arg;
			pf.type_ = 82;
			pf.x_ = 0;
			pf.y_ = 0;
			pf.select_ = 0;
			pf.comeCharaId_ = comeCharaId;
			pf.textAry_ = bririlin.unity.util.StringUtil.Split(var_event, "\t");
			pf.textIdx_ = 0;
			pf.textLay_ = new bririlin.unity.ui.TextLayout();
			pf.textLay_.SetSize(172f, 60f);
			pf.textLay_.SetSpeed(3000);
			pf.textLay_.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(7, 7, 7));
			pf.textLay_.SetLineSpace(4);
			pf.textLay_.SetText(pf.textAry_[pf.textIdx_]);
			pf.eventAnim_ = new int[4];
			SubForm.jingleReserv_ = 19;
			return pf;
		}

		/// <summary>
		/// nowGetChipList_ holds the caller's array itself, so later changes by the caller show up
		/// in the form.
		/// </summary>
		public static SubForm MakeDevelopChipForm(string var_event, string arg, bool[] nowGetChipList) {
			if(arg != null) {
				var_event = bririlin.unity.util.StringUtil.Replace(var_event, arg);
			}
			
			SubForm pf = new SubForm();
			
			pf.talkArg_ = arg;
			pf.type_ = TYPE_DEVELOP_CHIP;
			pf.x_ = 0;
			pf.y_ = 0;
			pf.select_ = 0;
			pf.textAry_ = bririlin.unity.util.StringUtil.Split(var_event, "\t");
			pf.textIdx_ = 0;
			pf.nowGetChipList_ = nowGetChipList;
			pf.textLay_ = new bririlin.unity.ui.TextLayout();
			pf.textLay_.SetSize(172f, 60f);
			pf.textLay_.SetSpeed(3000);
			pf.textLay_.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(7, 7, 7));
			pf.textLay_.SetLineSpace(4);
			pf.textLay_.SetText(pf.textAry_[pf.textIdx_]);
			pf.eventAnim_ = new int[4];
			SubForm.jingleReserv_ = 19;
			return pf;
		}



		/// <summary>
		/// Same event layout as the other event forms, with type 84 and the discovered Area kept on
		/// the form.
		/// </summary>
		public static SubForm MakeDiscoverAreaForm(string var_event, string arg, Area discoverArea) {
			if(arg != null) {
				var_event = bririlin.unity.util.StringUtil.Replace(var_event, arg);
			}
			
			SubForm pf = new SubForm();
			
			pf.talkArg_ = arg;
			pf.type_ = 84;
			pf.x_ = 0;
			pf.y_ = 0;
			pf.select_ = 0;
			pf.textAry_ = bririlin.unity.util.StringUtil.Split(var_event, "\t");
			pf.textIdx_ = 0;
			pf.discoverArea_ = discoverArea;
			pf.textLay_ = new bririlin.unity.ui.TextLayout();
			pf.textLay_.SetSize(172f, 60f);
			pf.textLay_.SetSpeed(3000);
			pf.textLay_.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(7, 7, 7));
			pf.textLay_.SetLineSpace(4);
			pf.textLay_.SetText(pf.textAry_[pf.textIdx_]);
			pf.eventAnim_ = new int[4];
			SubForm.jingleReserv_ = 19;
			return pf;
		}


		/// <summary>
		/// Same event layout as the other event forms, keeping the discovered Animal on the form.
		/// </summary>
		public static SubForm MakeDiscoverAnimalForm(string var_event, string arg, Animal discoverAnimal) {
			if(arg != null) {
				var_event = bririlin.unity.util.StringUtil.Replace(var_event, arg);
			}
			
			SubForm pf = new SubForm();
			
			pf.talkArg_ = arg;
			pf.type_ = TYPE_DISCOVER_ANIMAL;
			pf.x_ = 0;
			pf.y_ = 0;
			pf.select_ = 0;
			pf.textAry_ = bririlin.unity.util.StringUtil.Split(var_event, "\t");
			pf.textIdx_ = 0;
			pf.discoverAnimal_ = discoverAnimal;
			pf.textLay_ = new bririlin.unity.ui.TextLayout();
			pf.textLay_.SetSize(172f, 60f);
			pf.textLay_.SetSpeed(3000);
			pf.textLay_.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(7, 7, 7));
			pf.textLay_.SetLineSpace(4);
			pf.textLay_.SetText(pf.textAry_[pf.textIdx_]);
			pf.eventAnim_ = new int[4];
			SubForm.jingleReserv_ = 19;
			return pf;
		}

		



		/// <summary>
		/// Builds contest selection type 63. The text is a fixed filler string, because this form's
		/// content comes from the static lists below.
		/// </summary>
		public static SubForm MakeConcourSelectForm() {
			SubForm pf = new SubForm();
			
			pf.type_ = 63;
			pf.x_ = 0;
			pf.y_ = 0;
			pf.select_ = 0;
			pf.textAry_ = bririlin.unity.util.StringUtil.Split("ああああ", "\t");
			pf.textIdx_ = 0;
			pf.textLay_ = new bririlin.unity.ui.TextLayout();
			pf.textLay_.SetSize(172f, 60f);
			pf.textLay_.SetSpeed(3000);
			pf.textLay_.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(7, 7, 7));
			pf.textLay_.SetLineSpace(4);
			pf.textLay_.SetText(pf.textAry_[0]);

			// Rebuilds the shared list of entries as {contest index, level} pairs for contests at
			// level 1 or above. For example, levels {0, 2, 1} give [1, 2] and [2, 1].
			tConcSelectVec_.RemoveAllElements();
			for(int i=0; i<GameForm.allConcourLv_.Length; ++i) {
				if(GameForm.allConcourLv_[i] >= 1) {
					int[] wAry = new int[2];
					wAry[0] = i;
					wAry[1] = GameForm.allConcourLv_[i];
					tConcSelectVec_.AddElement(wAry);
				}
			}
		
			GameForm.CulcConcPointList();

			concInfoHuman_.RemoveAllElements();
			return pf;
		}

		/// <summary>
		/// Sets up a contest run from the save slot. ints[12] is the entry id and ints[13] the
		/// level, which is also written to GameForm.nowConcourLv_. It then places six actors in
		/// static fields, computes capped scores for the player and two rivals, and sums park
		/// age-group boosts. All results are static and read by the contest form.
		/// </summary>
		public static SubForm MakeConcourForm() {
			SubForm pf = new SubForm();
			
			pf.type_ = TYPE_CONCOUR;
			pf.x_ = 0;
			pf.y_ = 0;
			pf.select_ = 0;
			pf.textIdx_ = 0;
			pf.textLay_ = new bririlin.unity.ui.TextLayout();
			pf.textLay_.SetSize(172f, 60f);
			pf.textLay_.SetSpeed(3000);
			pf.textLay_.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(7, 7, 7));
			pf.textLay_.SetLineSpace(4);
			pf.eventAnim_ = new int[4];
			
			nowEntryId = AppData.GetInstance().save_.ints[12];
			nowEntryLv = GameForm.nowConcourLv_ = AppData.GetInstance().save_.ints[13];
			nowConcour_ = AppData.GetTargetAward(nowEntryId);
			Log.Print("挑戦コンクールID : " + nowEntryId);
			
			Rival myRival1 = Rival.GetRandomRival();
			// The first rival's id is passed to the second draw.
			Rival myRival2 = Rival.GetRandomRival(myRival1.id_);
			
			Character rival1ch;
			Character rival2ch;
			
			// The three judges use characters 0, 1 and 2 and the clerk uses character 5. All six
			// actors get state 13, and the judges face direction 3 while the others face direction
			// 2.
			Judge_1 = new game.Human();
			Judge_1.exist_ = true;
			Character ch0 = AppData.GetInstance().GetCharaData(0);
			Judge_1.SetCharacter(ch0);
			Judge_1.state_ = 13;
			
			Judge_2 = new game.Human();
			Judge_2.exist_ = true;
			Character ch1 = AppData.GetInstance().GetCharaData(1);
			Judge_2.SetCharacter(ch1);
			Judge_2.state_ = 13;
			
			Judge_3 = new game.Human();
			Judge_3.exist_ = true;
			Character ch2 = AppData.GetInstance().GetCharaData(2);
			Judge_3.SetCharacter(ch2);
			Judge_3.state_ = 13;
			
			Rival_1 = new game.Human();
			Rival_1.exist_ = true;
			rival1ch = AppData.GetInstance().GetCharaData(Rival.GetCharaId(myRival1.id_));
			Rival_1.SetCharacter(rival1ch);
			Rival_1.state_ = 13;
			
			Rival_2 = new game.Human();
			Rival_2.exist_ = true;
			rival2ch = AppData.GetInstance().GetCharaData(Rival.GetCharaId(myRival2.id_));
			Rival_2.SetCharacter(rival2ch);
			Rival_2.state_ = 13;
			
			Clerk_1 = new game.Human();
			Clerk_1.exist_ = true;
			Character ch3 = AppData.GetInstance().GetCharaData(5);
			Clerk_1.SetCharacter(ch3);
			Clerk_1.state_ = 13;
			
			Clerk_1.x_ = 41f;
			Rival_2.x_ = 23f;
			Rival_1.x_ = 5f;
			Clerk_1.y_ = 112f;
			Rival_2.y_ = 112f;
			Rival_1.y_ = 112f;
			Judge_1.y_ = 105f;
			Judge_2.y_ = 105f;
			Judge_3.y_ = 105f;
			
			Judge_1.direction_ = 3;
			Judge_2.direction_ = 3;
			Judge_3.direction_ = 3;
			Clerk_1.direction_ = 2;
			Rival_1.direction_ = 2;
			Rival_2.direction_ = 2;
			
			InitConcourAudience();
			SetConcAudVec();
			
			com_my_end_a = 0;
			com_my_end_b = 0;
			com_my_end_c = 0;
			
			GameForm.CulcConcPointList();
			comPoint_A = GameForm.GetConcPointA(nowConcour_);
			comPoint_B = GameForm.GetConcPointB(nowConcour_);
			comPoint_C = GameForm.GetConcPointC(nowConcour_);

			// The player's audience gain falls with the contest's mean difficulty. For example,
			// difficulties 3, 3 and 3 give 5 - 3 = 2.
			audienceGetMy_ = 5 - (nowConcour_.diff_1+nowConcour_.diff_2+nowConcour_.diff_3) / 3;
			if(comPoint_A >= 100) {
				comPoint_A = 100;
			}
			if(comPoint_B >= 100) {
				comPoint_B = 100;
			}
			if(comPoint_C >= 100) {
				comPoint_C = 100;
			}

			int levPlus;


			com_rival_1_end = 0;
			com_rival_2_end = 0;
			// Each rival score starts at winPoint_ / 3 with random jitter and then gains level * 5
			// * 1.6, or 1.8 for rival 2. For example, winPoint_ 300 at level 2 gives 100 + 16 plus
			// jitter, which is then capped at 99. The player's scores are capped at 100 instead.
			rival_1_com_a = (int)(nowConcour_.winPoint_ / 3) + AppData.Random(10) - 5;
			rival_1_com_b = (int)(nowConcour_.winPoint_ / 3) + AppData.Random(20) - 10;
			rival_1_com_c = (int)(nowConcour_.winPoint_ / 3) - AppData.Random(20) + 10;
			levPlus = GameForm.nowConcourLv_;
			levPlus *= 5;
			rival_1_com_a += (int)(levPlus*1.6);
			rival_1_com_b += (int)(levPlus*1.6);
			rival_1_com_c += (int)(levPlus*1.6);
			// Rival audience gain is (winPoint_ - 150) / 3 plus jitter plus level * 5. For
			// example, winPoint_ 300 at level 2 gives 50 + 10 plus jitter.
			audienceGet1_ = (int)(nowConcour_.winPoint_ - 150) / 3 + AppData.Random(10) - 10;
			audienceGet1_ += levPlus;
			if(rival_1_com_a >= 100) {
				rival_1_com_a = 99;
			}
			if(rival_1_com_b >= 100) {
				rival_1_com_b = 99;
			}
			if(rival_1_com_c >= 100) {
				rival_1_com_c = 99;
			}
			
			rival_2_com_a = (int)(nowConcour_.winPoint_ / 3) - AppData.Random(20) + 10;
			rival_2_com_b = (int)(nowConcour_.winPoint_ / 3) + AppData.Random(20) - 10;
			rival_2_com_c = (int)(nowConcour_.winPoint_ / 3) + AppData.Random(10) - 5;
			rival_2_com_a += (int)(levPlus*1.8);
			rival_2_com_b += (int)(levPlus*1.8);
			rival_2_com_c += (int)(levPlus*1.8);
			audienceGet2_ = (int)(nowConcour_.winPoint_ - 150) / 3 + AppData.Random(10) - 10;
			audienceGet2_ += levPlus;
			if(rival_2_com_a >= 100) {
				rival_2_com_a = 99;
			}
			if(rival_2_com_b >= 100) {
				rival_2_com_b = 99;
			}
			if(rival_2_com_c >= 100) {
				rival_2_com_c = 99;
			}
			
			RIVAL_SHOP_NAME_1 = Rival.GetName(myRival1.id_);
			RIVAL_SHOP_NAME_2 = Rival.GetName(myRival2.id_);
			
			parkAgePopChild_ = 0;
			parkAgePopYoung_ = 0;
			parkAgePopMiddle_ = 0;
			parkAgePopElder_ = 0;
			// Sums the age-group boosts of every chip in columns 0 to RESTRICT_AREA_X - 1 and rows
			// RESTRICT_AREA_Y to 59. Empty cells return null and are skipped.
			for(int i=0; i<GameForm.RESTRICT_AREA_X; ++i) {
				for(int j=GameForm.RESTRICT_AREA_Y; j<60; ++j) {
					Chip chip = GameForm.SeekChipAtPos(i, j);
					if(chip != null) {
						parkAgePopChild_ += chip.GetBoostAgePopChild();
						parkAgePopYoung_ += chip.GetBoostAgePopYoung();
						parkAgePopMiddle_ += chip.GetBoostAgePopMiddle();
						parkAgePopElder_ += chip.GetBoostAgePopElder();
					}
				}
			}
			// Each sum is divided by 1 + level / 10, so at level 5 a sum of 30 becomes 20.
			parkAgePopChild_ = (int)(parkAgePopChild_ / (1.0+((float)GameForm.nowConcourLv_/10.0)));
			parkAgePopYoung_ = (int)(parkAgePopYoung_ / (1.0+((float)GameForm.nowConcourLv_/10.0)));
			parkAgePopMiddle_ = (int)(parkAgePopMiddle_ / (1.0+((float)GameForm.nowConcourLv_/10.0)));
			parkAgePopElder_ = (int)(parkAgePopElder_ / (1.0+((float)GameForm.nowConcourLv_/10.0)));
			Log.Print("====================================");
			Log.Print("parkAgePopChild_ : " + parkAgePopChild_);
			Log.Print("parkAgePopYoung_ : " + parkAgePopYoung_);
			Log.Print("parkAgePopMiddle_ : " + parkAgePopMiddle_);
			Log.Print("parkAgePopElder_ : " + parkAgePopElder_);
			
			winnerIs_ = 0;
			nowPage_ = 0;

			return pf;
		}

		/// <summary>
		/// Builds challenge result type 52. The challenge is handed to c.Copy with a fresh
		/// resultChallenge_, and the success roll, sound, cheer actors and fish are all set in
		/// static fields for the result display.
		/// </summary>
		public static SubForm MakeChallengeResultForm(Challenge c) {
			SubForm pf = new SubForm();

			resultChallenge_ = new Challenge();
			c.Copy(resultChallenge_);
			
			pf.type_ = 52;
			pf.x_ = 0;
			pf.y_ = 0;
			pf.select_ = 0;
			pf.textIdx_ = 0;
			pf.textLay_ = new bririlin.unity.ui.TextLayout();
			pf.textLay_.SetSize(172f, 60f);
			pf.textLay_.SetSpeed(3000);
			pf.textLay_.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(7, 7, 7));
			pf.textLay_.SetLineSpace(4);
			pf.eventAnim_ = new int[4];
			
			game.Human friendChara;
			friendChara = GameForm.GetHumanBaseData(2);
			friendChara.CopyHuman(challengeChara_);
			challengeChara_.x_ = 220f;
			challengeChara_.y_ = 126f;
			challengeChara_.direction_ = 3;
			challengeChara_.EraseAura();

			// Succeeds when the clear rate is at least the roll from AppData.Random(100, ...),
			// which is given the challenge's randSeedVal_ as its seed. For example, a clear rate
			// of 70 succeeds on any roll up to 70.
			challengeResultSuccess_ = (c.GetClearRate() >= AppData.Random(100, true, c.randSeedVal_));
			nowClearRate_ = c.GetClearRate();
			if(challengeResultSuccess_) {
				challengePlaySe = 20;
			}
			else if(!challengeResultSuccess_) {
				challengePlaySe = 22;
			}
			
			// Challenge kind 2 ends by clearing the challenge_ mark on every chip.
			if(c.kind_ == 2) {
				for(int i=0; i<GameForm.allChips_.Size(); ++i) {
					GameForm.allChips_.ElementAt(i).challenge_ = false;
				}
			}
			
			string par = "あああああああああああ";
			// The result label is wrapped in a colour tag, red for success and blue for failure,
			// around the LT lookup.
			if(challengeResultSuccess_) {
				par = "<co=FF2222>";
				par += MyFormBase.LT("成功");
				par += "！！</co>";
			} else {
				par = "<co=2222FF>";
				par += MyFormBase.LT("失敗");
				par += "…</co>";
			}
			pf.textLay_.SetText(par);
			
			// All four cheer actors are reset so that ones from a previous result are not drawn.
			cheer1_ = null;
			cheer2_ = null;
			cheer3_ = null;
			cheer4_ = null;
			
			int plusX = 14;
			// One actor is made for each cheer up to four, spaced 14 pixels apart from x 142 using
			// base data 9, 8, 7 and 6. For example, two cheers give cheer1_ at 142 and cheer2_ at
			// 156, and cheer3_ and cheer4_ stay null.
			int cheerAmount = c.GetCheerAmount();
			if(cheerAmount >= 4) {
				cheer4_ = new game.Human();
				game.Human chegee = GameForm.GetHumanBaseData(6);
				chegee.CopyHuman(cheer4_);
				cheer4_.direction_ = 3;
				cheer4_.x_ = 142+plusX*3;
				cheer4_.y_ = 117f;
				cheer4_.state_ = 1;
			}
			
			if(cheerAmount >= 3) {
				cheer3_ = new game.Human();
				game.Human chegee = GameForm.GetHumanBaseData(7);
				chegee.CopyHuman(cheer3_);
				cheer3_.direction_ = 3;
				cheer3_.x_ = 142+plusX*2;
				cheer3_.y_ = 117f;
				cheer3_.state_ = 1;
			}
			
			if(cheerAmount >= 2) {
				cheer2_ = new game.Human();
				game.Human chegee = GameForm.GetHumanBaseData(8);
				chegee.CopyHuman(cheer2_);
				cheer2_.direction_ = 3;
				cheer2_.x_ = 142+plusX*1;
				cheer2_.y_ = 117f;
				cheer2_.state_ = 1;
			}
			
			if(cheerAmount >= 1) {
				cheer1_ = new game.Human();
				game.Human chegee = GameForm.GetHumanBaseData(9);
				chegee.CopyHuman(cheer1_);
				cheer1_.direction_ = 3;
				cheer1_.x_ = 142+plusX*0;
				cheer1_.y_ = 117f;
				cheer1_.state_ = 1;
			}
			
			Animal targetAni = null;
			// For kind 1 the display fish copies rarity and image data from the target animal;
			// targetId_ must name an existing animal.
			if(c.kind_ == 1) {
				targetAni = AppData.GetTargetAnimal(c.targetId_);
				challengeFish_.rare_ = targetAni.rare_;
				challengeFish_.x_ = 101;
				challengeFish_.y_ = 136;
				challengeFish_.kind_ = c.targetId_;
				challengeFish_.dir_ = 2;
				challengeFish_.type_ = 2;
				challengeFish_.sebId_ = targetAni.sebId_;
				challengeFish_.imgId_ = targetAni.imgId_;
			}
			
			ResultEggObj_.RemoveAllElements();
			
			return pf;
		}

		/// <summary>
		/// Builds type 47 with the standard layout and no text or static setup.
		/// </summary>
		public static SubForm MakeParkKindForm() {
			SubForm pf = new SubForm();
			pf.type_ = 47;
			pf.x_ = 0;
			pf.y_ = 0;
			pf.select_ = 0;
			pf.textIdx_ = 0;
			pf.textLay_ = new bririlin.unity.ui.TextLayout();
			pf.textLay_.SetSize(172f, 60f);
			pf.textLay_.SetSpeed(3000);
			pf.textLay_.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(7, 7, 7));
			pf.textLay_.SetLineSpace(4);
			pf.eventAnim_ = new int[4];
			return pf;
		}

		/// <summary>
		/// The chip is kept in static nowUnlockChip_, which a later unlock form call replaces.
		/// </summary>
		public static SubForm MakeChipUnlockForm(Chip c) {
			SubForm sf = new SubForm();
			sf.type_ = TYPE_CHIP_UNLOCK;
			sf.x_ = 0;
			sf.y_ = 0;
			sf.select_ = 0;
			sf.textIdx_ = 0;
			sf.textLay_ = new bririlin.unity.ui.TextLayout();
			sf.textLay_.SetSize(172f, 60f);
			sf.textLay_.SetSpeed(3000);
			sf.textLay_.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(7, 7, 7));
			sf.textLay_.SetLineSpace(4);
			sf.eventAnim_ = new int[4];
			nowUnlockChip_ = c;
			return sf;
		}

		/// <summary>
		/// The area is kept in static nowUnlockArea_, which a later unlock form call replaces.
		/// </summary>
		public static SubForm MakeAreaUnlockForm(Area a) {
			SubForm sf = new SubForm();
			sf.type_ = TYPE_AREA_UNLOCK;
			sf.x_ = 0;
			sf.y_ = 0;
			sf.select_ = 0;
			sf.textIdx_ = 0;
			sf.textLay_ = new bririlin.unity.ui.TextLayout();
			sf.textLay_.SetSize(172f, 60f);
			sf.textLay_.SetSpeed(3000);
			sf.textLay_.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(7, 7, 7));
			sf.textLay_.SetLineSpace(4);
			sf.eventAnim_ = new int[4];
			nowUnlockArea_ = a;
			return sf;
		}

		/// <summary>
		/// Stores the quest and its kind in static fields that DeleteNewFlag reads, and starts the
		/// form at the given selection.
		/// </summary>
		public static SubForm MakeQuestDetailForm(BBSData bd, int questKind, 
		                                          int select) {

			SubForm sf = new SubForm();
			sf.type_ = 48;
			sf.x_ = 0;
			sf.y_ = 0;
			sf.select_ = select;
			sf.textIdx_ = 0;
			sf.textLay_ = new bririlin.unity.ui.TextLayout();
			sf.textLay_.SetSize(172f, 60f);
			sf.textLay_.SetSpeed(3000);
			sf.textLay_.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(7, 7, 7));
			sf.textLay_.SetLineSpace(4);
			nowBBSData_ = bd;
			questKind_ = questKind;
			return sf;
		}
	}
}
