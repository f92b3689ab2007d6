/*
 * Animal serves both as a master row loaded from text and as an individual placed on the 60×60
 * map. Load fills the master columns. The placing constructors and Deserialize copy a master
 * chosen by kind through AppData.GetTargetAnimal, then set position, product id and state. Update
 * advances the animation frame, pins z_ to limitDepth_, refreshes the fish water flag and flags
 * animals outside the map. GetQuaX, GetQuaY and CulcDepth turn map coordinates into isometric
 * screen offsets and a draw order. The save stream keeps only the kind and per-animal state, and
 * replays love_ through AddLove to rebuild lv_.
 */
using bririlin.unity.ui;
using bririlin.unity.util;
using java.io;
using java.lang;
using form;
using main;

namespace data
{
	// 動物（マスターデータとマップ上の個体）
	public class Animal : BaseData
	{
		public const int KIND_ALL = 32;			// Animal.txt の行数

		// type_ の種類
		public const int TYPE_SUMMON = 0;		// エリアに呼ぶ動物
		public const int TYPE_BIRD = 1;
		public const int TYPE_FISH = 2;
		public const int TYPE_DOG = 3;
		public const int TYPE_CAT = 4;
		public const int TYPE_DUCK = 5;
		public const int TYPE_TONBO = 6;
		public const int TYPE_TYOUTYO = 7;

		public string name_;
		public int kind_;
		public int type_;
		public int rare_;
		/// <summary>
		/// Draw adds dir_ to this id, so the sprites for one animal's directions must be
		/// consecutive, starting at sebId_.
		/// </summary>
		public int sebId_;				// 向き0の絵（向きごとに+1）
		public int imgId_;
		public bool interactOk_;		// お客さんが撫でられる
		public bool summonOK_;
		public int summonCost_;
		public int summonCategory_;
		public int entranceFee_;
		public int paramBright_;
		public int paramNature_;
		public int paramClean_;
		public int paramComfort_;
		public int paramFun_;
		public int paramSport_;
		public int paramHeal_;
		public int paramCharm_;
		public int paramCharisma_;
		public int needWaterQua_;		// 魚が出る水質（-1:魚でない）
		public int needLvSport_;		// 釣るのに要るスポーツ能力
		public int fishGetItem_;		// 釣れたときのアイテム
		public int fishExp_;
		public bool notUse_;			// 図鑑に数えない

		// マップ上の個体
		public int productId_;
		public double x_;
		public double y_;
		public double z_;
		public int limitDepth_;
		public int dir_;
		public int state_;
		public int frame_;
		public bool exist_;
		public bool reserved_;			// お客さんが向かっている
		public int birthFrame_;
		public bool nothingWater_;
		public int areaProductId_;
		public int love_;
		public int lv_;
		public bool deleteFlag_;

		public Animal() {
			Init();
		}

		public Animal(string src) {
			Init();
			Load(src);
		}

		// 場所を決めずに呼ぶ動物（制限エリア内のどこか）
		public Animal(int kind) : this(kind, AppData.Random(GameForm.RESTRICT_AREA_X), GameForm.RESTRICT_AREA_Y + AppData.Random(60 - GameForm.RESTRICT_AREA_Y), 0, null) {
			// The chained constructor ran with z 0. Here z_ and limitDepth_ are replaced by the
			// ground depth of the random cell, whose x lies in [0, RESTRICT_AREA_X) and whose y
			// lies in [RESTRICT_AREA_Y, 60).
			z_ = GameForm.depthMap_[(int)x_][(int)y_];
			limitDepth_ = (int)z_;
		}

		public Animal(int kind, double x, double y, int z, Chip chip) {
			Init();
			// Copy overwrites the id_, kind_ and name_ that Init set, so the master for kind must
			// already be loaded before any animal is placed.
			AppData.GetTargetAnimal(kind).Copy(this);
			x_ = x;
			y_ = y;
			z_ = z;
			limitDepth_ = z;
			exist_ = true;
			// The shared counter is post-incremented, so each placed animal takes the next product
			// id.
			productId_ = GameForm.totalAnimalProductId_++;
		}

		public void Init() {
			name_ = string.Empty;
			// -1 marks "none" for kind, product id and area. lv_ starts at 1, which is what
			// AddLove gives for love 0.
			kind_ = -1;
			productId_ = -1;
			areaProductId_ = -1;
			lv_ = 1;
		}

