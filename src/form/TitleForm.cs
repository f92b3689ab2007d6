/*
 * Runs the title screen as a two-state form: a main menu and a save-slot picker. The form manager
 * calls Init, then Update and Draw each frame, then Finish. Update advances the frame counters,
 * the logo drop, the remove-ads purchase steps and key handling, and Draw renders from the same
 * fields, so selection fields such as selMenu_, selectSave_ and selectSaveType_ are shared by
 * both. Touch areas registered in Draw report back through GetTouchValue and SetTouchValue.
 * Picking a slot leads to NewGame or ContinueGame, which hand control to the game form.
 */
using System;
using System.Linq;
using System.IO;
using java.lang;
using Object = System.Object;

using bririlin.common.cfg;

using bririlin.unity.io;
using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.unity.surface;
using bririlin.unity.m3d4.util3d;
using bririlin.unity.form;


using game;
using main;
using data;
using surface;
using system.form;
using Assets.MonkeyScript;

using UnityEngine;
using Application = UnityEngine.Application;

using Canvas = bririlin.unity.ui.Canvas;
using Exception = System.Exception;
using Graphics = bririlin.unity.ui.Graphics;
using IEnumerator = System.Collections.IEnumerator;
using Thread = System.Threading.Thread;

namespace form {
  public class TitleForm : MyFormBase {

    /// <summary>
    /// Indices into resTitle_.seb. RESTITLE_SEB_FINGER_L is also used as an index into
    /// resTitle_.img when the finger is drawn as a plain image.
    /// </summary>
    private const int RESTITLE_SEB_HATO = 0;
    private const int RESTITLE_SEB_FLOWER = 1;
    private const int RESTITLE_SEB_START = 2;
    private const int RESTITLE_SEB_LOGO = 3;
    private const int RESTITLE_SEB_BACK_BIG = 4;
    private const int RESTITLE_SEB_FINGER_L = 5;
    private const int RESTITLE_SEB_TOP_OVERSIZE = 6;

    // タイトルの状態
    private const int STATE_MENU = 0;	// メニュー選択
    private const int STATE_SAVESLOT = 1;	// セーブスロット
    /// <summary>
    /// Set only through ChangeState, so the soft labels always match the current state.
    /// </summary>
    private int state_;

    // メニューで選んでいるボタン
    public const int MENU_START = 0; // ゲームスタート
    public const int MENU_MANUAL = 1; // 遊び方
    public const int MENU_SITE = 2; // 開発者サイト

    /// <summary>
    /// Menu selection wraps modulo this count, so only values 0 to 2 can be selected.
    /// </summary>
    public const int MENU_END = 3; // LAST_MENU！

    // 選んでいるメニュー
    public static int selMenu_ = MENU_START;

    // カウンタ
    public int frame_;
    /// <summary>
    /// Default park name offered in the name prompt; NewGame replaces it with the accepted name, so
    /// later prompts in the same form start from the last name used.
    /// </summary>
    public string newGameName_ = "ほがらか公園";
    public int logoFrame_;
    public int logoY_;
    private bool pulse = false;

    // 最後にセーブしたボタン
    private int selectSaveType_;
    /// <summary>
    /// Slot index, 0 or 1, changed by the horizontal key codes.
    /// </summary>
    private int selectSave_;
    private int currentSave_;

    private Exception e_;

    /// <summary>
    /// Vertical offsets for the bobbing finger in Draw. Each of the 26 entries is held for 3
    /// frames, so one full cycle takes 78 frames.
    /// </summary>
    public int[] offAnimY = new int[] { 2, 3, 3, 4, 4, 4, 4, 4, 4, 4, 3, 2, 0, -2, -3, -3, -4, -4, -4, -4, -4, -4, -4, -3, -2, 0 };

    private string buildTimeStr_ = string.Empty;

    public TitleForm() : base(1) {

    }

    // 状態ごとの押したソフトラベル
    private static readonly int[][] softLabels_ = new int[][] {
      new int[] {10, 2}, new int[] {0, 1}
    };

    /// <summary>
    /// Static so the flag outlives this form instance. It is set when every recovery attempt in
    /// ContinueGame fails, and cleared when a later load begins.
    /// </summary>
    public static bool nowLoadFailed_ = false;
    public static int boxOffY_ = 0;
    public static int boxOffY_ALL_ = 0;

    public override string ToString() {
      return "TitleForm:" + state_;
    }

    /// <summary>
    /// Resets the counters so the logo starts 200 pixels above its rest position, loads the title
    /// resources only if no earlier instance has left them loaded, and enters the menu state.
    /// </summary>
    public override bool Init() {
      base.Init();
      frame_ = 0;
      logoFrame_ = 0;
      logoY_ = -200;

      selMenu_ = MENU_START;
      canvas_.SetBackground(Graphics.GetColorOfRGB(255, 255, 255));

      // タイトル静止画読み込み
      if (apdat_.resTitle_ == null) {
        apdat_.resTitle_ = new ResourceManager(null, null,
                                               null, null,
                                               null, null, null)
        .SetRecordNameBits(0);
        apdat_.resTitle_.Load(RecordStore.ReadRecord(1, 10), 3);
      }

      ChangeState(STATE_MENU);

      // サウンド音量をシステムセーブに合わせる
      SoundPlayer snd = SoundPlayer.GetInstance();
      // Stored volume levels are multiplied by 51, so a level of 5 gives 255; a level of 0 also
      // mutes that channel.
      snd.SetVolume(0, apdat_.sysSave_.ints[3] * 51);
      snd.SetMute(0, apdat_.sysSave_.ints[3] == 0);
      snd.SetVolume(1, apdat_.sysSave_.ints[4] * 51);
      snd.SetMute(1, apdat_.sysSave_.ints[4] == 0);

      apdat_.PlayBgm(5);

      // success
      return true;

    }

