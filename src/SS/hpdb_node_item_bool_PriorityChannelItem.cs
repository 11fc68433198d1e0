/*
 * Priority flag for a channel. Turning it on through the GUI turns it off on every other channel
 * of the same bank, so each GUI selection leaves only this channel marked within that bank.
 */
namespace Calvelin.Scaner.SS {
    public class PriorityChannelItem : CheckBoxItem {
        internal PriorityChannelItem(ParamDb_Node owner) : base(owner, "Priority", false) {
            this.table = PriorityChannelList.GetParameterTable();
            this.RefreshEditorRequest = true;
        }
        public override bool FromGui(string data) {
            bool b = base.FromGui(data);
            // The owner must be an hpdbCFrequency whose Parent is an hpdbConventional. The loop
            // also clears this item, so Value is set back to true afterwards.
            if (b && this.Value) {
                hpdbCFrequency channel = this.owner as hpdbCFrequency;
                hpdbConventional bank = channel.Parent as hpdbConventional;
                foreach (hpdbCFrequency ch in bank.ChannelList) {
                    ch.PriChannel.Value = false;
                }
                this.Value = true;
            }
            return b;
        }
    }
    internal static class PriorityChannelList {
        static ParameterTable[] table = {
            new ParameterTable("Off", "-",     "0"),
            new ParameterTable("On",  "P-Ch",  "1"),
        };
        public static ParameterTable[] GetParameterTable() { return table; }
    }
}
