/*
 * Draws a human character's poses from the seb entries held by the shared apdat_ resources, moves
 * the character toward a target point, and manages its fixed-capacity queue of four-int script
 * commands. Each Draw method picks a body seb, either from a per-direction table or a fixed index,
 * and a frame number taken from the frame argument or the instance's frame_ counter, then passes
 * both to DrawSeb or DrawSebHuman. Move advances x_ and y_ by one step per call, updates
 * direction_ and the depth values, and gives up on the route when all four moveDir_ flags are set.
 * Script rows use int.MaxValue in every column to mark an empty slot.
 */
using System;

namespace game
{
	public partial class Human
	{
		/// <summary>
		/// Draws the body, then the head on top of it with an offset; the head seb index comes from
		/// dirChangeKind_, which this method can also change.
		/// </summary>
		public void DrawWait(bririlin.unity.ui.Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			int seb_body = data.Character.SEB_BODY_WAIT[direction];
			int seb_head = data.Character.SEB_HEAD_WAIT[direction];
			int x_tmp = 0;
			int y_tmp = 0;
			// Alternates 0 and 1 every timing ticks (frame 25 with timing 10 gives 2 % 2 = 0), and
			// timing must be nonzero. The same value later bobs the head down by one pixel.
			int frame_tmp = frame / timing % 2;
			// A new head turn happens only once dirChangeRest_ has reached zero or below. This
			// method only resets that counter and never counts it down.
			if (this.dirChangeRest_ <= 0 && this.kyorokyoro_)
			{
			    // Each case pairs a direction with a fixed head index: 1 with 0, 2 with 3, 3 with
			    // 2, and 0 with 1. If the head already shows that index it goes back to
			    // direction_; otherwise it switches to the index.
			    switch (direction) {
				case 1:
				    x_tmp = 0;
				    y_tmp = 0;
				    if (this.dirChangeKind_ == x_tmp || this.dirChangeKind_ == y_tmp) {
					this.dirChangeKind_ = this.direction_;
				    } else if (main.AppData.Random(2) == 1) {
					this.dirChangeKind_ = x_tmp;
				    } else {
					this.dirChangeKind_ = y_tmp;
				    }
				    break;
				case 2:
				    x_tmp = 3;
				    y_tmp = 3;
				    if (this.dirChangeKind_ == x_tmp || this.dirChangeKind_ == y_tmp) {
					this.dirChangeKind_ = this.direction_;
				    } else if (main.AppData.Random(2) == 1) {
					this.dirChangeKind_ = x_tmp;
				    } else {
					this.dirChangeKind_ = y_tmp;
				    }
				    break;
				case 3:
				    x_tmp = 2;
				    y_tmp = 2;
				    if (this.dirChangeKind_ == x_tmp || this.dirChangeKind_ == y_tmp) {
					this.dirChangeKind_ = this.direction_;
				    } else if (main.AppData.Random(2) == 1) {
					this.dirChangeKind_ = x_tmp;
				    } else {
					this.dirChangeKind_ = y_tmp;
				    }
				    break;
				case 0:
				    x_tmp = 1;
				    y_tmp = 1;
				    if (this.dirChangeKind_ == x_tmp || this.dirChangeKind_ == y_tmp) {
					this.dirChangeKind_ = this.direction_;
				    } else if (main.AppData.Random(2) == 1) {
					this.dirChangeKind_ = x_tmp;
				    } else {
					this.dirChangeKind_ = y_tmp;
				    }
				    break;
			    }
			    // Restarts the head-turn wait at EFFECT_SATISFACTION_FRAME plus a random extra
			    // amount.
			    this.dirChangeRest_ = game.Human.EFFECT_SATISFACTION_FRAME + main.AppData.Random(40);
			}
			game.Human.apdat_.DrawSeb(g, x, y, game.Human.apdat_.resBody_.seb[seb_body], game.Human.apdat_.resBody_.img[img_body], frame_tmp);
			// x_tmp and y_tmp are reused here as the head offset. The base head position is 9
			// pixels above the body.
			x_tmp = 0;
			y_tmp = -9;
			int cnt = 0;
			if (this.physique_ == 1)
			{
				y_tmp++;
			}
			// For physique_ 2 the head shifts one pixel sideways by direction_, not by the
			// direction argument. Directions 2 and 3 also move it one pixel down.
			if (this.physique_ == 2)
			{
				if (this.direction_ == 2)
				{
					cnt++;
					y_tmp++;
				}
				else if (this.direction_ == 3)
				{
					cnt--;
					y_tmp++;
				}
				else if (this.direction_ == 0)
				{
					cnt--;
				}
				else if (this.direction_ == 1)
				{
					cnt++;
				}
			}
			// x_tmp is 0 at this point, so the vertical offset is y_tmp plus the 0/1 bob.
			game.Human.apdat_.DrawSeb(g, x + cnt, y + y_tmp + x_tmp + frame_tmp, game.Human.apdat_.resHead_.seb[this.dirChangeKind_], game.Human.apdat_.resHead_.img[img_head], 0);
		}

