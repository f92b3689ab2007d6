/*
 * Runs the main game screen: a per-frame update, drawing, and the mapping between touch components
 * and the screen's fields. _update decides each call whether time runs (timeControl_ 0) or is
 * paused (1) from the placement and menu state. It validates road or area placement, runs heavier
 * work only when frameCount is 0, and updates entities only while time runs. Draw clamps the zoom
 * and paints the layers through _draw. GetTouchValue and SetTouchValue select a field by the upper
 * 16 bits of a touch type, and many SetTouchValue cases set flags that the next _update consumes,
 * such as resetCameraPosition_, sortBuildListFlag_ and readyValue_.
 */
using System;
using bririlin.unity;
using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.unity.surface;


using bririlin.common.cfg;
using data;


using system.form;
using game;
using main;
using surface;
using LitJson;






namespace form
{
	public partial class GameForm : MyFormBase
	{
		/// <summary>
		/// Returns the result of Push(menu_) when soft label 3 is pushed and true otherwise. The
		/// timeControl_ value chosen in the middle of this method decides whether humans, animals,
		/// tools and chips update later in the same call.
		/// </summary>
		public bool _update(int frameCount)
		{
			if (menuMode_ == 0) {
				enableCursorMove_ = true;
				oldAreaKind_ = -1;
			}
			
			// In build menu mode (1), the left label comes from state 6. The right label becomes 1
			// while area 0 or 1 is chosen or the chip being placed can't be reflected.
			if (menuMode_ == 1) {
				
				SetStateSoftLabel(6);
				if (nowSetArea_ == 1 || nowSetArea_ == 0) {
					SetSoftLabel(SOFT_NONE, 1);
				}
				if (nowSetChip_ != null && nowSetChip_.cantReflect_) {
					SetSoftLabel(SOFT_NONE, 1);
				}
				
			} else {
				tabChipSelect_ = 0;
			}
			
			// This reads the timeControl_ value from the previous call, so the fee popup waits
			// until time runs, and clearing the string afterwards makes it show only once.
			if (timeControl_ == 0 && entranceFeeStr_ != string.Empty) {
				AppData.GetInstance().AddPopupEntranceFee(entranceFeeStr_, 80);
				entranceFeeStr_ = string.Empty;
			}
			UpdateFever();
			
			// Road placement is active while setRoadModeVal_ >= 0. Soft label 26 cancels it,
			// setting every endpoint and the road kind back to -1.
			if (setRoadModeVal_ >= 0) {
				SetSoftLabel(SOFT_NONE, 26);
				if (apdat_.IsPushSoftLabel(26)) {
					
					setRoadModeVal_ = -1;
					SetSoftLabel(SOFT_NONE, SOFT_NONE);
					
					setRoadStartX_ = -1;
					setRoadStartY_ = -1;
					setRoadEndX_ = -1;
					setRoadEndY_ = -1;
					InitTargetRectBlock();
					ResetAllBlockOffScreen();
					select_ = -1;
					nowSetRoadKind_ = -1;
				}
				// The result flags are cleared and then rebuilt from the map after placement, so
				// each call reports only the current candidate road.
				onAreaRoad_ = false;
				mikaitakuRoad_ = false;
				waterRoad_ = false;
				noHaveCost_ = false;
				MakeAfterSetMap();
				bool over5 = IsSetOkRoad();
				bool w = IsWaterRoad();
				bool mikai = IsUnExplorerRoad();
				bool area = IsOnAreaRoad();
				
				CulcSetRoadCost();
				// Checks run in priority order: no cost, on an area, unexplored, water, then
				// width. A road that is both on an area and over water sets only onAreaRoad_.
				if (needSetRoadDig < 0) {
					cantSelectCursor_ = true;
					noHaveCost_ = true;
				} else if (area) {
					cantSelectCursor_ = true;
					onAreaRoad_ = true;
				} else if (mikai) {
					cantSelectCursor_ = true;
					mikaitakuRoad_ = true;
				} else if (w) {
					cantSelectCursor_ = true;
					waterRoad_ = true;
				} else if (over5) {
					// overBroadRoad_ is written only in these last two branches, so in the other
					// cases it keeps its earlier value.
					cantSelectCursor_ = false;
					overBroadRoad_ = false;
				} else {
					cantSelectCursor_ = true;
					overBroadRoad_ = true;
				}
				
				
			}
			
			SubForm.reduceEffectBoost_ = false;
			updateHutiFlag_ = true;
			updateAreaHutiFlag_ = true;
			
			// One-shot countdown: any positive value is decremented each call, and all offscreens
			// are reset only on the call that reaches 0.
			if (resetAllStaticWait_ > 0) {
				resetAllStaticWait_--;
				if (resetAllStaticWait_ == 0) {
					ResetOffscreenAll(12);
				}
			}
			
			// This chain sets the pause state in priority order: burying an item, placing a
			// challenge egg or seedling, road mode, then a build selection in build modes 0 to 2.
			// When menuMode_ is 1 with a selection but another buildMode_, timeControl_ is left as
			// it was.
			if (buryItemNow_ != null) {
				timeControl_ = 1;
				SetReformString("どこに埋めますか？",0,CONTEST_NEW_ALL,0);
				
			} else if (nowSetChallengeEgg_ || nowSetChallengeNaegi_) {
				timeControl_ = 1;
				SetSoftLabel(SOFT_NONE, 1);
				// Cancelling the challenge placement sets its kind back to 0, restores every
				// settable position and marks offscreens 0 to 5 for redraw.
				if (apdat_.IsPushSoftLabel(1)) {
					
					nowSetChallengeEgg_ = false;
					nowSetChallengeNaegi_ = false;
					SetStateSoftLabel(1);
					
					nowChallenge_.kind_ = 0;
					SetAllSettablePos(true);
					for (int i = 0; i < 6; i++) {
						ResetOffscreenId(i,12);
					}
				} 
				
				
			} else if (setRoadModeVal_ >= 0) {
				timeControl_ = 1;
				UpdateSetRoadRect();
			} else if (menuMode_ == 1 && buildSelect_ >= 0) {
				if (buildMode_ == 0 || buildMode_ == 1 || buildMode_ == 2) {
					timeControl_ = 1;
					setSoftKeyBuildMode();
				}
			} else {
				timeControl_ = 0;
			}
			// The chip count is captured here and compared with the previous call's count further
			// down.
			nowChipAmount_ = allChips_.Size();
			CheckComeBand();
			
			
			// Digging, scrolling, event timers and placement checks run only when frameCount is 0.
			if (frameCount == 0) {
				
				bool tapHahen = false;
				// A tap on a chip standing on an area product also triggers DigAction(true), in
				// addition to the tool action below.
				if (touchChip_ != null) {
					if (GetAreaProductId((int)touchChip_.x_, (int)touchChip_.y_) != -1) {
						tapHahen = true;
					}
				}
				if (tapHahen) {
					DigAction(true);
				}
				
				// Tools 1 and 2 bomb 3x3 and 5x5, tools 3 and 4 use the same sizes with the extra
				// flag, and any other value does a plain dig.
				if (nowSelectDigTool_ == 1) {
					
					DoBomb(3, 3);
					
				} else if (nowSelectDigTool_ == 2) {
					
					DoBomb(5, 5);
					
				} else if (nowSelectDigTool_ == 3) {
					DoBomb(3, 3, true);
				} else if (nowSelectDigTool_ == 4) {
					DoBomb(5, 5, true);
				} else {
					
					DigAction();
				}
				
				CameraAutoScroll();
				
				// Same one-shot countdown pattern as above, used for the ground layer's static
				// reset.
				if (resetGroundStatic_ > 0) {
					resetGroundStatic_--;
					if (resetGroundStatic_ == 0) {
						ResetStaticId(4);
					}
				}
				
				// Each talk timer opens its talk form once, on the call where it reaches 0.
				if (showTalk14_ > 0) {
					showTalk14_--;
					if (showTalk14_ == 0) {
						MakeTalkForm2(SAVE_DATA_EX_SUMMON_ANIMAL_SELECT);
					}
				} 
				if (showTalk30_ > 0) {
					showTalk30_--;
					if (showTalk30_ == 0) {
						MakeTalkForm2(30);
					}
				}
				if (showTalk31_ > 0) {
					showTalk31_--;
					if (showTalk31_ == 0) {
						MakeTalkForm2(31);
					}
				}
				
				CheckEventFlag();
				
				// Area placement check: it scans the 60x60 target mask and stores the first
				// failure. Codes are 0 existing area, 1 water, 2 unopened, 3 outside the
				// restricted area or y > 54, 4 chip present, 5 mixed depth, 7 depth 5 present and
				// 8 depth 3 or less. A value of -1 means the area can be placed.
				if (buildSelect_ == 2 && nowSetArea_ >= 0 && select_ >= 0) {
					
					
					cantSetArea_ = -1;
					int firstDepth = -1;
					bool depthSame = true;
					bool depthOver2 = false;
					bool depthUnder4 = false;
					for (int x = 0; x < 60; x++) {
						// The inner break only leaves the y loop, so this check stops the x loop
						// once a code is set.
						if (cantSetArea_ != -1) {
							break;
						}
						for (int y = 0; y < 60; y++) {
							if (targetBlockRectTemp_[x][y]) {
								
								// The reference depth is taken from the first target cell whose
								// depth is within 0 to 6, and cells outside that range never count
								// as a mismatch.
								if (firstDepth == -1) {
									int d = GetPosDepth(x, y);
									if (d>= 0 && d <= 6) {
										firstDepth = GetPosDepth(x, y);
									}
								}
								int depth = GetPosDepth(x, y);
								// The depth flags build up across cells. For example, if the first
								// cell has depth 4 and the next has depth 5, depthSame turns false
								// there and code 5 is reported before code 7.
								if (depth>= 0 && depth <= 6 && depth != firstDepth) {
									depthSame = false;
								}
								if (depth == 5) {
									depthOver2 = true;
								}
								if (depth <= 3) {
									depthUnder4 = true;
								}
								if (GetAreaKind(x, y) >= 0) {
									cantSetArea_ = 0;
									break;
								}
								//水
								if (GetPointWaterAmount(x, y) > 0) {
									cantSetArea_ = 1;
									break;
								}
								//まだ開けていない場所
								if (!GetOpenMap(x, y)) {
									cantSetArea_ = 2;
									break;
								}
								if (!CheckInnerRestrictArea(x, y)) {
									cantSetArea_ = 3;
									break;
								}
								//エリアにチップ
								if (GetPosChip(x, y) != null) {
									cantSetArea_ = 4;
									break;
								}
								
								if (!depthSame) {
									cantSetArea_ = 5;
									break;
								}
								
								if (depthOver2) {
									cantSetArea_ = 7;
									break;
								}
								// Rows above 54 are rejected with the same code 3 as cells outside
								// the restricted area.
								if (y > 54) {
									cantSetArea_ = 3;
									break;
								}
								
								
								if (depthUnder4) {
									cantSetArea_ = 8;
									break;
								}
								
								
								
							}
						}
					}
				}
				

				
				OccurSpot();
				OccurZone();
				UpdateSpotInfo();
				UpdateZoneInfo();
				UpdateParkUpEff();
				UpdateNowUpEff();
				CulcBlockBonusStaySum();
				UpdateBbsdataAll();
				
				DoDikstraReservMap(3);
				nowSlideDone_ = false;
				tempFrame_ ++;
				UpdateTouchBar();
				
				noHaveDontShowCursor_ = false;
				
				// A change in the restricted area bounds marks offscreen 6 for redraw, and the
				// bounds are stored only after the comparison.
				if (oldRestrictX_ != RESTRICT_AREA_X || oldRestrictY_ != RESTRICT_AREA_Y) {
					ResetOffscreenId(6,29);
				}
				oldRestrictX_ = RESTRICT_AREA_X;
				oldRestrictY_ = RESTRICT_AREA_Y;
				
				
				
				
				// A slide of more than 5 in either direction drops a pending second-tap
				// confirmation, which SetTouchValue stores in readyValue_.
				if (nowSlide_ > 5f || nowSlide_ < -5f) {
					readyValue_ = -1;
				}
				
				// Scroll inertia: the slide is subtracted from both scroll values and then decays
				// by 0.8. For example, 10 becomes 8 and then 6.4. The int cast means a slide below
				// 1 no longer moves the scroll, although it keeps decaying.
				if (nowSlideReduce_ && !nowSlideDone_) {
					makeInfoScroll_ -= (int)nowSlide_;
					scrollValue_ -= (int)nowSlide_;
					AdjustScrollValue();
					nowSlide_ = nowSlide_ * 0.8f ;
					if (nowSlide_ != 0) {
						nowSlideDone_ = true;
					}
					
				}
				
				if (makeInfoScroll_ < 0) {
					makeInfoScroll_ = 0;
				}
				
				
				// Build selection 1 refreshes make info 0, and build selection 2 refreshes make
				// info 2.
				if (buildSelect_ > 0) {
					switch (buildSelect_) {
						case 1:
							SubForm.UpdateMakeInfo(0);
							break;
						case 2:
							SubForm.UpdateMakeInfo(2);
							break;
					}
				}
				
				
				
			}
			
			
			// In build selection 2, tabs 0 to 3 place chips, so a pending block is dropped, and
			// tab 4 places blocks, so a pending chip is dropped.
			if (buildSelect_ == 2 && tabChipSelect_ < 4) {
				nowSetBlock_ = null;
			} else if (buildSelect_ == 2 && tabChipSelect_ == 4) {
				nowSetChip_ = null;
			} 
			// A change in the chip count since the previous call marks offscreen 8 for redraw.
			if (nowChipAmount_ != oldChipAmount_) {
				ResetOffscreenId(8, 12);
			}
			oldChipAmount_ = nowChipAmount_;
			CheckCrashReserv();
			CheckCantSelect();
			MakeDijkstraMapVectorList();
			if (nowSetChallengeEgg_ || nowSetChallengeNaegi_) {
				SetSoftLabel(SOFT_NONE, SOFT_NONE);
			}
			
			// Challenge kinds 1 to 3 use BGM 4. Otherwise fever uses 2 and normal play uses 1, and
			// the choice is passed to PlayBgm on every call.
			int nowBgm = 0;
			switch (nowChallenge_.kind_) {
				case 1:
					nowBgm = 4;
					break;
				case 2:
					nowBgm = 4;
					break;
				case 3:
					nowBgm = 4;
					break;
				default:
					if (nowFever_) {
						nowBgm = 2;
					} else {
						nowBgm = 1;
					}
					break;
			}
			apdat_.PlayBgm(nowBgm);
			
			UpdateSouhyou();
			CulcSetRoadCost();
			
			// Entities and time advance only while time is not paused, and time progresses only in
			// state 1, with a counter maximum of 120.
			if (timeControl_ != 1) {
				for (int i = 0; i < allHumans_.Size(); i++) {
					allHumans_.ElementAt(i).Update();
				}
				
				int counterMax = 120;
				if (state_ == 1) {
					ProgressTime(counterMax, frameCount);
				}
				
				SummonSuzume();
				
				for (int i = 0; i < allAnimal_.Size(); i++) {
					allAnimal_.ElementAt(i).Update();
				}
				
				GenerateCloud();
				
				for (int i = 0; i < dangeonTools_.Size(); i++) {
					dangeonTools_.ElementAt(i).Update();
				}
				for (int i = 0; i < allChips_.Size(); i++) {
					allChips_.ElementAt(i).Update();
				}
			}
			
			// Blocks and the cursor update even while time is paused.
			BlockUpdate();
			UpdateCursor();
			
			UpDateInfoItemList();
			
			// Queued popups advance only when this form is on top, nothing is being built
			// (buildSelect_ -2) and no challenge placement is active.
			if (formMan_.GetTopForm() == this && buildSelect_ == -2) {
				if (!(nowSetChallengeEgg_ || nowSetChallengeNaegi_)) {
					apdat_.UpdatePopupBuffer();
				}
			}
			
			if (buildPaintMode_ == 0) {
				needHaveWater_ = 10;
			}
			
			//シミュレーションボタン
			if (apdat_.IsPushSoftLabel(3)) {
				// Returning here skips the rest of the call, including the position checks,
				// pursuit camera and preview placement.
				return Push(menu_);
			}
			//町づくりボタン
			if (apdat_.IsPushSoftLabel(SAVE_DATA_EX_15)) {
				
				
				// Toggles build mode. Leaving it clears every target and selection and sets
				// buildSelect_ back to -2.
				if (menuMode_ == 0) {
					ToBuildMode();
				} else {
					menuMode_ = 0;
					targetBlockTemp_ = null;
					targetBlock_ = null;
					buildSelect_ = -2;
					select_ = 0;
					buildSelectFrame_ = 0;
					targetBlockTemp_ = null;
					targetBlock_ = null;
					targetChip_ = null;
					SetStateSoftLabel(1);
				}
				
			}
			//セーブボタン
			if (apdat_.IsPushSoftLabel(SAVE_DATA_EX_SUMMON_ANIMAL_SELECT)) {
				apdat_.SaveGame();
			}
			
			
			// Tab 5 forces the right label to 1. When building with nothing selected, the left
			// label becomes 27 (the sort button) unless the sort menu is open or tab 6 is active.
			if (tabChipSelect_ == 5) {
				SetSoftLabel(SOFT_NONE, 1);
			} else if (buildSelect_ > 0 && select_ < 0) {
				SetSoftLabel(27,1);
				if (showSortMenu_ || tabChipSelect_ == 6) {
					SetSoftLabel(SOFT_NONE, 1);
				}
			}
			if (apdat_.IsPushSoftLabel(27)) {
				showSortMenu_ = true;
			}
			if (apdat_.IsPushSoftLabel(1)) {
				ModoruFromBuild();
			}
			

			if (buildSelect_ == 2 && tabChipSelect_ < 4 && apdat_.IsPushSoftLabel(SAVE_DATA_EX_16) &&
			    nowSetChip_ != null) {
				// Rotation toggles between directions 3 and 2, any other direction goes to 3, and
				// SetSize recomputes the footprint.
				if (tempChipDir_ == 3) {
					tempChipDir_ = 2;
				} else {
					tempChipDir_ = 3;
				}
				nowSetChip_.dir_ = tempChipDir_;
				nowSetChip_.SetSize();
			}
			if (tabChipSelect_ == 6 && apdat_.IsPushSoftLabel(SAVE_DATA_EX_16)) {
				if (areaReflect_) {
					areaReflect_ = false;
				} else {
					areaReflect_ = true;
				}
			}

			
			UpdateDigPower();
			apdat_.UpdateEffect();
			UpdateWorldUseChip();
			// Dungeon items update on every call, whatever the pause state.
			for (int i = 0; i < dangeonItems_.Size(); i++) {
				dangeonItems_.ElementAt(i).Update();
			}
			
			// Positions are checked before the delete passes run.
			CheckAllDtoolPos();
			CheckAllItemPos();
			CheckAllHumanPos();
			CheckAllChipPos();
			CheckAllAnimalPos();
			CheckAllAnimalDelete();
			CheckAllItemDelete();
			CheckAllDToolDelete();
			CheckAllTresureDelete();
			AdjustTouchHumanPos();
			DeleteHumanCheck();
			
			
			UpdatePaintMode();
			
			CulcAnimalMap();
			
			// The pursued human is looked up again on every call by product id among existing
			// humans. If none matches, pursuitHuman_ stays null while the id is kept.
			pursuitHuman_ = null;
			if (nowPursuitHumanProductId_ != -1) {
				for (int i = 0; i < allHumans_.Size(); i++) {
					Human h = allHumans_.ElementAt(i);
					//追い続ける
					if (h.exist_ == true) {
						if (h.productId_ == nowPursuitHumanProductId_) {
							
							
							pursuitHuman_ = h;
							int TILE_SIZE = SAVE_DATA_EX_16;
							// cutX and cutY are the visible world extent at the current zoom. For
							// example, scale_ 200 gives cutX 120, so the camera starts 60 units
							// left of the human, adjusted by half a tile plus 5.
							int cutX = 24000 / scale_;
							int cutY = height_ * 100 / scale_;
							int cameraX = pursuitHuman_.GetQuaX() - cutX / 2 + TILE_SIZE / 2 + 5;
							int cameraY = pursuitHuman_.GetQuaY() - cutY / 2 - 10;
							SetCameraPosition(cameraX, cameraY);
							showCursorFlag_ = false;
							cursorDrawFrame_ = 0;
							
							break;
						}
					}
				}
			}
			
			
			// resetCameraPosition_ is set when the selection changes. Selections of 10000 or more
			// are roads, so only values below that build a chip preview, and tab 4 builds a block
			// preview. If neither branch applies, the flag stays set.
			if (resetCameraPosition_) {
				if (buildSelect_ == 2 && tabChipSelect_ < 4 && select_ < 10000 && select_ != -1) {
					nowSetChip_ = new Chip(select_, 0, 0);
					nowSetChip_.dir_ = tempChipDir_;
					nowSetChip_.SetSize();
					SetNowSetChipOnlySetPos();
					SetCameraPosition((int)camX_, (int)camY_);
					resetCameraPosition_ = false;
				} else if (buildSelect_ == 2 && tabChipSelect_ == 4) {
					nowSetBlock_ = new Block();
					nowSetBlock_.kind_ = select_;
					SetNowSetBlockOnlySetPos();
					SetCameraPosition((int)camX_, (int)camY_);
					resetCameraPosition_ = false;
				}
			}
			
			// The preview follows the target block's coordinates, and a chip preview takes
			// precedence over a block preview.
			if (nowSetChip_ != null && targetBlock_ != null) {
				nowSetChip_.x_ = targetBlock_.x_;
				nowSetChip_.y_ = targetBlock_.y_;
				nowSetChip_.z_ = targetBlock_.z_;
			} else if (nowSetBlock_ != null && targetBlock_ != null) {
				nowSetBlock_.x_ = targetBlock_.x_;
				nowSetBlock_.y_ = targetBlock_.y_;
				nowSetBlock_.z_ = targetBlock_.z_;
			}
			
			return true;
		}
		
