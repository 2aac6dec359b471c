/*
 * Checks the per-glider state that Glider keeps from short F4 frames: per-profile counters and the
 * status that reset when a new profile number arrives, the limit on cabin pressure change, the
 * communication mode, and the single slot for a pending command. Frames carrying another glider's
 * number are ignored. Some state is cleared or changed by ticks run on the WPF dispatcher, so
 * those tests pump the dispatcher with PumpUntil until the expected value appears or five seconds
 * pass.
 */
using System;
using System.Reflection;
using System.Windows.Threading;
using Xunit;

namespace GarvaNia.Tests
{
    public class GliderTests
    {
        static void Receive(Glider glider, string frame, double maxPressureChange = 1.0)
        {
            // The second to fourth arguments are fixed for every test; only the allowed pressure
            // change varies.
            glider.RecvNewSF(frame, true, 100.0, 23.9, maxPressureChange);
        }

        [Fact]
        public void NewProfileResetsThePerProfileCounters()
        {
            var glider = new Glider(10);
            // A new glider starts with a wait of 660 seconds.
            Assert.Equal(660, glider.MinSafeStartGlidingTimeSeconds);
            // These three commands raise the per-profile counters before any frame arrives.
            glider.SendCommands(Glider.SendCommandsList.遥测短帧单帧);
            glider.SendCommands(Glider.SendCommandsList.切换为数据模式);
            glider.SendCommands(Glider.SendCommandsList.启动滑翔);
            // Profile 5 is new, so every per-profile counter and the wait go back to zero.
            Receive(glider, Frames.Short(5));
            Assert.Equal(5, glider.NewestPouMianHao);
            Assert.Equal(0, glider.TimesOfThisPouMianYaoCeSF);
            Assert.Equal(0, glider.TimesOfThisPouMianSwitchToDTU);
            Assert.Equal(0, glider.TimesOfThisPouMianStartGliding);
            Assert.Equal(0, glider.MinSafeStartGlidingTimeSeconds);

            glider.SendCommands(Glider.SendCommandsList.遥测短帧单帧);
            // A second frame of the same profile resets nothing, so the count of one survives.
            Receive(glider, Frames.Short(5));
            Assert.Equal(1, glider.TimesOfThisPouMianYaoCeSF);
        }

        [Fact]
        public void ProfileStatusGoesGoodThenWarningAndStaysWarning()
        {
            var glider = new Glider(10);
            Assert.Equal(Glider.SfSheBeiZhuangTaiLieBiao.Unknown, glider.SfNewestPouMianSheBeiZhuangTai);
            Receive(glider, Frames.Short(3));
            Assert.Equal(Glider.SfSheBeiZhuangTaiLieBiao.Good, glider.SfNewestPouMianSheBeiZhuangTai);
            // Changing byte 12 from 8C to 8B turns the status to Warning.
            Receive(glider, Frames.Short(3, b => b[12] = 0x8B));
            Assert.Equal(Glider.SfSheBeiZhuangTaiLieBiao.Warning, glider.SfNewestPouMianSheBeiZhuangTai);
            // A healthy frame later in the same profile does not clear the warning.
            Receive(glider, Frames.Short(3));
            Assert.Equal(Glider.SfSheBeiZhuangTaiLieBiao.Warning, glider.SfNewestPouMianSheBeiZhuangTai);
            // Only a new profile brings Good back. PouMianSFList holds one entry per profile, 3
            // and 4, although four frames were received.
            Receive(glider, Frames.Short(4));
            Assert.Equal(Glider.SfSheBeiZhuangTaiLieBiao.Good, glider.SfNewestPouMianSheBeiZhuangTai);
            Assert.Equal(2, glider.PouMianSFList.Count);
        }

