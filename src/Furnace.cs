/*
 * Cuts A55A frames out of a serial byte stream and queues them whole, header and check byte
 * included. AddSerialData renders each read as hex, puts the carried text in front and splits
 * before every byte-aligned A55A. For each piece it reads the length byte L to decide whether the
 * frame is complete (2L hex characters), still arriving, or noise. Complete frames of type 08 or
 * 09 are queued as they are, and other types only if their bytes sum to a multiple of 256.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace GarvaNia
{
    public class Furnace
    {
        #region Non-Generic Version(Furnace.GetSerialFrameWithSpace() use.)
        String[] listDataTempArray = null;
        /// <summary>
        /// Hex text without spaces, kept between reads. Every AddSerialData call puts it in front
        /// of the new data and then rebuilds it.
        /// </summary>
        private String deficitString = "";
        /// <summary>
        /// The queue is public, so callers can read it directly as well as through the Get methods.
        /// </summary>
        public ConcurrentQueue<String> listDataSet = new ConcurrentQueue<string>();

        public void AddSerialData(List<byte> recvListByte)
        {
            string _bytesToString = BytesToText(recvListByte);

            //20201029產生漏掉SN的問題，因此加上這部分------------------------------------------------
            // A space goes only before an A55A that starts on a byte boundary, so payload digits
            // such as 0A 55 A0 do not split a frame.
            string _temp = Regex.Replace((deficitString + _bytesToString).Replace(" ", "").Trim(), "(?<=^([0-9A-F]{2})*)A55A", " A55A").Trim();

            listDataTempArray = System.Text.RegularExpressions.Regex.Split(_temp, " ", RegexOptions.IgnoreCase);
            deficitString = "";


            for (int i = 0; i < (listDataTempArray.Length); i++)
            {
                // Pieces of up to 8 characters are carried over, such as a header whose remaining
                // bytes have not yet arrived.
                if (listDataTempArray[i].Length > 8)
                {
                    if (listDataTempArray[i].Substring(0, 4).Equals("A55A"))
                    {
                        // A length byte under 4 cannot cover the header and type byte, so the piece
                        // is noise and is dropped.
                        if (Convert.ToInt32(listDataTempArray[i].Substring(4, 2), 16) < 4)
                        {
                            continue;
                        }
                        if ((Convert.ToInt32(listDataTempArray[i].Substring(4, 2), 16) * 2) <= listDataTempArray[i].Length)
                        {
                            // Text after the stated length, such as the start of the next frame,
                            // is carried over to the next read.
                            deficitString += listDataTempArray[i].Substring(Convert.ToInt32(listDataTempArray[i].Substring(4, 2), 16) * 2);
                            listDataTempArray[i] = listDataTempArray[i].Substring(0, (Convert.ToInt32(listDataTempArray[i].Substring(4, 2), 16) * 2));
                            //202010交賽後做修改，剔除太陽能與手電筒幀
                            if (!(listDataTempArray[i].Substring(6, 2).Equals("08") || listDataTempArray[i].Substring(6, 2).Equals("09")))
                            {
                                //20201029產生漏掉SN的問題，因此加上這部分------------------------------------------------
                                //加上CHECK SUM，202010交賽後做修改
                                listDataTempArray[i] = listDataTempArray[i].Substring(0, (Convert.ToInt32(listDataTempArray[i].Substring(4, 2), 16) * 2));

                                // Sums every byte of the frame, the same rule as
                                // Checksum.WirelessData. Example: A5 5A 05 01 FB sums to 0x200,
                                // "200" ends in "00", and the frame is queued; any other ending
                                // drops it. The A5 5A header alone is above 0x0F, so the hex
                                // string always has at least two digits for Remove.
                                int _a = 0;
                                string[] _tempArray = InsertFormat(listDataTempArray[i], 2, " ").Split(' ');
                                foreach (string t in _tempArray)
                                {
                                    _a += Convert.ToInt32(t, 16);
                                }
                                string _b = Convert.ToString(_a, 16).ToUpper();
                                string checkCode = _b.Remove(0, _b.Length - 2);
                                if (checkCode.Equals("00"))
                                {
                                    listDataSet.Enqueue(listDataTempArray[i]);
                                }

                            }
                            else
                            {
                                //202010交賽後做修改，剔除太陽能與手電筒幀，但上面兩行是確認是太陽能與手電筒幀，正常proces command
                                listDataSet.Enqueue(listDataTempArray[i]);
                            }
                        }
                        else
                        {
                            deficitString += listDataTempArray[i];
                        }
                    }
                    else
                    {
                        //大於801表示真的是FZ
                        if (listDataTempArray[i].Length >= 801 && !listDataTempArray[i].Contains("A55A"))
                        {
                            // A piece that holds no A55A at all is emptied once it reaches 801
                            // characters. Shorter pieces, and pieces with an A55A inside, stay in
                            // the carry.
                            listDataTempArray[i] = "";
                        }
                        deficitString += listDataTempArray[i];
                    }
                }
                else
                {
                    deficitString += listDataTempArray[i];
                }
            }
        }
        #endregion


        /// <summary>
        /// Returns the oldest frame without spaces, or an empty string when the queue is empty.
        /// </summary>
        public String GetSerialFrameWithoutSpace()
        {
            String result = "";

            if (!listDataSet.IsEmpty)
            {
                listDataSet.TryDequeue(out result);
            }

            return result;
        }

        public int GetCount()
        {
            return listDataSet.Count;
        }

        /// <summary>
        /// Works like GetSerialFrameWithoutSpace but spaces the frame into byte pairs. Example:
        /// "A55A0501FB" becomes "A5 5A 05 01 FB".
        /// </summary>
        public String GetSerialFrameWithSpace()
        {
            String result = "";

            if (!listDataSet.IsEmpty)
            {
                listDataSet.TryDequeue(out result);
            }

            return InsertFormat(result, 2, " ");
        }



        /// <summary>
        /// Renders each byte as two uppercase hex digits plus a space. The uppercase output is what
        /// lets the case-sensitive A55A tests in AddSerialData match.
        /// </summary>
        private String BytesToText(List<byte> bytesBuffer)
        {
            
            String tempsss = "";
            foreach (byte a in bytesBuffer)
            {
                tempsss = tempsss + Convert.ToString(a, 16).PadLeft(2, '0').ToUpper() + " ";
 
            }
            return tempsss;
        }



        /// <summary>
        /// Null or empty input is returned unchanged.
        /// </summary>
        private string InsertFormat(string input, int interval, string value)
        {
            if (!string.IsNullOrEmpty(input))
            {
                for (int i = interval; i < input.Length; i += (interval + 1))
                {
                    input = input.Insert(i, value);
                }
                return input;
            }
            else
            {
                return input;
            }
        }
    }
}
