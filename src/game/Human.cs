/*
 * Holds the state of one character walking the map and draws it according to what it is doing. The
 * constructor runs Init, which sets nearly every field to its starting value, then SetProductId,
 * which takes the next value from a counter shared through GameForm. SetCharacter copies a
 * Character's profile onto the instance, and DecideName builds name_ from GameForm.nameData_. Draw
 * picks one per-state drawing method from state_ and then draws overlays on top. The static apdat_
 * supplies every image table used here and is fetched by the first Init, while routeMap_, DIRECT
 * and the entrance and exit coordinates are static and shared by all instances.
 */
using System;
using bririlin.unity.m3d4.util3d;
using bririlin.unity.ui;
using bririlin.unity.util;
using System.Collections.Generic;
using data;
using form;
using java.util;
using java.lang;
using main;

namespace game
{
	public partial class Human
	{
		public bool onceCostInvalid_;                       // 使いつきチップを一度だけ無視
		public bool challengeActioned_;
		/// <summary>
		/// Static, so it is shared by every instance; it stays null until the first Init runs, and
		/// every draw method here reads its image tables.
		/// </summary>
		private static AppData apdat_;                          // アプリケーションデータ
		private static Canvas canvas_;
		static Vector3D _vec3d = new Vector3D();                // 使い回し用 ベクトル
		public static int SHOW_DIG_GAUGE_TIME = 30;                 // ツルハシのゲージを表示する間隔
		public static int DASH_MAG = 15;

        public const int SHOW_EXP_LAG_TIME = 33;
        public const int SHOW_EXP_LAG_TIME_WAIT = 15;


        public const int GET_REWARD_LV_1 = 1;
		public const int GET_REWARD_LV_2 = 7;
		public const int GET_REWARD_LV_3 = 14;

		// 報酬種別
		public const int REWARD_TYPE_RANDOM = 0;    // ランダム
		public const int REWARD_TYPE_CHIP = 1;      // 特定の使いたいチップ U
		public const int REWARD_TYPE_ANIMAL = 2;    // 特定の好きな動物あたり F
		public const int REWARD_TYPE_INVEST = 3;    // 特定の投資アップ		F	もらえるようにしてない
		public const int REWARD_TYPE_RESEARCH = 4;  // 特定の開発アップ		U
		public const int REWARD_TYPE_QUEST = 5;     // 特定のクエストレベルアップ		U
		public const int REWARD_TYPE_LABO = 6;      // 特定のラボレベルアップ		U
		public const int REWARD_TYPE_CHALLENGE = 7; // 挑戦状リソース		F	もらえるようにしてない
		public const int REWARD_TYPE_ITEM = 8;      // 依頼アイテム必要数アップ		U
		public const int REWARD_TYPE_BLOCK = 9;     // コメットストーン確率アップ		U
        public const int REWARD_TYPE_EVENT = 10;    // イベント確率アップ


        /// <summary>
        /// One of these values is held in type_, which SetCharacter copies from Character.type_ and
        /// Draw passes on to each per-state method.
        /// </summary>
        public const int TYPE_ALLY = 0;		// プレイヤーの仲間
		public const int TYPE_ENEMY = 1;	// 敵
		public const int TYPE_FRIEND = 2;	// 友達


		// LV上限
		public const int LV_MAX = 999;

		public const int AGE_CHILD = 0;
		public const int AGE_YOUNG = 1;
		public const int AGE_MIDDLE = 2;
		public const int AGE_ELDER = 3;

		/// <summary>
		/// Compared against physique_ in DrawMove and DrawWaitOnly: a child head is drawn one pixel
		/// lower, an elder head is nudged one pixel by facing direction, and any other value gets
		/// no offset.
		/// </summary>
		public const int PHYSIQUE_CHILD = 1;
		public const int PHYSIQUE_ELDER = 2;

		public int useChipAdjustDepth_;	// チップバグ取り用変数
		public bool beforeUseChip_;		// 遷移先でチップ使わない（埋める）

		public int flash_;								// 歩行者が点滅
		public int friendId_;
		public Character chara_;                            // CharacterType
		public string name_;                                // お客さんの名前
		public int reservGoHome_;							// 帰ってくるように予約する	new

		public int jobId_;									// 仕事

		/// <summary>
		/// Init sets STATE_MOVE; Draw chooses its drawing method from this value, and a value it
		/// does not list falls back to DrawMove with timing 4.
		/// </summary>
		public int state_;                                  // 状態
		public const int STATE_WAIT = 0;                        // 待機
		public const int STATE_MOVE = 1;                        // 移動
		public const int STATE_GETITEM = 2;                     // 商品取得
		public const int STATE_KNOCK_DOWN = 3;                  // 受け取りが終わったのでマップから消す
		public const int STATE_INTERACT = 4;					// 動物と絡む
		public const int STATE_SIT = 5;							// 動物を撫でる
		public const int STATE_FISHING = 6;						// 寝そべって釣る
		public const int STATE_KICK = 7;						// 蹴る
		public const int STATE_DIG = 8;							// 掘る
		public const int STATE_USE_CHIP = 9;					// チップを使う
		public const int STATE_SIT_GROUND = 10;					// ヤス
		public const int STATE_WATER_FEED = 11;					// 水をあげる
		public const int STATE_JUMP = 12;						// ジャンプ
		public const int STATE_WAITONLY = 13;					// 待つ
		public const int STATE_JUMPMISS = 14;					// みかんの終わりジャンプ
		public const int STATE_MOVE_FAST = 15;					// 急いで
		public const int STATE_FISHING_WAIT = 16;				// 釣り待機
		public const int STATE_FISHING_CHALLENGE = 17;			// 釣り挑戦
		public const int STATE_HAVEMOVE = 18;					// アイテム持って移動
		public const int STATE_TAKE = 19;						// 持ち上げ
		public const int STATE_JOURO = 20;						// じょうろで水まき
		public const int STATE_HANABI = 21;						// 花火遊び
		public const int STATE_SLEEP = 22;						// マイルームで眠る
		public const int STATE_INVISIBLE = 23;					// 透明で何もしない
		public const int STATE_EGG = 24;						// 卵を探す
		public const int STATE_NAWATOBI = 25;					// 縄跳び
		public const int STATE_CAMERA = 26;						// 写真撮影
		public const int STATE_SHABON = 27;						// しゃぼん
		public const int STATE_RAZIKON = 28;					// ラジコン遊び
		public const int STATE_TAIKYOKU = 29;					// 太極拳