		public void DrawKick(bririlin.unity.ui.Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			int seb_body = data.Character.SEB_BODY_KICK[direction];
			int seb_head = data.Character.SEB_HEAD_MOVE[direction];
			// Uses the instance's frame_ with an offset of 57, one frame every 4 ticks. With
			// frame_ 7 and 8 frames, (7 + 57) / 4 = 16, and 16 % 8 = 0.
			int frame_tmp = (this.frame_ + 57) / 4 % game.Human.apdat_.resBody_.seb[seb_body].GetMaxFrame();
			if (this.nowEventAttendId_ == 1)
			{
				// Shifts the cycle by half its length and wraps it (frame 6 of 8 becomes 10 % 8 =
				// 2), so this pose runs half a cycle apart from the unshifted one.
				frame_tmp += game.Human.apdat_.resBody_.seb[seb_body].GetMaxFrame() / 2;
				frame_tmp %= game.Human.apdat_.resBody_.seb[seb_body].GetMaxFrame();
			}
			game.Human.apdat_.DrawSebHuman(g, x, y, game.Human.apdat_.resBody_.seb[seb_body], game.Human.apdat_.resBody_.img[img_body], frame_tmp, game.Human.apdat_.resBody_, img_head, this.physique_);
		}

		public void DrawHanabi(bririlin.unity.ui.Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			int seb_body = data.Character.SEB_BODY_HANABI[direction];
			// Cycles through 29 frames, each held for 5 ticks, so one loop is 145 ticks.
			int frame_tmp = this.frame_ / 5 % 29;
			game.Human.apdat_.DrawSebHuman(g, x, y, game.Human.apdat_.resBody_.seb[seb_body], game.Human.apdat_.resBody_.img[img_body], frame_tmp, game.Human.apdat_.resBody_, img_head, this.physique_);
		}

		public void DrawTaikyokuken(bririlin.unity.ui.Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			int seb_body = data.Character.SEB_BODY_TAIKYOKU[direction];
			// Cycles through 20 frames, each held for 8 ticks, so one loop is 160 ticks.
			int frame_tmp = this.frame_ / 8 % 20;
			game.Human.apdat_.DrawSebHuman(g, x, y, game.Human.apdat_.resBody_.seb[seb_body], game.Human.apdat_.resBody_.img[img_body], frame_tmp, game.Human.apdat_.resBody_, img_head, this.physique_);
		}

		public void DrawSleep(bririlin.unity.ui.Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			int seb_body = data.Character.SEB_BODY_HANABI[direction];
			int frame_tmp = this.frame_ / 10 % 4;
			// Draws fixed seb 94 from resGame_ over 4 frames of 10 ticks each. The body and head
			// images are not used.
			game.Human.apdat_.resGame_.DrawSeb(g, (float)x, (float)y, 94, frame_tmp);
		}

		public void DrawWaterFeed(bririlin.unity.ui.Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			int seb_body = 82;
			int seb_head = 82;
			// Fixed seb 82, with the same offset-57, 4-tick timing as DrawKick.
			int frame_tmp = (this.frame_ + 57) / 4 % game.Human.apdat_.resBody_.seb[seb_body].GetMaxFrame();
			game.Human.apdat_.DrawSebHuman(g, x, y, game.Human.apdat_.resBody_.seb[seb_body], game.Human.apdat_.resBody_.img[img_body], frame_tmp, game.Human.apdat_.resBody_, img_head, this.physique_);
		}

