/*
 * Watches a character stream for the words DTU and SMS and records which one was seen last.
 * AddSerialData joins each read from HandleData.ConvertByteListToCharacterString to the text kept
 * from earlier reads that had no match. A match sets the status and clears the kept text, and a
 * read with no match sets the status to empty. Nothing in this class adds to the frame queue; the
 * Get methods only take from it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace GarvaNia
{
    public class HaveCharacterFurnace
    {
        private String deficitString = "";
        private string strDTUSMSstatus = "";
        public ConcurrentQueue<String> listDataSet = new ConcurrentQueue<string>();

        public void AddSerialData(List<byte> recvListByte)
        {
            // DTU is tested first, so text that holds both words reports DTU. While neither word
            // appears, the kept text grows with every read.
            string c = deficitString + HandleData.ConvertByteListToCharacterString(recvListByte);

            if (c.Contains("DTU"))
            {
                strDTUSMSstatus = "DTU";
                // A found keyword sets the status and drops the accumulated text, so the next
                // read starts afresh.
                deficitString = "";
            }
            else if (c.Contains("SMS"))
            {
                strDTUSMSstatus = "SMS";
                deficitString = "";
            }
            else
            {
                deficitString = c;
                strDTUSMSstatus = "";
            }
        }



        /// <summary>
        /// The value reflects only the latest AddSerialData call.
        /// </summary>
        public string GetDTUSMSstatus()
        {
            return strDTUSMSstatus;
        }



        public String GetSerialFrameWithoutSpace()
        {
            String result = "";
            if (!listDataSet.IsEmpty)
            {
                listDataSet.TryDequeue(out result);
            }
            return result;
        }

        /// <summary>
        /// Dequeues one entry and spaces it into pairs. An empty queue gives an empty string.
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



        private String BytesToText(List<byte> bytesBuffer)
        {
            String tempsss = "";
            foreach (byte a in bytesBuffer)
            {
                tempsss = tempsss + Convert.ToString(a, 16).PadLeft(2, '0').ToUpper() + " ";
            }
            return tempsss;
        }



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
