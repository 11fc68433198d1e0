/*
 * Declares the band plan setting as a ListItem whose choices come from the shared two-row
 * BandPlanModeList table, with DefaultIndex 0 picking the first row.
 */
using System.Windows.Forms;

namespace Calvelin.Scaner.SS
{
    public class BandPlanModeItem : ListItem
    {
        public BandPlanModeItem(ParamDb_Node owner)
            : base(owner)
        {
            TitleName = "Band Plan";
            DefaultIndex = 0;
            table = BandPlanModeList.GetParameterTable();
        }
    }

    internal static class BandPlanModeList
    {
        public static ParameterTable[] GetParameterTable()
        {
            return table;
        }

        /// <summary>
        /// One static array is handed to every BandPlanModeItem by reference, so a change to it is
        /// seen by all of them.
        /// </summary>
        static ParameterTable[] table =
        {
            new ParameterTable("USA",      "USA",      "0"),
            new ParameterTable("Canada",   "Canada",   "1"),
        };
    }}
