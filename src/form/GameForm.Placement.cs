/*
 * Keeps "new" markers and unlock states for contests, challenges, board quests, research and
 * investments, advances investment development and announces when it ends, and runs build mode:
 * the scrolling banner, cursors, edge-scrolling touch bars, and placing chips and areas on the
 * 60×60 map. Most members share static state such as investAvailable_, newFlagResearch_, bbsData_
 * and dangeonTools_, so per-frame calls like DoInvestDevelop, UpdateCursor, UpdateTouchBar and the
 * Draw methods see each other's changes at once. SetInvestAvailable_ sets an id to 1,
 * StartInvestDevelopCount sets it to 3, DoInvestDevelop raises it, and at 103 or more it runs
 * DevelopEndAct and settles at 2. SetAreaAction checks a footprint before SetAreaPos writes it,
 * and SetAreaPos reads nowSetArea_, so that field may only be cleared afterwards.
 */
#pragma warning restore 0219, 0414
using System;
using System.Linq;
using UnityEngine;
using Assets.Scripts.data;
using bririlin.unity.ui;
using bririlin.unity.util;
using main;
namespace form {
  public partial class GameForm: MyFormBase {
    /// <summary>
    /// True if any contest is new while GetMenuEnableFlag(1) holds, any challenge is new while
    /// GetMenuEnableFlag(0) holds, or saveDataEx_[10] is 1. The saveDataEx_ test sits inside the
    /// loop, so it only counts when CONTEST_NEW_ALL is above zero.
    /// </summary>
    public static bool CheckNewActExist() {
      for (int contestKind=(0);
       contestKind<CONTEST_NEW_ALL;
       contestKind++) {
        if (contestNew_[contestKind] && GetMenuEnableFlag(1)) {
          return true;
        }
        if (challengeNew_[contestKind] && GetMenuEnableFlag(0)) {
          return true;
        }
        if (saveDataEx_[10] == 1) {
          return true;
        }
      }
      return false;
    }
    /// <summary>
    /// Unlike CheckNewActExist, this ignores the menu enable flags.
    /// </summary>
    public static bool CheckNewConcourExist() {
      for (int contestKind=(0);
       contestKind<CONTEST_NEW_ALL;
       contestKind++) {
        if (contestNew_[contestKind]) {
          return true;
        }
      }
      return false;
    }
    public static bool CheckNewChallengeExist() {
      for (int contestKind=(0);
       contestKind<CONTEST_NEW_ALL;
       contestKind++) {
        if (challengeNew_[contestKind]) {
          return true;
        }
      }
      return false;
    }
    /// <summary>
    /// The same saveDataEx_[10] test CheckNewActExist folds in, here with no dependence on the
    /// contest loop.
    /// </summary>
    public static bool CheckNewItemGouseiExist() {
      if (saveDataEx_[10] == 1) {
        return true;
      }
      return false;
    }
    /// <summary>
    /// Only board entries whose kind_ is 0 or 3 count; entries of other kinds are skipped even with
    /// newFlag_ set, and an empty board gives false.
    /// </summary>
    public static bool CheckNewQuestExist() {
      for (int i = 0; i < bbsData_.Size(); i++) {
        BBSData bd = bbsData_.ElementAt(i);
        if (!(bd.kind_ == 0
              || bd.kind_ == 3))
          continue;
        if (bd.newFlag_)
          return true;
      }
      return false;
    }
    public static bool CheckNewResearchExist() {
      for (int i = 0; i < newFlagResearch_.Length; i++) {
        if (newFlagResearch_[i]) {
          return true;
        }
      }
      return false;
    }
    /// <summary>
    /// id must lie inside newFlagResearch_ or the indexer throws; the Set and Delete methods below
    /// share this rule.
    /// </summary>
    public static bool CheckNewResearchId(int id) {
      if (newFlagResearch_[id]) {
        return true;
      }
      return false;
    }
    public static void SetNewResearch(int id) {
      newFlagResearch_[id] = true;
    }
    public static void DeleteNewResearch(int id) {
      newFlagResearch_[id] = false;
    }
    public static bool CheckNewInvestExist() {
      for (int i = 0; i < newFlagInvest_.Length; i++) {
        if (newFlagInvest_[i]) {
          return true;
        }
      }
      return false;
    }
    /// <summary>
    /// Same bounds rule as CheckNewResearchId, applied to newFlagInvest_.
    /// </summary>
    public static bool CheckNewInvestId(int id) {
      if (newFlagInvest_[id]) {
        return true;
      }
      return false;
    }
    public static void SetNewInvest(int id) {
      newFlagInvest_[id] = true;
    }
    public static void DeleteNewInvest(int id) {
      newFlagInvest_[id] = false;
    }
    /// <summary>
    /// Marks research id usable (state 1), flags it new and adds a board entry. showTalk9_ is set
    /// to 1 only while ExEventFlag_[6] is false, then counted down, so talk 9 appears when it
    /// reaches 0; if showTalk9_ already held 2, it drops to 1 and no talk is shown this time.
    /// </summary>
    public static void SetResearchAvailable_(int id) {
      AppData.GetInstance().AddPopup("研究が追加されました",70,4);
      researchAvailable_[id] = 1;
      SetNewResearch(id);
      AddNewBbsData(3, id, 5);
      if (!ExEventFlag_[6]) {
        showTalk9_ = 1;
      }
      SetExEventFlagTrue(10006);
      if (showTalk9_ > 0) {
        showTalk9_ -= 1;
        if (showTalk9_ == 0) {
          MakeTalkForm2(9);
        }
      }
    }
    /// <summary>
    /// Mirrors SetResearchAvailable_ for investments, gated by ExEventFlag_[5] with showTalk29_ and
    /// talk 29.
    /// </summary>
    public static void SetInvestAvailable_(int id) {
      AppData.GetInstance().AddPopup("投資が追加されました",70,4);
      investAvailable_[id] = 1;
      SetNewInvest(id);
      AddNewBbsData(2, id, 6);
      if (!ExEventFlag_[5]) {
        showTalk29_ = 1;
      }
      SetExEventFlagTrue(10005);
      if (showTalk29_ > 0) {
        showTalk29_ -= 1;
        if (showTalk29_ == 0) {
          MakeTalkForm2(29);
        }
      }
    }
    /// <summary>
    /// Counts only ids in state 1, so ids in development (3 and up) or finished (2) are left out.
    /// </summary>
    public static int GetAvailableInvestAmount() {
      int amount = 0;
      for (int i = 0; i < investAvailable_.Length; i++) {
        if (investAvailable_[i] == 1) {
          amount += 1;
        }
      }
      return amount;
    }
    /// <summary>
    /// Resets every slot to -1, then packs the state-1 ids to the front: investAvailable_ {1,0,3,1}
    /// gives {0,3,-1,...}. It returns the shared static array itself, which the next call
    /// overwrites, and that array must be at least as long as the number of state-1 ids.
    /// </summary>
    public static int[] SetAvailableInvestIdOrder() {
      int i;
      for (i = 0; i < investAvailableIdOrder_.Length; i++) {
        investAvailableIdOrder_[i] = -1;
      }
      int amount = 0;
      for (i = 0; i < investAvailable_.Length; i++) {
        if (investAvailable_[i] == 1) {
          investAvailableIdOrder_[amount] = i;
          amount += 1;
        }
      }
      return investAvailableIdOrder_;
    }
    /// <summary>
    /// Sets the starting progress of 3 whatever the earlier state; CheckInvestDoing and
    /// DoInvestDevelop treat any value of 3 or more as in development.
    /// </summary>
    public static void StartInvestDevelopCount(int id) {
      investAvailable_[id] = 3;
    }
    public static string GetInvestName(int id) {
      string name = string.Empty;
      name = Invest.GetName(id);
      return name;
    }
    /// <summary>
    /// Advances every investment in development once per call, so the pace depends on how often the
    /// caller invokes it.
    /// </summary>
    public void DoInvestDevelop() {
      for (int i = 0; i < investAvailable_.Length; i++) {
        if (investAvailable_[i] >= 3) {
          Invest inv = new Invest(i);
          // With timeSpeed_ 10 and a random part of 1, each call adds 9: from 3 the value is 102
          // after 11 calls and 111 after 12, which crosses 103.
          investAvailable_[i] += (inv.timeSpeed_-AppData.Random(3));
          if (investAvailable_[i] >= 103) {
            // DevelopEndAct runs while the entry still holds its progress value; only after it
            // returns is the state set to 2.
            DevelopEndAct(i);
            investAvailable_[i] = 2;
            // Removes the first board entry with kind_ 2 and a matching id_; the break ends the
            // scan right after RemoveElementAt, so no index past the removal is read.
            for (int j = 0; j < bbsData_.Size(); j++) {
              BBSData bbd = bbsData_.ElementAt(j);
              if (bbd.kind_ != 2)
                continue;
              if (bbd.id_ == i) {
                bbsData_.RemoveElementAt(j);
                break;
              }
            }
          }
        }
      }
    }
    public static bool CheckInvestDoing() {
      bool ret = false;
      for (int i = 0; i < investAvailable_.Length; i++) {
        if (investAvailable_[i] >= 3) {
          return true;
        }
      }
      return ret;
    }
    /// <summary>
    /// Draws one bar, for the first id found in development, in screen coordinates; the origin is
    /// zeroed and put back at the end.
    /// </summary>
    public static void DrawInvestProgressGauge(Graphics g) {
      if (!CheckInvestDoing()) {
        return;
      }
      int y = 133;
      int inte = 149;
      int oriX = g.GetOriginX();
      int oriY = g.GetOriginY();
      g.SetOrigin(0,0);
      int per = 0;
      int i;
      for (i = 0; i < investAvailable_.Length; i++) {
        if (investAvailable_[i] >= 3) {
          // The raw stored value is used, so a freshly started investment at 3 already yields
          // 70*3/100 = 2 pixels.
          per = investAvailable_[i];
          break;
        }
      }
      if (per >= 100) {
        per = 100;
      }
      int x = y;
      int dan = inte;
      int width = 70;
      int height = 4;
      int w = 0;
      // per 53 gives 70*53/100 = 37 pixels of fill; per is clamped to 100 above, so w never
      // exceeds width.
      w = (width*per/100);
      // x is 133 + (48-70)/2 = 133 - 11 = 122, so the 70-pixel bar is centred on a 48-pixel span
      // starting at 133.
      x += ((48-width)/2);
      g.SetColor(20,20,20);
      g.FillRect(x, dan, width, height);
      // At full progress the fill is drawn at 69 pixels, one short of the 70-pixel dark
      // background.
      if (width == w)
        w -= 1;
      g.SetColor(CONTEST_NEW_ALL,247,0);
      g.FillRect(x, dan, w, height);
      g.SetOrigin(oriX,oriY);
    }
    public static void DrawInvestProgress(Graphics g) {
    }
    /// <summary>
    /// Pushes a general completion talk first; effKind_ 6 then queues the end talk and a newcomer
    /// notice for a character, and effKind_ 4 queues them for an animal. Other effKind_ values get
    /// only the first talk.
    /// </summary>
    public void DevelopEndAct(int id) {
      string overallText = "先日投資をした<co=2222FF><0></co>が無事終了しました！";
      overallText = bririlin.unity.util.StringUtil.Replace(
        LT(overallText),
        "<0>",
        LT(Invest.GetName(id)));
      Push(SubForm.MakeTalkForm(overallText));
      Invest inv = AppData.investData_.ElementAt(id);
      Talk endTalk = inv.GetEndTalk();
      // nowComeId_ is a shared field, left holding effVal_ after this call.
      nowComeId_ = inv.effVal_;
      if (inv.effKind_ == 6) {
        data.Character cha = AppData.GetInstance().GetCharaData(nowComeId_);
        Push(form.SubForm.MakeTalkForm(endTalk.charaId_,endTalk.text_));
        overallText = bririlin.unity.util.StringUtil.Replace(
          LT("<0>が\nやってくるようになりました"),
          cha.name_);
        Push(form.SubForm.MakeNewComerHumanForm(overallText, string.Empty, nowComeId_));
        // Marks the character with 100 in charaComerFlag_ once its arrival notice is queued.
        charaComerFlag_[nowComeId_] = 100;
      } else if (inv.effKind_ == 4) {
        data.Animal ani = AppData.animalData_.ElementAt(nowComeId_);
        Push(form.SubForm.MakeTalkForm(true,nowComeId_,endTalk.text_,string.Empty));
        overallText = bririlin.unity.util.StringUtil.Replace(
          LT("<0>が\n住み着くようになりました"),
          ani.name_);
        Push(form.SubForm.MakeEventForm(overallText, string.Empty, true));
      }
    }
    /// <summary>
    /// Makes amount attempts, not amount placements: a draw with x at most 5 or y at 55 or more is
    /// skipped with no retry.
    /// </summary>
    public static void RandomBuryItem(int amount) {
      for (int i = 0; i < amount; i++) {
        int x = AppData.Random(60);
        int y = AppData.Random(60);
        int z = GetPosDepth(x,y);
        if (x <= 5 || y >= 55) {
          continue;
        }
        BuryItemBlock(5,x,y,z);
      }
      ResetOffscreenAll(9);
    }
    /// <summary>
    /// Rolls a new item for every buryOK_ block on the 60×60 grid, overwriting any item already
    /// buried there; SetAreaAction calls it after each area it places.
    /// </summary>
    public static void AllBlockBuryItem() {
      for (int x = 0; x < 60; x++) {
        for (int y = 0; y < 60; y++) {
          data.Block b = GetBlockPos2(x,y);
          if (b != null ) {
            if (b.buryOK_) {
              int z = GetPosDepth(x,y);
              int id = GetCulcBuryItem();
              b.buryItem_ = new data.Item(id,(double)x,(double)y,(double)z);
            }
          }
        }
      }
      ResetOffscreenAll(8);
    }
    public void DrawBuildLoop(Graphics g) {
      DrawBuildLoop(g,false);
    }
    /// <summary>
    /// Without force, drawing needs a challenge egg or naegi being set, or else both a selection
    /// (select_ at 0 or more, or tabChipSelect_ 5) and a build choice or buried item in hand.
    /// </summary>
    public void DrawBuildLoop(Graphics g, bool force) {
      if (!force) {
        if (!nowSetChallengeEgg_ && !nowSetChallengeNaegi_) {
          if (select_ < 0 && tabChipSelect_!=5)
            return;
          if (buildSelect_ < 0 && buryItemNow_ == null)
            return;
        }
      }
      // Wraps to 0 after int.MaxValue - 1, so the value, and count below, never go negative.
      frameDrawNew_ = (frameDrawNew_ + 1) % int.MaxValue;
      int oriX = g.GetOriginX();
      int oriY = g.GetOriginY();
      g.SetOrigin(0,24);
      apdat_.resCom_.DrawSeb(g, 0, 0, 124);
      string str = reformString_;
      int strW = font10px_.StringWidth(str);
      int padW = 38;
      // The banner scrolls one pixel every two frames. With strW 100 the period is 3*100 + 3*38 =
      // 414, exactly three copies, so the jump back to 0 looks seamless.
      int count = frameDrawNew_/2%(strW*3+padW*3);
      g.SetColor(reform_r,reform_g,reform_b);
      g.SetFont(font10px_);
      int startX = (10-count);
      // Six copies spaced strW+padW apart start at 10-count, so copies remain ahead to cover the
      // strip while the first ones slide off the left.
      for (int i = 0; i < 6; i++) {
        apdat_.resCom_.DrawSeb(g, startX+strW*i+padW*i-12, 3, 125);
        g.DrawString(str, startX+strW*i+padW*i, 1);
      }
      // Leaves font12px_ set on the graphics instead of the font it had on entry.
      g.SetFont(font12px_);
      g.SetOrigin(oriX,oriY);
    }
    /// <summary>
    /// Passes CHALLENGE_STOP_HOUR as each of the three colour channels.
    /// </summary>
    public void SetReformString(string str) {
      SetReformString(str, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
    }
    /// <summary>
    /// The colour and converted string are stored statically and read by DrawBuildLoop every frame.
    /// </summary>
    public static void SetReformString(string str, int col_r, int col_g, int col_b) {
      reform_r = col_r;
      reform_g = col_g;
      reform_b = col_b;
      str = Assets.Scripts.data.MonkeyGaojiChange.GetChangeToStr(str);
      reformString_ = str;
    }
    //set str "";
    public static void InitReformString() {
      reformString_ = string.Empty;
    }
    public static void SetCursorDrawFrame(int time) {
      cursorDrawFrame_ = time;
    }
    public void UpdateCursor() {
      // Cursor position lives in save_.ints[10] and [11].
      nowCursorX = apdat_.save_.ints[10];
      nowCursorY = apdat_.save_.ints[11];

      // A move made while menuMode_ is 0 never shows the cursor, because the old position is still
      // updated below on every call.
      if (menuMode_ != 0) {
        if (nowCursorX != oldCursorX || nowCursorY != oldCursorY) {
          SetCursorDrawFrame(40);
        }
      }
      oldCursorX = nowCursorX;
      oldCursorY = nowCursorY;
    }
    /// <summary>
    /// Each call uses up one of the frames granted by SetCursorDrawFrame; a touch rectangle cancels
    /// them, and road mode or a build choice with no selection hides the cursor.
    /// </summary>
    public void DrawCursor(Graphics g) {
      if (nowSetRoadKind_ != -1) {
        return;
      }
      if (nowTouchRect_) {
        cursorDrawFrame_ = 0;
      }
      if (cursorDrawFrame_ <= 0 || noHaveDontShowCursor_) {
        return;
      }
      if (buildSelect_ >= 1 && select_ < 0) {
        return;
      }
      cursorDrawFrame_--;
      // Converts map position to screen position by subtracting the camera offset.
      int quaX = (apdat_.save_.ints[10]-(int) camX_);
      int quaY = (apdat_.save_.ints[11]-(int) camY_);
      int z = 99999;
      apdat_.InsertGameObject(SAVE_DATA_EX_19,0,(float)z,0,0,
        quaX, quaY);
    }
    public void SetTouchCursorDrawFrame(int time) {
      touchCursorDrawFrame_ = time;
    }
    public void DrawTouchCursor(Graphics g) {
      // Once the touch timer has run out, a road drag that started and ended on one tile still
      // gets a marker on that tile.
      if (touchCursorDrawFrame_ <= 0) {
        tempInfoBlock_.x_ = setRoadStartX_;
        tempInfoBlock_.y_ = setRoadStartY_;
        tempInfoBlock_.z_ = GetPosDepth(setRoadStartX_,setRoadStartY_);
        if (nowSetRoadKind_ != -1 && setRoadStartX_ != -1 && setRoadStartY_ != -1
            && setRoadStartX_ == setRoadEndX_ && setRoadStartY_ == setRoadEndY_) {
          int quaX = (int)(tempInfoBlock_.GetQuaX()-camX_);
          int quaY = (int)(tempInfoBlock_.GetQuaY()-camY_);
          int z = 999;
          apdat_.InsertGameObject(20,0,(float)z,0,0,quaX,quaY);
        }
      }
      // The remaining marker needs both live frames and a targetBlock_; one frame is used per
      // call.
      if (touchCursorDrawFrame_ <= 0 || targetBlock_ == null) {
        return;
      }
      touchCursorDrawFrame_--;
      if (nowSetRoadKind_ != -1) {
        return;
      } else if (nowSetArea_ >= 0) {
        int quaX = (int)(placeBlock_.GetQuaX()-camX_);
        int quaY = (int)(placeBlock_.GetQuaY()-camY_);
        int z = 999;
        apdat_.InsertGameObject(20,0,(float)z,
          0,0,quaX,quaY);
        return;
      }
      int quaX2 = (int)(targetBlock_.GetQuaX()-camX_);
      int quaY2 = (int)(targetBlock_.GetQuaY()-camY_);
      int z2 = 999;
      apdat_.InsertGameObject(20,0,(float)z2,
        0,0,quaX2,quaY2);
    }
    /// <summary>
    /// Draws edge bars only in paint mode 1 while building or laying road.
    /// </summary>
    public void DrawTouchBar(Graphics g) {
      if (buildSelect_ < 0 && nowSetRoadKind_ == -1) {
        return;
      }
      if (buildPaintMode_ != 1)
        return;
      // aXI picks top (0) or bottom (1), bXI left (0) or right (1); -1 means no bar on that axis.
      int aXI = (-1),bXI = (-1),oy = 0;
      int mouX = -1,mouY = -1;
      // Both branches pick the dummy cursor unless it holds the int.MaxValue sentinel, else the
      // saved cursor.
      if (nowSetRoadKind_ != -1) {
        if (dummyCursorX_ != int.MaxValue) {
          mouX = dummyCursorX_-(int) camX_;
          mouY = dummyCursorY_-(int) camY_;
        } else {
          mouX = apdat_.save_.ints[10]-(int) camX_;
          mouY = apdat_.save_.ints[11]-(int) camY_;
        }
      } else if (dummyCursorX_ != int.MaxValue) {
        mouX = dummyCursorX_-(int) camX_;
        mouY = dummyCursorY_-(int) camY_;
      } else {
        mouX = apdat_.save_.ints[10]-(int) camX_;
        mouY = apdat_.save_.ints[11]-(int) camY_;
      }
      if (mouX < 0 || mouY < 0) {
        return;
      }
      int areaPix = TOUCH_BAR_AREA;
      // Edge widths are divided by scale_/100: with areaPix 40 and scale_ 200, temp is 40*100/200
      // = 20.
      int temp = (areaPix*100/scale_);
      int tempR = ((width_-areaPix)*100/scale_);
      if (mouX <= temp) {
        bXI = 0;
      }
      if (mouX >= tempR) {
        bXI = 1;
      }
      int adjustY = 66;
      int temp2 = (((areaPix+DIG_DRAW_Y)*100)/scale_);
      // The bottom threshold here is height_-areaPix+6 before scaling, while UpdateTouchBar uses
      // height_-areaPix, so the bar drawn and the zone that scrolls do not line up exactly.
      int temp2R = (((height_-areaPix-60+adjustY)*100)/scale_);
      if (mouY <= temp2) {
        aXI = 0;
        oy = DIG_DRAW_Y;
      }
      if (mouY >= temp2R) {
        aXI = 1;
        oy = (height_-76+adjustY);
      }
      if (aXI >= 0) {
        //bar
        apdat_.resGame_.DrawSeb(g, 0, oy, 58, aXI);
      }
      if (bXI >= 0) {
        apdat_.resGame_.DrawSeb(g, 0, 0, 59, bXI);
      }
      if (aXI == 0) {
        apdat_.resGame_.DrawSeb(g, 114, 36, 57, 4);
      }
      if (aXI == 1) {
        apdat_.resGame_.DrawSeb(g, 114, (height_-76+adjustY),
          57,
          5);
      }
      // The side arrows sit vertically centred between the dig area top and the lower edge.
      if (bXI == 0) {
        apdat_.resGame_.DrawSeb(g, 0, ((height_-DIG_DRAW_Y-60-12)/2+DIG_DRAW_Y+adjustY/2),
          57,
         6);
      }
      if (bXI == 1) {
        apdat_.resGame_.DrawSeb(g, 228, ((height_-DIG_DRAW_Y-60-12)/2+DIG_DRAW_Y+adjustY/2),
          57,
         7);
      }
    }
    // 長押しチェック
    public void UpdateTouchBar() {
      if (buildSelect_ < 0 && nowSetRoadKind_ == -1) {
        return;
      }
      if (buildPaintMode_ != 1)
        return;
      // azX and bzY are per-frame camera steps; zero means no scroll on that axis.
      int azX = 0,bzY = 0;
      int mouX = -1,mouY = -1;
      if (nowSetRoadKind_ != -1) {
        if (dummyCursorX_ != int.MaxValue) {
          mouX = dummyCursorX_-(int) camX_;
          mouY = dummyCursorY_-(int) camY_;
        } else {
          mouX = apdat_.save_.ints[10]-(int) camX_;
          mouY = apdat_.save_.ints[11]-(int) camY_;
        }
      } else if (dummyCursorX_ != int.MaxValue) {
        mouX = dummyCursorX_-(int) camX_;
        mouY = dummyCursorY_-(int) camY_;
      } else {
        mouX = apdat_.save_.ints[10]-(int) camX_;
        mouY = apdat_.save_.ints[11]-(int) camY_;
      }
      if (mouX < 0 || mouY < 0) {
        return;
      }
      int speed = 8;
      int areaPix = TOUCH_BAR_AREA;
        int temp = (areaPix*100/scale_);
        int tempR = ((width_-areaPix)*100/scale_);
      // When the pointer meets both tests, the later one wins, so right beats left and bottom
      // beats top.
      if (mouX <= temp) {
        azX = -speed;
      }
      if (mouX >= tempR) {
        azX = speed;
      }
      int temp2 = (((areaPix+DIG_DRAW_Y)*100)/scale_);
      int temp2R = (((height_-areaPix)*100)/scale_);
      if (mouY <= temp2) {
        bzY = -speed;
      }
      if (mouY >= temp2R) {
        bzY = speed;
      }
      // barTouchTime_ counts consecutive frames at an edge and is reset to 0 the first frame away
      // from every edge.
      if (azX == 0 && bzY == 0) {
        barTouchTime_ = 0;
      } else {
        barTouchTime_ += 1;
      }
      // After 20 frames the step of 8 becomes (int)(1.5*8) = 12 pixels per frame.
      if (barTouchTime_ > 20) {
        azX = (int)(1.5*azX);
        bzY = (int)(1.5*bzY);
      }
      // Camera and cursor move by the same amount, so the cursor stays put on screen while the map
      // scrolls.
      camX_ += azX;
      camY_ += bzY;
      AddCursorPos(azX, bzY);
    }
    public void SetChipAction() {
      // A target tile must be both chip-settable and settable in the map, and open, before
      // anything is placed.
      if (targetBlock_ != null) {
        int targetX = (int) targetBlock_.x_;
        int targetY = (int) targetBlock_.y_;
        if (!canSetChip_[targetX][targetY]) {
          return;
        }
        if (!settableMap_[targetX][targetY]) {
          return;
        }
      }
      if (targetBlock_ != null && !GetOpenMap((int) targetBlock_.x_, (int) targetBlock_.y_)) {
        return;
      }
      if (!cantSelectCursor_) {
        bool haveChip = false;
        // Replace mode skips the stock check that SubHaveChip performs for normal placement.
        if (IsReplaceNow()) {
          haveChip = true;
        } else if (SubHaveChip(nowSetChip_.kind_)) {
          haveChip = true;
        }
        if (haveChip) {
          if (targetBlock_ != null) {
            nowSetChip_.x_ = targetBlock_.x_;
            nowSetChip_.y_ = targetBlock_.y_;
            nowSetChip_.z_ = targetBlock_.z_;
          }
          if (nowSetChip_.IsWood()) {
            SetWoodMap((int) nowSetChip_.x_, (int) nowSetChip_.y_, nowSetChip_.woodEffKind_, nowSetChip_.woodEffVal_);
          }
          nowSetChip_.constFinish_ = true;
          // From here the chip is live: it joins allChips_, and the maps, blocking and pathfinding
          // updates all depend on it being in that list first.
          allChips_.AddElement(nowSetChip_);
          MakeVariousMapAll();
          SetCantSetChip(nowSetChip_);
          AddUpdateDijkstraMapList(nowSetChip_);
          nowSetChip_.dontDrawFrame_ = 0;
          apdat_.AddEffectSetChip(nowSetChip_.GetQuaX(), nowSetChip_.GetQuaY(), nowSetChip_);
          if (!IsReplaceNow()) {
            nowSetChip_.CheckSpot();
          }
          CheckChipAffect(nowSetChip_);
          int kind = nowSetChip_.kind_;
          int type = nowSetChip_.type_;
          int x = (int) nowSetChip_.x_;
          int y = (int) nowSetChip_.y_;
          int ndir = nowSetChip_.dir_;
          // nowSetChip_ is replaced by a fresh chip of the same kind, spot and direction; later
          // calls such as GetHiddenSight and GetEntranceFee use this new instance.
          nowSetChip_ = (null);
          nowSetChip_ = new data.Chip(kind, x, y);
          nowSetChip_.dir_ = ndir;
          nowSetChip_.SetSize();
          if (nowSetChip_.IsLight()) {
            brightMap_[x][y] = 100f;
          }
          buildPaintMode_ = 0;
          changePaintModeRect_ = false;
          targetBlockTemp_ = null;
          existChipAmount_[kind] += 1;
          if (!IsReplaceNow()) {
            if (chipNewFlag_[kind]) {
              chipNewFlag_[kind] = false;
            }
            // When stock hits 0 the selection is cleared and the chip locked, then the count is
            // refilled from firstHave_.
            if (haveChipAll_[kind] == 0) {
              select_ = (-1);
              targetBlockTemp_ = null;
              tempChipDir_ = 3;
              readyValue_ = (-1);
              if (haveChipAll_[kind] == 0) {
                SetLockChip(kind, true);
                haveChipAll_[kind] = AppData.GetTargetChip(kind).firstHave_;
              }
              ResetAllBlockOffScreen();
            }
          }
          CulcAllAreaParam();
          AddAllSightSum(nowSetChip_.GetHiddenSight());
          CulcDiscoverUp();
          CulcQualityUp();
          if (!ExEventFlag_[25]) {
            SetExEventFlagTrue(10025);
          }
          // Fee gains 10 when the chip shows block compatibility and CheckBlockCompUp accepts the
          // target tile.
          int fee = (nowSetChip_.GetEntranceFee(x,y));
          if (targetBlock_ != null && nowSetChip_.blockCompShow_) {
            if (nowSetChip_.CheckBlockCompUp(targetBlock_)) {
              fee += 10;
            }
          }
          AddEntranceFee(fee);
          if (!IsReplaceNow()) {
            AddFever(20);
          }
          CheckAllAreaParamMax();
          // In replace mode the first chip carrying replaceChipPID_ is removed and the build
          // screen is left via tab 6.
          if (IsReplaceNow()) {
            for (int i = 0; i < allChips_.Size(); i++) {
              data.Chip ch = allChips_.ElementAt(i);
              if (ch.productId_ == replaceChipPID_) {
                RemoveChip( ch);
                ResetOffscreenAll();
                break;
              }
            }
            tabChipSelect_ = 6;
            ModoruFromBuild();
          }
          apdat_.PlaySe(10);
        }
      }
    }
    /// <summary>
    /// Writes an area of the given kind with (x, y) as its bottom-left tile: it grows right in x
    /// and upward (decreasing y) for hh rows. areaReflect_ swaps the width and height of both the
    /// footprint and the land rectangle, but not land_x or land_y.
    /// </summary>
    public void SetAreaPos(int x, int y, int kind) {
      Area ar = AppData.GetTargetArea(kind);
      int ww = 0;
      int hh = 0;
      if (areaReflect_) {
        ww = ar.sizeH_;
        hh = ar.sizeW_;
      } else {
        ww = ar.sizeW_;
        hh = ar.sizeH_;
      }
      int landKind = ar.land_kind;
      int landX = ar.land_x;
      int landY = ar.land_y;
      int landW = ar.land_w;
      int landH = ar.land_h;
      if (areaReflect_) {
        landW = ar.land_h;
        landH = ar.land_w;
      }
      int px,py,pz;
      for (px = x; px < x+ww; px++) {
        for (py = y; py > y-hh; py--) {
          SetAreaKind(px, py, kind);
          pz = GetPosDepth(px, py);
          // Every footprint tile gets the area's ground block at its current depth, with snow and
          // wither cleared.
          allBlock_[px][py][pz].kind_ = ar.GetGroundBlockId();
          allBlock_[px][py][pz].snow_ = (false);
          allBlock_[px][py][pz].wither_ = (false);
          SetAreaPop(px, py, (0), ar.ageCompAll_[0]);
          SetAreaPop(px, py, (1), ar.ageCompAll_[1]);
          SetAreaPop(px, py, (2), ar.ageCompAll_[2]);
          SetAreaPop(px, py, (3), ar.ageCompAll_[3]);
          areaProductIdMap_[px][py] = areaProductId_;
          if (landKind == 3) {
            // The land rectangle is offset from the footprint top: with y 40 and hh 4 the area
            // covers y 37..40, and land_y 1 with land_h 2 selects y 38 and 39.
            if (px >= x+landX & px < x+landX+landW & py >= y+landY-hh+1 & py < y+landY+landH-hh+1) {
              // Water for land kind 3 uses the depth of the anchor tile for all its tiles, at
              // amount 100.
              SetBlockWater(px, py, depthMap_[x][y], 100);
            }
          } else if (px >= x+landX & px < x+landX+landW & py >= y+landY-hh+1 & py < y+landY+landH-hh+1) {
            if (!ar.enterInner_) {
              SetKeepOut(true, px, py);
            }
            nowSetBlock_ = AppData.GetTargetBlock(landKind);
            nowSetBlock_.Copy(allBlock_[px][py][GetPosDepth(px, py)]);
          }
          // Any road on a footprint tile is cleared.
          SetRoadMap(px, py, -1);
        }
      }
      // Uses placeBlock_, so the caller must still hold it at the placed anchor.
      SetAreaStartPosProductId(areaProductId_, placeBlock_.GetQuaX(), placeBlock_.GetQuaY());
      // Reads nowSetArea_, not the kind parameter; SetAreaAction passes the same value and clears
      // the field only after this returns.
      Area position = AppData.GetTargetArea(nowSetArea_);
      int[] posA;

      if (position.GetAnimalMax() > 0) {
        posA = new int[ANIMAL_OK_ALL];
        // GetAreaProductId is called with (y2, x2), and results go to swapped slots. The outer
        // loops never stop early, so each slot ends up holding the value from the last outer pass
        // that found a match.
        for (int y2 = 59;y2 >= 0;y2 --) {
          for (int x2 = 0;x2<60;x2++) {
            if (GetAreaProductId(y2,x2) == areaProductId_) {
              posA[ANIMAL_OK_Y] = x2;
              break;
            }
          }
        }
        for (int x2 = 59;x2 >= 0;x2 --) {
          for (int y2 = 59;y2 >= 0;y2 --) {
            if (GetAreaProductId(y2,x2) == areaProductId_) {
              posA[ANIMAL_OK_X] = y2;
              break;
            }
          }
        }
        posA[ANIMAL_OK_PID] = areaProductId_;
        MakeAnimalOKIcon(posA[ANIMAL_OK_X], posA[ANIMAL_OK_Y], areaProductId_);
      }

      java.util.Vector<int> areaIconList = position.GetAreaIconList();
      int max = areaIconList.Size();
      int amount = 0;
      posA = new int[ANIMAL_OK_ALL];
      if (max > 0) {
        for (int y2 = 59;y2 >= 0;y2 --) {
          for (int x2 = 0;x2<60;x2++) {
            if (GetAreaProductId(y2,x2) == areaProductId_) {
              posA[ANIMAL_OK_Y] = x2;
              break;
            }
          }
        }
        for (int x2 = 59;x2 >= 0;x2 --) {
          for (int y2 = 59;y2 >= 0;y2 --) {
            if (GetAreaProductId(y2,x2) == areaProductId_) {
              posA[ANIMAL_OK_X] = y2;
              break;
            }
          }
        }
      }
      // Two or more icon ids collapse into one icon with id 7; with one id it is drawn as is, and
      // with none no icon is made.
      if (areaIconList.Size() >= 2) {
        MakeAreaIcon(posA[ANIMAL_OK_X], posA[ANIMAL_OK_Y], areaProductId_, 7);
        amount++;
      } else {
        for (int i = 0; i < areaIconList.Size(); i++) {
          MakeAreaIcon(posA[ANIMAL_OK_X], posA[ANIMAL_OK_Y], areaProductId_, areaIconList.ElementAt(i));
          amount++;
        }
      }
      // Each placed area takes the next product id, recorded as existing before the counter rises.
      nowExistAreaProductId_.AddElement(areaProductId_);
      areaProductId_ += 1;
    }
    public static void MakeAnimalOKIcon(int x, int y, int areaPId) {
      int z = GetPosDepth(x,y);
      dangeonTools_.AddElement(new data.DangeonTool(11, x,y,z,areaPId,null,false,0));
    }
    /// <summary>
    /// Walks backwards so every kind 11 tool for the area can be removed without skipping entries.
    /// </summary>
    public static void DeleteAnimalOKIcon(int areaPId) {
      for (int i = dangeonTools_.Size()-1;i >= 0;i --) {
        data.DangeonTool dt = dangeonTools_.ElementAt(i);
        if (dt.kind_ != 11)
          continue;
        if (dt.opt_ != areaPId)
          continue;
        dangeonTools_.RemoveElementAt(i);
      }
    }
    public void MakeAreaIcon(int x, int y, int areaPId, int iconId) {
      int z = GetPosDepth(x,y);
      dangeonTools_.AddElement(new data.DangeonTool(12, x,y,z,areaPId,null,false,0,false,iconId));
    }
    /// <summary>
    /// Removes only the first kind 12 tool for the area, matching the single icon SetAreaPos
    /// creates.
    /// </summary>
    public static void DeleteAreaIcon(int areaPId) {
      for (int i = 0;i < dangeonTools_.Size();i ++) {
        data.DangeonTool dt = dangeonTools_.ElementAt(i);
        if (dt.kind_ != 12)
          continue;
        if (dt.opt_ != areaPId)
          continue;
        dangeonTools_.RemoveElementAt(i);
        break;
      }
    }
    /// <summary>
    /// Checks the footprint at placeBlock_ and places the area only if no rule fails; the failure
    /// reason is kept in reasonId but only used to stop.
    /// </summary>
    public void SetAreaAction() {
      if (nowSetArea_ < 0 || select_ == (-1)) {
        return;
      }
      if (dontSetArea_) {
        return;
      }
      if (placeBlock_ == null) {
        return;
      }
      int reasonId = (-1);
      int baseZ = (-1);
      bool topFlag = (true);
      bool waterFlag = false;
      bool highHeightFlag = false;
      Area ar = (AppData.GetTargetArea(nowSetArea_));
      int bposX = (int) placeBlock_.x_;
      int bposY = (int) placeBlock_.y_;
      int w = ar.sizeW_;
      int h = ar.sizeH_;
      if (areaReflect_) {
        w = ar.sizeH_;
        h = ar.sizeW_;
      }
      // Clears the scratch mask first so tiles from an earlier footprint are not checked again.
      for (int x = 0; x < 60; x++) {
        for (int y = 0; y < 60; y++) {
          targetBlockRectTemp_[x][y] = false;
        }
      }
      for (int x = bposX; x < bposX + w; x++) {
        // The footprint is marked with the same upward-from-anchor layout that SetAreaPos uses,
        // and any tile off the map blocks placement.
        for (int y = bposY; y > bposY - h; y--) {
          if (x < 0 || x >= 60 || y < 0 || y >= 60) {
            reasonId = 3;
            continue;
          }
          targetBlockRectTemp_[x][y] = true;
        }
      }
      // Checks tiles in x-then-y order and stops at the first failure; the order of the tests
      // decides which reasonId is set.
      for (int x = 0; x < 60; x++) {
        if (reasonId != -1) {
          break;
        }
        for (int y = 0; y < 60; y++) {
          if (!targetBlockRectTemp_[x][y]) {
            continue;
          }
          // baseZ comes from the first tile whose depth is between 0 and 6; any later tile in that
          // range at another depth clears topFlag.
          if (baseZ == -1) {
            int bZ = GetPosDepth(x, y);
            if (bZ >= 0 && bZ <= 6) {
              baseZ = GetPosDepth(x, y);
            }
          }
          int nowZ = GetPosDepth(x, y);
          if (nowZ >= 0 && nowZ <= 6) {
            if (nowZ != baseZ) {
              topFlag = false;
            }
          }
          // highHeightFlag and waterFlag accumulate, so a depth of 5 or at most 3 on any tile
          // fails, once the earlier checks on the tile have passed.
          if (nowZ == 5) {
            highHeightFlag = true;
          }
          if (nowZ <= 3) {
            waterFlag = true;
          }
          if (GetAreaKind(x, y) >= 0) {
            reasonId = 0;
            break;
          }
          if (GetPointWaterAmount(x, y) > 0) {
            reasonId = 1;
            break;
          }
          if (!GetOpenMap(x, y)) {
            reasonId = 2;
            break;
          }
          if (!CheckInnerRestrictArea(x, y)) {
            reasonId = 3;
            break;
          }
          if (GetPosChip(x, y) != null) {
            reasonId = 4;
            break;
          }
          if (!topFlag) {
            reasonId = 5;
            break;
          }
          if (highHeightFlag) {
            reasonId = 7;
            break;
          }
          // Rows below 54 are refused even when inside the map.
          if (y > 54) {
            reasonId = 3;
            break;
          }
          if (waterFlag) {
            reasonId = 8;
            break;
          }
        }
      }
      if (reasonId != -1) {
        return;
      }
      // Placing also needs a selectable cursor and area stock; otherwise nothing is written, yet
      // the depth and Dijkstra maps below are still rebuilt.
      if (!cantSelectCursor_ && SubHaveArea(nowSetArea_)) {
        SetAreaPos((int) placeBlock_.x_, (int) placeBlock_.y_, nowSetArea_);
        allAreaAmountList_[nowSetArea_] += 1;
        if (areaNew_[nowSetArea_] == 1) {
          areaNew_[nowSetArea_] = 2;
        }
        buildPaintMode_ = 0;
        changePaintModeRect_ = false;
        targetBlockTemp_ = null;
        // nowSetArea_ is cleared only after SetAreaPos has read it.
        areaReflect_ = false;
        nowSetArea_ = -1;
        ResetOffscreenAll(7);
        select_ = (-1);
        readyValue_ = (-1);
        targetBlockTemp_ = null;
        InitTargetRectBlock();
        CulcAllAreaParam();
        areaAmountSum_ += 1;
        AddFever(100);
        apdat_.PlaySe(10);
        // Rerolls all buried items across the map after each area placement.
        AllBlockBuryItem();
      }
      // Runs after any footprint that passes the checks, whether or not the area was actually
      // placed.
      CulcDepthTopKindMap();
      MakeDijkstraMap();
    }
    /// <summary>
    /// An oldAreaKind_ of 0 or more means an area replacement is in progress.
    /// </summary>
    public static bool CheckNowReplaceArea() {
      if (oldAreaKind_ >= 0) {
        return true;
      }
      return false;
    }
  }
}