		/// <summary>
		/// True only for cells inside the 60x60 grid with x &lt;= RESTRICT_AREA_X and y &gt;=
		/// RESTRICT_AREA_Y. For example, with bounds 30 and 20, (10,25) passes and (31,25) fails.
		/// </summary>
		public static bool CheckInnerRestrictArea(int x, int y)
		{
			bool good = false;
			if (x <= RESTRICT_AREA_X && y >= RESTRICT_AREA_Y && x >= 0 && y >= 0 && x < 60 && y < 60) {
				good = true;
			}
			return good;
		}
		
		/// <summary>
		/// Writes each existing block's grid indices into the block through SetArrayPos, walking
		/// the full 60x60x6 grid and skipping empty cells.
		/// </summary>
		public static void BlockUpdateOnce()
		{
			for (int i = 0; i < 60; i++) {
				for (int j = 0; j < 60; j++) {
					for (int k = 0; k < 6; k++) {
						
						Block block = allBlock_[i][j][k];
						
						if (block == null) {
							continue;
						}
						allBlock_[i][j][k].SetArrayPos(i, j, k);
						
					}
				}
			}
		}
		
		/// <summary>
		/// Visits only the layers up to each cell's depth. It removes blocks that are crashing and
		/// kind 3 blocks with no water left, and updates the rest, then performs any pending
		/// autosave once per call.
		/// </summary>
		public void BlockUpdate()
		{
			
			
			
			
			for (int i = 0; i < 60; i++) {
				for (int j = 0; j < 60; j++) {
					for (int k = 0; k < 6; k++) {
						
						int depth = GetPosDepth(i,j);
						if (k > depth) {
							continue;
						}
						
						Block block = allBlock_[i][j][k];
						
						if (block == null) {
							continue;
						}
						
						if (allBlock_[i][j][k].crashNow_) {
							allBlock_[i][j][k] = null;
						} else if (allBlock_[i][j][k].kind_ == 3 && allBlock_[i][j][k].waterAmount_ == 0) {
							allBlock_[i][j][k] = null;
						} else {
							
							allBlock_[i][j][k].Update();
						}
					}
				}
			}
			
			
			if (autoSave_) {
				apdat_.SaveGame(true);
				autoSave_ = false;
			}
		}
		
