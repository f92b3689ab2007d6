using Assets.MonkeyScript;
using data;
using java.lang;
using bririlin.common.cfg;
using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.unity.io;
using form;
using Assets.Scripts.data;
using java.io;
using bririlin.unity.form;

namespace main
{

    public class Main : IApplication
    {
        // 设置，BGM，SE
        public static SoundBase jingle_ = null;
        public static int jingleWait_ = 0;

        //ビリング管理
        public static system.billing.ui.BillingManager bm;
        public static bool QRCode = false;


        /// <summary>
        /// Main
        /// </summary>
        public Main()
        {
            Init(this);
        }

        public static Main GetInstance()
        {
            Main a = (Main)GetCurrentApp();
            return a;
        }

        protected override void OnCreate()
        {
            base.OnCreate();

            AppPlugin.Init(Language.Get(), Config.PRINT, Config.BASE64_PUBLIC_KEY);//java呼び出し

            Starter.CreateGlobalScript();

            StreamingData streamdata = StreamingData.GetInstance();
            StartCoroutine(streamdata.LoadBanWordData());

#if !UNITY_EDITOR
           
            StartCoroutine(MonkeyForBanhao.GetInstance().FirstTimeCopyStorage());
#endif

            //画布大小
            SetViewport(240, 280);

            AppData app_data = AppData.GetInstance();

            Canvas canvas = Canvas.GetInstance();

            //背景设置成黑色
            canvas.SetBackground(Graphics.GetColorOfRGB(0, 0, 0));

            FormManager fm = FormManager.GetInstance();

            canvas.SetDisplayCurrent(this);  //display!!

            fm.ChangeCurrentForm(app_data.frmBoot_, false); //current 

            JarInflater inf = null;

            try
            {

                string[] ls = null;
                string[][] tab = null;

                inf = new JarInflater(RecordStore.ReadRecord(1, 14));

                ls = StringUtil.LoadStringArray(inf, "softkey.txt");
                if (ls != null)
                {
                    tab = new string[ls.Length][];
                    for (int i = 0; i < tab.Length; i++)
                    {
                        tab[i] = StringUtil.Split(ls[i], "\t", false, false, false);
                    }
                    Language.SetSoftLabelTable(tab);
                }

                ls = StringUtil.LoadStringArray(inf, "text.txt");
                if (ls != null)
                {
                    tab = new string[ls.Length][];
                    for (int i = 0; i < tab.Length; i++)
                    {
                        ls[i] = StringUtil.Replace(ls[i], "\\n", "\n");
                        tab[i] = StringUtil.Split(ls[i], "\t", false, false, false);
                    }
                    Language.SetTextTable(tab);
                }
            }
            catch (System.Exception ex)
            {
                if (Config.PRINT)
                {
                    Log.Info(ex);
                }
            }
            finally
            {
                if (inf != null)
                    inf.Close();
            }



        }