		/// <summary>
		/// Values 0 to 3 index Character.SEB_BODY_MOVE and the other per-direction sprite tables,
		/// and follow the same row order as DIRECT (up is y-1, right is x+1, down is y+1, left is
		/// x-1); DIRECTION_WAIT_DOWN has no DIRECT row.
		/// </summary>
		public int direction_;                              // 向き
		public const int DIRECTION_UP = 0;                      // 上
		public const int DIRECTION_RIGHT = 1;                   // →
		public const int DIRECTION_DOWN = 2;                    // ↓
		public const int DIRECTION_LEFT = 3;                    // ←
		public const int DIRECTION_WAIT_DOWN = 4;                    // 待ちポーズ下向き。移動系には入れません

		/// <summary>
		/// Init sets all three to -1; SetCharacter fills body_ and head_ from chara_.GetBody(false)
		/// and GetHead(false), and they index resBody_.img and resHead_.img when drawing.
		/// </summary>
		public int body_, head_, hand_;                     // 各種画像
		public int lookFrame_;								// 動物目線のフレーム

		public int fishExp_;								// 釣り経験値

		/// <summary>
		/// Copied from Character.id_ by SetCharacter, so it follows the character profile, unlike
		/// productId_, which comes from the shared counter.
		/// </summary>
		public int id_;										// ユニークな値
		public int characterIndex_;							// 新規のHuman作成用
		public int type_;									// タイプ

		/// <summary>
		/// Draw(Graphics) truncates these to int before drawing, so 12.9 draws at 12 and -0.5 at 0.
		/// </summary>
		public float x_, y_, z_;                            // X、Y、Z座標
		public int h_;


		public float vx_, vy_, vz_;                         // X、Y、Z速度
		public Int32[] block_rare_;

		public double speed_;                               // 足の速さ
		public bool male_;                                  // false:女、true:男 台詞切り替え
		public bool flagCustomer_;                          // このお客さんはお客さんかどうか
		public bool flagClerk_;								// ショップ店員フラグ
		/// <summary>
		/// Init sets -1; the draw methods divide it by their timing value to step animations, and
		/// the fire effect uses frame_/3.
		/// </summary>
		public int frame_;                                  // 経過フレーム
		public int thinkCount_;                             // 疲れてきたら1ずつ足される。
		public int staSport_;                               // スポーツ能力
		public int staIQ_;                                  // 知性
		public int staSense_;                               // センス
		public int staCharm_;                               // カリスマ

		public int satisfaction_;                           // 満足度
		public int fukidashi_;                              // 吹き出しで使う番号
		public int fukidashiFrame_;                         // 吹き出しの経過フレーム
		public int fukidashiOffX_;							// ふきだしに文字を入れる時のオフセット
		public int fukidashiOffY_;
        public int fukidashiWait_;							// 吹き出し生成からの経過フレーム
		public string fukidashiStr_;                        // 吹き出し台詞
		public bool exist_;                                 // 生成しているかどうか
		public int defaultMoney_;                           // 初期で持っている現金
		public int sales_;                                  // 稼いだ金額
		public bool live_;                                  // マップにいる状態で、行き止まりを通ってない状態
		public bool dashNow_;                               // 急いでいる状態
		/// <summary>
		/// Draw checks yellow, then red, then rainbow, and draws only the first one that is true.
		/// </summary>
		public bool fireNowYellow_;                         // 黄色いダッシュのエネルギー
		public bool fireNowRed_;							// 赤いダッシュのエネルギー
		public bool fireNowRainbow_;						// 虹色のダッシュのエネルギー
		public bool fireNowYellowInvisible_;				// 黄色いダッシュのエネルギー(透明)
		public bool fireNowRedInvisible_;					// 赤いダッシュのエネルギー(透明)
		public bool fireNowRainbowInvisible_;				// 虹色のダッシュのエネルギー(透明)

		public bool routeSearch_;							// ルート検索したかどうか
		public bool firstComeInShop_;                       // ショップに初めてきたかどうか

        #region 道具効果にかかわる変数

        public int item_boost_make;                         // 「とりかえばや」により決定したカスタマーの生産物
        public int item_boost_speed;                        // 「にながとりはや」効果
        public int item_boost_charge;						// 「けんのぶよう」効果

        #endregion

        #region 歩行を考える・中に入る・外に出る

        public int limitDepth_;                             // 考えられる限界の深度
        public int getItemKind_;                            // 持ち上げるアイテムの種類
        public int goalX_, goalY_;                          // 目標座標
        public bool jumpNow_;						        // ジャンプ接近中フラグ
        public int comeAmountLimit_;                        // 一度に店舗に入る数
        public bool deleteFlag_;                            // 削除フラグ
        public int beforeX_, beforeY_;                      // ひとつ前の座標
        public int interest_;                               // 人気度

        private float[] end_move_ = new float[3];			// 終了時に移動量に加算したい成分はここに保持
            
			
		public bool returnHome_;							// おうちに帰る
		                                       
		public Chip targetChip_;
		public int haveBlockKind_;							// 持っているブロックの種類
		public int haveBlockAmount_;						// 持っているブロックの量

        #endregion

        public bool worker_;                                // お手伝いしてくれるお客さん？

        #region 動物に関する状態遷移

		public Animal likeAnimal_;							// 好きな動物をプレイヤーが持ったらまず目指す動物
		public int likeAnimalProductId_;					// 好きな動物のproductId
		public int animalInteractAmount_;					// 動物を目の前にしてから何回解除したかカウント
		public int interactFrame_;							// ほんのりフラグの経過フレーム

		#endregion

        #region キャラが制約を持つ変数

		public bool ignoreHeight_;							// 採掘での上下制限を無視するか（タグつけの時は無視する）


		public int afterZ_, nowZ_;							// ジャンプ演出ができなかったとき用

		public int useChipFrame_;							// チップで使用するフレーム
		public int fishDir_;								// 釣り座り方向
		public int sleepTime_;								// 動物と交流して再度交流できるようになるまでの時間

		public float nowUpExp_;								// 現在上昇サようとしてる経験値
		public int nowUpExpKind_;							// 現在上昇しようとしている経験値の種類
		public int nowUpExpTime_;							// 経験値を表現するために画面に保持しておく時間
		public float nowUpExpRest_;							// 現在0になっていなくて表示しているかどうか

