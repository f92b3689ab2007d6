/*
 * Factory methods that each build one kind of SubForm, plus the touch handling and menu layout
 * these forms use. Every factory sets a type code, a zero position and selection, and the same
 * text layout: 172×60, speed 3000, RGB(7,7,7), line space 4. Many factories also write static
 * fields (summon success and probability, ranking points, band, page offset) that other code reads
 * after the form is pushed. Touch ids are masked to their upper 16 bits and then dispatched. A row
 * picked twice through SetTouchValue is remembered in readyValue_, and OnTouchCamera acts on it
 * when the finger lifts over the same row.
 */
using System;
using UnityEngine;

using bririlin.unity.form;
using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.unity.surface;

using java.lang;

using JString = System.String;
using Assets.Scripts.data;


namespace form
{
	public partial class SubForm : MyFormBase
	{
		public new object[] GetNotes()
		{
			object[] objArray = null;
			if (MyFormBase.Jp())
			{
				return objArray;
			}
			else
			{
				return objArray;
			}
		}


		/// <summary>
		/// Rolls the summon result when the form is built. Success comes from RandPer(tProb); then
		/// flag 2 or a rabbitCome_ of 2 forces success. rabbitCome_ moves to 3 here, so the forced
		/// success happens once: the next form sees 3 and relies on the roll alone. Success and
		/// probability are stored in static fields, so only the last form built keeps them.
		/// </summary>
		public static SubForm MakeSummonAnimalForm(int tCost)
		{
			SubForm subForm = new SubForm();
			subForm.type_ = TYPE_SUMMON_ANIMAL;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.nowUseAnimalMedal_ = tCost;
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172f, 60f);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			// Area sums are computed before the probability lookup for the current animal and the
			// area kind of nowSummonAreaProductId_.
			CulcSetAreaSum(SubForm.nowSummonAreaProductId_);
			int tProb = GetCulcSummonAnimalProbFromArea(nowSummonAnimal_, GameForm.GetAreaKindFromProductId(SubForm.nowSummonAreaProductId_));
			SubForm.nowAnimalSummonProb_ = tProb;

			if (main.AppData.GetInstance().RandPer(tProb))
			{
				nowSummonAnimalSuccess_ = true;
			}
			else
			{
				nowSummonAnimalSuccess_ = false;
			}

			if (main.AppData.CheckFlagAndExe(2))
			{
				nowSummonAnimalSuccess_ = true;
			}

			if (GameForm.rabbitCome_ == 2)
			{
				GameForm.rabbitCome_ = 3;
				nowSummonAnimalSuccess_ = true;
			}

			// Clears the animal-change state for the new summon: id and time -1, count 0.
			tChangeAnimalId_ = -1;
			tChangeAnimalTime_ = -1;
			tChangeAnimalCount_ = 0;
			return subForm;
		}


		/// <summary>
		/// Same roll and overrides as MakeSummonAnimalForm, but with the DEF type code. Either
		/// factory uses up a pending rabbitCome_ of 2.
		/// </summary>
		public static SubForm MakeSummonAnimalDefForm(int tCost)
		{
			SubForm subForm = new SubForm();
			subForm.type_ = TYPE_SUMMON_ANIMAL_DEF;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.nowUseAnimalMedal_ = tCost;
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172f, 60f);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			CulcSetAreaSum(SubForm.nowSummonAreaProductId_);
			int tProb = GetCulcSummonAnimalProbFromArea(nowSummonAnimal_, GameForm.GetAreaKindFromProductId(SubForm.nowSummonAreaProductId_));
			SubForm.nowAnimalSummonProb_ = tProb;

			if (main.AppData.GetInstance().RandPer(tProb))
			{
				nowSummonAnimalSuccess_ = true;
			}
			else
			{
				nowSummonAnimalSuccess_ = false;
			}

			if (main.AppData.CheckFlagAndExe(2))
			{
				nowSummonAnimalSuccess_ = true;
			}

			if (GameForm.rabbitCome_ == 2)
			{
				GameForm.rabbitCome_ = 3;
				nowSummonAnimalSuccess_ = true;
			}

