/*
 * Xunit tests that feed Translator hex frame text and check the properties it fills in. Each test
 * builds a frame with the Frames helpers and passes a callback that writes chosen bytes into the
 * frame by index, then reads the decoded values back. Long frames (flags F3 and F2), short frames
 * (reported as F4), protection frames (D8) and oil frames (D2) each fill their own group of
 * properties, while any other flag leaves only the header fields. The tests also pin down bit
 * senses, case-insensitive matching, fallback on short or malformed input and the limits of
 * GetGliderStatusFromSf.
 */
using System;
using Xunit;

namespace GarvaNia.Tests
{
    public class TranslatorTests
    {
        /// <summary>
        /// Shared long-frame bytes for the theory below. Only the flag differs between its runs, so
        /// every decoded value must come out the same for F3 and F2.
        /// </summary>
        static string LongFrame(byte flag)
        {
            return Frames.Long(flag, b =>
            {
                // Bytes 6 to 9 are 3, 14, 5 and 9, and the test expects them back as the time text
                // 003天14:05:09.
                b[6] = 3; b[7] = 14; b[8] = 5; b[9] = 9;
                b[12] = 0x8C;
                b[13] = 0x19;
                b[23] = 0x12;
                b[24] = 0x05; b[25] = 0x01;
                b[26] = 0x06;
                b[28] = 0xFB;
                b[35] = 0x40;
                b[39] = 0xC0;
                // Pairs are written low byte first, so 0xF6, 0xFF is -10 as a signed 16-bit value
                // and 0xE8, 0x03 is 1000. Values are also scaled, so an expected value need not
                // equal the raw number.
                b[43] = 0xF6; b[44] = 0xFF;
                b[45] = 0xF0;
                b[52] = 0xE8; b[53] = 0x03;
                b[54] = 0x38; b[55] = 0xFF;
                b[56] = 0xFE;
                b[57] = 0xC8;
                b[60] = 0x30; b[61] = 0x75;
                b[65] = 0x29;
                b[66] = 0x02; b[67] = 0x01;
                b[70] = 0x34; b[71] = 0x12;
                b[86] = 0x10; b[87] = 0x27;
            });
        }

        [Theory]
        [InlineData(0xF3, "F3")]
        [InlineData(0xF2, "F2")]
        public void LongFrameValuesAreScaledSignedAndLittleEndian(byte flag, string flagText)
        {
            var t = new Translator(LongFrame(flag));
            Assert.Equal(flagText, t.FrameFlag);
            Assert.Equal("A", t.Gnumber);
            Assert.Equal("59", t.LenthHex);
            Assert.Equal("003天14:05:09", t.LFdangqianshijian);
            Assert.Equal(266, t.LFgongzuopoumian);
            Assert.Equal(24.0, t.LFdianya, 6);
            Assert.Equal(5.0, t.LFdianliu, 6);
            Assert.Equal("校准", t.LFkongzhimoshi);
            Assert.Equal("潜航模式", t.LFgongzuomoshi);
            Assert.Equal(26100, t.LFyuandianjuli);
            Assert.Equal(60, t.LFyunxingshijian);
            Assert.Equal(-5.0, t.LFzhuanxiangduojiao);
            Assert.Equal(90.0, t.LFjingdu, 9);
            Assert.Equal(-90.0, t.LFweidu, 9);
            Assert.Equal(1000.0, t.LFshendu, 6);
            Assert.Equal(-1.0, t.LFhangxiang, 6);
            Assert.Equal(-16.0, t.LFzongyao);
            Assert.Equal(100.0, t.LFmubiaoshendu, 6);
            Assert.Equal(-20000.0, t.LFmubiaojuli, 6);
            Assert.Equal(-2.0, t.LFzhukongwendu);
            Assert.Equal(100.0, t.LFcangneiyali, 6);
            Assert.Equal(20.0, t.LFctdwendu, 6);
            Assert.Equal(100.0, t.LFctdshendu, 6);
            Assert.Equal(258, t.LFgaojibengzhuansu);
            Assert.Equal(0x1234, t.FLBBCD_695);
            Assert.Equal(100.0, t.CTD_DO, 6);
            Assert.Equal("下潜滑翔阶段", t.LFqianhangjieduan);
        }

