/*
 * Handles touch input on the game map, plus small helpers for zoom, view size, map size and map
 * seeding. OnTouchCamera takes each touch event with a numeric type and converts the screen point
 * into map coordinates using the camera position and scale_. It then updates many shared fields:
 * selection, target blocks and chips, road and area placement state, cursor and camera. Flags
 * written by a type 0 event, such as reservTouchRoadPoint_, inTouchRoad_, targetBlockNullFlag_ or
 * changePaintModeRect_, are read and cleared by later type 8 and type 1 events, so the order of
 * events matters. The static helpers seed chips onto the map and compute view sizes from scale_.
 */
namespace form
{

	using data;
	using bririlin.unity.surface;
	using UnityEngine;

	public partial class GameForm : MyFormBase
	{

		/// <summary>
		/// Opens the detail form for a chip and ignores a null chip. The chip goes into
		/// SubForm.nowDetailChip_ before the Push so the new form can read it from there.
		/// chip.baseFlag_ chooses which of the two form ids is pushed.
		/// </summary>
		public void ShowChipDetail(Chip chip)
		{
			if (chip == null)
			{
				return;
			}
			SubForm.nowDetailChip_ = chip;
			if (!chip.baseFlag_)
			{
				Push(new SubForm(MAP_DEPTH_ALL));
			}
			else
			{
				Push(new SubForm(54));
			}
		}

		public void ShowBlockDetail(Block block)
		{
			if (block == null)
			{
				return;
			}
			// Set before pushing, as in ShowChipDetail, so the pushed form can find the block.
			SubForm.nowDetailBlock_ = block;
			Push(new SubForm(46));
		}

