using System;
using System.Collections.Generic;

namespace GarvaNia.Tests
{
    /// <summary>
    /// Builds frames as the glider sends them: A5 5A, the length byte, the body, and the check
    /// byte made by the library's own HandleData functions.
    /// </summary>
    static class Frames
    {
        public static string Hex(byte[] bytes)
        {
            return HandleData.InsertFormat(HandleData.ConvertByteArrayToHexStringWithoutSpace(bytes), 2, " ");
        }

        public static List<byte> Bytes(string hexWithSpace)
        {
            return HandleData.ConvertHexStringWithSpaceToByteList(hexWithSpace);
        }

        /// <summary>Frame of the given total length, flag at byte 5 and glider number at byte 4, with a wireless check byte.</summary>
        public static string Wireless(int length, byte flag, Action<byte[]> set = null, int glider = 0x0A)
        {
            byte[] body = new byte[length - 1];
            body[0] = 0xA5;
            body[1] = 0x5A;
            body[2] = (byte)length;
            body[4] = (byte)glider;
            body[5] = flag;
            set?.Invoke(body);
            return HandleData.AddWirelessCheckByte(Hex(body));
        }

        /// <summary>Short frame F4 of a healthy glider in dive mode (潜航模式), voltage 24.0 and target depth 100.0.</summary>
        public static string Short(int profile, Action<byte[]> set = null, int glider = 0x0A)
        {
            return Wireless(0x27, 0xF4, b =>
            {
                b[10] = (byte)profile;
                b[12] = 0x8C;
                b[18] = 0x02;
                b[29] = 0xE8;
                b[30] = 0x03;
                b[31] = 0xC8;
                set?.Invoke(b);
            }, glider);
        }

        /// <summary>Long frame F3 or F2 whose CTD depth is 100.0 and vehicle depth 1000.0.</summary>
        public static string Long(byte flag, Action<byte[]> set = null)
        {
            return Wireless(0x59, flag, b =>
            {
                b[10] = 0x0A;
                b[11] = 0x01;
                b[40] = 0x10;
                b[41] = 0x27;
                b[62] = 0xD0;
                b[63] = 0x07;
                set?.Invoke(b);
            });
        }
    }
}
