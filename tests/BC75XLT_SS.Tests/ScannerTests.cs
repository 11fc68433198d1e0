/*
 * Runs the program's serial code end to end against a python3 process serving a per-test port path
 * in the temp folder. The constructor starts the process and Dispose kills it. One test writes
 * many settings, clears the database, reads them back and checks each one. Another checks that
 * port detection skips a port that does not exist.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using BC125AT_SS;
using Calvelin.Scaner.SS;
using Xunit;

namespace BC75XLT_SS.Tests
{
    /// <summary>
    /// Runs the program's scanner code against the stand-in in stubs/ (the test run needs stubs/serial_shim.so in LD_PRELOAD).
    /// </summary>
    public class ScannerTests : IDisposable
    {
        /// <summary>
        /// The new GUID keeps port paths of separate test instances apart.
        /// </summary>
        private readonly string port = Path.Combine(Path.GetTempPath(), "bc75xlt-" + Guid.NewGuid().ToString("N"));
        private readonly Process scanner;

        public ScannerTests()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the run folder until a folder holding the script is found. At the root
            // GetDirectoryName yields null and Path.Combine throws.
            while (!File.Exists(Path.Combine(dir, "stubs", "bc75xlt_scanner.py")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            ProcessStartInfo start = new ProcessStartInfo("python3", "\"" + Path.Combine(dir, "stubs", "bc75xlt_scanner.py") + "\" \"" + port + "\"");
            start.UseShellExecute = false;
            // Output is redirected so the constructor can block on the first line before any test
            // opens the port.
            start.RedirectStandardOutput = true;
            scanner = Process.Start(start);
            scanner.StandardOutput.ReadLine();      // "BC75XLT stand-in on ...": the port is there
        }

        public void Dispose()
        {
            // The process is killed and awaited before its port file is deleted.
            scanner.Kill();
            scanner.WaitForExit();
            File.Delete(port);
        }

        /// <summary>
        /// Calls AsynchronizeMain on the test thread; the run must leave Result null.
        /// </summary>
        private static void Run(ProgressBox form)
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            DoWorkEventArgs e = new DoWorkEventArgs(null);
            form.AsynchronizeMain(worker, e);
            Assert.Null(e.Result);
        }

        /// <summary>
        /// Bypasses the panel's add rules, so the list keeps insertion order: 462.5625 comes before
        /// 151.82, yet the assertions below expect them back in ascending order.
        /// </summary>
        private static void AddLockout(string frequency)
        {
            FrequencyItem item = new FrequencyItem(Database.SearchLockouts);
            item.FromGui(frequency);
            Database.SearchLockouts.FrequenciesList.Add(item);
        }

        [Fact]
        public void WrittenMemoryIsReadBack()
        {
            Database.Clear();
            hpdbCFrequency channel = ((hpdbConventional)Database.ChannelDatabase.SystemList[1]).ChannelList[4];
            channel.Frequency.FromGui("162.55");
            channel.Modulation.FromGui("FM");
            channel.Lockout.FromGui("L/O");
            channel.PriChannel.FromGui("P-Ch");
            Database.ChannelDatabase.BankLockoutArray.bands[2].Value = true;
            Database.GlobalOption.Volume.FromGui("Level 12");
            Database.ServiceSearch.BankList[1].Delay.FromGui("-");
            Database.CustomSearch.BankList[1].Upper.FromGui("30");
            Database.CustomSearch.SrchBanksAvoid.bands[3].Value = false;
            Database.CloseCall.Mode.FromGui("DND");
            Database.CloseCall.AlertTone.FromGui("On");
            Database.CloseCall.Bands.bands[2].Value = false;
            AddLockout("462.5625");
            AddLockout("151.82");

            // Writes everything to the port, clears, then reads back, so the asserts only see what
            // came back.
            Run(new AccessHomePatrolForm(true, port));
            Database.Clear();
            Run(new AccessHomePatrolForm(false, port));

            channel = ((hpdbConventional)Database.ChannelDatabase.SystemList[1]).ChannelList[4];
            Assert.Equal("162.55000", channel.Frequency.ToString());
            Assert.Equal("FM", channel.Modulation.ToString());
            Assert.True(channel.Lockout.Value);
            Assert.True(channel.PriChannel.Value);
            Assert.Equal("0.00000", ((hpdbConventional)Database.ChannelDatabase.SystemList[1]).ChannelList[3].Frequency.ToString());
            // One character per bank; only the third is locked out.
            Assert.Equal("0010000000", Database.ChannelDatabase.BankLockoutArray.ToRmtString());
            Assert.Equal("Level 12", Database.GlobalOption.Volume.ToString());
            Assert.Equal("-", Database.ServiceSearch.BankList[1].Delay.ToString());
            // Bank 0's delay was left alone and reads back as On after Clear.
            Assert.Equal("On", Database.ServiceSearch.BankList[0].Delay.ToString());
            Assert.Equal("30.00000", Database.CustomSearch.BankList[1].Upper.ToString());
            Assert.False(Database.CustomSearch.SrchBanksAvoid.bands[3].Value);
            Assert.True(Database.CustomSearch.SrchBanksAvoid.bands[2].Value);
            Assert.Equal("DND", Database.CloseCall.Mode.ToString());
            Assert.True(Database.CloseCall.AlertTone.Value);
            // Band 2 was turned off, so the third character is 0.
            Assert.Equal("11001", Database.CloseCall.Bands.ToRmtString());
            Assert.Equal(2, Database.SearchLockouts.FrequenciesList.Count);
            Assert.Equal("151.82000", Database.SearchLockouts.FrequenciesList[0].ToString());
            Assert.Equal("462.56250", Database.SearchLockouts.FrequenciesList[1].ToString());

            // The channels' part of the bar is full only when the last channels are read.
            List<hpdbCFrequency> channels = Database.ChannelDatabase.SystemList.Cast<hpdbConventional>().SelectMany(b => b.ChannelList).ToList();
            // Every channel is first set to 146.52, so a differing value must have been read from
            // the port.
            channels.ForEach(c => c.Frequency.FromGui("146.52"));
            int readAtFull = 0;
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            // Each report at 100 overwrites the count with the number of channels already
            // replaced.
            worker.ProgressChanged += (sender, e) => { if (e.ProgressPercentage == 100) readAtFull = channels.Count(c => c.Frequency.ToString() != "146.52000"); };
            Remote rmt = new Remote();
            rmt.Open(port);
            Database.ChannelDatabase.ReadFromTarget(worker, new DoWorkEventArgs(null), rmt);
            rmt.Close();
            // At 100 percent, at most one scan channel may still be unread.
            Assert.InRange(readAtFull, DEFINE.NumberOfScanChannels - 1, DEFINE.NumberOfScanChannels);
        }

        [Fact]
        public void DetectFindsTheScannerPort()
        {
            // The first name has nothing behind it; detection must pass over it and report the
            // second.
            SearchSerialPortForm form = new SearchSerialPortForm(new string[] { port + "-missing", port });
            Run(form);
            Assert.Equal(port, form.PortName);
        }
    }
}
