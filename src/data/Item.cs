/*
 * Serves both as a master row parsed from tab-separated text and as an item on the map. A map item
 * copies its master fields from AppData.GetTargetItem(kind) through Copy, then gets its own
 * position. A dropped item bounces in Update, is added to the player's items after 30 frames,
 * shows a pickup effect, and sets deleteFlag_. The static helpers read AppData.itemData_ by kind
 * for names, rarity, sequences and drawing.
 */
using bririlin.unity.ui;
using bririlin.unity.util;
using java.lang;
using form;
using main;

namespace data
{
	// アイテム（マスターデータ、埋まっている物、落ちて拾われる物）
	public class Item : BaseData
	{
		public const int ITEM_ALL = 50;			// Item.txt の行数

		public string name_;
		public int kind_;
		public int rare_;
		public int sebId_;				// resItem_ のシーケンス
		public int par_scene_;
		public int par_charm_;
		public int par_atmos_;
		public int bright_;
		public int nature_;
		public int clean_;
		public int comfort_;
		public int fun_;
		public int sport_;
		public int p_nature_;
		public int p_water_;
		public int p_stone_;
		public int p_metal_;
		public int p_fire_;
		public int haveExp_;
		public int digEffectKind_;		// -1:効果なし
		public int digEffectVal_;
		public int image_w;
		public int image_h;

		// マップ上
		public double x_;
		public double y_;
		public double z_;
		public double vz_;
		public int limitDepth_;
		public int frame_;
		public bool drop_;				// 落ちて拾われる物
		public bool deleteFlag_;

		/// <summary>
		/// Loads first, then sets kind_ to the id just read, so a master row's kind equals its id.
		/// </summary>
		public Item(string src) {
			name_ = string.Empty;
			Load(src);
			kind_ = id_;
		}

		public Item(int kind, double x, double y, double z) {
			// Copy fills only the master fields. The position fields set below, the image size and
			// the flags keep their own values.
			AppData.GetTargetItem(kind).Copy(this);
			x_ = x;
			y_ = y;
			z_ = z;
			limitDepth_ = (int)z;
		}

		// 掘ったり釣ったりして出た物：跳ねてから拾われる
		public Item(int kind, double x, double y, double z, bool drop) : this(kind, x, y, z) {
			drop_ = drop;
			// A negative vz_ first lowers z_, which lifts the item on screen because GetQuaY grows
			// with z_.
			vz_ = -0.5;
		}

		// Column order: id, name, rare, seb, scene, charm, atmos, bright, nature, clean,
		// comfort, fun, sport, five material points (nature, water, stone, metal, fire), exp,
		// dig effect kind, dig effect value.
		public void Load(string src) {
			// Reads 21 columns in a fixed order. The name is kept as raw text, and every other
			// column must parse as an integer.
			int i = 0;
			string[] datas = StringUtil.Split(src, "\t");
			id_ = JInteger.ParseInt(datas[i++]);
			name_ = datas[i++];
			rare_ = JInteger.ParseInt(datas[i++]);
			sebId_ = JInteger.ParseInt(datas[i++]);
			par_scene_ = JInteger.ParseInt(datas[i++]);
			par_charm_ = JInteger.ParseInt(datas[i++]);
			par_atmos_ = JInteger.ParseInt(datas[i++]);
			bright_ = JInteger.ParseInt(datas[i++]);
			nature_ = JInteger.ParseInt(datas[i++]);
			clean_ = JInteger.ParseInt(datas[i++]);
			comfort_ = JInteger.ParseInt(datas[i++]);
			fun_ = JInteger.ParseInt(datas[i++]);
			sport_ = JInteger.ParseInt(datas[i++]);
			p_nature_ = JInteger.ParseInt(datas[i++]);
			p_water_ = JInteger.ParseInt(datas[i++]);
			p_stone_ = JInteger.ParseInt(datas[i++]);
			p_metal_ = JInteger.ParseInt(datas[i++]);
			p_fire_ = JInteger.ParseInt(datas[i++]);
			haveExp_ = JInteger.ParseInt(datas[i++]);
			digEffectKind_ = JInteger.ParseInt(datas[i++]);
			digEffectVal_ = JInteger.ParseInt(datas[i++]);
		}

