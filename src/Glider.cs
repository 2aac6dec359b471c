/*
 * Tracks the state of one numbered glider from the short frames it receives and the commands
 * queued for it, and limits how often commands repeat. RecvNewSF parses a frame with Translator
 * and keeps this glider's last two frames. It also folds each frame's check result into a
 * per-PouMian entry in PouMianSFList. SendCommands records one pending command with its time and
 * counters until FinishedCommandsSend clears it. A one-second DispatcherTimer expires the
 * communication mode, adjusts MinSafeStartGlidingTimeSeconds from flags set by callers, and starts
 * or stops a looping alarm sound.
 */
using System;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using System.Windows.Threading;

using System.Media;

namespace GarvaNia
{
    public class Glider
    {
        //******************************************fields*************************************
        public int GliderNumber { get; private set; }

        public bool AutoDrivingFlag { get; set; }

        public TongXunMoShiLieBiao TianTongTongXunMoShi { get; set; }

        public DateTime LastTimeTianTongTongXunMoShiUpdate { get; private set; }

        public SfSheBeiZhuangTaiLieBiao SfNewestPouMianSheBeiZhuangTai { get; private set; }

        public NETzhuangTaiLieBiao NETzhuangTai { get; set; }

        public NETzhuangTaiLieBiao LastTimeNETzhuangTai { get; set; }

        public String LastShortFrameOfADing { get; set; }

        public DateTime LastTimeOfRecvSF { get; private set; }


        public DateTime LastTimeOfSendCommands { get; set; }

        public DateTime LastTimeOfSendStartGliding { get; set; }

        public DateTime LastTimeOfSendSwitchToDTU { get; set; }

        public DateTime LastTimeOfSendSwitchToSMS { get; set; }

        public DateTime LastTimeOfSendYaoCeSF { get; set; }

        public DateTime LastTimeOfSendYaoCeLF { get; set; }

        public DateTime LastTimeOfFromOfflineToOnLine { get; set; }

        public int NewestPouMianHao { get; set; }
        public RemoteControlModelList RemoteControlModel { get; set; }

        /// <summary>
        /// Per-PouMian counters: SendCommands increments them, and RecvNewSF zeroes them when a
        /// frame carries a new PouMian number.
        /// </summary>
        public int TimesOfThisPouMianSwitchToDTU { get; private set; }

        public int TimesOfThisPouMianStartGliding { get; private set; }

        public int TimesOfThisPouMianYaoCeSF { get; private set; }

        public int LastSfPouMianHao { get; private set; }

        public Translator LastSfTrans { get; set; }
        public Translator ThisSfTrans { get; set; }

        /// <summary>
        /// Set to 660 at construction and 900 after 启动滑翔 is sent. The tick sets it to 1320 after
        /// RecvStartGlidingSuccessJustNow. It drops to 0 on a new PouMian, after two frames on the
        /// same one, or after SendFailed.
        /// </summary>
        public int MinSafeStartGlidingTimeSeconds { get; private set; }


        /// <summary>
        /// Starts as 无, the enum default, since the constructor never sets it; each SendCommands
        /// call replaces the pending value rather than queuing another.
        /// </summary>
        public SendCommandsList CommandsNeedToSend { get; private set; }

        public bool StartGlidingTimeSafeControl { get; set; }

        public bool RecvStartGlidingSuccessJustNow { get; set; }

        public int SfQiDongHuaXiangQianPouMian { get; private set; }

        /// <summary>
        /// Counts this glider's frames received on SfQiDongHuaXiangQianPouMian after 启动滑翔 was sent;
        /// the tick clears it once it reaches 2.
        /// </summary>
        public int SfcountsFromQiDongHuaXiangHou { get; private set; }

        public bool Emergency { get; set; }

        public bool SendFailed { get; set; }

        /// <summary>
        /// One entry per PouMian number, appended in arrival order; the code here never removes
        /// entries, and NoWarning only ever goes from true to false.
        /// </summary>
        public List<ShortFrame> PouMianSFList = new List<ShortFrame>();

        //******************************************方法***************************************


        public enum SfSheBeiZhuangTaiLieBiao
        {
            Unknown = 0,
            Good = 1,
            Warning = 2,
        }


        public enum SendCommandsList
        {
            /// <summary>
            /// 无 means nothing is pending; FinishedCommandsSend sets it.
            /// </summary>
            无 = 0,
            遥测短帧单帧 = 1,
            遥测长帧单帧 = 2,
            切换为短信模式 = 3,
            切换为数据模式 = 4,
            启动滑翔 = 5,

        }


