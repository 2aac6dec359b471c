/*
 * Reassembles hex-text frames from serial byte chunks that arrive in pieces, and queues the
 * complete frames that are accepted. AddSerialData turns each chunk into uppercase hex and joins
 * it to the text kept back from the previous call. It then splits the text at A55A start markers
 * and keeps incomplete or unmatched leftovers in deficitString for the next call. Only frames
 * whose length byte is 0A, followed by 05, and which pass HandleData.CheckIridiumData are queued.
 * Each getter call removes one frame from the shared queue.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace GarvaNia
{
    public class SatelliteSignalFurnace
    {
        private string[] listDataTempArray;

        /// <summary>
        /// Hex text, without spaces, held back because it may be the start of a frame whose
        /// remaining bytes have not arrived yet; it is prepended to the next chunk.
        /// </summary>
        private string deficitString = "";

        /// <summary>
        /// AddSerialData adds frames here and the getters take them out in arrival order; a
        /// concurrent queue allows enqueue and dequeue on different threads.
        /// </summary>
        private readonly ConcurrentQueue<string> listDataSet = new ConcurrentQueue<string>();

        public void AddSerialData(List<byte> recvListByte)
        {
            var strRecv = BytesToText(recvListByte);
            // Spaces are stripped, then one is put before every A55A that starts on a byte
            // boundary, so splitting on spaces yields pieces that each begin at a start marker,
            // except possibly the first.
            listDataTempArray = Regex.Split(Regex.Replace((deficitString + strRecv).Replace(" ", "").Trim(), "(?<=^([0-9A-F]{2})*)A55A", " A55A").Trim(), " ",
                RegexOptions.IgnoreCase);
            // Cleared once its text is inside the pieces; every piece that should survive is
            // appended back below.
            deficitString = "";

            // Pieces of 8 characters or fewer hold at most the marker, the length byte and the tag
            // byte, so they are carried whole until more data extends them.
            for (var i = 0; i < listDataTempArray.Length; i++)
                if (listDataTempArray[i].Length > 8)
                    //头帧和长度：A55A+0A05
                    if (listDataTempArray[i].Substring(0, 4).Equals("A55A"))
                    {
                        //获取解析正文数据
                        var tmpLen = Convert.ToInt32(listDataTempArray[i].Substring(4, 2), 16) * 2;
                        // The length byte counts whole bytes, so doubling it gives hex characters.
                        // For A55A0A05…, 0x0A = 10 bytes = 20 characters; a shorter piece is
                        // carried over to wait for its remaining bytes.
                        if (tmpLen > listDataTempArray[i].Length)
                        {
                            deficitString += listDataTempArray[i];
                        }
                        else
                        {
                            var tag0A = listDataTempArray[i].Substring(4, 2).Equals("0A");
                            var tag05 = listDataTempArray[i].Substring(6, 2).Equals("05");
                            // A complete piece without the 0A 05 bytes is neither queued nor
                            // carried over, so it is discarded.
                            if (tag0A && tag05)
                            {
                                // Cuts trailing characters beyond the stated length. Because tag0A
                                // holds here, the cut is always at 20 characters. The cut-off text,
                                // such as the start of the next frame, is carried over.
                                deficitString += listDataTempArray[i].Substring(tmpLen);
                                listDataTempArray[i] = listDataTempArray[i].Substring(0, Convert.ToInt32(listDataTempArray[i].Substring(4, 2), 16) * 2);
                                // Only the trimmed 20 characters are validated; a rejected frame
                                // is dropped rather than carried.
                                if (HandleData.CheckIridiumData(listDataTempArray[i]))
                                    listDataSet.Enqueue(listDataTempArray[i]);
                            }
                            
                        }
                    }
                    else
                    {
                        // Text that does not start with a marker is normally carried, but a piece
                        // of 801 characters or more with no A55A anywhere is emptied first so it
                        // is not carried.
                        if (listDataTempArray[i].Length >= 801 && !listDataTempArray[i].Contains("A55A"))
                            listDataTempArray[i] = "";
                        deficitString += listDataTempArray[i];
                    }
                else
                    deficitString += listDataTempArray[i];

        }

        /// <summary>
        /// Returns the oldest queued frame as packed hex, or "" when the queue is empty.
        /// </summary>
        public string GetSerialFrameWithoutSpace()
        {
            var strData = "";

            if (!listDataSet.IsEmpty)
                listDataSet.TryDequeue(out strData);

            return strData;
        }
        /// <summary>
        /// Same dequeue, but the frame is returned with a space between byte pairs; an empty result
        /// passes through unchanged.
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
            // Each byte becomes two uppercase hex digits plus a space, e.g. 0x05 gives "05 "; an
            // empty list yields "".
            foreach (var b in bytesBuffer) strRecv += Convert.ToString(b, 16).PadLeft(2, '0').ToUpper() + " ";

            return strRecv;
        }

        private string InsertFormat(string input, int interval, string value)
        {
            if (!string.IsNullOrEmpty(input))
            {
                // Each insert lengthens the string by one, so the step is interval + 1. For
                // "A55A0A", inserts land at 2 and then 5, giving "A5 5A 0A" with no trailing
                // space.
                for (var i = interval; i < input.Length; i = i + interval + 1) input = input.Insert(i, value);
                return input;
            }

            return input;
        }
    }
}
