/*
 * Checks HandleData's helpers: the byte-sum check byte of the radio link and the XOR check byte of
 * the satellite links, the cover frame, hex and text conversions, and the AT commands for the
 * TianTong DTU. Check bytes are appended to, or verified against, hex text with or without spaces.
 * Worked sums in the comments show how each expected byte comes out.
 */
using System;
using System.Text;
using Xunit;

namespace GarvaNia.Tests
{
    public class HandleDataTests
    {
        [Fact]
        public void WirelessCheckByteMakesTheByteSumEndIn00()
        {
            // A5+5A+06+02 = 0x107, and 0x107 + 0xF9 = 0x200.
            Assert.Equal("A5 5A 06 02 F9", HandleData.AddWirelessCheckByte("A5 5A 06 02"));
            // The same check byte comes out with or without spaces.
            Assert.Equal("A5 5A 06 02 F9", HandleData.AddWirelessCheckByte("A55A0602"));
            Assert.True(HandleData.CheckWirelessData("A5 5A 06 02 F9"));
            Assert.True(HandleData.CheckWirelessData("A55A0602F9"));
            Assert.False(HandleData.CheckWirelessData("A5 5A 06 02 FA"));
            // Text that is not hex gives "".
            Assert.Equal("", HandleData.AddWirelessCheckByte("A5 ZZ"));
            // A sum below 0x10 has one hex digit, and the check throws.
            Assert.Throws<ArgumentOutOfRangeException>(() => HandleData.CheckWirelessData("01 02"));
        }

        [Fact]
        public void IridiumCheckByteIsTheXorOfEveryByte()
        {
            // A5^5A = FF, ^06 = F9, ^02 = FB.
            Assert.Equal("A5 5A 06 02 FB", HandleData.AddIridiumCheckByte("A5 5A 06 02"));
            Assert.True(HandleData.CheckIridiumData("A5 5A 06 02 FB"));
            // Lowercase hex without spaces passes the check.
            Assert.True(HandleData.CheckIridiumData("a55a0602fb"));
            Assert.False(HandleData.CheckIridiumData("A5 5A 06 02 F9"));
            // A single hex digit is too short to check, and the call throws.
            Assert.Throws<ArgumentOutOfRangeException>(() => HandleData.CheckIridiumData("A"));
        }

        [Fact]
        public void WirelessOrIridiumAcceptsEitherCheckByte()
        {
            Assert.True(HandleData.CheckWirelessOrIridiumData("A5 5A 06 02 F9"));
            Assert.True(HandleData.CheckWirelessOrIridiumData("A5 5A 06 02 FB"));
            // 00 fits neither check: the sum check needs F9 and the XOR check FB.
            Assert.False(HandleData.CheckWirelessOrIridiumData("A5 5A 06 02 00"));
        }

        [Fact]
        public void Conversions()
        {
            // Length byte = 3 payload bytes + 5; A5^5A^08^02^01^02^03 = F5.
            Assert.Equal("A5 5A 08 02 01 02 03 F5", HandleData.AddIridiumCover("01 02 03"));
            // Each hex byte becomes the ASCII character with that code.
            Assert.Equal("Hi!", HandleData.ConvertHexStringToCharacterString("48 69 21"));
            Assert.Equal("0AFF", HandleData.ConvertByteArrayToHexStringWithoutSpace(new byte[] { 0x0A, 0xFF }));
            Assert.Equal("AB CD EF", HandleData.InsertFormat("ABCDEF", 2, " "));
            // Empty input stays empty rather than failing.
            Assert.Equal("", HandleData.InsertFormat("", 2, " "));
            // A bad token is reported through the message box and thrown on to the caller.
            Assert.Throws<FormatException>(() => HandleData.ConvertHexStringWithSpaceToByteArray("A5 XY"));
        }

        [Fact]
        public void TianTongDtuLoginCommand()
        {
            // The count 20 is the byte length of the quoted body: ^$ (2), ab,12, (6), LOGIN, (6),
            // d, D (4), $^ (2).
            byte[] login = HandleData.GetLoginByteArrayOfTTDTU("ab", "12");
            Assert.Equal("*AT^IOTDATA=20,\"^$ab,12,LOGIN,d, D$^\"", Encoding.ASCII.GetString(login));
        }

        [Fact]
        public void TianTongDtuSendCommandCountsTheBytesOfTheWrappedPayload()
        {
            // The payload goes in as three raw bytes, not as its hex text.
            byte[] send = HandleData.GetSendByteArrayOfTTDTU("s1", "pw", "r9", "A5 5A 80");
            // "^$s1,pw,SEND,r9, " is 17 bytes, the payload 3 and "$^" 2: 22 bytes.
            string head = "*AT^IOTDATA=22,\"^$s1,pw,SEND,r9, ";
            Assert.Equal(head, Encoding.ASCII.GetString(send, 0, head.Length));
            Assert.Equal(new byte[] { 0xA5, 0x5A, 0x80 }, new ArraySegment<byte>(send, head.Length, 3));
            Assert.Equal("$^\"", Encoding.ASCII.GetString(send, head.Length + 3, 3));
            // The head, three payload bytes, then $^ and the closing quote: the length of head
            // plus 6.
            Assert.Equal(head.Length + 6, send.Length);
        }
    }
}
