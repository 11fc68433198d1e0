/*
 * Root of the conventional channel memory. It builds a fixed grid of banks, each filled with
 * channels numbered consecutively from 1 across all banks, and ties each bank's lockout item into
 * BankLockoutArray. File lines are routed by bank number for "Conventional" and by overall channel
 * number for "C-Freq". Scanner transfers first exchange all bank lockouts with one SCG command,
 * then visit every channel, checking cancellation and reporting rounded progress after each one.
 */
using System.Collections.Generic;

namespace Calvelin.Scaner.SS {
    public class ChannelDb : ParamDb_Node {
        public List<hpdbSystem> SystemList = new List<hpdbSystem>();
        public CheckBoxListItem BankLockoutArray;
        public ChannelDb() : this(null) { }
        public ChannelDb(ChannelDb Parent) : base(Parent) {
            // Root level makes this node the ParentRoot of every bank and channel, so the shared
            // Modified flag lives here.
            this.Sdbn_Level = SDBN_LEVEL.Root;
            // バンク初期化
            this.SystemList.Clear();
            for (int iBank = 0; iBank < DEFINE.NumberOfScanBanks; iBank++) {
                hpdbConventional bank = new hpdbConventional(this);
                for (int iChannel = 0; iChannel < DEFINE.NumberOfChannelsPerBank; iChannel++) {
                    // Channel numbers continue across banks. For example, with 50 channels per
                    // bank, bank index 2 and channel index 4 give channel 105.
                    int iChNo = iBank * DEFINE.NumberOfChannelsPerBank + iChannel + 1;
                    hpdbCFrequency channel = new hpdbCFrequency(bank);
                    channel.GridRowHeader = "CH" + iChNo.ToString("d3");
                    channel.MyId.Value = iChNo;
                    bank.ChannelList.Add(channel);
                }
                this.SystemList.Add(bank);
            }

            // バンクロックアウト配列
            CheckBoxItem[] lockouts = new CheckBoxItem[DEFINE.NumberOfScanBanks];
            for (int iBank = 0; iBank < DEFINE.NumberOfScanBanks; iBank++) {
                // The banks' own lockout objects are collected, so editing BankLockoutArray
                // changes the banks themselves.
                lockouts[iBank] = this.SystemList[iBank].Lockout;
                this.SystemList[iBank].Lockout.Title = "Bank " + (iBank + 1).ToString();
                this.SystemList[iBank].NameTag.FromFile("Bank " + (iBank + 1).ToString());
                this.SystemList[iBank].MyId.Value = iBank + 1;
            }
            this.BankLockoutArray = new CheckBoxListItem(this);
            this.BankLockoutArray.bands = lockouts;
        }
        public override List<string> GetFileItemTags() {
            List<string> Tags = new List<string>();
            Tags.Add("Conventional");
            Tags.Add("C-Freq");
            return Tags;
        }
        public override void ReadFile(string CmdTag, string[] Parameter) {
            int iBank;
            // The two tag checks are separate ifs. A line reaches a bank or a channel only when
            // its number parses and is in range; otherwise it is ignored.
            if (CmdTag == "Conventional" && Parameter.Length > 2 && int.TryParse(Parameter[1], out iBank)) {
                hpdbConventional bank = this.GetBank(iBank);
                if (bank != null) {
                    bank.ReadFile(CmdTag, Parameter);
                }
            }
            int iChannel;
            if (CmdTag == "C-Freq" && Parameter.Length > 2 && int.TryParse(Parameter[1], out iChannel)) {
                hpdbCFrequency ch = this.GetChannel(iChannel);
                if (ch != null) {
                    ch.ReadFile(CmdTag, Parameter);
                }
            }
        }
        public override void WriteFile(System.IO.StreamWriter hFile) {
            foreach (hpdbConventional bank in this.SystemList) {
                bank.WriteFile(hFile);
            }
        }

        public override void ReadFromTarget(System.ComponentModel.BackgroundWorker worker, System.ComponentModel.DoWorkEventArgs e, Remote rmt) {
            const int maxval = DEFINE.NumberOfScanChannels;
            int oldpercent = 0;
            int count      = 0;

            // SioCommand and SioItems are set first because ReceiveFromTarget and the base
            // WriteToTarget build the SCG exchange from them.
            this.SioCommand = "SCG";
            this.SioItems = new ItemClass[] { this.BankLockoutArray };
            this.ReceiveFromTarget(rmt, this.SioCommand, this.SioItems);
            foreach (hpdbConventional bank in this.SystemList) {
                foreach (hpdbCFrequency channel in bank.ChannelList) {
                    if (worker.CancellationPending) {
                        e.Cancel = true;
                        return;
                    }
                    channel.ReadFromTarget(worker, e, rmt);
                    count++;
                    // Progress is computed in tenths of a percent, then rounded to the nearest
                    // whole percent. With 500 channels, count 3 gives 6 tenths and 1 percent,
                    // while count 2 gives 0. A report is sent only when the rounded value changes.
                    int newpercent = (count*1000) / maxval;
                    newpercent = (newpercent + 5) / 10;
                    if (newpercent > 100) newpercent = 100;
                    if (newpercent != oldpercent) {
                        oldpercent = newpercent;
                        worker.ReportProgress(oldpercent);
                    }
                }
            }
            return;
        }
        public override void WriteToTarget(System.ComponentModel.BackgroundWorker worker, System.ComponentModel.DoWorkEventArgs e, Remote rmt) {
            const int maxval = DEFINE.NumberOfScanChannels;
            int oldpercent   = 0;
            int count        = 0;

            this.SioCommand = "SCG";
            this.SioItems = new ItemClass[] { this.BankLockoutArray };
            // Sends SCG with the bank lockouts before any channel is written.
            base.WriteToTarget(worker, e, rmt);
            foreach (hpdbConventional bank in this.SystemList) {
                foreach (hpdbCFrequency channel in bank.ChannelList) {
                    if (worker.CancellationPending) {
                        e.Cancel = true;
                        return;
                    }
                    channel.WriteToTarget(worker, e, rmt);
                    count++;
                    int newpercent = (count*1000) / maxval;
                    newpercent = (newpercent + 5) / 10;
                    if (newpercent > 100) newpercent = 100;
                    if (newpercent != oldpercent) {
                        oldpercent = newpercent;
                        worker.ReportProgress(oldpercent);
                    }
                }
            }
            return;
        }

        /// <summary>
        /// バンク番号からバンクを検索する
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private hpdbConventional GetBank(int index) {
            if (DEFINE.MinScanBankIndex <= index && index <= DEFINE.MaxScanBankIndex) {
                // Bank numbers are 1-based, while SystemList is 0-based.
                index--;
                return this.SystemList[index] as hpdbConventional;
            }
            return null;
        }

        /// <summary>
        /// 通番号からチャンネルを検索する
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private hpdbCFrequency GetChannel(int index) {
            if (DEFINE.MinChannelIndex <= index && index <= DEFINE.MaxChannelIndex) {
                // Reverses the constructor's numbering. With 50 channels per bank, 105 becomes
                // 104, which gives bank index 2 and channel index 4.
                index--;
                int iBank = index / DEFINE.NumberOfChannelsPerBank;
                index -= iBank * DEFINE.NumberOfChannelsPerBank;
                hpdbConventional bank = this.SystemList[iBank] as hpdbConventional;
                return bank.ChannelList[index];
            }
            return null;
        }
    }
}