    // マスターデータ作成
    public static void CreateAllCharaData() {
      // Rebuilds the base list from scratch, so calling it twice does not double the entries.
      // AppData.characters_ must hold at least 97 entries, or ElementAt throws.
      GameForm.allHumansBaseData_.RemoveAllElements();
      for (int i = 0; i < 97; i++) {
        // 人間情報作る
        Human h = new Human();
        h.exist_ = false;
        // マスターデータを取得
        data.Character c = AppData.characters_.ElementAt(i);
        h.SetCharacter(c);
        GameForm.allHumansBaseData_.AddElement(h);
      }
    }

    public override bool Update() {
      //レイザード問題の為再度チェック
      if (apdat_.resTitle_ == null) {
        apdat_.resTitle_ = new ResourceManager(null, null,
                                               null, null,
                                               null, null, null)
        .SetRecordNameBits(0);
        apdat_.resTitle_.Load(RecordStore.ReadRecord(1, 10), 3);
      }
      base.Update();

      // Advances the purchase steps once per frame, whatever the title state is.
      PayForRemoveAD();

      if (GameForm.gameNow_) {
        GameForm.gameNow_ = false;
      }

      // カウンタ進める
      frame_++;
      // ロゴのアニメ制御
      logoFrame_++;
      // Once the drop is done, logoFrame_ is jumped to 1000, so logoFrame_ minus 1000 counts
      // frames since landing and drives a sine bob of amplitude 4.
      if (logoFrame_ >= 1000) {
        int animFrame = logoFrame_ - 1000;
        logoY_ = 0;
        // ロゴ落下後のフワフワ
        if (animFrame > 0) {
          logoY_ += Util.Around(FastMath.Sin(animFrame * 4) * 4);
        }
      }
      else if (logoFrame_ >= 2) {
        // The drop starts at logoFrame_ 2. For rFrame 0 to 39 it eases from -200 to -100, and for
        // rFrame 40 to 79 from -100 to 0. At rFrame 80 (logoFrame_ 82) it snaps to 0.
        int rFrame = logoFrame_ - 2;
        // 落ちてくる
        if (rFrame < 40) {
          logoY_ = Graph.Easing(-200, -100, 40, rFrame, -80);
        }
        else {
          logoY_ = Graph.Easing(-100, 0, 40, rFrame - 40, 80);
        }
        if (rFrame >= 80) {
          logoY_ = 0;
          logoFrame_ = 1000;
        }
      }

      switch (state_) {
        ////////////////
        // メインメニュー
      case STATE_MENU:

        apdat_.resTitle_.seb[RESTITLE_SEB_FINGER_L].Frame();


        // メニュー指定
        if (canvas_.CheckKeyRepeat(131072)) {
          // Adding MENU_END before the modulo keeps the result non-negative: from 0, (0 - 1 + 3) %
          // 3 = 2, and from 2 going forward, (2 + 1 + 3) % 3 = 0.
          selMenu_ = (selMenu_ - 1 + MENU_END) % MENU_END;
        }
        if (canvas_.CheckKeyRepeat(524288)) {
          selMenu_ = (selMenu_ + 1 + MENU_END) % MENU_END;
        }

        // value1_ records which question the dialog asked: 0 confirms quitting, 1 confirms opening
        // the site. The reference is dropped after it is read, so each answer is acted on only
        // once.
        if (dialog_ != null) {

          if (dialog_.value1_ == 0) {
            if (dialog_.result_ == 0) {
              dialog_ = null;
              return formMan_.RemoveAllForms();
            }
          }
          else if (dialog_.value1_ == 1) {
            if (dialog_.result_ == 0) {
              dialog_ = null;
              Canvas.OpenBrowser(AppData.SITE_URL);
            }
          }
          dialog_ = null;

        }
        // When GameDefines.B_NeedCallSDKQuit is set, the SDK's quit call replaces the in-game
        // confirmation, and Update returns false at once.
        if (apdat_.IsPushSoftLabel(2)) {
          if (GameDefines.B_NeedCallSDKQuit) {
            TalkingDataGA.DoSDKCallQuit();
            return false;
          }
          else {
            dialog_ = SubForm.MakeDialog("ゲームを終了します", "はい\tいいえ");
            dialog_.value1_ = 0;
          }
          return formMan_.Push(dialog_);
        }
        // 開発者サイト
        if (apdat_.IsPushSoftLabel(10)) {
          Canvas.OpenBrowser(GameDefines.URL_SITE);
          return true;
        }
        // Only the start entry reacts to the confirm key code 1048576; the other menu values do
        // nothing here.
        if (canvas_.CheckKeyPulse(1048576) && selMenu_ == MENU_START) {
          ChangeState(STATE_SAVESLOT);
        }
        break;
        //////////////
        // セーブ選択
      case STATE_SAVESLOT:

        apdat_.resTitle_.seb[RESTITLE_SEB_FINGER_L].Frame();

        if (canvas_.CheckKeyRepeat(65536)) {
          // Both the slot index and the type wrap modulo 2: (0 - 1 + 2) % 2 = 1.
          selectSave_ = (selectSave_ - 1 + 2) % 2;
        }
        if (canvas_.CheckKeyRepeat(262144)) {
          selectSave_ = (selectSave_ + 1 + 2) % 2;
        }
        if (canvas_.CheckKeyRepeat(131072)) {
          selectSaveType_ = (selectSaveType_ - 1 + 2) % 2;
        }
        if (canvas_.CheckKeyRepeat(524288)) {
          selectSaveType_ = (selectSaveType_ + 1 + 2) % 2;
        }

        // Type 0 reads system-save int 8 + slot, type 1 reads 6 + slot, and -1 means empty. An
        // empty type 0 entry forces type 1, so the cursor never rests on a missing suspend entry.
        if (selectSaveType_ == 0
            && apdat_.sysSave_.ints[8 + selectSave_] == -1) {
          selectSaveType_ = 1;
        }

        // After a failed load, every form is removed and replaced with a new SpForm.
        if (nowLoadFailed_) {
          FormManager fm = FormManager.GetInstance();
          fm.RemoveAllForms();
          fm.Push(new SpForm());
        }
        // ダイアログ
        if (dialog_ != null) {

          // 中断データから再開
          if (dialog_.result_ == 0 && nowLoadFailed_ == false) {
            ContinueGame();
          }
          else if (dialog_.result_ == 1) {
            NewGame();

            // データ削除
          }
          else if (dialog_.result_ == 2) {
            apdat_.sysSave_.ints[(selectSaveType_ == 0 ? 8 : 6) + selectSave_]
              = -1;
            // A failed system save is ignored, so the entry stays cleared in memory even if it is
            // not written.
            try {
              apdat_.SaveSystem();
            }
            catch (Exception) {

            }

          }
          else if (dialog_.result_ == 3) {
            SendSaveData();
          }

          dialog_ = null;

          return false;
        }

        // An empty entry goes straight to the name prompt. A filled type 0 entry resumes at once,
        // and a filled type 1 entry opens a SubForm carrying the slot in value1_.
        if (canvas_.CheckKeyPulse(1048576) && !nowLoadFailed_) {
          if (apdat_.sysSave_.ints[(selectSaveType_ == 0
              ? 8 : 6) + selectSave_] == -1) {
            NewGame();
          }
          else {
            if (selectSaveType_ == 0) {
              ContinueGame();
              return true;
            }
            else {

              dialog_ = new SubForm(74, 136, 50);
              dialog_.value1_ = selectSave_;
              return Push(dialog_);
            }
          }
        }
        else if (apdat_.IsPushSoftLabel(1)) {
          ChangeState(STATE_MENU);
        }
        break;
      }
      return true;
    }

