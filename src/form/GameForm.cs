/*
 * Holds the game form's shared play state as public static fields: many grids built with
 * dimensions 60 by 60 (some with a third index), parallel per-slot arrays, Java-style Vector
 * lists, counters, flags, and cursor, camera and selection values. Every field is static, so all
 * GameForm instances and any code naming these fields share one copy, and values persist until
 * reassigned. Field initializers run once, in textual order, when the type initializes, so a field
 * derived from another (VIEW_H, the suzume arrays) takes that field's value at that moment. The
 * methods here clear and read gatherMap_.
 */
namespace form
{
	using java.util;
	using data;
	using game;

	public partial class GameForm : MyFormBase
	{
		public static int[] allAwardResult_ = new int[10];
		public static int[] saveDataEx_ = new int[200];
		/// <summary>
		/// Starts at 1, unlike most counters in this class, which start at 0.
		/// </summary>
		public static int nowPlayRound_ = 1;
		public static bool bombInArea = false;
		/// <summary>
		/// Valid indices run from 0 to 10999, and every flag starts false as a new bool array does.
		/// </summary>
		public static bool[] endEvent_ = new bool[11000];
		public static int contestClearCount_ = 0;
		public static bool dontChallenge_ = true;
		public static bool dontConcour_ = true;
		public static int dontChallengeCount_ = 0;
		public static int dontConcourCount_ = 0;
		public static int digBlockCount_ = 0;
		public static string tempTermChipName_ = string.Empty;
		public static int nowSelectDigTool_ = 0;
		public static int feverPoint_ = 0;
		public static int feverCount_ = 0;
		public static int feverTime_ = 0;
		public static int summonCustomerFeverWait_ = 0;
		public static bool nowFever_ = false;
		public static bool[] enableDigTool_ = new bool[5];
		public static int coucourWinCount_ = 0;
		public static int challengeClearCount_ = 0;
		public static int VIEW_X = 0;
		public static int VIEW_Y = 0;
		public static int VIEW_W = 240;
		/// <summary>
		/// Computed once from VIEW_Y when the type initializes: with VIEW_Y at 0 this gives 240 - 0
		/// = 240. Assigning VIEW_Y later leaves VIEW_H unchanged unless the subtraction is done
		/// again.
		/// </summary>
		public static int VIEW_H = 240 - VIEW_Y;
		public static int gameWidth_ = 0;
		public static int gameHeight_ = 0;
		public static int scale_ = 100;
		public static int pinchScaleValue_ = 130;
		public static double camX_ = 1500;
		public static double camY_ = 500;
		/// <summary>
		/// This array has a single element, so index 0 is the only valid one until the field is
		/// reassigned with a larger array.
		/// </summary>
		public static bool[] flag_list = new bool[1];
		public static bool[] resetOffscreenId_ = new bool[45];
		/// <summary>
		/// Sizes the twelve suzume arrays below. Static initializers run in textual order, so it
		/// must stay above them; moved below, they would be built from its default value 0 and hold
		/// no elements. It is neither const nor readonly, and reassigning it later does not resize
		/// arrays already built.
		/// </summary>
		public static int SUZUME_LIMIT = 20;
		/// <summary>
		/// Index i in each of these twelve arrays belongs to the same slot, so adding, clearing or
		/// reordering a slot means touching all twelve together. suzumeX_ and suzumeY_ hold
		/// doubles, while the birth, end and fly-away coordinates hold ints.
		/// </summary>
		public static int[] suzume_ = new int[SUZUME_LIMIT];
		public static double[] suzumeX_ = new double[SUZUME_LIMIT];
		public static double[] suzumeY_ = new double[SUZUME_LIMIT];
		public static int[] suzumeAct_ = new int[SUZUME_LIMIT];
		public static int[] suzumeStayTime_ = new int[SUZUME_LIMIT];
		public static int[] suzumeBirthX_ = new int[SUZUME_LIMIT];
		public static int[] suzumeBirthY_ = new int[SUZUME_LIMIT];
		public static int[] suzumeEndX_ = new int[SUZUME_LIMIT];
		public static int[] suzumeEndY_ = new int[SUZUME_LIMIT];
		public static int[] suzumeFlyAwayX_ = new int[SUZUME_LIMIT];
		public static int[] suzumeFlyAwayY_ = new int[SUZUME_LIMIT];
		public static int[] suzumeDir_ = new int[SUZUME_LIMIT];
		public static int monthNewsFrame_ = 0;
		public static int SCREEN_MIN_SIZE = 35;
		public static int firstDraw = 2;
		public static int deletaTime = 0;
		public static bool overBroadRoad_ = false;
		public static bool waterRoad_ = false;
		public static bool mikaitakuRoad_ = false;
		public static bool onAreaRoad_ = false;
		public static bool noHaveCost_ = false;
		public static bool makeInfoDrag_ = false;
		public static int areaMenuSelect_ = -1;
		public static int buildSortType_ = 0;
		/// <summary>
		/// Holds one element, so only index 0 is valid until a larger array replaces it.
		/// </summary>
		public static int[] chipOrder = new int[1];
		public static float nowSlide_ = 0;
		public static bool enableCursorMove_ = true;
		private static int mapWidth = 5;
		private static int mapHeight = 1;
		private static int mapDepth = 5;
		/// <summary>
		/// Built by JTool.MakeArray from the dimension list 60, 60, the same shape as most grids
		/// below. gatherMap_ is indexed [x][y] by the methods at the end, and grids are allocated
		/// once and reused, so old values stay until overwritten.
		/// </summary>
		public static bool[][] tempMakeMap = JTool.MakeArray<bool[][]>(new int[]{ 60, 60 });
		public static Block roadEndBlock_ = new Block();
		public static bool resetCameraPosition_ = false;
		/// <summary>
		/// A start value of -1 lies outside any 0 to 59 grid index.
		/// </summary>
		public static int oldTouchX_ = -1;
		public static int oldTouchY_ = -1;
		/// <summary>
		/// Starts at int.MaxValue, far beyond any 60-wide grid. In unchecked arithmetic, adding
		/// even 1 to this value wraps to int.MinValue, so offsets must not be added before it has
		/// been replaced.
		/// </summary>
		public static int dummyCursorX_ = int.MaxValue;
		public static int dummyCursorY_ = int.MaxValue;
		public static int[][] depthMap_ = JTool.MakeArray<int[][]>(new int[]{ 60, 60 });
		public static int breakCount = 0;
		public static Block tempBreakBlockData_ = new Block();
		/// <summary>
		/// Its third dimension of 6 matches allBlock_ and defAllBlock_, so one [x][y][z] triple
		/// that is valid in those grids is valid here too.
		/// </summary>
		public static bool[][][] tempBreakBlock = JTool.MakeArray<bool[][][]>(new int[]{ 60, 60, 6 });
		public static bool[][] humanEndBlock = JTool.MakeArray<bool[][]>(new int[]{ 60, 60 });
		public static int errCode_ = 0;
		public static bool showMoney_ = false;
		public static bool updateHutiFlag_ = true;
		public static bool updateAreaHutiFlag_ = true;
		public static int waterDrawCount = 0;
		public static int showDigPower_ = 0;
		public static int[] nowUpOffSetTimeAll_ = new int[4];
		/// <summary>
		/// Five entries, so valid indices run from 0 to 4.
		/// </summary>
		public static int[] nowUpOffset = new int[]{ 0, 1, 1, 1, 2 };
		public static int nowUpSport_ = 0;
		public static int nowUpFun_ = 0;
		public static int nowUpNature_ = 0;
		public static int nowUpComfort_ = 0;
		public static int tabChipSelect_ = 0;
		public static int buildSelect_ = -2;
		public static int buildSelectFrame_ = 0;
		public static int setChipFrame_ = 0;
		public static int digFrame_ = 0;
		public static int ANIMAL_DOG_MAX = 1;
		public static int ANIMAL_CAT_MAX = 5;
		public static int ANIMAL_DUCK_MAX = 5;
		public static int ANIMAL_BIRD_MAX = 20;
		public static int ANIMAL_TONBO_MAX = 5;
		public static int ANIMAL_TYOUTYO_MAX = 5;
		public static int ANIMAL_FISH_MAX = 3;
		public static int[][] animalMap_ = JTool.MakeArray<int[][]>(new int[]{ 60, 60 });
		public static int[][] constMap_ = JTool.MakeArray<int[][]>(new int[]{ 60, 60 });
		/// <summary>
		/// Six float grids, each matched by name with a double grid in the tempAff group below
		/// (bright, nature, clean, comfort, fun, sport). Both groups share the 60 by 60 shape, so a
		/// cell pair valid in one grid is valid in all twelve.
		/// </summary>
		public static float[][] brightMap_ = JTool.MakeArray<float[][]>(new int[]{ 60, 60 });
		public static float[][] natureMap_ = JTool.MakeArray<float[][]>(new int[]{ 60, 60 });
		public static float[][] cleanMap_ = JTool.MakeArray<float[][]>(new int[]{ 60, 60 });
		public static float[][] comfortMap_ = JTool.MakeArray<float[][]>(new int[]{ 60, 60 });
		public static float[][] funMap_ = JTool.MakeArray<float[][]>(new int[]{ 60, 60 });
		public static float[][] sportMap_ = JTool.MakeArray<float[][]>(new int[]{ 60, 60 });
		public static double[][] tempAffBright_ = JTool.MakeArray<double[][]>(new int[]{ 60, 60 });
		public static double[][] tempAffNature_ = JTool.MakeArray<double[][]>(new int[]{ 60, 60 });
		public static double[][] tempAffClean_ = JTool.MakeArray<double[][]>(new int[]{ 60, 60 });
		public static double[][] tempAffComfort_ = JTool.MakeArray<double[][]>(new int[]{ 60, 60 });
		public static double[][] tempAffFun_ = JTool.MakeArray<double[][]>(new int[]{ 60, 60 });
		public static double[][] tempAffSport_ = JTool.MakeArray<double[][]>(new int[]{ 60, 60 });
		public static int drawSouhyouFrame_ = -1;
		public static bool souhyouNow_ = false;
		public static int souhyouEndFrame_ = -1;
		public static int drawSouhyouHanabiFrame_ = 0;
		public static int ADD_TIME = 40;
		public static int nowAddSportAll_ = 0;
		public static int nowAddNatureAll_ = 0;
		public static int nowAddFunAll_ = 0;
		public static int nowAddComfortAll_ = 0;
		public static int nowAddSportAllPerFrame_ = 0;
		public static int nowAddNatureAllPerFrame_ = 0;
		public static int nowAddFunAllPerFrame_ = 0;
		public static int nowAddComfortAllPerFrame_ = 0;
		public static int sportAll = 0;
		public static int natureAll = 0;
		public static int funAll = 0;
		public static int comfortAll = 0;
		public static bool showSouhyou_ = false;
		public static bool gameNow_ = false;
		public static bool AddNewMoveItem_ = false;
		/// <summary>
		/// Rows 0 to 99 exist, each with four ints. infoItemListSize_ is a separate counter
		/// starting at 0, and any value kept there above 100 would index past the last row.
		/// </summary>
		public static int[][] infoItemList_ = JTool.MakeArray<int[][]>(new int[]{ 100, 4 });
		public static int infoItemListSize_ = 0;
		public static Vector<int[]> dijkstraReservMap_ = new Vector<int[]>();
		public static bool[][] reservedMap_ = JTool.MakeArray<bool[][]>(new int[]{ 60, 60 });
		public static int[][] map_ = JTool.MakeArray<int[][]>(new int[]{ 60, 60 });
		public static int[][] crashReservList_ = JTool.MakeArray<int[][]>(new int[]{ 60, 60 });
		public static int crashPerFrame_ = 1;
		private static int[][] tempMap = JTool.MakeArray<int[][]>(new int[]{ 60, 60 });
		public static bool investNow_ = false;
		/// <summary>
		/// The challenge tables share a first dimension of 3, the same length as challengeLevel_
		/// and chNeedExpRest_. chNeedExpData_, chNeedCostData_ and chRewardData_ also share a
		/// second dimension of 30, so an index pair valid in one of them is valid in the other two.
		/// </summary>
		public static int[][][] chNeedExpData_ = JTool.MakeArray<int[][][]>(new int[]{ 3, 30, 4 });
		public static int[][] chNeedCostData_ = JTool.MakeArray<int[][]>(new int[]{ 3, 30 });
		public static int[][][] chRewardData_ = JTool.MakeArray<int[][][]>(new int[]{ 3, 30, 2 });
		public static int nowSouhyouType_ = 0;
		public static int[] challengeLevel_ = new int[3];
		public static int[][] chNeedExpRest_ = JTool.MakeArray<int[][]>(new int[]{ 3, 4 });
		public static bool souhyouLvUp_ = false;
		/// <summary>
		/// The length is read from Research.RESEARCH_ALL once, at type initialization. The four
		/// research and invest order arrays, like investAvailable_ and researchAvailable_, keep
		/// that length even if the source value changes.
		/// </summary>
		public static int[] researchAvailableIdOrder_ = new int[Assets.Scripts.data.Research.RESEARCH_ALL];
		public static int nowResearchAmount_ = 0;
		public static int[] nowResearchIdOrder_ = new int[Assets.Scripts.data.Research.RESEARCH_ALL];
		public static int[] investAvailableIdOrder_ = new int[Assets.Scripts.data.Invest.INVEST_ALL];
		public static int nowInvestAmount_ = 0;
		public static int[] nowInvestIdOrder_ = new int[Assets.Scripts.data.Invest.INVEST_ALL];
		public static int nowComeId_ = 0;
		public static int frameDrawNew_ = 0;
		public static string reformString_ = string.Empty;
		public static int reform_r = 0;
		public static int reform_g = 0;
		public static int reform_b = 0;
		public static int cursorDrawFrame_ = 0;
		public static int touchCursorDrawFrame_ = 0;
		public static Block tempInfoBlock_ = new Block();
		public static int barTouchTime_ = 0;
		public static Vector<int[]> tReplaceData_ = new Vector<int[]>();
		public static int oldAreaKind_ = -1;
		public static int[] oldAreaPosStart_ = new int[2];
		public static bool[][] oldAreaExist_ = JTool.MakeArray<bool[][]>(new int[]{ 60, 60 });
		public static int replaceChipPID_ = -1;
		public static int replaceChipDir_ = -1;
		public static int invalidReplace_ = -1;
		public static int cantSetArea_ = -1;
		public static bool dontBreakTargetChip_ = false;
		/// <summary>
		/// Starts null, unlike tempBreakBlockData_ and tempInfoBlock_, which hold a Block from the
		/// start. Any read of its members needs a null check first.
		/// </summary>
		public static Block reservBreakBlock_ = null;
		public static int tScrollMax_ = 0;
		/// <summary>
		/// Declared without a type argument, unlike the typed Vector&lt;T&gt; fields, so what is
		/// read from it must be cast to the stored type.
		/// </summary>
		public static Vector haveCompItemTemp_ = new Vector();
		public static Vector<int[]> spotAll_ = new Vector<int[]>();
		public static Vector<string> spotNameAll_ = new Vector<string>();
		public static Vector<int[]> spotEffAll_ = new Vector<int[]>();
		public static Vector<Chip> spotOccurChipList_ = new Vector<Chip>();
		public static int showSpotInfoTime_ = 0;
		public static string showSpotInfoName_ = "";
		public static Vector<int[]> zoneAll_ = new Vector<int[]>();
		public static Vector<string> zoneNameAll_ = new Vector<string>();
		public static Vector<int[]> zoneEffAll_ = new Vector<int[]>();
		public static Vector<Block> zoneOccurBlockList_ = new Vector<Block>();
		public static Vector<Block> zoneOccurBlockList2_ = new Vector<Block>();
		public static int showZoneInfoTime_ = 0;
		public static string showZoneInfoName_ = string.Empty;
		/// <summary>
		/// Each entry is an object array, so every element read from it must be cast, and a wrong
		/// cast throws InvalidCastException.
		/// </summary>
		public static Vector<object[]> nameData_ = new Vector<object[]>();
		public static Vector<int> allExistSpot_ = new Vector<int>();
		/// <summary>
		/// Starts as a new Challenge instance rather than null, while nowChallengeNaegi_ and
		/// nowChallengeEgg_ start at -1.
		/// </summary>
		public static Assets.Scripts.data.Challenge nowChallenge_ = new Assets.Scripts.data.Challenge();
		public static int nowChallengeNaegi_ = -1;
		public static int nowChallengeEgg_ = -1;
		public static bool nowSetChallengeEgg_ = false;
		public static bool nowSetChallengeNaegi_ = false;
		public static bool[][] challengeSetOKMap_ = JTool.MakeArray<bool[][]>(new int[]{ 60, 60 });
		public static Vector<Assets.Scripts.data.Challenge> tRetVec_ = new Vector<Assets.Scripts.data.Challenge>();
		public static Vector<Assets.Scripts.data.Challenge> tRetVec2_ = new Vector<Assets.Scripts.data.Challenge>();
		public static int NOW_UP_EFFECT_BOTTOM = 300;
		public static Vector<float[]> nowUpAll_ = new Vector<float[]>();
		/// <summary>
		/// hutiMap_, hutiMapDepth_, hutiMapZSortKind_, waterHutiMap_ and the tempTop grids share
		/// one 60 by 60 shape. The same [x][y] pair addresses the same cell in each of them.
		/// </summary>
		public static int[][] hutiMap_ = JTool.MakeArray<int[][]>(new int[]{ 60, 60 });
		public static int[][] hutiMapDepth_ = JTool.MakeArray<int[][]>(new int[]{ 60, 60 });
		public static int[][] hutiMapZSortKind_ = JTool.MakeArray<int[][]>(new int[]{ 60, 60 });
		public static int[][] waterHutiMap_ = JTool.MakeArray<int[][]>(new int[]{ 60, 60 });
		public static int[][] tempTopKind_ = JTool.MakeArray<int[][]>(new int[]{ 60, 60 });
		public static int[][] tempTopHuti_ = JTool.MakeArray<int[][]>(new int[]{ 60, 60 });
		public static int[][] tempTopDepth_ = JTool.MakeArray<int[][]>(new int[]{ 60, 60 });
		public static bool[][] tempHutiForce_ = JTool.MakeArray<bool[][]>(new int[]{ 60, 60 });
		public static int[] concPointList_ = new int[12];
		public static Vector<int> tVecAgeChild_ = new Vector<int>();
		public static Vector<int> tVecAgeYoung_ = new Vector<int>();
		public static Vector<int> tVecAgeMiddle_ = new Vector<int>();
		public static Vector<int> tVecAgeElder_ = new Vector<int>();
		public static Vector<int> tVecAgeAll_ = new Vector<int>();
		public static Human pursuitHuman_ = null;
		public static int needSetRoadDig = 0;
		public static int firstExplore_ = 0;
		public static int[][] buryItemTemp_ = JTool.MakeArray<int[][]>(new int[]{ 60, 60 });
		public static bool areaReflect_ = false;
		public static bool setAreaNG_ = false;
		/// <summary>
		/// These area grids match the huti grids above one for one (map, depth, top kind, top huti,
		/// top depth) and share their 60 by 60 shape.
		/// </summary>
		public static int[][] areaHutiMap_ = JTool.MakeArray<int[][]>(new int[]{ 60, 60 });
		public static int[][] areaHutiMapDepth_ = JTool.MakeArray<int[][]>(new int[]{ 60, 60 });
		public static int[][] tempAreaTopKind_ = JTool.MakeArray<int[][]>(new int[]{ 60, 60 });
		public static int[][] tempAreaTopHuti_ = JTool.MakeArray<int[][]>(new int[]{ 60, 60 });
		public static int[][] tempAreaTopDepth_ = JTool.MakeArray<int[][]>(new int[]{ 60, 60 });
		public static int[][] afterSetMap_ = JTool.MakeArray<int[][]>(new int[]{ 60, 60 });
		public static int areaProductId = -1;
		public static int[] tempAreaParam_ = new int[11];
		public static int[] areaParamMax_ = new int[6];
		/// <summary>
		/// A fixed 100 rows of two ints each. Rows past 99 do not exist.
		/// </summary>
		public static int[][] tempFishArea_ = JTool.MakeArray<int[][]>(new int[]{ 100, 2 });
		public static Vector<int[]> areaMenuTouchList_ = new Vector<int[]>();
		public static bool[][] settableMap_ = JTool.MakeArray<bool[][]>(new int[]{ 60, 60 });
		public static bool setOnlyEat_ = false;
		public static bool setOnlyPlay_ = false;
		public static bool setHakkutuArea_ = false;
		public static int allSightSum_ = 0;
		public static string entranceFeeStr_ = string.Empty;
		public static Vector<int[]> tempAnimalVec_ = new Vector<int[]>();
		public static bool auraShowUp_ = false;
		public static int resetStaticFrame_ = 0;
		public static int resetAllStaticWait_ = -1;
		public static int forceX_ = -1;
		public static int forceY_ = -1;
		/// <summary>
		/// Built 1 by 1, so [0][0] is the only cell until a larger array replaces this one.
		/// </summary>
		public static int[][] tresureMap_ = JTool.MakeArray<int[][]>(new int[]{ 1, 1 });
		public static int useDigPoint_ = 0;
		public static int showUseDigPointFrame_ = 0;
		/// <summary>
		/// Holds one element. Any index above 0 throws IndexOutOfRangeException until the field is
		/// reassigned.
		/// </summary>
		public static int[] existChipKindAmount_ = new int[1];
		public static bool sortBuildListFlag_ = false;
		public static bool countExistChipFlag_ = false;
		public static bool culcSettablePosFlag_ = false;
		public static int culcSettablePosWait_ = 0;
		public static int yearIncome_ = 0;
		public static int yearUpkeep_ = 0;
		public static Vector<int> nowReCulcChipKind_ = new Vector<int>();
		public static int randomCount_ = 0;
		/// <summary>
		/// The three dig tables differ in length, so an index into any of them must be bounded by
		/// that table's own Length, not by another table's. Values repeat within each table, which
		/// is why counts of matching entries differ from counts of distinct values.
		/// </summary>
		public static int[] DigTableRare_ = { 8, 8, 6, 6, 6, 23, 23, 23, 22, 22, 22, 27, 13, 17 };
		public static int[] DigTableUncommon_ = { 28, 28, 28, 28, 28, 6, 6, 6, 6, 6, 6, 6, 6, 6, 6, 24, 24, 24, 34, 34, 34, 23, 23, 22, 36, 36, 8 };
		public static int[] DigTableCommon_ = { 26, 26, 26, 26, 26, 26, 26, 26, 26, 26, 26, 26, 26, 26, 26, 26, 26, 26, 26, 26, 6, 6, 6, 6, 6, 36 };
		public static bool[][] useFishPoint_ = JTool.MakeArray<bool[][]>(new int[]{ 60, 60 });
		/// <summary>
		/// The first four entries rise from 0, and every entry from the fifth onward is 500. An
		/// index past the last entry throws IndexOutOfRangeException.
		/// </summary>
		public static int[] blockLvExpTable = new int[]{ 0, 20, 40, 100, 500, 500, 500, 500, 500, 500, 500, 500, 500, 500, 500, 500, 500, 500, 500, 500, 500, 500, 500, 500, 500, 500, 500, 500, 500, 500, 500, 500, 500, 500, 500 };
		public static int tempFrame_ = 0;
		public static int passBoost_ = 10;
		public static int summonCustomerWait_ = 0;
		public static int showIndex_ = 0;
		public static int tempBlock_x_temp = -1;
		public static int tempBlock_y_temp = -1;
		public static int tempChipDir_ = 3;
		public static int[] investAvailable_ = new int[Assets.Scripts.data.Invest.INVEST_ALL];
		public static int[] researchAvailable_ = new int[Assets.Scripts.data.Research.RESEARCH_ALL];
		public static bool alphaEnable_ = true;
		public static bool drawAllBlockStatusFlag_ = false;
		public static bool cantSelectCursor_ = false;
		public static bool blockTouchCantUse_ = false;
		public static Chip nowSetChip_ = null;
		public static Block nowSetBlock_ = null;
		public static bool drawParkStatus_ = false;
		public static int buildMode_ = 0;
		public static int buildKind_ = 0;
		public static int menuMode_ = 0;
		public static int[][] originalAllBlockKind_ = JTool.MakeArray<int[][]>(new int[]{ 60, 60 });
		/// <summary>
		/// Both block grids use the same 60, 60, 6 dimensions as tempBreakBlock, so code copying
		/// between allBlock_ and defAllBlock_ can walk one index triple across both.
		/// </summary>
		public static Block[][][] allBlock_ = JTool.MakeArray<Block[][][]>(new int[]{ 60, 60, 6 });
		public static Block[][][] defAllBlock_ = JTool.MakeArray<Block[][][]>(new int[]{ 60, 60, 6 });
		public static Vector<Item> dangeonItems_ = new Vector<Item>();
		public static Vector<Human> allHumans_ = new Vector<Human>();
		public static Vector<Human> allHumansBaseData_ = new Vector<Human>();
		public static Vector<DangeonTool> dangeonTools_ = new Vector<DangeonTool>();
		public static Vector<Chip> allChips_ = new Vector<Chip>();
		public static Vector<Animal> allAnimal_ = new Vector<Animal>();
		public static Vector<Assets.Scripts.data.BBSData> bbsData_ = new Vector<Assets.Scripts.data.BBSData>();
		public static Vector<FixEvent> eventData_ = new Vector<FixEvent>();
		public static Vector<Assets.Scripts.data.Challenge> nowAvailChallenge_ = new Vector<Assets.Scripts.data.Challenge>();
		/// <summary>
		/// The values 0, 1 and 2 are followed by ANIMAL_OK_ALL = 3, which is the count of those
		/// three values. The four fields are plain static ints, not constants, so code can reassign
		/// them.
		/// </summary>
		public static int ANIMAL_OK_X = 0;
		public static int ANIMAL_OK_Y = 1;
		public static int ANIMAL_OK_PID = 2;
		public static int ANIMAL_OK_ALL = 3;
		public static Vector<int[]> animalOkMass_ = new Vector<int[]>();
		public static int digFlowerCount_ = 0;
		public static bool kaerenai_ = false;
		public static int exeAura_ = 0;
		public static bool[] spotZukan_ = new bool[100];
		public static int[] allConcourLv_ = new int[200];
		public static int[] charaComerFlag_ = new int[97];
		public static int rabbitCome_ = 0;
		public static Vector<int[]> comeBandReserv_ = new Vector<int[]>();
		public static int wanpakuMedal_ = 10;
		public static int digPoint_ = 30;
		public static int totalChipProductId_ = 0;
		public static int totalHumanProductId_ = 0;
		public static int totalAnimalProductId_ = 0;
		public static int totalDangeonToolProductId_ = 0;
		public static int totalEventAreaProductId_ = 0;
		public static int totalBbsDataProductId_ = 0;
		public static bool[][] canSetChip_ = JTool.MakeArray<bool[][]>(new int[]{ 60, 60 });
		/// <summary>
		/// Sized from Item.ITEM_ALL at type initialization, and haveCompItemAll_ is sized from
		/// CompItem.COMPITEM_ALL. A value changed later does not resize either array.
		/// </summary>
		public static int[] haveItemAll_ = new int[Item.ITEM_ALL];
		public static int[] haveCompItemAll_ = new int[Assets.Scripts.data.CompItem.COMPITEM_ALL];
		public static bool menuOnOff_ = true;
		public static int entranceFee_ = 0;
		public static Vector<int> nowExistAreaProductId_ = new Vector<int>();
		/// <summary>
		/// chipNewFlag_, chipParkExistList_, discoverChipList_ and lockChipList_ are all sized by
		/// Chip.KIND_CHIP_ALL, so a chip kind index in range for one is in range for all four.
		/// </summary>
		public static bool[] chipNewFlag_ = new bool[Chip.KIND_CHIP_ALL];
		public static bool[] contestNew_ = new bool[255];
		public static bool[] challengeNew_ = new bool[255];
		/// <summary>
		/// areaNew_, haveAreaAll_, discoverAreaList_ and lockAreaList_ all take their length from
		/// Area.AREA_ALL.
		/// </summary>
		public static int[] areaNew_ = new int[Assets.Scripts.data.Area.AREA_ALL];
		public static int[] buildCategoryNew_ = new int[4];
		public static bool[] chipParkExistList_ = new bool[Chip.KIND_CHIP_ALL];
		public static int[] haveAreaAll_ = new int[Assets.Scripts.data.Area.AREA_ALL];
		public static int generateEggPoint_ = 200;
		public static Vector<EventArea> allEventArea_ = new Vector<EventArea>();
		public static bool[] newFlagInvest_ = new bool[Assets.Scripts.data.Invest.INVEST_ALL];
		public static bool[] newFlagResearch_ = new bool[Assets.Scripts.data.Research.RESEARCH_ALL];
		public static bool[] zukanPlant_ = new bool[300];
		public static bool[] zukanAnimal_ = new bool[300];
		public static bool[] zukanItem_ = new bool[300];
		public static bool[] zukanPlay_ = new bool[300];
		public static Vector<int[]> updateDijkstraList_ = new Vector<int[]>();
		public static Vector showHaveItem_ = new Vector();
		public static int CLOUD_ALL = 5;
		public static Vector haveItemTemp_ = new Vector();
		public static int touchChipProductId_1_ = -1;
		public static int touchChipProductId_2_ = -1;
		public static Vector<Block> touchBlockList_ = new Vector<Block>();
		public static Vector<Block> touchUpBlockList_ = new Vector<Block>();
		public static Block targetBlock_ = null;
		public static Block targetBlockTemp_ = null;
		public static Chip touchChip_ = null;
		public static bool[][] targetBlockRectTemp_ = JTool.MakeArray<bool[][]>(new int[]{ 60, 60 });
		public static int[] targetBlockDragStart_ = new int[2];
		public static int[] targetBlockDragEnd_ = new int[2];
		public static Human touchHuman_ = null;
		public static Animal touchAnimal_ = null;
		public static bool targetBlockNullFlag_ = false;
		public static bool dontChangeTargetBlock_ = false;
		public static bool touchHumanSetGoal_ = false;
		public static Block touchCheckGoalBlock_ = null;
		public static Chip targetChip_ = null;
		public static Chip targetChipTemp_ = null;
		/// <summary>
		/// readonly fixes only the outer reference: the seven two-element rows and their values can
		/// still be written. As a private field, it is reachable only from within GameForm.
		/// </summary>
		private static readonly int[][] softLabels_ = new int[][]{
			new[]{ 0, 6 },
			new[]{ 0, 0 },
			new[]{ 0, 0 },
			new[]{ 7, 3 },
			new[]{ 7, 8 },
			new[]{ 0, 0 },
			new[]{ 16, 1 },
		};
		public static bool showBuildDetail_ = false;
		public static int timeControl_ = 1;
		public static bool bottomInfoShow_ = true;
		/// <summary>
		/// Both start at 0, so an array sized from either while it still holds 0 would have no
		/// elements.
		/// </summary>
		public static int QUEST_ALL = 0;
		public static int LABO_ALL = 0;
		public static bool OnUpLift_ = false;
		public static bool OnFall_ = false;
		public static bool watchMode_ = false;
		/// <summary>
		/// These plain ints start at 34 and 25, while the oldRestrict values below start at 23 for
		/// both axes.
		/// </summary>
		public static int RESTRICT_AREA_Y = 34;
		public static int RESTRICT_AREA_X = 25;
		public static int oldRestrictY_ = 23;
		public static int oldRestrictX_ = 23;
		public static int makeInfoScroll_ = 50;
		public static bool noHaveDontShowCursor_ = false;


