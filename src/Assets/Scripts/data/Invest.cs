using System.Linq;
using bririlin.unity.ui;
using bririlin.unity.util;
using java.lang;

namespace Assets.Scripts.data
{
	// 投資のデータ
	public class Invest
	{
		public const int INVEST_ALL = 2;	// Invest.txt の行数

		public int id_;				// 投資ＩＤ（investData_ の添字）
		public string name_;		// 投資名
		public long cost_;			// 必要なお金
		public int timeSpeed_;		// 進み具合（１回あたり）
		public int effKind_;		// 効果種類（6 = キャラ、4 = 動物）
		public int effVal_;			// 効果値
		public int endTalkId_;		// 終了時の会話タグ

		public Invest(string src) {
			Load(src);
		}

		// Copies the master entry of the id.
		public Invest(int id) {
			Invest src = main.AppData.investData_.ElementAt(id);
			id_ = src.id_;
			name_ = src.name_;
			cost_ = src.cost_;
			timeSpeed_ = src.timeSpeed_;
			effKind_ = src.effKind_;
			effVal_ = src.effVal_;
			endTalkId_ = src.endTalkId_;
		}

		// Columns: id, name, cost, time speed, effect kind, effect value, end talk tag.
		public void Load(string src) {
			int i = 0;
			string[] datas = StringUtil.Split(src, "\t");
			id_ = JInteger.ParseInt(datas[i++]);
			name_ = datas[i++];
			cost_ = JInteger.ParseInt(datas[i++]);
			timeSpeed_ = JInteger.ParseInt(datas[i++]);
			effKind_ = JInteger.ParseInt(datas[i++]);
			effVal_ = JInteger.ParseInt(datas[i++]);
			endTalkId_ = JInteger.ParseInt(datas[i++]);
		}

		public static string GetName(int id) {
			return main.AppData.investData_.ElementAt(id).name_;
		}

		public static long GetCost(int id) {
			return main.AppData.investData_.ElementAt(id).cost_;
		}

		public Talk GetEndTalk() {
			return main.AppData.GetTargetTalk(endTalkId_);
		}

		// Progress bar of an investment in progress: investAvailable_ runs from 3 (start) to 103.
		public void DrawProgress(Graphics g, int x, int y, int id) {
			int per = form.GameForm.investAvailable_[id] - 3;
			if (per < 0) {
				per = 0;
			}
			if (per > 100) {
				per = 100;
			}
			int width = 40;
			g.SetColor(20, 20, 20);
			g.FillRect(x - width, y + 8, width, 4);
			g.SetColor(255, 247, 0);
			g.FillRect(x - width, y + 8, width * per / 100, 4);
			g.SetColor(22, 22, 22);
			g.DrawString(per + "%", x + 20, y + 5, Graphics.PAINT_RIGHT);
		}
	}
}