		/*
		 * イベントアクション
		 */
		public override void OnTouchCamera(int type, int v, TouchEvent e)
		{
			// Steps run in a fixed order: the bottom info shortcut, then the type 5 menu area,
			// then build list sliding, then the per-type switch, and finally beforeTouchType_.
			// Camera and scale are read once here, so x and y are fixed for the whole event.
			notDragNow_ = false;
			float dx = e.dx;
			float dy = e.dy;
			// Integer map coordinate of the touch. For example, with camX_ 300, e.x 50 and scale_
			// 200, x is 300 + 5000 / 200 = 325. The division truncates because every operand is an
			// int.
			int x = (int) camX_ + e.x * 100 / scale_;
			// The view starts VIEW_Y pixels down the screen, so that offset is removed before
			// scaling.
			int y = (int) camY_ + (e.y - VIEW_Y) * 100 / scale_;
			// Any touch ends the pursuit of a human, because the id is cleared on every call.
			nowPursuitHumanProductId_ = -1;

			if (setRoadModeVal_ < 0 && !IsCameraScrollOnly())
			{
				if (menuMode_ != 1)
				{
					// Outside menu mode 1, a touch drops the current selection. Build mode keeps
					// it so list and placement logic can still use it.
					select_ = -1;
				}
				if (bottomInfoShow_)
				{
					if (type == 0)
					{
						// A type 0 touch in the bottom 66 pixels while the info popup is showing
						// opens details directly. Chips come before blocks, and the method returns
						// at once, so beforeTouchType_ is not updated.
						if (showInfoPopup_ > 0 && e.y >= height_ - 66 && !cantTouchBottomInfo_)
						{
							if (menuMode_ == 0)
							{
								if (select_ < 0)
								{
									if (touchChip_ != null)
									{
										ShowChipDetail(touchChip_);
										return;
									}
									if (targetBlock_ != null)
									{
										ShowBlockDetail(targetBlock_);
										return;
									}
								}
							}
						}
					}
				}
			}
			if (type == 5)
			{
				// A hit on the touch menu area ends handling. Only value 0 opens a form, and the
				// save flag decides between the two summon menus.
				int menuVal = GetTouchAreaMenuVal(e.x, e.y);
				if (menuVal != -1)
				{
					if (menuVal == 0)
					{
						if (saveDataEx_[SAVE_DATA_EX_SUMMON_ANIMAL_SELECT] == 1)
						{
							Push(SubForm.MakeAnimalSummonMenuForm());
						}
						else
						{
							Push(SubForm.MakeAnimalSummonDefSelectForm());
						}
					}
					return;
				}
			}
			if (setRoadModeVal_ < 0 && menuMode_ == 1)
			{
				// Horizontal list sliding in build mode works from two samples. oldEx holds the
				// previous x and is reset to int.MaxValue on type 1, which means there is no
				// previous sample yet.
				newEx = e.x;
				if (type == 8 || type == 0 || type == 4 || type == 7)
				{
					if (buildSelect_ >= 1 && select_ >= 0)
					{
						notDragNow_ = true;
						enableListDrag_ = false;
						enableCursorMove_ = true;
					}
					else if (e.y < height_ - BUILD_BOTTOM_LIST_HEIGHT + GetBottomRaise() - SAVE_DATA_EX_16)
					{
						notDragNow_ = true;
						enableListDrag_ = false;
						enableCursorMove_ = true;
					}
					else
					{
						if (enableListDrag_)
						{
							nowSlide_ = (float) (newEx - oldEx);
						}
						if (buildSelect_ == 1 || buildSelect_ == 2)
						{
							if (select_ == -1)
							{
								enableCursorMove_ = false;
							}
						}
					}
					// Guards against the int.MaxValue sentinel. With oldEx still int.MaxValue and
					// newEx 120, the difference is about -2.1e9, so it is zeroed rather than
					// applied as a jump.
					if (nowSlide_ > 100000f || nowSlide_ < -100000f)
					{
						nowSlide_ = 0f;
					}
					// The slide is applied to both scroll values at most once while nowSlideDone_
					// stays true, and a zero slide leaves the flag false.
					if (oldEx != int.MaxValue && !nowSlideDone_)
					{
						makeInfoScroll_ -= (int) nowSlide_;
						scrollValue_ -= (int) nowSlide_;
						nowSlideDone_ = (nowSlide_ != 0f);
					}
				}
				SubForm.showScrollAnounce_ = false;
				oldEx = newEx;
			}

			switch (type)
			{
				case 2:
					break;
				case 0:
				{
					// Starting a new touch stops camera auto scroll. It also clears per-touch
					// state and product ids so nothing carries over from the previous gesture.
					SetCameraAutoScroll(false, 5);
					InitCameraAutoScroll();
					dontSetArea_ = false;
					dontSetRoad2_ = false;
					cantTouchBottomInfo_ = true;
					touchChipFocusOffReady_ = 0;
					InitReformString();
					touchChipProductId_1_ = -1;
					touchChipProductId_2_ = -1;
					// Chooses the prompt shown while placing: one text for tab 5 and another for
					// any other tab with buildSelect_ 2.
					if (buildSelect_ == 2 && tabChipSelect_ == 5)
					{
						SetReformString("どこを壊しましょう？", 0, CONTEST_NEW_ALL, 0);
					}
					else if (buildSelect_ == 2)
					{
						SetReformString("どこに施設を設置しますか？", 0, CONTEST_NEW_ALL, 0);
					}
					if (setRoadModeVal_ >= 0)
					{
						// Road mode. The first block under the touch decides whether the touch
						// grabs the road currently being laid out.
						touchBlockList_ = GetBlock(x, y);
						if (touchBlockList_.Size() > 0)
						{
							Block block = touchBlockList_.ElementAt(0);
							if (CheckInnerRestrictArea((int) block.x_, (int) block.y_) && touchBlockList_.Size() > 0)
							{
								Block roadBlock = touchBlockList_.ElementAt(0);
								int blockX = (int) roadBlock.x_;
								int blockY = (int) roadBlock.y_;
								bool onRoad = false;
								int left = setRoadStartX_;
								int top = setRoadStartY_;
								int right = setRoadEndX_;
								int bottom = setRoadEndY_;
								int startX = setRoadStartX_;
								int startY = setRoadStartY_;
								// Sorts the start and end into left/right and top/bottom, then
								// collapses the rectangle onto the longer axis through the start
								// point. For example, start (5,5) and end (9,7) give spanX 4 ≥
								// spanY 2, so the road runs from x 5 to 9 along y 5. Block (7,5)
								// is on it and (7,6) is not.
								if (left > right)
								{
									int swap = left;
									left = right;
									right = swap;
								}
								if (top > bottom)
								{
									int swap = top;
									top = bottom;
									bottom = swap;
								}
								int spanX = right - left;
								int spanY = bottom - top;
								if (spanX < 0)
								{
									spanX *= -1;
								}
								if (spanY < 0)
								{
									spanY *= -1;
								}
								if (spanX >= spanY)
								{
									bottom = startY;
									top = startY;
								}
								else if (spanY >= spanX)
								{
									right = startX;
									left = startX;
								}
								// An end of -1 means only a start point exists, so only that
								// single block counts as on the road.
								if (setRoadEndX_ != -1 && setRoadEndY_ != -1)
								{
									if (blockX >= left && blockX <= right && blockY >= top && blockY <= bottom)
									{
										onRoad = true;
									}
								}
								else if (blockX == setRoadStartX_ && blockY == setRoadStartY_)
								{
									onRoad = true;
								}
								reservTouchRoadPoint_ = false;
								if (nowSetRoadKind_ != -1)
								{
									// A pending flag, turned into touchRoadPoint_ by the next type
									// 1 event. If the touched cell is marked in the 60×60
									// targetBlockRectTemp_ grid and more than one cell is marked,
									// touchRoadPoint_ is cleared now.
									reservTouchRoadPoint_ = true;
									if (targetBlockRectTemp_[blockX][blockY])
									{
										int rectCount = 0;
										for (int i = 0; i < 60; i++)
										{
											for (int j = 0; j < 60; j++)
											{
												if (targetBlockRectTemp_[i][j])
												{
													rectCount++;
												}
											}
										}
										if (rectCount > 1)
										{
											touchRoadPoint_ = false;
										}
									}
								}
								// Grabbing the road switches to paint mode 1 and sets
								// inTouchRoad_. The following type 8 drag then moves the road end
								// to the block under the finger.
								if (onRoad)
								{
									touchRoadPoint_ = false;
									SetTouchCursorDrawFrame(60);
									buildPaintMode_ = 1;
									changePaintModeRect_ = true;
									setRoadEndFlag_ = true;
									enableCursorMove_ = false;
									inTouchRoad_ = true;
									SetDammyCursorPosOnly(x, y);
								}
								else if (!CheckBlockIsInRectArea(roadBlock))
								{
									// Touching off the road: with a road kind chosen, the block is
									// remembered for a reset. Otherwise start and end go back to
									// -1.
									if (nowSetRoadKind_ >= 0)
									{
										resetRoad_ = true;
										resetRoadX_ = (int) roadBlock.x_;
										resetRoadY_ = (int) roadBlock.y_;
									}
									else
									{
										SetRoadStart(-1, -1);
										SetRoadEnd(-1, -1);
									}
								}
							}
							// placeBlock_ is reused and its coordinates are copied field by field,
							// so it never aliases a block from the touch list.
							if (placeBlock_ == null)
							{
								placeBlock_ = new Block();
							}
							placeBlock_.x_ = block.x_;
							placeBlock_.y_ = block.y_;
							placeBlock_.z_ = block.z_;
							placeBlock_.arrayX_ = block.arrayX_;
							placeBlock_.arrayY_ = block.arrayY_;
							placeBlock_.arrayZ_ = block.arrayZ_;
						}
					}
					else if (menuMode_ == 0 && !IsCameraScrollOnly())
					{
						touchBlockList_ = GetBlock(x, y);
						touchHuman_ = GetHuman(x, y);
						touchAnimal_ = GetAnimal(x, y);
						// While a challenge egg or naegi is being placed, humans and animals
						// cannot be picked.
						if (nowSetChallengeEgg_ || nowSetChallengeNaegi_)
						{
							touchHuman_ = null;
							touchAnimal_ = null;
						}
						bool buildMode = false;
						if (menuMode_ == 1)
						{
							buildMode = true;
						}
						if (touchHuman_ != null && !buildMode)
						{
							if (!nowSetChallengeNaegi_ && !nowSetChallengeEgg_ && touchHuman_.state_ != 9)
							{
								// A touched human gets an effect whose arg_ points at that human,
								// unless its state_ is 9.
								var touchEffect = view_.AddEffect(2, 0, 0, -1, null);
								touchEffect.arg_ = touchHuman_;
							}
						}
						else if (touchAnimal_ == null || buildMode)
						{
							if (touchBlockList_.Size() > 0)
							{
								Block touchBlock = touchBlockList_.ElementAt(0);
								Chip posChip = GetPosChip(touchBlock.arrayX_, touchBlock.arrayY_);
								if (CheckInnerRestrictArea((int) touchBlock.x_, (int) touchBlock.y_))
								{
									// A chip at the touched position becomes the target and gets a
									// popup timer of 40. The break leaves the switch here, so the
									// cursor lines at the end of this case are skipped for chip
									// touches.
									if (posChip != null)
									{
										targetChipTemp_ = posChip;
										targetBlock_ = null;
										targetBlockTemp_ = null;
										targetChip_ = posChip;
										showInfoPopup_ = 40;
										if (placeBlock_ == null)
										{
											placeBlock_ = new Block();
										}
										placeBlock_.x_ = touchBlock.x_;
										placeBlock_.y_ = touchBlock.y_;
										placeBlock_.z_ = touchBlock.z_;
										placeBlock_.arrayX_ = touchBlock.arrayX_;
										placeBlock_.arrayY_ = touchBlock.arrayY_;
										placeBlock_.arrayZ_ = touchBlock.arrayZ_;
										break;
									}
									// With no chip there, every chip's animNow_ is switched off
									// and chip targets are cleared. Only a block stays pending.
									for (int i = 0; i < allChips_.Size(); i++)
									{
										allChips_.ElementAt(i).animNow_ = false;
									}
									targetChip_ = null;
									targetChipTemp_ = null;
									if (touchBlockList_.Size() > 0)
									{
										targetBlockTemp_ = touchBlockList_.ElementAt(0);
									}
								}
								// The reserve coordinates are recorded even when the block lies
								// outside the restricted area.
								reservePlaceBlockX_ = touchBlock.x_;
								reservePlaceBlockY_ = touchBlock.y_;
								reservePlaceBlockZ_ = touchBlock.z_;
								reservePlaceBlockArrayX_ = touchBlock.arrayX_;
								reservePlaceBlockArrayY_ = touchBlock.arrayY_;
								reservePlaceBlockArrayZ_ = touchBlock.arrayZ_;
							}
						}
					}
					else if (menuMode_ == 1 && buildSelect_ >= 0)
					{
						if (select_ >= 0 || buildSelect_ == 0)
						{
							// Build mode picks blocks with the five-argument GetBlock. Picking
							// only happens once a list item is selected, or when buildSelect_ is
							// 0.
							touchBlockList_ = GetBlock(x, y, 0, 0, 0);
							if (touchBlockList_.Size() > 0)
							{
								if (buildPaintMode_ == 0)
								{
									Block touchBlock = touchBlockList_.ElementAt(0);
									if (nowSetChip_ != null)
									{
										bool found = false;
										if (targetBlock_ != null)
										{
											// Tests whether the touched block lies in the
											// footprint of nowSetChip_ anchored at targetBlock_.
											// The footprint grows right in x and upward, meaning
											// decreasing y. For example, size 2×2 at (10,10)
											// covers (10,10), (10,9), (11,10) and (11,9). A hit
											// grabs the chip for moving.
											for (int j = 0; j < nowSetChip_.GetSizeW(); j++)
											{
												if (found)
												{
													break;
												}
												for (int k = 0; k < nowSetChip_.GetSizeH(); k++)
												{
													int chipX = (int) targetBlock_.x_ + j;
													int chipY = (int) targetBlock_.y_ - k;
													if (touchBlock.x_ == chipX && touchBlock.y_ == chipY)
													{
														tempBlock_x_temp = (int) targetBlock_.x_;
														tempBlock_y_temp = (int) targetBlock_.y_;
														changePaintModeRect_ = true;
														SetTouchCursorDrawFrame(60);
														found = true;
														dontdontSetChip_ = true;
														nowTouchRect_ = true;
														SetDammyCursorPosOnly(x, y);
														break;
													}
												}
											}
										}
									}
									else
									{
										// While an area is being set, touchChip_ is dropped so the
										// area rectangle takes priority.
										if (nowSetArea_ >= 0)
										{
											touchChip_ = null;
										}
										if (touchChip_ != null)
										{
											Chip posChip = GetPosChip(touchBlock.arrayX_, touchBlock.arrayY_);
											// Touching the same chip again starts paint mode 1 on
											// it and records its product id.
											if (touchChip_ == posChip)
											{
												changePaintModeRect_ = true;
												targetBlock_ = touchBlock;
												buildPaintMode_ = 1;
												SetTouchCursorDrawFrame(60);
												touchChipProductId_1_ = posChip.productId_;
												nowTouchRect_ = true;
												SetDammyCursorPosOnly(x, y);
											}
										}
										else if (nowSetArea_ >= 0)
										{
											if (CheckBlockIsInRectArea(touchBlock))
											{
												changePaintModeRect_ = true;
												SetTouchCursorDrawFrame(60);
												dontSetChip_ = false;
												dontdontSetChip_ = true;
												nowTouchRect_ = true;
												SetDammyCursorPosOnly(x, y);
											}
										}
										else if (touchBlock == targetBlock_)
										{
											changePaintModeRect_ = true;
											SetTouchCursorDrawFrame(60);
											dontSetChip_ = false;
											dontdontSetChip_ = true;
										}
										// Value 1 marks that focus may be released. A drag raises
										// it to 2, and type 1 then skips re-picking the chip.
										touchChipFocusOffReady_ = 1;
									}
									// Blocks with a negative rare_ are treated as if nothing were
									// touched.
									if (touchBlock != null && touchBlock.rare_ < 0)
									{
										touchBlock = null;
										targetBlock_ = null;
									}
									targetBlockTemp_ = touchBlock;
									Chip blockChip = touchBlock != null ? GetPosChip((int) touchBlock.x_, (int) touchBlock.y_) : null;
									if ((touchChip_ == null || buildSelect_ != 0) && blockChip != null)
									{
										targetChipTemp_ = blockChip;
										touchChipProductId_1_ = blockChip.productId_;
									}
									// Touching a block other than the current target disables area
									// actions for this touch. A chip on the new block then
									// replaces the block target.
									if (touchBlock != targetBlock_)
									{
										blockTouchCantUse_ = true;
										targetBlockTemp_ = touchBlock;
										touchAreaActionEnable_ = false;
										if (blockChip == null)
										{
											touchChip_ = null;
										}
										else
										{
											targetChipTemp_ = blockChip;
											targetBlockTemp_ = null;
											targetBlock_ = null;
										}
									}
									// dontSetChip_ is set unless a branch above already set
									// dontdontSetChip_ during this touch. type 1 clears both flags
									// at its end.
									if (!dontdontSetChip_)
									{
										dontSetChip_ = true;
									}
									else
									{
										dontdontSetChip_ = true;
									}
								}
								else if (buildPaintMode_ == 1)
								{
									// In paint mode 1 the touched block becomes the target.
									// Touching outside the rect area falls back to mode 0.
									Block rectBlock = touchBlockList_.ElementAt(0);
									targetBlockTemp_ = null;
									targetBlock_ = rectBlock;
									if (!CheckBlockIsInRectArea(rectBlock))
									{
										buildPaintMode_ = 0;
									}
								}
							}
							else
							{
								// No block under the touch: type 1 reads this flag and clears the
								// block targets.
								targetBlockNullFlag_ = true;
							}
						}
					}
					// The cursor is shown at the touch point with draw frame 40. Chip touches in
					// menu mode 0 left the switch earlier, so they never reach here.
					showCursorFlag_ = true;
					SetCursorDrawFrame(40);
					SetCursorPosOnly(x, y);
					break;
				}
				case 8:
				{
					// Outside build mode a drag drops placeBlock_. Reserve and auto scroll state
					// are cleared, and nowDrag_ tells type 1 that a drag happened.
					if (menuMode_ != 1)
					{
						placeBlock_ = null;
					}
					SetCameraAutoScroll(false, 4);
					InitCameraAutoScroll();
					InitReserveBlock();
					nowDrag_ = true;
					if (menuMode_ == 0)
					{
						showInfoPopup_ = 0;
						if (nowSetRoadKind_ == -1)
						{
							SetTouchCursorDrawFrame(0);
						}
						SetCursorDrawFrame(0);
					}
					reservTouchRoadPoint_ = false;
					showCursorFlag_ = false;
					// With two or more fingers, Unity's Input.touchCount ends handling here,
					// leaving panning and road edits to the pinch events.
					if (Input.touchCount >= 2)
					{
						break;
					}
					if (nowSetArea_ >= 0)
					{
						dontSetChip_ = true;
					}
					if (nowSetRoadKind_ >= 0)
					{
						resetRoad_ = false;
						// A drag during road setting makes the next type 1 skip TouchAction.
						dontSetRoad_ = true;
					}
					if (inTouchRoad_)
					{
						// While the road is grabbed, its end follows the block under the finger.
						// The map point is also written to save_.ints[10] and [11].
						touchBlockList_ = GetBlock(x, y, 0, 0, 0);
						if (touchBlockList_.Size() > 0)
						{
							Block endBlock = touchBlockList_.ElementAt(0);
							int endX = (int) endBlock.x_;
							int endY = (int) endBlock.y_;
							SetRoadEnd(endX, endY);
							apdat_.save_.ints[10] = x;
							apdat_.save_.ints[11] = y;
						}
					}
					inTouchRoad_ = false;
					// The first drag after grabbing a rect, with no chip touched, enters paint
					// mode 1.
					if (changePaintModeRect_ && touchChip_ == null)
					{
						buildPaintMode_ = 1;
						changePaintModeRect_ = false;
					}
					// The step's squared length is truncated to a long before BririlinMath.Sqrt.
					// The result is only tested against 0 and 1 below.
					long dist = (long) (dx * dx + dy * dy);
					dist = bririlin.unity.math.BririlinMath.Sqrt(dist);
					dxSum_ += dx;
					dySum_ += dy;
					if (buildPaintMode_ == 1)
					{
						// Converts the pixel step to map units. At scale_ 200, a 10 pixel step
						// becomes 5.
						dx *= 100f / scale_;
						dy *= 100f / scale_;
						AddCursorPos((int) dx, (int) dy);
						if (dist != 0L)
						{
							targetBlockTemp_ = null;
							dontChangeTargetBlock_ = true;
						}
					}
					else
					{
						touchAreaActionEnable_ = false;
						// A step over 1 counts as a real drag, so chip, block, human and animal
						// focus are dropped and touchChipFocusOffReady_ becomes 2.
						if (dist > 1L)
						{
							touchChipFocusOffReady_ = 2;
							targetChip_ = null;
							targetChipTemp_ = null;
							targetBlockTemp_ = null;
							dontChangeTargetBlock_ = true;
							touchHuman_ = null;
							touchAnimal_ = null;
							if (touchChipFocusOffReady_ == 1)
							{
								touchChipFocusOffReady_ = 2;
							}
						}
						dx *= 100f / scale_;
						dy *= 100f / scale_;
						// The camera moves against the finger. The last step is kept, split by
						// SCROLL_CAM_PER_TIME, for later scrolling.
						SetCameraPosition((int) (camX_ - dx), (int) (camY_ - dy));
						scrollCamX_ = dx;
						scrollCamY_ = dy;
						scrollValX_ = dx / SCROLL_CAM_PER_TIME;
						scrollValY_ = dy / SCROLL_CAM_PER_TIME;
					}
					break;
				}
				case 5:
					break;
				case 3:
					// Types 3, 6 and 10 reset the accumulated drag sums. Types 3 and 6 also
					// re-enable auto scroll, each with its own code.
					InitReserveBlock();
					SetCameraAutoScroll(true, 3);
					dxSum_ = 0f;
					dySum_ = 0f;
					break;
				case 6:
					InitReserveBlock();
					SetCameraAutoScroll(true, 2);
					touchHuman_ = null;
					touchAnimal_ = null;
					touchStartX_ = int.MaxValue;
					touchStartY_ = int.MaxValue;
					cantTouchBottomInfo_ = false;
					setRoadEndFlag_ = false;
					dxSum_ = 0f;
					dySum_ = 0f;
					break;
				case 10:
					dxSum_ = 0f;
					dySum_ = 0f;
					break;
				case 12:
				{
					InitReserveBlock();
					SetCameraAutoScroll(false, 1);
					InitCameraAutoScroll();
					// A pinch blocks chip, area and road setting. dontSetRoad2_ makes the next
					// type 1 do nothing beyond clearing that flag.
					dontSetChip_ = true;
					dontSetArea_ = true;
					dontSetRoad2_ = true;
					touchBuildDrag_ = false;
					// pinchScaleValue_ may reach 60 past GetScaleMax(). Above 100 those 60 units
					// are taken back off, and ClampMin keeps the result at 100 or more, so values
					// 100 to 160 all give scale 100. For example, 130 gives 100 and 220 gives 160.
					pinchScaleValue_ = main.AppData.Clamp(pinchScaleValue_ + e.pinch, GetScaleMin(), GetScaleMax() + 60);
					int scale = pinchScaleValue_;
					if (scale > 100)
					{
						scale = main.AppData.ClampMin(scale - 60, 100);
					}
					SetScale(scale);
					touchDragCamera_ = false;
					break;
				}
				case 1:
				{
					SetCameraAutoScroll(true, 0);
					// A release right after a pinch only clears the flag set by type 12, and all
					// release handling is skipped.
					if (dontSetRoad2_)
					{
						dontSetRoad2_ = false;
					}
					else
					{
						SetReserveBlock();
						SetDammyCursorPosOnly(int.MaxValue, int.MaxValue);
						cantTouchBottomInfo_ = false;
						setRoadEndFlag_ = false;
						makeInfoDrag_ = false;
						// Restores the slide sentinels so the next list drag starts without a
						// previous sample.
						newEx = int.MaxValue;
						oldEx = int.MaxValue;
						nowSlideReduce_ = true;
						enableListDrag_ = true;
						inTouchRoad_ = false;
						if (setRoadModeVal_ >= 0)
						{
							// Converts the flag set by type 0 into touchRoadPoint_.
							if (reservTouchRoadPoint_)
							{
								reservTouchRoadPoint_ = false;
								touchRoadPoint_ = true;
							}
							touchBlockList_ = GetBlock(x, y);
							if (touchBlockList_.Size() > 0)
							{
								Block block = touchBlockList_.ElementAt(0);
								if (CheckInnerRestrictArea((int) block.x_, (int) block.y_) && touchBlockList_.Size() > 0)
								{
									Block roadBlock = touchBlockList_.ElementAt(0);
									int blockX = (int) roadBlock.x_;
									int blockY = (int) roadBlock.y_;
									if (blockX == setRoadStartX_ && blockY == setRoadStartY_)
									{
										SetTouchCursorDrawFrame(60);
										buildPaintMode_ = 1;
										changePaintModeRect_ = true;
										setRoadEndFlag_ = true;
										enableCursorMove_ = false;
									}
									targetBlockTemp_ = roadBlock;
								}
								if (placeBlock_ == null)
								{
									placeBlock_ = new Block();
								}
								placeBlock_.x_ = block.x_;
								placeBlock_.y_ = block.y_;
								placeBlock_.z_ = block.z_;
								placeBlock_.arrayX_ = block.arrayX_;
								placeBlock_.arrayY_ = block.arrayY_;
								placeBlock_.arrayZ_ = block.arrayZ_;
							}
						}
						else if (buildSelect_ >= 0 && select_ < 0)
						{
							int touchListType = -1;
							// The tab decides which list GetTouchListSelect checks: tab 6 uses 4,
							// tab 4 uses 1, and any other tab uses 2.
							switch (tabChipSelect_)
							{
								case 6:
									touchListType = GetTouchListSelect(4, e.x, e.y);
									break;
								case 4:
									touchListType = GetTouchListSelect(1, e.x, e.y);
									break;
								case 5:
								default:
									touchListType = GetTouchListSelect(2, e.x, e.y);
									break;
							}
							// A list item is taken only when the release lands on the same item as
							// readyValue_, and readyValue_ is not -1.
							if (touchListType == readyValue_ && readyValue_ != -1)
							{
								select_ = readyValue_;
								resetCameraPosition_ = true;
								invalidReplace_ = 4;
								if (tabChipSelect_ == 6)
								{
									// Values of 10000 and above encode road mode. For example,
									// 10003 sets setRoadModeVal_ to 3, and the method returns
									// without recording beforeTouchType_.
									if (select_ >= 10000)
									{
										setRoadModeVal_ = select_ - 10000;
										InitBackToMain();
										ResetAllBlockOffScreen();
										CheckRoadSetablePos();
										return;
									}
									// A locked area opens its unlock form and clears the selection
									// instead of entering area setting.
									if (GetLockArea(select_))
									{
										var area = main.AppData.GetTargetArea(select_);
										Push(SubForm.MakeAreaUnlockForm(area));
										select_ = -1;
									}
									else
									{
										SetSoftLabel(SAVE_DATA_EX_16, 1);
										if (nowSetArea_ == 1)
										{
											SetSoftLabel(0, 1);
										}
										nowSetArea_ = select_;
										dontSetChip_ = true;
										ResetAllBlockOffScreen();
										CulcSetablePos();
										// Stores the map point at the view center. For example,
										// camX_ 300 with GetGameWidth() 240 gives 420. If no block
										// lies there, cursorBlock_ keeps its earlier value.
										apdat_.save_.ints[10] = (int) camX_ + GetGameWidth() / 2;
										apdat_.save_.ints[11] = (int) camY_ + GetGameHeight() / 2;
										var centerBlocks = GetBlock(apdat_.save_.ints[10], apdat_.save_.ints[11]);
										if (centerBlocks.Size() > 0)
										{
											cursorBlock_ = GetBlock(apdat_.save_.ints[10], apdat_.save_.ints[11]).ElementAt(0);
										}
										if (cursorBlock_ != null && CheckInnerRestrictArea((int) cursorBlock_.x_, (int) cursorBlock_.y_))
										{
											// A fresh Block is made here instead of reusing
											// placeBlock_. It is only made when the cursor block
											// is inside the restricted area.
											placeBlock_ = new Block();
											placeBlock_.x_ = cursorBlock_.x_;
											placeBlock_.y_ = cursorBlock_.y_;
											placeBlock_.z_ = cursorBlock_.z_;
											placeBlock_.arrayX_ = cursorBlock_.arrayX_;
											placeBlock_.arrayY_ = cursorBlock_.arrayY_;
											placeBlock_.arrayZ_ = cursorBlock_.arrayZ_;
										}
									}
								}
								else if (tabChipSelect_ < 4)
								{
									// Tabs below 4 go straight to chip placement.
									GotoSetChip();
								}
							}
						}
						if (showCursorFlag_)
						{
							SetCursorDrawFrame(40);
						}
						buildPaintMode_ = 0;
						touchAreaActionEnable_ = true;
						SetTouchCursorDrawFrame(0);
						// After a road drag the pending TouchAction is skipped once.
						if (dontSetRoad_)
						{
							dontSetRoad_ = false;
						}
						else
						{
							TouchAction();
						}
						BreakTargetChip(x, y);
						// Unless a drag released focus, the chip under the release becomes the
						// pending target, and a block target is dropped in its favour.
						if (touchChipFocusOffReady_ != 2)
						{
							touchUpBlockList_ = GetBlock(x, y, 0, 0, 0);
							if (touchUpBlockList_.Size() > 0)
							{
								Block upBlock = touchUpBlockList_.ElementAt(0);
								Chip upChip = GetPosChip((int) upBlock.x_, (int) upBlock.y_);
								if (upChip == null)
								{
									targetChipTemp_ = null;
								}
								else
								{
									targetChipTemp_ = upChip;
									targetBlock_ = null;
									SetCursorPosOnly(x, y);
								}
							}
						}
						// Moves the pending chip into touchChip_. The next type 0 event can then
						// match it for grabbing.
						if (targetChipTemp_ != null)
						{
							touchChip_ = targetChipTemp_;
							targetChipTemp_ = null;
						}
						dxSum_ = 0f;
						dySum_ = 0f;
						touchStartX_ = int.MaxValue;
						touchStartY_ = int.MaxValue;
						if (nowSetArea_ == 1)
						{
							var areaBlocks = GetBlock(x, y, 0, 0, 0);
							if (areaBlocks.Size() > 0)
							{
								Block areaBlock = areaBlocks.ElementAt(0);
								// The block counts only if x is at most RESTRICT_AREA_X and y is
								// at least RESTRICT_AREA_Y. In menu modes other than 0, the chip
								// or block being placed follows it.
								if (areaBlock != null && areaBlock.x_ <= RESTRICT_AREA_X && areaBlock.y_ >= RESTRICT_AREA_Y)
								{
									if (menuMode_ != 0 && !dontdontSetChip_)
									{
										targetBlock_ = areaBlock;
										if (nowSetChip_ != null)
										{
											nowSetChip_.x_ = targetBlock_.x_;
											nowSetChip_.y_ = targetBlock_.y_;
											nowSetChip_.z_ = targetBlock_.z_;
										}
										else if (nowSetBlock_ != null)
										{
											nowSetBlock_.x_ = targetBlock_.x_;
											nowSetBlock_.y_ = targetBlock_.y_;
											nowSetBlock_.z_ = targetBlock_.z_;
										}
									}
									SetCursorPos(x, y);
									// nowDrag_ is set by type 8 and cleared at the end of this
									// branch, so a release after a drag does not move the place
									// block.
									if (!nowDrag_)
									{
										SetPlaceBlock(targetBlock_);
									}
								}
							}
						}
						else if (dontChangeTargetBlock_)
						{
							// Only the first matching case runs. A drag's dontChangeTargetBlock_
							// is consumed here and keeps the current target for this release.
							dontChangeTargetBlock_ = false;
						}
						else if (targetBlockNullFlag_)
						{
							targetBlock_ = null;
							targetBlockTemp_ = null;
							targetBlockNullFlag_ = false;
						}
						else if (touchChip_ != null)
						{
							SetCursorPos(x, y);
						}
						else if (targetBlockTemp_ != null && targetBlockTemp_.x_ <= RESTRICT_AREA_X && targetBlockTemp_.y_ >= RESTRICT_AREA_Y)
						{
							if (menuMode_ != 0 && !dontdontSetChip_)
							{
								targetBlock_ = targetBlockTemp_;
								if (nowSetChip_ != null)
								{
									nowSetChip_.x_ = targetBlock_.x_;
									nowSetChip_.y_ = targetBlock_.y_;
									nowSetChip_.z_ = targetBlock_.z_;
								}
								else if (nowSetBlock_ != null)
								{
									nowSetBlock_.x_ = targetBlock_.x_;
									nowSetBlock_.y_ = targetBlock_.y_;
									nowSetBlock_.z_ = targetBlock_.z_;
								}
							}
							SetCursorPos(x, y);
							if (!nowDrag_)
							{
								SetPlaceBlock(targetBlock_);
							}
						}
						showCursorFlag_ = false;
						// Info forms for humans and animals open on release. They are suppressed
						// during challenge placement, and fish and touch-ignoring animals are
						// excluded.
						if (!nowSetChallengeNaegi_ && !nowSetChallengeEgg_)
						{
							if (touchHuman_ != null)
							{
								SubForm humanForm = new SubForm(BOTTOM_INFO_OFF_ZURE_Y);
								humanForm.humanProductId_ = touchHuman_.productId_;
								Push(humanForm);
							}
							else if (touchAnimal_ != null && !touchAnimal_.IsFish() && !touchAnimal_.IsTouchIgnore())
							{
								SubForm animalForm = new SubForm(65);
								animalForm.object_ = touchAnimal_;
								Push(animalForm);
							}
						}
						// Resets the per-gesture flags so the next type 0 event starts clean.
						SetNowSetChip();
						dontSetChip_ = false;
						dontdontSetChip_ = false;
						nowDrag_ = false;
						nowTouchRect_ = false;
					}
					break;
				}
			}
			// Records the type for the next call. The early returns above skip this, so the
			// previous type stays in place.
			beforeTouchType_ = type;
		}