		public int nowEventProductId_;						// 現在向かおうとしている会場id
        public int nowEventAttendId_;                       // イベント参加判定id

		public EventArea nowEvent_;                         // 現在向かおうとしているイベント会場

        #endregion

        #region マップを行ったり来たりするために覚えておく変数        

        /// <summary>
        /// Set by SetProductId from GameForm.totalHumanProductId_; Init leaves it untouched, so
        /// re-running Init keeps the value.
        /// </summary>
        public int productId_;								// productId	次に行くマップ位置を覚えておく
		public bool entered_;								// 行ったことあるか
		public int digTime_;								// 掘るモーションの経過ticket
        public int resetPermitMapCount_;					// それぞれが覚えている通るマップ位置セットを新しく上書きする時に使う
		public int cantWaitFrame_;

        #endregion

        public int useChipOrder_;							// チップツールチップで表示されている順番
		public bool nowFishingSuccess_;						// 釣りチャレンジで決まった勝敗
		public Vehicle rideVehicle_;						// 乗り物

        public int invalidAct_;								// 住民が話良く見えるように一部の行動を抑止

		public int rideOnFrame_;							// 乗り物にti乗る演出
		public int rideStopFrame_;							// 乗り物から降りる演出

		public int haveItemAmount_;
        #region	バンドメンバー

		public int lv_;                                     // 音楽ライブでのメンバーのレベル
        public float exp_;									// 音楽ライブでのメンバーの経験値
		public bool band_;									// バンドに参加しているかどうか

		#endregion

		public int myHomeProductId_;						// マイルーム持ちが自分の家のマップに帰るためのid
		public int stayHome_;

		#region インタビュー

		public int[] reward_A_;								// 報酬A
		public int[] reward_B_;								// 報酬B
		public int[] reward_C_;								// 報酬C
		/// <summary>
		/// -1 means no vote, in which case DrawConcVoteNumber draws nothing; Init resets it to -1.
		/// </summary>
		public int preVoteNum_;								// 投票番号

		#endregion

		public int physique_;
		public string explain_;
		public int age_;
		public bool useChipOK_;
		public int useChipOKProductId_;
		public int likeAnimalKind_;
		public int likeChipKind_;
		public bool bicycle_;
		public int backTime_;
		public int needChipLvComp_;
		public int dirChangeRest_;
		public int dirChangeKind_;
		public int tempNum;
		public bool[][] nowNearArea_;
		public int noActFrame_;
		public int noActAttemptCount_;
		public int showExpComp_;
		public int showLvComp_;
		/// <summary>
		/// Start at -1 here and Init sets them back to -1.
		/// </summary>
		public int beforeUseChipX_ = -1;
		public int beforeUseChipY_ = -1;
		public int checkFootBlockKind_ = -1;
		/// <summary>
		/// These arrays are allocated once per instance; Init clears useChip_ and getReward_ in
		/// place rather than allocating new ones.
		/// </summary>
		public Block footBlock_ = new Block();
		public bool[] moveDir_ = new bool[4];
		public bool[] useChip_ = new bool[Chip.KIND_CHIP_ALL];
		/// <summary>
		/// 60 by 60, the same size as the static routeMap_.
		/// </summary>
		public bool[][] permitMap_ = JTool.MakeArray<bool[][]>( 60, 60 );
		public bool[] getReward_ = new bool[3];

		public int scriptLength_;                           // スクリプトの長さ
		/// <summary>
		/// Draw compares script_[0][0] with SCR_RIDE_VEHICLE, so column 0 of row 0 holds one of the
		/// SCR_ codes below.
		/// </summary>
		public int[][] script_ = JTool.MakeArray<int[][]>( 555, 4 );

		public const int SCR_WAIT = 0;                      // 待機
		public const int SCR_MOVE = 1;                      // 移動
		public const int SCR_GETITEM = 2;                   // アイテムを受け取る
		public const int SCR_MOVE_ROUTE = 3;                // 移動経路上の点
		public const int SCR_DELETE = 4;                    // 消す
		public const int SCR_USE_CHIP = 5;                  // チップを使う
		public const int SCR_MAKE_BUILD = 6;                // モノを作る
		public const int SCR_INTERACT = 7;					// 動物と絡む
		public const int SCR_FISHING = 8;					// 釣り
		public const int SCR_WAIT_EVENT = 9;				// イベント予約待ち
		public const int SCR_DO_EVENT = 10;					// イベント予約
		public const int SCR_DIG = 11;						// 掘る
		public const int SCR_ACT_RANDOM = 12;				// ちょっとランダムも入った行動
		public const int SCR_RIDE_VEHICLE = 13;				// 乗り物に乗る
		public const int SCR_STOP_VEHICLE = 14;				// 乗り物から降りる
		public const int SCR_SELL_ITEM = 15;				// アイテムを売る
		public const int SCR_GATHER = 16;					// 木の実を拾う
		public const int SCR_JOURO = 17;					// じょうろでみずまき
		public const int SCR_SLEEP_AT_HOME = 18;			// マイルーム寝る
		public const int SCR_USE_CHIP_HOME = 19;			// マイルーム内でチップを使う
		public const int SCR_ENTER = 20;					// マイルームへ入る　動物の前でそわそわする
		public const int SCR_LOOK_ANIMAL = 21;				// 動物を見る
		public const int SCR_GET_VEHICLE = 22;				// 乗り物を抱える
		public const int SCR_EGG = 23;						// 卵

		/// <summary>
		/// The indexes run from 0 to 10, so NODE_TYPE_END (11) is one past the last of them.
		/// </summary>
		public const int NODE_TYPE_ID = 0;
		public const int NODE_TYPE_MIN_COST = 1;
		public const int NODE_TYPE_MIN_DONE = 2;
		public const int NODE_TYPE_EDGE_COST_UP = 3;
		public const int NODE_TYPE_EDGE_COST_DOWN = 4;
		public const int NODE_TYPE_EDGE_COST_LEFT = 5;
		public const int NODE_TYPE_EDGE_COST_RIGHT = 6;
		public const int NODE_TYPE_EDGE_COST_UP_TO_ID = 7;
		public const int NODE_TYPE_EDGE_COST_DOWN_TO_ID = 8;
		public const int NODE_TYPE_EDGE_COST_LEFT_TO_ID = 9;
		public const int NODE_TYPE_EDGE_COST_RIGHT_TO_ID = 10;
		public const int NODE_TYPE_END = 11;