    /// <summary>
    /// 新しいゲームを開始する
    /// </summary>
    public void NewGame() {
      // Shows a name prompt seeded with the localized default. All later work happens in the
      // callback, so NewGame returns before the game starts.
      dalviren.panel.MainPanel p = new dalviren.panel.MainPanel("公園の名前", LT(newGameName_));
      p.Show(canvas_, delegate (string name) {
        try {
          // A null name means the prompt was cancelled, so the form stays on the title.
          if (name == null) {
            return;
          }
          // 禁用词判断
          StreamingData sd = StreamingData.GetInstance();
          // A name that contains a banned word shows a message and leaves the name unchanged, and
          // the game form is not entered.
          if (sd.CheckIfHaveBanWord(name)) {
            Push("不可使用禁用词，请重试");
            return;
          }
          newGameName_ = name;
          GameForm.InitGameStart(selectSave_, newGameName_, true);
          GameForm.gameNow_ = true;
        }
        catch (Exception e) {
          if (Config.PRINT) {
            Log.Info(e);
          }
          apdat_.save_ = null;
          Push(SubForm.MakeDialog("ゲーム開始に失敗しました"));
          return;
        }
        formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
      });
    }

    /// <summary>
    /// ゲームを再開する
    /// </summary>
    public void ContinueGame() {
      // セーブデータが存在するかどうか
      if (apdat_.sysSave_.ints[(selectSaveType_ == 0
          ? 8 : 6) + selectSave_] != -1) {
        try {
          // The flag is cleared before the load, so a retry after an earlier failure starts fresh.
          nowLoadFailed_ = false;
          canvas_.SetSoftLabel("", "");
          canvas_.UpdateSoftLabel();
          GameForm.InitGameStart(selectSave_, string.Empty, false);
          bool isFromBackUp = ((selectSaveType_ != 0) ? false : true);
          apdat_.LoadGame(selectSave_, isFromBackUp, null);
          formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
          GameForm.gameNow_ = true;
        }
        catch (Exception e) {
          // Recovery tries two records in store 0. It first reads 13 + slot for type 0 or 11 +
          // slot for type 1, then 8 + slot or 6 + slot. An empty record or a throw moves on to the
          // next one.
          int addRecSlot = ((selectSaveType_ != 0) ? 11 : 13) + selectSave_;
          int syssaveRecSlot = ((selectSaveType_ != 0) ? 6 : 8) + selectSave_;
          byte[] data = null;
          bool finished = false;
          for (int i = 0; i < 2; i++) {
            try {

              if (i == 0) {
                data = RecordStore.ReadRecord(0, addRecSlot);
              }
              if (i == 1) {
                data = RecordStore.ReadRecord(0, syssaveRecSlot);
              }
              // 中断データ無し
              if (data == null || data.Length <= 0) {
                continue;
              }
              // 読み込み
              Property p = new Property(AppData.defSaveP_, AppData.defSaveI_, AppData.defSaveL_, AppData.defSaveS_, AppData.defSaveB_);
              // Parsing into a throwaway Property checks that the bytes load before they are
              // passed to LoadGame; a parse error is caught by the inner catch.
              p.Load(data);
              p = null;
              // ソフトラベル削除
              canvas_.SetSoftLabel("", "");
              canvas_.UpdateSoftLabel();
              apdat_.LoadGame(selectSave_, (selectSaveType_ == 0), data);
              apdat_.frmGame_ = new GameForm();
              formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
              // The record that loaded is written back to the slot's own record (1 + slot for save
              // data, 3 + slot for suspend data), so the recovered data persists.
              RecordStore.WriteRecord(0, (selectSaveType_ != 0 ? 1 : 3) + selectSave_, data);
              finished = true;
              break;
            }
            catch (Exception e2) {
              apdat_.save_ = null;
              if (Config.PRINT) {
                Log.Info(e2);
              }
            }
          }
          // When both records fail, the error dialog's result_ is preset to 3, so the dialog
          // branch in Update calls SendSaveData when the dialog is handled.
          if (!finished) {
            apdat_.save_ = null;
            if (Config.PRINT) {
              Log.Info(e);
            }
            nowLoadFailed_ = true;
            dialog_ = SubForm.MakeDialog("ロードに失敗しました。\nセーブ送信画面に移ります");
            dialog_.result_ = 3;
            formMan_.Push(dialog_);
          }
        }
      }
    }

