using bririlin.unity.util;
using java.io;
using java.lang;
using form;
using main;

namespace data
{
	// event.txt の固定イベント（id 10000 以降は ExEventFlag_[id - 10000] と対）
	public class FixEvent : BaseData
	{
		// moveScript_ の命令
		public const int SCR_TALK = 0;			// 会話 val
		public const int SCR_INVEST = 7;		// 投資 val を追加
		public const int SCR_RESEARCH = 8;		// 研究 val を追加
		public const int SCR_CHALLENGE = 12;	// チャレンジ val を追加
		public const int SCR_ANIMAL = 21;		// 動物 val を呼べるように
		public const int SCR_MENU = 31;			// メニュー val を使えるように
		public const int SCR_CHIP = 32;			// チップ val を手に入れる

		public int[][] moveScript_;		// 一行 {命令, 値}
		public int exeCount_;			// 実行した行の数（0:まだ一度も）

		public FixEvent() {
			moveScript_ = new int[0][];
		}

		// Row: id, then command and value pairs, all tab-separated.
		public void DataLoad(string src) {
			int i = 0;
			string[] datas = StringUtil.Split(src, "\t");
			id_ = JInteger.ParseInt(datas[i++]);
			moveScript_ = new int[(datas.Length - 1) / 2][];
			for (int j = 0; j < moveScript_.Length; j++) {
				moveScript_[j] = new int[2];
				moveScript_[j][0] = JInteger.ParseInt(datas[i++]);
				moveScript_[j][1] = JInteger.ParseInt(datas[i++]);
			}
		}

		// 全部の行を実行する
		public void ExeEvent() {
			for (int j = 0; j < moveScript_.Length; j++) {
				ExeEvent(false);
			}
		}

		// 次の一行を実行する。quiet なら会話は出さない（呼んだ側が知らせる）
		public void ExeEvent(bool quiet) {
			if (moveScript_.Length == 0) {
				return;
			}
			int[] line = moveScript_[exeCount_ % moveScript_.Length];
			exeCount_ = (exeCount_ + 1) % int.MaxValue;
			int val = line[1];
			switch (line[0]) {
				case SCR_TALK:
					if (!quiet) {
						AppData.MakeTalkForm2(val);
					}
					break;
				case SCR_INVEST:
					GameForm.SetInvestAvailable_(val);
					break;
				case SCR_RESEARCH:
					GameForm.SetResearchAvailable_(val);
					break;
				case SCR_CHALLENGE:
					GameForm.AddNewChallenge(val);
					break;
				case SCR_ANIMAL:
					GameForm.SetSummonableAnimal(val);
					break;
				case SCR_CHIP:
					GameForm.AddHaveChip(val);
					break;
				case SCR_MENU:
					GameForm.SetMenuEnableFlag(val, true);
					break;
			}
		}

		// セーブデータ用：状態だけ。読んだ物は LoadAfterCopy で event.txt の同じ位置の物へ移す
		public void Serialize(OutputStream os) {
			StreamUtil.WriteInt(os, id_);
			StreamUtil.WriteInt(os, exeCount_);
		}

		public void Deserialize(InputStream stream) {
			id_ = StreamUtil.ReadInt(stream);
			exeCount_ = StreamUtil.ReadInt(stream);
		}

		public void LoadAfterCopy(FixEvent dst) {
			dst.exeCount_ = exeCount_;
		}
	}
}
