/*
 * Runs one tick of a human's task queue: script_ holds int arrays whose first element is an
 * opcode, and only the head task script_[0] is acted on. Each branch either finishes its task and
 * continues, so the next queued task runs in the same call, or breaks, so the head task resumes on
 * the next call. Shared counters such as frame_, useChipFrame_, interactFrame_, digTime_ and some
 * task slots time the multi-call tasks. Route planning (opcode 3) expands into opcode-1 walk
 * steps, and chip use (opcode 5) runs through walk-on, use, descend and finish phases by frame
 * count.
 */
using UnityEngine;
using System;
using bririlin.unity.util;
using Assets.Scripts.data;

namespace game
{
	public partial class Human {
		public void Script(){
			int safeLoopCount = 0;
			// The loop keeps going only while tasks remain; a branch that ends with continue runs
			// the next task at once, and one that ends with break waits for the next call.
			while(scriptLength_ > 0){
				safeLoopCount++;
				int[] task = script_[0];

				// Opcode 0 waits: task[1] is a countdown of calls, and a nonzero task[2] of 1 also
				// holds frame_ at 0 for each waiting call.
				if(task[ 0 ] == 0) {

					if(task[ 2 ] == 1){//帰る
						frame_ = 0;
					}
					// The countdown is stored back into the task array itself, so the wait
					// survives across calls; with task[1] = 3 the task lasts three calls.
					task[1]--;
					if(task[1] <= 0){
						RemoveScript(0);
						continue;
					}
					break;

				}else if(task[0] == 1) {

					// Stepping off a route clears the saved chip-exit position, which opcode 3
					// would otherwise use as the route search origin.
					beforeUseChipX_ = -1; beforeUseChipY_ = -1; beforeUseChip_ = false;
					state_ = 1;
					int targetX = task[1];
					int targetY = task[2];
					int spd = task[3];
					int temp = form.GameForm.GetBlockMoveSpeed(targetX, targetY);
					// Block speed is a percentage floored at 40; base speed 10 on a block of 60
					// gives 6, and on a block of 20 it is raised to 40, giving 4.
					if(temp < 40) { temp = 40; }//道は歩行速度に影響しないように(道=40)
					spd = (int)(spd * temp / 100f);

					// While the ride-on animation (opcode 13) is counting, the vehicle and braking
					// rules are skipped.
					if(rideOnFrame_ <= 0) {
						if(rideVehicle_ != null) {
							spd = rideVehicle_.GetSpeed();//自転車は遅くならない（★連結）
						}
						//止まっているとスピードが落ちる仕様
						if(rideStopFrame_ > 0 &&  rideStopFrame_ <= 3) {
							spd = (int)(spd / 1.3);
						}else if(rideStopFrame_ > 3 &&  rideStopFrame_ <= 5) {
							spd = (int)(spd / 2.1);
						}else if(rideStopFrame_ > 5)	{
							spd = (int)(spd / 3.1);
						}

						//崖はねで自転車が停止したとき、止まらないように計算（★連結）
						if(rideStopFrame_ > 0) {
							if(spd <= 0) { spd = 1; }
							rideStopFrame_ = (rideStopFrame_ + 1) % int.MaxValue;
						}
					}
					spd += GetAuraSpeed();
					// Only a human without a vehicle is lifted to speed_, so the walking speed
					// acts as a minimum on foot.
					if(rideVehicle_ == null && spd < speed_) { spd = (int)speed_; }//もし、人が速ければ人の方が速い

					// Move reports arrival; only then is the step removed and the surroundings
					// checked, otherwise the same step repeats next call.
					if(Move(x_, y_, targetX, targetY, spd))//歩く速度
					{
						CheckAroundChip();

						CheckAroundChallengeObject();

						RemoveScript(0);

						continue;

					}
					break;
				}else if(task[ 0 ] == 14) {

					// Starting rideStopFrame_ at 1 makes the following opcode-1 steps apply the
					// braking divisors; the task finishes in this call and the loop carries on.
					rideStopFrame_ = 1;
					//直前で止まるのではなく、ちょっと手前から減速開始（★連結）
					RemoveScript(0);
				}else if(task[0] == 15) {
					// Opcode 15 hands the carried item kind getItemKind_ over to the target chip
					// as a base item.
					data.Item item = new data.Item(getItemKind_, 0, 0, 0);
					form.GameForm.AddItemInfoList(item);
					targetChip_.AddBaseItem(item);
					int type = 0; int amount = 0;
					int nature = item.GetP_nature_();
					int water = item.GetP_water_();
					int stone = item.GetP_stone_();
					int metal = item.GetP_metal_();
					// Only the first positive parameter is shown, in the order nature, water,
					// stone, metal, with type 0 to 3; an item with only water 5 shows amount 5,
					// type 1.
					if(nature > 0) { type = 0; amount = nature; }
					else if(water > 0) { type = 1; amount = water; }
					else if(stone > 0) { type = 2; amount = stone; }
					else if(metal > 0) { type = 3; amount = metal; }
					apdat_.AddEffectChipAddBaseParam(targetChip_.GetQuaX(), targetChip_.GetQuaY() - 40, amount, type);
					// Clearing the carried kind to -1 keeps the item from being delivered twice.
					getItemKind_ = -1;
					SubInterest(30, true);
					RemoveScript(0);

				}else if(task[0] == 16) {
					// Opcode 16 stands for more than 40 calls of frame_ before gathering from the
					// block under the human.
					state_ = 19;
					if(frame_ > 40) {
						RemoveScript(0);
						//●足場を回収
						data.Block b = form.GameForm.GetBlockPos((int)x_, (int)y_);
						data.Item item = b.GatherItem();
						bririlin.unity.util.Log.Print("■getItemKind_ : " + getItemKind_);
						// When nothing is gathered, getItemKind_ keeps its earlier value, and any
						// kind of 0 or more still queues the pick-up animation.
						if(item != null)	{
							getItemKind_ = b.GatherItem().kind_;
						}
						if(getItemKind_ >= 0) {
							frame_ = 0;
							// Opcode 2 is the pick-up animation; frame_ is reset so its frame-1
							// effect and 30-frame end line up.
							AddScript(2);
						}
						bririlin.unity.util.Log.Print("■■getItemKind_ : " + getItemKind_);
						continue;
					}
					break;

				}else if(task[0] == 18) {
					// Opcode 18 is sleeping: sleepTime_ counts calls, and waking needs more than
					// 80 of them plus an hour from 6 up to 19.
					state_ = 22;
					sleepTime_++;
					int tempHour = apdat_.GetHour();
					if(sleepTime_ > 80 && tempHour >= 6 && tempHour < 20)	{
						sleepTime_ = 0;
						RemoveScript(0);
						// Waking refills interest to the stamina maximum and clears the
						// return-home and chip-use state.
						interest_ = GetStaminaMax();
						SetReturnHome(false);
						InitUseChipAll();
					}
					break;

				}else if(task[0] == 20) {

					// Opcode 20 finishes at once but breaks, so the next task waits for the next
					// call.
					DoEnter();
					RemoveScript(0);
					break;

				}else if(task[0] == 21) {

					// Opcode 21 is a looking pose that lasts until lookFrame_ passes 80.
					lookFrame_++;
					state_ = 13;
					//向きをプレイヤーがいる方角　or 水辺の方角に
					for( int i = 0; i < 4; ++i)	{
						int xx = 0; int yy = 0;
							 xx = 0; yy = 0; int newDir = -1;
							switch(i) {
							case 0: xx = (int)x_ - 1; yy = (int)y_; newDir = 3;break;
							case 1: xx = (int)x_ + 1; yy = (int)y_; newDir = 1;break;
							case 2: xx = (int)x_; yy = (int)y_ - 1; newDir = 0;break;
							case 3: xx = (int)x_; yy = (int)y_ + 1; newDir = 2;break;
						}
						if(form.GameForm.IsKeepOut(xx, yy))
						{
							direction_ = newDir;
							break;
						}

					}
					// On calls where Random(20) returns 1, the human takes a liking to the animal
					// with likeAnimalProductId_.
					if(main.AppData.Random(20) == 1) {
						MakeLikeToAnimal(likeAnimalProductId_);
					}

					if(lookFrame_ > 80) {
						if(likeAnimal_ != null) {
							// Ending the look releases the animal's reservation so other humans
							// can pick it.
							likeAnimal_.reserved_ = false;//おすすめする予約状態解除
						}
						RemoveScript(0);
						lookFrame_ = 0;
					}
					break;

				}else if(task[0] == 3) {

					//task[ 0 ] : 命令文 //task[ 1 ] : X座標 //task[ 2 ] : Y座標 //task[ 3 ] : 速度
					CheckResetPermitMap();
					// Opcode 3 plans a route to (task[1], task[2]) and replaces itself with walk
					// steps.
					state_ = 1;
					int targetX = task[1];
					int targetY = task[2];
					int spd = task[3];
					if(effKind_ == 0) {
						spd += effVal_;
					}
					// Multiplying by 100 and dividing by 100f leaves the value unchanged apart
					// from the int cast.
					spd = (int)((spd * 100) / 100f);

					//自転車で崖下りた時に消えるバグが起きた（targetX と targetY が THROUGH になる）ので修正するが、原因不明
						if(targetX == int.MaxValue || targetY == int.MaxValue) {
							ClearScript(1);
							bririlin.unity.util.Log.Print("dddd");
							break;
						}

					// The route map covers 60 by 60 cells; for an out-of-range target the whole
					// method returns with the task still queued, so it is checked again next call.
					if(targetX < 0 || targetX >= 60 || targetY < 0 || targetY >= 60)
					{
						bririlin.unity.util.Log.Print("temp_x : " + targetX +"  temp_y : " + targetY);
						return;
					}

					// The search starts from the saved chip-exit cell when the last task was chip
					// use, otherwise from the current cell.
					if(routeSearch_) {
						//現在地から歩いて到着する地点のマップを作る時は、不動点のせいでエラーが出るので、
						//検索する目的地を変更して対応
						if(beforeUseChip_) {
							UpdateDijkstra(beforeUseChipX_,beforeUseChipY_);
						}else {
							UpdateDijkstra((int)x_, (int)y_);
						}
					}

					//■ダイクストラ法
					Node n = routeMap_[targetY][targetX];
					// The planning task is removed before steps are added, so the inserted steps
					// sit at the front of the queue.
					RemoveScript(0);
					int powNum = 0;
					// A full queue leaves no room for steps, so it is cleared with mode 2.
					if(scriptLength_ >= script_.Length) {
						ClearScript(2);
						break;
					}

					if(n == null) {

					}else {
					 // A cost above DONT_MOVE_COST means the target cannot be reached; the chip
					 // reservation is given back and the human heads home.
					 if(n.cost_ > DONT_MOVE_COST)
						{
						 if(targetChip_ != null) {
								targetChip_.AddSeekHumanAmount(-1);//消えるときは予約を減らす
									if(targetChip_.seekHumanAmount_ < 0)
									{
									 bririlin.unity.util.Log.Print("■■■■");
									}
								useChipOrder_ = 0;
						  targetChip_ = null;
						 }
						 ClearScript(3);
						 GoToHome();
						 break;
						}

						// Walking the from_ chain goes from the target back to the start, adding
						// one opcode-1 step per node at speed speed_, or 8 for a band member not
						// yet entered.
						int loopCount = 0;
						while (n != null)
						{
							int spdNow = (int)speed_;
							if(band_ && !entered_) { spdNow = 8; }
							InsertScript(1, (int)n.x_, (int)n.y_, spdNow, 0);
							n = n.from_;
							// At 545 queued tasks the rest of the route is put off: a new opcode 3
							// toward goalX_, goalY_ plans it later; loopCount caps the chain at
							// 1000 nodes.
							if(scriptLength_ >= 545) {
								AddScript(3, goalX_, goalY_, spdNow);
								break;
							}
							loopCount++;
							if(loopCount > 1000) { break; }
						}
						// An entered human going home drops the vehicle; otherwise, with a 95
						// percent roll and bicycles enabled, they ride the job's vehicle if it has
						// been discovered.
						if(entered_) {
							if(returnHome_) {
								rideVehicle_= null;
							}else if(apdat_.RandPer(95) && GetBicycleEnable()) {
								int vehicleId = GetJob().GetVehicleId();
								if(vehicleId >= 0 && form.GameForm.discoverVehicleList_[vehicleId]){
									rideVehicle_ = new data.Vehicle(GetJob().GetVehicleId());
								}
							}
						}else {
							// A human not yet entered who still has a vehicle starts it at maximum
							// speed.
							if(rideVehicle_ != null) {
								rideVehicle_.DoMaxSpeed();
							}
						}
					}
					break;

				}else if(task[0] == 2) {

					// Opcode 2 shows the pick-up: the effect plays at frame 1 and the amount is
					// set after frame 30.
					state_ = 2;
					direction_ = 3;
					if(frame_ == 1) {
						apdat_.AddEffectGetItem(GetQuaX() + 9, GetQuaY() + 2, getItemKind_);
					}

					if(frame_ > 30) { haveItemAmount_ = 1; 
						haveItemAmount_ = CulcGetItemAmount();

						// Fire bonuses add up: a base of 2 with yellow and red fire gives 2 + 3 +
						// 5 = 10.
						if(fireNowYellow_) { haveItemAmount_ += 3; }
						if(fireNowRed_) { haveItemAmount_ += 5; }
						if(fireNowRainbow_) { haveItemAmount_ += 10; }
						EraseAura2();
						RemoveScript(0); }
					break;

				}else if(task[0] == 4) {

					// Opcode 4 removes the human: carried blocks go back into the chip's build
					// reservation so they are not lost.
					if(haveBlockAmount_ > 0)	{
						targetChip_.needBuildBlockReserv_[haveBlockKind_] += haveBlockAmount_;
						haveBlockAmount_ = 0;
					}

					likeAnimal_ = form.GameForm.GetAnimalFromProductId(likeAnimalProductId_);
					if(likeAnimal_ != null)	{
						likeAnimal_.reserved_ = false;
					}
					if(targetChip_ != null) {
						targetChip_.AddSeekHumanAmount(-1);//消えるときは予約を減らす
					}
					// Clearing the presence flag and setting deleteFlag_ let the game drop this
					// human, and the queue ends after this call.
					form.GameForm.nowHumanExist_[id_] = false;
					entered_ = false;
					deleteFlag_ = true;

					RemoveScript(0);
					break;

				}else if(task[0] == 19) {

					// Opcode 19 waits at a chip that becomes home; the chip is found again in
					// allChips_ by productId in case it has been removed.
					if(targetChip_ == null) {
						bririlin.unity.util.Log.Print("targetChip_ = null の人がいます");
						break;
					}
					data.Chip tarChip = null;
					for(int i = 0; i < form.GameForm.allChips_.Size(); i++) {
						if(form.GameForm.allChips_.ElementAt(i).productId_ == targetChip_.productId_) {
							tarChip = form.GameForm.allChips_.ElementAt(i);
							break;
						}
					}
					if(tarChip == null) {
						ClearScript();
						GoToHome();
						break;
					}
					//ねぶくろに入り待ち（★連結）
					state_ = 23;
					stayHome_++;
					// After more than 100 calls the chip's productId becomes the home and the
					// human is marked as living.
					if(stayHome_ > 100) {
						InitUseChipAll();
						live_ = true;
						myHomeProductId_ = targetChip_.productId_;
						RemoveScript(0);
					}
					break;

				}else if(task[0] == 5) {
//	■――――――――――――
//	チップ使用
//	――――――――――――
					if(targetChip_ == null) {
						bririlin.unity.util.Log.Print("targetChip_ = null の人がいます");
						break;
					}
					data.Chip tarChip = null;
					for(int i = 0; i < form.GameForm.allChips_.Size(); i++) {
						if(form.GameForm.allChips_.ElementAt(i).productId_ == targetChip_.productId_) {
							tarChip = form.GameForm.allChips_.ElementAt(i);
							break;
						}
					}
					if(tarChip == null) {
						ClearScript();
						GoToHome();
						break;
					}
					if(tarChip.dir_ == 3) {
						direction_ = 3;
					}else if(tarChip.dir_ == 2) {
						direction_ = 2;
					}
					// The queue check runs only on the first frame of use, when useChipFrame_ is
					// still 0.
					if(useChipFrame_ == 0 && tarChip != null) {
						// A chip already at maxUseAmount_ turns the human away by clearing the
						// queue.
						if(tarChip.GetUseHumanAmount() >= tarChip.maxUseAmount_){
							ClearScript();
							break;
						}
						if(tarChip.waitAllCharaCome_) {
							//待ち列は急にゼロになっては集まれないので、D&L用のフラグを作って対応
							if(tarChip.reachedPeak_ && tarChip.GetUseHumanAmount() == 0) {
								tarChip.reachedPeak_ = false;
							}
							if(tarChip.reachedPeak_){
								ClearScript();
								GoToHome();
								break;
							}
							tarChip.AddUseHumanAmount(1);//待ち列に並ぶ
							// useChipOrder_ is the position in the line; with two already waiting
							// the newcomer gets 3.
							useChipOrder_ = tarChip.GetUseHumanAmount();
							if(tarChip.GetUseHumanAmount() >= tarChip.maxUseAmount_)	{
								tarChip.reachedPeak_ = true;
							}
						}else {
							useChipOrder_ = 1;
						}
					}
					// At hour 22, humans in a wait line give up and go home.
					if(apdat_.GetHour() == 22 && tarChip != null && tarChip.waitAllCharaCome_) {
						ClearScript();
						GoToHome();
						break;
					}
					useChipFrame_ = (useChipFrame_ + 1) % int.MaxValue;
					int tempMax = targetChip_.GetUseSebMaxFrame();
					int tempPosFrame = targetChip_.GetUseChipPosDis((int)x_, (int)y_);
					// The use phases are frame ranges: with a position distance of 10, posFrame is
					// 8; with tempMax 30 the use ends at 38; with a ground distance of 6 the
					// descent ends at 41.
					int posFrame = tempPosFrame / 2 + 3;
					int tempOnGroundFrame = targetChip_.GetUseChipPosDis2(GetQuaX(), GetQuaY());
					int onGroundFrame = 0;
					if(tempOnGroundFrame > 0) {
						onGroundFrame = tempOnGroundFrame / 2;
						// Kinds 77 and 39 get extra descent frames, STATE_SHABON and 5
						// respectively.
						if(targetChip_.kind_ == 77) { onGroundFrame += STATE_SHABON; }
						if(targetChip_.kind_ == 39) { onGroundFrame += 5; }
					}
					int afterUseMax = posFrame + tempMax;
					int afterUseMax2 = posFrame + tempMax + onGroundFrame;
					useChipOK_ = false;
					useChipOKProductId_ = -1;
					float[] pos = targetChip_.GetUseChipPos(useChipOrder_, posFrame, (int)x_, (int)y_);
					float posX = pos[0];
					float posY = pos[1];
					// Before posFrame the human moves onto the chip by the per-frame offset from
					// GetUseChipPos, and use is not yet allowed.
					if(useChipFrame_ < posFrame) {
						//●チップの上まで行く
						state_ = 1;
						x_ += posX; y_ += posY; direction_ = (int)pos[2];
						useChipOK_ = false;
						useChipOKProductId_ = -1;
					}else if(useChipFrame_ < afterUseMax) {
						//●チップ使用
						if(fireNowYellow_) { fireNowYellowInvisible_ = true; }
						if(fireNowRed_) { fireNowRedInvisible_ = true; }
						if(fireNowRainbow_) { fireNowRainbowInvisible_ = true; }
						EraseAura2();
						if(useChipFrame_ == targetChip_.GetFukidashiTiming() + posFrame)	{
							string talk = tarChip.GetUseTalk();
							// The literal string "null" marks a chip with no talk line.
							if(talk != "null")	{
								int[] supportTemp = targetChip_.GetFukidashiPos();
								// int.MaxValue in the first slot means no offset, so the speech
								// bubble uses its default place.
								if(supportTemp[0] == int.MaxValue) {
									SetFukidashi(talk, 40, 0);
								}else	{
									SetFukidashi(talk, 40, 0, supportTemp[0], supportTemp[1]);
								}
							}
						}
						// Order 0 means the human never joined a line, so use is abandoned.
						if(useChipOrder_ == 0) {
							ClearScript();
							break;
						}
						useChipOK_ = true;
						useChipOKProductId_ = targetChip_.productId_;

						// When the chip refuses to start, the frame is set back to posFrame - 1 so
						// the next call reaches the use phase again and checks once more, which
						// keeps the human waiting in place.
						if(!targetChip_.UseStartOk(useChipOKProductId_))	{
							useChipFrame_ = posFrame - 1;
							direction_ = targetChip_.GetUseWaitDir(useChipOrder_);
							state_ = 0;//横回転してた、棚・スイカ使用中…
							break;
						}
						// frame_ is reset on the first use frame so the use animation starts from
						// its beginning.
						if(useChipFrame_ == posFrame)	{ frame_ = 0; }
						state_ = targetChip_.GetUseState();
						direction_ = targetChip_.GetUseDirection();
						if(useChipFrame_ == targetChip_.GetMoneyTiming() + posFrame)	{
							int[] supportTemp = targetChip_.GetMoneyPos();
							// Only a positive fee shows money and adds to the chip's benefit, once
							// at the money timing frame.
							int amount = targetChip_.GetFee(GetIncome());

							if(amount > 0) {
								if(supportTemp[0] == int.MaxValue) {
									bool moneyFlag = false;
									apdat_.AddEffectGetMoney(GetQuaX() + 11, GetQuaY() - 22, amount, moneyFlag);
									targetChip_.AddBenefit(amount);
								}else {
									bool moneyFlag = false;
									apdat_.AddEffectGetMoney(GetQuaX() + 11 + supportTemp[0],
										GetQuaY() - 22 + 22 + supportTemp[1], amount, moneyFlag);
									targetChip_.AddBenefit(amount);
								}
							}
						}
					}else if(useChipFrame_ < afterUseMax2) {
						//●地面に降りる
						if(end_move_[0] == int.MaxValue) {
							end_move_ = targetChip_.GetUseChipPos2(onGroundFrame, GetQuaX(), GetQuaY());
							frame_ = 0;
						}
						float posX2 = end_move_[0];float posY2 = end_move_[1];
						// Kind 39 uses a fixed descent step instead of the computed one.
						if(targetChip_.kind_ == 39) {
							posX2 = -0.05f; posY2 = 0.05f;
						}
						state_ = 1;
						x_ += posX2; y_ += posY2; direction_ = (int)end_move_[2];
						useChipOK_ = false;
						useChipOKProductId_ = -1;
					}else {

						// Flag 1 decides whether a talk form is pushed at the end of use.
						if(main.AppData.CheckFlagAndExe(1)) { //1::デフォルトは次に進まない
							//追加入力用フォーム作り
							Assets.Scripts.data.Talk talk10 = main.AppData.GetTargetTalk(2);
							if(talk10 == null) {
								bririlin.unity.util.Log.Print("◆◆◆ MakeTalkForm エラー talkKind : " + 2 + " ◆◆◆");
							}else {
								apdat_.Push(form.SubForm.MakeTalkForm(-1, talk10));
							}
						}

						InitUseChipEndMove();
						//●回収
						data.Item tarItem = targetChip_.GetGatherItem();

						// The gathered item is dropped into the world at the human's position, two
						// below z_, and tarItem is then set to null.
						if(tarItem != null) {
							form.GameForm.dangeonItems_.AddElement(
								new data.Item(tarItem.kind_, x_, y_, z_ - 2, true));//コンフリクト回避用に位置数値格納
							tarItem = null;
						}

						if(!form.GameForm.CheckGatherMap(targetChip_)) { tarItem = null; }

			            if(tarItem != null) {
						}else {
							//チップ使用による２回経験値増加防止策
							Boolean boss = CheckProgressStatus(targetChip_);
							if(!boss) {//Status ID_WORK だけじゃなく、薪ストーブ前のワーク以外も防止

								int tempExp = 0;
								double temp = 0;

								// Fire multipliers stack in order with truncation: 10 with yellow
								// and red gives 12, then 18; each hidden flag is cleared once it
								// has been used.
								tempExp = targetChip_.GetAcquireExp();
								if(fireNowYellowInvisible_) {
									fireNowYellowInvisible_ = false;//人が来なくなるタイミングを作って解除
									tempExp = (int)(tempExp * 1.2);
								}
								if(fireNowRedInvisible_) {
									fireNowRedInvisible_ = false;//人が来なくなるタイミングを作って解除
									tempExp = (int)(tempExp * 1.5);
								}
								if(fireNowRainbowInvisible_) {
									fireNowRainbowInvisible_ = false;//人が来なくなるタイミングを作って解除
									tempExp = (int)(tempExp * 2.0);
								}
								AddExpTimeLag(0, tempExp, SHOW_EXP_LAG_TIME);

							}
						}

						useChip_[targetChip_.kind_] = true;//チップを使用させる（★連結）
						SubInterest(targetChip_.useInterest_, true);
						targetChip_.AddUseCount(1);
						// The chip type earns 1 plus half the human's level; level 7 gives 4.
						int expT = 1;
						expT += GetLv() / 2;
						main.AppData.chipData_[tarChip.kind_].AddExp(expT, true);

						// Line chips give up the spot in line and the OK count when the human
						// leaves.
						if(tarChip.waitAllCharaCome_) {
							tarChip.SubUseHumanAmount(1);
							tarChip.useChipOKAmount_--;
							tarChip.emitOptItem_ = false;
						}
						tarChip.AddSeekHumanAmount(-1);//消えるときは予約を減らす

						if(tarChip.seekHumanAmount_ < 0) {
							bririlin.unity.util.Log.Print("不具合：施設の探索人数がマイナス");
						}

						if(tarChip.eatFlag_) {
							CulcSetFire();
						}
						useChipFrame_ = 0;
						useChipOrder_ = 0;
						x_ += targetChip_.UseEndMoveX();
						y_ += targetChip_.UseEndMoveY();

						//人の簡単な動きを修正（歩くの時ならで途中でルートマップの読み直しが始まってる）
						InitPermitMap();
						MakePermitMap();
						resetPermitMapCount_ = 200;
						onceCostInvalid_ = true;

						state_ = 13;
						// The whole queue is cleared on finish, so any new task comes from below
						// or from elsewhere.
						ClearScript();

						if(tarItem != null
						&& tarItem.id_ >= 0) {

							getItemKind_ = tarItem.id_;
							frame_ = 0;
							haveItemAmount_ = 1;
							AddScript(2);
						}

						// The exit cell is saved for the route search origin in opcode 3.
						beforeUseChipX_ = (int)tarChip.x_;
						beforeUseChipY_ = (int)tarChip.y_;
						beforeUseChipX_ += tarChip.UseEndMoveX();
						beforeUseChipY_ += tarChip.UseEndMoveY();

						tarChip = null;
						targetChip_ = null;

						if(haveItemAmount_ == 0) { getItemKind_ = -1; }

						// A forced position set on the game form makes this human stop existing
						// after use.
						if(form.GameForm.forceX_ != -1 && form.GameForm.forceY_ != -1) {
							exist_ = false;
						}
					}
					break;
				}else if(task[0] == 6) {

					// Opcodes 6 and 22 break without removing themselves, so the queue stays
					// parked on them until it is cleared.
					break;
				}else if(task[0] == 7) {

//		■――――――――――――
//		飼っているキャラと話す
//		――――――――――――
					interactFrame_ = (interactFrame_ + 1) % int.MaxValue;
					// Opcode 7 is petting an owned animal; the animal is found again by productId
					// each call, and the task ends if it is gone.
					likeAnimal_ = form.GameForm.GetAnimalFromProductId(likeAnimalProductId_);
					if(likeAnimal_ == null) {
						InitLikeAnimal();
						ClearScript();
						break;
					}
					likeAnimal_.state_ = 5;

					if(interactFrame_ < 10) {
						//■――――――――――――
						//キャラの元まで近づく
						//――――――――――――
						if(likeAnimal_ != null)
						{
							likeAnimal_.x_ += 0.02f;
							likeAnimal_.y_ += 0.01f;
							likeAnimal_.dir_ = 1;
							likeAnimal_.state_ = 3;
						}
						// During the first 9 frames both step toward each other by 0.02 per frame.
						x_ -= 0.02f;
						direction_ = 3;
						state_ = 1;
					}
					if(interactFrame_ == 10) {
						direction_ = 1;
						state_ = 4;
					}
					int love = 1;
					// Love is 1 + sqrt(staSense_) / (level / 3 + 1) in integers; staSense_ 49 at
					// animal level 6 gives 1 + 7 / 3 = 3.
					love += (int)Math.Sqrt(form.GameForm.GetHumanBaseData(id_).staSense_) / (likeAnimal_.GetLv() / 3 + 1);
					if(interactFrame_ == STATE_NAWATOBI) {
						SetFukidashi(7, 30, 0);
						apdat_.AddEffectHeart(GetQuaX() + 8, GetQuaY() - 18);
						likeAnimal_.AddLove(love);
					}
					if(interactFrame_ == EFFECT_SATISFACTION_FRAME) {
						apdat_.AddEffectHeart(GetQuaX() + 8, GetQuaY() - 18);
						likeAnimal_.AddLove(love);
					}
					if(interactFrame_ == 75) {
						apdat_.AddEffectHeart(GetQuaX() + 8, GetQuaY() - 18);
						likeAnimal_.AddLove(love);
						likeAnimal_.AddLove(main.AppData.Random(love));
						// Heal comes out negative, so expT is negative: the experience shown is
						// the positive amount, and SubInterest gets the negative one; the liked
						// kind scales it by 1.5.
						int expT = -GetCulcAnimalHeal(likeAnimal_);
						if(likeAnimal_.kind_ == likeAnimalKind_){
							expT = (int)(expT * 1.5);//1.5倍
							likeAnimal_.AddLove(main.AppData.Random(love * 3));
						}
						long expTT = -expT;
						AddExpTimeLag(0, (int)expTT, SHOW_EXP_LAG_TIME);
						SubInterest(expT);
					}
					// Frames 85 to 93 step the pair back apart.
					if(interactFrame_ >= 85 && interactFrame_ < 94) {
						//■――――――――――――
						//キャラとの話を終え離れる
						//――――――――――――
						likeAnimal_.x_ -= 0.02f;
						likeAnimal_.y_ -= 0.01f;
						likeAnimal_.dir_ = 3;
						likeAnimal_.state_ = 3;
						x_ += 0.02f;
						direction_ = 1;
						state_ = 1;
					}
					if(interactFrame_ >= 94) {
						likeAnimal_.reserved_ = false;//予約解除
						InitLikeAnimal();
						ClearScript();

						int exEvenId = 10028;

						// ExEventFlag_ is indexed by the event id minus 10000, so 10028 uses slot
						// 28; the talk is pushed only the first time.
						if(!form.GameForm.ExEventFlag_[exEvenId - 10000]) {
							Assets.Scripts.data.Talk talk;
							talk = main.AppData.GetTargetTalk(54);
							apdat_.Push(
								form.SubForm.MakeTalkForm(id_, talk.text_));//エフェクトはIDくらいだから、IDだけの送信で実行しても良さそう
							form.GameForm.SetExEventFlagTrue(exEvenId);
						}

					}
					break;
				}else if(task[0] == 8) {

					// Opcode 8 is fishing: likeAnimal_ is the fish, and state 6 set on frame 1
					// keeps the task alive after the fish is gone.
					interactFrame_ = (interactFrame_ + 1) % int.MaxValue;
					likeAnimal_ = form.GameForm.GetAnimalFromProductId(likeAnimalProductId_);
					if(likeAnimal_ == null && state_ != 6) {
						ClearScript();
						break;
					}
					if(interactFrame_ == 1) {
						state_ = 6;
						frame_ = 0;
					}
					if(interactFrame_ == 90) {
						// Frames 90 to 108 nudge the fish, found in allAnimal_ by productId, by
						// fixed steps to show it struggling; a missing fish skips the nudge.
						for(int i = 0; i < form.GameForm.allAnimal_.Size(); i++) {
							data.Animal an;
							an = form.GameForm.allAnimal_.ElementAt(i);
							if(an == null || likeAnimal_	== null) { continue; }
							if(an.productId_ == likeAnimal_.productId_) {
								an.y_ -= 0.1;
								an.dir_ = 0;
								break;
							}
						}
					}

					if(interactFrame_ == 91) {
						for(int i = 0; i < form.GameForm.allAnimal_.Size(); i++) {
							data.Animal an;
							an = form.GameForm.allAnimal_.ElementAt(i);
							if(an == null || likeAnimal_	== null) { continue; }
							if(an.productId_ == likeAnimal_.productId_) {
								an.y_ -= 0.1;
								an.dir_ = 0;
								break;
							}
						}
					}

					if(interactFrame_ == 92) {
						for(int i = 0; i < form.GameForm.allAnimal_.Size(); i++) {
							data.Animal an;
							an = form.GameForm.allAnimal_.ElementAt(i);
							if(an == null || likeAnimal_	== null) { continue; }
							if(an.productId_ == likeAnimal_.productId_) {
								an.y_ += 0.1;
								an.dir_ = 2;
								break;
							}
						}
					}

					if(interactFrame_ == 93) {
						for(int i = 0; i < form.GameForm.allAnimal_.Size(); i++) {
							data.Animal an;
							an = form.GameForm.allAnimal_.ElementAt(i);
							if(an == null || likeAnimal_	== null) { continue; }
							if(an.productId_ == likeAnimal_.productId_) {
								an.y_ += 0.1;
								an.dir_ = 2;
								break;
							}
						}
					}

					if(interactFrame_ == 94) {
						for(int i = 0; i < form.GameForm.allAnimal_.Size(); i++) {
							data.Animal an;
							an = form.GameForm.allAnimal_.ElementAt(i);
							if(an == null || likeAnimal_	== null) { continue; }
							if(an.productId_ == likeAnimal_.productId_) {
								an.x_ -= 0.1;
								an.dir_ = 3;
								break;
							}
						}
					}

					if(interactFrame_ == 95) {
						for(int i = 0; i < form.GameForm.allAnimal_.Size(); i++) {
							data.Animal an;
							an = form.GameForm.allAnimal_.ElementAt(i);
							if(an == null || likeAnimal_	== null) { continue; }
							if(an.productId_ == likeAnimal_.productId_) {
								an.x_ -= 0.1;
								an.dir_ = 3;
								break;
							}
						}
					}

					if(interactFrame_ == 96) {
						for(int i = 0; i < form.GameForm.allAnimal_.Size(); i++) {
							data.Animal an;
							an = form.GameForm.allAnimal_.ElementAt(i);
							if(an == null || likeAnimal_	== null) { continue; }
							if(an.productId_ == likeAnimal_.productId_) {
								an.x_ -= 0.1;
								an.dir_ = 3;
								break;
							}
						}
					}

					if(interactFrame_ == 97) {
						for(int i = 0; i < form.GameForm.allAnimal_.Size(); i++) {
							data.Animal an;
							an = form.GameForm.allAnimal_.ElementAt(i);
							if(an == null || likeAnimal_	== null) { continue; }
							if(an.productId_ == likeAnimal_.productId_) {
								an.x_ += 0.1;
								an.dir_ = 1;
								break;
							}
						}
					}

					if(interactFrame_ == 98) {
						for(int i = 0; i < form.GameForm.allAnimal_.Size(); i++) {
							data.Animal an;
							an = form.GameForm.allAnimal_.ElementAt(i);
							if(an == null || likeAnimal_	== null) { continue; }
							if(an.productId_ == likeAnimal_.productId_) {
								an.x_ += 0.1;
								an.dir_ = 1;
								break;
							}
						}
					}

					if(interactFrame_ == 99) {
						for(int i = 0; i < form.GameForm.allAnimal_.Size(); i++) {
							data.Animal an;
							an = form.GameForm.allAnimal_.ElementAt(i);
							if(an == null || likeAnimal_	== null) { continue; }
							if(an.productId_ == likeAnimal_.productId_) {
								an.x_ += 0.1;
								an.dir_ = 1;
								break;
							}
						}
					}

					if(interactFrame_ == 100) {
						for(int i = 0; i < form.GameForm.allAnimal_.Size(); i++) {
							data.Animal an;
							an = form.GameForm.allAnimal_.ElementAt(i);
							if(an == null || likeAnimal_	== null) { continue; }
							if(an.productId_ == likeAnimal_.productId_) {
								an.x_ += 0.3;
								an.dir_ = 1;
								break;
							}
						}
					}

					if(interactFrame_ == 102) {
						for(int i = 0; i < form.GameForm.allAnimal_.Size(); i++) {
							data.Animal an;
							an = form.GameForm.allAnimal_.ElementAt(i);
							if(an == null || likeAnimal_	== null) { continue; }
							if(an.productId_ == likeAnimal_.productId_) {
								an.x_ -= 0.3;
								an.dir_ = 3;
								break;
							}
						}
					}

					if(interactFrame_ == 104) {
						for(int i = 0; i < form.GameForm.allAnimal_.Size(); i++) {
							data.Animal an;
							an = form.GameForm.allAnimal_.ElementAt(i);
							if(an == null || likeAnimal_	== null) { continue; }
							if(an.productId_ == likeAnimal_.productId_) {
								an.x_ += 0.3;
								an.dir_ = 1;
								break;
							}
						}
					}

					if(interactFrame_ == 106) {
						for(int i = 0; i < form.GameForm.allAnimal_.Size(); i++) {
							data.Animal an;
							an = form.GameForm.allAnimal_.ElementAt(i);
							if(an == null || likeAnimal_	== null) { continue; }
							if(an.productId_ == likeAnimal_.productId_) {
								an.x_ -= 0.3;
								an.dir_ = 3;
								break;
							}
						}
					}

					if(interactFrame_ == 107) {
						for(int i = 0; i < form.GameForm.allAnimal_.Size(); i++) {
							data.Animal an;
							an = form.GameForm.allAnimal_.ElementAt(i);
							if(an == null || likeAnimal_	== null) { continue; }
							if(an.productId_ == likeAnimal_.productId_) {
								an.y_ += 0.3;
								an.dir_ = 2;
								break;
							}
						}
					}

					if(interactFrame_ == 108) {
						for(int i = 0; i < form.GameForm.allAnimal_.Size(); i++) {
							data.Animal an;
							an = form.GameForm.allAnimal_.ElementAt(i);
							if(an == null || likeAnimal_	== null) { continue; }
							if(an.productId_ == likeAnimal_.productId_) {
								an.y_ -= 0.3;
								an.dir_ = 0;
								break;
							}
						}
					}

					if(interactFrame_ == 109) {
						// At frame 109 the catch is settled: a success drops the fish's item at
						// its position and stores its experience for later.
						int rare = 0;
						for(int i = 0; i < form.GameForm.allAnimal_.Size(); i++) {
							data.Animal an;
							an = form.GameForm.allAnimal_.ElementAt(i);
							if(an != null && likeAnimal_	!= null && an.productId_ == likeAnimal_.productId_) {
								int getRate = 5;
								if(CheckFishSuccess(an)) {
									rare = an.rare_;
									int itemKind = an.fishGetItem_;
									data.Item baseItem;
									baseItem = main.AppData.GetTargetItem(itemKind);
									form.GameForm.dangeonItems_.AddElement(
										new data.Item(baseItem.kind_,
											(int)(form.GameForm.allAnimal_.ElementAt(i).x_),
											(int)(form.GameForm.allAnimal_.ElementAt(i).y_),
											(int)(form.GameForm.allAnimal_.ElementAt(i).z_), true));//コンフリクト回避用に位置数値格納
									apdat_.AddEffectSummonHanabi(form.GameForm.allAnimal_.ElementAt(i).GetQuaX() + 4,
										form.GameForm.allAnimal_.ElementAt(i).GetQuaY());
									fishExp_ = an.GetFishExp();
									int exEvenId = 10034;
									if(!form.GameForm.ExEventFlag_[exEvenId - 10000]) {
										form.GameForm.SetExEventFlagTrue(exEvenId);
									}
									nowFishingSuccess_ = true;
								}else {
									SetFukidashi(10, 40, 0);
									nowFishingSuccess_ = false;
								}
								// Win or lose, the fish leaves the area's count and is removed
								// from allAnimal_, which is why the loop breaks right after.
								int areaId = form.GameForm.GetAreaProductId((int)an.x_, (int)an.y_);
								form.GameForm.SubAreaFishCount(areaId);
								form.GameForm.allAnimal_.RemoveElementAt(i);

								break;
							}
						}
						// A kind-1 challenge adds the catch's rarity (0 on a miss) and counts one
						// attempt.
						if(form.GameForm.nowChallenge_.kind_== 1)
						{
							form.GameForm.nowChallenge_.opt1_ += rare;
							form.GameForm.nowChallenge_.opt2_++;
						}
					}
					// Experience is granted 14 frames after the catch, only on success.
					if(interactFrame_ == 123 && nowFishingSuccess_) {
						AddExpTimeLag(0, fishExp_, SHOW_EXP_LAG_TIME);
						fishExp_ = 0;
					}
					// At frame 148 the counter resets and the fishing point at the human's cell is
					// released.
					if(interactFrame_ >= 148) {
						interactFrame_ = 0;
						int lineSetPosX = (int)x_;
						int lineSetPosY = (int)y_;
						form.GameForm.SetUseFishPoint(lineSetPosX, lineSetPosY, false);
						InitLikeAnimal();
						ClearScript();
					}
					break;
				}else if(task[ 0 ] == 9) {

					//●active で上書きされた状態でのみ使う、自分専用のイベント準備
					if(apdat_.GetHour() >= 22) {
						ClearScript();
						break;
					}
					state_ = 0;
					direction_ = nowEvent_.GetHumanArriveDir(nowEventAttendId_);
					nowEvent_.SetHumanArriveReady(nowEventAttendId_, 0);
					// Once every attendee is ready, the task becomes opcode 10 with frame_ reset.
					if(nowEvent_.IsStartOk()) {
						//●参加者全員が揃ったら実行
						RemoveScript(0);
						AddScript(10);
						frame_ = 0;

						// Only attendee 0 places the event's option tool, so it is placed once;
						// tool kind 8 also adds a kind 9 tool.
						if(nowEventAttendId_ == 0 && nowEvent_.CheckHaveOption()) {
							int time = nowEvent_.GetOptionTime();
							int optionKind = nowEvent_.GetOptionKind();
							int dangeonToolKind = EventOptKindToDangeonKind(optionKind);

								form.GameForm.dangeonTools_.AddElement(
									new data.DangeonTool(dangeonToolKind, x_, y_, z_, direction_,
										null, false, time));
								if(dangeonToolKind == 8) {
									form.GameForm.dangeonTools_.AddElement(
										new data.DangeonTool(9, x_, y_, z_, direction_, null, false, time));
								}
						}
					}
					break;
				}else if(task[ 0 ] == 10) {

					direction_ = nowEvent_.GetHumanArriveDir(nowEventAttendId_);
					fishDir_ = nowEvent_.GetHumanArriveDir(nowEventAttendId_);
					// Opcode 10 performs the event with the pose and length it gives for this
					// attendee.
					int temp = nowEvent_.GetEventState(nowEventAttendId_);
					int temp2 = nowEvent_.GetEventTime(nowEventAttendId_);
					state_ = temp;
					if(frame_ >= temp2) {
						// Attendee 0 removes the event area by productId when the event ends.
						if(nowEventAttendId_ == 0) {
							for(int i = 0; i < form.GameForm.allEventArea_.Size(); i++) {
								if(form.GameForm.allEventArea_.ElementAt(i).productId_ == nowEventProductId_) {
									form.GameForm.allEventArea_.RemoveElementAt(i);
								}
							}
						}
						int[] tempArray = nowEvent_.GetEventExp();
						// Slot 1 of the experience array is the amount each attendee earns.
						int tempExp = tempArray[1];
						AddExpTimeLag(0, tempExp, SHOW_EXP_LAG_TIME);
						ClearScript();
						nowEventAttendId_ = -1;
						nowEvent_ = null;

						// Event 10035 runs once, guarded by its flag in slot 35.
						int exEvenId = 10035;
						if(!form.GameForm.ExEventFlag_[exEvenId - 10000]) {
							data.FixEvent ev;
							ev = main.AppData.GetTargetEvent(exEvenId);
							ev.ExeEvent();
							form.GameForm.SetExEventFlagTrue(exEvenId);
						}
					}
					break;
				}else if(task[0] == 12) {

					//●入る時：寝る
					state_ = 10;
					direction_ = 3;
					// Opcode 12 uses task[1] as its frame counter: interest changes by -3 at 20,
					// and the sleep ends at 80.
					task[1] = (task[1] + 1) % int.MaxValue;
					if(task[1] == 20) {
						SubInterest(-3, true);
					}

					if(task[1] >= 80) {
						ClearScript();
					}
					break;
				} else if(task[0] == 22) {
					break;
				} else if(task[0] == 17) {

					//●チャレンジ達成
					//1503 「投票所まで移動」
					task[3] = (task[3] + 1) % int.MaxValue;
					data.Chip voting = form.GameForm.GetPosChip((int)x_, (int)y_);
					if(voting == null || voting.kind_ != 3) {
						ClearScript();
						SubInterest(999999);
						if(voting != null) {voting.useOk_ = true;}
					}else if(task[3] <= 7) {
						state_ = 1;
						direction_ = 1;
						x_ += 0.05f;
						y_ += 0.04f;
					}else	{
						state_ = 20;
						direction_ = 3;
						//1500 「チャレンジしてる間頻繁にスコアアップ」
						if(task[3] % 10 == 0 && form.GameForm.nowChallenge_.kind_== 2)	{
							int rate = (int)Math.Sqrt(form.GameForm.GetHumanBaseData(id_).GetStaIQ_()) / 2 + 1 + main.AppData.Random(2);
							form.GameForm.nowChallenge_.opt1_ += rate;
							int x = voting.GetQuaX();
							int y = voting.GetQuaY();
							apdat_.AddEffectScoreUp(x + 15, y + 5, rate);
						}
						// At 40 ticks the task ends: interest is drained, the chip reopens and the
						// challenge is marked as done.
						if(task[3] >= 40) {
							ClearScript();
							SubInterest(999999);
							voting.useOk_ = true;
							challengeActioned_ = true;
						}

					}
					break;
				} else if(task[0] == 23) {

					//●チャレンジ達成
					//1500 「チャレンジしてる間頻繁にスコアアップ」
					task[3] = (task[3] + 1) % int.MaxValue;
					data.DangeonTool egg = null;
					// The egg is the last tool of kind 0 in the list; with none, the task ends.
					for(int i = 0; i < form.GameForm.dangeonTools_.Size(); i++) {
						if(form.GameForm.dangeonTools_.ElementAt(i).kind_ == 0) {
							egg = form.GameForm.dangeonTools_.ElementAt(i);
						}
					}
					if(egg == null) {
						ClearScript();
						SubInterest(999999);
					}else if(task[3] <= 7) {
						state_ = 1;
						direction_ = 1;
						x_ += 0.05f;
						y_ += 0.04f;
					}else	{
						state_ = STATE_EGG;
						direction_ = 3;
						// Only a kind-3 challenge scores, using staSense_ the same way opcode 17
						// uses IQ.
						if(task[3] % 10 == 0 && form.GameForm.nowChallenge_.kind_== 3)	{
							int rate = (int)Math.Sqrt(form.GameForm.GetHumanBaseData(id_).staSense_) / 2 + 1 + main.AppData.Random(2);
							form.GameForm.nowChallenge_.opt1_ += rate;
							int x = GetQuaX();
							int y = GetQuaY();
							apdat_.AddEffectScoreUp(x, y, rate);
						}
						if(task[3] >= 40) {
							ClearScript();
							SubInterest(999999);
							challengeActioned_ = true;
						}
					}
					break;
				}else if(task[ 0 ] == 11) {
					// Opcode 11 digs: while digTime_ is above 96 the human walks toward the dig
					// spot, one count per call, and frame_ resets at 96.
					if(digTime_ > 96) {
						x_ += 0.08f;y_ += 0.05f;
						direction_ = 1;
						state_ = 1;
						digTime_--;
						if(digTime_ == 96)
						{frame_ = 0;}
					}else {
						state_ = 8;
						direction_ = 3;
					//●採掘対象のブロックを調査
						data.Block testB = form.GameForm.allBlock_[(int)x_][(int)y_][(int)z_];
						if(testB != null)
						{
							// A block with no buried item ends the dig at once, giving 10
							// experience if an item kind is held.
							if(testB.buryItem_ == null)
							{
								digTime_ = 0;

								if(digTime_ == 0)
								{
									RemoveScript(0);
									if(getItemKind_ != -1) {
										int expT = 10;
										AddExpTimeLag(0, expT, SHOW_EXP_LAG_TIME);
										frame_ = 0;
										getItemKind_ = -1;
									}
								}
							}else if(testB.kind_ == 5) {
								//サボテンの時の処理
								if(digTime_ > 20) { digTime_ = 20;}
								digTime_--;
								if(digTime_ <= 0) { RemoveScript(0); }
							}else if((int)z_ < 6 && digTime_ > 0 && testB.kind_ != 5) {
							int tempTiming = 34;
							if(digTime_ > 0) { digTime_--; }
							if(digTime_ == tempTiming)
							{
								switch(main.AppData.random_.NextInt(3))
								{
								case 0: SetFukidashi(0, 15, 0);break;
								case 1: SetFukidashi(2, 15, 0);break;
								case 2: SetFukidashi(1, 15, 0);break;
								}
							}
							if(digTime_ == tempTiming - 3)
							{
								//★最終タイミングで「回収」による他の影響を受けた場合に、
								//アイテム回収が完了しなくなるので、ここで不確かな判定してる
								data.Item supportItem = testB.Crash(testB, false, false, false, true);
								if(supportItem != null) { getItemKind_ = supportItem.kind_; }
							}
							// When the countdown ends, a found item earns 10 experience and the
							// held kind is cleared.
							if(digTime_ == 0) {
								RemoveScript(0);
								if(getItemKind_ != -1) {
									int expT = 10;
									AddExpTimeLag(0, expT, SHOW_EXP_LAG_TIME);
									frame_ = 0;
									getItemKind_ = -1;
								}
							}
							}
						}else {
							// With no block there, the dig is cut to at most 20 calls and ends
							// with nothing found.
							if(digTime_ > 20) { digTime_ = 20;}
							digTime_--;
							if(digTime_ <= 0) { RemoveScript(0); }
						}
					}
					break;
				}else if(task[ 0 ] == 13) {

					// Opcode 13 is the ride-on animation: after 22 calls both ride counters reset,
					// ending any braking.
					rideOnFrame_++;
					state_ = 1;
					if(rideOnFrame_ >= 22)	{
						rideStopFrame_ = 0;
						rideOnFrame_ = 0;
						RemoveScript(0);
					}
					break;
				}
			}
		}
	}
}