		public override void Draw(Graphics g)
		{
			base.Draw(g);
			
			// The view size is recomputed from the game size on each draw.
			VIEW_W = view_.GetGameWidth() - VIEW_X;
			VIEW_H = view_.GetGameHeight() - VIEW_Y;
			// The zoom is clamped between GetScaleMin() and GetScaleMax() + 60, and SetScale is
			// called only when clamping changed the value.
			int scaleTemp = AppData.Clamp(scale_, GetScaleMin(), GetScaleMax() + 60);
			if (scaleTemp != scale_) {
				SetScale(scaleTemp);
			}
			
			
			// On an error, errLine_ is logged when Config.PRINT is set, and the exception is
			// thrown again.
			try {
				_draw(g);
			} catch (Exception e) {
				if (Config.PRINT) {
					Log.Info("errLine=" + errLine_);
				}
				throw e;
			}
			
			
			
			// ISGONEXT is set by touch case 0x00210000, and from then on the connect overlay is
			// drawn over the game.
			if (GameDefines.ISGONEXT > 0) {
				ConnectForm.DrawConnect(g);
			}
		}

		public void _draw(Graphics g)
		{
			// errLine_ is reset on each draw so that the error log in Draw reports how far this
			// method got.
			errLine_ = 1;
			
			
			
			// Depth-sorted objects are cleared so each frame's draw calls queue them again.
			apdat_.ClearZSortObjects();
			frame_ = loopCounter_;
			
			
			// The camera touch area covers a large region with flag 40 for the first touch, and
			// the view area after that.
			if (apdat_.IsTopForm(this)) {
				if (view_.CheckFirstTouch(SAVE_DATA_EX_17)) {
					GameView.AddTouch(g, SAVE_DATA_EX_17, -1000, -1000, 2000, 2000, 0, TouchOption.Drag(1, 1).Flag(40));
				} else {
					GameView.AddTouch(g, SAVE_DATA_EX_17, VIEW_X, 0, VIEW_W, VIEW_H + VIEW_Y, 0, TouchOption.Drag(1, 1));
				}
			}
			
			Graphics tempG = g;
			int VIEW_W_TEMP = VIEW_W;
			int VIEW_H_TEMP = VIEW_H;
			VIEW_W = GetGameWidth();
			VIEW_H = GetGameHeight();
			
			g = tempG;
			VIEW_W = VIEW_W_TEMP;
			VIEW_H = VIEW_H_TEMP;
			DrawBackGround(g);
			DrawConstMode(g);
			// The prerendered offscreen map is scaled into the view rectangle, and every overlay
			// below draws on top of it in call order.
			g.DrawScaledImage(offscreen_.Image, VIEW_X, VIEW_Y, VIEW_W, VIEW_H, VIEW_X, VIEW_Y, GetGameWidth(), GetGameHeight());
			DrawNightBlack(g);
			DrawAllLight(g, (int)camX_, (int)camY_);
			DrawAllTresureEffect(g, (int)camX_, (int)camY_);
			DrawSelectNeedDigPoint(g, (int)camX_, (int)camY_);
			DrawPaperSnow(g);
			DrawMonthlyNews(g, true);
			DrawMonthlyNewsOnlyString(g, false);
			DrawMonthlyNewsOnlyString2(g, false);
			DrawAllBlockStatus(g);
			DrawChangePaintModeButton(g);
			DrawBuildBottomInfo(g);
			DrawTouchBar(g);
			DrawInvest(g);
			
			// The info popup countdown is held at 2 while building, so it never expires during a
			// build selection.
			if (showInfoPopup_ > 0) {
				showInfoPopup_--;
			}
			
			if (buildSelect_ >= 0) {
				showInfoPopup_ = 2;
			}
			
			if (touchChip_ != null || targetBlock_ != null) {
				if (showInfoPopup_ > 0) {
					// The popup type is 0 for a touched chip and 2 for a target block, and -1
					// during build selection 1 or 2.
					int select = 2;
					if (touchChip_ != null) {
						select = 0;
					} else if (targetBlock_ != null) {
						select = 2;
					}
					if (buildSelect_ == 1 || buildSelect_ == 2) {
						select = -1;
					}
					DrawBottomInfoPopup(g, select);
					
					
				}
			}
			DrawNowAreaInfo(g);
			DrawPopup(g);
			DrawBottomHumanInfo(g);
			DrawParkStatus(g, 2, 40);
			
			
			if (setRoadModeVal_ >= 0) {
				DrawBuildLoop(g, true);
			} else {
				DrawBuildLoop(g);
			}
			DrawParkUpEff(g);
			DrawNowUpEff(g);
			DrawMedal(g, false);
			// The challenge banner is shown only in normal mode, with this form on top, and no
			// challenge or road placement in progress.
			if (menuMode_ == 0 && formMan_.GetTopForm() == this && !nowSetChallengeEgg_ && !nowSetChallengeNaegi_ && nowSetRoadKind_ == -1) {
				DrawChallengeTopFrame(g);
				nowChallenge_.Draw(g);
			}
			
			Chip touchNowChip = touchChip_;
			Block touchTargetBlock = targetBlock_;
			
			// When both a chip and a block are set, the block's coordinates are used. The dig
			// button is hidden if either has a negative dig cost.
			if (touchNowChip != null || touchTargetBlock != null) {
				int touchDigX = 0;
				int touchDigY = 0;
				bool enableTouch = true;
				if (touchNowChip != null) {
					touchDigX = (int)touchNowChip.x_;
					touchDigY = (int)touchNowChip.y_;
					if (touchNowChip.digCost_ < 0) {
						enableTouch = false;
					}
				}
				if (touchTargetBlock != null) {
					touchDigX = (int)touchTargetBlock.x_;
					touchDigY = (int)touchTargetBlock.y_;
					if (touchTargetBlock.digCost_ < 0) {
						enableTouch = false;
					}
				}
				if (enableTouch) {
					SubForm.DrawDigButton(g, touchDigX, touchDigY);
				}
				
			}
			
			DrawNowMonthStatus(g);
			DrawNowSetInfo(g);
			DrawMainMenu(g);
			DrawWorldUseChip(g);
			DrawUseDigPoint(g);
			DrawSpotInfo(g);
			DrawZoneInfo(g);
			SubForm.DrawMenuOnOffButton(g);
			DrawInfoItemAll(g);
			DrawHayaokuri(g);
			UpdateOffscreenTopBar(g);
			DrawBuildMode(g);
			// While the sort menu is open, two touch areas on soft key 2 are registered before the
			// menu is drawn.
			if (showSortMenu_) {
				GameView.AddTouch(g, 4, 0, 0, 240, height_ - 66, GameView.KEYID_SOFT2, TouchOption.Create(8));
				GameView.AddTouch(g, 4, 84, height_ - 90, 200, 90, GameView.KEYID_SOFT2, TouchOption.Create(8));
				gameHeight_ = view_.GetGameHeight();
				SubForm.DrawSortBuildMenu(g, gameHeight_);
			}
			
		}
		
		
		/// <summary>
		/// Draws nothing while no challenge is active (kind 0).
		/// </summary>
		private void DrawChallengeTopFrame(Graphics g) {
			if (nowChallenge_.kind_ == 0) {
				return;
			}
			apdat_.resGame_.DrawSeb(g, 0, 23, 77);
			g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
			g.SetFont(font10px_);
			g.DrawString(nowChallenge_.GetName() + "", 120, 29, 2);
			g.SetFont(font12px_);
			
		}
		
