/*
 * Appends a one-byte check to the hex bytes in SourceHexStringWithSpace. WirelessData adds the
 * two's complement of the byte sum, and IridiumData adds the XOR of all the bytes. If the trimmed
 * text holds no space, both methods first split it into pairs and store that spaced text back in
 * the property. Any exception makes either method return an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarvaNia
{
    public class AddChecksum
    {
        internal string SourceHexStringWithSpace { get; set; }


        /// <summary>
        /// Adds value after every interval characters. The index moves by interval + 1 because each
        /// insert makes the string longer. Example with 2 and a space: "A55A05" becomes "A5 5A 05".
        /// </summary>
        private string InsertFormat(string input, int interval, string value)
        {
            for (int i = interval; i < input.Length; i += (interval + 1))
            {
                input = input.Insert(i, value);
            }
            return input;
        }


        public string WirelessData()
        {
            try
            {
                if (!SourceHexStringWithSpace.Trim().Contains(" "))
                {
                    SourceHexStringWithSpace = InsertFormat(SourceHexStringWithSpace, 2, " ");
                }
                string[] _temp = SourceHexStringWithSpace.Trim().Split(' ');
                int _a = 0;
                string _b = "";
                foreach (string t in _temp)
                {
                    _a += Convert.ToInt32(t, 16);
                }
                // Example: A5 5A 04 sums to 259 (0x103), and 65536 - 259 = 0xFEFD. Its last two
                // digits, FD, bring the total to 0x200, whose low byte is 00.
                _b = (65536 - _a).ToString("X");

                return SourceHexStringWithSpace.Trim() + " " + _b.Remove(0, _b.Length - 2);
            }
            catch
            {
                return "";
            }
        }

        public string IridiumData()
        {
            try
            {
                if (!SourceHexStringWithSpace.Trim().Contains(" "))
                {
                    SourceHexStringWithSpace = InsertFormat(SourceHexStringWithSpace, 2, " ");
                }
                string _temp = SourceHexStringWithSpace.Replace(" ", "");
                int _checkCode = 0;
                // The loop starts at the second byte and folds in the first at i == 1, so the
                // result is the XOR of every byte. With a single byte the loop never runs and the
                // check is 00. Example: A5 ^ 5A = FF, then FF ^ 04 = FB.
                for (int i = 1; i < (_temp.Length / 2); i++)
                {
                    string _a = _temp.Substring(i * 2, 2);
                    if (i == 1)
                    {
                        string _b = _temp.Substring((i - 1) * 2, 2);
                        _checkCode = (byte)Convert.ToInt32(_b, 16) ^ (byte)Convert.ToInt32(_a, 16);
                    }
                    else
                    {
                        _checkCode = (byte)_checkCode ^ (byte)Convert.ToInt32(_a, 16);
                    }
                }
                return (SourceHexStringWithSpace.Trim() + " " + Convert.ToString(_checkCode, 16).PadLeft(2, '0').ToUpper());
            }
            catch
            {
                return "";
            }
        }
    }
}