		public void DrawJump(bririlin.unity.ui.Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			int seb_body = 83;
			int seb_head = 83;
			// Fixed seb 83, stepping one frame every 4 ticks and looping over its own frame count.
			int frame_tmp = this.frame_ / 4 % game.Human.apdat_.resBody_.seb[seb_body].GetMaxFrame();
			game.Human.apdat_.DrawSebHuman(g, x, y, game.Human.apdat_.resBody_.seb[seb_body], game.Human.apdat_.resBody_.img[img_body], frame_tmp, game.Human.apdat_.resBody_, img_head, this.physique_);
		}

		public void DrawJumpMiss(bririlin.unity.ui.Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			int seb_body = 84;
			int seb_head = 84;
			int frame_tmp = this.frame_ / 4 % game.Human.apdat_.resBody_.seb[seb_body].GetMaxFrame();
			game.Human.apdat_.DrawSebHuman(g, x, y, game.Human.apdat_.resBody_.seb[seb_body], game.Human.apdat_.resBody_.img[img_body], frame_tmp, game.Human.apdat_.resBody_, img_head, this.physique_);
		}

		public void DrawInteract(bririlin.unity.ui.Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			int seb_body = data.Character.SEB_BODY_INTERACT[direction];
			int seb_head = data.Character.SEB_HEAD_MOVE[direction];
			// Body and head share the same 0/1 toggle, so the head moves with the body. The head
			// sits 8 pixels up.
			game.Human.apdat_.DrawSeb(g, x, y, game.Human.apdat_.resBody_.seb[seb_body], game.Human.apdat_.resBody_.img[img_body], frame / timing % 2);
			int hand_tmp = 0;
			int head_tmp = -8;
			game.Human.apdat_.DrawSeb(g, x, y + frame / timing % 2 + head_tmp + hand_tmp, game.Human.apdat_.resHead_.seb[seb_head], game.Human.apdat_.resHead_.img[img_head], 0);
		}

		public void DrawFishing(bririlin.unity.ui.Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			int seb_body = data.Character.SEB_BODY_FISHING[direction];
			int seb_head = data.Character.SEB_HEAD_MOVE[direction];
			// For frames 0–115 this plays frames 0–28 once (115 / 4 = 28). Frames 116–145 hold
			// frame 28, and every later frame holds 27, since the lower ranges are already taken.
			int frame_tmp = frame / 4 % 29;
			if (frame >= 116 && frame < 146)
			{
				frame_tmp = 28;
			}
			else if (frame >= 118)
			{
				frame_tmp = 27;
			}
			game.Human.apdat_.DrawSebHuman(g, x, y, game.Human.apdat_.resBody_.seb[seb_body], game.Human.apdat_.resBody_.img[img_body], frame_tmp, game.Human.apdat_.resBody_, img_head, this.physique_);
		}

		public void DrawFishingChallenge(bririlin.unity.ui.Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			int seb_body = 20;
			int seb_head = data.Character.SEB_HEAD_MOVE[3];
			// Frames 0–83 play frames 0–20. Frames 84–183 flicker between 21 and 22, changing
			// every 4 ticks, then every 2, then every tick. Frames 184–213 hold 21, frames 214–243
			// hold 28, and frames from 244 onward reach the final branch and hold 27.
			int frame_tmp = frame / 4 % 29;
			if (frame >= 84 && frame < 144)
			{
				frame_tmp = (frame / 4 % 2) + 21;
			}
			else if (frame >= 144 && frame < 164)
			{
				frame_tmp = (frame / 2 % 2) + 21;
			}
			else if (frame >= 164 && frame < 184)
			{
				frame_tmp = (frame / 1 % 2) + 21;
			}
			else if (frame >= 184 && frame < 214)
			{
				frame_tmp = 21;
			}
			else if (frame >= 214 && frame < 244)
			{
				frame_tmp = 28;
			}
			else if (frame >= 118)
			{
				frame_tmp = 27;
			}
			game.Human.apdat_.DrawSebHuman(g, x, y, game.Human.apdat_.resBody_.seb[seb_body], game.Human.apdat_.resBody_.img[img_body], frame_tmp, game.Human.apdat_.resBody_, img_head, this.physique_);
		}

		public void DrawFishingWait(bririlin.unity.ui.Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			int seb_body = 85;
			// Two frames, each held for 10 ticks.
			int frame_tmp = frame / 10 % 2;
			game.Human.apdat_.DrawSebHuman(g, x, y, game.Human.apdat_.resBody_.seb[seb_body], game.Human.apdat_.resBody_.img[img_body], frame_tmp, game.Human.apdat_.resBody_, img_head, this.physique_);
		}

