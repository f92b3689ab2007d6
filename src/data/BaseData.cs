using UnityEngine;

using bririlin.unity.ui;
using bririlin.unity.util;
using main;

namespace data
{
	public class BaseData
	{
		internal static AppData apdat_;

		public int id_;			// plant_dat のid
		public int flag_;		// 状態フラグ

		public BaseData(){
			apdat_ = AppData.GetInstance();
			this.id_ = -1;
			this.flag_ = 0;
		}

		/// <summary>
		/// 引数で指定した位置のフラグがtrueならtrueを返す
		/// </summary>
		/// <param name="bit"></param>
		/// <returns></returns>
		public bool Check(int bit) {
			// C# uses only the low 5 bits of an int shift count, so bit 33 tests bit 1, the same
			// bit the explicit mask in FlagOn picks.
			return (flag_ & (1 << bit)) != 0;
		}

		/// <summary>
		/// 植物カードが見つかっていないならfalseを返す
		/// </summary>
		/// <returns></returns>
		public bool CheckNotFind() {
			return false;
		}
		
		/// <summary>
		/// 植物カードのフラグを立てる
		/// </summary>
		/// <param name="bit"></param>
		public void FlagOn(int bit) {
			flag_ |= (1 << (bit & 0x1f));
		}
		
		/// <summary>
		/// 植物カードのフラグを降ろす
		/// </summary>
		/// <param name="bit"></param>
		public void FlagOff(int bit) {
			// -1 ^ mask inverts the mask and clears just that bit: bit 2 gives ...11111011.
			flag_ &= (-1 ^ (1 << (bit & 0x1f)));
		}
	}

}
