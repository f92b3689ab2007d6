/*
 * Picks targets and activities for a Human on the park grid and draws the matching poses. Chip
 * seekers scan GameForm.allChips_ from a random start, collect usable chips with their pop values,
 * sort them, then accept candidates by chance and raise the chosen chip's seek count. UpdateNoAct
 * gives that count back before a stuck human is deleted. Animal and fish seekers reserve one
 * animal, queue walk and action scripts, and raise animalInteractAmount_. Experience is staged by
 * AddExpTimeLag, paid out over frames by UpdateTimeLagAddExp into the base human from
 * GetThisBaseHuman, and checked each step by CheckLevelUp.
 */
namespace game
{
	using data;
	using form;
	using java.util;
	using bririlin.unity.ui;
	using bririlin.unity.util;
	using main;
	using System;
	public partial class Human
	{
		/// <summary>
		/// Only the count of chipAll is used; the scan itself walks GameForm.allChips_.
		/// </summary>
		public void SeekTargetChipDebugUse(Vector<Chip> chipAll)
		{
			int chipCount = chipAll.Size();
			// The previous target's in-use flag is released before any new choice, so a failed
			// search leaves the human with no target.
			if (this.targetChip_ != null)
			{
				this.targetChip_.usingNow_ = false;
			}
			this.targetChip_ = null;
			// An empty list also clears exist_.
			if (chipCount == 0)
			{
				this.targetChip_ = null;
				this.exist_ = false;
				return;
			}
			int[] chipIndexes = new int[chipCount];
			int[] pops = new int[chipCount];
			int found = 0;
			// Starting at a random index and wrapping with modulo visits every chip once in
			// rotated order; with 5 chips and start 3 the order is 3, 4, 0, 1, 2.
			int start = AppData.Random(GameForm.allChips_.Size());
			for (int i = start; i < start + GameForm.allChips_.Size(); i++)
			{
				int index = i % GameForm.allChips_.Size();
				Chip chip = GameForm.allChips_.ElementAt(index);
				// A chip that is an only-object, already at maxUseAmount_, or of a kind this human
				// has used clears exist_. Finished chips that pass CheckSeekUseOk are recorded
				// with their pop.
				if (chip.IsOnlyObject())
				{
					this.exist_ = false;
				}
				else
				{
					if (chip.maxUseAmount_ > chip.GetUseHumanAmount())
					{
						if (!this.useChip_[chip.kind_])
						{
							if (chip.constFinish_ && chip.CheckSeekUseOk())
							{
								chipIndexes[found] = index;
								pops[found] = chip.GetPop();
								found++;
							}
						}
						else
						{
							this.exist_ = false;
						}
					}
					else
					{
						this.exist_ = false;
					}
				}
			}
			// GetBubbleSort returns pops in row 0 and the matching chip indexes in row 1, so both
			// arrays are reordered together by pop.
			int[][] sorted = SubForm.GetBubbleSort(pops, chipIndexes);
			for (int j = 0; j < chipIndexes.Length; j++)
			{
				pops[j] = sorted[0][j];
				chipIndexes[j] = sorted[1][j];
			}
			// Each sorted candidate passes only when AppData.Random(3) returns 1, so candidates
			// can be skipped and the loop may end with no target. Wood chips are skipped where
			// CheckGatherMap is false. The finish and use checks are repeated before the seek
			// count is raised.
			for (int k = 0; k < found; k++)
			{
				if (AppData.Random(3) == 1)
				{
					Chip candidate = GameForm.allChips_.ElementAt(chipIndexes[k]);
					if (!GameForm.CheckGatherMap(candidate))
					{
						if (candidate.IsWood())
						{
							continue;
						}
					}
					if (candidate.constFinish_ && candidate.CheckSeekUseOk())
					{
						candidate.AddSeekHumanAmount(1);
						this.targetChip_ = candidate;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Uses the same selection as SeekTargetChipDebugUse, limited to base chips whose tile is
		/// in this human's target area, open, left of RESTRICT_AREA_X and with y not less than
		/// RESTRICT_AREA_Y. It has no wood check and leaves exist_ untouched.
		/// </summary>
		public void SeekTargetLiveChip(Vector<Chip> chipAll)
		{
			int chipCount = chipAll.Size();
			if (this.targetChip_ != null)
			{
				this.targetChip_.usingNow_ = false;
			}
			this.targetChip_ = null;
			if (chipCount == 0)
			{
				this.targetChip_ = null;
				return;
			}
			int[] chipIndexes = new int[chipCount];
			int[] pops = new int[chipCount];
			int found = 0;
			int start = AppData.Random(GameForm.allChips_.Size());
			for (int i = start; i < start + GameForm.allChips_.Size(); i++)
			{
				int index = i % GameForm.allChips_.Size();
				Chip chip = GameForm.allChips_.ElementAt(index);
				if (chip.baseFlag_)
				{
					if (this.GetTargetPointInArea((int)chip.x_, (int)chip.y_))
					{
						if (GameForm.GetOpenMap((int)chip.x_, (int)chip.y_))
						{
							if (chip.x_ < GameForm.RESTRICT_AREA_X)
							{
								if (!(chip.y_ < GameForm.RESTRICT_AREA_Y))
								{
									if (chip.maxUseAmount_ > chip.GetUseHumanAmount())
									{
										if (!this.useChip_[chip.kind_])
										{
											if (chip.constFinish_ && chip.CheckSeekUseOk())
											{
												chipIndexes[found] = index;
												pops[found] = chip.GetPop();
												found++;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			int[][] sorted = SubForm.GetBubbleSort(pops, chipIndexes);
			for (int j = 0; j < chipIndexes.Length; j++)
			{
				pops[j] = sorted[0][j];
				chipIndexes[j] = sorted[1][j];
			}
			for (int k = 0; k < found; k++)
			{
				if (AppData.Random(3) == 1)
				{
					Chip candidate = GameForm.allChips_.ElementAt(chipIndexes[k]);
					if (candidate.constFinish_ && candidate.CheckSeekUseOk())
					{
						candidate.AddSeekHumanAmount(1);
						this.targetChip_ = candidate;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Clears the per-kind flags that the chip seekers read to reject kinds this human has
		/// already used.
		/// </summary>
		public void InitUseChipAll()
		{
			for (int i = 0; i < this.useChip_.Length; i++)
			{
				this.useChip_[i] = false;
			}
		}

		/// <summary>
		/// Counts frames with an empty script; a queued script or the live_ flag resets the count.
		/// The first time it passes 200, the human is sent home and the attempt counter is set. If
		/// it idles past 200 again, the seek count taken when the target was chosen is returned and
		/// the human is flagged for deletion.
		/// </summary>
		public void UpdateNoAct()
		{
			if (this.scriptLength_ == 0)
			{
				this.noActFrame_++;
			}
			else
			{
				this.noActFrame_ = 0;
			}
			if (this.live_)
			{
				this.noActFrame_ = 0;
			}
			if (this.noActFrame_ > 200)
			{
				if (this.noActAttemptCount_ == 0)
				{
					this.GoToHome();
					this.noActFrame_ = 0;
					this.noActAttemptCount_ = 1;
					return;
				}
				if (this.noActAttemptCount_ == 1)
				{
					if (this.targetChip_ != null)
					{
						this.targetChip_.AddSeekHumanAmount(-1);
						// A negative seek count after the return is only logged.
						if (this.targetChip_.seekHumanAmount_ < 0)
						{
							Log.Print("■");
						}
					}
					this.deleteFlag_ = true;
				}
			}
		}

		public void InitHaveBlock()
		{
			this.haveBlockKind_ = -1;
			this.haveBlockAmount_ = 0;
		}

		/// <summary>
		/// Removes blocks only when the held kind matches and enough are held; otherwise nothing
		/// changes and false is returned. Holding 3 of kind 2, SubHaveBlock(2, 4) fails and
		/// SubHaveBlock(2, 3) leaves 0.
		/// </summary>
		public bool SubHaveBlock(int kind, int amount)
		{
			if (this.haveBlockKind_ == kind)
			{
				if (this.haveBlockAmount_ >= amount)
				{
					this.haveBlockAmount_ -= amount;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Stacks one block image per held block, 5 pixels apart, starting 32 above y; with 3
		/// blocks they go at y-32, y-37 and y-42.
		/// </summary>
		public void DrawHaveBlock(Graphics g, int x, int y)
		{
			if (this.haveBlockAmount_ <= 0)
			{
				return;
			}
			for (int i = 0; i < this.haveBlockAmount_; i++)
			{
				Block.DrawBlock(g, this.haveBlockKind_, x, y - 32 - i * 5);
			}
		}

		/// <summary>
		/// Non-workers with no animal interaction yet scan columns 0 to RESTRICT_AREA_X-1 and rows
		/// RESTRICT_AREA_Y to 59. map_ is indexed [row][column]. They take the first unreserved,
		/// interactable animal whose birthFrame_ is 0.
		/// </summary>
		public Animal SeekLikeAnimal()
		{
			if (this.worker_)
			{
				return null;
			}
			if (this.animalInteractAmount_ >= 1)
			{
				return null;
			}
			for (int i = 0; i < GameForm.RESTRICT_AREA_X; i++)
			{
				for (int j = GameForm.RESTRICT_AREA_Y; j < 60; j++)
				{
					bool keepOut = false;
					if (GameForm.IsKeepOut(i, j))
					{
						keepOut = true;
					}
					// Tiles holding int.MaxValue in map_ are skipped.
					if (GameForm.map_[j][i] != int.MaxValue)
					{
						Animal animal = GameForm.GetAnimalFromAnimalMap(i, j);
						if (animal != null)
						{
							// Off keep-out tiles the human walks to the animal's tile and queues
							// script 7. On keep-out tiles it walks to the looking point of the
							// animal's area and queues script 21 instead.
							if (!keepOut)
							{
								if (animal != null && !animal.reserved_)
								{
									if (animal.interactOk_)
									{
										if (animal.birthFrame_ == 0)
										{
											// The first eligible animal outside the target area
											// ends the whole search with null instead of moving on
											// to the next tile.
											if (!this.GetTargetPointInArea((int)animal.x_, (int)animal.y_))
											{
												return null;
											}
											animal.reserved_ = true;
											this.likeAnimalProductId_ = animal.productId_;
											this.AddScript(3, i, j, (int)this.speed_);
											this.AddScript(7);
											this.animalInteractAmount_++;
											return animal;
										}
									}
								}
							}
							else if (animal != null && !animal.reserved_ && animal.interactOk_ && animal.birthFrame_ == 0)
							{
								if (!this.GetTargetPointInArea((int)animal.x_, (int)animal.y_))
								{
									return null;
								}
								animal.reserved_ = true;
								this.likeAnimalProductId_ = animal.productId_;
								int areaProductId = GameForm.GetAreaProductId((int)animal.x_, (int)animal.y_);
								int[] lookingArea = GameForm.GetLookingArea(areaProductId);
								this.AddScript(3, lookingArea[0], lookingArea[1], (int)this.speed_);
								this.AddScript(21);
								this.animalInteractAmount_++;
								return animal;
							}
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Non-workers look through allAnimal_ for a fish with a neighbouring tile whose water
		/// amount is 30 or less, checked right, left, down, then up. That tile becomes the standing
		/// spot and fishDir_ records its side. fishDir_ is written even if later checks reject the
		/// fish.
		/// </summary>
		public Animal SeekFish()
		{
			if (this.worker_)
			{
				return null;
			}
			// Any exception during the scan is swallowed and the method returns null.
			try
			{
				for (int i = 0; i < GameForm.allAnimal_.Size(); i++)
				{
					Animal animal = GameForm.allAnimal_.ElementAt(i);
					if (animal.IsFish())
					{
						if (animal != null)
						{
							int standX = (int)animal.x_;
							int standY = (int)animal.y_;
							bool shoreFound = false;
							if (GameForm.GetPointWaterAmount(standX + 1, standY) <= 30)
							{
								standX++;
								shoreFound = true;
								this.fishDir_ = 3;
							}
							else if (GameForm.GetPointWaterAmount(standX - 1, standY) <= 30)
							{
								standX--;
								shoreFound = true;
								this.fishDir_ = 1;
							}
							else if (GameForm.GetPointWaterAmount(standX, standY + 1) <= 30)
							{
								standY++;
								shoreFound = true;
								this.fishDir_ = 0;
							}
							else if (GameForm.GetPointWaterAmount(standX, standY - 1) <= 30)
							{
								standY--;
								shoreFound = true;
								this.fishDir_ = 2;
							}
							// The fish must be in the target area on an open tile. The standing
							// tile must lie on the 60 by 60 grid and have a map_ value of at least
							// 1 that is not int.MaxValue. It must also sit left of RESTRICT_AREA_X
							// with y greater than RESTRICT_AREA_Y and not already be a used fish
							// point.
							if (shoreFound)
							{
								if (this.GetTargetPointInArea((int)animal.x_, (int)animal.y_))
								{
									if (GameForm.GetOpenMap((int)animal.x_, (int)animal.y_))
									{
										if (standX >= 0 && standX < 60 && standY >= 0 && standY < 60)
										{
											if (GameForm.map_[standY][standX] != int.MaxValue)
											{
												if (GameForm.map_[standY][standX] >= 1)
												{
													if (standX < GameForm.RESTRICT_AREA_X && standY > GameForm.RESTRICT_AREA_Y)
													{
														if (!GameForm.GetUseFishPoint(standX, standY))
														{
															if (animal != null && !animal.reserved_)
															{
																// Reserving the fish and marking its fishing point
																// used stop other humans from choosing either.
																animal.reserved_ = true;
																this.likeAnimalProductId_ = animal.productId_;
																this.AddScript(3, standX, standY, (int)this.speed_);
																GameForm.SetUseFishPoint(standX, standY, true);
																this.AddScript(8);
																this.animalInteractAmount_++;
																return animal;
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			catch (Exception)
			{
			}
			return null;
		}

		/// <summary>
		/// True when x_ is at least 5 and y_ is below 55.
		/// </summary>
		public bool InParkNow()
		{
			bool result = false;
			if (this.x_ >= 5f && this.y_ < 55f)
			{
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Clamps amount to nowUpExpRest_, so one call adds no more than what remains staged.
		/// Humans with band_ set use up the rest without adding experience to the base human.
		/// </summary>
		public void AddExp(int expKind, float amount)
		{
			this.showExpComp_ = 10;
			if (amount > this.nowUpExpRest_)
			{
				amount = this.nowUpExpRest_;
			}
			if (!this.band_)
			{
				Human thisBaseHuman = this.GetThisBaseHuman();
				thisBaseHuman.exp_ += amount;
			}
			this.nowUpExpRest_ -= amount;
		}

		public Human GetThisBaseHuman()
		{
			return GameForm.GetHumanBaseData(this.id_);
		}

		/// <summary>
		/// A nowUpExp_ below zero means nothing is staged. The timer counts down and pays one
		/// nowUpExp_ step per frame once it is 18 or less, with each step clamped by AddExp. At
		/// zero any whole remainder is added and staging ends. With lagTime 30 and amount 60 the
		/// step is 4, the rest runs out after 15 of the 19 paying frames, and CheckLevelUp runs on
		/// every paying frame.
		/// </summary>
		public void UpdateTimeLagAddExp()
		{
			if (this.nowUpExp_ < 0f)
			{
				return;
			}
			this.nowUpExpTime_--;
			if (this.nowUpExpTime_ > 18)
			{
				return;
			}
			this.AddExp(this.nowUpExpKind_, this.nowUpExp_);
			if (this.nowUpExpTime_ <= 0)
			{
				if ((int)this.nowUpExpRest_ > 0)
				{
					this.AddExp(this.nowUpExpKind_, (int)this.nowUpExpRest_);
					this.nowUpExpRest_ = 0f;
				}
				this.nowUpExp_ = -1f;
			}
			this.CheckLevelUp();
		}

		/// <summary>
		/// bonusRate is 0, so amount is multiplied by (100+0)/100 = 1 in integer math and band
		/// stays false. Comp items 4 and 5 each add effVal_ times the number held as a percent
		/// bonus. With effVal_ 10 and two of item 4, compBonus is 20 and amount 50 becomes 60.
		/// </summary>
		public void AddExpTimeLag(int expKind, int amount, int lagTime)
		{
			int bonusRate = 0;
			amount *= (100 + bonusRate) / 100;
			bool band = false;
			if (bonusRate > 0)
			{
				band = true;
			}
			int compBonus = 0;
			int cItemId = 4;
			Assets.Scripts.data.CompItem targetCompItem = AppData.GetTargetCompItem(cItemId);
			int haveCompItem = GameForm.GetHaveCompItem(cItemId);
			compBonus += targetCompItem.effVal_ * haveCompItem;
			cItemId = 5;
			targetCompItem = AppData.GetTargetCompItem(cItemId);
			haveCompItem = GameForm.GetHaveCompItem(cItemId);
			compBonus += targetCompItem.effVal_ * haveCompItem;
			amount = (100 + compBonus) * amount / 100;
			// Dividing by lagTime - 15 makes each step larger than an even spread over the paying
			// frames; AddExp's clamp stops the total at amount.
			this.nowUpExp_ = (float)amount / (float)(lagTime - 15);
			this.nowUpExpTime_ = lagTime;
			this.nowUpExpRest_ = (float)amount;
			this.nowUpExpKind_ = 0;
			// The boosted amount also feeds the month's satisfaction total; expKind is used only
			// for the effect.
			GameForm.AddMonthSatisfy(amount);
			if (amount > 0)
			{
				Human.apdat_.AddEffectExpUp(this.GetQuaX() + 10, this.GetQuaY() - 20, expKind, amount, this.productId_, band);
			}
		}

		/// <summary>
		/// Only counts showLvComp_ down; nothing is drawn.
		/// </summary>
		public void DrawExpVariosLevelUp(Graphics g, int x, int y)
		{
			int mode = -1;
			if (this.showLvComp_ > 0)
			{
				mode = 0;
			}
			if (mode == -1)
			{
				return;
			}
			this.showLvComp_--;
		}

		/// <summary>
		/// In watch mode the level-up countdown is paused.
		/// </summary>
		public void DrawExpVarios(Graphics g, int x, int y)
		{
			if (GameForm.watchMode_)
			{
				return;
			}
			this.DrawExpVariosLevelUp(g, x, y);
			if (this.showExpComp_ == 0)
			{
				return;
			}
		}

		public int GetNowExp()
		{
			return (int)this.GetThisBaseHuman().exp_;
		}

		public void CheckLevelUp()
		{
			if (this.GetNowExp() >= this.GetNeedNextLvExp())
			{
				this.LevelUp(0);
			}
		}

		/// <summary>
		/// Raises the base human's level and the job's level and sets experience to 0, so
		/// experience beyond the requirement is dropped. A medal is then generated with rank lv/10
		/// + 1, capped at 5. Level 23 gives rank 3, and any level from 40 up gives 5.
		/// </summary>
		public void LevelUp(int expKind)
		{
			Job targetJob = AppData.GetTargetJob(this.jobId_);
			Human thisBaseHuman = this.GetThisBaseHuman();
			string text = string.Empty;
			thisBaseHuman.lv_++;
			this.GetThisBaseHuman().exp_ = 0f;
			int newLv = thisBaseHuman.lv_;
			targetJob.lv_++;
			this.showLvComp_ = 80;
			Human.apdat_.AddEffectLevelUp(this.GetQuaX() + 1, this.GetQuaY() - 28, expKind, this.frame_, this.productId_);
			this.showExpComp_ = 0;
			text = "LVｱｯﾌﾟ!!";
			Human.apdat_.AddPopupCharaLevelUp(this.GetName() + " <co=0000FF>" + text + "</co>", 120, this, this.GetLvUpIncomeUp());
			this.GetRewardCheck();
			GameForm.SetExEventFlagTrue(10000);
			int medalRank = newLv / 10 + 1;
			if (medalRank > 5)
			{
				medalRank = 5;
			}
			GameForm.GenerateMedal(this.x_, this.y_, this.z_, medalRank);
		}

		public string GetName()
		{
			return this.name_;
		}

		/// <summary>
		/// Draws one sparkle for each block_rare_ slot above zero, 5 pixels higher per slot index,
		/// advancing the sparkle animation every 2 frames. Nothing is drawn when no blocks are
		/// held.
		/// </summary>
		public void DrawKirakira(Graphics g, int x, int y)
		{
			if (this.haveBlockAmount_ <= 0)
			{
				return;
			}
			for (int i = 0; i < this.block_rare_.Length; i++)
			{
				if (this.block_rare_[i] > 0)
				{
					int offset = i * 5;
					Human.apdat_.resEffect_.DrawSeb(g, (float)(x + 2), (float)(y - 2 - 24 - offset), 0, this.frame_ / 2 % Human.apdat_.resEffect_.seb[0].GetMaxFrame());
				}
			}
		}

		public bool NowUseChip()
		{
			return this.useChipFrame_ != 0;
		}

		/// <summary>
		/// Joins the first event area with capacity left, using one place and taking its next
		/// attendId_. If none has room, nowEvent_ keeps its previous value.
		/// </summary>
		public void SeekEnableEventArea()
		{
			for (int i = 0; i < GameForm.allEventArea_.Size(); i++)
			{
				EventArea eventArea = GameForm.allEventArea_.ElementAt(i);
				if (eventArea.capacity_ > 0)
				{
					this.nowEvent_ = eventArea;
					eventArea.capacity_--;
					this.nowEventAttendId_ = eventArea.attendId_;
					eventArea.attendId_++;
					break;
				}
			}
		}

		/// <summary>
		/// Gathers the event ids 0 to 12 that AppData.CheckEventAble allows and picks one at
		/// random. Id 0 becomes 0 or 1 by coin toss, and 2, 6, 9, 10 and 12 pass through. Id 5
		/// needs an age_ other than 0 and an id_ below 90. Ids 3 and 4 need a month from 6 to 9 and
		/// an hour of 15 or later. Anything else, including 1, 7, 8 and 11, yields -1.
		/// </summary>
		public int LotteryEvent()
		{
			int eventKind = -1;
			int[] candidates = new int[13];
			for (int i = 0; i < candidates.Length; i++)
			{
				candidates[i] = -1;
			}
			int candidateCount = 0;
			for (int j = 0; j < 13; j++)
			{
				if (AppData.CheckEventAble(j))
				{
					candidates[candidateCount] = j;
					candidateCount++;
				}
			}
			int picked = candidates[AppData.Random(candidateCount)];
			int month = AppData.GetInstance().GetMonth();
			int hour = AppData.GetInstance().GetHour();
			if (picked == 0)
			{
				switch (AppData.Random(2))
				{
				case 0:
					eventKind = 0;
					break;
				case 1:
					eventKind = 1;
					break;
				}
			}
			else if (picked == 6)
			{
				eventKind = 6;
			}
			else if (picked == 2)
			{
				eventKind = 2;
			}
			else if (picked == 5)
			{
				if (this.age_ != 0 && this.id_ < 90)
				{
					eventKind = 5;
				}
			}
			else if (picked == 10)
			{
				eventKind = 10;
			}
			else if (picked == 12)
			{
				eventKind = 12;
			}
			else if (picked == 3)
			{
				if (month >= 6)
				{
					if (month <= 9)
					{
						if (hour >= 15)
						{
							eventKind = 3;
						}
					}
				}
			}
			else if (picked == 4)
			{
				if (month >= 6)
				{
					if (month <= 9)
					{
						if (hour >= 15)
						{
							eventKind = 4;
						}
					}
				}
			}
			else if (picked == 9)
			{
				eventKind = 9;
			}
			return eventKind;
		}

		/// <summary>
		/// Runs only when this human has no event (nowEventProductId_ of -1) and the lottery gave a
		/// kind. Recreation tiles with an area id are gathered once, then random placements are
		/// tried until 10 of them have failed.
		/// </summary>
		public void MakeEventArea()
		{
			if (this.nowEventProductId_ != -1)
			{
				return;
			}
			int eventKind = this.LotteryEvent();
			if (eventKind == -1)
			{
				return;
			}
			int failCount = 0;
			Vector<int[]> recreationPoints = new Vector<int[]>();
			for (int i = 0; i < 60; i++)
			{
				for (int j = 0; j < 60; j++)
				{
					int[] point = new int[3];
					// These grids are indexed with the first index as x, matching
					// CheckMakeEventEnable.
					int areaProductId = GameForm.areaProductIdMap_[i][j];
					int type = GameForm.areaKind_[i][j];
					Assets.Scripts.data.Area targetArea = AppData.GetTargetArea(type);
					if (areaProductId != -1)
					{
						if (targetArea.IsRecreation())
						{
							point[0] = areaProductId;
							point[1] = i;
							point[2] = j;
							recreationPoints.AddElement(point);
						}
					}
				}
			}
			while (failCount < 10)
			{
				int pointCount = recreationPoints.Size();
				if (pointCount == 0)
				{
					break;
				}
				int x = -1;
				int y = -1;
				int pick = AppData.Random(pointCount);
				x = recreationPoints.ElementAt(pick)[1];
				y = recreationPoints.ElementAt(pick)[2];
				EventArea eventArea = new EventArea(eventKind, x, y);
				if (!this.CheckMakeEventEnable(x, y, eventArea))
				{
					failCount++;
					continue;
				}
				// Overlap uses inclusive bounds with the right edge at x+w but the bottom at
				// y+h-1, so horizontally adjacent areas count as overlapping and vertically
				// adjacent ones do not. An area at x 10 with width 3 spans 10 to 13 and clashes
				// with one starting at x 13.
				int left = eventArea.x_;
				int right = eventArea.x_ + eventArea.w_;
				int top = eventArea.y_;
				int bottom = eventArea.y_ + (eventArea.h_ - 1);
				bool overlap = false;
				for (int k = 0; k < GameForm.allEventArea_.Size(); k++)
				{
					EventArea other = GameForm.allEventArea_.ElementAt(k);
					int otherLeft = other.x_;
					int otherRight = other.x_ + other.w_;
					int otherTop = other.y_;
					int otherBottom = other.y_ + (other.h_ - 1);
					if (left <= otherRight && otherLeft <= right && top <= otherBottom && otherTop <= bottom)
					{
						overlap = true;
						break;
					}
				}
				if (overlap)
				{
					failCount++;
				}
				else
				{
					// The creator becomes the new area's first attendee, taking its attendId_ and
					// one place of capacity.
					GameForm.allEventArea_.AddElement(eventArea);
					this.nowEventProductId_ = GameForm.allEventArea_.LastElement().productId_;
					this.nowEvent_ = GameForm.allEventArea_.LastElement();
					this.nowEventAttendId_ = GameForm.allEventArea_.LastElement().attendId_;
					GameForm.allEventArea_.LastElement().attendId_++;
					GameForm.allEventArea_.LastElement().capacity_--;
					break;
				}
			}
		}

		/// <summary>
		/// Every tile of the w by h footprint from (x, y) must match the first tile's depth, accept
		/// a chip, be open and belong to a recreation area; a missing area definition fails. Each
		/// human point, read as [1] = x and [2] = y, must then lie left of RESTRICT_AREA_X with y
		/// at least RESTRICT_AREA_Y.
		/// </summary>
		public bool CheckMakeEventEnable(int x, int y, EventArea EA)
		{
			int baseDepth = -1;
			int depth = 0;
			for (int i = x; i < x + EA.w_; i++)
			{
				for (int j = y; j < y + EA.h_; j++)
				{
					if (baseDepth == -1)
					{
						baseDepth = GameForm.GetPosDepth(i, j);
					}
					depth = GameForm.GetPosDepth(i, j);
					if (baseDepth != depth)
					{
						return false;
					}
					if (!GameForm.GetCheckChipSetablePoint(i, j))
					{
						return false;
					}
					if (!GameForm.GetOpenMap(i, j))
					{
						return false;
					}
					Assets.Scripts.data.Area targetArea = AppData.GetTargetArea(GameForm.areaKind_[i][j]);
					if (targetArea == null)
					{
						return false;
					}
					if (!targetArea.IsRecreation())
					{
						return false;
					}
				}
			}
			for (int k = 0; k < EA.humanPoint_.Size(); k++)
			{
				int pointX = EA.humanPoint_.ElementAt(k)[1];
				int pointY = EA.humanPoint_.ElementAt(k)[2];
				if (pointX >= GameForm.RESTRICT_AREA_X || pointY < GameForm.RESTRICT_AREA_Y)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Guarded by entered_, so the user count, the month visitor count and the entrance-fee
		/// effect each happen once per human.
		/// </summary>
		public void DoEnter()
		{
			if (this.entered_)
			{
				return;
			}
			Human.apdat_.secureUserCount_++;
			GameForm.AddMonthVisitor(1);
			this.entered_ = true;
			int entranceFee = GameForm.GetEntranceFee();
			Human.apdat_.AddEffectGetMoney(this.GetQuaX(), this.GetQuaY() - 20, entranceFee, false);
		}

		public void SetDigTime(int time)
		{
			this.digTime_ = time;
		}

		public void InitDig()
		{
			this.state_ = 1;
			this.digTime_ = 0;
		}

		public void DrawDig(Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			this.DrawDig(g, x, y, img_body, img_head, seb_hand, direction, type, frame, timing, false);
		}

		/// <summary>
		/// Only direction 3 is drawn. The body cycles 21 sprites held 3 frames each, and seb 29 is
		/// drawn with the same sprite one pixel left and one pixel down over it.
		/// </summary>
		public void DrawDig(Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing, bool moveUpper)
		{
			if (direction != 3)
			{
				return;
			}
			int seb_id = Character.SEB_BODY_DIG[direction];
			int spriteId = this.frame_ / 3 % 21;
			Human.apdat_.DrawSebHuman(g, x - 3, y - 4, Human.apdat_.resBody_.seb[seb_id], Human.apdat_.resBody_.img[img_body], spriteId, Human.apdat_.resBody_, img_head, this.physique_);
			int toolSebId = 29;
			Human.apdat_.DrawSebHuman(g, x - 3 - 1, y - 4 + 1, Human.apdat_.resBody_.seb[toolSebId], Human.apdat_.resBody_.img[img_body], spriteId, Human.apdat_.resBody_, img_head, this.physique_);
		}

		/// <summary>
		/// Only direction 3 is drawn; three sprites held 10 frames each give a 30-frame loop.
		/// </summary>
		public void DrawGetItem(Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			if (direction != 3)
			{
				return;
			}
			int seb_id = Character.SEB_BODY_GETITEM[direction];
			int sprite_id = this.frame_ / 10 % 3;
			Human.apdat_.DrawSebHuman(g, x, y, Human.apdat_.resBody_.seb[seb_id], Human.apdat_.resBody_.img[img_body], sprite_id, Human.apdat_.resBody_, img_head, this.physique_);
		}

		/// <summary>
		/// Two sprites held 15 frames each; other directions draw nothing.
		/// </summary>
		public void DrawJouro(Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			if (direction != 3)
			{
				return;
			}
			int seb_id = Character.SEB_BODY_JOURO[direction];
			int sprite_id = this.frame_ / 15 % 2;
			Human.apdat_.DrawSebHuman(g, x, y, Human.apdat_.resBody_.seb[seb_id], Human.apdat_.resBody_.img[img_body], sprite_id, Human.apdat_.resBody_, img_head, this.physique_);
		}

		/// <summary>
		/// Uses the same timing and direction rule as DrawJouro with the egg seb.
		/// </summary>
		public void DrawEgg(Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			if (direction != 3)
			{
				return;
			}
			int seb_id = Character.SEB_BODY_EGG[direction];
			int sprite_id = this.frame_ / 15 % 2;
			Human.apdat_.DrawSebHuman(g, x, y, Human.apdat_.resBody_.seb[seb_id], Human.apdat_.resBody_.img[img_body], sprite_id, Human.apdat_.resBody_, img_head, this.physique_);
		}

		/// <summary>
		/// Ten sprites held 2 frames each, drawn in any direction.
		/// </summary>
		public void DrawNawatobi(Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			int seb_id = Character.SEB_BODY_NAWATOBI[direction];
			int sprite_id = this.frame_ / 2 % 10;
			Human.apdat_.DrawSebHuman(g, x, y, Human.apdat_.resBody_.seb[seb_id], Human.apdat_.resBody_.img[img_body], sprite_id, Human.apdat_.resBody_, img_head, this.physique_);
		}

		public void DrawCamera(Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			int seb_id = Character.SEB_BODY_CAMERA[direction];
			int sprite_id = this.frame_ / 2 % 10;
			Human.apdat_.DrawSebHuman(g, x, y, Human.apdat_.resBody_.seb[seb_id], Human.apdat_.resBody_.img[img_body], sprite_id, Human.apdat_.resBody_, img_head, this.physique_);
		}

		/// <summary>
		/// 24 sprites held 4 frames each make a 96-frame loop.
		/// </summary>
		public void DrawShabon(Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			int seb_id = Character.SEB_BODY_SHABON[direction];
			int sprite_id = this.frame_ / 4 % 24;
			Human.apdat_.DrawSebHuman(g, x, y, Human.apdat_.resBody_.seb[seb_id], Human.apdat_.resBody_.img[img_body], sprite_id, Human.apdat_.resBody_, img_head, this.physique_);
		}

		/// <summary>
		/// Always sprite 0, a still pose.
		/// </summary>
		public void DrawRazikon(Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			int seb_id = Character.SEB_BODY_RAZIKON[direction];
			int sprite_id = 0;
			Human.apdat_.DrawSebHuman(g, x, y, Human.apdat_.resBody_.seb[seb_id], Human.apdat_.resBody_.img[img_body], sprite_id, Human.apdat_.resBody_, img_head, this.physique_);
		}

		/// <summary>
		/// An even or odd productId_ selects seb 51 or 52; 20 sprites are held 2 frames each.
		/// </summary>
		public void DrawTake(Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			int sebId = 0;
			if (this.productId_ % 2 == 0)
			{
				sebId = 51;
			}
			else
			{
				sebId = 52;
			}
			int sprite_id = this.frame_ / 2 % 20;
			Human.apdat_.DrawSebHuman(g, x, y, Human.apdat_.resBody_.seb[sebId], Human.apdat_.resBody_.img[img_body], sprite_id, Human.apdat_.resBody_, img_head, this.physique_);
		}

		/// <summary>
		/// Carried items are drawn before the body for directions 0 and 1 and after it for 2 and 3,
		/// so they appear behind or in front of it. Items stack 4 pixels apart and shift 4 or 3
		/// pixels sideways by direction. They drop 1 pixel on sprites 1 and 3.
		/// </summary>
		public void DrawHaveMove(Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			int seb_id = Character.SEB_BODY_HAVEMOVE[direction];
			int spriteId = this.frame_ / 5 % 4;
			if (direction == 0 || direction == 1)
			{
				int offsetX = 0;
				int offsetY = 0;
				if (direction == 0)
				{
					offsetX = -4;
				}
				else if (direction == 1)
				{
					offsetX = 4;
				}
				if (spriteId == 1 || spriteId == 3)
				{
					offsetY = 1;
				}
				for (int i = 0; i < this.haveItemAmount_; i++)
				{
					Human.apdat_.DrawScaledItemImage(g, x - 2 + offsetX, y - 13 + offsetY - i * 4, 1f, Item.GetSebFromKind(this.getItemKind_), 1);
				}
			}
			Human.apdat_.DrawSebHuman(g, x, y, Human.apdat_.resBody_.seb[seb_id], Human.apdat_.resBody_.img[img_body], spriteId, Human.apdat_.resBody_, img_head, this.physique_);
			if (direction == 2 || direction == 3)
			{
				int offsetX = 0;
				int offsetY = 0;
				if (direction == 2)
				{
					offsetX = 3;
				}
				else if (direction == 3)
				{
					offsetX = -3;
				}
				if (spriteId == 1 || spriteId == 3)
				{
					offsetY = 1;
				}
				for (int j = 0; j < this.haveItemAmount_; j++)
				{
					Human.apdat_.DrawScaledItemImage(g, x - 2 + offsetX, y - 12 + offsetY - j * 4, 1f, Item.GetSebFromKind(this.getItemKind_), 1);
				}
			}
		}

		/// <summary>
		/// Copies the item's dig effect kind and value for 100 frames. UpdateDigEff counts them
		/// down and then resets the kind to -1 and the value to 0.
		/// </summary>
		public void DigItemEffect(int itemkind)
		{
			int digEffectKind = AppData.itemData_[itemkind].digEffectKind_;
			int digEffectVal_ = AppData.itemData_[itemkind].digEffectVal_;
			this.effTime_ = 100;
			this.effVal_ = digEffectVal_;
			this.effKind_ = digEffectKind;
		}

		public void UpdateDigEff()
		{
			if (this.effTime_ > 0)
			{
				this.effTime_--;
				if (this.effTime_ == 0)
				{
					this.effKind_ = -1;
					this.effVal_ = 0;
				}
			}
		}

		/// <summary>
		/// Returns 0 unless a target chip is in use. Otherwise it scans the current frame's sprites
		/// of the chip's use seb and returns the first second-field value at or below -500, plus
		/// 500, so -503 gives -3. If no such sprite is found it returns 0.
		/// </summary>
		public int GetUseChipDepth()
		{
			if (!this.NowUseChip())
			{
				return 0;
			}
			if (this.targetChip_ == null)
			{
				return 0;
			}
			int depth = 0;
			int sebId = this.targetChip_.GetUseSeb(this.useChipOrder_);
			ResourceManager resBody = Human.apdat_.resBody_;
			foreach (int[] sprite in resBody.seb[sebId].GetSprites(this.frame_))
			{
				if (sprite != null)
				{
					if (sprite[1] <= -500)
					{
						depth = sprite[1] + 500;
						return depth;
					}
				}
			}
			return depth;
		}

		public void InitUseChipEndMove()
		{
			for (int i = 0; i < 3; i++)
			{
				this.end_move_[i] = 2.14748365E+09f;
			}
		}

		public int GetPhysique()
		{
			return this.physique_;
		}

		public void InitPermitMap()
		{
			for (int i = 0; i < 60; i++)
			{
				for (int j = 0; j < 60; j++)
				{
					this.permitMap_[i][j] = false;
				}
			}
		}

		/// <summary>
		/// permitMap_ is indexed [x][y] and callers must pass 0 to 59; MakePermitMap clips before
		/// calling.
		/// </summary>
		public void SetPermitMap(bool set, int x, int y)
		{
			this.permitMap_[x][y] = set;
		}

		public bool GetPermitMap(int x, int y)
		{
			return this.permitMap_[x][y];
		}

		/// <summary>
		/// Marks the target chip's footprint as permitted: w tiles rightwards from x_ and h tiles
		/// with decreasing y from y_, clipped to the 60 by 60 grid. A chip at (10, 20) of size 2 by
		/// 3 marks x 10 to 11 and y 20, 19 and 18. Nothing is cleared here; InitPermitMap does
		/// that.
		/// </summary>
		public void MakePermitMap()
		{
			if (this.targetChip_ == null)
			{
				return;
			}
			Chip chip = this.targetChip_;
			for (int i = (int)chip.x_; i < (int)chip.x_ + chip.GetSizeW(); i++)
			{
				for (int j = (int)chip.y_; j > (int)chip.y_ - chip.GetSizeH(); j--)
				{
					if (i >= 0 && i < 60 && j >= 0 && j < 60)
					{
						this.SetPermitMap(true, i, j);
					}
				}
			}
		}

		public void CheckResetPermitMap()
		{
		}

		/// <summary>
		/// Latches the kind of the block under the human's tile until ResetFootBlock is called.
		/// With no block there the kind stays -1 and the lookup repeats on the next call.
		/// </summary>
		public void CheckFootBlock()
		{
			if (this.checkFootBlockKind_ != -1)
			{
				return;
			}
			this.footBlock_ = GameForm.GetBlockPos((int)this.x_, (int)this.y_);
			if (this.footBlock_ == null)
			{
				return;
			}
			this.checkFootBlockKind_ = this.footBlock_.kind_;
		}

		public void ResetFootBlock()
		{
			this.checkFootBlockKind_ = -1;
		}

		/// <summary>
		/// Translates and trims the text, then draws a balloon 14 pixels right of and 23 above the
		/// position. The text color changes only when color equals the literal checked; the
		/// two-argument overload passes an empty color and keeps the default.
		/// </summary>
		public void DrawFukidashi(Graphics g, string strOrg, string color)
		{
			string text = Language.LT(strOrg, string.Empty).Trim();
			Balloon balloon = new Balloon(text, -15972869);
			if (color == "赤")
			{
				balloon.TextColor = -51144;
			}
			balloon.Draw(g, this.x_ + 14f, this.y_ - 23f);
		}

		public void DrawFukidashi(Graphics g, string strOrg)
		{
			this.DrawFukidashi(g, strOrg, string.Empty);
		}

		/// <summary>
		/// Copies the chip's depth into z_ only while a target chip is in use.
		/// </summary>
		public void AdjustUseChipDepth()
		{
			if (!this.NowUseChip())
			{
				return;
			}
			if (this.targetChip_ == null)
			{
				return;
			}
			this.z_ = (int)this.targetChip_.z_;
		}

		/// <summary>
		/// Returns 0 without a target; otherwise returns the chip's end-move value.
		/// </summary>
		public int GetTargetChipUseEndMoveX()
		{
			if (this.targetChip_ == null)
			{
				return 0;
			}
			return this.targetChip_.UseEndMoveX();
		}

		public int GetTargetChipUseEndMoveY()
		{
			if (this.targetChip_ == null)
			{
				return 0;
			}
			return this.targetChip_.UseEndMoveY();
		}

		/// <summary>
		/// The success chance is the sport stat as a percent of the fish's needLvSport_, capped at
		/// 70, plus 3, so at most 73. Sport 20 against 50 gives 40 + 3 = 43. While extra event flag
		/// 10034 (index 34) is unset, the catch always succeeds.
		/// </summary>
		public bool CheckFishSuccess(Animal fish)
		{
			bool result = false;
			float rate = 0f;
			rate = (float)(this.GetStaSport_() * 100) / (float)fish.needLvSport_;
			if (rate > 70f)
			{
				rate = 70f;
			}
			int percent = (int)(rate + 3f);
			result = Human.apdat_.RandPer(percent);
			int flagId = 10034;
			if (!GameForm.ExEventFlag_[flagId - 10000])
			{
				result = true;
			}
			return result;
		}

		public bool CheckLikeAnimalExist()
		{
			for (int i = 0; i < GameForm.allAnimal_.Size(); i++)
			{
				if (GameForm.allAnimal_.ElementAt(i).kind_ == this.likeAnimalKind_)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Fires when frame_ is a multiple of a divisor redrawn on each call as 25 plus
		/// AppData.Random(20). It emits only while some animal has this human's liked kind.
		/// </summary>
		public void EmitLikeAnimalOnpu()
		{
			if (this.frame_ % (25 + AppData.Random(20)) == 0)
			{
				if (this.CheckLikeAnimalExist())
				{
					Human.apdat_.AddEffectOnpu(this.GetQuaX() + 2, this.GetQuaY() - 14);
				}
			}
		}

		public bool GetBicycleEnable()
		{
			return this.bicycle_;
		}

		public int GetBackTime()
		{
			return this.backTime_;
		}
	}
}
