/*
 * Cuts A55A frames from modem output that arrives either as raw bytes (AddSerialDataByteListIr) or
 * as text (AddSerialDataStringIr). Both paths strip the input down to uppercase hex and put the
 * carried text in front. They split before each outer header that is followed two bytes later by
 * another A55A, and queue every complete frame that passes HandleData.CheckIridiumData. The two
 * paths share the carry and the queue, so text left by one is joined to the next input of either.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;

namespace GarvaNia
{
    public class IridiumFurnace
    {
        String[] listDataTempArrayIr = null;
        /// <summary>
        /// Hex text carried between calls. Each Add call puts it in front of the new input and then
        /// rebuilds it from the pieces it could not finish.
        /// </summary>
        private String deficitStringIr = "";
        private ConcurrentQueue<String> listDataSetIr = new System.Collections.Concurrent.ConcurrentQueue<string>();



        public void AddSerialDataByteListIr(List<byte> recvListByte)
        {
            string strProcessing = BytesToTextIr(recvListByte);
            // A local set to false, so every MessageBox block in this method is skipped.
            bool isDebug = false;

            // Strips modem prefixes and separators before the hex is joined. None of these words
            // is made of hex digits alone, so the hex itself is left whole.
            string _str = strProcessing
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
            // On this path the text holds only hex digits and spaces, so the word removals above
            // match nothing and only the spaces are dropped. The uppercase matters because the
            // A55A test below compares case-sensitively.
            _str = System.Text.RegularExpressions.Regex.Replace(_str, @"[^0-9a-zA-Z]", "").ToUpper();

            string str2Ir = (deficitStringIr + _str).Replace(" ", "").Trim();
            if (isDebug)
            {
                MessageBox.Show("LE1860:" + str2Ir);
            }

            //20201029產生漏掉SN的問題，因此加上這部分------------------------------------------------
            string regex = "A55A(\\s)*[A-Fa-f0-9]{2}(\\s)*[A-Fa-f0-9]{2}(\\s)*A55A";
            // Marks each outer header whose payload opens with another A55A, such as
            // "A55A0C02A55A...". String.Replace puts a space before every copy of the matched
            // text, and an inner A55A gets no space, so it stays inside its outer frame. A header
            // not followed by A55A is not split off, and the pattern is not tied to even offsets.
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
            // The carry is cleared here and refilled from the pieces in order, so unfinished text
            // keeps its place in the stream.
            deficitStringIr = "";

            for (int i = 0; i < (listDataTempArrayIr.Length); i++)
            {
                if (isDebug)
                {
                    MessageBox.Show("Lazy001.2\n" + listDataTempArrayIr[i]);
                }

                // Pieces of up to 6 characters are carried over untouched, so a header cut off by
                // the end of a read is rejoined on the next call.
                if (listDataTempArrayIr[i].Length > 6)
                {
                    if (isDebug)
                    {
                        MessageBox.Show("Lazy001.5\n" + listDataTempArrayIr[i]);
                    }

                    if (listDataTempArrayIr[i].Substring(0, 4).Equals("A55A"))
                    {
                        // Length byte L means the frame is 2L hex characters long. Example:
                        // "A55A05..." needs at least 10 characters, and anything after them is
                        // carried over. A length byte under 4 cannot cover the header and type
                        // byte, so the piece is noise and is dropped.
                        if (Convert.ToInt32(listDataTempArrayIr[i].Substring(4, 2), 16) < 4)
                        {
                            continue;
                        }
                        if ((Convert.ToInt32(listDataTempArrayIr[i].Substring(4, 2), 16) * 2) <= listDataTempArrayIr[i].Length)
                        {
                            // Text after the stated length, such as the start of the next
                            // frame, is carried over to the next read.
                            deficitStringIr += listDataTempArrayIr[i].Substring(Convert.ToInt32(listDataTempArrayIr[i].Substring(4, 2), 16) * 2);
                            // A frame that follows this one inside the same piece stays in the
                            // carry. It is parsed on the next call, once the carry is put in front
                            // of new input.
                            listDataTempArrayIr[i] = listDataTempArrayIr[i].Substring(0, (Convert.ToInt32(listDataTempArrayIr[i].Substring(4, 2), 16) * 2));
                            if (isDebug)
                            {
                                MessageBox.Show("Lazy002\n" + listDataTempArrayIr[i]);
                            }
                            // Frames that fail HandleData.CheckIridiumData are dropped, not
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
                            // A piece with no A55A anywhere is emptied once it reaches 801
                            // characters; shorter ones wait in the carry.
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
        /// This text path splits and queues frames the same way as AddSerialDataByteListIr, but
        /// here the word removals act on modem text. Example: "DTU get=[A55A0501FB]" loses "DTU
        /// get=[" and "]", which leaves "A55A0501FB".
        /// </summary>
        public void AddSerialDataStringIr(String recvString)
        {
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
                MessageBox.Show("LE1952:" + str2Ir);
            }

            //20201029產生漏掉SN的問題，因此加上這部分------------------------------------------------
            string regex = "A55A(\\s)*[A-Fa-f0-9]{2}(\\s)*[A-Fa-f0-9]{2}(\\s)*A55A";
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
        /// Returns the oldest whole frame, or an empty string when none is queued.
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
        /// Dequeues like GetSerialFrameWithoutSpaceIr and spaces the frame into byte pairs. An
        /// empty result is returned as it is.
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
        /// Renders each byte as two uppercase hex digits followed by a space. Example: 0x5A, 0x03
        /// gives "5A 03 ".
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
        /// Adds value after each group of interval characters. The index moves by interval + 1 to
        /// step past the text just inserted. Null or empty input is returned unchanged.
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