        [Fact]
        public void LongFrameFlagsKeepTheirSenses()
        {
            // PS and LT bits: 1 is true. WS, ES and the LT sensor bits of byte 69: 0 is true.
            var t = new Translator(Frames.Long(0xF3, b =>
            {
                // 0x81 sets bits 7 and 0 of byte 15, and 0x01 sets bit 0 of the other bytes. Each
                // expected value reads its bit through the sense given in the comment above, so a
                // bit of the same value can give true in one group and false in another.
                b[15] = 0x81;
                b[17] = 0x01;
                b[19] = 0x01;
                b[21] = 0x01;
                b[30] = 0x04;
                b[31] = 0x80;
                b[69] = 0x01;
            }));
            Assert.True(t.PSpaozai);
            Assert.True(t.PS_24V_7);
            Assert.False(t.PSfuyangdianji);
            Assert.True(t.PS_SUNA);
            Assert.False(t.WSzhukongjisuanji);
            Assert.True(t.WSdianziluopan);
            Assert.False(t.ES24Vdianya);
            Assert.True(t.ES24Vdianliu);
            Assert.True(t.LTyouxianxiazai);
            Assert.True(t.LTpaozaibaohu);
            Assert.False(t.LTpaozaizhuangtai);
            Assert.False(t.LTctddo);
            Assert.True(t.LTflbbcd);
        }

        [Fact]
        public void DivePhaseCodeIsMatchedInEitherCase()
        {
            Assert.Equal("电机上电", new Translator(Frames.Long(0xF3, b => b[65] = 0x0B)).LFqianhangjieduan);
            // The same frame in lowercase hex must give the same phase text, so the phase code is
            // compared without regard to case. Code 0x02 on the next line has no text and leaves
            // the property null.
            Assert.Equal("电机上电", new Translator(Frames.Long(0xF3, b => b[65] = 0x0B).ToLower()).LFqianhangjieduan);
            Assert.Null(new Translator(Frames.Long(0xF3, b => b[65] = 0x02)).LFqianhangjieduan);
        }

        [Fact]
        public void ShortFrameValues()
        {
            // The first argument of Frames.Short comes back as SFgongzuopoumian, and the frame
            // reports flag F4 without one being passed.
            var t = new Translator(Frames.Short(7, b =>
            {
                b[6] = 1;
                // These four bytes, read low byte first, form the 32-bit value 0x40000000.
                b[19] = 0x00; b[20] = 0x00; b[21] = 0x00; b[22] = 0x40;
                b[27] = 0xF6; b[28] = 0xFF;
                b[32] = 0x0A;
                b[34] = 0xF0;
                b[36] = 0x06;
                b[37] = 0x02;
            }));
            Assert.Equal("F4", t.FrameFlag);
            Assert.Equal("001天00:00:00", t.SFdangqianshijian);
            Assert.Equal(7, t.SFgongzuopoumian);
            Assert.Equal(24.0, t.SFdianya, 6);
            Assert.Equal("潜航模式", t.SFgongzuomoshi);
            Assert.Equal("正常", t.SFkongzhimoshi);
            Assert.Equal(90.0, t.SFjingdu, 9);
            Assert.Equal(-1.0, t.SFmubiaohangxiang, 6);
            Assert.Equal(100.0, t.SFmubiaoshendu, 6);
            Assert.Equal(100.0, t.SFcangneiyali, 6);
            Assert.Equal(100, t.SFqianpoumianzuidashendu);
            Assert.Equal(-16.0, t.SFqianpoumianxiahuafuyang);
            Assert.Equal(60, t.SFqianpoumianyunxingshijian);
            Assert.True(t.LTctddo);
            Assert.False(t.LTflbbcd);
            Assert.True(t.SFnowarning_withoutGunFuZi);
        }

        [Fact]
        public void ShortFrameNoWarningLeavesOutAttitudeAndPitchAndRollTimeouts()
        {
            // Attitude (byte 16 bit 3) and pitch and roll timeouts (byte 17 bits 6, 7) are left out.
            Assert.True(new Translator(Frames.Short(1, b => { b[16] = 0x08; b[17] = 0xC0; })).SFnowarning_withoutGunFuZi);
            // Each of these sets a single bit outside the left-out ones, and any one of them is
            // enough to make the result false.
            Assert.False(new Translator(Frames.Short(1, b => b[16] = 0x01)).SFnowarning_withoutGunFuZi);
            Assert.False(new Translator(Frames.Short(1, b => b[14] = 0x01)).SFnowarning_withoutGunFuZi);
            Assert.False(new Translator(Frames.Short(1, b => b[18] = 0x01)).SFnowarning_withoutGunFuZi);
            // Target depth 1000.1 is over the fixed limit of 1000.0.
            Assert.False(new Translator(Frames.Short(1, b => { b[29] = 0x11; b[30] = 0x27; })).SFnowarning_withoutGunFuZi);
        }

