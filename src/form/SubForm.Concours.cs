/*
 * Runs the contest screen: it draws each entry's scoring, the audience vote and the winner reveal,
 * all keyed to this form's frame_ counter. DrawConcourSamplingWindow and DrawConcourStringOnly are
 * called with the same frame_ and split the work: the first draws sprites, score roll-ups and the
 * curtain, and the second draws captions and picks winnerIs_, which the first then reads to place
 * the winner marker. Scores count up from the *_now statics toward the *_end statics through
 * culcPointRole, one step per frame. Audience records are built by InitConcourAudience, turned
 * into Humans by SetConcAudVec, then drawn and made to vote each frame.
 */
using Assets.Scripts.data;
using bririlin.unity.ui;
using game;
using main;
using java.util;
using java.lang;
using Random = java.util.Random;
using slib = System.String;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// Lowers the probability by 10 but never below 15; for example 40 gives 30, and 20 gives
		/// 10, which is raised to 15.
		/// </summary>
		public int GetShowProbFromProb(int tProb)
		{
			int num = tProb - 10;
			if (num < 15)
			{
				num = 15;
			}
			return num;
		}
		
		/// <summary>
		/// Maps the age choice to a Human age_ value: 0 means every human, and 1 to 4 mean age_ 0
		/// to 3; any other choice leaves num at 0 and acts like 1. The result is the shared
		/// tHumanList_, which is cleared at the start of each call, so a later call empties a list
		/// an earlier caller still holds.
		/// </summary>
		public Vector<Human> GetSortHumanAge(int age, Vector<Human> humans)
		{
			tHumanList_.RemoveAllElements();
			int num = 0;
			switch (age)
			{
			case 0:
				num = -1;
				break;
			case 1:
				num = 0;
				break;
			case 2:
				num = 1;
				break;
			case 3:
				num = 2;
				break;
			case 4:
				num = 3;
				break;
			}
			for (int i = 0; i < humans.Size(); i++)
			{
				Human human = humans.ElementAt(i);
				if (human.age_ == num || num == -1)
				{
					tHumanList_.AddElement(human);
				}
			}
			return tHumanList_;
		}
		
		/// <summary>
		/// Frame timeline: 50–99 introduces rival 1 and 100–229 rolls up its three scores; 230–279
		/// and 280–409 do the same for rival 2; 410–459 and 460–589 do it for the player's entry.
		/// From frame 581 a curtain sprite moves, and from frame 890 the winner effect and marker
		/// appear.
		/// </summary>
		private void DrawConcourSamplingWindow(Graphics g)
		{
			int num = 36;
			int originX = g.GetOriginX();
			int originY = g.GetOriginY();
			int num2 = -5;
			// Shifts drawing 36 pixels down and to x 0; the end of the method puts the old X back
			// but keeps this vertical shift for the header row.
			g.SetOrigin(0, originY + num);
			g.SetColor(0, 0, 0);
			g.FillRect(0f, 148f, 240f, (float)(22 - num2));
			this.apdat_.resCom_.DrawSeb(g, 0f, 14f, 221);
			this.apdat_.resCom_.DrawSeb(g, 0f, 154f, 228);
			int tx = 174;
			int ty = 174;
			int ty2 = 174;
			int ty3 = 174;
			int top = 30;
			int top2 = 45;
			int top3 = 60;
			int top4 = 77;
			int num5 = 50;
			if (this.frame_ >= num5 && this.frame_ < num5 + 50)
			{
				// The red arrow points at rival 1, 2 px left and 32 px above its position plus a
				// 15 px offset.
				this.DrawTestArrow(g, (int)SubForm.Rival_1.x_ - 2 + 15, (int)SubForm.Rival_1.y_ - 36 + 4, this.frame_);
				this.apdat_.resCom_.DrawSeb(g, 101f, (float)(20 - num2), 235);
				this.DrawBigHead(g, 0);
				this.DrawConcTString(g);
				this.apdat_.resCom_.DrawSeb(g, 80f, 76f, 279);
				this.apdat_.resCom_.DrawSeb(g, 75f, 31f, 233, 0);
			}
			num5 = 100;
			if (this.frame_ >= num5 && this.frame_ < num5 + 130)
			{
				this.apdat_.resCom_.DrawSeb(g, 101f, (float)(20 - num2), 235);
				this.DrawBigHead(g, 0);
				this.DrawConcTString(g);
				this.apdat_.resCom_.DrawSeb(g, 80f, 76f, 279);
				this.apdat_.resCom_.DrawSeb(g, 75f, 31f, 233, 0);
				this.DrawTestArrow(g, (int)SubForm.Rival_1.x_ - 2 + 15, (int)SubForm.Rival_1.y_ - 36 + 4, this.frame_);
				// The lower bound works out to num5 again, so this test holds for the whole
				// 100–229 window.
				if (this.frame_ >= num5 + 130 - 130 && this.frame_ < 230)
				{
					// The targets are copied from the rival's component scores on every frame, so
					// each *_now moves one step (two with concourTurbo_) toward them per frame.
					SubForm.com_rival_1_a_end = SubForm.rival_1_com_a;
					SubForm.com_rival_1_b_end = SubForm.rival_1_com_b;
					SubForm.com_rival_1_c_end = SubForm.rival_1_com_c;
					SubForm.com_rival_1_a_now = this.culcPointRole(SubForm.com_rival_1_a_now, SubForm.com_rival_1_a_end);
					SubForm.com_rival_1_b_now = this.culcPointRole(SubForm.com_rival_1_b_now, SubForm.com_rival_1_b_end);
					SubForm.com_rival_1_c_now = this.culcPointRole(SubForm.com_rival_1_c_now, SubForm.com_rival_1_c_end);
					// Rival 1's numbers appear only when its first component target is non-zero.
					if (SubForm.com_rival_1_a_end != 0)
					{
						this.apdat_.DrawNumImage(g, 106, (long)SubForm.com_rival_1_a_now, tx, top, 4);
						this.apdat_.DrawNumImage(g, 106, (long)SubForm.com_rival_1_b_now, ty, top2, 4);
						this.apdat_.DrawNumImage(g, 106, (long)SubForm.com_rival_1_c_now, ty2, top3, 4);
						// The total row is the sum of the three values as they count up, so it
						// rises along with them rather than jumping to the final sum.
						int num8 = SubForm.com_rival_1_a_now + SubForm.com_rival_1_b_now + SubForm.com_rival_1_c_now;
						this.apdat_.DrawNumImage(g, 106, (long)num8, ty3, top4, 4);
					}
				}
			}
			num5 = 230;
			if (this.frame_ >= num5 && this.frame_ < num5 + 50)
			{
				this.apdat_.resCom_.DrawSeb(g, 101f, (float)(20 - num2), 235);
				this.DrawBigHead(g, 1);
				this.DrawConcTString(g);
				this.apdat_.resCom_.DrawSeb(g, 80f, 76f, 279);
				this.apdat_.resCom_.DrawSeb(g, 75f, 31f, 233, 1);
				this.DrawTestArrow(g, (int)SubForm.Rival_2.x_ - 2 + 15, (int)SubForm.Rival_2.y_ - 36 + 4, this.frame_);
			}
			num5 = 280;
			if (this.frame_ >= num5 && this.frame_ < num5 + 130)
			{
				this.apdat_.resCom_.DrawSeb(g, 101f, (float)(20 - num2), 235);
				this.DrawBigHead(g, 1);
				this.DrawConcTString(g);
				this.apdat_.resCom_.DrawSeb(g, 80f, 76f, 279);
				this.apdat_.resCom_.DrawSeb(g, 75f, 31f, 233, 1);
				this.DrawTestArrow(g, (int)SubForm.Rival_2.x_ - 2 + 15, (int)SubForm.Rival_2.y_ - 36 + 4, this.frame_);
				if (this.frame_ >= num5 + 130 - 130 && this.frame_ < 410)
				{
					SubForm.com_rival_2_a_end = SubForm.rival_2_com_a;
					SubForm.com_rival_2_b_end = SubForm.rival_2_com_b;
					SubForm.com_rival_2_c_end = SubForm.rival_2_com_c;
					SubForm.com_rival_2_a_now = this.culcPointRole(SubForm.com_rival_2_a_now, SubForm.com_rival_2_a_end);
					SubForm.com_rival_2_b_now = this.culcPointRole(SubForm.com_rival_2_b_now, SubForm.com_rival_2_b_end);
					SubForm.com_rival_2_c_now = this.culcPointRole(SubForm.com_rival_2_c_now, SubForm.com_rival_2_c_end);
					if (SubForm.com_rival_2_a_end != 0)
					{
						this.apdat_.DrawNumImage(g, 106, (long)SubForm.com_rival_2_a_now, tx, top, 4);
						this.apdat_.DrawNumImage(g, 106, (long)SubForm.com_rival_2_b_now, ty, top2, 4);
						this.apdat_.DrawNumImage(g, 106, (long)SubForm.com_rival_2_c_now, ty2, top3, 4);
						int num11 = SubForm.com_rival_2_a_now + SubForm.com_rival_2_b_now + SubForm.com_rival_2_c_now;
						this.apdat_.DrawNumImage(g, 106, (long)num11, ty3, top4, 4);
					}
				}
			}
			num5 = 410;
			if (this.frame_ >= num5 && this.frame_ < num5 + 50)
			{
				this.apdat_.resCom_.DrawSeb(g, 101f, (float)(20 - num2), 235);
				this.DrawBigHead(g, 2);
				this.DrawConcTString(g);
				this.apdat_.resCom_.DrawSeb(g, 80f, 76f, 236);
				this.apdat_.resCom_.DrawSeb(g, 75f, 31f, 233, 2);
				this.DrawTestArrow(g, (int)SubForm.Clerk_1.x_ - 2 + 15, (int)SubForm.Clerk_1.y_ - 36 + 4, this.frame_);
			}
			num5 = 460;
			if (this.frame_ >= num5 && this.frame_ < num5 + 130)
			{
				this.apdat_.resCom_.DrawSeb(g, 101f, (float)(20 - num2), 235);
				this.DrawBigHead(g, 2);
				this.DrawConcTString(g);
				this.apdat_.resCom_.DrawSeb(g, 80f, 76f, 236);
				this.apdat_.resCom_.DrawSeb(g, 75f, 31f, 233, 2);
				this.DrawTestArrow(g, (int)SubForm.Clerk_1.x_ - 2 + 15, (int)SubForm.Clerk_1.y_ - 36 + 4, this.frame_);
				if (this.frame_ >= num5 + 130 - 130 && this.frame_ < 590)
				{
					SubForm.com_my_end_a = SubForm.comPoint_A;
					SubForm.com_my_end_b = SubForm.comPoint_B;
					SubForm.com_my_end_c = SubForm.comPoint_C;
					SubForm.com_my_now_a = this.culcPointRole(SubForm.com_my_now_a, SubForm.com_my_end_a);
					SubForm.com_my_now_b = this.culcPointRole(SubForm.com_my_now_b, SubForm.com_my_end_b);
					SubForm.com_my_now_c = this.culcPointRole(SubForm.com_my_now_c, SubForm.com_my_end_c);
					// The player's numbers appear once any of the three rolling values is above
					// zero, unlike the rivals, whose check is on the first target.
					if (SubForm.com_my_now_a + SubForm.com_my_now_b + SubForm.com_my_now_c > 0)
					{
						this.apdat_.DrawNumImage(g, 106, (long)SubForm.com_my_now_a, tx, top, 4);
						this.apdat_.DrawNumImage(g, 106, (long)SubForm.com_my_now_b, ty, top2, 4);
						this.apdat_.DrawNumImage(g, 106, (long)SubForm.com_my_now_c, ty2, top3, 4);
						int num14 = SubForm.com_my_now_a + SubForm.com_my_now_b + SubForm.com_my_now_c;
						this.apdat_.DrawNumImage(g, 106, (long)num14, ty3, top4, 4);
					}
				}
			}
			this.apdat_.resCom_.DrawSeb(g, 70f, 101f, 229);
			this.apdat_.resCom_.DrawSeb(g, 110f, 101f, 229);
			this.apdat_.resCom_.DrawSeb(g, 150f, 101f, 229);
			// The player's entry is marked at Clerk_1's position, with a sprite drawn in frame 2
			// of TYPE_DISCOVER_ANIMAL above it.
			this.apdat_.resCom_.DrawSeb(g, (float)((int)SubForm.Clerk_1.x_ - 9 + 15), (float)((int)SubForm.Clerk_1.y_ - 1), 226);
			this.apdat_.resCom_.DrawSeb(g, (float)((int)SubForm.Clerk_1.x_ + 5), (float)((int)SubForm.Clerk_1.y_ - 25), TYPE_DISCOVER_ANIMAL, 2);
			SubForm.Rival_1.Draw(g, (int)SubForm.Rival_1.x_, (int)SubForm.Rival_1.y_, SubForm.Rival_1.frame_, false);
			SubForm.Rival_2.Draw(g, (int)SubForm.Rival_2.x_, (int)SubForm.Rival_2.y_, SubForm.Rival_2.frame_, false);
			// The three number tags are spaced 18 px apart at x 15, 33 and 51, and each sits 27 px
			// above its own entrant's y.
			this.apdat_.resCom_.DrawSeb(g, 15f, (float)((int)SubForm.Rival_1.y_ - 27), 233, 0);
			this.apdat_.resCom_.DrawSeb(g, 33f, (float)((int)SubForm.Rival_2.y_ - 27), 233, 1);
			this.apdat_.resCom_.DrawSeb(g, 51f, (float)((int)SubForm.Clerk_1.y_ - 27), 233, 2);
			// A judge's speech bubble shows only when a bubble is set (not -1) and its wait
			// counter has run down to zero or below.
			if (SubForm.Judge_1.fukidashi_ != -1 && SubForm.Judge_1.fukidashiWait_ <= 0)
			{
				this.apdat_.DrawFukidashi(g, (int)SubForm.Judge_1.x_, (int)SubForm.Judge_1.y_ - 40, SubForm.Judge_1.fukidashi_);
			}
			if (SubForm.Judge_2.fukidashi_ != -1 && SubForm.Judge_2.fukidashiWait_ <= 0)
			{
				this.apdat_.DrawFukidashi(g, (int)SubForm.Judge_2.x_, (int)SubForm.Judge_2.y_ - 40, SubForm.Judge_2.fukidashi_);
			}
			if (SubForm.Judge_3.fukidashi_ != -1 && SubForm.Judge_3.fukidashiWait_ <= 0)
			{
				this.apdat_.DrawFukidashi(g, (int)SubForm.Judge_3.x_, (int)SubForm.Judge_3.y_ - 40, SubForm.Judge_3.fukidashi_);
			}
			int num19 = 60;
			// Curtain stage one, frames 581–869: the offset grows by 20 per frame, is capped at
			// CONTEST_END_FRAME, is scaled by 4 and then capped at 744, and is clipped to the play
			// area of height 157.
			if (this.frame_ > 580 && this.frame_ < 870)
			{
				int num20 = this.frame_ - 580;
				int num21 = num20 * 20;
				if (num21 > CONTEST_END_FRAME)
				{
					num21 = CONTEST_END_FRAME;
				}
				int num22 = num21 * 4;
				if (num22 > 744)
				{
					num22 = 744;
				}
				g.SetClip(0f, -3f, 240f, (float)(217 - num19));
				this.apdat_.resCom_.DrawSeb(g, 0f, (float)(num22 - 9), 225);
				g.ClearClip();
			}
			else if (this.frame_ >= 870)
			{
				int num23 = this.frame_ - 870;
				int num24 = num23 * 30;
				if (num24 > 115)
				{
					num24 = 115;
				}
				int num25 = num24 * 4 * 3 / 2;
				if (num25 > 744)
				{
					num25 = 744;
				}
				g.SetClip(0f, -3f, 240f, (float)(217 - num19));
				this.apdat_.resCom_.DrawSeb(g, 0f, (float)(720 - num25 - 60 - 9), 225);
				g.ClearClip();
			}
			if (this.frame_ >= 890)
			{
				// Two copies of animation 197 are drawn with different phases: frame_/4, and
				// ((frame_+60) mod 40)/4. The second is 15 animation steps ahead modulo 10, which
				// layers the effect.
				g.SetClip(0f, (float)(24 - num2 - 15), 240f, 216f);
				this.apdat_.resCom_.DrawSeb(g, 0f, (float)(-num2 - 15), 197, this.frame_ / 4);
				int num26 = (this.frame_ + 20 + 40) % 40;
				this.apdat_.resCom_.DrawSeb(g, 0f, (float)(-num2 - 15), 197, num26 / 4);
				g.ClearClip();
				// The winner marker's x is 11, 29 or 47 for winnerIs_ 1, 2 or 3, and 19 if no
				// winner has been set yet.
				int top5 = 19;
				if (SubForm.winnerIs_ == 1)
				{
					top5 = 11;
				}
				if (SubForm.winnerIs_ == 2)
				{
					top5 = 29;
				}
				if (SubForm.winnerIs_ == 3)
				{
					top5 = 47;
				}
				// Contest level 1, 2 or 3 selects marker frame 0, 1 or 2; any other level uses 0.
				int num27 = 0;
				if (GameForm.nowConcourLv_ == 1)
				{
					num27 = 0;
				}
				else if (GameForm.nowConcourLv_ == 2)
				{
					num27 = 1;
				}
				else if (GameForm.nowConcourLv_ == 3)
				{
					num27 = 2;
				}
				// frame_/10 mod 2 adds 0 or 1 to y, so the marker bobs by one pixel every 10
				// frames.
				this.apdat_.resCom_.DrawSeb(g, (float)top5, (float)(121 + this.frame_ / 10 % 2 - 48 - 5), 200, num27);
			}
			// Sets the BGM flag to 1 during frames 650–669, but only if it is still 0.
			if (this.frame_ >= 650 && this.frame_ < 670 && SubForm.last_concour_bgm_stop == 0)
			{
				SubForm.last_concour_bgm_stop = 1;
			}
			if (this.frame_ > 974)
			{
				SubForm.last_concour_bgm_stop = 2;
			}
			if (this.frame_ >= 830)
			{
				SubForm.last_concour_bgm_stop = 0;
			}
			// The header is drawn in the shifted space: a bar, a label sprite and the contest
			// level number at x 218.
			g.SetOrigin(originX, originY + num);
			this.apdat_.resCom_.DrawSeb(g, 0f, -10f, 224);
			g.SetColor(22, 22, 22);
			int num30 = GameForm.nowConcourLv_;
			int tx3 = 224;
			int top6 = 8;
			this.apdat_.resCom_.DrawSeb(g, (float)(tx3 - 36), (float)(top6 - 11), 227, 0);
			this.apdat_.DrawNumImage(g, 163, (long)num30, tx3 - 6, top6 - 11, 4);
		}
		
		/// <summary>
		/// Draws the three category labels and the total label at rows 30, 45, 60 and 77, which
		/// match the rows where DrawConcourSamplingWindow puts the numbers. Each label is drawn
		/// first in a light colour one pixel lower and then in the main colour, which gives it a
		/// drop shadow. The font is switched to 10px and set back to 12px at the end, so callers
		/// keep 12px.
		/// </summary>
		public void DrawConcTString(Graphics g)
		{
			int x = 108;
			int x2 = 108;
			int x3 = 108;
			int x4 = 108;
			int num2 = 15;
			int y = 30 + num2 * 0;
			int y2 = 30 + num2 * 1;
			int y3 = 30 + num2 * 2;
			int y4 = 30 + num2 * 3 + 2;
			g.SetFont(GameForm.font10px_);
			g.SetColor(222, 222, 222);
			g.DrawString("景観", (float)x, (float)(y + 1), 1);
			g.DrawString("楽しさ", (float)x2, (float)(y2 + 1), 1);
			g.DrawString("安らぎ", (float)x3, (float)(y3 + 1), 1);
			g.SetColor(22, 22, 22);
			g.DrawString("景観", (float)x, (float)y, 1);
			g.DrawString("楽しさ", (float)x2, (float)y2, 1);
			g.DrawString("安らぎ", (float)x3, (float)y3, 1);
			g.SetColor(222, 222, 235);
			g.DrawString("合計", (float)x4, (float)(y4 + 1), 1);
			g.SetColor(22, 22, 255);
			g.DrawString("合計", (float)x4, (float)y4, 1);
			g.SetFont(GameForm.font12px_);
		}
		
		/// <summary>
		/// Draws the captions for the same frame timeline as DrawConcourSamplingWindow and decides
		/// the winner. Each entrant's name appears 10 frames after its intro window opens, the
		/// voting captions run over frames 590–629 and 635–674, and the announcement captions run
		/// over frames 755–774 and 795–824.
		/// </summary>
		public void DrawConcourStringOnly(Graphics g)
		{
			int originX = g.GetOriginX();
			int originY = g.GetOriginY();
			int num3 = 0;
			if (this.frame_ >= num3 && this.frame_ < 50)
			{
				this.DrawContestMessage(g, "コンクールを始めます");
			}
			num3 = 50;
			if (this.frame_ >= num3 && this.frame_ < num3 + 50)
			{
				int num5 = this.frame_ - num3;
				if (num5 >= 10)
				{
					this.DrawContestMessage(g, SubForm.LT("", SubForm.RIVAL_SHOP_NAME_1));
				}
			}
			num3 = 230;
			if (this.frame_ >= num3 && this.frame_ < num3 + 50)
			{
				int num6 = this.frame_ - num3;
				if (num6 > 10)
				{
					this.DrawContestMessage(g, SubForm.LT("", SubForm.RIVAL_SHOP_NAME_2));
				}
			}
			num3 = 410;
			if (this.frame_ >= num3 && this.frame_ < num3 + 50)
			{
				int num7 = this.frame_ - num3;
				if (num7 > 10)
				{
					this.DrawContestMessage(g, SubForm.LT("ｴﾝﾄﾘｰNO.3  <0>", main.AppData.GetInstance().GetParkName()));
				}
			}
			num3 = 590;
			if (this.frame_ >= num3)
			{
				int num24 = this.frame_ - num3;
				if (num24 >= 0 && num24 < 40)
				{
					this.DrawContestMessage(g, "ここで投票タイムです");
				}
				if (num24 >= 45 && num24 < 85)
				{
					this.DrawContestMessage(g, "投票点が加算されます");
				}
			}
			if (SubForm.Judge_1.fukidashi_ != -1 && SubForm.Judge_1.fukidashiWait_ <= 0)
			{
				this.apdat_.DrawFukidashi(g, (int)SubForm.Judge_1.x_, (int)SubForm.Judge_1.y_ - 40, SubForm.Judge_1.fukidashi_);
			}
			if (SubForm.Judge_2.fukidashi_ != -1 && SubForm.Judge_2.fukidashiWait_ <= 0)
			{
				this.apdat_.DrawFukidashi(g, (int)SubForm.Judge_2.x_, (int)SubForm.Judge_2.y_ - 40, SubForm.Judge_2.fukidashi_);
			}
			if (SubForm.Judge_3.fukidashi_ != -1 && SubForm.Judge_3.fukidashiWait_ <= 0)
			{
				this.apdat_.DrawFukidashi(g, (int)SubForm.Judge_3.x_, (int)SubForm.Judge_3.y_ - 40, SubForm.Judge_3.fukidashi_);
			}
			int num26 = 60;
			// num26 moves the announcement timing 60 frames later: 755–774 for the first line and
			// 795–824 for the second.
			if (this.frame_ >= 695 + num26 && this.frame_ < 715 + num26)
			{
				this.DrawContestMessage(g, "発表します");
			}
			if (this.frame_ >= 735 + num26 && this.frame_ < 765 + num26)
			{
				this.DrawContestMessage(g, "優勝は・・・");
			}
			num3 = 590;
			// The final heads and point totals are drawn from frame 591 on, through the end of the
			// sequence.
			if (this.frame_ > num3)
			{
				this.DrawFinalHead(g);
				this.DrawFinalPoint(g);
			}
			// From frame 890 the winner is chosen again on every frame. Each test uses >=, so a
			// later entrant wins a tie: the player beats either rival, and rival 2 beats rival 1.
			// If every sum is below zero, no branch runs and winnerIs_ keeps its earlier value.
			if (this.frame_ >= 830 + num26)
			{
				int num27 = 0;
				string text = string.Empty;
				if (SubForm.sum_rival_1 >= num27)
				{
					SubForm.winnerIs_ = 1;
					num27 = SubForm.sum_rival_1;
				}
				if (SubForm.sum_rival_2 >= num27)
				{
					SubForm.winnerIs_ = 2;
					num27 = SubForm.sum_rival_2;
				}
				if (SubForm.sum_my_shop >= num27)
				{
					SubForm.winnerIs_ = 3;
					num27 = SubForm.sum_my_shop;
				}
				if (SubForm.winnerIs_ == 3)
				{
					text = main.AppData.GetInstance().GetParkName();
				}
				if (SubForm.winnerIs_ == 1)
				{
					text = SubForm.RIVAL_SHOP_NAME_1;
				}
				if (SubForm.winnerIs_ == 2)
				{
					text = SubForm.RIVAL_SHOP_NAME_2;
				}
				// The score and the name are joined by a tab into one argument for LT to fill the
				// <0> and <1> slots.
				this.DrawContestMessage(g, SubForm.LT("総合<0>点 <1>です！", num27 + "\t" + text));
			}
			g.SetColor(22, 22, 22);
			string @string = SubForm.nowConcour_.GetName();
			string value = string.Empty;
			g.DrawString(@string + string.Empty + value, 120f, -4f, 2);
			g.SetOrigin(originX, originY);
		}
		
		/// <summary>
		/// Draws a small red downward triangle from four horizontal rows, 7, 5, 3 and 1 pixels
		/// wide, with its tip 2 px right and 2 px below (x, y).
		/// </summary>
		public void DrawTestArrow(Graphics g, int x, int y, int frame)
		{
			g.SetColor(255, 0, 0);
			int num = 0;
			g.DrawLine((float)(x - 1), (float)(y - 1 + num), (float)(x + 5), (float)(y + num - 1), 1f);
			g.DrawLine((float)x, (float)(y + num), (float)(x + 4), (float)(y + num), 1f);
			g.DrawLine((float)(x + 1), (float)(y + 1 + num), (float)(x + 3), (float)(y + 1 + num), 1f);
			g.DrawLine((float)(x + 2), (float)(y + 2 + num), (float)(x + 2), (float)(y + 2 + num), 1f);
		}
		
		/// <summary>
		/// Every contest caption is drawn in white at y 159, using anchor mode 2 at x 120.
		/// </summary>
		public void DrawContestMessage(Graphics g, string arg)
		{
			int top = 159;
			g.SetColor(255, 255, 255);
			g.DrawString(arg, 120f, (float)top, 2);
		}
		
		/// <summary>
		/// Draws nothing unless startFrame ≤ nowFrame ≤ endFrame, with both ends included. The
		/// speaker is drawn by copying id, head and body into the reused commentHuman and facing it
		/// in direction 2. It is clipped to a 20 px tall strip from y 152, so only the upper part
		/// shows beside the text at y 160.
		/// </summary>
		public void DrawContestCommnet(Graphics g, Human human, string arg, int nowFrame, int startFrame, int endFrame)
		{
			if (nowFrame < startFrame)
			{
				return;
			}
			if (nowFrame > endFrame)
			{
				return;
			}
			int num = 7;
			int num2 = -24;
			this.apdat_.resCom_.DrawSeb(g, 0f, (float)(188 - num + num2), 220, 1);
			int x = 17;
			int num3 = 207;
			int num5 = 20;
			this.commentHuman.id_ = human.id_;
			this.commentHuman.head_ = human.head_;
			this.commentHuman.body_ = human.body_;
			this.commentHuman.exist_ = true;
			this.commentHuman.direction_ = 2;
			g.SetClip(-14f, (float)(num3 - num5 - 21 + 12 - 2 + num2), 100f, (float)(num5 + 12 - 12));
			this.commentHuman.Draw(g, x - 2 - 14, num3 - 2 + num2);
			g.ClearClip();
			g.SetColor(0, 0, 0);
			g.DrawString(arg, 50f, (float)(191 - num + num2), 1);
		}
		
		/// <summary>
		/// Draws the string in white at the four one-pixel neighbours of (x, y) and then in dark
		/// grey on top, giving the text an outline.
		/// </summary>
		public void DrawBoldString(Graphics g, int x, int y, string str)
		{
			g.SetColor(255, 255, 255);
			g.DrawString(str, (float)(x - 1), (float)y, 2);
			g.DrawString(str, (float)(x + 1), (float)y, 2);
			g.DrawString(str, (float)x, (float)(y - 1), 2);
			g.DrawString(str, (float)x, (float)(y + 1), 2);
			g.SetColor(22, 22, 22);
			g.DrawString(str, (float)x, (float)y, 2);
		}
		
		/// <summary>
		/// Moves nowPoint up by add without passing endPoint; for example 5 toward 6 with add 2
		/// gives 7, which is clamped to 6. If nowPoint is already at or above endPoint, it comes
		/// back unchanged, so scores only ever count upward.
		/// </summary>
		public int culcPointRole(int nowPoint, int endPoint, int add)
		{
			if (nowPoint < endPoint)
			{
				nowPoint += add;
				if (nowPoint > endPoint)
				{
					nowPoint = endPoint;
				}
			}
			return nowPoint;
		}
		
		/// <summary>
		/// The step is 1 per call, or 2 when concourTurbo_ is set.
		/// </summary>
		public int culcPointRole(int nowPoint, int endPoint)
		{
			int num = 1;
			if (SubForm.concourTurbo_)
			{
				num += 1;
			}
			return this.culcPointRole(nowPoint, endPoint, num);
		}
		
		public static void ChangeJudgeGraphic(data.Character chara, int concId, int judgeId, int concLv)
		{
		}
		
		/// <summary>
		/// Resets the vote box totals and the vote effect slots, then builds 20 audience records,
		/// ten per row. Each record is an int[7] holding the human id, x, y, a value in 2–4, a
		/// value in 1–2, the age, and 0 for male or 1 for female. Each human is drawn from the
		/// current contest's five audience types.
		/// </summary>
		public static void InitConcourAudience()
		{
			SubForm.boxPoint_1 = 0;
			SubForm.boxPoint_2 = 0;
			SubForm.boxPoint_3 = 0;
			for (int i = 0; i < SubForm.voteInEff_.Length; i++)
			{
				SubForm.voteInEff_[i] = 0;
			}
			SubForm.audAll_.RemoveAllElements();
			for (int j = 0; j < 10; j++)
			{
				Human human = null;
				switch (main.AppData.Random(5))
				{
				case 0:
					human = GameForm.GetHumanBaseData(SubForm.nowConcour_.audience1_);
					break;
				case 1:
					human = GameForm.GetHumanBaseData(SubForm.nowConcour_.audience2_);
					break;
				case 2:
					human = GameForm.GetHumanBaseData(SubForm.nowConcour_.audience3_);
					break;
				case 3:
					human = GameForm.GetHumanBaseData(SubForm.nowConcour_.audience4_);
					break;
				case 4:
					human = GameForm.GetHumanBaseData(SubForm.nowConcour_.audience5_);
					break;
				}
				int[] array = new int[7];
				array[0] = human.id_;
				// The seat spacing is 22 px with ±3 jitter: seat 0 lands at x 7–12 and seat 9 at x
				// 205–210.
				array[1] = j * 22 + main.AppData.Random(6) - 3 + 10;
				// The front row's y is 144–149; the second loop adds 12, so the back row is at
				// 156–161.
				array[2] = 147 + main.AppData.Random(6) - 3;
				array[3] = main.AppData.Random(3) + 2;
				array[4] = main.AppData.Random(2) + 1;
				array[5] = human.age_;
				if (human.male_)
				{
					array[6] = 0;
				}
				else
				{
					array[6] = 1;
				}
				SubForm.audAll_.AddElement(array);
			}
			for (int k = 0; k < 10; k++)
			{
				Human human2 = null;
				switch (main.AppData.Random(5))
				{
				case 0:
					human2 = GameForm.GetHumanBaseData(SubForm.nowConcour_.audience1_);
					break;
				case 1:
					human2 = GameForm.GetHumanBaseData(SubForm.nowConcour_.audience2_);
					break;
				case 2:
					human2 = GameForm.GetHumanBaseData(SubForm.nowConcour_.audience3_);
					break;
				case 3:
					human2 = GameForm.GetHumanBaseData(SubForm.nowConcour_.audience4_);
					break;
				case 4:
					human2 = GameForm.GetHumanBaseData(SubForm.nowConcour_.audience5_);
					break;
				}
				int[] array2 = new int[7];
				array2[0] = human2.id_;
				array2[1] = k * 22 + main.AppData.Random(6) - 3 + 10;
				array2[2] = 147 + main.AppData.Random(6) - 3 + 12;
				array2[3] = main.AppData.Random(3) + 2;
				array2[4] = main.AppData.Random(2) + 1;
				array2[5] = human2.age_;
				if (human2.male_)
				{
					array2[6] = 0;
				}
				else
				{
					array2[6] = 1;
				}
				SubForm.audAll_.AddElement(array2);
			}
		}
		
		/// <summary>
		/// Rebuilds concAudVec_ from audAll_ with one new Human per record. CopyHuman fills it from
		/// the base data for the stored id, and then the record's x and y are applied. Entrants
		/// left of x 120 get direction 1 and the rest get 0, so the two halves face toward the
		/// middle. State 13 is set on every one.
		/// </summary>
		public static void SetConcAudVec()
		{
			SubForm.concAudVec_.RemoveAllElements();
			for (int i = 0; i < SubForm.audAll_.Size(); i++)
			{
				int[] array = SubForm.audAll_.ElementAt(i);
				Human human = GameForm.GetHumanBaseData(array[0]);
				Human human2 = new Human();
				human.CopyHuman(human2);
				human2.x_ = (float)array[1];
				human2.y_ = (float)array[2];
				if (human2.x_ < 120f)
				{
					human2.direction_ = 1;
				}
				else
				{
					human2.direction_ = 0;
				}
				human2.state_ = 13;
				SubForm.concAudVec_.AddElement(human2);
			}
		}
		
		public void DrawConcourAudience(Graphics g)
		{
			// Audience drawing is clipped to the band from y 72 to 154, and each human's frame is
			// synced to the form's frame_ before drawing.
			g.SetClip(0f, 72f, 240f, 82f);
			for (int i = 0; i < SubForm.concAudVec_.Size(); i++)
			{
				Human human = SubForm.concAudVec_.ElementAt(i);
				human.frame_ = this.frame_;
				human.Draw(g);
				human.DrawConcVoteNumber(g);
			}
			g.ClearClip();
		}
		
		/// <summary>
		/// Each frame, each spectator votes with chance 1 in num, where num = 300 − 1.3 × boost
		/// with a floor of 2. For example, boost 100 gives 1 in 170, and boost 230 gives 1 in 2.
		/// </summary>
		public void ShootConcourAudience(int boost)
		{
			for (int i = 0; i < SubForm.concAudVec_.Size(); i++)
			{
				Human human = SubForm.concAudVec_.ElementAt(i);
				int num = 300 - (int)((double)boost * 1.3);
				if (num <= 2)
				{
					num = 2;
				}
				if (main.AppData.Random(num) == 1)
				{
					// The vote target starts random in 0–2, is replaced by the spectator's earlier
					// vote if there is one, and is re-rolled with chance 1 in 8. Owning completion
					// item 32 then forces target 2 with that item's per-mille chance.
					int num2 = main.AppData.Random(3);
					if (human.preVoteNum_ != -1)
					{
						num2 = human.preVoteNum_;
					}
					if (main.AppData.Random(8) == 1)
					{
						num2 = main.AppData.Random(3);
					}
					int num3 = 32;
					int haveCompItem = GameForm.GetHaveCompItem(num3);
					if (this.apdat_.RandPer1000(haveCompItem))
					{
						num2 = 2;
					}
					// The vote weight is 1, becomes 3 with chance 1 in 10, and becomes 5 with
					// chance 1 in 20. The 5 check comes last, so it wins when both hit.
					int voteNum = 1;
					if (main.AppData.Random(10) == 1)
					{
						voteNum = 3;
					}
					if (main.AppData.Random(20) == 1)
					{
						voteNum = 5;
					}
					this.MakeVoteUpEff((int)human.x_, (int)human.y_ - 25, num2, voteNum, 40);
				}
			}
		}
		
		/// <summary>
		/// A bubble record holds the text, x, y and an age counter that starts at 0. It is added
		/// only when the list is empty, so at most one bubble is active at a time. The record is
		/// kept in tFukidashi even when it is not added.
		/// </summary>
		public void AddConcFukidashi(string str, int x, int y)
		{
			SubForm.tFukidashi = new object[4];
			SubForm.tFukidashi[0] = str;
			SubForm.tFukidashi[1] = x;
			SubForm.tFukidashi[2] = y;
			SubForm.tFukidashi[3] = 0;
			if (SubForm.tFukidashiAll_.Size() == 0)
			{
				SubForm.tFukidashiAll_.AddElement(SubForm.tFukidashi);
			}
		}
		
		/// <summary>
		/// Goes from the last record to the first and draws each one. Drawing also increases the
		/// age counter, so in a frame that both draws and updates, a bubble ages by two.
		/// </summary>
		public void DrawConcFukidashi(Graphics g)
		{
			for (int i = SubForm.tFukidashiAll_.Size() - 1; i >= 0; i--)
			{
				object[] array = SubForm.tFukidashiAll_.ElementAt(i);
				string text = (string)array[0];
				int x = (int)array[1];
				int y = (int)array[2];
				array[3] = (int)array[3] + 1;
				GameForm.DrawFukidashi(g, x, y, text);
			}
		}
		
		/// <summary>
		/// Increases each bubble's age and removes it once the age passes 30. Going backward keeps
		/// RemoveElementAt from shifting records the loop has not reached yet.
		/// </summary>
		public void UpdateConcFukidashi()
		{
			for (int i = SubForm.tFukidashiAll_.Size() - 1; i >= 0; i--)
			{
				object[] array = SubForm.tFukidashiAll_.ElementAt(i);
				array[3] = (int)array[3] + 1;
				if ((int)array[3] > 30)
				{
					SubForm.tFukidashiAll_.RemoveElementAt(i);
				}
			}
		}
	}
}