		/// <summary>
		/// Disposes the game resources and the offscreen, then sets both to null so a second call
		/// skips Dispose.
		/// </summary>
		public override bool Finish()
		{
			base.Finish();
			if (apdat_.resGame_ != null) {
				apdat_.resGame_.Dispose();
			}
			apdat_.resGame_ = null;
			
			
			if (offscreen_ != null) {
				offscreen_.Dispose();
			}
			
			offscreen_ = null;
			return true;
		}
		
		/// <summary>
		/// The soft labels are set before state_ changes.
		/// </summary>
		public void ChangeState(int state)
		{
			SetStateSoftLabel(state);
			state_ = state;
		}
		
		/// <summary>
		/// softLabels_[state] holds a pair of indices into AppData.softLabels_, and a null entry
		/// leaves the current labels unchanged.
		/// </summary>
		public void SetStateSoftLabel(int state)
		{
			int[] keys = softLabels_[state];
			if (keys != null) {
				int left = keys[0];
				int right = keys[1];
				
				SetSoftLabel(AppData.softLabels_[left], AppData.softLabels_[right], null, null);
				
			}
		}
		
		public override bool Resume()
		{
			base.Resume();
			return true;
		}
		
		public static void ResetOffscreenId(int id)
		{
			ResetOffscreenId(id, -1);
		}
		
