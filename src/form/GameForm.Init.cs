/*
 * Sets up the game form and keeps the shared static progress tables that the rest of the form
 * reads: menu flags, encyclopedia entries, chip and area discovery and locks, held blocks and
 * chips, and block levels. Init rebuilds the game resource set, the offscreen renderer, fonts and
 * derived maps, and switches to state 1 last. Update first runs a purchase gate whose progress is
 * kept across frames in ThirdPartyPlatform.iBuyGameNextPlayer. Only when that gate lets the frame
 * through does it do per-frame housekeeping and run _update one or more times.
 */
using System;
using System.Linq;
using form;
using data;
using main;
using bririlin.common.cfg;
using bririlin.unity;
using bririlin.unity.form;
using bririlin.unity.io;
using bririlin.unity.util;
using bririlin.unity.graphics;
using bririlin.unity.ui;
using Assets.Scripts.data;
using Assets.MonkeyScript;


namespace form
{
	public partial class GameForm : MyFormBase
	{
		/// <summary>
		/// Sets gatherMap_ cells to true around each chip whose baseFlag_ is set and never clears
		/// any, so cells set earlier stay set. Example: a chip at (10,20) with aroundEffMass_ 2
		/// gives left 8, right 13, top 17 and bottom 22. The exclusive loops then mark x 8..12 and
		/// y 17..21.
		/// </summary>
		public static void CulcGatherMap()
		{
			for (int i = 0; i < allChips_.Size(); i++)
			{
				global::data.Chip chip = allChips_.ElementAt(i);
				if (chip.baseFlag_)
				{
					int chipX = (int)chip.x_;
					int chipY = (int)chip.y_;
					// The window is one row higher than it is wide on each side: x runs
					// chipX-m..chipX+m and y runs chipY-m-1..chipY+m-1.
					int left = chipX - chip.aroundEffMass_;
					int top = chipY - chip.aroundEffMass_ - 1;
					int right = chipX + chip.aroundEffMass_ + 1;
					int bottom = chipY + chip.aroundEffMass_;
					for (int j = left; j < right; j++)
					{
						for (int k = top; k < bottom; k++)
						{
							// Cells left of 0, at or past RESTRICT_AREA_X, above RESTRICT_AREA_Y
							// or at row 60 and beyond are skipped instead of written.
							if (j >= 0 && j < RESTRICT_AREA_X && k >= RESTRICT_AREA_Y && k < 60)
							{
								gatherMap_[j][k] = true;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Turns off every menu entry; callers enable entries one by one through SetMenuEnableFlag.
		/// </summary>
		public static void InitMenuEnableFlag()
		{
			for (int i = 0; i < menuEnableFlag_.Length; i++)
			{
				menuEnableFlag_[i] = false;
			}
		}

		/// <summary>
		/// id is used as a raw index, so it must be within menuEnableFlag_.
		/// </summary>
		public static bool GetMenuEnableFlag(int id)
		{
			return menuEnableFlag_[id];
		}

		public static void SetMenuEnableFlag(int id, bool set)
		{
			menuEnableFlag_[id] = set;
		}

		/// <summary>
		/// Only stores the coordinates; nothing here checks them against the map.
		/// </summary>
		public static void SetRoadStart(int x, int y)
		{
			setRoadStartX_ = x;
			setRoadStartY_ = y;
		}

		public static void SetRoadEnd(int x, int y)
		{
			setRoadEndX_ = x;
			setRoadEndY_ = y;
		}

		/// <summary>
		/// Returns the experience needed at one level: blockLvExpTable[lv] times rare when rare is
		/// 1 to 5. Any other rare, including 0, leaves the table value unchanged, and a negative lv
		/// returns 0. Example: lv 3, rare 4 returns 4 * blockLvExpTable[3]. An lv past the table's
		/// end throws.
		/// </summary>
		public static int GetNeedBlockExp(int lv, int rare)
		{
			if (lv < 0)
			{
				return 0;
			}
			int num = blockLvExpTable[lv];
			int num2 = rare;
			switch (num2)
			{
			case 1:
				num *= 1;
				break;
			case 2:
				num *= 2;
				break;
			case 3:
				num *= 3;
				break;
			case 4:
				num *= 4;
				break;
			case 5:
				num *= 5;
				break;
			}
			return num;
		}

		/// <summary>
		/// Adds the per-level needs for levels 0 through lv-1, so lv 0 or less gives 0. Example: lv
		/// 3, rare 2 gives 2 * (t[0] + t[1] + t[2]) with t the level table.
		/// </summary>
		public static int GetNeedBlockExpSum(int lv, int rare)
		{
			int num = 0;
			for (int i = 0; i < lv; i++)
			{
				num += GetNeedBlockExp(i, rare);
			}
			return num;
		}

		/// <summary>
		/// Debug text in the form "GameForm:state,errFunc,errLine".
		/// </summary>
		public override string ToString()
		{
			return string.Concat(new object[]
			{
				"GameForm:",
				state_,
				",",
				errFunc_,
				",",
				errLine_
			});
		}

		/// <summary>
		/// Clears the first 300 entries of all four encyclopedia arrays, so each must hold at least
		/// 300.
		/// </summary>
		public static void InitAllZukan()
		{
			for (int i = 0; i < 300; i++)
			{
				zukanPlant_[i] = false;
				zukanAnimal_[i] = false;
				zukanItem_[i] = false;
				zukanPlay_[i] = false;
			}
		}

		public static int GetZukanPlantAmount()
		{
			int num = 0;
			for (int i = 0; i < zukanPlant_.Length; i++)
			{
				if (zukanPlant_[i])
				{
					num++;
				}
			}
			return num;
		}

		/// <summary>
		/// An entry counts only when it is set and AppData.GetTargetAnimal(i) is not marked
		/// notUse_, so the result can be below the number of set flags.
		/// </summary>
		public static int GetZukanAnimalAmount()
		{
			int num = 0;
			for (int i = 0; i < zukanAnimal_.Length; i++)
			{
				if (zukanAnimal_[i])
				{
					Animal targetAnimal = AppData.GetTargetAnimal(i);
					if (!targetAnimal.notUse_)
					{
						num++;
					}
				}
			}
			return num;
		}

		public static int GetZukanItemAmount()
		{
			int num = 0;
			for (int i = 0; i < zukanItem_.Length; i++)
			{
				if (zukanItem_[i])
				{
					num++;
				}
			}
			return num;
		}

		public static int GetZukanPlayAmount()
		{
			int num = 0;
			for (int i = 0; i < zukanPlay_.Length; i++)
			{
				if (zukanPlay_[i])
				{
					num++;
				}
			}
			return num;
		}

		/// <summary>
		/// Builds the form's runtime state; ChangeState(1) comes last, after every map and table
		/// below is ready.
		/// </summary>
		public override bool Init()
		{
			base.Init();
			// Releases any resource set left from an earlier Init before it is replaced.
			if (apdat_.resGame_ != null)
			{
				apdat_.resGame_.Dispose();
			}
			// Loads record (1,8) into a fresh resource manager and registers it under the matching
			// file name with AddLifeImage.
			apdat_.resGame_ = new ResourceManager(null, null, null, null, null, null, null).SetRecordNameBits(0);
			apdat_.resGame_.Load(RecordStore.ReadRecord(1, 8), 3);
			AppData.AddLifeImage(AppData.RSFILENAMESS[1][8], apdat_.resGame_);
			// Orientation is applied before the game width and height are read, so the sizes
			// reflect it.
			app_.SetOrientation(apdat_.sysSave_.ints[12]);
			width_ = view_.GetGameWidth();
			height_ = view_.GetGameHeight();
			ResetTopBar();
			// Rendering goes through two callbacks, and GameScreenLayout supplies the offscreen
			// size and format.
			offscreen_ = Offscreen.CreateOffscreen(new Offscreen.RenderMethod(RenderGameScreen), new Offscreen.RenderMethod(StaticRender), new Offscreen.GetLayoutMethod(GameScreenLayout), 0);
			Offscreen.SetLowDepthScaling(256f);
			select_ = -1;
			constNow_ = false;
			constX_ = 0;
			constY_ = 0;
			constZ_ = 0;
			showChipArea_ = false;
			InitTargetBlockDrag();
			needDigAreaPower_ = 0;
			nowAreaAmount_ = 0;
			rectTouchFirst_ = true;
			changePaintModeRect_ = false;
			touchAreaActionEnable_ = false;
			CulcDepthTopKindMap();
			AllBlockBright_ = 0f;
			AllBlockClean_ = 0f;
			AllBlockComfort_ = 0f;
			AllBlockFun_ = 0f;
			AllBlockNature_ = 0f;
			needHaveWater_ = 0;
			haveWaterAmount_ = 100;
			showInfoChipProductId_ = -1;
			InitItemInfoListAll();
			initHumanPermitMap();
			// The route map is rebuilt in full here, so any queued partial updates are dropped.
			MakeDijkstraMap();
			InitConstMapAll();
			InitCrashReserv();
			updateDijkstraList_.RemoveAllElements();
			// Eight fonts, from 7 to 20 pixels, are created fresh on every Init.
			font7px_ = new Font();
			font7px_.SetSize(7, true);
			font8px_ = new Font();
			font8px_.SetSize(8, true);
			font9px_ = new Font();
			font9px_.SetSize(9, true);
			font10px_ = new Font();
			font10px_.SetSize(10, true);
			font11px_ = new Font();
			font11px_.SetSize(11, true);
			font12px_ = new Font();
			font12px_.SetSize(12, true);
			font14px_ = new Font();
			font14px_.SetSize(14, true);
			font20px_ = new Font();
			font20px_.SetSize(20, true);
			cantTouchBottomInfo_ = false;
			SetSpotZukan(0, true);
			SetSpotZukan(1, true);
			// Walks every slot of the 60x60x6 block grid and copies the template in
			// AppData.blockData_ for the block's kind into it. Kind -1 uses template 25, and empty
			// slots are skipped.
			for (int i = 0; i < 60; i++)
			{
				for (int j = 0; j < 60; j++)
				{
					for (int k = 0; k < 6; k++)
					{
						Block block = allBlock_[i][j][k];
						if (block != null)
						{
							int num = block.kind_;
							if (num == -1)
							{
								num = 25;
							}
							AppData.blockData_[num].Copy(block);
						}
					}
				}
			}
			placeBlock_ = null;
			MakeVariousMapAll();
			CulcDiscoverUp();
			CulcQualityUp();
			FirstInitChallenge();
			CountExistMapChip();
			souhyouRankHighScore_ = 0;
			souhyouHighScoreSatisfy_ = 0;
			souhyouHighScoreHeal_ = 0;
			souhyouHighScoreIncome_ = 0;
			menu_ = new SubForm(11, 5, 80);
			ChangeState(1);
			return true;
		}

		/// <summary>
		/// Copies each chip definition's lock_first_ and firstDiscover_ into lockChipList_ and
		/// discoverChipList_ for ids 0 through KIND_CHIP_ALL-1, overwriting any earlier values.
		/// </summary>
		public static void FirstSetLockChip()
		{
			for (int i = 0; i < global::data.Chip.KIND_CHIP_ALL; i++)
			{
				global::data.Chip targetChip = AppData.GetTargetChip(i);
				if (targetChip.lock_first_)
				{
					lockChipList_[i] = true;
				}
				else
				{
					lockChipList_[i] = false;
				}
				if (targetChip.firstDiscover_)
				{
					discoverChipList_[i] = true;
				}
				else
				{
					discoverChipList_[i] = false;
				}
			}
		}

		/// <summary>
		/// Does the same for areas, from each area's lock_first_ and firstDiscover_.
		/// </summary>
		public static void FirstSetLockArea()
		{
			for (int i = 0; i < Area.AREA_ALL; i++)
			{
				Area targetArea = AppData.GetTargetArea(i);
				if (targetArea.lock_first_)
				{
					lockAreaList_[i] = true;
				}
				else
				{
					lockAreaList_[i] = false;
				}
				if (targetArea.firstDiscover_)
				{
					discoverAreaList_[i] = true;
				}
				else
				{
					discoverAreaList_[i] = false;
				}
			}
		}

		/// <summary>
		/// These getters index their arrays directly, so ids must be in range.
		/// </summary>
		public static bool GetDiscoverChip(int id)
		{
			return discoverChipList_[id];
		}

		public static bool GetLockChip(int id)
		{
			return lockChipList_[id];
		}

		public static bool GetDiscoverArea(int id)
		{
			return discoverAreaList_[id];
		}

		public static bool GetLockArea(int id)
		{
			return lockAreaList_[id];
		}

		public static void SetDiscoverVehicle(int id)
		{
			discoverVehicleList_[id] = true;
		}

		/// <summary>
		/// Besides marking the chip discovered, this queues a popup that puts the chip's name into
		/// the localized text. It also marks the chip and its build category (type_) as new. A
		/// repeated call shows the popup again.
		/// </summary>
		public static void SetDiscoverChip(int id)
		{
			discoverChipList_[id] = true;
			global::data.Chip targetChip = AppData.GetTargetChip(id);
			string str = StringUtil.Replace(GameForm.LT("<co=2222FF><0></co>が建築可能"), targetChip.GetName());
			AppData.GetInstance().AddPopup(str, 40, 3);
			chipNewFlag_[id] = true;
			buildCategoryNew_[targetChip.type_] = 1;
		}

		public static void SetLockChip(int id, bool val)
		{
			lockChipList_[id] = val;
		}

		/// <summary>
		/// Area 0 is recorded as discovered without any new marker; other areas also flag build
		/// category 3 and the area itself as new.
		/// </summary>
		public static void SetDiscoverArea(int id)
		{
			discoverAreaList_[id] = true;
			if (id != 0)
			{
				buildCategoryNew_[3] = 1;
				areaNew_[id] = 1;
			}
		}

		public static void SetLockArea(int id, bool val)
		{
			lockAreaList_[id] = val;
		}

		public static void SetDiscoverBlock(int id)
		{
			discoverBlockList_[id] = true;
		}

		public static void SetDiscoverJob(int id)
		{
			discoverJobList_[id] = true;
		}

		/// <summary>
		/// Resets discovery to a fresh-game state: all chips locked and blocks, chips, jobs,
		/// summonable animals and vehicles undiscovered. The area lists are left alone and
		/// InitDiscoverAreaAll resets them.
		/// </summary>
		public static void InitDiscoverAll()
		{
			for (int i = 0; i < discoverBlockList_.Length; i++)
			{
				discoverBlockList_[i] = false;
			}
			for (int j = 0; j < discoverChipList_.Length; j++)
			{
				discoverChipList_[j] = false;
			}
			for (int k = 0; k < lockChipList_.Length; k++)
			{
				lockChipList_[k] = true;
			}
			for (int l = 0; l < discoverJobList_.Length; l++)
			{
				discoverJobList_[l] = false;
			}
			for (int m = 0; m < summonOKAnimalList_.Length; m++)
			{
				summonOKAnimalList_[m] = false;
			}
			for (int n = 0; n < discoverVehicleList_.Length; n++)
			{
				discoverVehicleList_[n] = false;
			}
		}

		public static void InitDiscoverAreaAll()
		{
			for (int i = 0; i < lockAreaList_.Length; i++)
			{
				lockAreaList_[i] = true;
			}
			for (int j = 0; j < discoverAreaList_.Length; j++)
			{
				discoverAreaList_[j] = false;
			}
		}

		public static void InitHaveBlock()
		{
			for (int i = 0; i < haveBlockAll_.Length; i++)
			{
				haveBlockAll_[i] = 0;
			}
		}

		public static void InitHaveChip()
		{
			for (int i = 0; i < haveChipAll_.Length; i++)
			{
				haveChipAll_[i] = 0;
			}
		}

		/// <summary>
		/// Every block starts at level 1 with 0 experience, which is the level GetNeedBlockExpSum
		/// counts up to.
		/// </summary>
		public static void InitBlockLvAll()
		{
			for (int i = 0; i < blockLvAll_.Length; i++)
			{
				blockLvAll_[i] = 1;
				blockExpAll_[i] = 0;
			}
		}

		/// <summary>
		/// Sizes the offscreen as the game size times 100 / SCREEN_MIN_SIZE, with integer division
		/// that truncates, plus 1. It uses ARGB32 with point filtering.
		/// </summary>
		public void GameScreenLayout(out int width, out int height, out Image.Format format, out Image.Filter filterMode)
		{
			width = view_.GetGameWidth() * 100 / SCREEN_MIN_SIZE + 1;
			height = view_.GetGameHeight() * 100 / SCREEN_MIN_SIZE + 1;
			format = Image.Format.ARGB32;
			filterMode = Image.Filter.Point;
			float num = view_.GetScaleRatio() * scale_ / 100f;
			if ((int)num % 100 == 0)
			{
				filterMode = Image.Filter.Point;
			}
		}

	    /// <summary>
	    /// Returns false whenever the game ticket is bought. Otherwise, once save_.ints[0] * 12 +
	    /// ints[1] reaches 15 (for example 1 and 3), each call bumps deletaTime. From a start of 0
	    /// the sixteenth such call returns true. The counter is then clamped at 15, so every later
	    /// qualifying call also returns true.
	    /// </summary>
	    private bool isOverNeedPayForBuy()
	    {
	        if (!AppData.CheckIsBuyGameTicket())
	        {
	            int num = AppData.GetInstance().save_.ints[0] * 12 + AppData.GetInstance().save_.ints[1];
	            if (num >= 15)
	            {
	                deletaTime++;
	                if (deletaTime > 15)
	                {
	                    deletaTime = 15;
	                    return true;
	                }
	            }
	        }
	        return false;
	    }
		/// <summary>
		/// Advances the game one frame. It returns true to keep the form and false after the exit
		/// confirmation closes.
		/// </summary>
		public override bool Update()
		{
            PayForRemoveAD();
            // The purchase gate runs only when both flags are set; otherwise the frame goes
            // straight to housekeeping.
            if (GameDefines.useMScript && GameDefines.PAYFORPLAYGAME)
			{
                // The order id sent in every payment request below depends on the discount flag.
                string DZID = "open_two_1";
                if (ThirdPartyPlatform.IsBuyGameDaZhe)
                {
                    DZID = "open_one_0";
                }
                // State 0 plus the limit reached: saves first, then blocks on the purchase dialog.
                // Results 1 or 4 mean the first button and 8 or 2 the second.
                if (isOverNeedPayForBuy() && ThirdPartyPlatform.iBuyGameNextPlayer == 0)
                {
                    apdat_.AutoSave();
                    Dialog dialog = new Dialog(3, "付费购买");
                    dialog.SetText("原价12元 ,现价" + MonkeyGameLog.OfflineDiscountPrice + "元 ,即可解锁全部内容，畅玩狗狗乐园！");
                    dialog.SetButtons(new string[]
                    {
                        "前往购买",
                        "退出游戏"
                    });
                    int num = dialog.Show();
                    if (num == 1 || num == 4)
                    {
                        // Moves to state 1 and clears loginFinish and PayFailed, so the next
                        // frames wait for a fresh login result.
                        ThirdPartyPlatform.iBuyGameNextPlayer = 1;
                        GameDefines.loginFinish = false;
                        CYReceiver.PayFailed = false;

                        if (GameDefines.sdkHasTellUseMScript)
                        {
                            TalkingDataGA.Login();
                        }
                        else if (!ThirdPartyPlatform.useSDKLogin)
                        {
                            UnityEngine.Debug.LogWarning(new object[] { "WB-----333333333333333" });
                            ThirdPartyPlatform.AtlanticLogin();
                        }
                        return true;
                    }
                    if (num == 8 || num == 2)
                    {
                        // While the exit confirmation is open the state is 900. Yes shuts the app;
                        // no returns to state 0, so the offer shows again.
                        ThirdPartyPlatform.iBuyGameNextPlayer = 900;
                        Dialog dialog2 = new Dialog(3, "确认退出");
                        dialog2.SetButtons(new string[]
                        {
                            "是",
                            "否"
                        });
                        dialog2.SetText("真的要退出吗 ,汪 汪 汪 !");
                        int num2 = dialog2.Show();
                        if (num2 == 1 || num2 == 4)
                        {
                            ThirdPartyPlatform.iBuyGameNextPlayer = 900;
                            FormManager.GetInstance().RemoveAllForms();
                            Main.GetInstance().Terminate();
                        }
                        else if (num2 == 2 || num2 == 8)
                        {
                            ThirdPartyPlatform.iBuyGameNextPlayer = 0;
                        }
                        return false;
                    }
                    return true;
                }
                else
                {
                    // State 1 waits for loginFinish and then moves to state 2.
                    if (ThirdPartyPlatform.iBuyGameNextPlayer == 1)
                    {
                        if (GameDefines.loginFinish)
                        {
                            UnityEngine.Debug.LogWarning((object)"GameDefines.loginFinish");
                            ThirdPartyPlatform.iBuyGameNextPlayer = 2;
                        }
                        return true;
                    }
                    if (ThirdPartyPlatform.iBuyGameNextPlayer == 2)
                    {
                        // State 2 sends the order request once and moves straight to state 3.
                        NetSender.Instance.RequestPayAddOrder(DZID, ThirdPartyPlatform.PayChannelID, ThirdPartyPlatform.ChannelId);
                        ThirdPartyPlatform.iBuyGameNextPlayer = 3;
                        return true;
                    }
                    if (ThirdPartyPlatform.iBuyGameNextPlayer == 3)
                    {
                        // State 3 polls for the order; on success its id is written into
                        // AppData.BuyGameorderID for state 4 to check.
                        if (Singleton<Globals>.Instance.MCYReceiver.IfGetOrderFinish(DZID, out AppData.BuyGameorderID))
                        {
                            ThirdPartyPlatform.iBuyGameNextPlayer = 4;
                        }
                        else if (CYReceiver.PayFailed)
                        {
                            CYReceiver.PayFailed = false;
                            Dialog dialog3 = new Dialog(3, "购买失败");
                            dialog3.SetText("购买失败,请重新购买");
                            dialog3.SetButtons(new string[]
                            {
                                "前往购买",
                                "退出游戏"
                            });
                            int num = dialog3.Show();
                            if (num == 1 || num == 4)
                            {
                                // A retry sends a new order request and stays in state 3.
                                NetSender.Instance.RequestPayAddOrder(DZID, ThirdPartyPlatform.PayChannelID, ThirdPartyPlatform.ChannelId);
                                return true;
                            }
                            if (num == 8 || num == 2)
                            {
                                ThirdPartyPlatform.iBuyGameNextPlayer = 900;
                                Dialog dialog4 = new Dialog(3, "确认退出");
                                dialog4.SetText("真的要退出吗,汪 汪 汪!");
                                dialog4.SetButtons(new string[]
                                {
                                    "是",
                                    "否"
                                });
                                int num2 = dialog4.Show();
                                if (num2 == 1 || num2 == 4)
                                {
                                    ThirdPartyPlatform.iBuyGameNextPlayer = 900;
                                    FormManager.GetInstance().RemoveAllForms();
                                    Main.GetInstance().Terminate();
                                }
                                else if (num2 == 2 || num2 == 8)
                                {
                                    ThirdPartyPlatform.iBuyGameNextPlayer = 0;
                                }
                                return false;
                            }
                        }
                        return true;
                    }
                    if (ThirdPartyPlatform.iBuyGameNextPlayer == 4)
                    {
                        // State 4 polls whether that order's payment is done; a failed payment
                        // re-sends the order and goes back to state 3.
                        if (Singleton<Globals>.Instance.MCYReceiver.IfPayOrderFinish(AppData.BuyGameorderID))
                        {
                            ThirdPartyPlatform.iBuyGameNextPlayer = 5;
                        }
                        else if (CYReceiver.PayFailed)
                        {
                            CYReceiver.PayFailed = false;
                            Dialog dialog5 = new Dialog(3, "购买失败");
                            dialog5.SetText("购买失败,请重新购买");
                            dialog5.SetButtons(new string[]
                            {
                                "前往购买",
                                "退出游戏"
                            });
                            int num3 = dialog5.Show();
                            if (num3 == 1 || num3 == 4)
                            {
                                NetSender.Instance.RequestPayAddOrder(DZID, ThirdPartyPlatform.PayChannelID, ThirdPartyPlatform.ChannelId);
                                ThirdPartyPlatform.iBuyGameNextPlayer = 3;
                                return true;
                            }
                            if (num3 == 8 || num3 == 2)
                            {
                                ThirdPartyPlatform.iBuyGameNextPlayer = 900;
                                Dialog dialog6 = new Dialog(3, "确认退出");
                                dialog6.SetText("真的要退出吗,汪 汪 汪!");
                                dialog6.SetButtons(new string[]
                                {
                                    "是",
                                    "否"
                                });
                                int num4 = dialog6.Show();
                                if (num4 == 1 || num4 == 4)
                                {
                                    ThirdPartyPlatform.iBuyGameNextPlayer = 900;
                                    FormManager.GetInstance().RemoveAllForms();
                                    Main.GetInstance().Terminate();
                                }
                                else if (num4 == 2 || num4 == 8)
                                {
                                    ThirdPartyPlatform.iBuyGameNextPlayer = 0;
                                }
                                return false;
                            }
                        }
                        return true;
                    }
                    if (ThirdPartyPlatform.iBuyGameNextPlayer == 5)
                    {
                        // State 5 shows the success dialog and goes back to 0 once
                        // isOverNeedPayForBuy is false, and this frame then goes on to the normal
                        // update. Until then the frame is held.
                        if (!isOverNeedPayForBuy())
                        {
                            ThirdPartyPlatform.iBuyGameNextPlayer = 0;
                            Dialog dialog7 = new Dialog(0, "购买成功");
                            dialog7.SetText("恭喜解锁游戏全部内容!");
                            dialog7.Show();
                        }
                        else
                        {
                            return true;
                        }
                    }
                    else if (ThirdPartyPlatform.iBuyGameNextPlayer > 0)
                    {
                        return true;
                    }
                }
            }
			CheckAllHumanNotGetReward();
			// -1 marks an unset speed, which is replaced by 1.
			if (saveDataEx_[SAVE_DATA_EX_GAMESPEED] == -1)
			{
				saveDataEx_[SAVE_DATA_EX_GAMESPEED] = 1;
			}
			// Area 1 is forced to discovered on every frame.
			discoverAreaList_[1] = true;
			if (formMan_.GetTopForm() == this)
			{
				showMoney_ = true;
			}
			// The offscreens are reset only on the frame where the countdown reaches zero.
			if (firstDraw > 0)
			{
				firstDraw--;
				if (firstDraw == 0)
				{
					ResetOffscreenAll(13);
				}
			}
			// Any count held in item 21 is moved into item 49.
			if (haveItemAll_[21] > 0)
			{
				haveItemAll_[49] += haveItemAll_[21];
				haveItemAll_[21] = 0;
			}
			if (!Config.DEBUG)
			{
				challengeClearForce_ = false;
			}
			// Counts down each frame and stops at -1.
			if (invalidReplace_ > -1)
			{
				invalidReplace_--;
			}
			base.Update();
			SubForm.typeMakeOffY_ = 0;
			// Steps per frame. Each later check overrides the earlier ones: 2 when saveDataEx_[SAVE_DATA_EX_GAMESPEED]
			// is 0, 4 while IsHayaokuriTime is true, and back to 1 whenever menuMode_ is 1.
			int stepsPerFrame = 1;
			if (IsRoundPlay())
			{
				saveDataEx_[14] = 1;
			}
			if (saveDataEx_[SAVE_DATA_EX_GAMESPEED] == 0)
			{
				stepsPerFrame = 2;
			}
			if (IsHayaokuriTime())
			{
				stepsPerFrame = 4;
			}
			if (menuMode_ == 1)
			{
				stepsPerFrame = 1;
			}
			// In fast-debug builds, holding key 16 multiplies the step count by 40.
			if (Config.DEBUG_FAST && Config.DEBUG && canvas_.CheckKeyState(16))
			{
				stepsPerFrame *= 40;
			}
			// The counter wraps to 0 when it would reach int.MaxValue.
			loopCounter_ = (loopCounter_ + 1) % int.MaxValue;
			// Pushing the debug form replaces this frame's steps, and Push's result is returned.
			if (Config.DEBUG && canvas_.CheckKeyPulse(1))
			{
				return formMan_.Push(new DebugForm());
			}
			// Each step receives its index, 0 through stepsPerFrame-1.
			for (int i = 0; i < stepsPerFrame; i++)
			{
				_update(i);
			}
			return true;
		}
	}
}