		/*
		 * ズーム値
		 *
		 * @return 最小と最大
		 */
		private int[] GetScaleRange()
		{

			// Fills and returns the shared getScaleRange_tmp array. Each call overwrites the array
			// that earlier callers received.
			this.getScaleRange_tmp[0] = GetScaleMin();
			this.getScaleRange_tmp[1] = GetScaleMax();
			return this.getScaleRange_tmp;
		}

		/*
		 * 最小ズーム値
		 *
		 * @return 最小ズーム値
		 */
		private int GetScaleMin()
		{
			// Every branch returns SCREEN_MIN_SIZE, so the debug setting and view width do not
			// change the result.
			if (bririlin.common.cfg.Config.DEBUG)
			{
				if (this.view_.GetGameWidth() > 240)
				{
					return GameForm.SCREEN_MIN_SIZE;
				}
				return GameForm.SCREEN_MIN_SIZE;
			}
			if (this.view_.GetGameWidth() > 240)
			{
				return GameForm.SCREEN_MIN_SIZE;
			}
			return GameForm.SCREEN_MIN_SIZE;
		}

		/*
		 * 最大ズーム値
		 *
		 * @return 最大ズーム値
		 */
		private int GetScaleMax()
		{
			// Pinch handling clamps up to this value plus 60.
			return 200;
		}