		/// <summary>
		/// Only marks the offscreen id for reset in resetOffscreenId_. The one-argument overload
		/// passes -1 as debugId.
		/// </summary>
		public static void ResetOffscreenId(int id, int debugId)
		{
			resetOffscreenId_[id] = true;
			if (debugId != -1) {
			}
		}
		
		
		
		
		
		/// <summary>
		/// Only the upper 16 bits select the field, so 0x00120003 reads buildSelect_ just as
		/// 0x00120000 does. Types that aren't listed fall back to the base form.
		/// </summary>
		public override int GetTouchValue(int type, int index)
		{
			//上位16ビットのみを見る
			type = (int)(type & 0xFFFF0000);
			
			switch (type) {
				
					
					
					
					
				case 0x00020000:		return select_;
				case 0x000F0000:		return buildPaintMode_;
				case 0x00100000:   return timeControl_;
				case 0x00120000:	return buildSelect_;
				case 0x00150000:	return tabChipSelect_;
				case 0x00140000:	return select_;
				case 0x00040000:	return scrollValue_;
				case 0x00170000: return 0;
				case 0x00180000: return areaMenuSelect_;
				case 0x00190000: return buildSortType_;
				case 0x001A0000: return 0;
				case 0x00130000: return digFrame_;
				case 0x001E0000: return nowSelectDigTool_;
				case 0x001F0000:return nowSelectDigTool_;
				case 0x001C0000: return setChipFrame_;
					
				default:
					break;
			}
			return base.GetTouchValue(type, index);
		}
		
