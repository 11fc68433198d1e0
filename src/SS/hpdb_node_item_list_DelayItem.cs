/*
 * Two-row list item titled "Delay" that defaults to row 1. Like other ListItem subclasses, it
 * stores only the row index and converts to each format's string through the table.
 */
namespace Calvelin.Scaner.SS {
    public class DelayItem : ListItem {
        public DelayItem(ParamDb_Node owner) : base(owner) {
            this.TitleName = "Delay";
            this.DefaultIndex = 1;
            this.table = DelayList.GetParameterTable();
        }
    }
    internal static class DelayList {
        static ParameterTable[] table = {
            new ParameterTable("0", "-",  "0"),
            new ParameterTable("2", "On", "1"),
        };
        public static ParameterTable[] GetParameterTable() { return table; }
    }
}
