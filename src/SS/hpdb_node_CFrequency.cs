/*
 * Models one scanner channel, a node holding frequency, modulation, delay, lockout and priority
 * items. Three ordered item lists choose which items are saved to file, shown in the grid, and
 * exchanged with the scanner through the CIN serial command. Writing relies on the base class with
 * the bare command, while reading asks for one channel by its id.
 */
namespace Calvelin.Scaner.SS {
    /// <summary>
    /// チャンネルを示すクラスです。
    /// </summary>
    public class hpdbCFrequency : ParamDb_Node {
        public string GridRowHeader = "";
        public FrequencyItem Frequency;
        public ModulationItem Modulation;
        public DelayItem Delay;
        public PriorityChannelItem PriChannel;

        public hpdbCFrequency() : this(null) { }
        public hpdbCFrequency(ParamDb_Node parent) : base(parent) {
            this.Frequency = new FrequencyItem(this, true);
            // Repeated frequencies across channels raise a warning level of duplicate alert rather
            // than a stricter one.
            this.Frequency.DuplicationLevel = DuplicateAlert.Warning;
            this.Modulation = new ModulationItem(this);
            this.Delay = new DelayItem(this);
            this.PriChannel = new PriorityChannelItem(this);
            this.CommandTag = "C-Freq";
            this.Title = "Channel";
        }

        /// <summary>
        /// File order starts with the id so each saved row identifies its channel; unlike the
        /// serial order it has no Reserve placeholders.
        /// </summary>
        internal override ItemClass[] FileItems {
            get {
                ItemClass[] items = {
                    this.MyId,
                    this.Frequency,
                    this.Modulation,
                    this.Delay,
                    this.Lockout,
                    this.PriChannel,
                };
                return items;
            }
        }
        /// <summary>
        /// The grid omits the id, so it cannot be edited from the channel grid.
        /// </summary>
        internal override ItemClass[] GuiItems {
            get {
                ItemClass[] items = {
                    this.Frequency,
                    this.Modulation,
                    this.Delay,
                    this.Lockout,
                    this.PriChannel,
                };
                return items;
            }
        }
        /// <summary>
        /// Order of fields exchanged with the scanner, eight positions in all, with inherited
        /// Reserve items holding places for fields this class does not keep.
        /// </summary>
        internal override ItemClass[] SioItems {
            get {
                ItemClass[] items = {
                    this.MyId,
                    this.Reserve,       // name
                    this.Frequency,
                    this.Modulation,
                    this.Reserve,       // CTCSS
                    this.Delay,
                    this.Lockout,
                    this.PriChannel,
                };
                return items;
            }
        }

        public override void WriteToTarget(System.ComponentModel.BackgroundWorker worker, System.ComponentModel.DoWorkEventArgs e, Remote rmt) {
            this.SioCommand = "CIN";
            base.WriteToTarget(worker, e, rmt);
        }
        public override void ReadFromTarget(System.ComponentModel.BackgroundWorker worker, System.ComponentModel.DoWorkEventArgs e, Remote rmt) {
            // The read request is "CIN," followed by the id's remote string form, and the reply is
            // parsed into the items in SioItems order.
            this.SioCommand = "CIN," + this.MyId.ToRmtString();
            this.ReceiveFromTarget(rmt, this.SioCommand, this.SioItems);
        }

        /// <summary>
        /// Every row gets the same header text, empty unless GridRowHeader is set; the row index is
        /// not used.
        /// </summary>
        public override string RowHeader(int row) {
            return this.GridRowHeader;
        }
    }
}
