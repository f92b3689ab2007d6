/*
 * Holds the SubForm drawing and bookkeeping members for the contest ranking screen, the
 * bulletin-board request lists, landmark details and enhancement costs, and job-change chances.
 * Most of them read and write static state on SubForm and GameForm rather than passing data along.
 * A few need a set call order: OrganizeBbsData must refill the per-kind lists before
 * DrawVariosQuest draws one of them, and SetDeleteNewBufInvest only queues a deletion that
 * DoDelNewIconInvest later carries out. Contest points flow from AddContestPoint through
 * GetContestRank into AcquirePrizeToList, while GetNeedPointSum and GetNextNeedPoint read the same
 * threshold table to report progress. Drawing methods that move the graphics origin put it back
 * before they return.
 */
namespace form
{
using System.Linq;
using java.util;
using bririlin.unity.ui;
using bririlin.unity.surface;
using Assets.Scripts.data;
using data;
using game;
using main;

/// <summary>
/// フォームクラス
/// </summary>
public partial class SubForm : MyFormBase
{
    #region 関数
    /// <summary>
    /// ランキングウィンドウ描画
    /// </summary>
    /// <param name="g">グラフィックス</param>
    public void DrawContestWindow(Graphics g){

        // Blacks out the whole screen and then draws one of two score pages, chosen by
        // SubForm.nowPage_, inside a new window. Each point column appears as frame_ passes its
        // threshold, so the totals are revealed one row at a time.
        this.DrawAllBackBlack(g);

        this.DrawNewWindow(210, 180, g, 20, 33, 199, 138, LT("ランキングポイント計算"));
        // The origin is set here after DrawNewWindow, which leaves it at (0, 12), so every row
        // position below is measured from the top of the content box.
        g.SetOrigin(0, SubForm.boxOffY_ALL_ + 20);

        // Touch 17 is registered with the origin set to (0, 0) so its rectangle is in screen
        // coordinates. The origin is then put back so the later drawing is not shifted. On the
        // first touch the area is an oversized 2000 by 2000 square with extra flag 40; after that
        // it covers only the view.
        if(view_.CheckFirstTouch(17)){
            int oldOrgX = g.GetOriginX();
            int oldOrgY = g.GetOriginY();
            g.SetOrigin(0, 0);
            surface.GameView.AddTouch(g, 17, -1000, -1000, 2000, 2000, 0, TouchOption.Drag(1,1).Flag(40));
            g.SetOrigin(oldOrgX, oldOrgY);
        }else{
            int oldOrgX = g.GetOriginX();
            int oldOrgY = g.GetOriginY();
            g.SetOrigin(0, 0);
            surface.GameView.AddTouch(g, 17, VIEW_X, 0, GameForm.VIEW_W, GameForm.VIEW_H + VIEW_Y, 0, TouchOption.Drag(1,1));
            g.SetOrigin(oldOrgX, oldOrgY);          
        }

        int orgX = g.GetOriginX();
        int orgY = g.GetOriginY();

        int xofs = 20;
        int mx = TYPE_IDEA;
        int mval = 134;
        int mPointx = 201;
        int nextPoint = 197;
        
        // Rows are 20 pixels apart starting at 65: my_1 = 65, my_2 = 85, my_3 = 105, my_4 = 125.
        // The sum row has a 15 pixel gap, so my_sum = 64 + 80 + 1 + 15 = 160, and my_4_2 = 64 +
        // 100 + 1 = 165.
        int baseOfsY = 64;
        int my_1 = baseOfsY + (xofs * 0) + 1;
        int my_2 = baseOfsY + (xofs * 1) + 1;
        int my_3 = baseOfsY + (xofs * 2) + 1;
        int my_4 = baseOfsY + (xofs * 3) + 1;

        int my_sum = baseOfsY + (xofs * 4) + 1 + 15;
        int my_4_2 = baseOfsY + (xofs * 5) + 1;

        // Reveal thresholds in frames: the first row shows its points from frame 20, the second
        // from 40, the third from 60, the fourth from TYPE_DIALOG_LOCK, and the sum from 100.
        int showFrame = 20;
        int showFrame_2 = showFrame * 2;
        int showFrame_3 = showFrame * 3;
        int showFrame_4 = TYPE_DIALOG_LOCK;
        int showFrame_5 = showFrame * 5;//100

        // Page 0 shows four raw counts from the static cont_value_ fields beside the points each
        // earned (cont_point_1 to cont_point_4), and then their subtotal.
        if(SubForm.nowPage_ == 0){
            this.apdat_.resCom_.DrawSeb(g, 23, 56, 204);
            g.SetColor(AppData.COLOR_BLUE);
            g.DrawString("来園者数", mx, my_1, 2);

            g.SetColor(AppData.COLOR_BLACK);
            // The unit is drawn in the small font just right of the number; the number itself is
            // right-aligned 6 pixels to its left at mval + 14, and then the 12px font is restored.
            g.SetFont(GameForm.font10px_);
            g.DrawString("人", mval + 20, my_1, 2);
            g.SetFont(GameForm.font12px_);
            this.apdat_.DrawNumImage(g, 106, SubForm.cont_value_1, mval + 14, my_1, Graphics.PAINT_RIGHT);
            if(this.frame_ >= showFrame){
                g.SetColor(AppData.COLOR_BLUE);
                this.apdat_.DrawNumImage(g, TYPE_CONCOUR, SubForm.cont_point_1, mPointx, my_1, Graphics.PAINT_RIGHT);
            }
            
            g.SetColor(AppData.COLOR_BLUE);
            g.DrawString("お客Lv合計", mx, my_2, 2);

            g.SetColor(AppData.COLOR_BLACK);
            this.apdat_.DrawNumImage(g, 106, SubForm.cont_value_2, mval, my_2, 2);
            if(this.frame_ >= showFrame_2){
                g.SetColor(AppData.COLOR_BLUE);
                this.apdat_.DrawNumImage(g, TYPE_CONCOUR, SubForm.cont_point_2, mPointx, my_2, Graphics.PAINT_RIGHT);
            }
            
            g.SetColor(AppData.COLOR_BLUE);
            g.DrawString("動物Lv合計", mx, my_3, 2);

            g.SetColor(AppData.COLOR_BLACK);
            this.apdat_.DrawNumImage(g, 106, SubForm.cont_value_3, mval, my_3, 2);
            if(this.frame_ >= showFrame_3){
                g.SetColor(AppData.COLOR_BLUE);
                this.apdat_.DrawNumImage(g, TYPE_CONCOUR, SubForm.cont_point_3, mPointx, my_3, Graphics.PAINT_RIGHT);
            }
            
            g.SetColor(AppData.COLOR_BLUE);
            g.DrawString("施設Lv合計", mx, my_4, 2);

            g.SetColor(AppData.COLOR_BLACK);
            this.apdat_.DrawNumImage(g, 106, SubForm.cont_value_4, mval, my_4, 2);
            if(this.frame_ >= showFrame_4){
                g.SetColor(AppData.COLOR_BLUE);
                this.apdat_.DrawNumImage(g, TYPE_CONCOUR, SubForm.cont_point_4, mPointx, my_4, Graphics.PAINT_RIGHT);
            }

            g.SetColor(AppData.COLOR_BLUE);
            g.DrawString("中間合計", mx, my_sum, 2);

            g.SetColor(AppData.COLOR_BLACK);
            if(this.frame_ >= showFrame_5){
                g.SetColor(AppData.COLOR_BLUE);
                this.apdat_.DrawNumImage(g, TYPE_CONCOUR, SubForm.cont_point_sum, mPointx, my_sum + 1, Graphics.PAINT_RIGHT);
            }


            ////次の集計へ
            if(this.frame_ >= CONTEST_END_FRAME){
                // The next-step button is only drawn once frame_ reaches CONTEST_END_FRAME; until
                // then the page is still counting up.
                g.SetColor(AppData.COLOR_SELECT_FILL);
                g.FillRect(80, 193, 80, 16);
                g.SetColor(AppData.COLOR_TEXT_BLACK);
                g.DrawString("次の集計へ", 120, 195, 2);

                this.apdat_.resCom_.seb[7].Draw(g, 163, 201, this.apdat_.resCom_.img, -1);
            }
        }else if(SubForm.nowPage_ == 1){
            // Page 1 shows the scene, fun and comfort indices, read live from GameForm instead of
            // cached values, plus the guest income, each beside its points. It also shows the
            // subtotal carried over from page 0 and the grand total.
            this.apdat_.resCom_.DrawSeb(g, 23, 56, 204, 1);
            g.SetColor(AppData.COLOR_BLUE);
            g.DrawString("景観指数", mx, my_1, 2);
            g.SetColor(AppData.COLOR_BLACK);
            int concEvaVal = GameForm.GetConcEvaVal_SCENE();
            this.apdat_.DrawNumImage(g, 106, concEvaVal, mval, my_1, 2);
            if(this.frame_ >= showFrame){
                g.SetColor(AppData.COLOR_BLUE);
                this.apdat_.DrawNumImage(g, TYPE_CONCOUR, SubForm.cont_point_5, mPointx, my_1, Graphics.PAINT_RIGHT);
            }
            
            g.SetColor(AppData.COLOR_BLUE);
            g.DrawString("楽しさ指数", mx, my_2, 2);
            g.SetColor(AppData.COLOR_BLACK);
            int concEvaVal2 = GameForm.GetConcEvaVal_FUN();
            this.apdat_.DrawNumImage(g, 106, concEvaVal2, mval, my_2, 2);
            if(this.frame_ >= showFrame_2){
                g.SetColor(AppData.COLOR_BLUE);
                this.apdat_.DrawNumImage(g, TYPE_CONCOUR, SubForm.cont_point_6, mPointx, my_2, Graphics.PAINT_RIGHT);
            }
            
            g.SetColor(AppData.COLOR_BLUE);
            g.DrawString("安らぎ指数", mx, my_3, 2);
            g.SetColor(AppData.COLOR_BLACK);
            int concEvaVal3 = GameForm.GetConcEvaVal_HEAL();
            this.apdat_.DrawNumImage(g, 106, concEvaVal3, mval, my_3, 2);
            if(this.frame_ >= showFrame_3){
                g.SetColor(AppData.COLOR_BLUE);
                this.apdat_.DrawNumImage(g, TYPE_CONCOUR, SubForm.cont_point_7, mPointx, my_3, Graphics.PAINT_RIGHT);
            }
            
            g.SetColor(AppData.COLOR_BLUE);
            g.DrawString("お客収入合計", mx, my_4, 2);

            g.SetColor(AppData.COLOR_BLACK);
            g.SetFont(GameForm.font10px_);
            g.DrawString(AppData.YEN_STR_LAN, mval + 20, my_4, 2);
            g.SetFont(GameForm.font12px_);
            this.apdat_.DrawNumImage(g, TYPE_SUMMON_ANIMAL_DEF_SELECT, SubForm.cont_value_8, mval + 14, my_4, Graphics.PAINT_RIGHT);
            if(this.frame_ >= showFrame_4){
                g.SetColor(AppData.COLOR_BLUE);
                this.apdat_.DrawNumImage(g, TYPE_CONCOUR, SubForm.cont_point_8, mPointx, my_4, Graphics.PAINT_RIGHT);
            }
            
            g.SetColor(AppData.COLOR_BLUE);
            // The subtotal label moves up to 150 (160 - 9 - 1) and its value to 151 (160 + 16 - 8
            // - 17) to make room for the grand-total row. The value is drawn with no frame check
            // because it was already revealed on page 0.
            g.DrawString("中間合計", mx, my_sum - 9 - 1, 2);

            g.SetColor(AppData.COLOR_BLACK);


            g.SetColor(AppData.COLOR_BLUE);
            this.apdat_.DrawNumImage(g, TYPE_CONCOUR, SubForm.cont_point_sum, mPointx, my_sum + 16 - 8 - 17, Graphics.PAINT_RIGHT);

            g.SetColor(AppData.COLOR_BLUE);
            // The grand-total label sits at 165 + 4 + 1 = 170, the same y as its value at 160 + 16
            // - 6 = 170, so the two line up on one row.
            g.DrawString("総合合計", mx, my_4_2 + 4 + 1, 2);

            g.SetColor(AppData.COLOR_BLACK);


            if(this.frame_ >= showFrame_5){
                g.SetColor(AppData.COLOR_BLUE);
                this.apdat_.DrawNumImage(g, 195, SubForm.cont_point_sum2, mPointx, my_sum + 16 - 6, Graphics.PAINT_RIGHT);
            }


            if(this.frame_ >= CONTEST_END_FRAME){
                g.SetColor(AppData.COLOR_SELECT_FILL);
                g.FillRect(80, 193, 80, 16);
                g.SetColor(AppData.COLOR_TEXT_BLACK);
                g.DrawString("結果審査へ", 120, 195, 2);

                this.apdat_.resCom_.seb[7].Draw(g, 163, 201, this.apdat_.resCom_.img, -1);
            }
        }
        // Registers touch 2 after both pages, whichever page was drawn.
        surface.GameView.AddTouch(2);
    }


