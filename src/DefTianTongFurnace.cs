/*
 * Unpacks nested frames in two stages. AddSerialDataByteListTT turns each read into hex, joins it
 * to the text carried over from the last read, and cuts complete outer A55A frames of type 02. It
 * queues the payload of each frame that passes HandleData.CheckIridiumData. Each Get call moves at
 * most one payload into a private Furnace and returns at most one frame from it, wrapped by
 * HandleData.AddIridiumCover.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace GarvaNia
{
    public class DefTianTongFurnace
    {
        /// <summary>
        /// This is the inner parser that the Get methods feed. Frames it has parsed stay in its own
        /// queue from one call to the next.
        /// </summary>
        Furnace furnace = new Furnace();

        String[] listDataTempArrayDTT = null;
        /// <summary>
        /// Hex text without spaces, kept between reads. It holds partial frames, text after a
        /// complete frame, and pieces that do not start with an 02 header.
        /// </summary>
        private String deficitStringDTT = "";

        //最後送出
        private ConcurrentQueue<String> listDataSetDTT = new ConcurrentQueue<string>();
        //內部提取
        private ConcurrentQueue<String> listDataSetDTT_Inner = new ConcurrentQueue<string>();

        public void AddSerialDataByteListTT(List<byte> recvListByte)
        {
            string strProcessing = HandleData.ConvertByteListToHexStringWithSpace(recvListByte);
            string str2Ir = (deficitStringDTT + strProcessing).Replace(" ", "").Trim();

            // A space is inserted only before headers whose third byte is 02 and that start on a
            // byte boundary.
            string regex = "(?<=^([0-9A-F]{2})*)A55A(\\s)*[A-Fa-f0-9]{2}(\\s)*02";
            str2Ir = Regex.Replace(str2Ir, regex, " $0", RegexOptions.IgnoreCase);
            string _strToBeSplit = str2Ir.Trim();
            listDataTempArrayDTT = System.Text.RegularExpressions.Regex.Split(_strToBeSplit, " ", RegexOptions.IgnoreCase);
            // The carry is rebuilt from this read's pieces in their order, so an unfinished frame
            // is joined with the next read.
            deficitStringDTT = "";

            for (int i = 0; i < (listDataTempArrayDTT.Length); i++)
            {
                // Pieces of up to 8 characters are carried over untouched until more data arrives.
                if (listDataTempArrayDTT[i].Length > 8)
                {
                    if (listDataTempArrayDTT[i].Substring(0, 4).Equals("A55A") && listDataTempArrayDTT[i].Substring(6, 2).Equals("02"))
                    {
                        // A length byte under 4 cannot cover the header and type byte, so the
                        // piece is noise and is dropped.
                        if (Convert.ToInt32(listDataTempArrayDTT[i].Substring(4, 2), 16) < 4)
                        {
                            continue;
                        }
                        if ((Convert.ToInt32(listDataTempArrayDTT[i].Substring(4, 2), 16) * 2) <= listDataTempArrayDTT[i].Length)
                        {
                            // Text after the stated length, such as the start of the next
                            // frame, is carried over to the next read.
                            deficitStringDTT += listDataTempArrayDTT[i].Substring(Convert.ToInt32(listDataTempArrayDTT[i].Substring(4, 2), 16) * 2);
                            listDataTempArrayDTT[i] = listDataTempArrayDTT[i].Substring(0, (Convert.ToInt32(listDataTempArrayDTT[i].Substring(4, 2), 16) * 2));
                            if (HandleData.CheckIridiumData(listDataTempArrayDTT[i]))
                            {
                                // Keeps only the payload: it skips the 8 characters of A55A,
                                // length and type, and drops the last byte. Example: length 08
                                // gives a 16-character frame, whose payload is the 6 characters (3
                                // bytes) from offset 8.
                                listDataSetDTT.Enqueue(listDataTempArrayDTT[i].Substring(8, (Convert.ToInt32(listDataTempArrayDTT[i].Substring(4, 2), 16) * 2) - 10));
                            }
                        }
                        else
                        {
                            deficitStringDTT += listDataTempArrayDTT[i];
                        }
                    }
                    else
                    {
                        //大於801表示真的是FZ
                        // The split puts every 02 header at the start of a piece, so a piece here
                        // holds none, and at 801 characters it is dropped.
                        if (listDataTempArrayDTT[i].Length >= 801)
                        {
                            listDataTempArrayDTT[i] = "";
                        }
                        deficitStringDTT += listDataTempArrayDTT[i];
                    }
                }
                else
                {
                    deficitStringDTT += listDataTempArrayDTT[i];
                }
            }
        }



        /// <summary>
        /// Dequeues one payload, spaces it into pairs and feeds its bytes to the inner Furnace. It
        /// then takes one frame from that Furnace, which may come from an earlier payload. The
        /// result is empty when the Furnace holds no frame, even if a payload was just fed in.
        /// </summary>
        public String GetSerialFrameWithoutSpaceTT()
        {
            String result = "";
            String temp = "";
            if (!listDataSetDTT.IsEmpty)
            {
                listDataSetDTT.TryDequeue(out result);
            }

            if (!string.IsNullOrEmpty(result))
            {
                furnace.AddSerialData(HandleData.ConvertHexStringWithSpaceToByteList(InsertFormatTT(result, 2, " ")));
            }

            string _innerFrame = furnace.GetSerialFrameWithSpace();
            if (!string.IsNullOrEmpty(_innerFrame))
            {
                temp = HandleData.AddIridiumCover(_innerFrame).Trim().Replace(" ", "");
            }

            return temp;
        }


        /// <summary>
        /// Counts only payloads not yet handed to the inner Furnace. Frames already waiting in the
        /// Furnace are not included.
        /// </summary>
        public int GetCount()
        {
            return listDataSetDTT.Count;
        }

        /// <summary>
        /// Runs the same steps as GetSerialFrameWithoutSpaceTT, then spaces the covered frame into
        /// byte pairs. An empty result stays empty.
        /// </summary>
        public String GetSerialFrameWithSpaceTT()
        {
            String result = "";
            String temp = "";

            if (!listDataSetDTT.IsEmpty)
            {
                listDataSetDTT.TryDequeue(out result);
            }

            if (!string.IsNullOrEmpty(result))
            {
                furnace.AddSerialData(HandleData.ConvertHexStringWithSpaceToByteList(InsertFormatTT(result, 2, " ")));
            }

            string _innerFrame = furnace.GetSerialFrameWithSpace();
            if (!string.IsNullOrEmpty(_innerFrame))
            {
                temp = HandleData.AddIridiumCover(_innerFrame).Trim().Replace(" ", "");
            }
            return InsertFormatTT(temp, 2, " ");
        }



        /// <summary>
        /// Renders each byte as two uppercase hex digits plus a space. Example: 0x0F, 0xA5 gives
        /// "0F A5 ".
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
        /// Splits text into groups of interval characters with value between them. Null or empty
        /// input is returned as it is.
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