		public const int DIG_TIME_MAX = 101;
		public const int DIG_WALK_TIME_MAX = 5;

		public const int DONT_MOVE_COST = 100000;

		/// <summary>
		/// THINK_ALL equals the count of the values 0 to 6, which is also the length of
		/// thinkOrder_.
		/// </summary>
		public const int THINK_ANIMAL = 0;
		public const int THINK_CHIP = 1;
		public const int THINK_FISH = 2;
		public const int THINK_DIG = 3;
		public const int THINK_JOURO = 4;
		public const int THINK_LIVEHOME = 5;
		public const int THINK_EGG = 6;
		public const int THINK_ALL = 7;

		public const int BAND_ENTRANCE_SPEED = 8;
		public const int EXP_COMP = 0;

		public const int TEMP_AREA_PRODUCT_ID = 0;
		public const int TEMP_AREA_X = 1;
		public const int TEMP_AREA_Y = 2;
		
		/// <summary>
		/// Four slots each; Init puts Int32.MaxValue in effect_ and effectWait_, 0 in effectValue_
		/// and -1 in effectFrame_ for every slot.
		/// </summary>
		public int[] effect_ = new int[4];					// effectの始点座標
		public int[] effectValue_ = new int[4];				// 効果量 （お金ゲージの倍率とかこの変数使う） //& 0xff 0~255
		public int[] effectFrame_ = new int[4];				// 効果の経過フレーム
		public int[] effectWait_ = new int[4];				// eff0_val_maxにのって、エフェクトが重なって表示されるのを防ぐ		
		public Vector effectBurst_ = new Vector();			// 弾ける演出
		public bool kyorokyoro_ = true;						// きょろきょろしているかどうか

		public const int EFFECT_USE_MONEY = 0;                  // 表示例 「$」の時はお金を消費
		public const int EFFECT_SATISFACTION = 1;               // 満足度が下がる表示

		public const int EFFECT_USE_MONEY_FRAME = 20;           // エフェクトの持続フレーム数
		public const int EFFECT_SATISFACTION_FRAME = 50;        // エフェクトの持続フレーム数

		public static readonly int[] EFFECT_FRAME = new int[]{ 20, 1 };

		public int effTime_;                                // 点滅させる時間
		public int effVal_;                                 // 点滅具合フレーム
		public int effKind_;                                // エフェクトの時に点滅させる種類

		public bool firstFlag_;								// 登場したことがあるかどうか　インタビュー結果表示のときに使ってます。

		public int healEffectFrame_;						// なかよくなった演出フレーム
		public int showDigGauge_;							// 採掘エネルギーを見せるフレーム

