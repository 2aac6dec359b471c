/*
 * Cuts A55A frames from a serial byte stream and queues the whole frames that pass
 * HandleData.CheckIridiumData. Each read is turned into hex by
 * HandleData.ConvertByteListToHexStringWithSpace, joined to the text carried from the last read,
 * and split before every byte-aligned header of type 02. Each piece that starts with A55A is then
 * cut to length by its length byte. Unlike DefTianTongFurnace, the frame keeps its header and
 * check byte, and no inner parsing follows.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace GarvaNia
{
    public class TianTongFurnace
    {
        String[] listDataTempArrayTT = null;
        /// <summary>
        /// Hex text without spaces, carried between reads and rebuilt by every
        /// AddSerialDataByteListTT call.
        /// </summary>
        private String deficitStringTT = "";
        private ConcurrentQueue<String> listDataSetTT = new ConcurrentQueue<string>();

        public void AddSerialDataByteListTT(List<byte> recvListByte)
        {
            string strProcessing = HandleData.ConvertByteListToHexStringWithSpace(recvListByte);

            string str2Ir = (deficitStringTT + strProcessing).Replace(" ", "").Trim();

            //20201029產生漏掉SN的問題，因此加上這部分------------------------------------------------
            // TianTong frames are type 02, as in DefTianTongFurnace, and their payload need not
            // start with an inner A55A, so a space goes before every 02 header that starts on a
            // byte boundary.
            string regex = "(?<=^([0-9A-F]{2})*)A55A(\\s)*[A-Fa-f0-9]{2}(\\s)*02";
            // Example: "A55A0802..." at an even offset becomes " A55A0802...". A header of another
            // type stays inside the piece before it.
            str2Ir = Regex.Replace(str2Ir, regex, " $0", RegexOptions.IgnoreCase);
            string _strToBeSplit = str2Ir.Trim();
            listDataTempArrayTT = System.Text.RegularExpressions.Regex.Split(_strToBeSplit, " ", RegexOptions.IgnoreCase);
            deficitStringTT = "";

            for (int i = 0; i < (listDataTempArrayTT.Length); i++)
            {
                // Pieces of up to 6 characters are carried over untouched.
                if (listDataTempArrayTT[i].Length > 6)
                {
                    // The type byte is not checked again here. A non-02 header at the very start
                    // of the joined text is therefore cut and checked in the same way.
                    if (listDataTempArrayTT[i].Substring(0, 4).Equals("A55A"))
                    {
                        // A length byte under 4 cannot cover the header and type byte, so the
                        // piece is noise and is dropped.
                        if (Convert.ToInt32(listDataTempArrayTT[i].Substring(4, 2), 16) < 4)
                        {
                            continue;
                        }
                        if ((Convert.ToInt32(listDataTempArrayTT[i].Substring(4, 2), 16) * 2) <= listDataTempArrayTT[i].Length)
                        {
                            // Text after the stated length, such as the start of the next
                            // frame, is carried over to the next read.
                            deficitStringTT += listDataTempArrayTT[i].Substring(Convert.ToInt32(listDataTempArrayTT[i].Substring(4, 2), 16) * 2);
                            // A later frame in the same piece stays in the carry and is parsed on
                            // the next call.
                            listDataTempArrayTT[i] = listDataTempArrayTT[i].Substring(0, (Convert.ToInt32(listDataTempArrayTT[i].Substring(4, 2), 16) * 2));
                            if (HandleData.CheckIridiumData(listDataTempArrayTT[i]))
                            {
                                listDataSetTT.Enqueue(listDataTempArrayTT[i]);
                            }
                        }
                        else
                        {
                            deficitStringTT += listDataTempArrayTT[i];
                        }
                    }
                    else
                    {
                        //大於801表示真的是FZ
                        if (listDataTempArrayTT[i].Length >= 801 && !listDataTempArrayTT[i].Contains("A55A"))
                        {
                            // A piece with no A55A is emptied at 801 characters; shorter ones stay
                            // in the carry.
                            listDataTempArrayTT[i] = "";
                        }
                        deficitStringTT += listDataTempArrayTT[i];
                    }
                }
                else
                {
                    deficitStringTT += listDataTempArrayTT[i];
                }
            }
        }



        /// <summary>
        /// Returns the oldest queued frame, or an empty string.
        /// </summary>
        public String GetSerialFrameWithoutSpaceTT()
        {
            String result = "";
            if (!listDataSetTT.IsEmpty)
            {
                listDataSetTT.TryDequeue(out result);
            }
            return result;
        }

        /// <summary>
        /// Performs the same dequeue, with the frame spaced into byte pairs.
        /// </summary>
        public String GetSerialFrameWithSpaceTT()
        {
            String result = "";
            if (!listDataSetTT.IsEmpty)
            {
                listDataSetTT.TryDequeue(out result);
            }
            return InsertFormatTT(result, 2, " ");
        }



        /// <summary>
        /// Renders each byte as two uppercase hex digits plus a space. Example: 0x02 gives "02 ".
        /// </summary>
        private String BytesToTextTT(List<byte> bytesBufferIr)
        {

            String tempsss = "";
            foreach (byte a in bytesBufferIr)
            {
                tempsss = tempsss + Convert.ToString(a, 16).PadLeft(2, '0').ToUpper() + " ";

            }
            return tempsss;
        }



        /// <summary>
        /// Null or empty input is returned unchanged; other text gets value after every interval
        /// characters.
        /// </summary>
        private string InsertFormatTT(string input, int interval, string value)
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