        [Fact]
        public void CabinPressureMayChangeUpToTheLimit()
        {
            var glider = new Glider(10);
            Receive(glider, Frames.Short(1));
            // Byte 31 moves two raw units, from C8 to CA. With a limit of 1.0 that passes; the
            // same two-unit step back fails against 0.5.
            Receive(glider, Frames.Short(2, b => b[31] = 0xCA), 1.0);
            Assert.Equal(Glider.SfSheBeiZhuangTaiLieBiao.Good, glider.SfNewestPouMianSheBeiZhuangTai);
            Receive(glider, Frames.Short(3, b => b[31] = 0xC8), 0.5);
            Assert.Equal(Glider.SfSheBeiZhuangTaiLieBiao.Warning, glider.SfNewestPouMianSheBeiZhuangTai);

            // A frame of another glider between two of this glider's is not compared with them.
            var shared = new Glider(10);
            Receive(shared, Frames.Short(1));
            // Glider 0x0B's frame with a much larger byte 31 is skipped. This glider's next frame
            // is compared with its own previous frame, which had the same pressure.
            Receive(shared, Frames.Short(1, b => b[31] = 0xF0, glider: 0x0B), 0.5);
            Receive(shared, Frames.Short(1), 0.5);
            Assert.Equal(Glider.SfSheBeiZhuangTaiLieBiao.Good, shared.SfNewestPouMianSheBeiZhuangTai);
        }

        [Fact]
        public void NetOnlyModeTakesAShortFrameAsDtu()
        {
            // In NET_only mode a short frame sets the mode to DTU; with the default model it stays
            // Unknown.
            var glider = new Glider(10) { RemoteControlModel = Glider.RemoteControlModelList.NET_only };
            Receive(glider, Frames.Short(1));
            Assert.Equal(Glider.TongXunMoShiLieBiao.DTU, glider.TianTongTongXunMoShi);

            var other = new Glider(10);
            Receive(other, Frames.Short(1));
            Assert.Equal(Glider.TongXunMoShiLieBiao.Unknown, other.TianTongTongXunMoShi);
        }

        [Fact]
        public void FrameOfAnotherGliderLeavesTheStatusAlone()
        {
            var glider = new Glider(10) { RemoteControlModel = Glider.RemoteControlModelList.NET_only };
            // Another glider's frame with a new profile number changes none of the state; not even
            // the decoded frame is kept.
            Receive(glider, Frames.Short(6, glider: 0x0B));
            Assert.Equal(Glider.SfSheBeiZhuangTaiLieBiao.Unknown, glider.SfNewestPouMianSheBeiZhuangTai);
            Assert.Equal(Glider.TongXunMoShiLieBiao.Unknown, glider.TianTongTongXunMoShi);
            Assert.Equal(0, glider.NewestPouMianHao);
            Assert.Empty(glider.PouMianSFList);
            Assert.Null(glider.ThisSfTrans);
        }

        [Fact]
        public void SendCommandsFillsTheOnePendingSlot()
        {
            var glider = new Glider(10);
            // Start gliding fills the slot, counts one, sets a 900-second wait and clears
            // StartGlidingTimeSafeControl.
            glider.SendCommands(Glider.SendCommandsList.启动滑翔);
            Assert.Equal(Glider.SendCommandsList.启动滑翔, glider.CommandsNeedToSend);
            Assert.Equal(1, glider.TimesOfThisPouMianStartGliding);
            Assert.Equal(900, glider.MinSafeStartGlidingTimeSeconds);
            Assert.False(glider.StartGlidingTimeSafeControl);

            // Every request is counted, but the slot holds only the latest command, so a later
            // command replaces an earlier one.
            glider.SendCommands(Glider.SendCommandsList.切换为数据模式);
            glider.SendCommands(Glider.SendCommandsList.切换为数据模式);
            Assert.Equal(Glider.SendCommandsList.切换为数据模式, glider.CommandsNeedToSend);
            Assert.Equal(2, glider.TimesOfThisPouMianSwitchToDTU);
            glider.SendCommands(Glider.SendCommandsList.遥测长帧单帧);
            Assert.Equal(Glider.SendCommandsList.遥测长帧单帧, glider.CommandsNeedToSend);

            // Finishing the send empties the slot, and asking to send 无 leaves it empty.
            glider.FinishedCommandsSend();
            Assert.Equal(Glider.SendCommandsList.无, glider.CommandsNeedToSend);
            glider.SendCommands(Glider.SendCommandsList.无);
            Assert.Equal(Glider.SendCommandsList.无, glider.CommandsNeedToSend);
        }