		public void DrawVehicle(bririlin.unity.ui.Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			// The body seb depends on the ride type of rideVehicle_, which must be non-null here.
			int seb_body = this.GetSebFromRideType(this.rideVehicle_, direction);
			int frame_tmp = this.frame_ / 2 % game.Human.apdat_.resBody_.seb[seb_body].GetMaxFrame();
			int vehicle_img = this.rideVehicle_.GetImgId();
			// The vehicle's image id is passed as an extra argument, so DrawSebHuman also receives
			// the vehicle image.
			game.Human.apdat_.DrawSebHuman(g, x, y, game.Human.apdat_.resBody_.seb[seb_body], game.Human.apdat_.resBody_.img[img_body], frame_tmp, game.Human.apdat_.resBody_, img_head, this.physique_, vehicle_img);
		}

		public void DrawVehicleRideNormal(bririlin.unity.ui.Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			int seb_body = data.Character.SEB_BODY_RIDE_NORMAL[direction];
			// Timed by rideOnFrame_ rather than frame_, one frame every 2 ticks.
			int frame_tmp = this.rideOnFrame_ / 2 % game.Human.apdat_.resBody_.seb[seb_body].GetMaxFrame();
			int vehicle_img = this.rideVehicle_.GetImgId();
			game.Human.apdat_.DrawSebHuman(g, x, y, game.Human.apdat_.resBody_.seb[seb_body], game.Human.apdat_.resBody_.img[img_body], frame_tmp, game.Human.apdat_.resBody_, img_head, this.physique_, vehicle_img);
		}

		/// <summary>
		/// Maps ride types 0–6 to their per-direction body seb tables.
		/// </summary>
		public int GetSebFromRideType(data.Vehicle v, int direction)
		{
			if (v.GetRideType() == 0)
			{
				return data.Character.SEB_BODY_BICYCLE[direction];
			}
			else if (v.GetRideType() == 1)
			{
				return data.Character.SEB_BODY_BOARD[direction];
			}
			else if (v.GetRideType() == 2)
			{
				return data.Character.SEB_BODY_RIDE_STAND[direction];
			}
			else if (v.GetRideType() == 3)
			{
				return data.Character.SEB_BODY_SANRINSYA[direction];
			}
			else if (v.GetRideType() == 4)
			{
				return data.Character.SEB_BODY_KICK_BOARD[direction];
			}
			else if (v.GetRideType() == 5)
			{
				return data.Character.SEB_BODY_BALLOON[direction];
			}
			else if (v.GetRideType() == 6)
			{
				return data.Character.SEB_BODY_DANBORU[direction];
			}
			// Any other ride type falls back to seb index 0.
			return 0;
		}

