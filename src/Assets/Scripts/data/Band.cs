/*
 * Holds one band (並び) record parsed from a tab-separated master row. The row gives a tag ID, a
 * name, the appearance hours, the appearance draw and 15 plant slots, where -99 marks an empty
 * slot. A record is either built from a row or cloned from the master entry for a tag ID through
 * Copy. Save data keeps only the tag ID, which Serialize writes and Deserialize reads back in the
 * same order.
 */
using System;
using UnityEngine;

using java.io;
using bririlin.unity.util;
using java.lang;
using data;

namespace Assets.Scripts.data
{
	// 並びのデータ
	public class Band : BaseData
	{
		public static int BAND_ALL;

		public string name_;			// 並びクラス名

		public int tagId_;				// 識別ＩＤ
		public int comeHour_;			// 出現期間（ｈ）
		public int comeComp_;			// 出現抽選
		public int[] bandArray_ = new int[15];	// 使用植物

		public Band() {
			Init();
		}

		// 編成画面用コストリストコンストラクタ
		public Band(int tagId) {
			Init();

			// Copy writes into its argument, so passing this fills the new object from the master
			// entry.
			Band src = main.AppData.GetTargetBand(tagId);
			src.Copy(this);
		}

		public Band(int no, string src) {
			if (apdat_ == null){
				apdat_ = main.AppData.GetInstance();
			}
			Init();
			id_ = no;
			Load(src);
		}

		public void Load(string src) {
			int i = 0;
			string[] datas = StringUtil.Split(src, "\t");
			tagId_ = JInteger.ParseInt(datas[i++]);
			name_ = datas[i++];
			comeHour_ = JInteger.ParseInt(datas[i++]);
			comeComp_ = JInteger.ParseInt(datas[i++]);
			for (int j = 0; j < bandArray_.Length; j++) {
				// A row needs at least 19 columns (4 fields plus 15 slots), or the indexing
				// throws.
				bandArray_[j] = JInteger.ParseInt(datas[i++]);
			}
		}

		// dstへのデータコピー
		public void Copy(Band dst) {
			dst.tagId_ = tagId_;
			for (int i = 0; i < bandArray_.Length; i++) {
				dst.bandArray_[i] = bandArray_[i];
			}
			dst.comeComp_ = comeComp_;
			dst.comeHour_ = comeHour_;
		}

		// データ初期化
		public void Init(){
			for (int i = 0; i < bandArray_.Length; i++) {
				bandArray_[i] = -99;
				name_ = string.Empty;
				comeHour_ = -1;
				comeComp_ = 0;
			}
		}

		// データの状態を返す
		public int GetBandAmount() {
			int ans = 0;
			for(int i = 0; i < bandArray_.Length; i++){
				// Empty slots keep the -99 set by Init, so slots {3, 7, -99, ...} count as 2.
				if(bandArray_[i] >= 0){
					ans++;
				}
			}
			return ans;
		}

		// セーブデータ用
		public void Serialize(OutputStream os) {
			StreamUtil.WriteInt(os, tagId_);
		}
		
		public void Deserialize(InputStream stream, bool nowChallenge) {
			tagId_ = StreamUtil.ReadInt(stream);
			LoadInit(nowChallenge);
		}

		public void LoadInit(bool nowChallenge) {
		}
	}
}