    /// <summary>
    /// 次ランクまでの必要ポイント取得
    /// </summary>
	public int GetNextNeedPoint(){
		// Works out how many points are still needed to reach the next rank. It subtracts the
		// cumulative cost of the ranks already cleared from the total, then takes that progress
		// away from the current rank's table entry. Example with a table of 100 and 200 and 150
		// points: rank is 1, the cleared sum is 100, progress is 50, and 200 - 50 = 150. It
		// indexes nextContestPoint by the current rank, so the rank must be below the table
		// length.
		int ret = 0;
		int needPointSum = this.GetNeedPointSum(this.GetContestRank());
		int nowPoint = this.GetContestPoint() - needPointSum;
		ret = this.nextContestPoint[this.GetContestRank()] - nowPoint;

		return ret;
	}

    /// <summary>
    /// 指定ランクに到達するために必要なポイントの総量
    /// </summary>
    /// <param name="rank">ランク</param>
	public int GetNeedPointSum(int rank){
		// Adds up the table entries below the given rank. Rank 0 returns 0, and a rank past the
		// table length would run past the end of nextContestPoint.
		int ret = 0;
		
		for(int i = 0;i < rank;++ i){
			ret += this.nextContestPoint[i];
		}

		return ret;
	}

    /// <summary>
    /// コンテストポイント加算
    /// </summary>
    /// <param name="add">加算分</param>
	public void AddContestPoint(int add){
		
		// Reads the rank before and after adding the points, so every rank crossed by one large
		// addition is handled. Example: going from rank 1 to rank 3 calls AcquirePrizeToList with
		// 3 and then 2.
		int preRank = this.GetContestRank();
		
		nowContestPoint_ += add;
		
		int rank = this.GetContestRank();
		
		//ランク変動がある場合はそのぶんの賞をすべて順序進行でのぞいていく
		if(rank > preRank){
			for(int i = rank;i > preRank;-- i){
				this.AcquirePrizeToList(i);
			}
		}
	}