		// Column order: id, name, type, rare, seb, img, interactOk, summonOK, summonCost,
		// summonCategory, entranceFee, bright, nature, clean, comfort, fun, sport, heal, charm,
		// charisma, needWaterQua, needLvSport, fishGetItem, fishExp, notUse.
		public void Load(string src) {
			int i = 0;
			// A row needs at least 25 columns (11 basic fields, 9 params, then water quality,
			// sport level, fish item, fish exp and notUse); with fewer, the index throws
			// IndexOutOfRangeException.
			string[] datas = StringUtil.Split(src, "\t");
			id_ = JInteger.ParseInt(datas[i++]);
			// For a master row kind_ is set equal to id_, so the kind travels with the row when
			// Copy fills a placed animal.
			kind_ = id_;
			name_ = datas[i++];
			type_ = JInteger.ParseInt(datas[i++]);
			rare_ = JInteger.ParseInt(datas[i++]);
			sebId_ = JInteger.ParseInt(datas[i++]);
			imgId_ = JInteger.ParseInt(datas[i++]);
			// The flag columns count as true for any nonzero integer and false only for "0".
			interactOk_ = JInteger.ParseInt(datas[i++]) != 0;
			summonOK_ = JInteger.ParseInt(datas[i++]) != 0;
			summonCost_ = JInteger.ParseInt(datas[i++]);
			summonCategory_ = JInteger.ParseInt(datas[i++]);
			entranceFee_ = JInteger.ParseInt(datas[i++]);
			paramBright_ = JInteger.ParseInt(datas[i++]);
			paramNature_ = JInteger.ParseInt(datas[i++]);
			paramClean_ = JInteger.ParseInt(datas[i++]);
			paramComfort_ = JInteger.ParseInt(datas[i++]);
			paramFun_ = JInteger.ParseInt(datas[i++]);
			paramSport_ = JInteger.ParseInt(datas[i++]);
			paramHeal_ = JInteger.ParseInt(datas[i++]);
			paramCharm_ = JInteger.ParseInt(datas[i++]);
			paramCharisma_ = JInteger.ParseInt(datas[i++]);
			needWaterQua_ = JInteger.ParseInt(datas[i++]);
			needLvSport_ = JInteger.ParseInt(datas[i++]);
			fishGetItem_ = JInteger.ParseInt(datas[i++]);
			fishExp_ = JInteger.ParseInt(datas[i++]);
			notUse_ = JInteger.ParseInt(datas[i++]) != 0;
		}

		// マスターの値を dst へ（位置や状態はそのまま）
		public void Copy(Animal dst) {
			// The same Copy is used when an animal is created and when it is loaded; the loader
			// reads position and state only after this runs.
			dst.id_ = id_;
			dst.kind_ = kind_;
			dst.name_ = name_;
			dst.type_ = type_;
			dst.rare_ = rare_;
			dst.sebId_ = sebId_;
			dst.imgId_ = imgId_;
			dst.interactOk_ = interactOk_;
			dst.summonOK_ = summonOK_;
			dst.summonCost_ = summonCost_;
			dst.summonCategory_ = summonCategory_;
			dst.entranceFee_ = entranceFee_;
			dst.paramBright_ = paramBright_;
			dst.paramNature_ = paramNature_;
			dst.paramClean_ = paramClean_;
			dst.paramComfort_ = paramComfort_;
			dst.paramFun_ = paramFun_;
			dst.paramSport_ = paramSport_;
			dst.paramHeal_ = paramHeal_;
			dst.paramCharm_ = paramCharm_;
			dst.paramCharisma_ = paramCharisma_;
			dst.needWaterQua_ = needWaterQua_;
			dst.needLvSport_ = needLvSport_;
			dst.fishGetItem_ = fishGetItem_;
			dst.fishExp_ = fishExp_;
			dst.notUse_ = notUse_;
		}

		public void Update() {
			// The modulo wraps frame_ before it reaches int.MaxValue, so the + 1 does not
			// overflow; for example, 2147483646 becomes 0.
			frame_ = (frame_ + 1) % int.MaxValue;
			if (birthFrame_ > 0) {
				birthFrame_--;
			}
			// 地面（魚は水面）に合わせる
			z_ = limitDepth_;
			// nothingWater_ is true only when the cell's water amount is exactly 0, and it is
			// refreshed only for fish.
			if (IsFish()) {
				nothingWater_ = GameForm.GetPointWaterAmount((int)x_, (int)y_) == 0;
			}
			// The map runs from 0 up to, but not including, 60 on both axes, so x_ 60.0 or -0.1
			// sets deleteFlag_. Update only ever sets this flag and never clears it.
			if (x_ < 0 || x_ >= 60 || y_ < 0 || y_ >= 60) {
				deleteFlag_ = true;
			}
		}

		// 一日の始まりに予約と状態を戻す
		public void OpenInit() {
			reserved_ = false;
			state_ = 0;
		}

		public bool DeleteFlag() {
			return deleteFlag_;
		}

		public void SetLimitDepth(int d) {
			limitDepth_ = d;
		}

		public int GetQuaX() {
			// Isometric projection. Example: x 2, y 3, z 0 gives QuaX 28*5 = 140 and QuaY 14*1 =
			// 14; raising z to 2 moves QuaY to 24.
			return (int)(28f * (y_ + x_));
		}

		public int GetQuaY() {
			return (int)(14f * (y_ - x_)) + (int)(5f * z_);
		}

