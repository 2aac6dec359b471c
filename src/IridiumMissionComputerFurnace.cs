/*
 * Cuts A55A frames from a serial stream given as raw bytes or as modem text, and queues the whole
 * frames that pass HandleData.CheckIridiumData. The byte path splits only before byte-aligned
 * headers of type 09. The text path strips modem words and splits before an outer header whose
 * payload opens with another A55A. Both paths share deficitStringIr and the queue, so leftovers
 * from one are joined to the next input of either.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;

namespace GarvaNia
{
    public class IridiumMissionComputerFurnace
    {
        String[] listDataTempArrayIr = null;
        /// <summary>
        /// Hex text without spaces, carried between calls. Each Add call puts it in front of the
        /// new input and then rebuilds it.
        /// </summary>
        private String deficitStringIr = "";
        private ConcurrentQueue<String> listDataSetIr = new ConcurrentQueue<string>();

        public void AddSerialDataByteListIr(List<byte> recvListByte)
        {
            string strProcessing = BytesToTextIr(recvListByte);
            bool isDebug = false;

            // The byte path skips the word cleanup. BytesToTextIr already yields uppercase hex,
            // which the case-sensitive A55A test below relies on.
            string str2Ir = (deficitStringIr + strProcessing).Replace(" ", "").Trim();

            //20201029產生漏掉SN的問題，因此加上這部分------------------------------------------------
            // Only a header that starts on a byte boundary is split off, at that place alone.
            string regex = "(?<=^([0-9A-F]{2})*)A55A(\\s)*[A-Fa-f0-9]{2}(\\s)*09";

            // Example: in "00A55A0609..." the header starts at offset 2, an even offset, so the
            // text becomes "00 A55A0609...". A header of any other type is not split off and stays
            // inside the piece before it.
            str2Ir = Regex.Replace(str2Ir, regex, " $0", RegexOptions.IgnoreCase);

            string _strToBeSplit = str2Ir.Trim();

            listDataTempArrayIr = System.Text.RegularExpressions.Regex.Split(_strToBeSplit, " ", RegexOptions.IgnoreCase);
            deficitStringIr = "";

            for (int i = 0; i < (listDataTempArrayIr.Length); i++)
            {
                // Pieces of up to 6 characters are carried over untouched, so a header cut off by
                // the end of a read is rejoined on the next call.
                if (listDataTempArrayIr[i].Length > 6)
                {
                    // Any piece that starts with A55A is handled here, whatever its type byte;
                    // only the split step looks for 09.
                    if (listDataTempArrayIr[i].Substring(0, 4).Equals("A55A"))
                    {
                        // The frame is cut to 2L characters from its length byte, and longer data
                        // arrives as trailing text that is carried over. A length byte under 4
                        // cannot cover the header and type byte, so the piece is noise and is
                        // dropped.
                        if (Convert.ToInt32(listDataTempArrayIr[i].Substring(4, 2), 16) < 4)
                        {
                            continue;
                        }
                        if ((Convert.ToInt32(listDataTempArrayIr[i].Substring(4, 2), 16) * 2) <= listDataTempArrayIr[i].Length)
                        {
                            // Text after the stated length, such as the start of the next
                            // frame, is carried over to the next read.
                            deficitStringIr += listDataTempArrayIr[i].Substring(Convert.ToInt32(listDataTempArrayIr[i].Substring(4, 2), 16) * 2);
                            // A frame that follows inside the same piece is left in the carry and
                            // parsed on the next call.
                            listDataTempArrayIr[i] = listDataTempArrayIr[i].Substring(0, (Convert.ToInt32(listDataTempArrayIr[i].Substring(4, 2), 16) * 2));
                            if (isDebug)
                            {
                                MessageBox.Show("Lazy002\n" + listDataTempArrayIr[i]);
                            }
                            // Frames that fail HandleData.CheckIridiumData are dropped rather than
                            // carried.
                            if (HandleData.CheckIridiumData(listDataTempArrayIr[i]))
                            {
                                listDataSetIr.Enqueue(listDataTempArrayIr[i]);
                            }
                        }
                        else
                        {
                            deficitStringIr += listDataTempArrayIr[i];
                        }
                    }
                    else
                    {
                        //大於801表示真的是FZ
                        if (listDataTempArrayIr[i].Length >= 801 && !listDataTempArrayIr[i].Contains("A55A"))
                        {
                            // A piece with no A55A is emptied once it reaches 801 characters;
                            // shorter ones keep waiting in the carry.
                            listDataTempArrayIr[i] = "";
                        }
                        deficitStringIr += listDataTempArrayIr[i];
                    }
                }
                else
                {
                    deficitStringIr += listDataTempArrayIr[i];
                }
            }
        }



        /// <summary>
        /// This text path matches IridiumFurnace.AddSerialDataStringIr: modem words and
        /// non-alphanumeric characters are stripped. Example: "DTU get=[A55A0501FB]" becomes
        /// "A55A0501FB". Its split rule differs from the byte path above, though both feed the same
        /// carry.
        /// </summary>
        public void AddSerialDataStringIr(String recvString)
        {
            // A local set to false, so the MessageBox blocks in this method never run.
            bool isDebug = false;

            string _str = recvString
            .Replace("DTU get=[", "")
            .Replace("DTU get", "")
            .Replace("DTU", "")
            .Replace("get", "")
            .Replace(",", " ")
            .Replace("]", "")
            .Replace("?", "")
            .Replace("UART", "")
            .Replace("[", "")
            .Replace("TT", "")
            .Replace("TE", "")
            .Replace("IOTDATA", "");
            _str = System.Text.RegularExpressions.Regex.Replace(_str, @"\^IOTDATA=[0-9]{1,},", "");
            _str = System.Text.RegularExpressions.Regex.Replace(_str, @"[^0-9a-zA-Z]", "").ToUpper();

            string str2Ir = (deficitStringIr + _str).Replace(" ", "").Trim();
            if (isDebug)
            {
                MessageBox.Show("LE2147:" + str2Ir);
            }

            //20201029產生漏掉SN的問題，因此加上這部分------------------------------------------------
            string regex = "A55A(\\s)*[A-Fa-f0-9]{2}(\\s)*[A-Fa-f0-9]{2}(\\s)*A55A";
            // Puts a space before each outer header whose payload starts with another A55A, such
            // as "A55A0C09A55A...". Every copy of the matched text in the string gets the space,
            // and the inner headers stay attached to their outer frame.
            MatchCollection mc = Regex.Matches(str2Ir, regex, RegexOptions.IgnoreCase | RegexOptions.Compiled);
            foreach (Match ma in mc)
            {
                str2Ir = str2Ir.Replace(ma.ToString(), " " + ma.ToString());
            }
            if (isDebug)
            {
                MessageBox.Show("str2Ir\n" + str2Ir);
            }
            string _strToBeSplit = str2Ir.Trim();
            if (isDebug)
            {
                MessageBox.Show("_strToBeSplit\n" + _strToBeSplit);
            }
            listDataTempArrayIr = System.Text.RegularExpressions.Regex.Split(_strToBeSplit, " ", RegexOptions.IgnoreCase);
            deficitStringIr = "";

            for (int i = 0; i < (listDataTempArrayIr.Length); i++)
            {
                if (isDebug)
                {
                    MessageBox.Show("Lazy001.2\n" + listDataTempArrayIr[i]);
                }

                if (listDataTempArrayIr[i].Length > 6)
                {
                    if (isDebug)
                    {
                        MessageBox.Show("Lazy001.5\n" + listDataTempArrayIr[i]);
                    }

                    if (listDataTempArrayIr[i].Substring(0, 4).Equals("A55A"))
                    {
                        // A length byte under 4 cannot cover the header and type byte, so the
                        // piece is noise and is dropped.
                        if (Convert.ToInt32(listDataTempArrayIr[i].Substring(4, 2), 16) < 4)
                        {
                            continue;
                        }
                        if ((Convert.ToInt32(listDataTempArrayIr[i].Substring(4, 2), 16) * 2) <= listDataTempArrayIr[i].Length)
                        {
                            // Text after the stated length, such as the start of the next
                            // frame, is carried over to the next read.
                            deficitStringIr += listDataTempArrayIr[i].Substring(Convert.ToInt32(listDataTempArrayIr[i].Substring(4, 2), 16) * 2);
                            listDataTempArrayIr[i] = listDataTempArrayIr[i].Substring(0, (Convert.ToInt32(listDataTempArrayIr[i].Substring(4, 2), 16) * 2));
                            if (isDebug)
                            {
                                MessageBox.Show("Lazy002\n" + listDataTempArrayIr[i]);
                            }
                            if (HandleData.CheckIridiumData(listDataTempArrayIr[i]))
                            {
                                listDataSetIr.Enqueue(listDataTempArrayIr[i]);
                            }
                        }
                        else
                        {
                            deficitStringIr += listDataTempArrayIr[i];
                        }
                    }
                    else
                    {
                        //大於801表示真的是FZ
                        if (listDataTempArrayIr[i].Length >= 801 && !listDataTempArrayIr[i].Contains("A55A"))
                        {
                            listDataTempArrayIr[i] = "";
                        }
                        deficitStringIr += listDataTempArrayIr[i];
                    }
                }
                else
                {
                    deficitStringIr += listDataTempArrayIr[i];
                }
            }
        }



        /// <summary>
        /// Returns the oldest queued frame, or an empty string when there is none.
        /// </summary>
        public String GetSerialFrameWithoutSpaceIr()
        {
            String result = "";
            if (!listDataSetIr.IsEmpty)
            {
                listDataSetIr.TryDequeue(out result);
            }
            return result;
        }

        /// <summary>
        /// Dequeues one frame and spaces it into byte pairs. Example: "A55A0501FB" becomes "A5 5A
        /// 05 01 FB".
        /// </summary>
        public String GetSerialFrameWithSpaceIr()
        {
            String result = "";
            if (!listDataSetIr.IsEmpty)
            {
                listDataSetIr.TryDequeue(out result);
            }
            return InsertFormatIr(result, 2, " ");
        }



        /// <summary>
        /// Turns each byte into two uppercase hex digits and a trailing space.
        /// </summary>
        private String BytesToTextIr(List<byte> bytesBufferIr)
        {

            String tempsss = "";
            foreach (byte a in bytesBufferIr)
            {
                tempsss = tempsss + Convert.ToString(a, 16).PadLeft(2, '0').ToUpper() + " ";

            }
            return tempsss;
        }



        /// <summary>
        /// Groups text by interval characters with value between the groups. Null or empty input
        /// comes back unchanged.
        /// </summary>
        private string InsertFormatIr(string input, int interval, string value)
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