    /// <summary>
    /// ランクによる賞を獲得リストに加算
    /// </summary>
    /// <param name="rank">ランク</param>
	public void AcquirePrizeToList(int rank){
		// Appends the value 0 to nowGetContestPrize_, one entry per call; the rank argument is not
		// read, so only the number of entries changes with rank.
		int contestId = 0;
		nowGetContestPrize_.AddElement(contestId);//受賞済みリストに加算
	}

    /// <summary>
    /// 現在のコンテストポイント取得
    /// </summary>
	public int GetContestPoint(){
		return this.nowContestPoint_;
	}

    /// <summary>
    /// 現在のランク取得
    /// </summary>
	public int GetContestRank(){
		// Rank is the number of table entries that the raw point total meets or exceeds. Each
		// entry is compared with the whole total rather than a running sum, so the result runs
		// from 0 up to the table length.
		int ret = 0;
        for (int i = 0; i < this.nextContestPoint.Length; i++)
        {
			if(this.GetContestPoint() >= this.nextContestPoint[i]){
				ret ++;
			}
		}
		
		return ret;
	}

    /// <summary>
    /// コンテストポイント取得
    /// </summary>
	public static int GetCulcPoint_1(int val){
		int point = 0;
		// Each GetCulcPoint_ converts a raw value into points by integer division, which drops the
		// remainder. Example: 259 / 20 gives 12, and any value below the divisor gives 0.
		point = val / 20;
		return point;
	}
    /// <summary>
    /// コンテストポイント取得
    /// </summary>
	public static int GetCulcPoint_2(int val){
		int point = 0;
		// Halves the value; an odd value rounds down, so 7 gives 3.
		point = val / 2;
		return point;
	}
    /// <summary>
    /// コンテストポイント取得
    /// </summary>
	public static int GetCulcPoint_3(int val){
		int point = 0;
		// Division by 1 leaves the value unchanged, so points equal the raw value.
		point = val / 1;
		return point;
	}
    /// <summary>
    /// コンテストポイント取得
    /// </summary>
	public static int GetCulcPoint_4(int val){
		int point = 0;
	
		point = val / 10;
		return point;
	}
    /// <summary>
    /// コンテストポイント取得
    /// </summary>
	public static int GetCulcPoint_5(int val){
		int point = 0;
	
		point = val / 10;
		return point;
	}
    /// <summary>
    /// コンテストポイント取得
    /// </summary>
	public static int GetCulcPoint_6(int val){
		int point = 0;
	
		point = val / 10;
		return point;
	}
    /// <summary>
    /// コンテストポイント取得
    /// </summary>
	public static int GetCulcPoint_7(int val){
		int point = 0;
	
		point = val / 10;
		return point;
	}
    /// <summary>
    /// コンテストポイント取得
    /// </summary>
	public static int GetCulcPoint_8(int val){
		int point = 0;

		// Uses the largest divisor of the set: 1,000 gives 4 points and 249 gives 0.
		point = val / 250;
		return point;
	}
    /// <summary>
    /// 新規ウィンドウを描画
    /// </summary>
    /// <param name="window_w">横サイズ</param>
    /// <param name="window_h">縦サイズ</param>
    /// <param name="g">グラフィックス</param>
    /// <param name="x">X座標</param>
    /// <param name="box_y">Y座標</param>
    /// <param name="w">幅</param>
    /// <param name="h">高さ</param>
    /// <param name="title">タイトル文字列</param>
    public void DrawNewWindow(int window_w, int window_h, Graphics g, int x, int box_y, int w, int h, string title){
        this.DrawNewWindow(window_w, window_h, g, x, box_y, w, h, title, true);
    }

    /// <summary>
    /// 新規ウィンドウを描画
    /// </summary>
    /// <param name="window_w">横サイズ</param>
    /// <param name="window_h">縦サイズ</param>
    /// <param name="g">グラフィックス</param>
    /// <param name="x">X座標</param>
    /// <param name="box_y">Y座標</param>
    /// <param name="w">幅</param>
    /// <param name="h">高さ</param>
    /// <param name="title">タイトル文字列</param>
    /// <param name="closeEnable">クローズ可能かどうか</param>        
    public void DrawNewWindow(int window_w, int window_h, Graphics g, int x, int box_y, int w, int h, string title, bool closeEnable){
        // Stores a vertical box offset derived from the game height. It then draws the window
        // frame and the inner box with the origin at (0, 12) and finally clears the clip, but
        // leaves the origin set, so callers reset it themselves.
        int offY = 0;

        offY = 0;

        this.boxOffY_ = (this.view_.GetGameHeight() - WALL_RIGHT_X) / 2 + 28;

        g.SetOrigin(0, 12);
        this.apdat_.DrawWindow(g, window_w, window_h, offY, title, closeEnable);

        // The box top and bottom are both moved by 28 plus the static SubForm.boxOffY_ALL_, not by
        // the boxOffY_ value stored just above.
        this.apdat_.DrawBox(g, x, box_y + 28 + SubForm.boxOffY_ALL_, x + w, box_y + h + 28 + SubForm.boxOffY_ALL_);

        g.ClearClip();
    }