        /// <summary>
        /// OnUpdate
        /// </summary>
        protected override void OnUpdate()
        {

            AppData app_data = AppData.GetInstance();

            Canvas canvas = Canvas.GetInstance();

            FormManager fm = FormManager.GetInstance();

            GameDefines.GAME_ID = MyConfig.PID;

            try
            {
               

                GameDefines.GAME_ID = MyConfig.PID;

                //FPS    20
                fm.SetTargetFps(20);

                //Admob
                MyConfig.ADMOB_ENABLE = GameDefines.ADMOB_ENABLE;
                Config.ADMOB_ENABLE = GameDefines.ADMOB_ENABLE;

                //YEN_STR_LAN        

                if ("zh-CN".Equals(Language.GetLanguageCode()))
                {
                     AppData.YEN_STR_LAN = "币";
                }

                //1次购买
                if (ThirdPartyPlatform.IsBuyGameNextPlayer)
                {
                    ThirdPartyPlatform.IsBuyGameNextPlayer = false;
                    AppData.IsBuyGameNextPlayer = 132;
                }

                // Real Time Consume error
                if (CYReceiver.RealTimeError)
                {
                    // Show Dialog
                    Dialog dialog = new Dialog(0, "错误");
                    dialog.SetText("出现错误");
                    dialog.Show();

                    // remove forms
                    fm.RemoveAllForms();

                    Terminate();
                    CYReceiver.RealTimeError = false;
                }



                // execute
                fm.Execute();

                //游戏音乐
                if (jingle_ != null)
                {
                    if (jingle_.GetState() == 3 || jingle_.GetState() == 0)
                    {
                        if (jingleWait_-- <= 0)
                        {
                            SetJingle(null);
                        }
                    }
                }

                if (Config.FPS_UNLIMITED)
                {
                    fm.SetTargetFps(120);
                }

                if (Config.DEBUG_FAST)
                {
                    if (canvas.CheckKeyState(16))
                    {
                        fm.SetTargetFps(400);
                    }
                }

                if (Config.DEBUG_SLOW)
                {
                    if (canvas.CheckKeyState(1024))
                    {
                        fm.SetTargetFps(5);
                    }
                }

                if (SubForm.fps30Now_)
                {
                    fm.SetTargetFps(25);
                }
                else
                {
                    fm.SetTargetFps(20);
                }

                UnityEngine.QualitySettings.vSyncCount = 0;
                UnityEngine.Application.targetFrameRate = fm.GetTargetFps();


            }
            catch (NotPermitException npe)
            {
                // dialog
                Dialog d = new Dialog(0, "確認");
                d.SetText(Language.LT("起動できません。", string.Empty) + "<br>" + npe.DisplayMessage);
                d.Show();

                // remove forms
                fm.RemoveAllForms();

                if (fm.GetFormsNum() == 0)
                {
                    Terminate();
                }
            }
            catch (System.Exception me)
            {
                if (Config.PRINT)
                {
                    Log.Info(me);
                }

                bool spf = false;

                if (app_data.save_ == null)
                {

                    // dialog
                    Dialog d = new Dialog(0, "ｴﾗｰ");
                    d.SetText("エラーが発生しました。" + (!Config.DEBUG ? string.Empty : "\n" + me.ToString()));
                    d.Show();

                    // flag
                    if ((canvas.GetKeypadState() & 2048) != 0)
                    {
                        spf = true;
                    }
                }
                else
                {

                    // error log
                    string form_logs = string.Empty;
                    int q;
                    for (q = 0; q < fm.GetFormsNum(); q++)
                    {
                        form_logs += fm.GetForm(q) + "\n";
                    }
                    app_data.sysSave_.strs[10] += me.ToString() + ":" + form_logs;
                    if (StringEx.Length(app_data.sysSave_.strs[10]) > 1024)
                    {
                        app_data.sysSave_.strs[10] = StringEx.SubstringJ(app_data.sysSave_.strs[10], StringEx.Length(app_data.sysSave_.strs[10]) - 1024);
                    }

                    try
                    {
                        app_data.SaveSystem();
                    }
                    catch (System.Exception)
                    {
                    }


                    // dialog
                    Dialog dialog = new Dialog(0, "ｴﾗｰ");
                    dialog.SetText("エラーが発生しました。" + (!Config.DEBUG ? string.Empty : "\n" + me.ToString()));
                    dialog.Show();

                    // flag
                    if ((canvas.GetKeypadState() & 2048) != 0)
                    {
                        spf = true;
                    }
                }

                if (spf)
                {
                    // SpForm
                    fm.RemoveAllForms();
                    fm.Push(new SpForm(me));
                }
                else
                {
                    fm.RemoveAllForms();
                }


                if (fm.GetFormsNum() == 0)
                {

                       Terminate();
                    
                }

                //Admob
                MyConfig.ADMOB_ENABLE = GameDefines.ADMOBGOOLE_ENABLE;
                Config.ADMOB_ENABLE = GameDefines.ADMOBGOOLE_ENABLE;

                if (GameDefines.ADMOB_NEED_CLOSE_LIMIT)
                {
                    GameDefines.ADMOB_NEED_CLOSE_LIMIT = false;
#if UNITY_ANDROID && !UNITY_EDITOR
                    TalkingDataGA.AndroidADClose();
#endif
                }
                else if (MonkeyGameLog.PlayerPayDataValue.state == 99)
                {
                    bm.NetFlashPayMedal();
                }
                else if (MonkeyGameLog.PlayerPayDataValue.state == 2)
                {
                    bm.NetPayAD();
                }

            }
        }