		public void Copy(Item dst) {
			dst.id_ = id_;
			dst.kind_ = kind_;
			dst.name_ = name_;
			dst.rare_ = rare_;
			dst.sebId_ = sebId_;
			dst.par_scene_ = par_scene_;
			dst.par_charm_ = par_charm_;
			dst.par_atmos_ = par_atmos_;
			dst.bright_ = bright_;
			dst.nature_ = nature_;
			dst.clean_ = clean_;
			dst.comfort_ = comfort_;
			dst.fun_ = fun_;
			dst.sport_ = sport_;
			dst.p_nature_ = p_nature_;
			dst.p_water_ = p_water_;
			dst.p_stone_ = p_stone_;
			dst.p_metal_ = p_metal_;
			dst.p_fire_ = p_fire_;
			dst.haveExp_ = haveExp_;
			dst.digEffectKind_ = digEffectKind_;
			dst.digEffectVal_ = digEffectVal_;
		}

		// 跳ねて地面に落ち、しばらくして所持アイテムに入る
		public void Update() {
			// Items that are not dropped never move or count frames here.
			if (!drop_ || deleteFlag_) {
				return;
			}
			frame_++;
			// Gravity: starting at -0.5, vz_ reaches about 0 after 10 frames, with z_ about 2.25
			// above its start. The item falls back and lands near frame 20.
			vz_ += 0.05;
			z_ += vz_;
			// Clamps only while falling, so the upward start of the bounce is not cut off.
			if (z_ > limitDepth_ && vz_ > 0) {
				z_ = limitDepth_;
				vz_ = 0;
			}
			// Collected at frame 30, whether or not the bounce has finished.
			if (frame_ >= 30) {
				GameForm.AddHaveItem(kind_);
				apdat_.AddEffectGetItem(GetQuaX(), GetQuaY(), kind_);
				deleteFlag_ = true;
			}
		}

		public bool DeleteFlag() {
			return deleteFlag_;
		}

		/// <summary>
		/// Sets the landing depth that Update clamps to. Call it before the drop lands, or the item
		/// stops at its starting depth.
		/// </summary>
		public void SetLimitDepth(int d) {
			limitDepth_ = d;
		}

		public int GetQuaX() {
			return (int)(28f * (y_ + x_));
		}

		public int GetQuaY() {
			return (int)(14f * (y_ - x_)) + (int)(5f * z_);
		}

		public int CulcDepth() {
			return (int)((y_ - x_ + 1.0) * 14.0);
		}

		// 絵の大きさ（合成画面で使う）
		public void SetImageSize() {
			ResourceManager res = apdat_.resItem_;
			// Reads the image index from the first sprite entry of sequence sebId_ and stores that
			// image's width and height.
			int sp = res.seb[sebId_].GetSprite(0, 0)[1];
			image_w = res.img[sp].GetWidth();
			image_h = res.img[sp].GetHeight();
		}

		public string GetName() {
			return name_;
		}

		public int GetP_nature_() {
			return p_nature_;
		}

		public int GetP_water_() {
			return p_water_;
		}

		public int GetP_stone_() {
			return p_stone_;
		}

		public int GetP_metal_() {
			return p_metal_;
		}

		public int GetP_fire_() {
			return p_fire_;
		}

		public void Draw(Graphics g, int x, int y) {
			DrawDirect(g, x, y, kind_);
		}

		public static string GetName(int kind) {
			return AppData.itemData_[kind].name_;
		}

		public static int GetRareFromKind(int kind) {
			return AppData.itemData_[kind].rare_;
		}

		public static int GetSebFromKind(int kind) {
			return AppData.itemData_[kind].sebId_;
		}

		// 21 は毎フレーム 49 に移されるので一覧に出さない（GameForm.Init.cs）
		public static bool CheckIgnoreItem(int kind) {
			return kind == 21;
		}

		public static void DrawDirect(Graphics g, int x, int y, int kind) {
			apdat_.resItem_.DrawSeb(g, (float)x, (float)y, GetSebFromKind(kind), 0);
		}

		// (x, y) を中心に w x h で切り抜いて描く
		public static void DrawDirectClipping(Graphics g, int x, int y, int kind, int w, int h) {
			// The clip box is centred on (x, y). For x 100, y 50, w 20, h 10 the box is (90, 45,
			// 20, 10). The clip is cleared afterwards, so later drawing is not cut.
			g.SetClip((float)(x - w / 2), (float)(y - h / 2), (float)w, (float)h);
			DrawDirect(g, x, y, kind);
			g.ClearClip();
		}

		public static void DrawDirectScaledTransImage(Graphics g, int x, int y, int kind, float scale, int trans) {
			apdat_.DrawScaledTransItemImage(g, x, y, scale, trans, kind);
		}
	}
}