    /// <summary>
    /// ランクアイコンを描画
    /// </summary>
    /// <param name="g">グラフィックス</param>
    /// <param name="rank">ランク</param>
    /// <param name="x">X座標</param>
    /// <param name="y">Y座標</param>
    public void DrawRankIcon(Graphics g, int rank, int x, int y){

        this.apdat_.resCom_.DrawSeb(g, x, y, 102, rank);
    }

    /// <summary>
    /// 新規バッファ削除をマーク
    /// </summary>
    /// <param name="id">投資ID</param>
    public void SetDeleteNewBufInvest(int id){
        // Only marks the id; the actual deletion waits for DoDelNewIconInvest. The id must be a
        // valid index into delNewBufInvest_.
        SubForm.delNewBufInvest_[id] = true;
    }

    /// <summary>
    /// 新規バッファ削除処理
    /// </summary>
    public void DoDelNewIconInvest(){
        // Carries out every queued deletion and clears each flag in the same pass, so an id is
        // deleted once per mark and the buffer is empty afterwards.
        for(int i = 0;i < SubForm.delNewBufInvest_.Length;++ i){
            if(SubForm.delNewBufInvest_[i] == true){//フォームに投げられていた場合削除実行
                GameForm.DeleteNewInvest(i);
            }
            SubForm.delNewBufInvest_[i] = false;//削除した・しなかったに関わらず、本メソッドが呼ばれたらフォーム描画前リストをリセット
        }
    }
    /// <summary>
    /// 作るの情報更新
    /// </summary>
    /// <param name="selMenu">選択メニュー</param>
    public static void UpdateMakeInfo(int selMenu){
        // Clears any touched human or animal first, so no selection from before survives a menu
        // change.
        GameForm.touchHuman_ = null;
        GameForm.touchAnimal_ = null;
        int i = 0;
        // Tab 4 counts the block kinds held, skipping kinds whose data marks them as ignored; tab
        // 6 counts item kinds held. When nothing is counted the cursor is hidden. This method
        // never sets noHaveDontShowCursor_ back to false.
        if(GameForm.tabChipSelect_ == 4){
            selectMax_ = 0;
            for(i = 0;i < Block.KIND_ALL;i ++){
                int cnt = GameForm.haveBlockAll_.ElementAt(i);
                if(AppData.blockData_[i].CheckIgnoreBlock() == true){
                    continue;
                }
                if(cnt > 0){
                    selectMax_ ++;
                }
            }
            if(selectMax_ == 0){
                GameForm.noHaveDontShowCursor_ = true;//無い
            }
        }else if(GameForm.tabChipSelect_ == 6){
            selectMax_ = 0;
            for(i = 0;i < Item.ITEM_ALL;i ++){
                if(GameForm.haveItemAll_.ElementAt(i) > 0){
                    selectMax_ ++;
                }
            }
            if(selectMax_ == 0){
                GameForm.noHaveDontShowCursor_ = true;//無い
            }
        }else if(selMenu == 2 && selectMax_ == 0){
            GameForm.noHaveDontShowCursor_ = true;//無い
        }
    }

    /// <summary>
    /// 掲示板のデータを整頓
    /// </summary>
    public void OrganizeBbsData(){
        // Rebuilds the per-kind lists from scratch on each call, so repeated calls do not add
        // duplicates.
        SubForm.bbsDataQuest_.RemoveAllElements();
        SubForm.bbsDataLabo_.RemoveAllElements();
        SubForm.bbsDataInvest_.RemoveAllElements();
        SubForm.bbsDataResearch_.RemoveAllElements();

        for(int i = 0;i < GameForm.bbsData_.Size();++ i){
            BBSData d = GameForm.bbsData_.ElementAt(i);
            // Entries whose rewardVal_ is -1 are left out of every list.
            if(d.rewardVal_ == -1){
                continue;
            }
            switch(d.kind_){
                // Kinds 0 and 1 both go to the quest list, kind 2 to invest and kind 3 to
                // research. bbsDataLabo_ is cleared above but is not filled here, and any other
                // kind is dropped.
                case 0:
                    bbsDataQuest_.AddElement(d);
                    break;

                case 1:
                    bbsDataQuest_.AddElement(d);
                    break;

                case 2:
                    bbsDataInvest_.AddElement(d);
                    break;

                case 3:
                    bbsDataResearch_.AddElement(d);
                    break;
                default:
                    break;
            }
        }
    }

///	依頼達成時のイレギュラー処理
	public void FinishBBSData(BBSData bd){
        // Takes the cost of finishing the request from the player's stock: kind 0 uses up items
        // and kind 1 uses up blocks. Other kinds cost nothing here.
        switch (bd.kind_)
        {
		    case 0:
			    GameForm.haveItemAll_[bd.needItem_] -= bd.needItemAmount_;
			    break;
		    case 1:
			    GameForm.haveBlockAll_[bd.needBlock_] -= bd.needBlockAmount_;
			    break;
        }

		//依頼報酬取得（依頼報酬がいくつあるかだが、依頼は１つで実装）
		int kind = bd.rewardKind_;
		int val = bd.rewardVal_;
		int amount = bd.rewardAmount_;

		// A first-time reward replaces the normal one while the request is still at level 0 and
		// firstRewardKind_ is not negative. In that case exactly one unit is given, whatever
		// rewardAmount_ says.
		if(bd.GetLv() == 0 && bd.firstRewardKind_ >= 0){
			kind = bd.firstRewardKind_;
			val = bd.firstRewardVal_;
			amount = 1;
		}

		this.AcquirReward(kind, val, false, amount);
	}

    /// <summary>
    /// スクロール値を調節
    /// </summary>
    public static void AdjustScrollValue(){
        // Clamps scrollValue_ to the range 0 to tScrollMax_. The upper clamp runs second, so if
        // tScrollMax_ is below zero the value ends at tScrollMax_.
        if(scrollValue_ < 0){
            scrollValue_ = 0;
        }
        if(scrollValue_ >= tScrollMax_){
            scrollValue_ = tScrollMax_;
        }
    }