		public int CulcDepth() {
			// The draw order depends only on y - x. For x 2, y 3 it is (1+1)*14 = 28; unlike
			// Block.CulcDepth, height plays no part.
			return (int)((y_ - x_ + 1.0) * 14.0);
		}

		public void Draw(Graphics g, int x, int y) {
			ResourceManager res = apdat_.resChara_;
			int seb = sebId_ + dir_;
			// frame_ / 4 holds each sprite frame for 4 updates, then wraps at the sprite's own
			// frame count.
			apdat_.DrawSeb(g, x, y, res.seb[seb], res.img[imgId_], frame_ / 4 % res.seb[seb].GetMaxFrame());
		}

		public string GetName() {
			return name_;
		}

		public int GetRareFromKind() {
			// Rarity is read from the master of kind_ rather than from the copied rare_.
			return AppData.GetTargetAnimal(kind_).rare_;
		}

		public int GetAreaProductId() {
			// -1 means no area was fixed, so the area is looked up from the current cell on every
			// call.
			if (areaProductId_ != -1) {
				return areaProductId_;
			}
			return GameForm.GetAreaProductId((int)x_, (int)y_);
		}

		// 懐き度 100 ごとに LV が 1 上がる
		public void AddLove(int love) {
			// Example: love 250 gives lv 3, and love 9900 would give 100, which is capped at 99. A
			// negative total is clamped to 0, which gives lv 1.
			love_ += love;
			if (love_ < 0) {
				love_ = 0;
			}
			lv_ = love_ / 100 + 1;
			if (lv_ > 99) {
				lv_ = 99;
			}
		}

		public int GetLv() {
			return lv_;
		}

		public int GetFishExp() {
			return fishExp_;
		}

		public int GetParamHeal() {
			return paramHeal_;
		}

		public int GetParamCharm() {
			return paramCharm_;
		}

		public int GetParamCharisma() {
			return paramCharisma_;
		}

		public bool IsFish() {
			return type_ == TYPE_FISH;
		}

		public bool IsBird() {
			return type_ == TYPE_BIRD;
		}

		public bool IsDog() {
			return type_ == TYPE_DOG;
		}

		public bool IsCat() {
			return type_ == TYPE_CAT;
		}

		public bool IsDuck() {
			return type_ == TYPE_DUCK;
		}

		public bool IsTonbo() {
			return type_ == TYPE_TONBO;
		}

		public bool IsTyoutyo() {
			return type_ == TYPE_TYOUTYO;
		}

		// 鳥や虫はタッチしても情報を出さない
		public bool IsTouchIgnore() {
			return IsBird() || IsTonbo() || IsTyoutyo();
		}

		// お客さんが寄ってくる動物
		public bool IsComeHumanAnimal() {
			// Of the listed type constants, this leaves summon, dog, cat and duck (types 0, 3, 4
			// and 5).
			return !IsFish() && !IsTouchIgnore();
		}

		// セーブデータ用（マスター部分は kind_ から戻す）
		public void Serialize(OutputStream os) {
			StreamUtil.WriteInt(os, kind_);
			StreamUtil.WriteInt(os, productId_);
			StreamUtil.WriteDouble(os, x_);
			StreamUtil.WriteDouble(os, y_);
			StreamUtil.WriteDouble(os, z_);
			// dir_ and state_ are cast to byte, so any value above 255 keeps only its low 8 bits
			// through a save.
			StreamUtil.WriteByte(os, (byte)dir_);
			StreamUtil.WriteByte(os, (byte)state_);
			StreamUtil.WriteBoolean(os, exist_);
			StreamUtil.WriteBoolean(os, reserved_);
			StreamUtil.WriteInt(os, birthFrame_);
			StreamUtil.WriteInt(os, areaProductId_);
			StreamUtil.WriteInt(os, love_);
		}

		public void Deserialize(InputStream stream) {
			kind_ = StreamUtil.ReadInt(stream);
			// The kind comes first in the stream, so the master columns are restored before the
			// per-animal fields are read over them.
			AppData.GetTargetAnimal(kind_).Copy(this);
			productId_ = StreamUtil.ReadInt(stream);
			x_ = StreamUtil.ReadDouble(stream);
			y_ = StreamUtil.ReadDouble(stream);
			z_ = StreamUtil.ReadDouble(stream);
			// limitDepth_ is not saved; it is rebuilt from the saved z_, truncated toward zero.
			limitDepth_ = (int)z_;
			dir_ = StreamUtil.ReadByte(stream);
			state_ = StreamUtil.ReadByte(stream);
			exist_ = StreamUtil.ReadBoolean(stream);
			reserved_ = StreamUtil.ReadBoolean(stream);
			birthFrame_ = StreamUtil.ReadInt(stream);
			areaProductId_ = StreamUtil.ReadInt(stream);
			// love_ is reset and then replayed through AddLove so lv_ is recomputed; for example,
			// a saved 430 gives lv 5.
			love_ = 0;
			AddLove(StreamUtil.ReadInt(stream));
		}
	}
}