        public enum NETzhuangTaiLieBiao
        {
            在线 = 0,
            下线 = 1,
            游离 = 2,

        }

        public enum RemoteControlModelList
        {
            Unknown = 0,
            NET_only = 1,
            SMS_DTU = 2,
            NET_SMS_DTU = 3,
            Other = 4
        }

        public enum TongXunMoShiLieBiao
        {
            Unknown = 0,
            SMS = 1,
            DTU = 2

        }

        /// <summary>
        /// DispatcherTimer raises Tick on the dispatcher of the thread that creates it, so a Glider
        /// must be built on a thread whose dispatcher runs.
        /// </summary>
        DispatcherTimer SelfTimer = new DispatcherTimer();

        public Glider(int GliderNum)
        {
            GliderNumber = GliderNum;

            // Starting every send timestamp at construction makes BreakTimeOf_Seconds on them
            // count from object creation.
            LastTimeOfSendCommands = DateTime.Now;
            LastTimeOfSendSwitchToDTU = DateTime.Now;
            LastTimeOfSendStartGliding = DateTime.Now;
            LastTimeOfSendYaoCeSF = DateTime.Now;
            LastTimeOfSendYaoCeLF = DateTime.Now;
            LastTimeOfSendSwitchToSMS = DateTime.Now;
            LastTimeOfFromOfflineToOnLine = DateTime.Now;

            TianTongTongXunMoShi = TongXunMoShiLieBiao.Unknown;
            SfNewestPouMianSheBeiZhuangTai = SfSheBeiZhuangTaiLieBiao.Unknown;


            RemoteControlModel = RemoteControlModelList.Unknown;




            TimesOfThisPouMianSwitchToDTU = 0;
            TimesOfThisPouMianStartGliding = 0;
            // Lasts until a frame with a new PouMian number or a send changes it.
            MinSafeStartGlidingTimeSeconds = 11 * 60;

            TimesOfThisPouMianYaoCeSF = 0;


            SfQiDongHuaXiangQianPouMian = -1;
            LastSfPouMianHao = 0;

            SfcountsFromQiDongHuaXiangHou = 0;
            NewestPouMianHao = 0;

            StartGlidingTimeSafeControl = true;

            LastSfTrans = null;
            ThisSfTrans = null;

            SendFailed = false;

            InitSelfTimer();
            StartSelfTimer();

        }