		/*
		 * ゲーム画面の横幅を取得
		 *
		 * @return ゲーム画面の横幅
		 */
		public int GetGameWidth()
		{
			// A zero scale_ is forced to 100 before dividing, which also changes the shared static
			// for later callers. For example, a width of 400 after VIEW_X at scale_ 200 gives 200
			// map units.
			if (GameForm.scale_ == 0)
			{
				GameForm.scale_ = 100;
			}
			return (this.view_.GetGameWidth() - VIEW_X) * 100 / GameForm.scale_;
		}

		/*
		 * ゲーム画面の縦幅を取得
		 *
		 * @return ゲーム画面の縦幅
		 */
		public int GetGameHeight()
		{
			if (GameForm.scale_ == 0)
			{
				GameForm.scale_ = 100;
			}
			return (this.view_.GetGameHeight() - VIEW_Y) * 100 / GameForm.scale_;
		}

		/*
		 * /ｍは ゲーム画面左上のマップ位置と画面全体左上の位置の差分(X)
		 *
		 * @return /ｍは ゲーム画面左上のマップ位置と画面全体左上の位置の差分(X)
		 */
		public int GetViewOffsetX()
		{
			// Difference between VIEW_X and the truncated camera x.
			return VIEW_X - (int) GameForm.camX_;
		}

