/*
 * Defines the volume setting as a ListItem backed by VolumeList, whose sixteen rows cover levels 0
 * to 15 in order, and DefaultIndex 8 chooses the Level 8 row.
 */
using System.Windows.Forms;

namespace Calvelin.Scaner.SS
{
    public class VolumeItem : ListItem
    {
        public VolumeItem(ParamDb_Node owner)
            : base(owner)
        {
            TitleName = "Volume";
            DefaultIndex = 8;
            table = VolumeList.GetParameterTable();
        }
    }

    internal static class VolumeList
    {
        public static ParameterTable[] GetParameterTable()
        {
            return table;
        }

        /// <summary>
        /// In every row all three columns carry the same level number and the row index equals it,
        /// so row 8 is level 8; inserting or reordering rows would break that match and shift the
        /// row chosen by DefaultIndex.
        /// </summary>
        static ParameterTable[] table =
        {
            new ParameterTable("0" , "Level 0"  , "0" ),
            new ParameterTable( "1" , "Level 1"  , "1" ),
            new ParameterTable( "2" , "Level 2"  , "2" ),
            new ParameterTable( "3" , "Level 3"  , "3" ),
            new ParameterTable( "4" , "Level 4"  , "4" ),
            new ParameterTable( "5" , "Level 5"  , "5" ),
            new ParameterTable( "6" , "Level 6"  , "6" ),
            new ParameterTable( "7" , "Level 7"  , "7" ),
            new ParameterTable( "8" , "Level 8"  , "8" ),
            new ParameterTable( "9" , "Level 9"  , "9" ),
            new ParameterTable( "10" , "Level 10"  , "10" ),
            new ParameterTable( "11" , "Level 11"  , "11" ),
            new ParameterTable( "12" , "Level 12"  , "12" ),
            new ParameterTable( "13" , "Level 13"  , "13" ),
            new ParameterTable( "14" , "Level 14"  , "14" ),
            new ParameterTable( "15" , "Level 15"  , "15" ),

        };
    }
}
