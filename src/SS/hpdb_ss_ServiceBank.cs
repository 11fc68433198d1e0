/*
 * A service search bank node at System level that carries delay and direction settings and a
 * BankStatusItem lockout. Its three getters build fresh item arrays whose order fixes the file
 * columns (ID, name, reserve, delay, direction) and the remote fields (ID, delay, direction). The
 * lockout is in none of these arrays and is reached through DbServiceSearch.SrchBanksAvoid.
 */
namespace Calvelin.Scaner.SS {
    /// <summary>
    /// バンクを示すクラスです。
    /// </summary>
    public class ss_ServiceBank : ParamDb_Node {
        public DelayItem Delay;
        public DirectionItem Direction;

        public ss_ServiceBank() : this(null) { }
        public ss_ServiceBank(ParamDb_Node parent) : base(parent) {
            this.Sdbn_Level = SDBN_LEVEL.System;
            // Replaces the LockoutItem made by the base constructor. Setting Value to false then
            // selects BankStatusList row 0.
            this.Lockout = new BankStatusItem(this);
            this.Delay = new DelayItem(this);
            this.Direction = new DirectionItem(this);
            this.CommandTag = "Service";
            this.Lockout.Value = false;
        }

        internal override ItemClass[] FileItems {
            get {
                ItemClass[] items = {
                    this.MyId,
                    this.NameTag,
                    this.Reserve,
                    this.Delay,
                    this.Direction,
                };
                return items;
            }
        }
        internal override ItemClass[] GuiItems {
            get {
                ItemClass[] items = {
                    this.Delay,
                    this.Direction,
                };
                return items;
            }
        }
        internal override ItemClass[] SioItems {
            get {
                ItemClass[] items = {
                    this.MyId,
                    this.Delay,
                    this.Direction,
                };
                return items;
            }
        }

        public override void WriteToTarget(System.ComponentModel.BackgroundWorker worker, System.ComponentModel.DoWorkEventArgs e, Remote rmt) {
            // MyId is the first of the SioItems, so the command sent is "SSP,id,delay,direction".
            this.SioCommand = "SSP";
            base.WriteToTarget(worker, e, rmt);
        }
        public override void ReadFromTarget(System.ComponentModel.BackgroundWorker worker, System.ComponentModel.DoWorkEventArgs e, Remote rmt) {
            // The read request names the bank by its ID. The reply's fields after element 0 fill
            // MyId, Delay and Direction in that order.
            this.SioCommand = "SSP," + this.MyId.ToRmtString();
            this.ReceiveFromTarget(rmt, this.SioCommand, this.SioItems);
        }

        public override string RowHeader(int row) {
            // Rows are headed by the bank's name rather than by a row number.
            return this.NameTag.ToString();
        }
        public override int RowHeadersWidth { get { return 88+132; } }
    }

}    // namespace Calvelin.Scaner.SS