		internal List<Node> queue = new List<Node>();
		/// <summary>
		/// Sized by DIRECT.Length (4), one slot per direction row of DIRECT.
		/// </summary>
		private Node[] toNodes = new Node[DIRECT.Length];
		public int[] thinkOrder_ = new int[7];
		public int[] digAnimFrame_ = new int[]{ 3, 3, 3, 3, 2, 2, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
		public int[] digAnimHeadOffX_ = new int[]{ 0, -1, 2, 2 };
		public int[] tUpStaList_ = new int[4];

		/// <summary>
		/// Static, so one 60 by 60 grid is shared by all Humans.
		/// </summary>
		public static Node[][] routeMap_ = JTool.MakeArray<Node[][]>( 60, 60 );
		/// <summary>
		/// Each row is an (x, y) step in the order of DIRECTION_UP, RIGHT, DOWN, LEFT; for example,
		/// index 1 gives (1, 0), one cell to the right.
		/// </summary>
		public static int[][] DIRECT = new int[][]{ new int[]{ 0, -1 }, new int[]{ 1, 0 }, new int[]{ 0, 1 }, new int[]{ -1, 0 } };
		public static int entrance_x = 9;
		public static int entrance_y = 55;
		public static int exit_x = 11;
		public static int exit_y = 52;

		/// <summary>
		/// Init runs before SetProductId, and Init does not touch productId_, so each new Human
		/// gets the next counter value while a later call to Init keeps the one it already has.
		/// </summary>
		public Human()
		{
			Init();
			SetProductId();
		}

		/// <summary>
		/// Puts the instance back into its starting state before a character is assigned;
		/// SetCharacter is expected afterwards, because Init leaves chara_ null and body_ and head_
		/// at -1.
		/// </summary>
		public void Init()
		{
			// apdat_ is static, so only the first Init of any instance fetches it.
			if( apdat_ == null )
			{
				apdat_ = AppData.GetInstance();
			}

			onceCostInvalid_ = false;

			x_ = 0;
			y_ = 0;
			z_ = 0;
			vx_ = 0;
			vy_ = 0;
			vz_ = 0;
			chara_ = null;
			frame_ = -1;
			// Starting in STATE_MOVE makes Draw use its move branch until something else sets the
			// state.
			state_ = STATE_MOVE;
			body_ = -1;
			head_ = -1;
			hand_ = -1;
			flagClerk_ = false;
			// Every effect slot is reset, so no effect from earlier use is still running after
			// Init.
			for( int i = 0; i < effect_.Length; i++ )
			{
				effect_[i] = Int32.MaxValue;
				effectValue_[i] = 0;
				effectFrame_[i] = -1;
				effectWait_[i] = Int32.MaxValue;
			}
				
			InitFukidashi();
			defaultMoney_ = 0;
			firstComeInShop_ = false;
			exist_ = false;
			sales_ = 0;
			live_ = false;
			direction_ = DIRECTION_RIGHT;
			item_boost_make = 0;
            item_boost_speed = 0;
			item_boost_charge = 0;
			
			friendId_ = -1;
			limitDepth_ = 0;
			showDigGauge_ = 0;

			InitGoal();

			jumpNow_ = false;
			comeAmountLimit_ = 1;
			deleteFlag_ = false;
			routeSearch_ = true;

			beforeX_ = 0;
			beforeY_ = 0;
			interest_ = 100;

			// The stay bonus is added on top of the base 100; for example, a bonus of 20 gives
			// interest_ 120, which Draw shows when drawInterestFlag_ is set.
			interest_ += GameForm.GetBlockBonusStay();	// コメットストーン効果

			returnHome_ = false;
			targetChip_ = null;

			noActFrame_ = 0;
			noActAttemptCount_ = 0;

			InitHaveBlock();

			likeAnimalProductId_ = -1;
			animalInteractAmount_ = 0;			
			interactFrame_ = 0;

			getItemKind_ = -1;
			likeAnimal_ = null;

			ignoreHeight_ = false;
			// An empty array rather than null, so code that reads its Length sees 0.
			block_rare_ = new Int32[0];               // 最後まで持っていたブロックの種類を覚えとく
			nowZ_ = 0;
			afterZ_ = 0;

			useChipFrame_ = 0;
			nowUpExp_ = -1;
			nowUpExpKind_ = 0;
			nowUpExpTime_ = 0;
			nowUpExpRest_ = 0;

			nowEventProductId_ = -1;
			nowEventAttendId_ = -1;
			
			// Clears the per-kind flags in place; the array length is Chip.KIND_CHIP_ALL.
			for( int i = 0; i < useChip_.Length; i++ ){
				useChip_[i] = false;
			}

			entered_ = false;

			digTime_ = 0;
			resetPermitMapCount_ = 0;
			useChipOrder_ = 0;

			InitUseChipEndMove();

			InitPermitMap();

			nowFishingSuccess_ = false;
			rideVehicle_ = null;

			needChipLvComp_ = 0;

			rideOnFrame_ = 0;
			rideStopFrame_ = 0;

			staSport_ = 0;
			staIQ_ = 0;
			staSense_ = 0;
			staCharm_ = 0;

			preVoteNum_ = -1;

			firstFlag_ = false;
			haveItemAmount_ = 0;

			band_ = false;
			for( int i = 0; i < getReward_.Length; i++ ){
				getReward_[i] = false;
			}
			lv_ = 0;

			sleepTime_ = 0;
			myHomeProductId_ = -1;

            invalidAct_ = 0;
			lookFrame_ = 0;

			reservGoHome_ = 0;
			beforeUseChip_ = false;
			beforeUseChipX_ = -1;
			beforeUseChipY_ = -1;

			challengeActioned_ = false;
		}

		/// <summary>
		/// Takes the current shared counter value and advances the counter by one modulo
		/// int.MaxValue. For example, a counter of 5 gives productId_ 5 and leaves 6; a counter of
		/// int.MaxValue - 1 gives that value and wraps the counter to 0 without overflowing.
		/// </summary>
		public void SetProductId()
		{
			productId_ = form.GameForm.totalHumanProductId_;
			form.GameForm.totalHumanProductId_ = ( form.GameForm.totalHumanProductId_ + 1 ) % int.MaxValue;
		}

		/// <summary>
		/// Returns true for every instance, whatever state_ holds.
		/// </summary>
		public bool Visible()
		{
			return true;
		}

		/// <summary>
		/// Draws preVoteNum_ near the character; for example, x_ 100.7 and y_ 50.2 truncate to 100
		/// and 50, so the number is drawn at (110, 24), because the offsets sum to +10 and -26.
		/// </summary>
		public void DrawConcVoteNumber( Graphics g )
		{
			if( preVoteNum_ == -1 )
				return;
			
			int dx = (int)x_;
			int dy = (int)y_;
			
			apdat_.resCom_.DrawSeb( g, (float)( dx - 7 + 17), (float)( dy - 30 + 4 ), 233, preVoteNum_ );
		}
		
		public void Draw(Graphics g)
		{
			Draw( g, (int)x_, (int)y_ );
		}
		
		/// <summary>
		/// Forwards with frame 0 and drawItemInfo false.
		/// </summary>
		public void Draw(Graphics g,int x, int y){
			Draw( g, x, y, 0, false );
		}
		
		/// <summary>
		/// Draws in layers: the fire effect first so it sits under the body, then the body and head
		/// chosen by state_ at (x+14, y+4), then the experience and heal overlays at the unshifted
		/// position, and the interest number last.
		/// </summary>
		public void Draw(Graphics g,int x, int y, int frame, bool drawItemInfo)
		{
			int dx = x + 7 + 7;
			int dy = y + 4;

            // The fire animation advances every 3 frames, so frame_ 10 gives step 3.
            if ( fireNowYellow_)
			{
				DrawFire( g, x - 9, y - 30, frame_/3, 0 );
			}else if( fireNowRed_){
				DrawFire( g, x - 9, y - 30, frame_/3, 6 );
			}else if( fireNowRainbow_){
				DrawFire( g, x - 9, y - 30, frame_/3, 9 );
			}
			
			// A failing per-state draw, such as an index outside an image table, is logged here,
			// and the overlays after the catch are still drawn.
			try
			{
				// Nothing is drawn for the body, but the overlays below still are.
				if( state_ == STATE_INVISIBLE )
				{
					// 何もしない
				
				}else if( state_ == STATE_INTERACT )
				{
					// Always drawn facing right, whatever direction_ holds.
					DrawInteract( g, dx, dy, body_, head_, hand_, DIRECTION_RIGHT, type_, frame_, 8 );

				}else if( state_ == STATE_FISHING)
				{
					// The fishing poses use fishDir_ in place of direction_.
					DrawFishing( g, dx, dy, body_, head_, hand_, fishDir_, type_, frame_ , 8 );
					
				}else if( state_ == STATE_FISHING_CHALLENGE )
				{
					// A timing of 2 against 8 for the other fishing poses makes this animation
					// step four times as fast.
					DrawFishingChallenge( g, dx, dy, body_, head_, hand_, fishDir_, type_, frame_ , 2 );

				}else if( state_ == STATE_FISHING_WAIT ){
					DrawFishingWait( g, dx, dy, body_, head_, hand_, fishDir_, type_, frame_ , 8 );
					
				}else if( state_ == STATE_KICK )
				{
					DrawKick( g, dx, dy, body_, head_, hand_, direction_, type_, frame_, 4 );
				}
				else if( state_ == STATE_SLEEP )
				{
					// 寝る待機

				}
				// 待ち状態
				else if( state_ == STATE_WAIT )
				{
					// Timing 16 makes the wait animation step every 16 frames.
					DrawWait( g, dx, dy, body_, head_, hand_, direction_, type_, frame_, 16 );
				}
				else if( state_ == STATE_WAITONLY )
				{
					DrawWaitOnly( g, dx, dy, body_, head_, hand_, direction_, type_, frame_, 16 );
				}
				else if( state_ == STATE_MOVE )
				{
					// With a vehicle and a first script entry that is not SCR_RIDE_VEHICLE,
					// DrawVehicle is used unless NowUseChip() is true; with a vehicle and that
					// entry, DrawVehicleRideNormal; with no vehicle but getItemKind_ not -1, the
					// carrying pose; otherwise a plain walk.
					if( rideVehicle_ != null && script_[0][0] != SCR_RIDE_VEHICLE )
					{
						if( NowUseChip() == true )
						{
							DrawMove( g, dx, dy, body_, head_, hand_, direction_, type_, frame_, 4 );
						}
						else
						{
							DrawVehicle( g, dx, dy, body_, head_, hand_, direction_, type_, frame_, 1 );
						}
					}
					else if( rideVehicle_ != null)
					{
						DrawVehicleRideNormal( g, dx, dy, body_, head_, hand_, direction_, type_, frame_, 1 );
					}
					else if( getItemKind_ != -1 )
					{
						DrawHaveMove( g, dx, dy, body_, head_, hand_, direction_, type_, frame_, 4 );
					}
					else
					{
						DrawMove( g, dx, dy, body_, head_, hand_, direction_, type_, frame_, 4 );
					}
				}
				else if( state_ == STATE_MOVE_FAST )
				{
					// Timing 3 against 4 for normal walking steps the animation faster.
					DrawMove( g, dx, dy, body_, head_, hand_, direction_, type_, frame_, 3 );
				}
				else if( state_ == STATE_SIT )
				{
					// 撫でる
				}
				else if( state_ == STATE_SIT_GROUND )
				{
					// Frame 0 is passed here, so the walk cycle stays still; DrawMove makes this
					// pose bob from frame_ instead.
					DrawMove( g, dx, dy, body_, head_, hand_, direction_, type_, 0, 4 );
				}
				else if( state_ == STATE_WATER_FEED )
				{
					DrawWaterFeed( g, dx, dy, body_, head_, hand_, direction_, type_, 0, 4 );
				}
				else if( state_ == STATE_JUMP )
				{
					DrawJump( g, dx, dy, body_, head_, hand_, direction_, type_, 0, 4 );
				}
				else if( state_ == STATE_JUMPMISS )
				{
					DrawJumpMiss( g, dx, dy, body_, head_, hand_, direction_, type_, 0, 4 );
				}
				else if( state_ == STATE_GETITEM )
				{
					DrawGetItem( g, dx, dy, body_, head_, hand_, direction_, type_, frame_, 4 );
				}
				else if( state_ == STATE_HAVEMOVE )
				{
					DrawHaveMove( g, dx, dy, body_, head_, hand_, direction_, type_, frame_, 4 );
				}
				else if( state_ == STATE_TAKE )
				{
					DrawTake( g, dx, dy, body_, head_, hand_, direction_, type_, frame_, 4 );
				}
				else if( state_ == STATE_DIG )
				{
					DrawDig( g, dx, dy, body_, head_, hand_, direction_, type_, frame_, 4 );
				}
				else if( state_ == STATE_USE_CHIP )
				{
					DrawUseChip( g, dx, dy, body_, head_, hand_, direction_, type_, frame_, 4 );
				}
				else if( state_ == STATE_JOURO)
				{
					DrawJouro( g, dx, dy, body_, head_, hand_, direction_, type_, frame_, 4 );
				}
				else if( state_ == STATE_EGG)
				{
					DrawEgg( g, dx, dy, body_, head_, hand_, direction_, type_, frame_, 4 );
				}
				else if (state_ == STATE_NAWATOBI)
				{
					DrawNawatobi ( g, dx, dy, body_, head_, hand_, direction_, type_, frame_, 4);
				}
				else if (state_ == STATE_CAMERA)
				{
					DrawCamera (g, dx, dy, body_, head_, hand_, direction_, type_, frame_, 4);
				}
				else if (state_ == STATE_SHABON)
				{
					DrawShabon (g, dx, dy, body_, head_, hand_, direction_, type_, frame_, 4);
				}
				else if (state_ == STATE_RAZIKON)
				{
					DrawRazikon (g, dx, dy, body_, head_, hand_, direction_, type_, frame_, 4);
				}
				else if( state_ == STATE_HANABI)
				{
					DrawHanabi (g, dx, dy, body_, head_, hand_, direction_, type_, frame_, 4);
				}
				else if (state_ == STATE_TAIKYOKU)
				{
					DrawTaikyokuken(g, dx, dy, body_, head_, hand_, direction_, type_, frame_, 4);
				}
				else
				{
					DrawMove( g, dx, dy, body_, head_, hand_, direction_, type_, frame_, 4 );
				}
			}
			catch( System.Exception e )
			{
				Log.Info( e );
			}
			
			// Overlays are drawn 30 pixels above the base y, outside the try, so they appear even
			// when the body drawing failed.
			DrawExpVarios( g, x, y - 30 );
			DrawHealEffect( g, x, y );

			if( form.GameForm.drawInterestFlag_ == true )
			{
				apdat_.DrawNumImage( g, 16, interest_, x + 8, y - 20 );
			}
		}
			
		/// <summary>
		/// A null argument is logged and ignored, leaving every field as it was. Otherwise it
		/// copies the profile and marks the instance as a customer and not a clerk. The reward
		/// arrays are reference types, so they are shared with chara rather than copied.
		/// </summary>
		public void SetCharacter(Character chara)
		{
			if( null == chara )
			{
				Log.Print("■■■■ Human.SetCharcter エラー");
				return;
			}
			
			chara_ = chara;
			name_ = chara.name_;
			jobId_ = chara.jobId_;
			flagCustomer_ = true;
			flagClerk_ = false;
			male_ = chara.male_;
			type_ = chara.type_;
			id_ = chara.id_;
			speed_ = chara.speed_;
			body_ = chara_.GetBody( false );
			head_ = chara_.GetHead( false );
			defaultMoney_ = chara.money_;
			worker_ = chara.worker_;
			physique_ = chara.physique_;
			speed_ = chara.speed_;
			age_ = chara.age_;
			
			likeAnimalKind_ = chara.likeAnimalKind_;
			likeChipKind_ = chara.likeChipKind_;
			
			bicycle_ = chara.bicycle_;
			
			backTime_ = chara.backTime_;

            explain_ = chara.explain_;

			needChipLvComp_ = chara.needChipLvComp_;
			needChipLvComp_ = 0;
			
			reward_A_ = chara.reward_A_;
			reward_B_ = chara.reward_B_;
			reward_C_ = chara.reward_C_;
			
			staSport_ = chara.sta_1;
			staIQ_ = chara.sta_2;
			staSense_ = chara.sta_3;
			staCharm_ = chara.sta_4;
			firstFlag_ = chara.firstFlag_;
		}

		#region お客さん・お手伝い 名前決定
		
		/// <summary>
		/// Builds name_ from nameData_ rows, where column 1 is text, column 2 is sex and column 3
		/// is a part kind, and those columns must hold boxed ints or the casts throw. The front is
		/// either one kind-0 entry or a kind-1 entry plus a kind-2 entry; the back is either one
		/// kind-3 entry or a kind-4 entry plus a kind-5 entry. Precondition: each group the chosen
		/// pattern picks from must keep at least one entry after filtering.
		/// </summary>
		public void DecideName()
		{
			string nS = String.Empty;
            string nP = String.Empty;
			
			java.util.Vector<System.Object[]> a = new java.util.Vector<System.Object[]>();
			java.util.Vector<System.Object[]> pre = new java.util.Vector<System.Object[]>();
			java.util.Vector<System.Object[]> suf = new java.util.Vector<System.Object[]>();
			
			// Vectorに変換
			for( int i = 0; i < GameForm.nameData_.Size(); i++ )
			{
				a.AddElement( GameForm.nameData_.ElementAt( i ) );
			}
		
			// 候補から性別で外す
			for( int i = a.Size() - 1; i >= 0; i-- )
			{
				int sex = (int)a.ElementAt( i )[ 2 ];
				if( male_ == true && sex == 1 )
				{
					a.RemoveElementAt( i );
				}
				else if( !male_ && sex == 0 )
				{
					a.RemoveElementAt( i );
				}
			}
			
			// type 0 picks a single front part and type 1 a two-part front; prefSuf 2 picks a
			// single back part and 3 a two-part back.
			int type = AppData.Random(2);				// テキトーに名前の候補を決める。名詞か、接頭語+名詞か、名詞+接尾語か
			int prefSuf = AppData.Random(2) + 2;
			
			// プレフィックスとサフィックスを外に出す
			for( int i = a.Size() - 1; i >= 0; i-- )
			{
				int p = (int)a.ElementAt( i )[3];
				
				if( type == 0 && ( p == 1 || p == 2 ) ){
					a.RemoveElementAt( i );
				}else if( type == 1 && p == 0){
					a.RemoveElementAt( i );
				}
			}
			
			// With prefSuf 2 kinds 4 and 5 go, leaving kind 3 for the back; with prefSuf 3 kind 3
			// goes.
			for( int i = a.Size() - 1; i >= 0; i-- )
			{
				int p = (int)a.ElementAt( i )[3];
				
				if( prefSuf == 2 && ( p == 4 || p == 5 ) ){
					a.RemoveElementAt( i );
				}else if( prefSuf == 3 && p == 3){
					a.RemoveElementAt( i );
				}
			}
			
			// prefixかsuffixかをそれぞれ保持
			for( int j = a.Size() - 1; j >= 0; j-- )
			{
				int kind = (int)a.ElementAt( j )[3];
				
				if( kind >= 3 ){
					suf.AddElement( a.ElementAt( j ) );
				}else{
					pre.AddElement( a.ElementAt( j ) );
				}
			}
			
			java.util.Vector<System.Object[]> pre1 = new java.util.Vector<System.Object[]>();
			java.util.Vector<System.Object[]> pre2 = new java.util.Vector<System.Object[]>();
			
			if( type == 0 )
			{
				int na = pre.Size();
				int nn = AppData.Random( na );
				nP = LT((String)pre.ElementAt( nn )[1]);
			}
			else if( type == 1 )
			{
				// Splits the two-part front candidates by kind so one entry from each kind is
				// appended, kind 1 first.
				for( int m = 0; m < pre.Size(); m++ )
				{
					int n2 = (int)pre.ElementAt( m )[3];
					
					if( n2 == 1 ){
						pre1.AddElement( pre.ElementAt( m ) );
					}else if( n2 == 2 ){
						pre2.AddElement( pre.ElementAt( m ) );
					}
				}
				
				int na1 = pre1.Size();
				int na2 = pre2.Size();
				int nn1 = AppData.Random( na1 );
				int nn2 = AppData.Random( na2 );
				
				nP += LT((String)pre1.ElementAt( nn1 )[1]);
				nP += LT((String)pre2.ElementAt( nn2 )[1]);
			}
			
			java.util.Vector<System.Object[]> suf1 = new java.util.Vector<System.Object[]>();
			java.util.Vector<System.Object[]> suf2 = new java.util.Vector<System.Object[]>();
			
			if( prefSuf == 2 )
			{
				int nb = suf.Size();
				int nb2 = AppData.Random( nb );
				nS = LT((String)suf.ElementAt( nb2 )[1]);
			}
			else if( prefSuf == 3 )
			{
				// Same split for the back: one kind-4 entry, then one kind-5 entry.
				for( int s = 0; s < suf.Size(); s++ )
				{
					int k1 = (int)suf.ElementAt( s )[3];
					
					if( k1 == 4 ){
						suf1.AddElement( suf.ElementAt( s ) );
					}else if( k1 == 5){
						suf2.AddElement( suf.ElementAt( s ) );
					}
				}
				
				int a1 = suf1.Size();
				int a2 = suf2.Size();
				
				int n2 = AppData.Random( a1 );
				int n3 = AppData.Random( a2 );
				
				nS += LT((String)suf1.ElementAt( n2 )[1]);
				nS += LT((String)suf2.ElementAt( n3 )[1]);
			}
			
			// For example, type 1 with prefSuf 2 gives the kind-1 text, then kind-2, then kind-3.
			name_ = nP + nS;
		}
		
		#endregion

		#region チップを使っているとき
		
		/// <summary>
		/// Draws nothing without a target chip; the body sprite comes from
		/// targetChip_.GetUseSeb(useChipOrder_) and is drawn by DrawSebHuman together with the head
		/// and physique_.
		/// </summary>
		public void DrawUseChip( Graphics g, int x, int y, int img_body, int img_head, int seb_hand,
			int direction, int type, int frame, int timing )
		{
			if( targetChip_ == null )
			{
				return;
			}

			int seb_body = 0;

			int useChip_ = 0;
			
			seb_body = targetChip_.GetUseSeb( useChipOrder_ );
			useChip_ = targetChip_.GetUseSeb( useChipOrder_ );

			int add_y = 0;
			int add_seb_head = -9;

			int add_x = 0;



			// The frame wraps to the sprite's own length; for example, frame 25 with 8 frames
			// gives 1. This runs before the try, so a failure here reaches the catch in Draw
			// instead.
			int drawFrame = frame % apdat_.resBody_.seb[ seb_body ].GetMaxFrame() ;
			try
			{
				apdat_.DrawSebHuman( g, x, y, apdat_.resBody_.seb[ seb_body ], apdat_.resBody_.img[ img_body ], drawFrame, 
					apdat_.resBody_, img_head, physique_ );
			}catch( System.Exception )
			{
				// Logs the indexes and position so a bad sprite or image index can be traced.
				Log.Print( "DrawUseChip エラー :  seb_body : " + seb_body + " img_body : " + img_body + 
					" x:" + x + " y" + y + 
					" img_head : " + img_head + " drawFrame : " + drawFrame );
			}
		}
		
		#endregion
		
		#region 通常移動中
		/// <summary>
		/// Body sprite from SEB_BODY_MOVE and head sprite from SEB_HEAD_SIT, both by direction. The
		/// body cycles through 4 frames every timing frames and the head bobs one pixel on
		/// alternate steps; for example, frame 13 with timing 4 gives step 3, so body frame 3 and
		/// the head one pixel lower.
		/// </summary>
		public void DrawMove( Graphics g, int x, int y, int img_body, int img_head, int seb_hand,
			int direction, int type, int frame, int timing )
		{
			int seb_body = Character.SEB_BODY_MOVE[ direction ];
			int seb_head = Character.SEB_HEAD_SIT[ direction ];
			
			int add_x = 0;
			int add_y = -9;
			int add_seb_head = 0;
			
			// Creates an empty Chip when none is set, so targetChip_ is not null afterwards. The
			// head sits higher than the default -9 offset would put it and bobs every 30 frames of
			// frame_: frame_ 45 gives 1, frame_ 61 gives 0.
			if( state_ == STATE_SIT_GROUND )
			{
				if( targetChip_ == null )
					targetChip_ = new Chip();
				
				seb_body = 38;
				add_y = -4;
				add_y += ( frame_/30 % 2 );
				
			}

			// The elder offsets apply only in move, wait and sit-ground states and follow the
			// direction_ field, not the direction parameter.
			if( GetPhysique() == PHYSIQUE_ELDER )
			{
				if( state_ == STATE_MOVE || state_ == STATE_WAIT || state_ == STATE_SIT_GROUND )
				{
						
					if( direction_ == DIRECTION_DOWN )
					{
						add_x += 1;
						add_y += 1;
					}
					else if( direction_ == DIRECTION_LEFT )
					{
						add_x -= 1;
						add_y += 1;
					}
					else if( direction_ == DIRECTION_UP )
					{
						add_x -= 1;
					}
					else if( direction_ == DIRECTION_RIGHT )
					{
						add_x += 1;
					}
				}
			}
			else if( physique_ == PHYSIQUE_CHILD )
			{
				add_y += 1;
			}
			
			// 横にする
			if( state_ == STATE_SIT_GROUND )
			{							
				if( direction == DIRECTION_LEFT  )
				{
					apdat_.resBody_.DrawSeb( g, x, y, 44, 1 );
				}
				
				if( direction == DIRECTION_DOWN )
				{
					apdat_.resBody_.DrawSeb( g, x, y, 44, 0 );
				}
			}

			// Body before head, so the head is drawn over it.
			apdat_.DrawSeb( g, x, y, apdat_.resBody_.seb[ seb_body ], apdat_.resBody_.img[ img_body ], ( frame / timing ) % 4 );

			apdat_.DrawSeb( g, x + add_x, y + ( ( frame / timing ) % 2 ) + add_y + add_seb_head, apdat_.resHead_.seb[ seb_head ], apdat_.resHead_.img[ img_head ], 0 );
		}
		
		#endregion
		
		#region STATE_WAITONLY
		
		/// <summary>
		/// Body sprite from SEB_BODY_WAIT by direction, alternating between frames 0 and 1; the
		/// head sprite is taken as resHead_.seb[direction_] and moves down by the same 0 or 1 as
		/// the body frame.
		/// </summary>
		public void DrawWaitOnly( Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type,
			int frame, int timing )
		{
			int seb_body = Character.SEB_BODY_WAIT[ direction ];
			int seb_head = Character.SEB_HEAD_WAIT[ direction ];
			
			int add_x = 0;
			int add_y = 0;

			// Alternates every timing frames; with timing 16, frames 0 to 15 give 0 and 16 to 31
			// give 1.
			int add_b = ((int)frame / timing )% 2;
		
			apdat_.DrawSeb( g, x, y, apdat_.resBody_.seb[ seb_body ], apdat_.resBody_.img[ img_body ], add_b );

			int add_seb_head = 0;
			int add_seb_head_y = -9;
			int add_seb_head_x = 0;
			
			if( physique_ == PHYSIQUE_CHILD )
			{
				add_seb_head_y++;
			}
			
			// Unlike DrawMove, the elder offsets here do not depend on state_.
			if( physique_ == PHYSIQUE_ELDER )
			{
				if( direction_ == Human.DIRECTION_DOWN )
				{
					add_seb_head_x += 1;
					add_seb_head_y += 1;
				}
				else if( direction_ == Human.DIRECTION_LEFT )
				{
					add_seb_head_x -= 1;
					add_seb_head_y += 1;
				}
				else if( direction_ == Human.DIRECTION_UP )
				{
					add_seb_head_x -= 1;
				}
				else if( direction_ == Human.DIRECTION_RIGHT )
				{
					add_seb_head_x += 1;
				}
			}
			
			apdat_.DrawSeb( g, x + add_seb_head_x, y + add_seb_head_y + add_seb_head + add_b, apdat_.resHead_.seb[ direction_ ], apdat_.resHead_.img[ img_head ], 0 );
		}
		
		
		#endregion
		}

}
