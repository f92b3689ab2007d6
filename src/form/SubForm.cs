/*
 * Keeps the type and menu id tables, the shared state, the dialog factories, the per-type setup
 * and the drawing entry point for a multi-purpose popup form. Which screen a SubForm shows depends
 * on its type_ id. The MakeDialog and MakeInvestDialog factories set type_ and call InitDialog to
 * fill in text and buttons. Init then resets common scroll and selection values and, for most
 * types, builds the menu with AddMenu. Draw positions the form from configData_ and the view size,
 * registers drag touches for some types, and passes the work to _draw. Most fields are static, so
 * every instance and the other parts of this partial class read and change the same values.
 */
using System;
using java.lang;
using java.util;
using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.unity.surface;

using game;
using data;
using Assets.Scripts.data;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// Form kind ids stored in type_ and compared in Init and Draw. Draw also uses them as row
		/// indexes into configData_, so every id in use needs a row there.
		/// </summary>
		const int TYPE_DIALOG = 1;
		const int TYPE_DIALOG_START = 2;
		const int TYPE_DIALOG_CONFIRM = 3;
		const int TYPE_TOP_MENU = 5;
		const int TYPE_MAIN_MENU = 11;
		const int TYPE_RESEARCH_APPLICATION = 14;
		const int TYPE_BBS = 15;
		const int TYPE_IMPROVE = 16;
		const int TYPE_SELL_MARKET = 17;
		const int TYPE_SYSTEM_MENU = 18;
		const int TYPE_DIALOG_AUTOSAVE = 19;
		const int TYPE_SORTITEM_2 = 22;
		const int TYPE_CREATE = 23;
		const int TYPE_FIRST_MENU = 25;
		const int TYPE_MAKE_FIRSTINFO = 26;
		const int TYPE_GAME_MANUAL = 27;
		const int TYPE_STATUS = 28;
		const int TYPE_SAVE = 29;
		const int TYPE_CONFIG = 30;
		const int TYPE_HOWTOPLAY_SELECT = 31;
		const int TYPE_TITLE = 32;
		const int TYPE_END = 33;
		const int TYPE_SCORE = 34;
		const int TYPE_HIGHSCORE = 35;
		const int TYPE_BUILD_MENU = 36;
		const int TYPE_BBS_MENU = 37;
		const int TYPE_INFO_MENU = 38;
		const int TYPE_SUB_MENU = 39;
		const int TYPE_IMPROVE_MENU = 40;
		const int TYPE_HOWTOPLAY = 41;
		const int TYPE_LOAD = 42;
		const int TYPE_DIALOG_LOADERROR = 43;
		const int TYPE_DIALOG_NODATA = 44;
		const int TYPE_SUMMON_ITEM = 45;
		const int TYPE_SUMMON_FISH = 46;
		const int TYPE_DRAW_BBSMAKE = 47;
		const int TYPE_DRAW_BBSANS = 48;
		const int TYPE_VOTE = 49;
		const int TYPE_SPOT_INFO = 50;
		const int TYPE_IMPORT = 54;
		const int TYPE_MAKE_MENU = 63;
		const int TYPE_EVENT_MENU = 64;
		const int TYPE_NEWS_LIST = 65;

		/// <summary>
		/// Menu entry ids passed to AddMenu. Each id is also the index of its label in MENU_STR;
		/// for example, MENU_SAVE (7) matches "セーブ" and MENU_INFO (4) matches "情報".
		/// </summary>
		const int MENU_INFO = 4;
		const int MENU_SYSTEM = 5;
		const int MENU_SAVE = 7;
		const int MENU_CONFIG = 8;
		const int MENU_GAME_END = 11;
		const int MENU_BUILD = 12;
		const int MENU_BBS = 16;
		const int MENU_DIG = 18;
		const int MENU_FACILITY = 19;
		const int MENU_BBS_LIST = 20;
		const int MENU_RESEARCH = 21;
		const int MENU_INVEST = 22;
		const int MENU_CUSTOMER_LIST = 23;
		const int MENU_WORLD_INFO = 26;
		const int MENU_IMPROVE = 27;
		const int MENU_HOWTOPLAY = 29;
		const int MENU_BUILD_LIST = 30;
		const int MENU_BLOCK = 31;
		const int MENU_ITEM_LIST = 32;
		const int MENU_SPOT = 33;
		const int MENU_CHALLENGE = 34;
		const int MENU_CONCOUR = 35;
		const int MENU_ANIMAL_SUMMON = 37;
		const int MENU_DEVELOP = 40;
		const int MENU_ACT = 41;
		const int MENU_DEV_RESEARCH = 42;
		const int MENU_CONTINUE = 43;
		const int MENU_START = 44;
		const int MENU_DELETE = 45;
		
		static int jingle_ = -1;
		
		/// <summary>
		/// Fields declared static here are shared by every SubForm instance, so a value set while
		/// one form is open is still there when the next one opens unless Init or other code resets
		/// it.
		/// </summary>
		public static bool closeWindowFlag_ = false;
		
		public static bool nowDialog_ = false;
		
		/// <summary>
		/// Resource slot indexes. Each group counts from 0 on its own, so the same number can mean
		/// a different slot in a different group.
		/// </summary>
		static readonly int RESYOROKOBI_SEB_BG = 0;
		static readonly int RESYOROKOBI_SEB_CHARA = 1;
		static readonly int RESYOROKOBI_SEB_NEWS_ICON = 2;
		static readonly int RESYOROKOBI_SEB_CURTAIN00 = 3;
		static readonly int RESYOROKOBI_SEB_STAGE00 = 4;
		static readonly int RESYOROKOBI_SEB_BACK_PANEL = 5;
		
		static readonly int RESKANASHIMI_SEB_BG = 0;
		static readonly int RESKANASHIMI_SEB_CHARA = 1;
		
		static readonly int RESGYOURETSU_SEB_BG = 0;
		
		public static bool adjustVoteFlag_ = false;
		public static int adjustVote_ = 0;

		public static bool animalSEPlayed_ = false;
		public static bool rankingSEPlayed_ = false;

		public static Vector<int[]> tConcSelectVec_ = new Vector<int[]>();


		/// <summary>
		/// Setting indexes. Each value is the position of that setting in the parallel arrays
		/// CONFIG_NAMES, CONFIG_VALUE_NAMES, CONFIG_VALUES, CONFIG_VALUE_REVERSE and
		/// CONFIG_VALUE_MAX.
		/// </summary>
		internal static readonly int CONFIG_PRIORITY = 0;
		internal static readonly int CONFIG_SPEED = 1;
		internal static readonly int CONFIG_BGM = 2;
		internal static readonly int CONFIG_SE = 3;

		/// <summary>
		/// Display label for each setting, in CONFIG_PRIORITY, CONFIG_SPEED, CONFIG_BGM, CONFIG_SE
		/// order, passed through LT.
		/// </summary>
		internal static readonly string[] CONFIG_NAMES = new string[]{ LT("画面"), LT("ｽﾋﾟｰﾄﾞ"), LT("BGM"), LT("効果音") };
		/// <summary>
		/// Choice labels for each setting. The first two settings have two named choices each. BGM
		/// and SE have empty arrays, so their values have no text label here.
		/// </summary>
		internal static readonly string[][] CONFIG_VALUE_NAMES = new string[][]
		{
			new string[]{ LT("速度優先"), LT("描画優先") },
			new string[]{ LT("普通"), LT("高速") },
			new string[0],
			new string[0],
		};
		/// <summary>
		/// One value per setting in the same order as CONFIG_NAMES. Each holds 6, 7, 8 or 9 shifted
		/// into the upper 16 bits.
		/// </summary>
		internal static readonly int[] CONFIG_VALUES = new int[]
		{
			6 << 16, 7 << 16, 8 << 16, 9 << 16,
		};
		/// <summary>
		/// Per-setting flag in setting order: true for the two named-choice settings and false for
		/// BGM and SE.
		/// </summary>
		internal static readonly bool[] CONFIG_VALUE_REVERSE = new bool[]{ true, true, false, false, };
		/// <summary>
		/// Upper bound per setting. The first two bounds (2) equal the number of their labels in
		/// CONFIG_VALUE_NAMES. BGM and SE go up to 6.
		/// </summary>
		internal static readonly int[] CONFIG_VALUE_MAX = new int[]{ 2, 2, 6, 6, };

		public static bool reduceEffectBoost_ = true;

		/// <summary>
		/// Menu labels indexed by MENU_* id, 46 entries for ids 0 through 45. Adding a menu id past
		/// 45 needs a new entry here, or the label lookup goes out of range.
		/// </summary>
		public static string[] MENU_STR = new string[]
		{
			"作業員", "ｼｮｯﾌﾟ", "改良", "合成", "情報", "ｼｽﾃﾑ", "ﾀｲﾄﾙ", "セーブ", "設定変更", "遊び方",
			"ハイスコア", "ｹﾞｰﾑ終了", "建築", "完成", "作成", "ロード", "掲示板", "行事", "掘る", "施設",
			"掲示板", "研究", "投資", "お客一覧", "各種図鑑", "ﾚｸﾘｴｰｼｮﾝ", "全体情報", "改良", "交換市場", "遊び方",
			"施設一覧", "ﾌﾞﾛｯｸ", "所持ｱｲﾃﾑ", "スポット", "チャレンジ", "公園ｺﾝｸｰﾙ", "挑戦", "動物を呼ぶ", "ｱｲﾃﾞｱ", "招待",
			"開発", "行動", "研究", "続きから", "最初から", "削除する"
		};

		/// <summary>
		/// Init sets this back to 0 each time any SubForm is initialised.
		/// </summary>
		public static int scrollPageNow_ = 0;
		public static int scrollMax_ = 0;
		
		public static int showMainMenuVal_ = -1;
		
		public static int showMainMenuFrame_ = -1;
		
		public static int showSubMenuVal_ = -1;
		
		public static int animalSortType_ = 0;
		
		public static Vector<Human> nowComeHumans_ = new Vector<Human>();

		public static int staticFrame_ = 0;  // フレームカウント用

		public static bool nowJobChangeSuccess = false;
		public static bool nowJobSame = false;
		public static bool nowJobGenderOut = false;
		public static bool nowJobAgeOut = false;
		public static Job nowChallengeJob = new Job();
		public static Human nowJobChangeHuman = new Human();
		
		/// <summary>
		/// One slot per landmark kind, sized from LandMark.KIND_LANDMARK_ALL.
		/// </summary>
		public static int[] baseSuggestList = new int[LandMark.KIND_LANDMARK_ALL];
		
		public static int tempEntryId_ = 0;
		public static int tempEntryLv_ = 0;
		
		public static int nowPage_ = 0;

		public static bool nowSummonAnimalSuccess_ = false;

		public static Vector<float[]> ResultEggObj_ = new Vector<float[]>();

		public static Animal ResultAnimal_ = null;
		
		public static int window2_offY_ = 0;
		
		public static int window2_offY_wait_count = 0;
		
		public static int subInfoSelect_ = 0;
		
		public static BBSData nowBBSData_ = null;
		
		private static JRandom random_ = new JRandom();

		public static int pageMaxNow_ = 0;
		
		public static int frameSkipSubForm_ = 1;

		public static int ARROR_WIDTH = 84;

		public static int equipSelect_ = 0;

		public static Chip nowDetailChip_ = new Chip();

		public static Block nowDetailBlock_ = new Block();

		public static bool nowImprove_ = false;

		public static int nowGetDigPoint_ = 0;

		public static int tChangeAnimalId_ = -1;
		public static int tChangeAnimalTime_ = -1;
		public static int tChangeAnimalCount_ = 0;
		public static int[] tChangeFrame = new int[]{ 0, 0, 0, 0, 0, 0, 1, 1, 1, 2, 2, 2, 4, 8, 1600, 6000, 60, 60, 5, 5, 7, 8, 9, 10, 15, 25, 50, 100 };

		/// <summary>
		/// Four flags, all false at start.
		/// </summary>
		public static bool[] deleteCategoryNew_ = new bool[4];
		
		/// <summary>
		/// Per-type layout rows, indexed by type_ from 0 to 88. Draw reads column 2 and adds it to
		/// y when the game form is at index 0 of the form manager. Most rows hold 19, so those
		/// forms are drawn 19 units lower. Row 74 holds 0 and row 79 holds 13. Row 11 has six
		/// entries instead of four, and Draw reads only column 2. A type_ above 88 would index past
		/// the table in Draw.
		/// </summary>
		static readonly int[][]	configData_ = new int[][]
		{
		/* 0 */    new int[]{  0,  0, 19,  0}, 
		/* 1 */    new int[]{  0,  1, 19,  0},
		/* 2 */    new int[]{  0,  1, 19,  0}, 
		/* 3 */    new int[]{  0,  1, 19,  0}, 
		/* 4 */    new int[]{  0,  1, 19,  0}, 
		/* 5 */    new int[]{  0,  1, 19,  0}, 
		/* 6 */    new int[]{  0,  1, 19,  0}, 
		/* 7 */    new int[]{  0,  1, 19,  0}, 
		/* 8 */    new int[]{  0,  1, 19,  0}, 
		/* 9 */    new int[]{  0,  1, 19,  0}, 
		/* 10 */   new int[]{  0,  1, 19,  0}, 
		/* 11 */   new int[]{ 14,  1,  3,  1, 0, 0}, 
		/* 12 */   new int[]{  0,  1, 19,  0}, 
		/* 13 */   new int[]{  0,  1, 19,  0}, 
		/* 14 */   new int[]{  0,  1, 19,  0}, 
		/* 15 */   new int[]{  0,  1, 19,  0}, 
		/* 16 */   new int[]{  0,  1, 19,  0}, 
		/* 17 */   new int[]{  0,  1, 19,  0}, 
		/* 18 */   new int[]{  0,  1, 19,  0}, 
		/* 19 */   new int[]{  0,  1, 19,  0}, 
		/* 20 */   new int[]{  0,  1, 19,  0}, 
		/* 21 */   new int[]{  0,  1, 19,  0}, 
		/* 22 */   new int[]{  0,  1, 19,  0}, 
		/* 23 */   new int[]{ 19,  1, 19,  0}, 
		/* 24 */   new int[]{  0,  1, 19,  0}, 
		/* 25 */   new int[]{  0,  0, 19,  0}, 
		/* 26 */   new int[]{  0,  1, 19,  0}, 
		/* 27 */   new int[]{  0,  1, 19,  0}, 
		/* 28 */   new int[]{  0,  1, 19,  0}, 
		/* 29 */   new int[]{  0,  1, 19,  0}, 
		/* 30 */   new int[]{  0,  1, 19,  0}, 
		/* 31 */   new int[]{ 22,  1, 19,  0}, 
		/* 32 */   new int[]{  0,  1, 19,  0}, 
		/* 33 */   new int[]{  0,  1, 19,  0}, 
		/* 34 */   new int[]{  0,  1, 19,  0}, 
		/* 35 */   new int[]{  0,  1, 19,  0}, 
		/* 36 */   new int[]{  0,  1, 19,  0}, 
		/* 37 */   new int[]{  0,  1, 19,  0}, 
		/* 38 */   new int[]{  0,  1, 19,  0}, 
		/* 39 */   new int[]{  0,  1, 19,  0}, 
		/* 40 */   new int[]{  0,  1, 19,  0}, 
		/* 41 */   new int[]{  0,  1, 19,  0}, 
		/* 42 */   new int[]{  0,  1, 19,  0},
		/* 43 */   new int[]{  0,  1, 19,  0},
		/* 44 */   new int[]{  0,  1, 19,  0},
		/* 45 */   new int[]{  0,  1, 19,  0},
		/* 46 */   new int[]{  0,  1, 19,  0},
		/* 47 */   new int[]{  0,  1, 19,  0},
		/* 48 */   new int[]{  0,  1, 19,  0},
		/* 49 */   new int[]{ 25,  1, 19,  0},
		/* 50 */   new int[]{  0,  1, 19,  0},
		/* 51 */   new int[]{  0,  1, 19,  0},
		/* 52 */   new int[]{  0,  0, 19,  0},
		/* 53 */   new int[]{  0,  0, 19,  0},
		/* 54 */   new int[]{ 24,  1, 19,  0},
		/* 55 */   new int[]{  0,  0, 19,  0},
		/* 56 */   new int[]{  0,  1, 19,  0},
		/* 57 */   new int[]{  0,  1, 19,  0},
		/* 58 */   new int[]{ 22,  1, 19,  0},
		/* 59 */   new int[]{  0,  1, 19,  0},
		/* 60 */   new int[]{  0,  0, 19,  0},
		/* 61 */   new int[]{  0,  1, 19,  0},
		/* 62 */   new int[]{  0,  0, 19,  0},
		/* 63 */   new int[]{  0,  1, 19,  0},
		/* 64 */   new int[]{  0,  1, 19,  0},
		/* 65 */   new int[]{ 28,  1, 19,  0},
		/* 66 */   new int[]{ 27,  1, 19,  0},
		/* 67 */   new int[]{  0,  0, 19,  0},
		/* 68 */   new int[]{  0,  1, 19,  0},
		/* 69 */   new int[]{  0,  1, 19,  0},
		/* 70 */   new int[]{  0,  1, 19,  0},
		/* 71 */   new int[]{  0,  1, 19,  0},
		/* 72 */   new int[]{  0,  1, 19,  0},
		/* 73 */   new int[]{  0,  1, 19,  0},
		/* 74 */   new int[]{  0,  1,  0,  1},
		/* 75 */   new int[]{  0,  1, 19,  0},
		/* 76 */   new int[]{  0,  1, 19,  0},
		/* 77 */   new int[]{  0,  1, 19,  0},
		/* 78 */   new int[]{  0,  1, 19,  0},
		/* 79 */   new int[]{  0,  1, 13,  0},
		/* 80 */   new int[]{  0,  1, 19,  0},
		/* 81 */   new int[]{  0,  1, 19,  0},
		/* 82 */   new int[]{  0,  0, 19,  0},
		/* 83 */   new int[]{  0,  0, 19,  0},
		/* 84 */   new int[]{  0,  0, 19,  0},
		/* 85 */   new int[]{  0,  0, 19,  0},
		/* 86 */   new int[]{  0,  1, 19,  0},
		/* 87 */   new int[]{  0,  0, 19,  0},
		/* 88 */   new int[]{  0,  1, 19,  0},
		};
		
		public static Human Judge_1 = new Human();
		
		public static Human Judge_2 = new Human();
		
		public static Human Judge_3 = new Human();
		
		public static Human Clerk_1 = new Human();
		
		public static Human Rival_1 = new Human();
		
		public static Human Rival_2 = new Human();
		
		/// <summary>
		/// Per-contest counters in now/end pairs for two rivals and the player. Init for
		/// TYPE_CONCOUR sets all of them to 0, so each contest starts from zero.
		/// </summary>
		public static int com_rival_1_now = 0;
		
		public static int com_rival_1_end = 0;
		
		public static int com_rival_2_now = 0;
		
		public static int com_rival_2_end = 0;
		
		public static int com_rival_1_a_now = 0;
		
		public static int com_rival_1_a_end = 0;
		
		public static int com_rival_1_b_now = 0;
		
		public static int com_rival_1_b_end = 0;
		
		public static int com_rival_1_c_now = 0;
		
		public static int com_rival_1_c_end = 0;
		
		public static int com_rival_2_a_now = 0;
		
		public static int com_rival_2_a_end = 0;
		
		public static int com_rival_2_b_now = 0;
		
		public static int com_rival_2_b_end = 0;
		
		public static int com_rival_2_c_now = 0;
		
		public static int com_rival_2_c_end = 0;
		
		public static int com_my_now_a = 0;
		
		public static int com_my_now_b = 0;
		
		public static int com_my_now_c = 0;
		
		public static int com_my_end_a = 0;
		
		public static int com_my_end_b = 0;
		
		public static int com_my_end_c = 0;

		public static int tempDrawContest_ = 0;

		public static int last_concour_bgm_stop = 0;

		public static int sum_my_shop = 0;

		public static int sum_rival_1 = 0;

		public static int sum_rival_2 = 0;
		
		public static int judge1_OffX = 0;
		
		public static int judge2_OffX = 0;
		
		public static int judge3_OffX = 0;
		
		public static int judge1_OffY = 0;
		
		public static int judge2_OffY = 0;
		
		public static int judge3_OffY = 0;

		/// <summary>
		/// Init for TYPE_CONCOUR sets this back to false.
		/// </summary>
		public static bool concourTurbo_ = false;

		public static bool jiglePlayed = false;

		public static Vector<int[]> audAll_ = new Vector<int[]>();

		public static Vector<Human> concAudVec_ = new Vector<Human>();

		public static int fukidashiConcFrame_ = 0;

		public static object[] tFukidashi = new object[4];

		public static Vector<object[]> tFukidashiAll_ = new Vector<object[]>();

		public static Vector<int[]> concEffVec_ = new Vector<int[]>();

		public static Vector<float[]> voteUpEffAll_ = new Vector<float[]>();

		public static int NOW_UP_EFFECT_BOTTOM = 150;

		public static float[] voteBonusUp_ = new float[4];

		public static int[] voteInEff_ = new int[3];

		public static Vector<float[]> nowUpAll_ = new Vector<float[]>();

		public static Animal nowSummonAnimal_ = null;

		public static int summonAnimalMoveY_ = 0;

		public static int tSumPark_nature_ = 0;
		public static int tSumPark_sport_ = 0;
		public static int tSumPark_comfort_ = 0;
		public static int tSumPark_fun_ = 0;
		public static int tSumArea_nature_ = 0;
		public static int tSumArea_sport_ = 0;
		public static int tSumArea_comfort_ = 0;
		public static int tSumArea_fun_ = 0;

		public static bool showSortMenu_ = false;

		public static bool nowBreak_ = false;

		public static int useItemEffectFrame_ = 0;

		public static int nowRank = 0;
		public static int nowEntryId = 0;
		public static int nowEntryLv = 0;

		public static Vector<int> nowSpotList_ = new Vector<int>();
		
		public static int nowSelect_ = 0;
		
		public static bool invalidKey_ = false;
		
		public static Challenge nowSelectChallenge_ = null;
		
		public static Block nowSelectRoadBlock_ = null;
		
		public static int boxOffY_ALL_ = 0;

		/// <summary>
		/// Returns "SubForm:" followed by the numeric type_, for example "SubForm:29" for
		/// TYPE_SAVE.
		/// </summary>
		public override string ToString()
		{
			return "SubForm:" + type_;
		}

		/// <summary>
		/// Resets position and selection and stores the text, then builds selectButtons_ from the
		/// tab-separated button string. The factories call this after setting type_, because the
		/// default selection depends on type_.
		/// </summary>
		public void InitDialog(string text, string buttons)
		{
			this.x_ = 0;
			this.y_ = 0;
			this.select_ = 0;
			text_ = text;
			// An empty button string becomes one default "了解" button, so a dialog always has at
			// least one button.
			if(StringEx.Length(buttons) == 0)
				buttons = "了解";
			// Start and confirm dialogs select the second button (index 1) instead of the first.
			if(this.type_ == TYPE_DIALOG_START || this.type_ ==  TYPE_DIALOG_CONFIRM)
			{
				this.select_ = 1;	
			}
			// Buttons are split on tab, so "A\tB" gives two buttons and a string with no tab gives
			// one.
			this.selectButtons_ = StringUtil.Split(buttons, "\t");
		}
		
		/// <summary>
		/// Plain dialog of TYPE_DIALOG. An empty buttons string falls back to the single default
		/// button in InitDialog.
		/// </summary>
		public static SubForm MakeDialog(string text, string buttons)
		{
			return MakeDialog(TYPE_DIALOG, text, buttons);
		}
		
		/// <summary>
		/// Same construction as MakeDialog but with TYPE_DIALOG_LOCK, a type id declared elsewhere
		/// in this partial class.
		/// </summary>
		public static SubForm MakeLockDialog(string text, string buttons)
		{
			return MakeDialog(TYPE_DIALOG_LOCK, text, buttons);
		}
		
		/// <summary>
		/// Invest dialog of TYPE_INVEST_DIALOG, built through the typed overload below.
		/// </summary>
		public static SubForm MakeInvestDialog(string text, string buttons)
		{
			return MakeInvestDialog(TYPE_INVEST_DIALOG, text, buttons);
		}
		
		/// <summary>
		/// Builds the dialog the same way as MakeDialog(int, string, string): set type_ first, then
		/// InitDialog, so the type-dependent default selection applies.
		/// </summary>
		public static SubForm MakeInvestDialog(int type, string text, string buttons)
		{
			SubForm s = new SubForm();
			s.type_ = type;
			s.InitDialog(text, buttons);
			return s;
		}
		
		/// <summary>
		/// Shared constructor path for dialogs. type_ is set before InitDialog because InitDialog
		/// reads it to choose select_.
		/// </summary>
		public static SubForm MakeDialog(int type, string text, string buttons)
		{
			SubForm result = new SubForm();
			result.type_ = type;
			result.InitDialog(text, buttons);
			return result;
		}
		
		/// <summary>
		/// Dialog with only the default button, since the empty string is replaced in InitDialog.
		/// </summary>
		public static SubForm MakeDialog(string text)
		{
			SubForm s = MakeDialog(text, "");
			return s;
		}
		
		/// <summary>
		/// defaultSelect is written after InitDialog, so it replaces whatever default InitDialog
		/// chose. For example, passing 1 with "Yes\tNo" starts on "No".
		/// </summary>
		public static SubForm MakeDialog(string text, string buttons, int defaultSelect)
		{
			SubForm s = MakeDialog(text, buttons);
			s.select_ = defaultSelect;
			return s;
		}
		
		/// <summary>
		/// Invest dialog with only the default button.
		/// </summary>
		public static SubForm MakeInvestDialog(string text)
		{
			SubForm s = MakeInvestDialog(text, "");
			return s;
		}
		
		public static int tVal_4 = 0;
		
		public static bool nowSubMenuSelectOK_ = false;
		
		/// <summary>
		/// Prepares the form for its type_ and returns true. First it resets the frame counters,
		/// scroll state and selected menu shared by all types. Then one branch per type clears
		/// menus_ and rebuilds it with AddMenu in display order, or prepares the data that type
		/// shows. Types with no branch keep only the common reset.
		/// </summary>
		public override bool Init()
		{
			// The base class is initialised before the type-specific values are set, so the values
			// written below are not replaced by base defaults.
			base.Init();
			this.frame_ = 0;
			this.frame2_ = 0;
			selMenu_ = 0;
			scrollValue_ = 0;
			spotSelectMax_ = 0;
			oldScrollValue_ = -1;
			showChange_ = 0;
			baseDetailScroll_ = 0;
			scrollPageNow_ = 0;
			showScrollAnounce_ = true;
			// Top menu and first-info forms need no setup beyond the common reset.
			if(this.type_ == TYPE_TOP_MENU || this.type_ == TYPE_MAKE_FIRSTINFO)
			{
			}
			else if(this.type_ == TYPE_MAIN_MENU)
			{
				// menus_ is cleared before AddMenu so entries from an earlier use are not kept.
				// The order of the calls is the order the entries appear in.
				menus_ = null;
				AddMenu(MENU_BUILD, 1);
				AddMenu(MENU_DEVELOP, 1);
				AddMenu(MENU_ACT, 1);
				AddMenu(MENU_INFO, 1);
				AddMenu(MENU_SYSTEM, 1);
			}
			
			else if(this.type_ == TYPE_SORT)
			{
				this.menus_ = null;
				this.select_ = 0;
			}
			
			else if(type_ == TYPE_SPOT_INFO)
			{
				// The spot list is recomputed each time the spot info form opens, so it reflects
				// the current game state.
				CulcNowSpotList();
			}
			
			else if(this.type_ == TYPE_CREATE)
			{
				// Prepares the making screen: the use and effect lists, the combining event state
				// and the existing chip list from GameForm. The drag offset and first-info state
				// start from zero.
				InitMakeUseAll();
				InitMakeEffectAll();
				InitGouseiEvent();
				GameForm.MakeExistChipList();
				useWaitDragX_ = 0f;
				showMakeFirstInfo_ = 0;
			}
			
			else if(this.type_ == TYPE_SUMMON_ANIMAL)
			{
				animalSEPlayed_ = false;
			}
			else if(this.type_ == TYPE_SUMMON_ANIMAL_DEF)
			{
				animalSEPlayed_ = false;
			}
			else if(this.type_ == TYPE_RANKING)
			{
				rankingSEPlayed_ = false;
			}
			else if(this.type_ == TYPE_RESEARCH_APPLICATION)
			{
				this.menus_ = null;
				this.select_ = 0;
			}
			else if(this.type_ == TYPE_BBS)
			{
				this.menus_ = null;
				this.select_ = 0;
			}
			
			else if(this.type_ == TYPE_SORTITEM_2)
			{
				this.menus_ = null;
				this.select_ = 0;
				// Sorts the item list when this form opens, after the selection is reset.
				SubForm.sortShowItem();
			}
			
			else if(this.type_ == TYPE_IMPROVE)
			{
				this.menus_ = null;
				this.select_ = 0;
			}
			
			else if(this.type_ == TYPE_SELL_MARKET)
			{
				this.menus_ = null;
				this.select_ = 0;
			}
			
			else if(this.type_ == TYPE_SYSTEM_MENU)
			{
				this.AddMenu(MENU_SAVE, 1);
				this.AddMenu(MENU_CONFIG, 1);
				this.AddMenu(MENU_HOWTOPLAY, 1);
				this.AddMenu(MENU_GAME_END, 1);
			}
			else if(this.type_ == TYPE_GAME_MANUAL)
			{
				this.menus_ = null;
				this.select_ = 0;
			}
			else if(this.type_ == TYPE_DIALOG_AUTOSAVE)
			{
				// The autosave form shows a fixed message with the default single button from
				// InitDialog.
				this.InitDialog("ゲームセーブ中", "");
			}
			else if(  this.type_ != TYPE_FIRST_MENU
			       && this.type_ != TYPE_MAKE_FIRSTINFO
			       )
			{
				// Forms handled in this inner chain are any type not matched above except
				// TYPE_FIRST_MENU and TYPE_MAKE_FIRSTINFO.
				if(this.type_ == TYPE_STATUS)
				{
					menus_ = null;
					// select_ and changeSelect_ start at -1, so no entry is selected when the
					// status form opens.
					select_ = -1;
					changeSelect_ = -1;
					GameForm.MakeVariousMapAll();
					// Every temporary "new research" flag is cleared each time the status form
					// opens.
					for(int i = 0; i < tempDeleteNewResearch_.Length; i++)
					{
						tempDeleteNewResearch_[i] = false;
					}
				}
				else if(this.type_ == TYPE_SAVE)
				{
					this.menus_ = null;
					this.select_ = 0;
				}

				else if(this.type_ == TYPE_CONFIG)
				{
					this.menus_ = null;
					this.select_ = 0;
				}

				else if(this.type_ == TYPE_HOWTOPLAY_SELECT)
				{
					this.menus_ = null;
					this.select_ = 0;
				}
				else if(this.type_ == TYPE_TITLE)
				{
					this.menus_ = null;
					this.select_ = 0;
				}
				else if(this.type_ == TYPE_END)
				{
					this.menus_ = null;
					this.select_ = 0;
				}
				else if(this.type_ == TYPE_SCORE)
				{
					this.menus_ = null;
					this.select_ = 0;
					// Map, block status and sight totals are recomputed in this order before the
					// score is shown, so the score reads current values.
					GameForm.MakeVariousMapAll();
					GameForm.CulcAllBlockStatus();
					GameForm.CulcAllSightSum();
				}
				else if(this.type_ == TYPE_HIGHSCORE)
				{
					this.menus_ = null;
					// The high score list opens on its first page with no entry selected.
					this.select_ = -1;
					this.page_ = 0;
				}
				else if(this.type_ == TYPE_BUILD_MENU)
				{
					this.menus_ = null;
					this.AddMenu(MENU_DIG, 1);
					this.AddMenu(MENU_BLOCK, 1);
					this.AddMenu(MENU_FACILITY, 1);
				}
				else if(this.type_ == TYPE_BBS_MENU)
				{
					this.menus_ = null;
					this.AddMenu(MENU_BBS_LIST, 1);
					this.AddMenu(MENU_RESEARCH, 1);
					this.AddMenu(MENU_INVEST, 1);
				}
				else if(this.type_ == TYPE_INFO_MENU)
				{
					this.menus_ = null;
					this.AddMenu(MENU_CUSTOMER_LIST, 1);
					this.AddMenu(MENU_BUILD_LIST, 1);
					this.AddMenu(MENU_ITEM_LIST, 1);
					this.AddMenu(MENU_WORLD_INFO, 1);
					this.AddMenu(MENU_SPOT, 1);
				}
				else if(this.type_ == TYPE_SUB_MENU)
				{
					this.menus_ = null;
					this.AddMenu(MENU_BUILD, 1);
					this.AddMenu(MENU_BBS, 1);
				}
				else if(this.type_ == TYPE_IMPROVE_MENU)
				{
					this.menus_ = null;
					this.AddMenu(MENU_IMPROVE, 1);
				}
				else if(this.type_ == TYPE_HOWTOPLAY)
				{
					// The how-to-play text is laid out in a new TextLayout each time. The Japanese
					// layout is narrower with tighter line spacing, and the other language is
					// wider with a smaller font.
					textLay_ = new TextLayout();
					if(Jp())
					{
						textLay_.SetSize(146f, 124f);
						textLay_.SetLineSpace(6);
					}
					else
					{
						textLay_.SetSize(186f, 124f);
						textLay_.SetLineSpace(8);
						textLay_.SetFontSize(10);
					}
					textLay_.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
					// Text comes from the manual entry for the current page_, so page_ must be a
					// valid index into manualTexts_.
					textLay_.SetText(apdat_.manualTexts_[page_]);
					// Flush is called after the size, spacing, colour and text are set, so the
					// layout uses all of them.
					textLay_.Flush();
				}
				else if(this.type_ == TYPE_LOAD)
				{
					this.menus_ = null;
					this.select_ = 0;
				}
				else if(this.type_ == TYPE_DIALOG_LOADERROR)
				{
					this.menus_ = null;
					this.select_ = 0;
				}
				else if(this.type_ == TYPE_DIALOG_NODATA)
				{
					this.menus_ = null;
					this.select_ = 0;
				}
				else if(this.type_ == TYPE_SUMMON_ITEM)
				{
					this.menus_ = null;
					this.select_ = 0;
				}
				else if(this.type_ == TYPE_IMPORT)
				{
					this.menus_ = null;
					this.select_ = 0;
				}
	      else if(this.type_ == TYPE_SUMMON_FISH)
	      {
	        this.menus_ = null;
	        this.select_ = 0;
	      }
	      
	      else if(this.type_ == TYPE_DRAW_BBSMAKE)
	      {
	        this.menus_ = null;
	        this.select_ = 0;
				}
	      
	      else if(this.type_ == TYPE_DRAW_BBSANS)
	      {
	        this.menus_ = null;
				}
	      
	      else if(this.type_ == TYPE_VOTE || this.type_ == TYPE_CUSTOMER_DATA_2)
	      {
	        this.menus_ = null;
	        this.select_ = 0;
				}
				
				else if(this.type_ == TYPE_NEWS_LIST)
				{
				  this.menus_ = null;
				}
				else if(this.type_ == TYPE_ITEM_LIST)
				{
				  this.menus_ = null;
				}
				else if(this.type_ == TYPE_SUMMON_ANIMAL_SELECT)
				{
				  this.menus_ = null;
				}
				else if(this.type_ == TYPE_SUMMON_ANIMAL_DEF_SELECT)
				{
				  this.menus_ = null;
				}
				else if(this.type_ == TYPE_CONCOUR)
				{
				  this.menus_ = null;
				  
					// Every contest counter and the turbo flag are zeroed so nothing carries over
					// from an earlier contest.
					com_rival_1_now = 0;
					com_rival_1_end = 0;
					com_rival_2_now = 0;
					com_rival_2_end = 0;
					com_rival_1_a_now = 0;
					com_rival_1_a_end = 0;
					com_rival_1_b_now = 0;
					com_rival_1_b_end = 0;
					com_rival_1_c_now = 0;
					com_rival_1_c_end = 0;
					com_rival_2_a_now = 0;
					com_rival_2_a_end = 0;
					com_rival_2_b_now = 0;
					com_rival_2_b_end = 0;
					com_rival_2_c_now = 0;
					com_rival_2_c_end = 0;
				  com_my_now_a = 0;
				  com_my_now_b = 0;
				  com_my_now_c = 0;
				  com_my_end_a = 0;
				  com_my_end_b = 0;
				  com_my_end_c = 0;
				  concourTurbo_ = false;
				}
				else if(this.type_ == TYPE_MAKE_MENU)
				{
				  this.menus_ = null;
				  this.select_ = 0;
				}
				else if(this.type_ == TYPE_EVENT_MENU)
				{
					// The event menu offers challenge, contest and animal summon entries, in that
					// order.
					AddMenu(MENU_CHALLENGE, 1);
					AddMenu(MENU_CONCOUR, 1);
					AddMenu(MENU_ANIMAL_SUMMON, 1);
				}
				else if(this.type_ == TYPE_IDEA)
				{
	        this.menus_ = null;
				}
				else if(this.type_ == TYPE_INVITE)
				{
	        this.menus_ = null;
				}
				else if(this.type_ == TYPE_DEVELOP_MENU)
				{
	        // The develop menu reuses MENU_INVEST and MENU_IMPROVE beside its own research entry.
	        this.menus_ = null;
					AddMenu(MENU_DEV_RESEARCH, 1);
					AddMenu(MENU_INVEST, 1);
					AddMenu(MENU_IMPROVE, 1);
				}
				else if(this.type_ == TYPE_ACT_MENU)
				{
	        this.menus_ = null;
					AddMenu(MENU_CONCOUR, 1);
					AddMenu(MENU_ANIMAL_SUMMON, 1);
				}
				else if(this.type_ == TYPE_RESEARCH)
				{
	        this.menus_ = null;
				}
				else if(this.type_ == TYPE_SAVE_MENU)
				{
					// The save menu lists continue, start and delete entries, in that order.
					AddMenu(MENU_CONTINUE, 1);
					AddMenu(MENU_START, 1);
					AddMenu(MENU_DELETE, 1);
				}
				
			}
			return (true);
		}

		/// <summary>
		/// Works out the drawing origin from x_ and y_, the configData_ offset and the centring for
		/// a view larger than WALL_RIGHT_X, then calls _draw. Afterwards it always restores the
		/// origin and, just after a touch-invalidating action, clears touch components.
		/// </summary>
		public override void Draw(Graphics g)
		{
			base.Draw(g);
			// GameForm.height_ is refreshed from the view each frame, so other code reading it
			// sees the current height.
			GameForm.height_ = view_.GetGameHeight();
			// Vertical box offset shared through a static field. For example, if the game height
			// exceeds WALL_RIGHT_X by 100, it becomes 100 / 2 - 10 = 40.
			boxOffY_ALL_ = (view_.GetGameHeight() - WALL_RIGHT_X) / 2 - 10;
			// Layout is refreshed only when this form has a parent submenu.
			if(submenuParent_ != null)
			{
				UpdateMenuLayout();
			}
			int x = x_;
			int y = y_;
			// The per-type offset from configData_ applies only when the first managed form is the
			// game form.
			if(formMan_.GetForm(0) == apdat_.frmGame_)
			{
				y += configData_[type_][2];
			}
			// When either view dimension exceeds WALL_RIGHT_X, the form is centred. For example, a
			// width 80 above WALL_RIGHT_X moves x right by 40.
			if(view_.GetGameWidth() > WALL_RIGHT_X || view_.GetGameHeight() > WALL_RIGHT_X)
			{
				if(type_ == TYPE_GAME_MANUAL)
				{
					x += (view_.GetGameWidth() - WALL_RIGHT_X) / 2;
					y += (view_.GetGameHeight() - WALL_RIGHT_X) / 2 - 40;
					// If the manual would extend past the bottom edge, it is re-centred for a
					// height of 216. With a view height of 300, y becomes (300 - 216) / 2 = 42.
					if(y + 213 >= view_.GetGameHeight())
					{
						y = (view_.GetGameHeight() - 216) / 2;
					}
				}
				else
				{
					// Other types move up 25 and are then centred vertically by half the extra
					// height.
					y -= 25;
					x += (view_.GetGameWidth() - WALL_RIGHT_X) / 2;
					y += (view_.GetGameHeight() - WALL_RIGHT_X) / 2;
				}
			}
			// _draw works relative to this origin, so its coordinates stay the same whatever the
			// screen size.
			g.SetOrigin(x, y);
			try
			{
				// The making and contest forms register drag touch id 17 in screen coordinates, so
				// the origin is set to 0,0 while registering and restored afterwards.
				if(type_ == TYPE_CREATE || type_ == TYPE_CONCOUR)
				{
					bool firstTouch = view_.CheckFirstTouch(17);
					int originX = g.GetOriginX();
					int originY = g.GetOriginY();
					g.SetOrigin(0, 0);
					if(firstTouch)
					{
						// On the first touch the drag area spans -1000 to 1000 on both axes with
						// flag 40, catching a drag anywhere. Later frames limit it to the game
						// view rectangle.
						surface.GameView.AddTouch(g, 17, -1000, -1000, 2000, 2000, 0, TouchOption.Drag(1, 1).Flag(40));
					}
					else
					{
						surface.GameView.AddTouch(g, 17, VIEW_X, 0, GameForm.VIEW_W, GameForm.VIEW_H + VIEW_Y, 0, TouchOption.Drag(1, 1));
					}
					g.SetOrigin(originX, originY);
				}
				_draw(g);
			}
			finally
			{
				// Runs even if _draw throws, so the next drawer starts from origin 0,0.
				g.SetOrigin(0, 0);
				// Touch components are cleared for 500 ms after touchInvalidTime_ is set, and a
				// value of 0 turns this off.
				if(touchInvalidTime_ != 0L && JSystem.CurrentTimeMillis() - touchInvalidTime_ < 500L)
				{
					surface.GameView.GetInstance().ClearTouchComponent();
				}
			}
		}
		
		/// <summary>
		/// Event kind ids 0 to 4.
		/// </summary>
		public static readonly int EVENT_HAPPY = 0;
		public static readonly int EVENT_UNHAPPY = 1;
		public static readonly int EVENT_QUEUE = 2;
		public static readonly int EVENT_TROPHY = 3;
		public static readonly int EVENT_END = 4;
		
		public static int tEventWait = 30;

		public static bool fps30Now_ = false;

		public static Vector<int[]> evoMapAll_ = new Vector<int[]>();
		
		public static Vector<int[]> makeExpAll_ = new Vector<int[]>();

		public static int showLvupStatus_ = 0;
		
		/// <summary>
		/// Effect buffer with MAKE_USE_EFFECT_MAX (50) rows of 54 floats each. MAKE_USE_EFFECT_MAX
		/// is a const, so it can be used here before its declaration.
		/// </summary>
		public static float[][] makeUseEffect_ = JTool.MakeArray<float[][]>(new int[]{MAKE_USE_EFFECT_MAX, 54});
		
		public static int makeUpSport = 0;
		public static int makeUpNature = 0;
		public static int makeUpFun = 0;
		public static int makeUpComfort = 0;

		public static int CATEGORY_BUTTON_Y = 0;

		public static Vector<float[]> makeUseObject_ = new Vector<float[]>();

		public static Vector<Vector<int>> makeUseHistoryKindList_ = new Vector<Vector<int>>();
		
		public static Vector<Vector<int>> makeUseHistoryTypeList_ = new Vector<Vector<int>>();

		const int MAKE_USE_EFFECT_MAX = 50;
	      
		public static int[] tUse = new int[makeUseObject_.Size()];
		
		public static int[] tUseOrder = new int[makeUseObject_.Size()];
		
		public static int tNeedNature = 0;

		public static int tNeedWater = 0;

		public static int tNeedStone = 0;

		public static int tNeedMetal = 0;

		public static int tNeedFire = 0;

		/// <summary>
		/// One entry per chip kind, sized from Chip.KIND_CHIP_ALL.
		/// </summary>
		public static int[] nowCanMakeChip = new int[Chip.KIND_CHIP_ALL];
		  
		public static int[] estList = new int[3];

		public static int countcount = 0;
		
		static int[] retC = new int[6];
		
		static int[] tR = new int[6];
		
		public static int	cont_value_1 = 0;

		public static int	cont_value_2 = 0;

		public static int	cont_value_3 = 0;
		
		public static int	cont_value_4 = 0;
		
		public static int	cont_value_5 = 0;
		
		public static int	cont_value_6 = 0;
		
		public static int	cont_value_7 = 0;
		
		public static int	cont_value_8 = 0;
		
		public static int	cont_point_1 = 0;
		
		public static int	cont_point_2 = 0;
		
		public static int	cont_point_3 = 0;
		
		public static int	cont_point_4 = 0;
		
		public static int	cont_point_5 = 0;
		
		public static int	cont_point_6 = 0;
		
		public static int	cont_point_7 = 0;
		
		public static int	cont_point_8 = 0;
		
		public static int	cont_point_sum = 0;
		
		public static int	cont_point_sum2 = 0;
		
		public static int   addRestPoint    = 0;
		
		/// <summary>
		/// Horizontal offsets for laying out n items (arrays 2 to 6) 30 units apart and centred on
		/// 0. For example, three items use -30, 0 and 30. Unused trailing slots are 0, and
		/// dev_zure_1 is all zeros.
		/// </summary>
		public static int[] dev_zure_1 = new int[6];
		public static int[] dev_zure_2 = new int[]{ -15, 15,    0,   0,   0, 0 };
		public static int[] dev_zure_3 = new int[]{ -30,  0,   30,   0,   0, 0 };
		public static int[] dev_zure_4 = new int[]{ -45, -15,  15,  45,   0, 0 };
		public static int[] dev_zure_5 = new int[]{ -60, -30,   0,  30,  60, 0 };
		public static int[] dev_zure_6 = new int[]{ -75, -45, -15,  15,  45, 75 };
		
		/// <summary>
		/// One flag per invest kind and per research kind, sized from INVEST_ALL and RESEARCH_ALL.
		/// </summary>
		static bool[] delNewBufInvest_ = new bool[Invest.INVEST_ALL];
		static bool[] delNewBufResearch_ = new bool[Research.RESEARCH_ALL];
		
		/// <summary>
		/// Four separate board data lists, one per category, all empty at start.
		/// </summary>
		public static Vector<BBSData> bbsDataQuest_ = new Vector<BBSData>();
		public static Vector<BBSData> bbsDataLabo_ = new Vector<BBSData>();
		public static Vector<BBSData> bbsDataInvest_ = new Vector<BBSData>();
		public static Vector<BBSData> bbsDataResearch_ = new Vector<BBSData>();
		
		public static int tScrollMax_ = 0;
		
		public static int rankingSelect_ = 0;
		
		public static Vector<Human> tHumanList_ = new Vector<Human>();
		
		public static int jingleReserv_ = -1;
		
		public static Vector<Human> concInfoHuman_ = new Vector<Human>();
		
		public static Award nowConcour_ = new Award();

		public static int challengePlaySe = -1;
		
		public static Challenge resultChallenge_ = null;
		
		public static int nowClearRate_ = 0;
		
		// 挑戦
		public static Human challengeChara_ = new Human();
		
		public static Human cheer1_ = null;
		
		public static Human cheer2_ = null;
		
		public static Human cheer3_ = null;
		
		public static Human cheer4_ = null;
		
		// 挑戦
		public static Animal challengeFish_ = new Animal();
		
		public static Chip nowUnlockChip_ = null;
		
		public static Area nowUnlockArea_ = null;
		
		public static int questKind_ = 0;
		
		public static int nowAnimalSummonProb_ = 0;
		
		public static int nowSummonAreaProductId_ = -1;
		
		public static int nowSummonAreaKind_ = -1;
		
		public static Area nowSummonArea_ = null;
		
		public static int[] summonAnimalCategoryProbAll_ = new int[4];
		
		public static Band nowComeBand_ = null;
		
		public static int summonAnimalCategory_ = -1;
		
		public static int compInfoItemId_ = 0;
		
		public static float nowSlide_ = 0f;
		
		public static bool enableCursorMove_ = true;
		
		public static int readyValue_ = -1;
		
        public static bool invalidTouch_ = false;

        public static int touchXNow = 0;
		public static int touchYNow = 0;

		public static int typeMakeOffY_ = 0;

		public static int loopCounter2_ = 0;

		public static Chip nowSelectChip = null;
		public static Block nowSelectBlock = null;

		public static int selectMax_ = 0;
		public static int oldTabChipSelect_ = 0;
		public static int CHIP_TAB_1_Y = 0;
		public static int CHIP_TAB_2_Y = 0;
		public static int CHIP_TAB_3_Y = 0;
		
		/// <summary>
		/// One flag per chip kind, sized from Chip.KIND_CHIP_ALL like nowCanMakeChip.
		/// </summary>
		public static bool[] nowInfoChipList_ = new bool[Chip.KIND_CHIP_ALL];
	}
}