        public void RecvNewSF(String SF, bool CheckQianHangMoShi, double MaxMuBiaoShenDu, double MinSfDianYa, double MaxCangYaBianHua)
        {
            // Saved before parsing so the PouMian comparison below sees the previous value; for
            // frames of other gliders the two values stay equal.
            LastSfPouMianHao = NewestPouMianHao;

            // Gnumber is read as hex, e.g. "1A" gives 26. Non-hex text throws here, before any
            // frame is shifted.
            Translator newSfTrans = new Translator(SF);
            int t = Convert.ToInt32(newSfTrans.Gnumber, 16); //16进制到10进制的转换.

            // Only this glider's frames are shifted in, so the pressure check below compares two
            // of its own frames.
            if (t.Equals(GliderNumber))
            {
                if (ThisSfTrans != null)
                {
                    LastSfTrans = ThisSfTrans;
                }
                ThisSfTrans = newSfTrans;
            }

            // Defaults to true, so the check passes until two frames of this glider are stored.
            // Example: stored SFcangneiyali 100.5 and 100.2 with MaxCangYaBianHua 0.5 give 0.3 <=
            // 0.5, true; 101.0 and 100.2 give false.
            Boolean cangneiyaliChange = true;

            if (LastSfTrans != null && ThisSfTrans != null)
            {
                cangneiyaliChange = (Math.Abs(LastSfTrans.SFcangneiyali - ThisSfTrans.SFcangneiyali) <= MaxCangYaBianHua);
            }


            if (t.Equals(GliderNumber))
            {
                // Only in NET_only mode does a frame set the mode to DTU and restart the 660 s
                // expiry checked by the tick.
                if (RemoteControlModel == RemoteControlModelList.NET_only)
                {
                    TianTongTongXunMoShi = TongXunMoShiLieBiao.DTU;

                    LastTimeTianTongTongXunMoShiUpdate = DateTime.Now;
                }

                LastTimeOfRecvSF = DateTime.Now;
                NewestPouMianHao = ThisSfTrans.SFgongzuopoumian;

                // Example: the first frame after construction with PouMian 3 differs from the
                // stored 0, so the counters and MinSafeStartGlidingTimeSeconds go to 0 and
                // SfQiDongHuaXiangQianPouMian becomes 3.
                if (LastSfPouMianHao != NewestPouMianHao)
                {
                    TimesOfThisPouMianSwitchToDTU = 0;
                    TimesOfThisPouMianYaoCeSF = 0;
                    TimesOfThisPouMianStartGliding = 0;
                    MinSafeStartGlidingTimeSeconds = 0;
                    SfQiDongHuaXiangQianPouMian = NewestPouMianHao;
                }

                // FindIndex returns -1 when no entry for this PouMian exists yet.
                int pouMianSfListIndex = PouMianSFList.FindIndex(s => s.PouMian.Equals(ThisSfTrans.SFgongzuopoumian));


                if (pouMianSfListIndex != -1)
                {
                    // ANDs the stored flag with this frame's result, so one failing frame keeps
                    // this PouMian at Warning for every later frame on it.
                    PouMianSFList[pouMianSfListIndex].NoWarning = PouMianSFList[pouMianSfListIndex].NoWarning && ThisSfTrans.GetGliderStatusFromSf(CheckQianHangMoShi, MaxMuBiaoShenDu, MinSfDianYa) && cangneiyaliChange;

                    SfNewestPouMianSheBeiZhuangTai = PouMianSFList[pouMianSfListIndex].NoWarning ? SfSheBeiZhuangTaiLieBiao.Good : SfSheBeiZhuangTaiLieBiao.Warning;
                }
                else
                {
                    // The first frame on a PouMian sets both the flag and the status from its own
                    // result alone.
                    PouMianSFList.Add(new ShortFrame() { PouMian = ThisSfTrans.SFgongzuopoumian, NoWarning = (ThisSfTrans.GetGliderStatusFromSf(CheckQianHangMoShi, MaxMuBiaoShenDu, MinSfDianYa) && cangneiyaliChange) });

                    SfNewestPouMianSheBeiZhuangTai = ThisSfTrans.GetGliderStatusFromSf(CheckQianHangMoShi, MaxMuBiaoShenDu, MinSfDianYa) && cangneiyaliChange ? SfSheBeiZhuangTaiLieBiao.Good : SfSheBeiZhuangTaiLieBiao.Warning;
                }


                // TimesOfThisPouMianStartGliding is zeroed on a PouMian change, so only frames
                // still on the PouMian where 启动滑翔 was sent are counted. Example: sent on PouMian
                // 5, two more frames on 5 bring the count to 2, and the next tick sets
                // MinSafeStartGlidingTimeSeconds to 0.
                if (TimesOfThisPouMianStartGliding > 0 && SfQiDongHuaXiangQianPouMian == NewestPouMianHao)
                {
                    SfcountsFromQiDongHuaXiangHou++;
                }

            }
        }

        /// <summary>
        /// Records the command as pending, with its send time and counters; callers read it through
        /// CommandsNeedToSend and clear it with FinishedCommandsSend. A value outside the five
        /// commands only updates LastTimeOfSendCommands.
        /// </summary>
        public void SendCommands(SendCommandsList c)
        {
            LastTimeOfSendCommands = DateTime.Now;

            switch (c)
            {
                case SendCommandsList.启动滑翔:
                    CommandsNeedToSend = SendCommandsList.启动滑翔;
                    LastTimeOfSendStartGliding = DateTime.Now;
                    TimesOfThisPouMianStartGliding++;


                    StartGlidingTimeSafeControl = false;

                    // The post-start frame count restarts from zero on the current PouMian number.
                    MinSafeStartGlidingTimeSeconds = 15 * 60;

                    SfcountsFromQiDongHuaXiangHou = 0;
                    SfQiDongHuaXiangQianPouMian = NewestPouMianHao;
                    break;
                case SendCommandsList.切换为短信模式:
                    CommandsNeedToSend = SendCommandsList.切换为短信模式;
                    LastTimeOfSendSwitchToSMS = DateTime.Now;
                    break;
                case SendCommandsList.切换为数据模式:
                    CommandsNeedToSend = SendCommandsList.切换为数据模式;
                    LastTimeOfSendSwitchToDTU = DateTime.Now;
                    TimesOfThisPouMianSwitchToDTU++;
                    break;
                case SendCommandsList.遥测短帧单帧:
                    CommandsNeedToSend = SendCommandsList.遥测短帧单帧;
                    LastTimeOfSendYaoCeSF = DateTime.Now;
                    TimesOfThisPouMianYaoCeSF++;
                    break;
                case SendCommandsList.遥测长帧单帧:
                    CommandsNeedToSend = SendCommandsList.遥测长帧单帧;
                    LastTimeOfSendYaoCeLF = DateTime.Now;
                    break;
                default:
                    break;
            }

        }