    /// <summary>
    /// スクロール位置リセット
    /// </summary>
    /// <remarks>同じ名称のスクロールバー位置メンバがサブフォーム・ゲームフォームで重複定義されており、
    /// このままではサブフォームからの操作がゲームフォームに反映されないため、操作直に判定の早いゲームフォームに反映させるリセット関数を追加</remarks>
    public static void ResetScrollPos()
    {
        //移管前のサブフォーム側もリセットしておく
        SubForm.scrollValue_ = 0;

        // Also zeroes makeInfoScroll_ and the slide positions on both forms, so any scrollbar
        // animation starts again from the top.
        GameForm.scrollValue_ = 0;
        GameForm.makeInfoScroll_ = 0;
        SubForm.nowSlide_ = 0f;
        GameForm.nowSlide_ = 0f;
    }

    /// <summary>
    /// 様々なクエストを描画
    /// </summary>
    /// <param name="g">グラフィックス</param>
    /// <param name="tDataList">掲示板リスト</param>
    /// <param name="bbsKind">掲示板種別</param>
	public void DrawVariosQuest(Graphics g, Vector<BBSData> tDataList, int bbsKind){
		// Draws at most six rows, 22 pixels apart, starting at index scrollValue_. It stops early
		// at the end of the list, and koma counts the rows drawn so far to set each row's y.
		// scrollMax_ becomes size - 1, so an empty list gives -1.
		int interval = 22;
		scrollMax_ = tDataList.Size() - 1;
		int koma = 0;
		int orgX = g.GetOriginX();
		int orgY = g.GetOriginY();
		// The whole list is shifted 6 pixels down and the original origin is restored at the end.
		g.SetOrigin(orgX, orgY + 6);
		for(int i =scrollValue_;i < scrollValue_ + 6;++ i){
			if(i >= tDataList.Size()){
				break;
			}
			BBSData bd = tDataList.ElementAt(i);
			int t = 0;
			// The selected row gets a pink highlight behind its text.
			if(select_ == i){
				t = 1;
				g.SetColor(255, 192, 205);
				g.FillRect(37, 47 + koma * interval, 180, 20);
			}
			int dist = 0;
			// Kinds other than 0 draw no character portrait, so their name and badges move 15
			// pixels left.
			if(bbsKind != 0){
				dist = - 15;
			}
            g.SetColor(22, 22, 22);
			// Row text turns grey when the entry cannot be taken now: a quest not yet achieved, an
			// investment the secured money cannot cover, or a research entry costing more medals
			// than are held.
			if(bbsKind == 0){
				if(bd.achieve_ == false){
					g.SetColor(110, 110, 110);
				}
			}else if(bbsKind == 2){
				if(this.apdat_.secureMoney_.Get() < bd.GetNeedMoneyInvest()){
					g.SetColor(110, 110, 110);
				}
			}else if(bbsKind == 4){
                if (GameForm.GetWanpakuMedal() < bd.needMoney_)
                {
					g.SetColor(110, 110, 110);
				}
			}
			g.DrawString(bd.name_, TYPE_RANKING_INVITATION + dist, 52 + interval * koma);
			// Each row registers touch 10 with the list index i put into the low bits under the
			// fixed bit 131072 (2 to the 17th). The width is widened by the -15 shift, so a
			// shifted row still ends at the same right edge.
			surface.GameView.AddTouch(g, 10, 19, 46 + interval * koma, 200 - dist - 17, interval, (131072 | i), TouchOption.Create(16).Margin(0,0,0,0));
			if(bbsKind == 0){
                // Builds a new Human from the base data for the request's character and faces it
                // in direction 2. The portrait is clipped to a 24 by 20 box in the row.
                Human h = new Human();
                (GameForm.GetHumanBaseData(bd.charaId_)).CopyHuman(h);
				h.direction_ = 2;
				g.SetClip(33, 47 + interval * koma, 24, 20);
				h.Draw(g, 32, TYPE_IDEA + interval * koma);
				g.ClearClip();
				bd.DrawLevel(g, 194, 47 + interval * koma);

				if(bd.newFlag_){
					g.SetColor(255,200, 32);
					// frame_ / 8 % 2 switches between 0 and 1 every 8 frames, which makes the new
					// badge blink.
					int anm = this.frame_ / 8 % 2;
					this.apdat_.resCom_.DrawSeb(g, TYPE_RANKING_INVITATION + dist - 2, 52 + interval * koma - 7, 167, anm);//C_NEW
				}
				
				if(bd.keyFlag_ && bd.GetLv() == 0){
					// The key badge steps through 8 animation frames, moving on every 4 frames,
					// and is shown only while the request is at level 0.
					int anm = this.frame_ / 4 % 8;
					this.apdat_.resCom_.DrawSeb(g, 10 + dist - 1, 52 + interval * koma - 3, 244, anm);//C_KIGEN
				}
			}else if(bbsKind == 2){
				// For investments needAmount_ holds the invest id. Once investAvailable_ for that
				// id reaches 3 a progress display is shown instead of the price. The price is blue
				// when the secured money covers it and red when it does not.
				int id = bd.needAmount_;
					if(GameForm.investAvailable_[id] >= 3){
					Invest iv = AppData.investData_.ElementAt(id);
					iv.DrawProgress(g, 194, 47 + interval * koma, id);
				}else{
					if(this.apdat_.secureMoney_.Get() >= bd.GetNeedMoneyInvest()){
						g.SetColor(32,32,255);
					}else{
						g.SetColor(255,32,32);
					}
					string temphyouji = AppData.CommaSeparate(bd.GetNeedMoneyInvest());
					g.DrawString(temphyouji + AppData.YEN_STR_LAN, 199 + 18, 52 + interval * koma, Graphics.PAINT_RIGHT);
				}
				
				if(GameForm.CheckNewInvestId(id)){
					g.SetColor(255,200, 32);
					int anm = this.frame_ / 8 % 2;
					this.apdat_.resCom_.DrawSeb(g, TYPE_RANKING_INVITATION + dist - 2, 52 + interval * koma - 7, 167, anm);//new																
				}
			}else if(bbsKind == 4){
				this.apdat_.resCom_.DrawSeb(g, 174, 50 + interval * koma, 246);
                // The medal cost uses number image 106 when it can be paid and VOTE_TARGET_X_3
                // when it cannot.
                int anmVal = 106;
                if (GameForm.GetWanpakuMedal() < bd.needMoney_)
                {
					anmVal = VOTE_TARGET_X_3;
				}
				this.apdat_.DrawNumImage(g, anmVal, bd.needMoney_, 215, 52 + interval * koma, Graphics.PAINT_RIGHT);
				// Marks every research row drawn this frame in tempDeleteNewResearch_, indexed by
				// the entry's id_.
				this.tempDeleteNewResearch_[bd.id_] = true;
				int id = bd.needAmount_;
				if(GameForm.CheckNewResearchId(id)){
					g.SetColor(255,200, 32);
					int anm = this.frame_ / 8 % 2;
					this.apdat_.resCom_.DrawSeb(g, TYPE_RANKING_INVITATION + dist - 2, 52 + interval * koma - 7, 167, anm);//new																
				}
			}
			bd.DrawRewardGenreIcon(g, 19, 49 + interval * koma);
			
			if(bbsKind == 0){
				//チェックOK
				bd.DrawOK(g, 191, 45 + interval * koma, this.frame_);
			}
			++ koma;
		}
		g.SetOrigin(orgX, orgY);
	}