		/// <summary>
		/// Takes one step from (fromX, fromY) toward (toX, toY). Returns true once the target is
		/// reached and the position is snapped to it. Returns false while still moving, or when the
		/// route is abandoned.
		/// </summary>
		public bool Move(float fromX, float fromY, float toX, float toY, double speed)
		{
			double speed_tmp = speed;
			// When the two points are equal, the position is set to the target and the method
			// reports arrival without touching direction or depth.
			if (java.lang.JMath.Abs(toX - fromX) == 0 && java.lang.JMath.Abs(toY - fromY) == 0)
			{
				this.x_ = toX;
				this.y_ = toY;
				return true;
			}
			float fx = toX - fromX;
			float fy = toY - fromY;
			// _vec3d is static, so every Human shares this scratch vector. Its value is only valid
			// within this call.
			game.Human._vec3d.Set(fx, fy, 0);
			game.Human._vec3d.Normalize();
			float x;
			// Purely horizontal moves divide speed by 80 instead of 100. With speed 10, both parts
			// are then scaled by 0.8: a horizontal step is 1 × 10 / 80 × 0.8 = 0.1, while a 45°
			// step has x = 0.707 × 0.1 × 0.8 ≈ 0.057.
			if (fy == 0)
			{
				x = ((float)game.Human._vec3d.GetX() * ((float)speed_tmp / 80f));
			}
			else
			{
				x = ((float)game.Human._vec3d.GetX() * ((float)speed_tmp / 100f));
			}
			float y = ((float)game.Human._vec3d.GetY() * ((float)speed_tmp / 100f));
			x *= 0.8f;
			y *= 0.8f;
			if (!this.ignoreHeight_)
			{
				{
					int dirCnt = 0;
					for (int i = 0; i < 4; i++)
					{
						if (this.moveDir_[i])
						{
							dirCnt++;
						}
					}
					// When all four moveDir_ flags are set, the character shows speech bubble 8
					// for 30 ticks. It then sets ignoreHeight_, so this check is skipped from then
					// on, empties its script, heads home, and returns before moving.
					if (dirCnt == 4)
					{
						this.SetFukidashi(8, 30, 0);
						this.ignoreHeight_ = true;
						this.ClearScript();
						this.GoToHome();
						this.ResetFootBlock();
						return false;
					}
				}
			}
			this.x_ += x;
			this.y_ += y;
			// The angle is compared in degrees. Mostly +x gives direction 1, +y gives 2, -y gives
			// 0, and the rest gives 3. For example, a step of (0.1, 0.1) is at 45° and gives 2.
			double radian = java.lang.JMath.ToDegrees(System.Math.Atan2((double)y, (double)x));
			if (radian >= -45 && radian < 45)
			{
				this.direction_ = 1;
			}
			else if (radian >= 45 && radian < 135)
			{
				this.direction_ = 2;
			}
			else if (radian < -45 && radian >= -135)
			{
				this.direction_ = 0;
			}
			else
			{
				this.direction_ = 3;
			}
			int xSign = 0;
			int ySign = 0;
			if (x > 0)
			{
				xSign = 1;
			}
			if (x < 0)
			{
				xSign = -1;
			}
			if (y > 0)
			{
				ySign = 1;
			}
			if (y < 0)
			{
				ySign = -1;
			}
			// Looks one tile ahead in the step's direction. afterZ_ is read from depthMap_ only
			// inside the 60×60 grid; outside it, afterZ_ keeps its old value.
			int afterMapX = (int)(this.x_ + xSign);
			int afterMapY = (int)(this.y_ + ySign);
			if (afterMapX < 0 || afterMapX >= 60 || afterMapY < 0 || afterMapY >= 60)
			{
			}
			else
			{
				this.afterZ_ = form.GameForm.depthMap_[afterMapX][afterMapY];
			}
			// Counts as arrival when the whole from-to gap is no larger than one step on both
			// axes. A gap of 0.05 with a step of 0.1 snaps to the target.
			if (this.x_ == toX && this.y_ == toY || java.lang.JMath.Abs(fx) <= java.lang.JMath.Abs(x) && java.lang.JMath.Abs(fy) <= java.lang.JMath.Abs(y))
			{
				this.x_ = toX;
				this.y_ = toY;
				this.beforeX_ = (int)this.x_;
				this.beforeY_ = (int)this.y_;
				// Reads depthMap_ without a bounds check, so the target must lie inside the 60×60
				// grid.
				this.nowZ_ = form.GameForm.depthMap_[((int)this.x_)][((int)this.y_)];
				for (int i = 0; i < 4; i++)
				{
					this.moveDir_[i] = false;
				}
				ResetFootBlock();
				return true;
			}
			return false;
		}

		public void ClearScript()
		{
			// Passes -1 as checkId.
			this.ClearScript(-1);
		}

		public void ClearScript(int checkId)
		{
			// Fills every used row with int.MaxValue, the empty marker that RemoveScript and
			// Add_script also rely on.
			for (int i = 0; i < this.scriptLength_; i++)
			{
				for (int j = 0; j < this.script_[i].Length; j++)
				{
					this.script_[i][j] = int.MaxValue;
				}
			}
			this.scriptLength_ = 0;
			ResetFootBlock();
		}

		public void AddScript(int arg0)
		{
			// The missing arguments are padded with int.MaxValue.
			this.Add_script(arg0, int.MaxValue, int.MaxValue, int.MaxValue);
		}

		public void AddScript(int arg0, int arg1)
		{
			this.Add_script(arg0, arg1, int.MaxValue, int.MaxValue);
		}

		public void AddScript(int arg0, int arg1, int arg2)
		{
			this.Add_script(arg0, arg1, arg2, int.MaxValue);
		}