		/*
		 * /ｍは ゲーム画面左上のマップ位置と画面全体左上の位置の差分(Y)
		 *
		 * @return /ｍは ゲーム画面左上のマップ位置と画面全体左上の位置の差分(Y)
		 */
		public int GetViewOffsetY()
		{
			return VIEW_Y - (int) GameForm.camY_;
		}

		/*
		 * ポーズ状態かどうか確認
		 *
		 * @return ポーズ状態ならtrue
		 */
		public bool IsPause_()
		{
			return this.isPause_;
		}

		/// <summary>
		/// The map size is held in statics shared by every GameForm and read back by the three
		/// getters.
		/// </summary>
		public static void SetNowMapSize(int width, int height, int depth)
		{
			mapWidth = width;
			mapHeight = height;
			mapDepth = depth;
		}

		public static int GetNowMapWidth()
		{
			return mapWidth;
		}

		public static int GetNowMapHeight()
		{
			return mapHeight;
		}

		public static int GetNowMapDepth()
		{
			return mapDepth;
		}

		/*
		 * ゲームスタートに沿ってゲーム開始時初期化
		 *
		 * @param slot 保存先スロット
		 * @param name  自分の名前
		 * @param newGame 新しいゲームならtrue 続きからならfalse
		 */
		public static void InitGameStart(int slot, string name, bool newGame)
		{
			// FirstInit2 runs before NewGame, and the player name goes into save_.strs[0] only
			// after NewGame has run.
			FirstInit2();
			main.AppData.GetInstance().NewGame(slot, newGame);
			main.AppData.GetInstance().save_.strs[0] = name;
		}