		/// <summary>
		/// Each of these starts at -1, except showTalk30_ and showTalk31_, which start at 0.
		/// </summary>
		public static int showTalk3_ = -1;
		public static int showTalk4_ = -1;
		public static int showTalk5_ = -1;
		public static int showTalk9_ = -1;
		public static int showTalk14_ = -1;
		public static int showTalk18_ = -1;
		public static int showTalk29_ = -1;
		public static int showTalk33_ = -1;
		public static int showTalk6_ = -1;
		public static int showTalk17_ = -1;
		public static int showTalk22_ = -1;
		public static int showTalk32_ = -1;
		public static int showTalk30_ = 0;
		public static int showTalk31_ = 0;
		public static bool showSortMenu_ = false;
		public static Vector<int[]> areaFishCount_ = new Vector<int[]>(); //エリアごとの釣り可能なポイント
		public static int[][][] woodMap_ = JTool.MakeArray<int[][][]>(new int[]{ 60, 60, 2 });
		public static bool[][] keepOutArea_ = JTool.MakeArray<bool[][]>(new int[]{ 60, 60 });
		public static Vector<int[]> areaAnimalAmount_ = new Vector<int[]>(); //エリアごとの動物個体数
		public static Vector<int[]> areaStartPos_ = new Vector<int[]>(); //エリアごとの始点
		public static bool[][] gatherMap_ = JTool.MakeArray<bool[][]>(new int[]{ 60, 60 });
		public static bool enableComerFlag_ = true;
		public static bool[][] openMap_ = JTool.MakeArray<bool[][]>(new int[]{ 60, 60 });
		public static int[][] areaKind_ = JTool.MakeArray<int[][]>(new int[]{ 60, 60 });
		public static int[][] roadMap_ = JTool.MakeArray<int[][]>(new int[]{ 60, 60 });
		public static int[][][] areaPopMap_ = JTool.MakeArray<int[][][]>(new int[]{ 60, 60, 4 });
		public static int[][] areaProductIdMap_ = JTool.MakeArray<int[][]>(new int[]{ 60, 60 });
		public static int areaProductId_ = 0;
		public static Vector<int[]> allAreaParam_ = new Vector<int[]>();