        public void FinishedCommandsSend()
        {
            CommandsNeedToSend = SendCommandsList.无;
        }

        /// <summary>
        /// Whole seconds since LastTime, truncated toward zero: 90.7 s gives 90, and a LastTime in
        /// the future gives a negative value.
        /// </summary>
        public int BreakTimeOf_Seconds(DateTime LastTime)
        {
            return (int)(DateTime.Now - LastTime).TotalSeconds;
        }


        ////主要的内部方法:
        ///       
        private void InitSelfTimer()
        {
            //初始化自身计时器:每1s触发1次Tick事件

            try
            {
                // Created disabled; the constructor enables it through StartSelfTimer right after.
                SelfTimer.Interval = new TimeSpan(0, 0, 0, 0, 1000);
                //指派一个1秒的间隔.  
                SelfTimer.IsEnabled = false;
                //不启动计数器  
                SelfTimer.Tick += new EventHandler(SelfTimer_Tick);//指派事件处理者.  
            }
            catch (Exception crap)
            {
                throw crap;
            }
        }

        private void StopSelfTimer()
        {
            try
            {
                SelfTimer.IsEnabled = false;
                SelfTimer.Stop();
            }
            catch (Exception crap)
            {
                throw crap;
            }
        }

        private void StartSelfTimer()
        {
            try
            {
                SelfTimer.IsEnabled = true;
                SelfTimer.Start();
            }
            catch (Exception crap)
            {
                throw crap;
            }
        }

        private void SelfTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Stopping here and restarting at the end times the next tick from the end of this
                // handler. An exception thrown in between leaves the timer stopped.
                StopSelfTimer();

                // LastTimeTianTongTongXunMoShiUpdate stays DateTime.MinValue until the first
                // update, so the mode reads Unknown until a NET_only frame arrives. After that it
                // expires 660 s after the last update. The seconds are compared as a double, as
                // those since DateTime.MinValue do not fit in an int.
                if ((DateTime.Now - LastTimeTianTongTongXunMoShiUpdate).TotalSeconds > 11 * 60)
                {
                    TianTongTongXunMoShi = TongXunMoShiLieBiao.Unknown;
                }

                // Order matters: if a start success and the second post-start frame fall in the
                // same second, the later check wins and the value ends at 0, not 1320.
                if (RecvStartGlidingSuccessJustNow == true)
                {
                    MinSafeStartGlidingTimeSeconds = 22 * 60;
                    RecvStartGlidingSuccessJustNow = false;
                }

                if (SfcountsFromQiDongHuaXiangHou >= 2)
                {
                    MinSafeStartGlidingTimeSeconds = 0;
                    SfcountsFromQiDongHuaXiangHou = 0;
                }


                //************************************報警聲音，告警硬件异常*******************
                if (Emergency == true)
                {

                    // EmergencySoundAlertStatus makes the loop start once when Emergency turns
                    // true and stop once when it turns false, rather than on every tick.
                    if (EmergencySoundAlertStatus == false)
                    {
                        // The path is taken from the executable's folder, not from the
                        // process's current directory.
                        EmergencyPlayer.SoundLocation = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "media\\MSG.WAV");
                        EmergencyPlayer.Load();
                        EmergencyPlayer.PlayLooping();
                        EmergencySoundAlertStatus = true;
                    }

                }
                else
                {
                    if (EmergencySoundAlertStatus == true)
                    {
                        EmergencyPlayer.Stop();
                        EmergencySoundAlertStatus = false;
                    }
                }
                //************************************報警聲音，告警硬件异常*******************



                //*************发送失败后，重置启动时间控制参数***20201127NEW************************
                if (SendFailed == true)
                {
                    // Checked last, so a send failure clears the value to 0 even if 1320 was set
                    // earlier in this tick.
                    MinSafeStartGlidingTimeSeconds = 0;
                    SendFailed = false;
                }


                //*************发送失败后，重置启动时间控制参数***20201127NEW************************





                StartSelfTimer();
            }
            catch (Exception crap)
            {
                throw crap;
            }
        }

        /// <summary>
        /// One player serves every tick; the sound file is loaded only when an alarm starts.
        /// </summary>
        SoundPlayer EmergencyPlayer = new SoundPlayer();

        Boolean EmergencySoundAlertStatus = false; //保存当前播放器自定义告警声音的状态;

    }



}