        protected override void OnDraw()
        {
            try
            {
                if (!QRCode)
                {
                    FormManager fm = FormManager.GetInstance();
                    fm.OnDraw();
                }
            }
            catch (System.Exception ex)
            {
                Log.Info(ex);
            }
        }

        protected override void OnResume()
        {

        }

        protected override void OnSuspend()
        {
            AnalyticsTracker.DispatchPageView();
        }

        protected override void OnDestroy()
        {
            AppPlugin.Finish();
        }

        /// <summary>
        /// 设置音乐
        /// </summary>
        /// <param name="sound"></param>
        /// <param name="wait"></param>
        public static void SetJingle(SoundBase sound, int wait = 20)
        {
            AppData app_data = AppData.GetInstance();
            SoundPlayer sound_player = SoundPlayer.GetInstance();
            jingle_ = sound;
            jingleWait_ = wait;

            if (jingle_ == null)
            {
                sound_player.SetVolume(0, app_data.sysSave_.ints[3] * 51);
            }
            else
            {
                sound_player.SetVolume(0, 0);
            }

        }

        /// <summary>
        /// 获得音乐
        /// </summary>
        /// <returns></returns>
        public static SoundBase GetJingle()
        {
            return jingle_;
        }

        public override FormManagerBase GetFormManager()
        {
            return FormManager.GetInstance();
        }


    }

    public class RecordStoreResume : RecordStoreListener
    {
        public RecordStoreResume()
        {
        }
        public bool OnWriteRecordError(DataOutputStream dos, System.Exception err)
        {
            AppData app_data = AppData.GetInstance();

            JInteger i0c = new JInteger(0);
            object[][] rs = new object[][] { new object[] { i0c, app_data.resCom_, new int[] { 3 } }, new object[] { i0c, app_data.resGame_, new int[] { 8 } }, new object[] { i0c, app_data.resSelect_, new int[] { 9 } } };

            int used_num = 1;
            try
            {
                for (int i = 0; i < rs.Length; i++, used_num++)
                {
                    if (Config.PRINT)
                    {
                        Log.Info("書き込み失敗:step-" + i, null);
                    }

                    JInteger o = (JInteger)rs[i][0];
                    if (o == i0c)
                    {
                        if (rs[i][1] == null)
                        {
                            continue;
                        }

                        ResourceManager res = (ResourceManager)rs[i][1];
                        if (res == null)
                        {
                            continue;
                        }

                        res.Dispose(true);
                    }

                    try
                    {
                        dos.Flush();
                        break;
                    }
                    catch (System.Exception)
                    {
                        if (i == rs.Length - 1)
                        {
                            return false;
                        }
                    }
                }
            }
            finally
            {
                if (used_num > rs.Length)
                {
                    used_num = rs.Length;
                }

                for (int i = 0; i < used_num; i++)
                {
                    JInteger o = (JInteger)rs[i][0];
                    if (o == i0c)
                    {
                        ResourceManager res = (ResourceManager)rs[i][1];
                        int[] list = (int[])rs[i][2];
                        if (res == null)
                        {
                            continue;
                        }

                        for (int q = 0; q < list.Length; q++)
                        {
                            try
                            {
                                res.LoadStart(RecordStore.ReadRecord(1, list[q]), 3);
                            }
                            catch (System.Exception)
                            {
                            }
                        }
                    }
                }
            }
            return true;
        }
    }
}