        /// <summary>Runs the dispatcher, as a WPF UI thread would, until done holds or 5 s pass.</summary>
        internal static bool PumpUntil(Func<bool> done)
        {
            // PushFrame runs a nested dispatcher loop on the test thread, so the glider's timers
            // fire here as they would on a WPF UI thread. A 50 ms poll ends the loop once done
            // holds or the five-second deadline passes. Returning done() makes a timeout come back
            // as false.
            var frame = new DispatcherFrame();
            DateTime end = DateTime.Now.AddSeconds(5);
            var poll = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(50) };
            poll.Tick += (s, e) =>
            {
                if (done() || DateTime.Now > end)
                {
                    poll.Stop();
                    frame.Continue = false;
                }
            };
            poll.Start();
            Dispatcher.PushFrame(frame);
            return done();
        }

        [Fact]
        public void TickClearsOrLengthensTheStartGlidingWait()
        {
            var glider = new Glider(10);
            glider.SendCommands(Glider.SendCommandsList.启动滑翔);
            // A tick clears SendFailed and drops the wait to zero.
            glider.SendFailed = true;
            Assert.True(PumpUntil(() => !glider.SendFailed));
            Assert.Equal(0, glider.MinSafeStartGlidingTimeSeconds);

            // A tick clears this flag and sets the wait to 1320 seconds.
            glider.RecvStartGlidingSuccessJustNow = true;
            Assert.True(PumpUntil(() => !glider.RecvStartGlidingSuccessJustNow));
            Assert.Equal(1320, glider.MinSafeStartGlidingTimeSeconds);

            // The frame of new profile 8 resets the wait to zero, so start gliding sets it to 900
            // again, and the two frames after it are counted.
            Receive(glider, Frames.Short(8));
            glider.SendCommands(Glider.SendCommandsList.启动滑翔);
            Receive(glider, Frames.Short(8));
            Receive(glider, Frames.Short(8));
            Assert.Equal(2, glider.SfcountsFromQiDongHuaXiangHou);
            Assert.Equal(900, glider.MinSafeStartGlidingTimeSeconds);
            // A later tick clears the frame count and the wait along with it.
            Assert.True(PumpUntil(() => glider.SfcountsFromQiDongHuaXiangHou == 0));
            Assert.Equal(0, glider.MinSafeStartGlidingTimeSeconds);
        }
    }

    /// <summary>
    /// Shares the collection with the XML tests, since it moves the current directory.
    /// </summary>
    [Collection("CurrentDirectory")]
    public class GliderAlarmTests
    {
        [Fact]
        public void EmergencyLoopsTheAlarmSoundUntilItIsCleared()
        {
            // The sound is found beside the assembly, whatever the current directory.
            string before = Environment.CurrentDirectory;
            Environment.CurrentDirectory = System.IO.Path.GetTempPath();
            var glider = new Glider(10);
            // The playing state lives in a private field, so it is read through reflection.
            FieldInfo playing = typeof(Glider).GetField("EmergencySoundAlertStatus", BindingFlags.NonPublic | BindingFlags.Instance);
            glider.Emergency = true;
            Assert.True(GliderTests.PumpUntil(() => (bool)playing.GetValue(glider)));
            glider.Emergency = false;
            Assert.True(GliderTests.PumpUntil(() => !(bool)playing.GetValue(glider)));
            // With the emergency cleared, the tick still handles SendFailed.
            glider.SendFailed = true;
            Assert.True(GliderTests.PumpUntil(() => !glider.SendFailed));
            Environment.CurrentDirectory = before;
        }
    }
}
