/*
 * Defines the Key Lock setting as a CheckBoxItem built with a false flag.
 */
using System.Windows.Forms;

namespace Calvelin.Scaner.SS
{
    public class KeyLockItem : CheckBoxItem
    {
        public KeyLockItem(ParamDb_Node owner)
            : base(owner,"Key Lock",false)
        {
        }
    }
}