		public static int[][] discoverUp_ = JTool.MakeArray<int[][]>(new int[]{ 60, 60 });
		public static int[][] qualityUp_ = JTool.MakeArray<int[][]>(new int[]{ 60, 60 });
		public static bool dontSetArea_ = false;
		public static int resetGroundStatic_ = 0;
		public static int nowSetArea_ = -1;
		public static bool reservTouchRoadPoint_ = false;
		public static bool touchRoadPoint_ = false;
		public static bool inTouchRoad_ = false;
		public static bool nowTouchRect_ = false;
		public static bool resetRoad_ = false;
		public static int resetRoadX_ = -1;
		public static int resetRoadY_ = -1;
		public static bool nowDrag_ = false;
		public static double scrollCamX_ = 0;
		public static double scrollCamY_ = 0;
		public static double scrollValX_ = 0;
		public static double scrollValY_ = 0;
		public static bool cameraAutoScrollOn_ = false;
		public static double reservePlaceBlockX_ = -1;
		public static double reservePlaceBlockY_ = -1;
		public static double reservePlaceBlockZ_ = -1;
		public static int reservePlaceBlockArrayX_ = -1;
		public static int reservePlaceBlockArrayY_ = -1;
		public static int reservePlaceBlockArrayZ_ = -1;
		public static bool enforceConcourWin_ = false;
		public static bool drawScaleInfo_ = true;
		public static int suzumeShowAmount_ = 0;
		public static bool changeDebugChipMap_ = false;
		public static int changeDebugChipMapVal_ = -1;
		public static string digPointName_ = "掘P";
		/// <summary>
		/// This literal is the same as digName_'s, but the two fields are separate, so assigning
		/// one leaves the other unchanged.
		/// </summary>
		public static string digPointNameLong_ = "掘ﾎﾟｲﾝﾄ";
		/// <summary>
		/// Eight flags, and haveRoadAmount_ below also starts at 8. They are separate values, so a
		/// change to one does not update the other.
		/// </summary>
		public static bool[] haveRoad_ = new bool[8];
		public static int[][][] mapBaseEff_ = JTool.MakeArray<int[][][]>(new int[]{ 60, 60, 11 });
		public static bool[] discoverBlockList_ = new bool[Block.KIND_ALL];
		public static bool[] discoverChipList_ = new bool[Chip.KIND_CHIP_ALL];
		public static bool[] lockChipList_ = new bool[Chip.KIND_CHIP_ALL];
		/// <summary>
		/// Its length of 97 matches charaComerFlag_, so an index valid in one is valid in the
		/// other.
		/// </summary>
		public static bool[] nowHumanExist_ = new bool[97];
		public static bool[] discoverJobList_ = new bool[1];
		public static bool[] summonOKAnimalList_ = new bool[1];
		public static bool[] discoverVehicleList_ = new bool[1];
		public static int expandAmount_ = 0;
		public static int[] jobVehicleExp_ = new int[200];
		public static bool[] discoverAreaList_ = new bool[Assets.Scripts.data.Area.AREA_ALL];
		public static bool[] lockAreaList_ = new bool[Assets.Scripts.data.Area.AREA_ALL];
		public static bool[] enableSyaberu_ = new bool[3];
		public static bool[] enableRod_ = new bool[4];
		public static int monthSatisfy_ = 0;
		public static int monthHeal_ = 0;
		public static int monthIncome_ = 0;
		public static int monthVisitor_ = 0;
		public static bool[] menuEnableFlag_ = new bool[8];
		/// <summary>
		/// Valid indices run from 0 to 499, and every flag starts false.
		/// </summary>
		public static bool[] ExEventFlag_ = new bool[500];
		public static int setRoadModeVal_ = -1;
		public static int setRoadStartX_ = -1;
		public static int setRoadStartY_ = -1;
		public static int setRoadEndX_ = -1;
		public static int setRoadEndY_ = -1;
		public static bool setRoadEndFlag_ = false;
		public static bool dontSetRoad_ = false;
		public static bool dontSetRoad2_ = false;
		public static int nowSetRoadKind_ = -1;
		public static int haveRoadAmount_ = 8;
		public static string wanpakuName_ = "満足ﾒﾀﾞﾙ";
		public static string digName_ = "掘ﾎﾟｲﾝﾄ";
		public static bool drawInterestFlag_ = false;
		public static bool challengeClearForce_ = false;
		public static int nowConcourId_ = 0;
		public static int nowConcourLv_ = 0;
		public static int nowPursuitHumanProductId_ = -1;
		public static int fallBlockAmount_ = 2;
		public static int scrollValue_ = 0;
		public static Item buryItemNow_ = null;