		/*
		 * 木が密集して生えている場所をランダムで作る
		 */
		public static void SetMapTree()
		{
			// Seeds kind 2 chips in columns 6 up to CANT_PASS_WATER_AMOUNT - 1, over row bands
			// bounded by these values. A cell is planted only when Random(n) returns 1, with n
			// rising from 3 to 6 across the bands, then 8 for rows 33 to 36 and 12 for rows 38 to
			// 54 from column 25.
			int band0 = 1;
			int band1 = 8;
			int band2 = GameForm.SAVE_DATA_EX_16;
			int band3 = 24;
			int band4 = GameForm.TOUCH_BAR_AREA;
			for (int i = 6; i < GameForm.CANT_PASS_WATER_AMOUNT; i++)
			{
				for (int row = band0; row < band1; row++)
				{
					if (main.AppData.Random(3) == 1)
					{
						GameForm.SetChipToMap(2, i, row);
					}
				}
				for (int row = band1; row < band2; row++)
				{
					if (main.AppData.Random(4) == 1)
					{
						GameForm.SetChipToMap(2, i, row);
					}
				}
				for (int row = band2; row < band3; row++)
				{
					if (main.AppData.Random(5) == 1)
					{
						GameForm.SetChipToMap(2, i, row);
					}
				}
				for (int row = band3; row < band4; row++)
				{
					if (main.AppData.Random(6) == 1)
					{
						GameForm.SetChipToMap(2, i, row);
					}
				}
			}
			for (int j = 6; j < GameForm.CANT_PASS_WATER_AMOUNT; j++)
			{
				for (int k = 33; k < 37; k++)
				{
					if (main.AppData.Random(8) == 1)
					{
						GameForm.SetChipToMap(2, j, k);
					}
				}
			}
			for (int l = 25; l < GameForm.CANT_PASS_WATER_AMOUNT; l++)
			{
				for (int m = 38; m < 55; m++)
				{
					if (main.AppData.Random(12) == 1)
					{
						GameForm.SetChipToMap(2, l, m);
					}
				}
			}
		}