		public void AddScript(int arg0, int arg1, int arg2, int arg3)
		{
			this.Add_script(arg0, arg1, arg2, arg3);
		}

		private void Add_script(int arg0, int arg1, int arg2, int arg3)
		{
			// When the queue is full, the command is silently dropped.
			if (this.scriptLength_ >= this.script_.Length)
			{
				return;
			}
			{
				// Command 3 also starts a route search toward (arg1, arg2), and command 11 sets
				// the dig time to DIG_TIME_MAX. Both happen when the command is queued, not when
				// it runs.
				if (arg0 == 3)
				{
					this.routeSearch_ = true;
					this.goalX_ = arg1;
					this.goalY_ = arg2;
				}
				if (arg0 == 11)
				{
					this.SetDigTime(DIG_TIME_MAX);
				}
				// When arg0 is int.MaxValue, no column is written, but the row is still counted.
				// It keeps its earlier contents, which are all int.MaxValue after ClearScript or
				// RemoveScript.
				if (arg0 != int.MaxValue)
				{
					this.script_[this.scriptLength_][0] = arg0;
				}
				if (arg0 != int.MaxValue)
				{
					this.script_[this.scriptLength_][1] = arg1;
				}
				if (arg0 != int.MaxValue)
				{
					this.script_[this.scriptLength_][2] = arg2;
				}
				if (arg0 != int.MaxValue)
				{
					this.script_[this.scriptLength_][3] = arg3;
				}
				this.scriptLength_++;
			}
		}

		public void InsertScript(int arg0, int index)
		{
			this.Insert_script(arg0, int.MaxValue, int.MaxValue, int.MaxValue, index);
		}

		public void InsertScript(int arg0, int arg1, int index)
		{
			this.Insert_script(arg0, arg1, int.MaxValue, int.MaxValue, index);
		}

		public void InsertScript(int arg0, int arg1, int arg2, int index)
		{
			this.Insert_script(arg0, arg1, arg2, int.MaxValue, index);
		}

		public void InsertScript(int arg0, int arg1, int arg2, int arg3, int index)
		{
			this.Insert_script(arg0, arg1, arg2, arg3, index);
		}

		private void Insert_script(int arg0, int arg1, int arg2, int arg3, int index)
		{
			// When the queue is full, the insert is ignored. Unlike Add_script, commands 3 and 11
			// set no route goal or dig time here.
			if (this.scriptLength_ >= this.script_.Length)
			{
				return;
			}
			{
				// Shifting starts at the last used row and writes row scriptLength_, so index
				// must be no greater than scriptLength_.
				for (int i = this.scriptLength_ - 1; i >= index; i--)
				{
					this.script_[i + 1][0] = this.script_[i][0];
					this.script_[i + 1][1] = this.script_[i][1];
					this.script_[i + 1][2] = this.script_[i][2];
					this.script_[i + 1][3] = this.script_[i][3];
				}
				// Example: with 3 rows and index 1, row 2 moves to 3 and row 1 to 2, then row 1
				// receives the new command.
				this.script_[index][0] = arg0;
				this.script_[index][1] = arg1;
				this.script_[index][2] = arg2;
				this.script_[index][3] = arg3;
				this.scriptLength_++;
			}
		}

		public void RemoveScript(int index)
		{
			// An empty queue is left untouched.
			if (this.scriptLength_ <= 0)
			{
				return;
			}
			{
				// The last pass reads the last used row, and the vacated last row is then reset
				// to empty.
				for (int i = index; i < this.scriptLength_ - 1; i++)
				{
					this.script_[i][0] = this.script_[i + 1][0];
					this.script_[i][1] = this.script_[i + 1][1];
					this.script_[i][2] = this.script_[i + 1][2];
					this.script_[i][3] = this.script_[i + 1][3];
				}
				this.script_[this.scriptLength_ - 1][0] = int.MaxValue;
				this.script_[this.scriptLength_ - 1][1] = int.MaxValue;
				this.script_[this.scriptLength_ - 1][2] = int.MaxValue;
				this.script_[this.scriptLength_ - 1][3] = int.MaxValue;
				this.scriptLength_--;
				// When the new first command is 16, frame_ restarts at 0, so the frame_-based Draw
				// methods begin that pose from their first frame.
				if (this.script_[0][0] == 16)
				{
					this.frame_ = 0;
				}
			}
		}
	}
}