		/// <summary>
		/// Masks the type as GetTouchValue does. Several cases only set flags or counters that the
		/// next _update acts on.
		/// </summary>
		public override void SetTouchValue(int type, int value)
		{
			
			
			//上位16ビットのみを見る
			type = (int)(type & 0xFFFF0000);
			switch (type) {
				
				// A new selection makes the next _update rebuild the placement preview and restore
				// the camera.
				case 0x00020000: select_ = value; resetCameraPosition_ = true; break;
				case 0x000F0000: buildPaintMode_ = value; break;
				case 0x00100000: timeControl_ = value;
					break;
				case 0x00120000: 
					buildSelect_ = value; 
					SetCameraPosition((int)camX_, (int)camY_);
					
					preSelect_ = -1;
					readyValue_ = -1;
					oldEx = int.MaxValue;
					break;
				// Tab 5 is refused while menu flag 6 is off. The "new" marker is cleared for both
				// the old and the new tab, where tabs 0 to 3 use their own slot and tab 6 uses
				// slot 3. Tab 5 also forces buildSelect_ to 0.
				case 0x00150000: 
					if (value == 5 && !GetMenuEnableFlag(6)) {
						break;
					}
					if (tabChipSelect_ >= 0 && tabChipSelect_ < 4) {
						buildCategoryNew_[tabChipSelect_] = 0;
					}
					if (tabChipSelect_ == 6) {
						buildCategoryNew_[3] = 0;
					}
					
					tabChipSelect_ = value;
					culcSettablePosFlag_ = true;
					SubForm.SortInfoList();
					
					if (tabChipSelect_ == 5) {
						buildSelect_ = 0;
					}
					preSelect_ = -1;
					SubForm.nowSelectChip = null;
					SubForm.nowSelectBlock = null;
					SubForm.nowSelectRoadBlock_ = null;
					if (tabChipSelect_ >= 0 && tabChipSelect_ < 4) {
						buildCategoryNew_[tabChipSelect_] = 0;
					}
					if (tabChipSelect_ == 6) {
						buildCategoryNew_[3] = 0;
					}
					
					
					SubForm.showScrollAnounce_ = true;
					break;
				case 0x00140000: {
					// A second tap on the same value confirms it through readyValue_. In tab 6,
					// values of 10000 or more are roads: tapping 10003 twice gives roadKind 3, and
					// both road endpoints start at the block in the camera's centre. The value
					// ADD_FEVER_WIN_CONCOUR clears the selection instead.
					if (value != ADD_FEVER_WIN_CONCOUR) {
						makeInfoDrag_ = true;
						if (notDragNow_) {
							makeInfoDrag_ = false;
						}
						oldEx = int.MaxValue;
						if(value == preSelect_) {
							if (tabChipSelect_ != 6) {
								readyValue_ = value;
								CulcChipAffMap();
							} else {
								readyValue_ = value;
								if (readyValue_ >= 10000) {
									int roadKind = readyValue_ - 10000;
									nowSetRoadKind_ = SubForm.GetRoadKind(roadKind + 10000);
									//カメラの位置によって始点セット
									Block b = GetCenterCameraBlock();
									if (b != null) {
										int cx = (int)b.x_;
										int cy = (int)b.y_;
										setRoadStartX_ = cx;
										setRoadStartY_ = cy;
										setRoadEndX_ = cx;
										setRoadEndY_ = cy;
									}
								}
							}
						}
						preSelect_ = value;
					} else {
						select_ = -1;
					}
					// Settable positions are recalculated after a two-step wait, and cursor
					// movement stays off until menu mode 0 turns it back on.
					culcSettablePosWait_ = 2;
					enableCursorMove_ = false;
				break;
				}
				case 0x00040000: 
					scrollValue_ = value; 
					break;
				case 0x00170000: 
					if (bottomInfoShow_) {bottomInfoShow_ = false;} 
					else {bottomInfoShow_ = true;}; 
					break;
				case 0x00180000: areaMenuSelect_ = value; break;
				// The sort type only raises sortBuildListFlag_, and SortBuildList does the sorting
				// later.
				case 0x00190000:
					buildSortType_ = value;
					showSortMenu_ = false;
					sortBuildListFlag_ = true;
					culcSettablePosFlag_ = true;
					break;
				case 0x001A0000:
					// Value 0 enters build mode, and any other value opens the sub menu for that
					// value. Both paths save the game and rebuild the depth top-kind map.
					if (value == 0) {
						
						ToBuildMode();
						apdat_.SaveGame(true);
						CulcDepthTopKindMap();
						SubForm.showScrollAnounce_ = true;
					} else {
						SubForm.showMainMenuVal_ = value;
						SubForm.showMainMenuFrame_ = 0;
						SubForm.showSubMenuVal_ = -1;
						Push(new SubForm(11,5,80));
						apdat_.SaveGame(true);
						CulcDepthTopKindMap();
					}
					break;
				case 0x00130000: digFrame_ = value; break;
				// Steps forward through tools 0 to 4, wrapping round and skipping disabled tools.
				// For example, with 3 and 4 disabled, 2 moves on to 0. The loop relies on at least
				// one tool being enabled.
				case 0x001E0000: 
					nowSelectDigTool_ ++;
					if (nowSelectDigTool_ > 4) {
						nowSelectDigTool_ = 0;
					}
					while (!IsEnableDigTool(nowSelectDigTool_)) {
						nowSelectDigTool_ ++;
						if (nowSelectDigTool_ > 4) {
							nowSelectDigTool_ = 0;
						}
					}
					break;
				// Same as above, stepping backward and wrapping from 0 to 4.
				case 0x001F0000:
					nowSelectDigTool_ --;
					if (nowSelectDigTool_ < 0) {
						nowSelectDigTool_ = 4;
					}
					while (!IsEnableDigTool(nowSelectDigTool_)) {
						nowSelectDigTool_ --;
						if (nowSelectDigTool_ < 0) {
							nowSelectDigTool_ = 4;
						}
					}
					break;
				case 0x001C0000: setChipFrame_ = value; break;
				case 0x001D0000:
					if (value == 0) {
						menuOnOff_ = true;
					} else {
						menuOnOff_ = false;
					}
					break;
				// Marks a purchase request and sets ISGONEXT so that Draw shows the connect
				// overlay. It then starts one of two login paths when login hasn't finished,
				// chosen by the SDK flags.
				case 0x00210000 :
					GameDefines.GoodsId="offline_ad_off_case0";
					GameDefines.ISGONEXT = 1;
					CYReceiver.PayFailed = false;
					AppData.b_isClickToPurchase=true;
					UnityEngine.Debug.LogWarning("即将拉起游戏登录模块");
	       			 if (GameDefines.sdkHasTellUseMScript &&  !GameDefines.USERLOGINISFINISH) {
	            			TalkingDataGA.Login();
			
						UnityEngine.Debug.LogWarning("拉起游戏登录模块完成");
				
					} else if (!ThirdPartyPlatform.useSDKLogin && !GameDefines.USERLOGINISFINISH) { 
						Debug.LogWarning("ZN-----4444444444444444444");
		
			 			// 调用换量的登录接口
			 			ThirdPartyPlatform.AtlanticLogin();
						UnityEngine.Debug.LogWarning("即将开始执行和JAVA服务器的通讯---ZN");
			
		  }
					break;
					
				default:
					base.SetTouchValue(type, value);
					break;
			}
			
			
		}
		
		
		/// <summary>
		/// Runs only when sortBuildListFlag_ is set. chipOrder is rebuilt as kind order and, for
		/// type 1 (area h*w) or type 2 (rare_), bubble-sorted ascending by that key. Swaps happen
		/// only on a strictly smaller key, so ties keep kind order. For example, keys [4,1,4] give
		/// the order [1,0,2].
		/// </summary>
		public static void SortBuildList()
		{
			if (!sortBuildListFlag_) {
				return;
			}
			
			Log.Print("★★★★buildSortType_ : " + buildSortType_);
			//まず比較
			int[] sizeAll = new int[Chip.KIND_CHIP_ALL];
			chipOrder = new int[Chip.KIND_CHIP_ALL];
			for (int i = 0; i < Chip.KIND_CHIP_ALL; i++) {
				chipOrder[i] = i;
				Chip o = AppData.GetTargetChip(i);
				
				switch (buildSortType_) {
					case 0:continue;
					case 1:
						sizeAll[i] = o.GetSizeH() * o.GetSizeW();
						break;
					case 2:
						sizeAll[i] = o.rare_;
						break;
				}
			}
			
			if (buildSortType_ == 0) {
			} else {
				for (int i = 0; i < sizeAll.Length; i++) {
					for (int j = sizeAll.Length - 1; j > i; j--) {
						int before = sizeAll[j - 1];
						int now = sizeAll[j];
						if (now < before) {
							//入れ替えます
							int temp = sizeAll[j - 1];
							sizeAll[j - 1] = sizeAll[j];
							sizeAll[j] = temp;
							
							int temp2 = chipOrder[j - 1];
							chipOrder[j - 1] = chipOrder[j];
							chipOrder[j] = temp2;
							
						}
					}
				}
			}
			
			sortBuildListFlag_ = false;
		}
		
		
		/// <summary>
		/// Touches on the camera component go to OnTouchCamera and return false, while every other
		/// touch returns true.
		/// </summary>
		public override bool OnTouchEvent(TouchEvent e)
		{
			
			if (e.component.id == SAVE_DATA_EX_17) {
				
				OnTouchCamera(e.type, e.component.value,e);
				
				return false;
			}
			return true;
		}
	}
}
