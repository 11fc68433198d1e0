/*
 * Node depth levels and item kinds; ItemType values are explicit, with Button 4 listed after
 * Output 5.
 */
using System.Collections.Generic;

namespace Calvelin.Scaner.SS
{
    public enum SDBN_LEVEL
    {
        Database = 0,
        Root = 1,
        System = 2,
        Department = 3,
        Channel = 4,
    }
    public enum ItemType
    {
        Fixed = 0,
        Input = 1,
        List = 2,
        Checked = 3,
        Output = 5,
        Button = 4
    }
} // namespace Calvelin.Scaner.SS
