/*
 * Checks the files HandleData writes: the CSV tables built from F2, F3 and F4 frames, and the XML
 * logs written by the WriteToXml family and FileWriter.Host. Each test class makes a fresh
 * temporary folder in its constructor and deletes it in Dispose, and xUnit creates a new instance
 * for every test, so no test sees another's files. The XML tests also point
 * Environment.CurrentDirectory at that folder, because the logs are written under it. Both XML
 * classes share one collection so they never run alongside the alarm test, which moves the current
 * directory.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Xunit;

namespace GarvaNia.Tests
{
    /// <summary>
    /// The XML logs use Environment.CurrentDirectory, and the alarm sound test moves it away, so
    /// the tests that change it or need it run one after another in this collection.
    /// </summary>
    [CollectionDefinition("CurrentDirectory")]
    public class CurrentDirectoryCollection
    {
    }

    public class CsvTests : IDisposable
    {
        /// <summary>
        /// A GUID in "N" form, 32 hex digits with no hyphens, keeps folders of parallel runs apart.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "garvania-" + Guid.NewGuid().ToString("N"));

        public CsvTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // Deletes recursively, because the writers create nested folders.
            Directory.Delete(folder, true);
        }

        string[] Lines(string name)
        {
            // Write passes folder/run.txt with the suffix "0812", and the writer places its tables
            // in folder/run_0812. Files are read with Encoding.Default, so the Chinese headers
            // compare equal only if the writer used that encoding too.
            return File.ReadAllLines(Path.Combine(folder, "run_0812", name), Encoding.Default);
        }

        void Write(string frame)
        {
            // A fixed base date keeps the date in each row predictable; the frame's day byte is
            // counted from it.
            HandleData.TransAndWriteResultToCSV(new DateTime(2026, 8, 1), frame, Path.Combine(folder, "run.txt"), "0812");
        }

        [Fact]
        public void WritesPerProfileAndMergedFilesWithOneHeader()
        {
            // Frames.Long sets bytes 10 and 11 to 0A 01, read little-endian as 0x010A = 266, which
            // gives the profile part 0266 of the file name; glider byte 0x0A gives 编号10.
            Write(Frames.Long(0xF3));
            // Byte 6 set to 2 shows up as the second column of the row and moves the row date two
            // days past the base date.
            Write(Frames.Long(0xF3, b => b[6] = 2));
            Write(Frames.Long(0xF2));
            // Short frame of profile 7, written to a file of its own.
            Write(Frames.Short(7));

            string[] record = Lines("编号10-剖面0266-记录长帧.csv");
            // The header is written only once: two F3 rows plus one header line make three lines.
            Assert.Equal(3, record.Length);
            Assert.StartsWith("编号,天,时,分,秒,", record[0]);
            Assert.StartsWith("A,0,", record[1]);
            Assert.StartsWith("A,2,", record[2]);
            // The time of day is written without padding, as 0:0:0.
            Assert.Contains("," + new DateTime(2026, 8, 3).ToShortDateString() + " 0:0:0,", record[2]);
            // With only one profile, the merged file holds the same lines as the per-profile file.
            Assert.Equal(record, Lines("编号10-合并剖面-记录长帧.csv"));

            // The F2 frame goes to separate per-profile and merged files: header plus one row
            // each.
            Assert.Equal(2, Lines("编号10-剖面0266-遥测长帧.csv").Length);
            Assert.Equal(2, Lines("编号10-合并剖面-遥测长帧.csv").Length);

            // The profile number is padded to four digits: 7 becomes 0007.
            string[] shortFrame = Lines("编号10-剖面0007-短帧.csv");
            Assert.Equal(2, shortFrame.Length);
            // Header and row must have the same column count, or the values would sit under the
            // wrong names.
            Assert.Equal(shortFrame[0].Split(',').Length, shortFrame[1].Split(',').Length);
            Assert.Equal(shortFrame, Lines("编号10-合并剖面-短帧.csv"));
        }

        [Fact]
        public void CtdDepthColumnHoldsTheCtdDepth()
        {
            foreach (byte flag in new byte[] { 0xF3, 0xF2 })
            {
                Write(Frames.Long(flag));
            }
            // Checks both an F3 per-profile file and the F2 merged file.
            foreach (string name in new[] { "编号10-剖面0266-记录长帧.csv", "编号10-合并剖面-遥测长帧.csv" })
            {
                string[] lines = Lines(name);
                string[] header = lines[0].Split(',');
                string[] row = lines[1].Split(',');
                Assert.Equal(header.Length, row.Length);
                // Columns are found by header name, not by position. The two depths differ
                // tenfold, so a swap between the 深度 and CTD深度 columns would fail here.
                Assert.Equal("1000", row[Array.IndexOf(header, "深度")]);
                Assert.Equal("100", row[Array.IndexOf(header, "CTD深度")]);
            }
        }

        [Fact]
        public void OtherFramesAndLowerCaseWriteNothing()
        {
            // Flags FA and FB, lowercase hex, and an empty string must all be skipped before the
            // writer creates the run_0812 folder.
            Write(Frames.Long(0xFA));
            Write(Frames.Long(0xFB));
            Write(Frames.Long(0xF3).ToLower());
            Write(Frames.Short(7).ToLower());
            Write("");
            Assert.False(Directory.Exists(Path.Combine(folder, "run_0812")));
        }
    }

    [Collection("CurrentDirectory")]
    public class XmlLogTests : IDisposable
    {
        /// <summary>
        /// Saved when the instance is built and put back in Dispose, so later tests see the
        /// original directory.
        /// </summary>
        readonly string before = Environment.CurrentDirectory;
        readonly string folder = Path.Combine(Path.GetTempPath(), "garvania-" + Guid.NewGuid().ToString("N"));

        public XmlLogTests()
        {
            Directory.CreateDirectory(folder);
            Environment.CurrentDirectory = folder;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = before;
            Directory.Delete(folder, true);
        }

        /// <summary>The one log file under Data/device, checked against the folder layout day/day+flag/day-hour.xml.</summary>
        XmlElement Entry(string device, string flag, int index = 0)
        {
            // Each test logs a device once per file, so exactly one XML file is expected under
            // Data/device.
            string[] files = Directory.GetFiles(Path.Combine(folder, "Data", device), "*.xml", SearchOption.AllDirectories);
            Assert.Single(files);
            // The path relative to the temp folder splits into Data, device, day, day+flag and a
            // file name that begins with the day and "-". That is five parts, and
            // parts[4].Substring(0, 9) is the 8-digit day plus the hyphen.
            string[] parts = files[0].Substring(folder.Length + 1).Split(Path.DirectorySeparatorChar);
            Assert.Equal(5, parts.Length);
            Assert.Matches("^[0-9]{8}$", parts[2]);
            Assert.Equal(parts[2] + flag, parts[3]);
            Assert.Equal(parts[2] + "-", parts[4].Substring(0, 9));
            var doc = new XmlDocument();
            doc.Load(files[0]);
            // index picks the n-th child of the root, so a second write to the same hour is found
            // appended at index 1.
            var entry = (XmlElement)doc.DocumentElement.ChildNodes[index];
            // The tm attribute is the folder's day followed by six more digits.
            Assert.Matches("^" + parts[2] + "[0-9]{6}$", entry.GetAttribute("tm"));
            return entry;
        }

        [Fact]
        public void ForwardLog()
        {
            HandleData.WriteToXml_uavlog_r("cmd", "A5 5A 06");
            HandleData.WriteToXml_uavlog_r("cmd", "A5 5A 07");
            // Forward logs use the flag 转发数据使用 in their folder name, and both writes land in one
            // file.
            XmlElement entry = Entry("Forward", "转发数据使用", 1);
            Assert.Equal("uavlog", entry.ParentNode.Name);
            Assert.Equal("r", entry.Name);
            Assert.Equal("A5 5A 07", entry.GetAttribute("cmd"));
        }

        [Fact]
        public void WriteToXmlPicksTheOverloadByItemCount()
        {
            // Five items: root name, element name, device folder, attribute name and value. No
            // path attribute is written.
            HandleData.WriteToXml(new[] { "log", "s", "Dev5", "cmd", "A5" });
            XmlElement five = Entry("Dev5", "全部收发");
            Assert.Equal("log", five.ParentNode.Name);
            Assert.Equal("s", five.Name);
            Assert.Equal("A5", five.GetAttribute("cmd"));
            Assert.False(five.HasAttribute("path"));

            // A sixth item becomes a path attribute.
            HandleData.WriteToXml(new[] { "log", "r", "Dev6", "data", "5A", "Iridium" });
            Assert.Equal("Iridium", Entry("Dev6", "全部收发").GetAttribute("path"));

            // With seven items the seventh replaces 全部收发 as the folder flag, and no path attribute
            // is written.
            HandleData.WriteToXml(new[] { "log", "r", "Dev7", "data", "5A", "Iridium", "天通" });
            XmlElement seven = Entry("Dev7", "天通");
            Assert.Equal("5A", seven.GetAttribute("data"));
            Assert.False(seven.HasAttribute("path"));

            // A missing value, a value of only whitespace and an empty forward value each write
            // nothing, not even the device folder.
            HandleData.WriteToXml(new[] { "log", "r", "Dev4", "data" });
            HandleData.WriteToXml(new[] { "log", "r", "Blank", "data", " " });
            HandleData.WriteToXml_uavlog_r("cmd", "");
            Assert.False(Directory.Exists(Path.Combine(folder, "Data", "Dev4")));
            Assert.False(Directory.Exists(Path.Combine(folder, "Data", "Blank")));
            Assert.False(Directory.Exists(Path.Combine(folder, "Data", "Forward")));
        }

        [Fact]
        public void HostWritesEachStringThroughToTheLog()
        {
            // The entry is checked straight after AddString with no wait, so Host must have
            // written both strings by the time the calls return.
            var host = new FileWriter.Host();
            host.AddString(new[] { "log", "s", "Host", "cmd", "A5" });
            host.AddString(new[] { "log", "s", "Host", "cmd", "5A" });
            Assert.Equal("5A", Entry("Host", "全部收发", 1).GetAttribute("cmd"));
        }
    }
}
