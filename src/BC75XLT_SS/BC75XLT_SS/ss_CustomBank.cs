/*
 * Represents one custom search bank, holding an id, a name, lower and upper limits and an avoid
 * status. Each operation uses a different subset: the file record stores all five items, the grid
 * shows only the two limits, and the serial CSP exchange carries the id and both limits. The
 * status travels with the parent's CSG exchange instead.
 */
using System.ComponentModel;
using Calvelin.Scaner.SS;

namespace BC125AT_SS
{
    public class ss_CustomBank : ParamDb_Node
    {
        public ss_CustomBank() :
            this(null) { }

        public ss_CustomBank(ParamDb_Node parent) :
            base(parent)
        {
            this.Lower = new FrequencyItem(this);
            this.Upper = new FrequencyItem(this);
            this.BankStatus = new BankStatusItem(this);

            this.CommandTag = "Custom";

            this.Lower.Title = "Lower";
            this.Upper.Title = "Upper";
        }

        public FrequencyItem Lower;
        public FrequencyItem Upper;
        public BankStatusItem BankStatus;

        internal override ItemClass[] FileItems
        {
            get
            {
                return new ItemClass[] { MyId, NameTag, Lower, Upper, BankStatus };
            }
        }

        internal override ItemClass[] GuiItems
        {
            get
            {
                return new ItemClass[] { Lower, Upper };
            }
        }

        internal override ItemClass[] SioItems
        {
            get
            {
                return new ItemClass[] { MyId, Lower, Upper };
            }
        }

        /// <summary>
        /// The plain CSP command is enough here because MyId is the first SioItem, so the bank id
        /// is sent with the limits.
        /// </summary>
        public override void WriteToTarget(BackgroundWorker worker, DoWorkEventArgs e, Remote rmt)
        {
            SioCommand = "CSP";
            base.WriteToTarget(worker, e, rmt);
        }

        public override void ReadFromTarget(BackgroundWorker worker, DoWorkEventArgs e, Remote rmt)
        {
            // A read has to name the bank, so the id is appended to the query. The reply then
            // fills MyId, Lower and Upper.
            SioCommand = "CSP," + this.MyId.ToRmtString();
            ReceiveFromTarget(rmt, SioCommand, SioItems);
        }

        public override string RowHeader(int row)
        {
            // Row 0 shows "Bank 1", matching the 1-based bank ids.
            return "Bank " + (row + 1).ToString();
        }

        public override int RowHeadersWidth
        {
            get
            {
                return 110;
            }
        }
    }
}
