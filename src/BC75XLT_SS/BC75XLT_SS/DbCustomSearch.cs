/*
 * Models the scanner's custom search settings as one root node that owns a fixed set of custom
 * search banks plus shared delay, direction and bank-avoid state. The constructor creates every
 * bank with default range limits from inifreq, and hands each bank's status item to one checkbox
 * list, so both views edit the same objects. File reading sends "Custom" rows to the bank named by
 * their id and "CustomSearch" rows to the base. File writing and device transfers handle the
 * node's own items first and then each bank in list order.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Calvelin.Scaner.SS;

namespace BC125AT_SS
{
    public class DbCustomSearch : ParamDb_Node
    {
        public DbCustomSearch() :
            this(null) { }

        public List<ss_CustomBank> BankList = new List<ss_CustomBank>();

        public CheckBoxListItem SrchBanksAvoid;
        public DelayItem Delay;
        public DirectionItem Direction;

        public DbCustomSearch(ParamDb_Node parent) :
            base(parent)
        {
            this.Sdbn_Level = SDBN_LEVEL.Root;

            // Collects each bank's status item so SrchBanksAvoid can show all banks as one
            // checkbox list.
            CheckBoxItem[] ary_banks = new CheckBoxItem[DEFINE.NumberOfCustomRanges];
            for (int i = 0; i < DEFINE.NumberOfCustomRanges; i++)
            {
                ss_CustomBank bank = new ss_CustomBank(this);

                // Ids are 1-based, so list index i holds bank i+1; SearchBank relies on this
                // mapping.
                bank.MyId.Value = i + 1;
                // Default limits come from row i of inifreq; for example, bank 1 gets 25000000 to
                // 27995000.
                bank.Lower.Value = inifreq[i,0];
                bank.Upper.Value = inifreq[i,1];
                bank.NameTag.FromFile("Search Bank"+(i+1).ToString());

                this.BankList.Add(bank);

                ary_banks[i] = bank.BankStatus;
                bank.BankStatus.Title = "Bank " + (i + 1).ToString();
            }

            this.SrchBanksAvoid = new CheckBoxListItem(this);
            // The list holds the banks' own BankStatus objects, so ticking a box there changes the
            // bank directly.
            this.SrchBanksAvoid.bands = ary_banks;

            this.Delay = new DelayItem(this);
            this.Direction = new DirectionItem(this);

            this.CommandTag = "CustomSearch";
        }

        internal override ItemClass[] FileItems
        {
            get
            {
                // SrchBanksAvoid is left out of the file items because each bank saves its own
                // BankStatus in its "Custom" record.
                return new ItemClass[] { Delay, Direction };
            }
        }

        public override List<string> GetFileItemTags()
        {
            List<string> list = new List<string>();
            list.Add("Custom");
            list.Add("CustomSearch");
            return list;
        }

        public override void ReadFile(string CmdTag, string[] Parameter)
        {
            if (CmdTag == "Custom")
            {
                int num;
                // Needs more than two fields, and the bank id is in the second. Rows with too few
                // fields, an id that doesn't parse, or an id out of range are dropped silently.
                if (Parameter.Length > 2)
                {
                    if (int.TryParse(Parameter[1], out num))
                    {
                        ss_CustomBank bank = this.SearchBank(num);
                        if(bank != null)
                            bank.ReadFile(CmdTag, Parameter);
                    }
                }
            }
            else if (CmdTag == "CustomSearch")
                    base.ReadFile(CmdTag, Parameter);
        }

        public override void WriteFile(StreamWriter hFile)
        {
            // The node's own "CustomSearch" record is written before the bank records.
            base.WriteFile(hFile);

            foreach (ss_CustomBank bank in this.BankList)
            {
                bank.WriteFile(hFile);
            }
        }

        private ss_CustomBank SearchBank(int bankno)
        {
            // Turns a 1-based id into a list index, so id 3 maps to BankList[2]; any id outside
            // the DEFINE bounds gives null.
            if(DEFINE.MinCustomBankIndex<=bankno && bankno<=DEFINE.MaxCustomBankIndex)
                return this.BankList[bankno-1];

            return null;
        }

        public override void ReadFromTarget(BackgroundWorker worker, DoWorkEventArgs e, Remote rmt)
        {
            SioCommand = "CSG";
            // The CSG exchange carries the avoid list, delay and direction together, before any
            // bank is read.
            SioItems = new ItemClass[] { SrchBanksAvoid, Delay, Direction };
            ReceiveFromTarget(rmt, SioCommand, SioItems);

            foreach (ss_CustomBank bank in BankList)
            {
                // Cancellation is checked only between banks, so a cancelled run leaves the
                // remaining banks as they were.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }
                bank.ReadFromTarget(worker, e, rmt);
            }
        }

        public override void WriteToTarget(BackgroundWorker worker, DoWorkEventArgs e, Remote rmt)
        {
            SioCommand = "CSG";
            // The command and item set are assigned before the base call, matching the CSG
            // exchange in ReadFromTarget.
            SioItems = new ItemClass[] { SrchBanksAvoid, Delay, Direction };
            base.WriteToTarget(worker, e, rmt);

            foreach (ss_CustomBank bank in BankList)
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }
                bank.WriteToTarget(worker, e, rmt);
            }
        }

        /// <summary>
        /// Default lower and upper limits per bank, one row per bank index.
        /// </summary>
        private readonly static uint[,] inifreq = new uint[,]
        {
            { 25000000, 27995000 },{ 28000000, 29695000 },{ 29700000, 49995000 },{ 50000000, 54000000 },
            { 108000000, 136991666 },{ 137000000, 143995000 },{ 144000000, 147995000 },{ 406000000, 449993750 },
            { 450000000, 469993750 },{ 470000000, 512000000 }
        };

    }
}