    /// <summary>
    /// Resets the origin to (0, 0) for drawing and restores the caller's origin at the end. Layout
    /// is measured from the game height, so elements are anchored to the bottom of the view.
    /// </summary>
    public override void Draw(Graphics g) {
      base.Draw(g);

      int origx = g.GetOriginX();
      int origy = g.GetOriginY();
      g.SetOrigin(0, 0);

      int gameH = view_.GetGameHeight();
      g.SetOrigin(0, 0);

      int gameCanvasHeight = view_.GetGameHeight();

      //背景

      {
        //背景のセブマックスフレーム数
        Seb seb = apdat_.resTitle_.seb[RESTITLE_SEB_BACK_BIG];
        int frameMax = seb.GetMaxFrame();
        int layerMax = seb.GetLayersNum();

        // The animation frame wraps on the sequence length, so frame_ loops it forever.
        int r = frame_ % frameMax;

        //背景のセブフレーム

        int offy = 400;
        int y = gameCanvasHeight - offy;
        for (int i = 0; i < layerMax; i++) {
          // Each sprite row holds the image index at 1, the source x and y at 2 and 3, the width
          // and height at 4 and 5, and the destination x and y at 6 and 7. Everything is drawn at
          // half scale, with its top placed 400 pixels above the bottom of the view.
          int[] a = seb.GetSprite(r, i);

          int imgIndex = a[1];

          int xx = a[6];
          int yy = a[7];
          int width = a[4];
          int height = a[5];

          int sx = a[2];
          int sy = a[3];

          g.DrawScaledImage(apdat_.resTitle_.img[imgIndex], xx * 0.5f, yy * 0.5f + y, width * 0.5f, height * 0.5f,
                            sx, sy, width, height);
        }
      }


      //カメラにくることり
      apdat_.resTitle_.seb[RESTITLE_SEB_TOP_OVERSIZE].Draw(g, 0, gameCanvasHeight - 400 - 50, apdat_.resTitle_.img);


      // hato
      {
        Seb seb = apdat_.resTitle_.seb[RESTITLE_SEB_HATO];
        int frameMax = seb.GetMaxFrame();
        int layerMax = seb.GetLayersNum();

        int r = frame_ % frameMax;

        //seb　マックスフレーム数
        for (int i = 0; i < layerMax; i++) {
          int[] a = seb.GetSprite(r, i);
          int imgIndex = a[1];

          int xx = a[6];
          int yy = a[7];
          int width = a[4];
          int height = a[5];

          int sx = a[2];
          int sy = a[3];

          // The sprite's own y is discarded. The half-scale sprite is height / 2 tall, so this
          // places its bottom edge on the bottom of the view.
          yy = gameH - height / 2;

          g.DrawScaledImage(apdat_.resTitle_.img[imgIndex], xx * 0.5f, yy, width * 0.5f, height * 0.5f, sx, sy,
                            width, height);
        }
      }

      //start button seb
      int gameY = gameH - 360 - 18;
      if (gameH <= 360) {
        gameY = gameY + 70;
      }
      {
        int offx = 0;

        int imgWidth = apdat_.resTitle_.img[RESTITLE_SEB_FINGER_L].GetWidth();
        int imgHeight = apdat_.resTitle_.img[RESTITLE_SEB_FINGER_L].GetHeight();

        // The finger is drawn as a plain image from resTitle_.img at half scale, bobbing by the
        // offAnimY table.
        int offY = offAnimY[frame_ / 3 % 26];
        g.DrawScaledImage(apdat_.resTitle_.img[RESTITLE_SEB_FINGER_L],
                          9 + offx,
                          offY + 4 + gameY,
                          imgWidth * 0.5f, imgHeight * 0.5f, 0, 0, imgWidth, imgHeight);
      }

      // メインメニュー
      if (state_ == STATE_MENU) {
        int gyou = 175;

        {
          apdat_.resTitle_.DrawSeb(g, 0, gyou + 30 + 0 + gameY, RESTITLE_SEB_START);
          // Registers a touch area 240 wide and 50 tall over the start button, with a touch value
          // of 0, plus margins.
          surface.GameView.AddTouch(g, 0, 0, gyou + 30 + gameY, 240, 50, 0,
                   TouchOption.Create().Margin(30, 30, 10, 10));
          g.SetColor(255, 255, 255);
          g.DrawString("スタート", 120, gyou + 22 + 30 + gameY, 2);
        }
        // 去广告: the remove-ads purchase (SetTouchValue 0x210000), as in the park
        g.DrawString("去广告", 218, 24, 2);
        surface.GameView.AddTouch(g, 4, 196, 20, 44, 18, 0x210000, TouchOption.Create(8));
      }
      if (GameDefines.ISGONEXT > 0) {
        system.form.ConnectForm.DrawConnect(g);
      }
      // スロットの選択
      if (state_ == STATE_SAVESLOT) {
        GameForm.width_ = view_.GetGameWidth();
        GameForm.height_ = view_.GetGameHeight();
        // Centers the slot panel vertically on a 240-pixel layout: a view 400 pixels tall gives
        // (400 - 240) / 2 = 80.
        int taihen = (view_.GetGameHeight() - 240) / 2;

        apdat_.DrawWindow(g, 198, 146, 0, LT("セーブスロット") + " " + (selectSave_ + 1) + "/2");

        if (Active()) {
          // frame_ % 20 / 5 steps through 0 to 3, so the two arrows move apart and back every 20
          // frames.
          surface.GameView.AddTouch(g, 1, 34 - frame_ % 20 / 5 + 2, taihen + 7 + 47,
                                    apdat_.resCom_.seb[4], 3,
                                    surface.GameView.KEYID_LEFT);
          surface.GameView.AddTouch(g, 1, 203 + frame_ % 20 / 5 - 7, taihen + 7 + 47,
                                    apdat_.resCom_.seb[4], 1,
                                    surface.GameView.KEYID_RIGHT);
        }

        int x = 29;
        int y = 181;
        int h = 41;
        // With taihen 80, d is 160 and then 164. The two rows are 47 pixels apart, with boxes 181
        // wide and 41 tall, so the y variable here is a width.
        int d = taihen + 74 + 6;

        g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
        if (selectSaveType_ == 0) {
          g.DrawString("中断データから再開", 120, d - 11, 2);
        }
        else {
          g.DrawString("セーブデータを読込", 120, d - 11, 2);
        }

        d = d + 4;

        for (int i = 0; i < 2; i++) {
          apdat_.DrawBox(g, x, d, x + y, d + h);
          // Row 0 shows the suspend entry (int 8 + slot) and row 1 the save entry (int 6 + slot),
          // both for the currently selected slot.
          int date = apdat_.sysSave_.ints[(i == 0
                                           ? 8
                                           : 6) + selectSave_];

          // An empty suspend row is dimmed with a half-alpha black fill and gets no touch area, so
          // it cannot be picked by touch.
          if (date == -1 && i == 0) {
            apdat_.resCom_.DrawSeb(g, x + 10, d + 15, 247, 1);
            g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
            g.DrawString("中断データなし", 7 + x + y / 2, d + 15, 2);
            g.SetRenderMode(1, 0x80);
            g.SetColor(0, 0, 0);
            g.FillRect(x, d, y, h);
            g.SetRenderMode();
            if (selectSaveType_ == i && (apdat_.IsTopForm(this))) {
              apdat_.resTitle_.seb[RESTITLE_SEB_FINGER_L].Draw(g, 7 + x + y - 40, d + 21, apdat_.resTitle_.img);
            }
          }
          else if (date == -1 && i == 1) {
            if (selectSaveType_ == i) {
              g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(200, 200, 255));
              g.FillRect(7 + x + (y / 2) - (36 + 5), (d + 15) - 1, 82, 14);
            }
            // The touch type 131072 is 0x20000, and the low bits carry the row. GetTouchValue and
            // SetTouchValue mask to 0x20000 and map it to selectSaveType_.
            surface.GameView.AddTouch(g, 3, 0, d - 5, 240, h + 10,
                                      131072 | i);

            apdat_.resCom_.DrawSeb(g, x + 10, d + 15, 247, 0);
            g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
            g.DrawString("空きスロット", 7 + x + y / 2, d + 15, 2);
            if (selectSaveType_ == i && (apdat_.IsTopForm(this))) {
              apdat_.resTitle_.seb[RESTITLE_SEB_FINGER_L].Draw(g, 7 + x + y - 40, d + 21, apdat_.resTitle_.img);
            }
          }
          else {
            if (selectSaveType_ == i) {
              g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(200, 200, 255));
              g.FillRect(7 + x + 90 - (42 + 5), (d + 7) - 1, 94, 14);
            }
            surface.GameView.AddTouch(g, 3, 0, d - 5, 240, h + 10,
                                      131072 | i);

            apdat_.resCom_.DrawSeb(g, x + 10, d + 6, 247, (i == 0
                                    ? 1
                                    : 0));

            // 街・舞台部分
            g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
            g.DrawString(apdat_.sysSave_.strs[(i == 0 ? 8
                                         : 4) + selectSave_], 7 + x + 90,
                         d + 7, 2);

            // Packed as year * 10000 + month * 100 + day. For 120305 this gives year 12, month 3
            // and day 5, and the text shows year + 1 and month + 1, here 13 and 4; the day is not
            // shown.
            int year = date / 10000;
            int mon = (date % 10000) / 100;
            int day = date % 100;

            g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));

