/*
 * Reads a capture file of hex text, turns it into bytes and hands them to a Furnace 50 bytes at a
 * time, as serial reads would arrive. After each chunk it takes every frame the Furnace has
 * finished, prints a summary line chosen by the frame's flag and passes the frame on to the CSV
 * writer. At the end it lists every CSV file under the output folder. It returns 2 on a wrong
 * argument count and 0 otherwise.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace GarvaNia.Examples
{
    /// <summary>
    /// Decodes a capture of the radio link as the ground station does: the bytes go to a Furnace
    /// in chunks, each frame it cuts out is decoded by Translator, and the F2, F3 and F4 frames
    /// are written to CSV by HandleData.TransAndWriteResultToCSV.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            // Exactly two arguments are needed: the capture file and the output folder.
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: DecodeCapture.exe CAPTURE_FILE OUTPUT_FOLDER");
                return 2;
            }
            // Splits on spaces, tabs and line breaks and drops the empty pieces, then joins with
            // single spaces. A capture wrapped over many lines or with double spaces, such as "A5
            // 5A\r\n07", becomes "A5 5A 07", the one-space form the byte converter reads.
            string capture = string.Join(" ", File.ReadAllText(args[0]).Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
            List<byte> bytes = HandleData.ConvertHexStringWithSpaceToByteList(capture);
            string output = Path.GetFullPath(args[1]);
            Directory.CreateDirectory(output);

            var furnace = new Furnace();
            // A frame may straddle two chunks; the Furnace keeps the unfinished part until the
            // next AddSerialData call completes it.
            const int chunk = 50;
            for (int i = 0; i < bytes.Count; i += chunk)
            {
                // Math.Min shortens the last chunk: 120 bytes go in as 50, 50 and 20.
                furnace.AddSerialData(bytes.GetRange(i, Math.Min(chunk, bytes.Count - i)));
                // One chunk can finish several frames, so the queue is drained before the next
                // chunk is added.
                while (furnace.GetCount() > 0)
                {
                    string frame = furnace.GetSerialFrameWithSpace();
                    var t = new Translator(frame);
                    if (t.FrameFlag == "F4")
                    {
                        Console.WriteLine("F4 glider {0} profile {1}: voltage {2:0.0} V, longitude {3:0.000}, latitude {4:0.000}",
                            t.Gnumber, t.SFgongzuopoumian, t.SFdianya, t.SFjingdu, t.SFweidu);
                    }
                    else if (t.FrameFlag == "F3" || t.FrameFlag == "F2")
                    {
                        Console.WriteLine("{0} glider {1} profile {2}: depth {3:0.0} m, CTD temperature {4:0.00}, voltage {5:0.0} V",
                            t.FrameFlag, t.Gnumber, t.LFgongzuopoumian, t.LFshendu, t.LFctdwendu, t.LFdianya);
                    }
                    else
                    {
                        // Any other flag gets only its flag and glider number.
                        Console.WriteLine("{0} glider {1}", t.FrameFlag, t.Gnumber);
                    }
                    // Every frame goes to the writer whatever its flag; it writes nothing for
                    // flags other than F2, F3 and F4. The writer puts its files in a subfolder
                    // named from the CSV file name and the date suffix.
                    HandleData.TransAndWriteResultToCSV(DateTime.Today, frame, Path.Combine(output, "capture.csv"), DateTime.Today.ToString("yyyyMMdd"));
                }
            }

            // AllDirectories is needed because the CSV files sit in that subfolder and not in the
            // output folder itself.
            foreach (string file in Directory.GetFiles(output, "*.csv", SearchOption.AllDirectories))
            {
                Console.WriteLine("wrote " + file);
            }
            return 0;
        }
    }
}