    /// <summary>
    /// タイプ作りのリセット（あがったパラメータをリセット）
    /// </summary>
    public void ResetMakeType()
    {
        this.showMakeFirstInfo_ = 0;
        SubForm.makeExpAll_.RemoveAllElements();
        SubForm.makeUpSport = 0;
        SubForm.makeUpFun = 0;
        SubForm.makeUpNature = 0;
        SubForm.makeUpComfort = 0;
    }

    /// <summary>
    /// ランドマーク情報を描画
    /// </summary>
    /// <param name="g">グラフィックス</param>
    /// <param name="lInfo">ランドマークデータ</param>            
    public void DrawLandmarkInfo(Graphics g, LandMark lInfo){
        this.DrawLandmarkInfo(g, lInfo, 0);
    }

    /// <summary>
    /// ランドマーク情報を描画
    /// </summary>
    /// <param name="g">グラフィックス</param>
    /// <param name="lInfo">ランドマークデータ</param>            
    /// <param name="offY">Y座標</param>            
    public void DrawLandmarkInfo(Graphics g, LandMark lInfo, int offY){

        //オフセット取得：描画前
        int orgX = g.GetOriginX();
        int orgY = g.GetOriginY();

        //オフセットセット
        g.SetOrigin(orgX, orgY + offY);

        // The landmark's chip is drawn clipped to the 73 by 66 area inside the 75 by 68 frame
        // drawn below.
        g.SetClip(30, 91, 73, 66);            
        Chip.DrawChip(g, lInfo.targetChip_.kind_, TYPE_SUMMON_ANIMAL_SELECT, 118);
        g.ClearClip();            

        g.SetColor(TYPE_DEVELOP_MENU, 186, 255);            
        g.DrawRect2(29, 90, 75, 68);            

        g.SetColor(22, 22, 22);
        g.DrawString(lInfo.GetName(), 117, 70, 2);

        {
			// Each stat panel is a 97 by 20 frame with a blue left half for the label and a cream
			// right half for the value, 23 pixels below the one before. The first panel shows the
			// collection range in squares.
			int startX = 110;
			int startY = 91;
			g.SetColor(82,219, 226);
			g.FillRect(startX, startY, 97, 20);
			g.SetColor(39,141, 244);
			g.FillRect(startX + 1, startY + 1, 47, 18);
			g.SetColor(254,249, 237);
			g.FillRect(startX + 48 + 1, startY + 1, 47, 18);
			g.SetColor(255,255, 255);
			g.DrawString("収集", startX + 24, startY + 5, 2);
            g.SetColor(22, 22, 22);
            g.DrawString(lInfo.targetChip_.aroundEffMass_ + "マス", 200 - 18, startY + 5, 2);
		}
		
		{
			int startX = 110;
			int startY = 114;
			g.SetColor(82,219, 226);
			g.FillRect(startX, startY, 97, 20);
			g.SetColor(39,141, 244);
			g.FillRect(startX + 1, startY + 1, 47, 18);
			g.SetColor(254,249, 237);
			g.FillRect(startX + 48 + 1, startY + 1, 47, 18);
			g.SetColor(255,255, 255);
			g.DrawString("買取金", startX + 24, startY + 5, 2);
			g.SetColor(22, 22, 22);
			
			// sellMoneyMag_ is held in hundredths, so 150 is shown as ×1.5.
			int mul = lInfo.targetChip_.sellMoneyMag_;
			g.DrawString("×" + (mul / 100f), 200 - 18, startY + 5, 2);
		}

		{
			int startX = 110;
			int startY = 137;
			g.SetColor(82,219, 226);
			g.FillRect(startX, startY, 97, 20);
			g.SetColor(39,141, 244);
			g.FillRect(startX + 1, startY + 1, 47, 18);
			g.SetColor(254,249, 237);
			g.FillRect(startX + 48 + 1, startY + 1, 47, 18);
			g.SetColor(255,255, 255);
			g.DrawString("ﾚｱ発見", startX + 24, startY + 5, 2);

			// rareBoost_ of 10, 20 or 30 and up gives one, two or three icons, and below 10 gives
			// none. The start x moves 5 pixels left for each extra icon, so with 10 pixel spacing
			// the group stays centred on 178: one icon at 178, two at 173 and 183, three at 168,
			// 178 and 188.
			int rareCount = 0;
			if(lInfo.targetChip_.rareBoost_ >= 30){
				rareCount = 3;
			}else if(lInfo.targetChip_.rareBoost_ >= 20){
				rareCount = 2;
			}else if(lInfo.targetChip_.rareBoost_ >= 10){
				rareCount = 1;
			}
			int offx = 0;
			if(rareCount == 1){
				offx = 178;
			}
			if(rareCount == 2){
				offx = 173;
			}
			if(rareCount == 3){
				offx = 168;
			}
			for(int i = 0;i < rareCount;i++){
				apdat_.resCom_.DrawSeb(g, offx + (10 * i), startY + 5, 192);
			}
		}
		
        g.SetColor(6, 121, 51);
        g.DrawString("スキルの説明スキルの説明", 120, 167, 2);

        //オフセットセット
        g.SetOrigin(orgX, orgY);

    }

    /// <summary>
    /// ランドマークサブスキル描画
    /// </summary>
    /// <param name="g">グラフィックス</param>
    /// <param name="landmarkTagId">ランドマークタグID</param>
    public void DrawLandmarkSubSkill(Graphics g, int landmarkTagId){

	}

