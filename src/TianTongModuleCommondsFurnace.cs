/*
 * Reassembles 5-byte frames that start A55A05 from serial byte chunks and queues those that
 * HandleData.CheckIridiumData accepts. AddSerialData converts each chunk to uppercase hex and
 * appends it to the text carried in deficitString. It then splits at A55A markers on byte
 * boundaries and carries over any incomplete tail. The two getters each dequeue one frame from the
 * shared queue, either packed or spaced by byte.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace GarvaNia
{
    public class TianTongModuleCommondsFurnace
    {
        private string[] listDataTempArray;

        /// <summary>
        /// Holds leftover hex between calls; it is joined to the new chunk and then rebuilt from
        /// scratch on each call.
        /// </summary>
        private string deficitString = "";

        /// <summary>
        /// AddSerialData fills this queue and the getters drain it one frame at a time; being
        /// concurrent, it allows the two sides to run on different threads.
        /// </summary>
        private readonly ConcurrentQueue<string> listDataSet = new ConcurrentQueue<string>();

        public void AddSerialData(List<byte> recvListByte)
        {
            // A space follows every byte, so a 3-byte chunk becomes "A5 5A 05 ".
            var strRecv = BytesToText(recvListByte);
            // Splitting just before each A55A that starts on a byte boundary makes every piece
            // after the first start at a frame marker.
            listDataTempArray = Regex.Split(Regex.Replace((deficitString + strRecv).Replace(" ", "").Trim(), "(?<=^([0-9A-F]{2})*)A55A", " A55A").Trim(), " ",
                RegexOptions.IgnoreCase);
            deficitString = "";

            // Only pieces longer than 8 characters are examined; shorter ones stay whole in
            // deficitString until more data extends them.
            for (var i = 0; i < listDataTempArray.Length; i++)
                if (listDataTempArray[i].Length > 8)
                    //头帧和长度：A55A+05
                    if (listDataTempArray[i].Substring(0, 4).Equals("A55A"))
                    {
                        //获取解析正文数据
                        var tmpLen = Convert.ToInt32(listDataTempArray[i].Substring(4, 2), 16) * 2;
                        // For A55A05…, 0x05 * 2 gives 10 characters; a piece with fewer characters
                        // is carried over whole.
                        if (tmpLen > listDataTempArray[i].Length)
                        {
                            deficitString += listDataTempArray[i];
                        }
                        else
                        {
                            var tag05 = listDataTempArray[i].Substring(4, 2).Equals("05");
                            // A complete piece whose length byte is anything other than 05 is not
                            // carried over, so it is discarded.
                            if (tag05)
                            {
                                // Keeps only the first 10 characters; anything after them in this
                                // piece, such as the start of the next frame, is carried over.
                                deficitString += listDataTempArray[i].Substring(tmpLen);
                                listDataTempArray[i] = listDataTempArray[i].Substring(0, Convert.ToInt32(listDataTempArray[i].Substring(4, 2), 16) * 2);
                                // Frames that fail HandleData.CheckIridiumData are dropped rather
                                // than carried over.
                                if (HandleData.CheckIridiumData(listDataTempArray[i]))
                                    listDataSet.Enqueue(listDataTempArray[i]);
                            }
                            
                        }
                    }
                    else
                    {
                        // Text before the first marker is carried, except a piece of 801
                        // characters or more with no A55A anywhere, which is cleared first.
                        if (listDataTempArray[i].Length >= 801 && !listDataTempArray[i].Contains("A55A"))
                            listDataTempArray[i] = "";
                        deficitString += listDataTempArray[i];
                    }
                else
                    deficitString += listDataTempArray[i];

        }

        /// <summary>
        /// Returns the oldest frame without spaces, or "" when nothing is queued.
        /// </summary>
        public string GetSerialFrameWithoutSpace()
        {
            var strData = "";

            if (!listDataSet.IsEmpty)
                listDataSet.TryDequeue(out strData);

            return strData;
        }
        /// <summary>
        /// Returns the oldest frame with a space after each byte pair except the last; "" stays "".
        /// </summary>
        public string GetSerialFrameWithSpace()
        {
            var strData = "";

            if (!listDataSet.IsEmpty)
                listDataSet.TryDequeue(out strData);

            return InsertFormat(strData, 2, " ");
        }

        private string BytesToText(List<byte> bytesBuffer)
        {
            var strRecv = "";
            // Each byte becomes two uppercase hex digits followed by a space; padding makes 0x0A
            // give "0A" rather than "A".
            foreach (var b in bytesBuffer) strRecv += Convert.ToString(b, 16).PadLeft(2, '0').ToUpper() + " ";

            return strRecv;
        }

        private string InsertFormat(string input, int interval, string value)
        {
            if (!string.IsNullOrEmpty(input))
            {
                // The step is interval + 1 because each insert shifts the later text by one. For
                // "A55A05", inserts land at 2 and then 5, giving "A5 5A 05".
                for (var i = interval; i < input.Length; i = i + interval + 1) input = input.Insert(i, value);
                return input;
            }

            return input;
        }
    }
}
