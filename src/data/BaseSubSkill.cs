/*
 * Describes a sub skill parsed from a tab-separated row of ID, name, four need values, effect kind
 * and value, and a caption. InitSet refills an instance from the master entry that matches its
 * id_. DrawCaption lays the caption out in a fixed-size text box.
 */
using System;
using UnityEngine;

using bririlin.unity.ui;
using bririlin.unity.util;
using java.lang;
using main;

namespace data
{
	public class BaseSubSkill : BaseData
	{
		/// <summary>
		/// Codes for the effect kind column.
		/// </summary>
		public const int KIND_EXP = 0;		// 経験値取得
		public const int KIND_MONEY = 1;	// 収入
		public const int KIND_CHILD = 2;	// 幼時に追加ポイント
		public const int KIND_YOUNG = 3;	// 幼年に追加ポイント
		public const int KIND_OLD = 4;		// 老人に追加ポイント
		public const int KIND_ANIMAL = 5;	// 虫植物に追加ポイント
		public const int KIND_PLANT = 6;	// 草に追加ポイント
		public const int KIND_FISH = 7;		// 水に追加ポイント
		public const int KIND_POP = 8;		// ポップに追加
		public const int KIND_MIDDLE = 9;		// 中年に追加ポイント
		public const int KIND_QUALITY = 10;		// 高品質に追加ポイント

		public static int KIND_BASE_SUB_SKILL_ALL;

		public string name_;	// サブスキル名
		public int need_1;			// 植物レアリティ
		public int need_2;			// コスト
		public int need_3;			// コスト
		public int need_4;			// コスト
		public int effKind_;		// 効果種類
		public int effVal_;			// 効果
		public string caption_; // サブスキル説明文

		public BaseSubSkill() {
			Init();
		}

		public BaseSubSkill(int id, string src) {
			Init();
			// Load replaces this with the row's first column, so the id argument is not kept.
			id_ = 0;
			Load(src);
		}

		public void Init() {

		}

		// サブスキル初期化
		public void Load(string src) {
			int i = 0;
			string[] datas = StringUtil.Split(src, "\t");
			// A row needs nine columns in this order, or the indexing throws.
			id_ = JInteger.ParseInt(datas[i++]);
			name_ = datas[i++];
			need_1 = JInteger.ParseInt(datas[i++]);
			need_2 = JInteger.ParseInt(datas[i++]);
			need_3 = JInteger.ParseInt(datas[i++]);
			need_4 = JInteger.ParseInt(datas[i++]);
			effKind_ = JInteger.ParseInt(datas[i++]);
			effVal_ = JInteger.ParseInt(datas[i++]);
			caption_ = datas[i++];
		}

		// サブスキル初期値の代入
		public void InitSet() {
			// id_ must already hold a master ID before the fields are copied from the matching
			// entry.
			BaseSubSkill hoge = AppData.GetTargetBaseSubSkill(id_);

			name_ = hoge.name_;
			need_1 = hoge.need_1;
			need_2 = hoge.need_2;
			need_3 = hoge.need_3;
			need_4 = hoge.need_4;
			effKind_ = hoge.effKind_;
			effVal_ = hoge.effVal_;
			caption_ = hoge.caption_;
		}

		// サブスキル名取得
		public string GetName() {
			return name_;
		}

		// サブスキル説明文取得
		public string GetCaption() {
			return caption_;
		}

		public void DrawCaption(Graphics g, int x, int y) {
			string caption = GetCaption();
			int align = 2;
			TextLayout tl = new TextLayout();
			tl.SetAnchor(align);
			// The caption is laid out in a 240 by 200 box with line spacing 5, in the color built
			// from RGB 37, 35, 54.
			tl.SetSize(240, 200);
			tl.SetColor(Graphics.GetColorOfRGB(37, 35, 54));
			tl.SetLineSpace(5);
			tl.SetText(caption);
			// The anchor, size, color, spacing and text are all set before Flush and Draw.
			tl.Flush();
			tl.Draw(g, x, y);
		}
	}
}