    /// <summary>
    /// 公園ランキング招待ウィンドウ描画
    /// </summary>
    /// <param name="g">グラフィックス</param>
    public void DrawParkRankingInvitationWindow(Graphics g){

	}

    /// <param name="g">グラフィックス</param>
    /// <param name="x">X座標</param>
    /// <param name="y">Y座標</param>
    public void DrawSFrame(Graphics g, int x, int y){
        // Draws the same two-part panel as the landmark info stats, except that the right half is
        // filled pure white.
        g.SetColor(82, 219, 226);
        g.FillRect(x, y, 97, 20);
        g.SetColor(39, 141, 244);
        g.FillRect(x + 1, y + 1, 47, 18);
        g.SetColor(255, 255, 255);
        g.FillRect(x + 49, y + 1, 47, 18);
    }

    /// <summary>
    /// 所持する資材を描画
    /// </summary>
    public void DrawHaveZairyou(Graphics g, int[] tParam){
        // Draws the held amounts with none of the four numbers highlighted.
        this.DrawHaveZairyou(g, false, false, false, false, tParam);            
    }

    /// <summary>
    /// 所持する資材を描画
    /// </summary>
    public void DrawHaveZairyou(Graphics g, bool red_1, bool red_2, bool red_3, bool red_4, int[] tParam){
        // Draws a three-layer strip with four material slots 44 pixels apart. Each number is
        // right-aligned in its slot, and tParam must hold at least four values.
        int offY = 3;
        g.SetColor(TYPE_CHIP_UNLOCK, TYPE_CONCOUR, TYPE_RANKING_INVITATION);
        g.FillRect(9, 236 + offY, 222, 22);
        g.SetColor(211, 178, 128);
        g.FillRect(10, 237 + offY, 220, 20);
        g.SetColor(254, 249, 237);
        g.FillRect(11, 238 + offY, 218, 18);

        for(int i = 0;i < 4;i ++){
            int tval = 133;
            this.apdat_.resCom_.DrawSeb(g, 41 + 44 * i, 239 + offY, 190, i);
        }
        g.SetColor(22, 22, 22);
        int tval_1 = 133;
        int tval_2 = 133;
        int tval_3 = 133;
        int tval_4 = 133;
        // A set red flag switches that slot's number image from 133 to 134.
        if(red_1){
            tval_1 = 134;
        }
        if(red_2){
            tval_2 = 134;
        }					
        if(red_3){
            tval_3 = 134;
        }
        if(red_4){
            tval_4 = 134;
        }

        this.apdat_.DrawNumImage(g, tval_1, tParam[0], TYPE_DEVELOP_CHIP, 239 + offY, Graphics.PAINT_RIGHT);
        this.apdat_.DrawNumImage(g, tval_2, tParam[1], 127, 239 + offY, Graphics.PAINT_RIGHT);
        this.apdat_.DrawNumImage(g, tval_3, tParam[2], 171, 239 + offY, Graphics.PAINT_RIGHT);
        this.apdat_.DrawNumImage(g, tval_4, tParam[3], 215, 239 + offY, Graphics.PAINT_RIGHT);
        g.SetColor(22, 22, 255);
        g.SetFont(GameForm.font10px_);
        g.DrawString("所持", 16, 242 + offY);
        g.SetFont(GameForm.font12px_);

        // The landmark is picked through baseSuggestList at the current select_, so select_ must
        // be a valid index there. Each gauge compares the landmark's stockParam with the matching
        // held amount.
        int selLmId = baseSuggestList[select_];
        LandMark l = AppData.landmarkData_[selLmId];
        this.apdat_.DrawGauge(g, 84, TYPE_JOBCHANGE_LIST, 253, l.stockParam_1, tParam[0]);
        this.apdat_.DrawGauge(g, 84, 58 + 44, 253, l.stockParam_2, tParam[1]);
        this.apdat_.DrawGauge(g, 84, 58 + 44 + 44, 253, l.stockParam_3, tParam[2]);
        this.apdat_.DrawGauge(g, 84, 58 + 44 + 44 + 44, 253, l.stockParam_4, tParam[3]);
    }

    /// <summary>
    /// 強化にかかるコスト取得
    /// </summary>
    /// <param name="c">チップ</param>
    public int[] GetNeedCost_1(Chip c){
        // Cost rises by 20 per level with a base of 20 for all four materials; level 2 gives 60
        // each. The result is written into the shared tCost1_ array, so the next call overwrites
        // what an earlier caller got back.
        int lv = c.GetLv();

		this.tCost1_[0] = lv * 20 + 20;
        this.tCost1_[1] = lv * 20 + 20;
        this.tCost1_[2] = lv * 20 + 20;
        this.tCost1_[3] = lv * 20 + 20;

        return this.tCost1_;
    }
    /// <summary>
    /// 強化にかかるコスト取得
    /// </summary>
    /// <param name="c">チップ</param>
    public int[] GetNeedCost_2(Chip c){
        // Scales by the collection range: a range of 3 costs 150, 90, 30 and 30. It shares the
        // tCost2_ array in the same way.
        int lv = c.aroundEffMass_;

        this.tCost2_[0] = lv * 50;
        this.tCost2_[1] = lv * 30;
        this.tCost2_[2] = lv * 10;
        this.tCost2_[3] = lv * 10;

        return this.tCost2_;
    }
    /// <summary>
    /// 強化にかかるコスト取得
    /// </summary>
    /// <param name="c">チップ</param>
    public int[] GetNeedCost_3(Chip c){
		// Scales by the sell multiplier in hundredths: 150 costs 1500, 1500, 7500 and 7500.
		int lv = c.sellMoneyMag_;
		
        this.tCost3_[0] = lv * 10;
        this.tCost3_[1] = lv * 10;
        this.tCost3_[2] = lv * 50;
        this.tCost3_[3] = lv * 50;

        return this.tCost3_;
    }
    /// <summary>
    /// 強化にかかるコスト取得
    /// </summary>
    /// <param name="c">チップ</param>
    public int[] GetNeedCost_4(Chip c){
		// Adds a base of 100 to each material: a boost of 10 costs 200, 500, 200 and 700.
		int lv = c.rareBoost_;
		
        this.tCost4_[0] = lv * 10 + 100;
        this.tCost4_[1] = lv * 40 + 100;
        this.tCost4_[2] = lv * 10 + 100;
        this.tCost4_[3] = lv * 60 + 100;

        return this.tCost4_;
    }


