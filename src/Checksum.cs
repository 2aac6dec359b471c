/*
 * Verifies the check bytes that AddChecksum appends. WirelessData tests whether the sum of all
 * bytes ends in 00 in hex. IridiumData recomputes the XOR of every byte but the last and compares
 * it with that last byte. Both methods first space bare hex into pairs and write it back to
 * SourceHexStringWithSpace, and both pass any exception on to the caller.
 */
using System;
using System.Linq;

namespace GarvaNia
{
    public class Checksum
    {
        internal string SourceHexStringWithSpace { get; set; }

        private string InsertFormat(string input, int interval, string value)
        {
            for (int i = interval; i < input.Length; i += (interval + 1))
            {
                input = input.Insert(i, value);
            }
            return input;
        }


        public bool WirelessData()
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
                // Example: A5 5A 04 FD sums to 0x200, and "200" ends in "00", so the data passes.
                // A total under 0x10 gives a single hex digit, and the Substring below then
                // throws.
                _b = _a.ToString("X");
                if (_b.Substring(_b.Length - 2, 2).Equals("00"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                throw;
            }
        }

        public bool IridiumData()
        {
            try
            {
                if (!SourceHexStringWithSpace.Trim().Contains(" "))
                {
                    SourceHexStringWithSpace = InsertFormat(SourceHexStringWithSpace, 2, " ");
                }
                string _temp = SourceHexStringWithSpace.ToUpper().Replace(" ", "");
                // The last two hex digits are the check and everything before them is data. Input
                // shorter than two characters makes these Substring calls throw.
                string _dataWithoutCheckCode = _temp.Substring(0, _temp.Length - 2);
                string _checkCode = _temp.Substring(_temp.Length - 2, 2).PadLeft(2, '0').ToUpper();

                int _a = 0;
                // This is the same fold as in AddChecksum.IridiumData: byte 0 joins at i == 1, so
                // the result is the XOR of all data bytes. Example: in A55A04FB the data is A5 5A
                // 04, whose XOR is FB, so the check matches.
                for (int i = 1; i < (_dataWithoutCheckCode.Length / 2); i++)
                {
                    string _b = _dataWithoutCheckCode.Substring(i * 2, 2);
                    if (i == 1)
                    {
                        string _c = _dataWithoutCheckCode.Substring((i - 1) * 2, 2);
                        _a = (byte)Convert.ToInt32(_c, 16) ^ (byte)Convert.ToInt32(_b, 16);
                    }
                    else
                    {
                        _a = (byte)_a ^ (byte)Convert.ToInt32(_b, 16);
                    }
                }
                if (Convert.ToString(_a, 16).PadLeft(2, '0').ToUpper().Equals(_checkCode))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                throw;
            }
        }
    }
}
