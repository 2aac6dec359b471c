/*
 * Checks the frame cutters, which collect bytes or modem text across reads, cut frames at an A5 5A
 * marker by their length byte, verify a check byte and queue each good frame. A Get call takes the
 * oldest frame and returns "" when the queue is empty. Furnace serves the radio link with a
 * byte-sum check. The Iridium and TianTong furnaces take XOR-checked frames, usually inside a
 * cover frame, and the Iridium ones also strip modem text. Further cutters keep only module
 * command frames or satellite signal frames, and HaveCharacterFurnace watches ASCII text for DTU
 * and SMS.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xunit;

namespace GarvaNia.Tests
{
    public class FurnaceTests
    {
        /// <summary>
        /// Seven bytes: the length byte counts the whole frame, check byte included.
        /// </summary>
        static readonly string Frame = HandleData.AddWirelessCheckByte("A5 5A 07 01 10 20");
        /// <summary>
        /// A type-09 frame closed by its XOR byte, then covered. The cover adds A5 5A, a length of
        /// payload plus 5, type 02 and an XOR byte, so this is 7 + 5 = 12 bytes.
        /// </summary>
        static readonly string Covered = HandleData.AddIridiumCover(HandleData.AddIridiumCheckByte("A5 5A 07 09 10 20"));

        static List<byte> Ascii(string text)
        {
            return Encoding.ASCII.GetBytes(text).ToList();
        }

        [Fact]
        public void FurnaceJoinsAFrameSplitOverTwoReads()
        {
            var furnace = new Furnace();
            List<byte> bytes = Frames.Bytes(Frame);
            // Four bytes are not yet a frame, so nothing is queued.
            furnace.AddSerialData(bytes.Take(4).ToList());
            Assert.Equal(0, furnace.GetCount());
            // The rest of the frame plus the first three bytes of the next one: one frame is
            // complete, and A5 5A 07 stays buffered.
            furnace.AddSerialData(bytes.Skip(4).Concat(Frames.Bytes("A5 5A 07")).ToList());
            Assert.Equal(1, furnace.GetCount());
            Assert.Equal(Frame, furnace.GetSerialFrameWithSpace());
            Assert.Equal("", furnace.GetSerialFrameWithSpace());

            // A read that ends on the first byte of the next marker keeps it for the next read.
            furnace.AddSerialData(bytes.Skip(3).Concat(Frames.Bytes("A5")).ToList());
            // The A5 kept from the last read joins this 5A onward into a third copy, so two
            // complete frames wait in the queue.
            furnace.AddSerialData(bytes.Skip(1).ToList());
            Assert.Equal(Frame, furnace.GetSerialFrameWithSpace());
            Assert.Equal(Frame, furnace.GetSerialFrameWithSpace());
        }

        [Fact]
        public void FurnaceChecksTheSumExceptOnTypes08And09()
        {
            var furnace = new Furnace();
            // The first frame ends in 00, a wrong sum, and is dropped. The type 08 and 09 frames
            // carry no valid sum but pass, which makes three.
            furnace.AddSerialData(Frames.Bytes("A5 5A 07 01 10 20 00 A5 5A 06 08 01 02 A5 5A 06 09 03 04 " + Frame));
            Assert.Equal(3, furnace.GetCount());
            Assert.Equal("A55A06080102", furnace.GetSerialFrameWithoutSpace());
            Assert.Equal("A55A06090304", furnace.GetSerialFrameWithoutSpace());
            Assert.Equal(Frame.Replace(" ", ""), furnace.GetSerialFrameWithoutSpace());

            // A length byte under 4 is noise, and 0A 55 A0 in a payload is no marker.
            string split = HandleData.AddWirelessCheckByte("A5 5A 08 01 0A 55 A0");
            // Length 02 is skipped as noise. The marker is looked for on byte boundaries, so the
            // digits 0A 55 A0 never start a frame.
            furnace.AddSerialData(Frames.Bytes("A5 5A 02 01 02 03 " + split + " " + Frame));
            Assert.Equal(split, furnace.GetSerialFrameWithSpace());
            Assert.Equal(Frame, furnace.GetSerialFrameWithSpace());
        }

        [Fact]
        public void IridiumFurnaceTakesBytesAndStripsModemTextFromStrings()
        {
            var bytePath = new IridiumFurnace();
            List<byte> bytes = Frames.Bytes(Covered);
            // A frame cut after byte 5 is joined on the byte path.
            bytePath.AddSerialDataByteListIr(bytes.Take(5).ToList());
            bytePath.AddSerialDataByteListIr(bytes.Skip(5).ToList());
            Assert.Equal(Covered, bytePath.GetSerialFrameWithSpaceIr());

            var stringPath = new IridiumFurnace();
            // The "DTU get=[" wrapper, the "^IOTDATA=12," prefix and the trailing "]" and line
            // break are stripped, and hex without spaces is accepted. Two frames are queued, then
            // the queue is empty.
            stringPath.AddSerialDataStringIr("DTU get=[" + Covered + "]\r\n");
            stringPath.AddSerialDataStringIr("^IOTDATA=12," + Covered.Replace(" ", ""));
            Assert.Equal(Covered.Replace(" ", ""), stringPath.GetSerialFrameWithoutSpaceIr());
            Assert.Equal(Covered.Replace(" ", ""), stringPath.GetSerialFrameWithoutSpaceIr());
            Assert.Equal("", stringPath.GetSerialFrameWithoutSpaceIr());

            // A data byte BD stays, and a read that ends inside the next header keeps it.
            string withBD = HandleData.AddIridiumCover(HandleData.AddIridiumCheckByte("A5 5A 08 09 0B D0 BD"));
            // withBD is 8 inner bytes plus 5 of cover, 13 bytes, so taking 17 ends the read on the
            // first four bytes of Covered's header: A5 5A 0C 02.
            List<byte> two = Frames.Bytes(withBD + " " + Covered);
            bytePath.AddSerialDataByteListIr(two.Take(17).ToList());
            bytePath.AddSerialDataByteListIr(two.Skip(17).ToList());
            Assert.Equal(withBD, bytePath.GetSerialFrameWithSpaceIr());
            Assert.Equal(Covered, bytePath.GetSerialFrameWithSpaceIr());
            // Bracketed and bare hex both yield withBD, with its BD byte kept.
            stringPath.AddSerialDataStringIr("DTU get=[" + withBD + "]");
            stringPath.AddSerialDataStringIr(withBD.Replace(" ", ""));
            Assert.Equal(withBD, stringPath.GetSerialFrameWithSpaceIr());
            Assert.Equal(withBD, stringPath.GetSerialFrameWithSpaceIr());
        }

        [Fact]
        public void IridiumFurnaceDropsAFrameWithABadXorByte()
        {
            var furnace = new IridiumFurnace();
            // Replacing the last two hex digits breaks the XOR byte, so that copy is dropped and
            // only the good one is queued.
            furnace.AddSerialDataStringIr(Covered.Substring(0, Covered.Length - 2) + "00");
            furnace.AddSerialDataStringIr(Covered);
            Assert.Equal(Covered.Replace(" ", ""), furnace.GetSerialFrameWithoutSpaceIr());
            Assert.Equal("", furnace.GetSerialFrameWithoutSpaceIr());
        }

        [Fact]
        public void MissionComputerFurnaceSplitsBytesOnType09Frames()
        {
            string second = HandleData.AddIridiumCheckByte("A5 5A 06 09 33");
            var furnace = new IridiumMissionComputerFurnace();
            // Two uncovered type-09 frames in one read are split at the second marker.
            furnace.AddSerialDataByteListIr(Frames.Bytes(HandleData.AddIridiumCheckByte("A5 5A 07 09 10 20") + " " + second));
            Assert.Equal(HandleData.AddIridiumCheckByte("A5 5A 07 09 10 20"), furnace.GetSerialFrameWithSpaceIr());
            Assert.Equal(second.Replace(" ", ""), furnace.GetSerialFrameWithoutSpaceIr());

            // The string path still accepts a covered frame in the DTU wrapper.
            furnace.AddSerialDataStringIr("DTU get=[" + Covered + "]");
            Assert.Equal(Covered, furnace.GetSerialFrameWithSpaceIr());

            string withBD = HandleData.AddIridiumCover(HandleData.AddIridiumCheckByte("A5 5A 07 09 BD 20"));
            furnace.AddSerialDataStringIr("DTU get=[" + withBD + "]");
            Assert.Equal(withBD, furnace.GetSerialFrameWithSpaceIr());
        }

        [Fact]
        public void TianTongFurnaceJoinsACoveredFrame()
        {
            var furnace = new TianTongFurnace();
            List<byte> bytes = Frames.Bytes(Covered);
            // A covered frame split after three bytes is joined.
            furnace.AddSerialDataByteListTT(bytes.Take(3).ToList());
            furnace.AddSerialDataByteListTT(bytes.Skip(3).ToList());
            Assert.Equal(Covered, furnace.GetSerialFrameWithSpaceTT());
            Assert.Equal("", furnace.GetSerialFrameWithoutSpaceTT());

            // Stray bytes, then a frame whose payload is part of an inner frame, then another.
            string part = HandleData.AddIridiumCover("10 20 30 40");
            // FF 00 before the marker is skipped. part is queued because its cover checks out,
            // even though its payload is no frame.
            furnace.AddSerialDataByteListTT(Frames.Bytes("FF 00 " + part + " " + Covered));
            Assert.Equal(part, furnace.GetSerialFrameWithSpaceTT());
            Assert.Equal(Covered, furnace.GetSerialFrameWithSpaceTT());
        }

        [Fact]
        public void DefTianTongFurnaceRewrapsTheInnerFrame()
        {
            string wrapper = HandleData.AddIridiumCover(Frame);
            var furnace = new DefTianTongFurnace();
            // One wrapped frame gives a queue count of one, and taking it brings the count back to
            // zero.
            furnace.AddSerialDataByteListTT(Frames.Bytes(wrapper));
            Assert.Equal(1, furnace.GetCount());
            Assert.Equal(wrapper.Replace(" ", ""), furnace.GetSerialFrameWithoutSpaceTT());
            Assert.Equal(0, furnace.GetCount());
            Assert.Equal("", furnace.GetSerialFrameWithSpaceTT());
        }

        [Fact]
        public void ModuleCommandsFurnaceQueuesOnlyLength05Frames()
        {
            string command = HandleData.AddIridiumCheckByte("A5 5A 05 01");
            var furnace = new TianTongModuleCommondsFurnace();
            // The frame with length 06 is skipped; only the five-byte command with length 05 is
            // queued.
            furnace.AddSerialData(Frames.Bytes(HandleData.AddIridiumCheckByte("A5 5A 06 01 02") + " " + command));
            Assert.Equal(command, furnace.GetSerialFrameWithSpace());
            Assert.Equal("", furnace.GetSerialFrameWithoutSpace());
        }

        [Fact]
        public void SatelliteSignalFurnaceQueuesOnlyA55A0A05Frames()
        {
            string signal = HandleData.AddIridiumCheckByte("A5 5A 0A 05 01 02 03 04 05");
            var furnace = new SatelliteSignalFurnace();
            // Both frames have length 0A, but only type 05 is kept; type 06 is skipped.
            furnace.AddSerialData(Frames.Bytes(HandleData.AddIridiumCheckByte("A5 5A 0A 06 01 02 03 04 05") + " " + signal));
            Assert.Equal(signal, furnace.GetSerialFrameWithSpace());
            Assert.Equal("", furnace.GetSerialFrameWithoutSpace());

            // The digits of 0A 55 A0 spell A55A across bytes, which is no marker.
            string across = HandleData.AddIridiumCheckByte("A5 5A 0A 05 01 0A 55 A0 05");
            furnace.AddSerialData(Frames.Bytes(across));
            // The whole frame is kept, because the A55A spelled by its payload digits does not
            // line up with byte boundaries.
            Assert.Equal(across, furnace.GetSerialFrameWithSpace());
        }

        [Fact]
        public void HaveCharacterFurnaceFindsDtuAndSms()
        {
            var furnace = new HaveCharacterFurnace();
            // "D" alone is not yet a word, so the status is "".
            furnace.AddSerialData(Ascii("D"));
            Assert.Equal("", furnace.GetDTUSMSstatus());
            // "TU" completes "DTU" across the two reads.
            furnace.AddSerialData(Ascii("TU"));
            Assert.Equal("DTU", furnace.GetDTUSMSstatus());
            // The status is given once; a second "TU" with no new D gives "" again.
            furnace.AddSerialData(Ascii("TU"));
            Assert.Equal("", furnace.GetDTUSMSstatus());
            furnace.AddSerialData(Ascii("+SMS"));
            Assert.Equal("SMS", furnace.GetDTUSMSstatus());
        }
    }
}