            g.DrawString(LF("10,,+2"), LT("<0>年<1>月", bririlin.unity.util.StringUtil.FormatString(JString.ValueOf(year + 1),2,' ') + "\t" + bririlin.unity.util.StringUtil.FormatString(JString.ValueOf(mon + 1),2,' ',false)), 7 + x + 70 - 72, d + 24);

            // The string at index 6 + slot (row 0) or 2 + slot (row 1) is parsed as a long and
            // shown comma-grouped with the currency suffix.
            g.DrawString(
              AppData.CommaSeparate(JLong.ParseLong(apdat_.sysSave_.strs[(i == 0 ? 6
                : 2) + selectSave_])) + AppData.YEN_STR_LAN, x + (120 + 52),
              d + 24, 4);

            if (selectSaveType_ == i && (apdat_.IsTopForm(this))) {
              apdat_.resTitle_.seb[RESTITLE_SEB_FINGER_L].Draw(g, 7 + x + 145, d + 12, apdat_.resTitle_.img);
            }
          }

          d += 47;

        }
        d = d - 2;
        g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(22, 22, 22));
        g.DrawString("データを選択してください", 120, d, 2);
      }
      // 体験版の時
      if (bririlin.common.cfg.Config.TRIAL_VERSION) {
        g.PushOrigin(0, 0, false);
        g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
        g.DrawStringBold("Lite版", 235, 5, Graphics.GetColorOfRGB(0, 0, 0), 4);
        g.PopOrigin();
      }

      if (!formMan_.IsPause()) {
        string version = "";

        if (!GameDefines.ISForShenHe) {
          // A version value of 123 is shown as "1.23", and 105 as "1.05", because the remainder is
          // zero-padded to two digits.
          version = "ver [" + AppData.APPLI_VERSION / 100 + "." +
                    StringUtil.FormatString(JString.ValueOf(AppData.APPLI_VERSION % 100), 2, '0') +
                    "]";
        }
        else {
          version = "版本 [" + AppData.APPLI_VERSION / 100 + "." +
                    StringUtil.FormatString(JString.ValueOf(AppData.APPLI_VERSION % 100), 2, '0') +
                    "]";
        }

        g.PushFont(10);
        g.SetColor(255, 255, 255);

        g.DrawStringBold(version, 2, 2, AppData.COLOR_BLACK);
        g.PopFont();
      }

      // Dividing and multiplying by 1000 drops the milliseconds. A failure value of -1 becomes 0,
      // which formats as the epoch in local time.
      long buildTime = GetBuildTime() / 1000;
      buildTimeStr_ = FormatDateString(buildTime * 1000, "yyyy-MM-dd HH:mm:ss");
      if (Config.DEBUG && !formMan_.IsPause()) {
        g.SetColor(0, 0, 0);
        g.DrawString("DEBUG MODE", 238, 2, 4);
        g.DrawString("__BUILD_TIMESTAMP__", 238, 15 + 4, 4);
        g.DrawString("APK TIMESTAMP:" + buildTimeStr_, 238, 35, 4);
      }

      if (!GameDefines.NoLanguageFrom) {
        // The callback switches back to the boot form.
        LanguageForm.DrawButton(g, delegate () {
          formMan_.ChangeCurrentForm(apdat_.frmBoot_, false);
        }, 20);
      }

      g.SetOrigin(origx, origy);

    }

    /// <summary>
    /// Gets the build time.
    /// </summary>
    /// <returns>The build time.</returns>
    public static long GetBuildTime() {
      try {
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
          using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity")) {
            using (AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext")) {
              using (AndroidJavaObject packageManager = context.Call<AndroidJavaObject>("getPackageManager")) {
                using (AndroidJavaObject applicationInfo = packageManager.Call<AndroidJavaObject>("getApplicationInfo",
                                                                                                  IApplication.
                                                                                                    GetCurrentApp()
                                                                                                                .GetPackageName(),
                                                                                                  0)) {
                  using (
                    AndroidJavaObject zipFile_ =
                      new AndroidJavaObject("java.io.File", applicationInfo.Get<string>("sourceDir")))
                    using (AndroidJavaObject zip = new AndroidJavaObject("java.util.zip.ZipFile", zipFile_)) {
                      using (AndroidJavaObject entry = zip.Call<AndroidJavaObject>("getEntry", "META-INF/MANIFEST.MF")
                      ) {
                        try {
                          return entry.Call<long>("getTime");
                        }
                        catch (Exception e) {
                          Log.Println(e.Message);
                          return -1;
                        }
                        finally {
                          // Closes the zip handle whether or not getTime succeeds; the using
                          // blocks release the Java references.
                          zip.Call("close");
                        }
                      }
                    }
                }
              }
            }
          }
        }
      }
      catch (Exception e) {
        Log.Println(e.Message);
        return -1;
      }
    }

    /// <summary>
    /// Formatdates the string.
    /// </summary>
    /// <returns>The date string.</returns>
    /// <param name="timeVal">Time value.</param>
    /// <param name="format">Format.</param>
    public static string FormatDateString(long timeVal, string format = "yyyy-MM-dd HH:mm:ss") {
      // Milliseconds are cut to whole seconds and added to the Unix epoch in UTC, then shown in
      // local time: 1500 gives one second past the epoch.
      long addTimestamp = timeVal / 1000;
      DateTime dateTime;
      DateTime startTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
      dateTime = startTime.AddSeconds(addTimestamp).ToLocalTime();
      return dateTime.ToString(format);
    }

    public override bool Finish() {
      // Releases the shared title resources so that the next Init or Update reloads them.
      base.Finish();
      if (apdat_.resTitle_ != null) {
        apdat_.resTitle_.Dispose();
      }
      apdat_.resTitle_ = null;

      return true;
    }

    // 状態の変更
    private void ChangeState(int state) {
      // State 0 uses soft labels 10 and 2, and state 1 uses 0 and 1, as indices into
      // AppData.softLabels_.
      int[] ss = softLabels_[state];
      if (ss != null) {
        SetSoftLabel(AppData.softLabels_[ss[0]], AppData.softLabels_[ss[1]], null, null);
      }
      state_ = state;
    }

    public override bool Resume() {
      base.Resume();
      return true;
    }

    public override int GetTouchValue(int type, int index) {
      // Only the upper 16 bits select the case, so 0x20001 is handled as 0x20000.
      type = (int)(type & 0xffff0000);
      switch (type) {
      case 0x30000:
        return selMenu_;
      case 0x20000:
        return selectSaveType_;
      case 0x210000:
        return -1; // 去广告 only acts
      }
      return base.GetTouchValue(type, index);
    }

    public override void SetTouchValue(int type, int value) {
      type = (int)(type & 0xffff0000);
      switch (type) {
      case 0x30000:
        selMenu_ = value;
        break;
      case 0x20000:
        selectSaveType_ = value;
        break;
      case 0x210000:
        //wb
        GameDefines.GoodsId = "offline_ad_off_case0";
        GameDefines.ISGONEXT = 1;

        CYReceiver.PayFailed = false;
        AppData.b_isClickToPurchase = true;

        UnityEngine.Debug.LogWarning("即将拉起游戏登录模块");

        if (GameDefines.sdkHasTellUseMScript && !GameDefines.USERLOGINISFINISH) {
          TalkingDataGA.Login();
          UnityEngine.Debug.LogWarning("拉起游戏登录模块完成");
        }
        else if (!ThirdPartyPlatform.useSDKLogin && !GameDefines.USERLOGINISFINISH) {
          Debug.LogWarning("WB-----4444444444444444444");
          ThirdPartyPlatform.AtlanticLogin();
          UnityEngine.Debug.LogWarning("即将开始执行和JAVA服务器的通讯---WB");
        }

        break;
      default:
        base.SetTouchValue(type, value);
        break;
      }
    }

    public override int GetHashCode() {
      return base.GetHashCode();
    }

    public void DrawNewWindow(int window_w, int window_h, Graphics g, int x, int box_y, int w, int h,
                              string title) {
      DrawNewWindow(window_w, window_h, g, x, box_y, w, h, title, true);
    }

    public void DrawNewWindow(int window_w, int window_h, Graphics g, int x, int box_y, int w, int h,
                              string title, bool closeEnable) {
      int yy = 0;
      {
        yy = 0;
        // Stores the centering offset plus 28 in the static boxOffY_. The box itself is offset by
        // 28 plus the static boxOffY_ALL_, and the origin set to (0, 12) remains in effect
        // afterwards.
        boxOffY_ = (view_.GetGameHeight() - 240) / 2 + 28;
        g.SetOrigin(0, 12);
        apdat_.DrawWindow(g, window_w, window_h, yy, title, closeEnable);
      }
      apdat_.DrawBox(g, x, box_y + 28 + boxOffY_ALL_, x + w, box_y + h + 28 + boxOffY_ALL_);
      g.ClearClip();
    }

    public override bool OnTouchEvent(TouchEvent e) {
      // Returns false only when the language button reports false for the event; every other event
      // returns true.
      if (!LanguageForm.OnTouchEvent(e)) {
        return false;
      }

      return true;
    }

    public void SendSaveData() {
    }

    /// <summary>
    /// Drives the purchase as a step machine on GameDefines.ISGONEXT: 1 offers the price, 2 sends
    /// the order, 3 waits for the order id, 4 waits for payment and confirmation, and 5 removes
    /// ads. A cancel returns to 0 and clears b_isClickToPurchase. Each call runs at most one step.
    /// </summary>
    public bool PayForRemoveAD() {
      if (GameDefines.ISGONEXT == 1) {
        if (GameDefines.USERLOGINISFINISH) {
          Debug.LogWarning("此时的价格是：" + MonkeyGameLog.OfflineGamePrice + "----WB");

          // The offer waits until the login has finished. A price of "0.00" or an earlier
          // successful removal shows no dialog, and the step stays at 1.
          if (!"0.00".Equals(MonkeyGameLog.OfflineGamePrice) && !GameDefines.PaySuccess_removeAD) {
            Debug.LogWarning("从服务器返回的价格是：" + MonkeyGameLog.OfflineGamePrice + "----WB");

            //开始弹框
            Dialog dialog = new Dialog(3, "付费去广告");
            dialog.SetText("只需" + MonkeyGameLog.OfflineGamePrice + "元 ,即可去除广告，畅玩狗狗乐园！");
            dialog.SetButtons(new string[] { "前往购买", "取消" });

            // The button result is compared with 4 to go ahead, and with 8 or 2 to cancel; any
            // other value keeps step 1, so the offer appears again on a later call.
            int flag = dialog.Show();

            //开始判定按钮
            if (flag == 4) {
              Debug.LogWarning("点击了是按钮");
              //进入准备支付的状态
              GameDefines.ISGONEXT = 2;
              return true;
            }

            if (flag == 8 || flag == 2) {
              Debug.LogWarning("点击了否或者取消按钮");
              GameDefines.ISGONEXT = 0;
              AppData.b_isClickToPurchase = false;
              return false;
            }
          }
        }
        return true;

      }

      if (GameDefines.ISGONEXT == 2) {
        //向服务器发送订单请求
        NetSender.Instance.RequestPayAddOrder(GameDefines.GoodsId, ThirdPartyPlatform.PayChannelID, ThirdPartyPlatform.ChannelId);
        Debug.LogWarning("向服务器发送了订单信息的包----WB");
        GameDefines.ISGONEXT = 3;
       
        return true;

      }
      if (GameDefines.ISGONEXT == 3) {
        // When the order has finished, its id is written into AppData.BuyGameorderID for the
        // payment check in step 4.
        if (Singleton<Globals>.Instance.MCYReceiver.IfGetOrderFinish(GameDefines.GoodsId, out AppData.BuyGameorderID)) {
          GameDefines.ISGONEXT = 4;
           Debug.LogWarning("GameDefines.ISGONEXT = " + GameDefines.ISGONEXT);
        }
        else if (CYReceiver.PayFailed) {
          Debug.LogWarning("购买失败----WB");
          CYReceiver.PayFailed = false;
          // A failed order offers a retry. Buying again resends the order but stays at step 3 to
          // wait for it.
          Dialog dialog = new Dialog(3, "购买失败");
          dialog.SetText("购买失败，请重新购买");
          dialog.SetButtons(new string[] { "购买", "取消" });

          int flag = dialog.Show();

          //开始判定按钮
          if (flag == 4) {
            Debug.LogWarning("点击了是按钮");
            NetSender.Instance.RequestPayAddOrder(GameDefines.GoodsId, ThirdPartyPlatform.PayChannelID, ThirdPartyPlatform.ChannelId);
            Debug.LogWarning("再次向服务器发送了订单信息的包----WB");
            return true;
          }

          if (flag == 8 || flag == 2) {
            GameDefines.ISGONEXT = 0;
            AppData.b_isClickToPurchase = false;
            return false;
          }
        }
        return true;
      }

      if (GameDefines.ISGONEXT == 4) {
        // While the payment check passes, a purchase query is sent each frame, but the step stays
        // at 4.
        if (Singleton<Globals>.Instance.MCYReceiver.IfPayOrderFinish(AppData.BuyGameorderID)) {
          Debug.LogWarning("IfPayOrderFinish包验证的结果是：" + Singleton<Globals>.Instance.MCYReceiver.IfPayOrderFinish(AppData.BuyGameorderID).ToString() + "----WB");
          NetSender.Instance.SendGetPayIsBuy();
          Debug.LogWarning("GameDefines.ISGONEXT = " + GameDefines.ISGONEXT + "----WB");
        }
        else if (CYReceiver.PayFailed) {
          // The query is resent once per set of GameDefines.SENDPACKAGAIN. An IsBuy of 0 returns
          // false until a result arrives, and 2 shows the retry dialog.
          if(GameDefines.SENDPACKAGAIN == true)
          {
             NetSender.Instance.SendGetPayIsBuy();
                    GameDefines.SENDPACKAGAIN = false;
          }         
          if(GameDefines.IsBuy == 0)
          {
            return false;
          }
          if(GameDefines.IsBuy == 2)
          {
            CYReceiver.PayFailed = false;
                    Debug.LogWarning("购买失败----WB");
                    Dialog dialog = new Dialog(3, "购买失败");
                    dialog.SetText("购买失败，请重新购买");
                    dialog.SetButtons(new string[] { "购买", "取消" });
        
                    int flag = dialog.Show();
        
                    //开始判定按钮
                    if (flag == 4) {
                      Debug.LogWarning("点击了是按钮");
                      NetSender.Instance.RequestPayAddOrder(GameDefines.GoodsId, ThirdPartyPlatform.PayChannelID, ThirdPartyPlatform.ChannelId);
                      Debug.LogWarning("再次向服务器发送了订单信息的包----WB");
                      return true;
                    }
        
                    if (flag == 8 || flag == 2) {
                      GameDefines.ISGONEXT = 0;
                      AppData.b_isClickToPurchase = false;
                      return false;
                    }
                    // Reached only when the dialog returns some value other than 4, 8 or 2; IsBuy
                    // is reset, but PayFailed was already cleared above.
                    GameDefines.IsBuy = 0;
          }
        }
        return true;
      }

      if (GameDefines.ISGONEXT == 5) {
        Debug.LogWarning("GameDefines.ISGONEXT =" + GameDefines.ISGONEXT + "----WB");
        Debug.LogWarning("支付完成---WB");
        Debug.LogWarning("开始关闭广告---WB");
        // Removing the ads and persisting that happens before the step is reset, so a failing save
        // throws out of this method with the step still at 5.
        CloseAD_Success();
        Debug.LogWarning("关闭广告成功---WB");
        GameDefines.ISGONEXT = 0;
        AppData.b_isClickToPurchase = false;

        Dialog dialog5 = new Dialog(0, "去广告成功");
        dialog5.SetText("恭喜去广告成功！！");
        dialog5.Show();
        return true;
      }
      return true;
    }
    /// <summary>
    /// 关闭游戏的普通广告
    /// </summary>
    public void CloseAD_Success() {
      Debug.LogWarning("通知TalkingDataGA调取AndroidADClose()方法----WB");
      TalkingDataGA.AndroidADClose();
      Debug.LogWarning("TalkingDataGA调取AndroidADClose()方法完毕----WB");
      // Sets both in-memory flags, then writes the close-ad entry to the system save so the choice
      // is stored.
      AppData.m_IsPaySuccess_removeAD = 1;
      GameDefines.ADMOB_ENABLE = false;
      apdat_.sysSave_.ints[AppData.SYSSAVEI_CLOSEAD] = 1;
      apdat_.SaveSystem();
    }

  }
}
