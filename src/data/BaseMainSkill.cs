/*
 * Describes a main skill parsed from a tab-separated row of ID, name, effect kind and value, four
 * costs and a caption. InitSet refills an instance from the master entry that matches its id_.
 * DrawCaption draws the caption in the 10px font.
 */
using System;
using UnityEngine;

using bririlin.unity.ui;
using bririlin.unity.util;
using java.lang;
using form;
using main;

namespace data
{
	public class BaseMainSkill : BaseData
	{
		// 左右メインスキルの区別用
		public const int MAIN_KIND_BLOCK = 0;	// 左メインスキル
		public const int MAIN_KIND_PLANT = 1;	// 右メインスキル（植物）
		public const int MAIN_KIND_BAND = 2;	// （並び）

		public static int KIND_BASE_MAIN_SKILL_ALL;

		public string name_;	// メインスキル名
		public int effKind_;	// 効果の種類
		public int effVal_;		// 効果の値
		public int cost_1;			// 取得コスト
		public int cost_2;
		public int cost_3;
		public int cost_4;
		public string caption_;	// メインスキル説明文

		public BaseMainSkill() {
			Init();
		}

		public BaseMainSkill(int id, string src) {
			Init();
			// Load overwrites this with the ID from the row's first column, so the id argument is
			// not kept.
			id_ = 0;
			Load(src);
		}

		public void Init() {

		}

		// メインスキル初期化
		public void Load(string src) {
			int i = 0;
			string[] datas = StringUtil.Split(src, "\t");
			id_ = JInteger.ParseInt(datas[i++]);
			name_ = datas[i++];
			effKind_ = JInteger.ParseInt(datas[i++]);
			effVal_ = JInteger.ParseInt(datas[i++]);
			cost_1 = JInteger.ParseInt(datas[i++]);
			cost_2 = JInteger.ParseInt(datas[i++]);
			cost_3 = JInteger.ParseInt(datas[i++]);
			cost_4 = JInteger.ParseInt(datas[i++]);
			caption_ = datas[i++];
		}

		// base_mainスキル初期値の代入
		public void InitSet() {
			// id_ must already hold a master ID, because the lookup runs before any field is
			// copied.
			BaseMainSkill hoge = AppData.GetTargetBaseMainSkill(id_);

			name_ = hoge.name_;
			effKind_ = hoge.effKind_;
			effVal_ = hoge.effVal_;
			cost_1 = hoge.cost_1;
			cost_2 = hoge.cost_2;
			cost_3 = hoge.cost_3;
			cost_4 = hoge.cost_4;
			caption_ = hoge.caption_;
		}

		// メインスキル名取得
		public string GetName() {
			return name_;
		}

		//メインスキル説明文取得
		public string GetCaption() {
			return caption_;
		}

		public void DrawCaption(Graphics g, int x, int y) {
			// 文字を10pxに変更
			g.SetFont(GameForm.font10px_);
			
			g.DrawString2(GetCaption(), x, y, 2);

			// 文字潔をもとに戻す
			g.SetFont(GameForm.font12px_);
		}

		// メインスキルコスト取得
		public int[] GetCost() {
			// A new array is built on each call, ordered cost_1 to cost_4, so a caller that
			// changes it leaves the fields untouched.
			int[] ans = {cost_1, cost_2, cost_3, cost_4};
			return ans;
		}
	}
}
