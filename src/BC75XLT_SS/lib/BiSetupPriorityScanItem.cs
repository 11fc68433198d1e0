/*
 * Defines the priority scan setting as a ListItem backed by PriorityScanList, with DefaultIndex 0
 * choosing the Off row. The rows run Off, DND, On while their third values run 0, 3, 1, so row
 * position and that value differ for the last two rows.
 */
using System.Windows.Forms;

namespace Calvelin.Scaner.SS
{
    public class PriorityScanItem : ListItem
    {
        public PriorityScanItem(ParamDb_Node owner)
            : base(owner)
        {
            TitleName = "Priority Scan";
            DefaultIndex = 0;
            table = PriorityScanList.GetParameterTable();
        }
    }

    internal static class PriorityScanList
    {
        public static ParameterTable[] GetParameterTable()
        {
            return table;
        }

        static ParameterTable[] table =
        {
            new ParameterTable("Off"    ,"Priority Off"    ,"0" ),
            new ParameterTable("DND"    ,"Priority DND"    ,"3" ),
            new ParameterTable("On"     ,"Priority Scan"   ,"1" ),
        };
    }
}
