/*
 * Defines the close call mode as a ListItem backed by CcModeList, with DefaultIndex 1 choosing the
 * second row. The rows run Off, DND, Priority while their third values run 0, 2, 1, so a row's
 * position is not the same as that value.
 */
using System.Windows.Forms;

namespace Calvelin.Scaner.SS
{
    public class CcModeItem : ListItem
    {
        public CcModeItem(ParamDb_Node owner)
            : base(owner)
        {
            TitleName = "Close Call Mode";
            DefaultIndex = 1;
            table = CcModeList.GetParameterTable();
        }
    }

    internal static class CcModeList
    {
        public static ParameterTable[] GetParameterTable()
        {
            return table;
        }

        static ParameterTable[] table =
        {
            new ParameterTable("Off" ,"Off"         ,"0" ),
            new ParameterTable("DND" ,"DND"         ,"2" ),
            new ParameterTable("Pri" ,"Priority"    ,"1" ),
        };
    }       
}
