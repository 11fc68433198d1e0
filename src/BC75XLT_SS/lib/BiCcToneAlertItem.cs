/*
 * Defines the Close Alert Tone setting as a CheckBoxItem built with a false flag.
 */
using System.Windows.Forms;

namespace Calvelin.Scaner.SS
{
    public class CcAlertToneItem : CheckBoxItem
    {
        public CcAlertToneItem(ParamDb_Node owner)
            : base(owner,"Close Alert Tone",false)
        {
        }
    }
}