		public static void SetChipToMap(int kind, int x, int y)
		{
			// Uses dir 3 and no force, so placement must pass CheckChipSet.
			GameForm.SetChipToMap(kind, 3, x, y, false);
		}

		public static void SetChipToMap(int kind, int dir, int x, int y, bool force)
		{
			// Builds a finished chip and sizes it for its direction. It is added to allChips_ and
			// marked through SetCantSetChip only if force is set or CheckChipSet accepts it at
			// GetBlockPos(x, y). A rejected chip is discarded without notice.
			Chip chip = new Chip(kind, (double) x, (double) y);
			chip.constFinish_ = true;
			chip.dir_ = dir;
			chip.SetSize();
			bool flag = true;
			Block blockPos = GetBlockPos(x, y);
			if (force)
			{
				flag = true;
			}
			else
				if (!CheckChipSet(chip, blockPos))
				{
					flag = false;
				}
			if (flag)
			{
				allChips_.AddElement(chip);
				SetCantSetChip(chip);
			}
			chip = null;
		}

		/*
		 * 一時的な一時ブロックマップのプロパティを初期化
		 */
		public static void InitTempMakeMap()
		{
			// Clears a 60×60 region, so tempMakeMap must be at least that large in both
			// dimensions.
			for (int i = 0; i < 60; i++)
			{
				for (int j = 0; j < 60; j++)
				{
					GameForm.tempMakeMap[i][j] = false;
				}
			}
		}
	}
}
