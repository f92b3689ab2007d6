/*
 * Turns one tab-separated customer master row into public fields. The constructor runs Load, which
 * reads the columns strictly in order through a running index, so adding or reordering a column
 * shifts every later field. The static tables map each body action to four sprite sequences, one
 * per facing 0..3. The head tables use the facing number itself as the sequence.
 */
using bririlin.unity.util;
using java.lang;

namespace data
{
	// お客さんのマスターデータ
	public class Character : BaseData
	{
		public const int CHARA_ALL = 97;		// Character.txt の行数

		// 体の絵（resBody_ のシーケンス、向き 0..3 ごと）
		public static int[] SEB_BODY_WAIT = { 0, 1, 2, 3 };
		public static int[] SEB_BODY_MOVE = { 4, 5, 6, 7 };
		public static int[] SEB_BODY_KICK = { 8, 9, 10, 11 };
		public static int[] SEB_BODY_INTERACT = { 12, 13, 14, 15 };
		public static int[] SEB_BODY_FISHING = { 16, 17, 18, 19 };
		public static int[] SEB_BODY_HANABI = { 20, 21, 22, 23 };
		public static int[] SEB_BODY_TAIKYOKU = { 24, 25, 26, 27 };
		public static int[] SEB_BODY_RIDE_NORMAL = { 28, 29, 30, 31 };
		public static int[] SEB_BODY_BICYCLE = { 32, 33, 34, 35 };
		public static int[] SEB_BODY_BOARD = { 36, 37, 38, 39 };
		public static int[] SEB_BODY_RIDE_STAND = { 40, 41, 42, 43 };
		public static int[] SEB_BODY_SANRINSYA = { 44, 45, 46, 47 };
		public static int[] SEB_BODY_KICK_BOARD = { 48, 49, 50, 51 };
		public static int[] SEB_BODY_BALLOON = { 52, 53, 54, 55 };
		public static int[] SEB_BODY_DANBORU = { 56, 57, 58, 59 };
		public static int[] SEB_BODY_DIG = { 60, 61, 62, 63 };
		public static int[] SEB_BODY_GETITEM = { 64, 65, 66, 67 };
		public static int[] SEB_BODY_JOURO = { 68, 69, 70, 71 };
		public static int[] SEB_BODY_EGG = { 72, 73, 74, 75 };
		public static int[] SEB_BODY_NAWATOBI = { 76, 77, 78, 79 };
		public static int[] SEB_BODY_CAMERA = { 80, 81, 82, 83 };
		public static int[] SEB_BODY_SHABON = { 84, 85, 86, 87 };
		public static int[] SEB_BODY_RAZIKON = { 88, 89, 90, 91 };
		public static int[] SEB_BODY_HAVEMOVE = { 92, 93, 94, 95 };
		// 頭の絵（resHead_ のシーケンスは向きの番号）
		public static int[] SEB_HEAD_WAIT = { 0, 1, 2, 3 };
		public static int[] SEB_HEAD_MOVE = { 0, 1, 2, 3 };
		public static int[] SEB_HEAD_SIT = { 0, 1, 2, 3 };

		public string name_;
		public int jobId_;
		public bool male_;
		public int type_;
		public double speed_;
		public int body_;			// resBody_ の画像
		public int head_;			// resHead_ の画像
		public int money_;
		public bool worker_;
		public int physique_;
		public int age_;
		public int likeAnimalKind_;
		public int likeChipKind_;
		public bool bicycle_;
		public int backTime_;
		public int needChipLvComp_;
		/// <summary>
		/// Load overwrites both slots of every reward array, so the zero defaults only exist before
		/// Load runs.
		/// </summary>
		public int[] reward_A_ = new int[2];	// [0] 報酬の種類（-1:なし） [1] 値
		public int[] reward_B_ = new int[2];
		public int[] reward_C_ = new int[2];
		public int sta_1;			// スポーツ
		public int sta_2;			// 知性
		public int sta_3;			// センス
		public int sta_4;			// カリスマ
		public string explain_;
		public bool firstFlag_;		// 登場したことがあるか

		/// <summary>
		/// Both strings start empty, so they are not null if Load throws before reaching their
		/// columns.
		/// </summary>
		public Character(string src) {
			name_ = string.Empty;
			explain_ = string.Empty;
			Load(src);
		}

		// Column order: id, name, job, male, type, speed, body, head, money, worker, physique,
		// age, like animal, like chip, bicycle, back time, need chip lv, reward A/B/C (kind,
		// value each), four stats, explanation, first comer.
		public void Load(string src) {
			// i is a cursor that each field advances by exactly one column, for 29 columns in all.
			// A shorter row fails at its first missing column, and extra columns are ignored.
			int i = 0;
			string[] datas = StringUtil.Split(src, "\t");
			id_ = JInteger.ParseInt(datas[i++]);
			name_ = datas[i++];
			jobId_ = JInteger.ParseInt(datas[i++]);
			// Flag columns are parsed as integers, and any nonzero value becomes true.
			male_ = JInteger.ParseInt(datas[i++]) != 0;
			type_ = JInteger.ParseInt(datas[i++]);
			// speed_ is a double, but it receives a parsed integer, so the row can only supply
			// whole-number speeds.
			speed_ = JInteger.ParseInt(datas[i++]);
			body_ = JInteger.ParseInt(datas[i++]);
			head_ = JInteger.ParseInt(datas[i++]);
			money_ = JInteger.ParseInt(datas[i++]);
			worker_ = JInteger.ParseInt(datas[i++]) != 0;
			physique_ = JInteger.ParseInt(datas[i++]);
			age_ = JInteger.ParseInt(datas[i++]);
			likeAnimalKind_ = JInteger.ParseInt(datas[i++]);
			likeChipKind_ = JInteger.ParseInt(datas[i++]);
			bicycle_ = JInteger.ParseInt(datas[i++]) != 0;
			backTime_ = JInteger.ParseInt(datas[i++]);
			needChipLvComp_ = JInteger.ParseInt(datas[i++]);
			reward_A_[0] = JInteger.ParseInt(datas[i++]);
			reward_A_[1] = JInteger.ParseInt(datas[i++]);
			reward_B_[0] = JInteger.ParseInt(datas[i++]);
			reward_B_[1] = JInteger.ParseInt(datas[i++]);
			reward_C_[0] = JInteger.ParseInt(datas[i++]);
			reward_C_[1] = JInteger.ParseInt(datas[i++]);
			sta_1 = JInteger.ParseInt(datas[i++]);
			sta_2 = JInteger.ParseInt(datas[i++]);
			sta_3 = JInteger.ParseInt(datas[i++]);
			sta_4 = JInteger.ParseInt(datas[i++]);
			explain_ = datas[i++];
			firstFlag_ = JInteger.ParseInt(datas[i++]) != 0;
		}

		// Every caller passes false; the row holds one body and one head image.
		public int GetBody(bool alt) {
			// alt does not affect the result; both getters return the loaded image numbers
			// unchanged.
			return body_;
		}

		public int GetHead(bool alt) {
			return head_;
		}
	}
}