    /// <summary>
    /// 強化にかかるコスト取得
    /// </summary>
    /// <param name="selmenu">選択メニュー</param>
    /// <param name="c">チップ</param>
    public int[] GetEnforceCost(int selmenu, Chip c){
        // c is used only to find the landmark. Cases 0 to 3 take their costs from
        // SubForm.nowDetailChip_ and copy them into a new array, so the caller's result is not the
        // shared cost buffer.
        LandMark landMark = AppData.GetTargetLandMarkFromChip(c);
        int[] ret = new int[4];

        // All four sub-skill lookups run before the switch, whichever menu is chosen.
        BaseSubSkill bs_1 = AppData.GetTargetBaseSubSkill(landMark.skillID_1);
        BaseSubSkill bs_2 = AppData.GetTargetBaseSubSkill(landMark.skillID_2);
        BaseSubSkill bs_3 = AppData.GetTargetBaseSubSkill(landMark.skillID_3);
        BaseSubSkill bs_4 = AppData.GetTargetBaseSubSkill(landMark.skillID_4);

        switch(selmenu){
            case 0:
            {
                int[] tcost = this.GetNeedCost_1(SubForm.nowDetailChip_);
                ret[0] = tcost[0];
                ret[1] = tcost[1];
                ret[2] = tcost[2];
                ret[3] = tcost[3];
            }
            break;

            case 1:
            {
                int[] tcost = this.GetNeedCost_2(SubForm.nowDetailChip_);
                ret[0] = tcost[0];
                ret[1] = tcost[1];
                ret[2] = tcost[2];
                ret[3] = tcost[3];
            }
            break;

            case 2:
            {
                int[] tcost = this.GetNeedCost_3(SubForm.nowDetailChip_);
                ret[0] = tcost[0];
                ret[1] = tcost[1];
                ret[2] = tcost[2];
                ret[3] = tcost[3];
            }
            break;

            case 3:
            {
                int[] tcost = this.GetNeedCost_4(SubForm.nowDetailChip_);
                ret[0] = tcost[0];
                ret[1] = tcost[1];
                ret[2] = tcost[2];
                ret[3] = tcost[3];
            }
            break;

            // Cases 4 to 7 use the fixed need values of the landmark's first to fourth sub-skill.
            // Any other selmenu returns four zeros.
            case 4:
                ret[0] = bs_1.need_1;
                ret[1] = bs_1.need_2;
                ret[2] = bs_1.need_3;
                ret[3] = bs_1.need_4;
            break;
            case 5:
                ret[0] = bs_2.need_1;
                ret[1] = bs_2.need_2;
                ret[2] = bs_2.need_3;
                ret[3] = bs_2.need_4;
            break;
            case 6:
                ret[0] = bs_3.need_1;
                ret[1] = bs_3.need_2;
                ret[2] = bs_3.need_3;
                ret[3] = bs_3.need_4;
            break;
            case 7:
                ret[0] = bs_4.need_1;
                ret[1] = bs_4.need_2;
                ret[2] = bs_4.need_3;
                ret[3] = bs_4.need_4;
            break;
        }

        return ret;
    }

    /// <summary>
    /// +/-の変動を描画
    /// </summary>
    /// <param name="val">変動値</param>
	public int GetPlusMinusFrame(int val){
		int ret = -1;
		//500
		//200
		//100
		//50
		//10

		if(val < 0){
			// A negative change returns -1. Otherwise the change falls into one of six bands, from
			// 0 for 0 to 9 up to 5 for 500 and more; the band between 100 and 500 starts at
			// SHOW_LVUP_STATUS_FRAME.
			return ret;
		}
		
		if(val >= 500){
			ret = 5;
		}else if(val >= SHOW_LVUP_STATUS_FRAME){
			ret = 4;
		}else if(val >= 100){
			ret = 3;
		}else if(val >= 50){
			ret = 2;
		}else if(val >= 10){
			ret = 1;
		}else{
			ret = 0;
		}
		
		return ret;
	}

    /// <summary>
    /// 強化進捗状態表示
    /// </summary>
    /// <param name="org">進捗</param>
    /// <param name="need">必要分</param>
	public int GetParamComp(int org, int need){
		int status = 0;
		
		// Progress as a whole percentage of need, found by integer division; need must not be
		// zero. Example: 150 of 100 gives 150, which is 3, and 20 of 100 gives 20, which is 0. A
		// very large org can overflow when multiplied by 100.
		int prog = org * 100 / need;
		
		if(prog >= 100){
			status = 3;
		}else if(prog >= TYPE_INVITE){
			status = 2;
		}else if(prog >= 30){
			status = 1;
		}else{
			status = 0;
		}
		
		return status;
	}

    /// <summary>
    /// 強化進捗状態表示
    /// </summary>
    /// <param name="org">進捗</param>
    /// <param name="need">必要分</param>
	public int GetParamCompProb(int org, int need){
		int ret = 0;
		
		// Scales progress to a share of 25 and caps it there, so four stats add up to at most 100.
		// Example: 30 of 60 gives 30 * 25 / 60 = 12. Negative org is not floored and need must not
		// be zero.
		int prog = org * 25 / need;
		
		if(prog >= 25){
			prog = 25;
		}
		
		ret = prog;
		
		return ret;
	}

    /// <summary>
    /// 就職成功確率取得
    /// </summary>
    /// <param name="h">人間</param>
    /// <param name="j">ジョブ</param>
	public int GetJobChangeProb(Human h, Job j){
		int ret = 0;
		
		// Sport, IQ, sense and charm are compared in that order with the job's four required
		// values, each adding up to 25.
		int tsp = h.staSport_;
		int tsi = h.staIQ_;
		int tss = h.staSense_;
		int tsc = h.staCharm_;
		
		int[] tNeed = j.GetNeedParam();
		int t1 = this.GetParamCompProb(tsp, tNeed[0]);
		int t2 = this.GetParamCompProb(tsi, tNeed[1]);
		int t3 = this.GetParamCompProb(tss, tNeed[2]);
		int t4 = this.GetParamCompProb(tsc, tNeed[3]);
		ret = t1 + t2 + t3 + t4;
		
		return ret;
	}

    /// <summary>
    ///	共通就職成功処理
    /// </summary>
    /// <param name="h">人間</param>
    /// <param name="j">ジョブ</param>
	public bool GetJobChangeSuccess(Human h, Job j){
		// Passes the combined 0 to 100 rate to apdat_.RandPer for the roll.
		int rate = this.GetJobChangeProb(h, j);
		bool ret = this.apdat_.RandPer(rate);
		
		return ret;
	}
	#endregion
}
}