        [Fact]
        public void GliderStatusFromShortFrameAtTheEdgesOfItsLimits()
        {
            var t = new Translator(Frames.Short(1));
            // The second argument passes at 100.0 and fails at 99.9, and the third passes at 23.9
            // and fails at 24.0. Together these cases fix both edges of the limits.
            Assert.True(t.GetGliderStatusFromSf(true, 100.0, 23.9));
            Assert.False(t.GetGliderStatusFromSf(true, 100.0, 24.0));
            Assert.False(t.GetGliderStatusFromSf(true, 99.9, 23.9));

            // With byte 18 cleared, the first argument now works the other way: true fails and
            // false passes.
            var onDeck = new Translator(Frames.Short(1, b => b[18] = 0x00));
            Assert.False(onDeck.GetGliderStatusFromSf(true, 100.0, 23.9));
            Assert.True(onDeck.GetGliderStatusFromSf(false, 100.0, 23.9));

            // Bit 2 of byte 15 makes the check fail even with arguments that otherwise pass, and a
            // long frame fails as well.
            Assert.False(new Translator(Frames.Short(1, b => b[15] = 0x04)).GetGliderStatusFromSf(false, 100.0, 23.9));
            Assert.False(new Translator(Frames.Long(0xF3)).GetGliderStatusFromSf(false, 100.0, 0));
        }

        [Fact]
        public void ProtectionFrame()
        {
            // The second argument, 0xD8, is the flag that FrameFlag reports and that selects the
            // protection fields.
            var t = new Translator(Frames.Wireless(0x16, 0xD8, b =>
            {
                b[6] = 0x81;
                b[7] = 0x41;
                b[8] = 0xF0;
                b[10] = 0x19;
                b[11] = 0xE8; b[12] = 0x03;
                b[13] = 0x0F;
                b[18] = 0x06;
                b[19] = 0x10; b[20] = 0x27;
            }));
            Assert.Equal("D8", t.FrameFlag);
            Assert.True(t.BHzongyunxingshijianchaoshi);
            Assert.False(t.BHpoumianyunxingshijianchaoshi);
            Assert.True(t.BHdianyadi);
            Assert.Equal("抛载", t.BHdianyadipasheng);
            Assert.Equal("爬升", t.BHshenduguodapasheng);
            Assert.True(t.BHctddo);
            Assert.False(t.BHflbbcd);
            Assert.Equal(24.0, t.BHdianyaxiaxian, 6);
            Assert.Equal(5.0, t.BHdianliushangxian, 6);
            Assert.Equal(100.0, t.BHshendushangxian, 6);
            Assert.Equal(15, t.BHgaoduxiaxian);
            Assert.Equal(60, t.BHpoumianyunxingshijianshangxian);
            Assert.Equal(100000, t.BHzongyunxingshijianshangxian);
        }

        [Fact]
        public void ProtectionFrameWithABadValueKeepsWhatWasReadBeforeIt()
        {
            // Frames output puts spaces between bytes. Once they are removed, each byte is exactly
            // two characters, so offset 20 starts byte 10, which becomes the invalid hex GG.
            string frame = Frames.Wireless(0x16, 0xD8, b => { b[6] = 0x01; b[13] = 0x0F; }).Replace(" ", "");
            var t = new Translator(frame.Substring(0, 20) + "GG" + frame.Substring(22));
            // A flag read before the bad byte is still expected true. The limit that
            // ProtectionFrame reads as 15 from byte 13 = 0x0F stays at zero here, so decoding
            // stops at the bad byte without throwing.
            Assert.True(t.BHdianyadi);
            Assert.Equal(0.0, t.BHdianliushangxian);
            Assert.Equal(0, t.BHgaoduxiaxian);
        }

        [Fact]
        public void OilFrame()
        {
            // Bytes 7 to 10 hold 1, 2, 3 and 4, and they come back unscaled in that order as the
            // four oil amounts.
            var t = new Translator(Frames.Wireless(0x0C, 0xD2, b => { b[7] = 1; b[8] = 2; b[9] = 3; b[10] = 4; }));
            Assert.Equal("D2", t.FrameFlag);
            Assert.Equal(1, t.OilXiaQianHuiYouLiang);
            Assert.Equal(2, t.OilYiCiPaiYouLiang);
            Assert.Equal(3, t.OilErCiPaiYouLiang);
            Assert.Equal(4, t.OilGPSChongDingWeiHuiYouLiang);
        }

        [Fact]
        public void OtherFramesKeepOnlyTheHeader()
        {
            // Header bytes at index 2, 4 and 5 give LenthHex, Gnumber and FrameFlag. Gnumber is 3
            // from 03, without its leading zero, and an unknown flag such as FA leaves Day at
            // zero.
            var t = new Translator("A5 5A 0B 01 03 FA 01 02");
            Assert.Equal("0B", t.LenthHex);
            Assert.Equal("3", t.Gnumber);
            Assert.Equal("FA", t.FrameFlag);
            Assert.Equal(0, t.Day);
            // A long frame one byte short also falls back to the header.
            Assert.Equal(0, new Translator(Frames.Long(0xF3).Substring(3)).LFgongzuopoumian);
            // Eleven hex digits end with half a byte, and here the constructor is expected to
            // throw rather than fall back to the header.
            Assert.Throws<ArgumentOutOfRangeException>(() => new Translator("A55A0B0103F"));
        }
    }
}