			tChangeAnimalId_ = -1;
			tChangeAnimalTime_ = -1;
			tChangeAnimalCount_ = 0;
			return subForm;
		}


		/// <summary>
		/// Fills the shared summon tables for the current area. The loop writes slots 0 to 3 of the
		/// static summonAnimalCategoryProbAll_, which therefore needs at least four elements.
		/// </summary>
		public static SubForm MakeAnimalSummonSelectForm()
		{
			SubForm subForm = new SubForm();
			subForm.type_ = TYPE_SUMMON_ANIMAL_SELECT;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172f, 60f);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);

			CulcSetAreaSum(nowSummonAreaProductId_);
			animalSummonDataAll_ = GameForm.GetSortSummonAnimalCategory(nowSummonAreaProductId_);

			for (int i = 0; i < 4; i++)
			{
				summonAnimalCategoryProbAll_[i] = GameForm.GetSummonAnimalKindAmount(i);
			}

			return subForm;
		}


		/// <summary>
		/// Same table setup as MakeAnimalSummonSelectForm, with the DEF select type code.
		/// </summary>
		public static SubForm MakeAnimalSummonDefSelectForm()
		{
			SubForm subForm = new SubForm();
			subForm.type_ = TYPE_SUMMON_ANIMAL_DEF_SELECT;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172f, 60f);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			CulcSetAreaSum(nowSummonAreaProductId_);
			animalSummonDataAll_ = GameForm.GetSortSummonAnimalCategory(nowSummonAreaProductId_);
			for (int i = 0; i < 4; i++)
			{
				summonAnimalCategoryProbAll_[i] = GameForm.GetSummonAnimalKindAmount(i);
			}

			return subForm;
		}


		public static SubForm MakeAnimalSummonMenuForm()
		{
			SubForm subForm = new SubForm();
			subForm.type_ = TYPE_SUMMON_ANIMAL_MENU;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172f, 60f);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			return subForm;
		}


		public static SubForm MakeItemListForm()
		{
			SubForm subForm = new SubForm();
			subForm.type_ = TYPE_ITEM_LIST;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172f, 60f);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			return subForm;
		}

		/// <summary>
		/// Fills the event text with arg when arg is non-null, then splits it on tabs into pages
		/// and shows page 0. comeKind must be a valid index into zukanAnimal_, and that entry is
		/// set to true as the form is built.
		/// </summary>
		public static SubForm MakeNewComerForm(string var_event, string arg, int comeKind)
		{
			if (arg != null)
			{
				var_event = StringUtil.Replace(var_event, arg);
			}
			SubForm subForm = new SubForm();
			SubForm.comeAnimalKind_ = comeKind;
			GameForm.zukanAnimal_[comeKind] = true;
			subForm.talkArg_ = arg;
			subForm.type_ = 26;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.textAry_ = StringUtil.Split(var_event, "\t");
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172f, 60f);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			subForm.textLay_.SetText(subForm.textAry_[subForm.textIdx_]);
			subForm.eventAnim_ = new int[4];
			return subForm;
		}

		/// <summary>
		/// Gathers eight scored values. cont_point_sum adds points 1 to 4 and is copied into
		/// addRestPoint; cont_point_sum2 adds points 5 to 8 on top. For example, points 10, 20, 30,
		/// 40 and 1, 2, 3, 4 give a sum of 100 and a sum2 of 110.
		/// </summary>
		public static SubForm MakeRankingSaitenForm()
		{
			SubForm subForm = new SubForm();
			subForm.talkArg_ = string.Empty;
			subForm.type_ = 25;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			JString text = "ダミーテキスト";
			subForm.textAry_ = StringUtil.Split(text, "\t");
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172f, 60f);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			subForm.textLay_.SetText(subForm.textAry_[subForm.textIdx_]);
			subForm.eventAnim_ = new int[4];
			// Runs before the GetConcEvaVal_* reads further down, keeping this order of calls.
			GameForm.CulcConcPointList();
			int allHumanLvSum = GameForm.GetAllHumanLvSum();
			int allAnimalLvSum = GameForm.GetAllAnimalLvSum();
			int num = 0;
			// Each locked chip counts level + 1, so a level-0 chip still adds 1. For example,
			// chips at levels 0 and 2 add 1 + 3 = 4.
			for (int i = 0; i < GameForm.lockChipList_.Length; i++)
			{
				if (GameForm.GetLockChip(i))
				{
					data.Chip chip = main.AppData.GetTargetChip(i);
					num += chip.GetLv() + 1;
				}
			}


			// Total human income is kept twice: in tVal_4 and as cont_value_8.
			int sumIncome = GameForm.GetAllHumanIncome();
			tVal_4 = sumIncome;
			Log.Print("allHumanIncomeSum : " + sumIncome.ToString());
			SubForm.cont_value_1 = (int)main.AppData.GetInstance().secureUserCount_;
			SubForm.cont_value_2 = allHumanLvSum;
			SubForm.cont_value_3 = allAnimalLvSum;
			SubForm.cont_value_4 = num;
			SubForm.cont_point_1 = SubForm.GetCulcPoint_1(SubForm.cont_value_1);
			SubForm.cont_point_2 = SubForm.GetCulcPoint_2(SubForm.cont_value_2);
			SubForm.cont_point_3 = SubForm.GetCulcPoint_3(SubForm.cont_value_3);
			SubForm.cont_point_4 = SubForm.GetCulcPoint_4(SubForm.cont_value_4);

			SubForm.cont_value_5 = GameForm.GetConcEvaVal_SCENE();
			SubForm.cont_value_6 = GameForm.GetConcEvaVal_FUN();
			SubForm.cont_value_7 = GameForm.GetConcEvaVal_HEAL();
			SubForm.cont_value_8 = sumIncome;
			SubForm.cont_point_5 = SubForm.GetCulcPoint_5(SubForm.cont_value_5);
			SubForm.cont_point_6 = SubForm.GetCulcPoint_6(SubForm.cont_value_6);
			SubForm.cont_point_7 = SubForm.GetCulcPoint_7(SubForm.cont_value_7);
			SubForm.cont_point_8 = SubForm.GetCulcPoint_8(SubForm.cont_value_8);
			SubForm.cont_point_sum = SubForm.cont_point_1 + SubForm.cont_point_2 + SubForm.cont_point_3 + SubForm.cont_point_4;
			addRestPoint = SubForm.cont_point_sum;
			SubForm.cont_point_sum2 = SubForm.cont_point_sum + SubForm.cont_point_5 + SubForm.cont_point_6 + SubForm.cont_point_7 + SubForm.cont_point_8;
			return subForm;
		}

		public static SubForm MakeRankingForm()
		{
			SubForm subForm = new SubForm();
			subForm.talkArg_ = string.Empty;
			subForm.type_ = 55;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			JString text = "ダミーテキスト";
			subForm.textAry_ = StringUtil.Split(text, "\t");
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172f, 60f);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			subForm.textLay_.SetText(subForm.textAry_[subForm.textIdx_]);
			subForm.eventAnim_ = new int[4];
			return subForm;
		}

		/// <summary>
		/// Records the arriving band kind and a new Band for it in static fields, then splits the
		/// tab-separated event text into pages like MakeNewComerForm. It also sets jingleReserv_ to
		/// 20.
		/// </summary>
		public static SubForm MakeBandForm(string var_event, string arg, int bandKind)
		{
			if (arg != null)
			{
				var_event = StringUtil.Replace(var_event, arg);
			}
			SubForm subForm = new SubForm();
			SubForm.comeBandKind_ = bandKind;
			SubForm.nowComeBand_ = new Assets.Scripts.data.Band(bandKind);
			subForm.talkArg_ = arg;
			subForm.type_ = 53;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.textAry_ = StringUtil.Split(var_event, "\t");
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172f, 60f);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			subForm.textLay_.SetText(subForm.textAry_[subForm.textIdx_]);
			subForm.eventAnim_ = new int[4];
			jingleReserv_ = 20;
			return subForm;
		}

		/// <summary>
		/// Stores the item id in the static compInfoItemId_ for the info view and sets pageAdjust_
		/// to -1.
		/// </summary>
		public static SubForm MakeItemCompositionInfoForm(int id)
		{
			SubForm subForm = new SubForm();
			subForm.type_ = 21;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.textAry_ = StringUtil.Split("ああああ", "\t");
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172f, 60f);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			subForm.textLay_.SetText("ああああ");
			subForm.eventAnim_ = new int[4];
			SubForm.compInfoItemId_ = id;
			SubForm.pageAdjust_ = -1;
			return subForm;
		}

		/// <summary>
		/// Type 23 is the list form whose drag and double-tap handling lives in OnTouchCamera.
		/// Building it resets the chip tab to 0 and flags the build list for re-sorting.
		/// </summary>
		public static SubForm MakeMakeForm()
		{
			SubForm subForm = new SubForm();
			subForm.type_ = 23;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.textAry_ = StringUtil.Split("ああああ", "\t");
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172f, 60f);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			subForm.textLay_.SetText("ああああ");
			subForm.eventAnim_ = new int[4];
			SubForm.pageAdjust_ = -1;
			GameForm.tabChipSelect_ = 0;
			GameForm.sortBuildListFlag_ = true;
			return subForm;
		}

		public static SubForm MakeHaveItemForm()
		{
			SubForm subForm = new SubForm();
			subForm.type_ = 22;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.textAry_ = StringUtil.Split("ああああ", "\t");
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172f, 60f);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			subForm.textLay_.SetText("ああああ");
			subForm.eventAnim_ = new int[4];
			SubForm.pageAdjust_ = -1;
			return subForm;
		}

		public static SubForm MakeDangeonResult()
		{
			SubForm subForm = new SubForm();
			subForm.type_ = 9;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172f, 60f);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			subForm.eventAnim_ = new int[4];
			return subForm;
		}

		public static SubForm MakeDangeonSelect()
		{
			SubForm subForm = new SubForm();
			subForm.type_ = 10;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172f, 60f);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			subForm.eventAnim_ = new int[4];
			return subForm;
		}


		/// <summary>
		/// Copies a Vector of boxed integers into an int array of the same size; an empty vector
		/// gives an empty array. Any element that is not a JInteger throws InvalidCastException at
		/// the cast.
		/// </summary>
		public static int[] IntegerVectorToIntAry(java.util.Vector ary)
		{
			int[] numArray = new int[ary.Size()];
			for (int index = 0; index < numArray.Length; ++index)
			{
				numArray[index] = ((JInteger)ary.ElementAt(index)).IntValue();
			}
			return numArray;
		}

		/// <summary>
		/// Delegates to apdat_, passing this form and its loop counter along with the drawing
		/// arguments.
		/// </summary>
		public int[] DrawCommand(Graphics g, JString str, int x, int y, int anchor, bool active, int margin, bool cursor)
		{
			return base.apdat_.DrawCommand(g, str, x, y, anchor, active, margin, cursor, this, this.loopCounter_);
		}

		//タッチ情報関数で使用
		public override int GetTouchValue(int type, int index)
		{
			// Only the upper 16 bits identify the control. For example, 0x40005 masks to 0x40000
			// (262144) and returns scrollValue_.
			type &= unchecked((int)0xFFFF0000);
			if (IsOtherFormsTouch(type))
			{
				return -1;
			}
			// Ids 1703936, 1769472, 1245184 and 2097152 report 0, and ids not listed go to the
			// base form.
			switch (type)
			{
				case 262144:
					return scrollValue_;
				case 131072:
				case 851968:
					return select_;
				case 196608:
					return select_;
				case 1114112:
					return equipSelect_;
				case 1310720:
					return select_;
				case 1376256:
					return GameForm.tabChipSelect_;
				case 1441792:
					return subInfoSelect_;
				case 1638400:
					return animalSortType_;
				case 1703936:
					return 0;
				case 1769472:
					return 0;
				case 1245184:
					return 0;
				case 2097152:
					return 0;
				// TapTap and 二维码 only act: no row of theirs is ever selected
				case 2359296:
				case 2228224:
					return -1;
				default:
					return base.GetTouchValue(type, index);
			}
		}

		// The main menu's ids (its rows 0x1B0000, TapTap, 二维码; the park's buttons 0x1A0000) and the menus'
		// rows (0xD0000) act only on the form that drew them: a tap on a window above falls through to them.
		private bool IsOtherFormsTouch(int type)
		{
			// For 851968 it returns true when the form has no menus_; for the four main-menu ids
			// it returns true on any form other than TYPE_MAIN_MENU; for every other id it returns
			// false.
			return type == 851968 ? menus_ == null
				: (type == 1703936 || type == 1769472 || type == 2359296 || type == 2228224) && type_ != TYPE_MAIN_MENU;
		}

		public override void SetTouchValue(int type, int value)
		{
			// Masked the same way as in GetTouchValue. Ignored ids return before any state
			// changes.
			type &= unchecked((int)0xFFFF0000);
			if (IsOtherFormsTouch(type))
			{
				return;
			}
			switch (type)
			{
				case 262144:
					scrollValue_ = value;
					return;
				case 131072:
					select_ = value;
					return;
				case 851968:
					showMainMenuVal_ = value;
					select_ = value;
					showSubMenuVal_ = -1;
					// Row 0 picked during play clears the selection, switches to build mode and
					// pops this form.
					if (value == 0 && GameForm.gameNow_)
					{
						select_ = -1;
						showMainMenuVal_ = -1;
						GameForm.ToBuildMode();
						Pop();
					}
					return;
				case 196608:
					selMenu_ = value;
					// The menu choice is also copied to the static staticSelMenu_.
					staticSelMenu_ = selMenu_;
					return;
				case 1114112:
					equipSelect_ = value;
					return;
				case 1310720:
					// 9999 means nothing is selected. Picking the same value as the previous pick
					// sets readyValue_, which a later release in OnTouchCamera acts on.
					if (value != 9999)
					{
						GameForm.makeInfoDrag_ = true;
						if (notDragNow_)
						{
							GameForm.makeInfoDrag_ = false;
						}
						// Resets the drag baseline, so the next move is not applied as a slide.
						oldEx = int.MaxValue;
						if (value == GameForm.preSelect_)
						{
							readyValue_ = value;
						}
						GameForm.preSelect_ = value;
						select_ = value;
					}
					else
					{
						select_ = -1;
					}
					// Both branches stop cursor movement and request a new settable-position
					// calculation.
					enableCursorMove_ = false;
					GameForm.culcSettablePosFlag_ = true;
					return;
				case 1376256:
					GameForm.tabChipSelect_ = value;
					// The list is re-sorted for the new tab first; tab 5 also resets buildSelect_
					// to 0.
					SortInfoList();
					if (GameForm.tabChipSelect_ == 5)
					{
						GameForm.buildSelect_ = 0;
					}
					return;
				case 1441792:
					subInfoSelect_ = value;
					return;
				case 1638400:
					animalSortType_ = value;
					// A sort choice closes the sort menu and flags both the build list and the
					// settable positions for recalculation.
					showSortMenu_ = false;
					GameForm.sortBuildListFlag_ = true;
					GameForm.culcSettablePosFlag_ = true;
					return;
				case 1703936:
					showMainMenuVal_ = value;
					showSubMenuVal_ = -1;
					return;
				case 1769472:
					showSubMenuVal_ = value;
					// Every tap on a row acts, also on the row last chosen (UpdateMainMenu)
					subMenuSeen_ = -1;
					return;
				case 1245184:
					GameForm.digFrame_ = value;
					return;
				case 1900544:
					// 0 turns the menu on, and any other value turns it off.
					if (value == 0)
					{
						GameForm.menuOnOff_ = true;
					}
					else
					{
						GameForm.menuOnOff_ = false;
					}
					return;
				case 2097152:
					{
						// 0 pushes the DEF summon select form and 1 pushes the normal one; other
						// values push nothing.
						if (value == 0)
						{
							SubForm form = MakeAnimalSummonDefSelectForm();
							Push(form);
						}
						if (value == 1)
						{
							SubForm form2 = MakeAnimalSummonSelectForm();
							Push(form2);
						}
						return;
					}
				case 2359296:
					{
						Debug.LogWarning("点击到了taptap按钮");
						TalkingDataGA.IsTapTapInstalled();
						return;
					}
					case 2228224:
					{
						main.Main.QRCode = true;
						GameDefines.canclickbutton = true;
						// When the screen is not in orientation 0, the current orientation is
						// saved in GameDefines.nowScreen before switching to 0.
						if ((app_.GetOrientation() != 0))
						{
							GameDefines.nowScreen = app_.GetOrientation();
							app_.SetOrientation(0);
						}

						return;
					}
			}
			base.SetTouchValue(type, value);
		}


		public override bool OnTouchEvent(TouchEvent e)
		{
			// Only component 17 is handled: it goes to OnTouchCamera and the method returns false.
			// Every other component returns true.
			if (e.component.id == 17)
			{
				this.OnTouchCamera(e.type, e.component.value, e);
				return false;
			}
			else
			{
				return true;
			}
		}

		//在范围内滑动判定
		public void OnTouchCamera(int type, int v, TouchEvent e)
		{
			notDragNow_ = false;
			float orgX = e.dx;
			float orgY = e.dy;
			int tX = e.x;
			int tY = e.y;

			int[] tPointedButtons = null;

			// Drag-scrolling of the list on form type 23, for event types 8, 0, 4 and 7.
			if (type_ == 23)
			{

				this.newEx = e.x;
				int num = e.y - SubForm.typeMakeOffY_;
				if (type == 8 || type == 0 || type == 4 || type == 7)
				{
					// Touches above GameForm.height_ - 126 (after subtracting typeMakeOffY_) are
					// not list drags: dragging stops and cursor movement turns on.
					if (num < GameForm.height_ - 126)
					{
						this.notDragNow_ = true;
						this.enableListDrag_ = false;
						SubForm.enableCursorMove_ = true;
					}
					else
					{
						if (this.enableListDrag_)
						{
							SubForm.nowSlide_ = (float)(this.newEx - this.oldEx);
						}
						if (this.select_ == -1)
						{
							SubForm.enableCursorMove_ = false;
						}
					}
					// Clears the huge delta seen on the first move after oldEx was reset. For
					// example, 120 - int.MaxValue is about -2.1e9, so the slide becomes 0.
					if (SubForm.nowSlide_ > 100000f || SubForm.nowSlide_ < -100000f)
					{
						SubForm.nowSlide_ = 0f;
					}
					// The slide is applied to makeInfoScroll_ once, and nowSlideDone_ blocks
					// repeats until it is cleared.
					if (this.oldEx != int.MaxValue && !this.nowSlideDone_)
					{
						GameForm.makeInfoScroll_ -= (int)SubForm.nowSlide_;
						this.nowSlideDone_ = true;
					}
					SubForm.showScrollAnounce_ = false;
				}
				// Makes the next slide relative to this position.
				this.oldEx = this.newEx;
			}

			// Tab strip of form type 28: a 38-pixel band starting at 5 + nowTabOrgY_. Its right
			// edges are the value of TYPE_DEVELOP_CHIP, 154 and WALL_RIGHT_X, and picking any tab
			// resets the scroll to 0. Touches right of WALL_RIGHT_X pick nothing.
			if (type_ == 28)
			{
				float num4 = WALL_RIGHT_X;
				int num5 = 5 + this.nowTabOrgY_;
				int num6 = num5;
				int num7 = 38;
				if (tY >= num6 && tY <= num6 + num7)
				{
					if (tX <= (float)SubForm.TYPE_DEVELOP_CHIP)
					{
						this.selMenu_ = 0;
						SubForm.scrollValue_ = 0;
					}
					else if (tX <= 154)
					{
						this.selMenu_ = 1;
						SubForm.scrollValue_ = 0;
					}
					else if (tX <= num4)
					{
						this.selMenu_ = 2;
						SubForm.scrollValue_ = 0;
					}
				}
			}
			switch (type)
			{
				case 0:
					// Category buttons 45 pixels tall: x 9 to 83 gives 0, 84 to 158 gives 1, and
					// 159 or more gives 2. Below 9, nothing changes.
					if (type_ == 23 && tY > SubForm.CATEGORY_BUTTON_Y && tY < SubForm.CATEGORY_BUTTON_Y + 45f)
					{
						if (tX >= 9 && tX < 84)
						{
							this.selMenu_ = 0;
						}
						if (tX >= 84 && tX < 159)
						{
							this.selMenu_ = 1;
						}
						if (tX >= 159)
						{
							this.selMenu_ = 2;
						}
					}
					if (IsFrameSkipOKType())
					{
						// Frame skip is 2 while pressed, or 3 on form type 52; release or cancel
						// sets it back to 1.
						SubForm.frameSkipSubForm_ = 2;
						if (type_ == 52)
						{
							SubForm.frameSkipSubForm_ = 3;
						}
					}
					if (type_ == SubForm.TYPE_CONCOUR)
					{
						concourTurbo_ = true;
					}
					break;
				case 1:
					// Swallows exactly one release, then clears the flag.
					if (SubForm.invalidTouch_)
					{
						SubForm.invalidTouch_ = false;
					}
					else
					{
						if (IsFrameSkipOKType())
						{
							SubForm.frameSkipSubForm_ = 1;
						}
						if (type_ == 23)
						{
							base.InitTouchObject();
							GameForm.makeInfoDrag_ = false;
							this.newEx = int.MaxValue;
							this.oldEx = int.MaxValue;
							this.nowSlideReduce_ = true;
							this.enableListDrag_ = true;
							int num2 = -1;
							// Row y relative to the list: the form offset and 48 more pixels are
							// removed. Tabs 0 to 3, 4 and 6 use list kinds 2, 1 and 3; tab 5
							// leaves the result at -1.
							int num3 = e.y - SubForm.typeMakeOffY_ - 48;
							if (GameForm.tabChipSelect_ <= 3)
							{
								num2 = GameForm.GetTouchListSelect(2, e.x, num3, false);
							}
							else if (GameForm.tabChipSelect_ == 4)
							{
								num2 = GameForm.GetTouchListSelect(1, e.x, num3, false);
							}
							else if (GameForm.tabChipSelect_ == 6)
							{
								num2 = GameForm.GetTouchListSelect(3, e.x, num3, false);
							}
							// Releasing on the row already made ready by two picks in
							// SetTouchValue selects it and drops the object. A running level-up
							// display (showLvupStatus_ above 0) is set to 40.
							if (num2 == SubForm.readyValue_ && SubForm.readyValue_ != -1)
							{
								this.select_ = SubForm.readyValue_;
								int num4 = SubForm.TYPE_SUMMON_ANIMAL_MENU;
								base.SetShootX(num4);
								base.DropObject();
								if (SubForm.showLvupStatus_ > 0)
								{
									SubForm.showLvupStatus_ = 40;
								}
							}
							else
							{
								SubForm.readyValue_ = -1;
							}
						}
					}
					break;
				case 3:
				case 10:
					if (type_ == SubForm.TYPE_CONCOUR)
					{
						concourTurbo_ = false;
					}
					if (IsFrameSkipOKType())
					{
						SubForm.frameSkipSubForm_ = 1;
					}
					break;
			}
		}


		/// <summary>
		/// Creates a child menu that knows its parent and its row, which UpdateMenuLayout uses to
		/// place it.
		/// </summary>
		public SubForm MakeSubMenu(int type, int x, int y, int menuIndex)
		{
			return new SubForm(type, x, y)
			{
				submenuParent_ = this,
				submenuIndex_ = menuIndex
			};
		}

		/// <summary>
		/// Chooses the row height for this menu and places a submenu beside its parent's row.
		/// menus_ must be non-null, and so must the parent's menus_ when a parent is set.
		/// </summary>
		public void UpdateMenuLayout()
		{
			int num = view_.GetGameHeight();
			if (pad_.GetMode() == 2)
			{
				// In pad mode 2, the pad's area is taken off the usable height: 44 times the pad
				// scale over the view scale, plus 10.
				num -= (int)(44f * pad_.GetScaleRatio() / view_.GetScaleRatio() + 10f);
			}
			int num2 = this.y_ + this.menus_.Length * 26;
			if (this.submenuParent_ != null)
			{
				num2 = this.submenuParent_.y_ + this.submenuParent_.menus_.Length * 25;
			}
			// Rows shrink from 26 to 24 when the menu would run past the usable height. For
			// example, a height of 320, y 100 and nine rows give 100 + 234 = 334, so rows become
			// 24.
			if (num < num2)
			{
				this.menuHeight_ = 24;
			}
			else
			{
				this.menuHeight_ = 26;
			}
			if (this.submenuParent_ != null)
			{
				// A submenu starts at its parent row's offset. For example, parent y 40, index 3
				// and height 26 give 40 + 3 × 25 = 115.
				this.y_ = (int)(this.submenuParent_.y_ + (float)this.submenuIndex_ * ((float)this.menuHeight_ - 1f));
			}
		}



	}
}
