/*
 * Two-row list item titled "Direction" that defaults to row 0. Its two rows carry "0" and "1" as
 * their last strings.
 */
namespace Calvelin.Scaner.SS {
    public class DirectionItem : ListItem {
        public DirectionItem(ParamDb_Node owner) : base(owner) {
            this.TitleName = "Direction";
            this.DefaultIndex = 0;
            this.table = DirectionList.GetParameterTable();
        }
    }
    internal static class DirectionList {
        static ParameterTable[] table = {
            new ParameterTable("Up",   "Up",   "0"),
            new ParameterTable("Down", "Down", "1")
        };
        public static ParameterTable[] GetParameterTable() { return table; }
    }
}