		/// <summary>
		/// Writes false to every cell of gatherMap_, with loops bounded by the literal 60, which
		/// matches the dimension list the grid was built from; if that list changes, these bounds
		/// must change with it. A new bool array already starts all false, so this only matters
		/// once cells have been set and must be cleared before being marked again.
		/// </summary>
		public static void InitGatherMap()
		{
			for (int x = 0; x < 60; x++)
			{
				for (int y = 0; y < 60; y++)
				{
					gatherMap_[x][y] = false;
				}
			}
		}

		/// <summary>
		/// Reads the cell under the chip by casting its coordinates to int. For a floating-point
		/// coordinate the cast truncates toward zero, so a chip at x 12.9 reads column 12. A null
		/// chip throws NullReferenceException before any lookup.
		/// </summary>
		public static bool CheckGatherMap(Chip c)
		{
			return CheckGatherMap((int)c.x_, (int)c.y_);
		}

		/// <summary>
		/// Indexes x first, then y, so (3, 7) reads gatherMap_[3][7], not [7][3]. There is no
		/// clamping, so a coordinate outside the array's bounds throws IndexOutOfRangeException
		/// rather than returning false.
		/// </summary>
		public static bool CheckGatherMap(int x, int y)
		{
			return gatherMap_[x][y];
		}
	}
}
