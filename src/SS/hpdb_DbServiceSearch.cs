/*
 * Holds a fixed set of service search banks, one per name in ServiceRangeName, and routes file
 * lines and scanner transfers to them. The constructor numbers the banks from 1 and gathers each
 * bank's lockout item into SrchBanksAvoid, so that list and BankList share the same item objects.
 * Lines tagged "Service" are dispatched by bank number, and scanner transfers walk BankList in
 * order until the worker is cancelled.
 */
using System;
using System.Collections.Generic;

namespace Calvelin.Scaner.SS {
    public class DbServiceSearch : ParamDb_Node {
        public List<ss_ServiceBank> BankList = new List<ss_ServiceBank>();
        public CheckBoxListItem SrchBanksAvoid;

        private String[] ServiceRangeName = new string[]
        {
            "WX", "Police", "Fire/Emergency", "Marine", "Racing", "Civil Air", "HAM Radio", "Railroad", "CB Radio", "Other (FRS/GMRS/MURS)"
        };

        public DbServiceSearch() : this(null) { }
        public DbServiceSearch(ParamDb_Node parent) : base(parent) {
            // Root level makes this node the ParentRoot of every bank, so their shared Modified
            // flag is kept here.
            this.Sdbn_Level = SDBN_LEVEL.Root;

            CheckBoxItem[] lockouts = new CheckBoxItem[ServiceRangeName.Length];

            for (int i = 0; i < ServiceRangeName.Length; i++) {
                ss_ServiceBank Bank = new ss_ServiceBank(this);
                Bank.MyId.Value = i + 1;
                Bank.NameTag.FromFile(ServiceRangeName[i]);
                this.BankList.Add(Bank);
                // Bank.Lockout is already the BankStatusItem set by the ss_ServiceBank
                // constructor, so the avoid list edits that same object.
                lockouts[i] = Bank.Lockout;
                Bank.Lockout.Title = ServiceRangeName[i];
            }
            SrchBanksAvoid = new CheckBoxListItem(this);
            SrchBanksAvoid.bands = lockouts;
        }
        public override List<string> GetFileItemTags() {
            List<string> Tags = new List<string>();
            Tags.Add("Service");
            return Tags;
        }
        public override void ReadFile(string CmdTag, string[] Parameter) {
            int BankNo;
            if (CmdTag == "Service" && Parameter.Length > 2 && int.TryParse(Parameter[1], out BankNo)) {
                ss_ServiceBank Bank = this.SearchBank(BankNo);
                if (Bank != null) {
                    // The name tag is saved and restored around ReadFile so that a file line
                    // cannot rename a fixed bank. Example: {"Service","3","Foo",...} puts "Foo"
                    // into NameTag, and the restore brings back "Fire/Emergency".
                    string nametag = Bank.NameTag.ToFileString();
                    Bank.ReadFile(CmdTag, Parameter);
                    Bank.NameTag.FromFile(nametag);
                }
            }
        }
        public override void WriteFile(System.IO.StreamWriter hFile) {
            foreach (ss_ServiceBank Bank in this.BankList) {
                Bank.WriteFile(hFile);
            }
        }
        private ss_ServiceBank SearchBank(int bankno) {
            // Bank number n maps to BankList[n-1], the bank whose MyId the constructor set to n.
            // Numbers outside the DEFINE range give null, and the line is ignored.
            if (DEFINE.MinServiceBankIndex <= bankno && bankno <= DEFINE.MaxServiceBankIndex) {
                return this.BankList[bankno - 1];
            }
            return null;
        }

        public override void ReadFromTarget(System.ComponentModel.BackgroundWorker worker, System.ComponentModel.DoWorkEventArgs e, Remote rmt) {
            foreach (ss_ServiceBank Bank in this.BankList) {
                // Cancellation is checked before each bank. Once it is set, e.Cancel is raised and
                // the remaining banks are left untransferred.
                if (worker.CancellationPending) {
                    e.Cancel = true;
                    return;
                }
                Bank.ReadFromTarget(worker, e, rmt);
            }
        }
        public override void WriteToTarget(System.ComponentModel.BackgroundWorker worker, System.ComponentModel.DoWorkEventArgs e, Remote rmt) {
            foreach (ss_ServiceBank Bank in this.BankList) {
                if (worker.CancellationPending) {
                    e.Cancel = true;
                    return;
                }
                Bank.WriteToTarget(worker, e, rmt);
            }
        }
    }    // class DbServiceSearch
}    // Calvelin.Scaner.SS
