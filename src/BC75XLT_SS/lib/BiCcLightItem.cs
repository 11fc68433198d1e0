/*
 * Defines the Close Alert Light setting as a CheckBoxItem built with a false flag.
 */
using System.Windows.Forms;

namespace Calvelin.Scaner.SS
{
    public class CcAlertLightItem : CheckBoxItem
    {
        public CcAlertLightItem(ParamDb_Node owner)
            : base(owner,"Close Alert Light",false)
        {
        }
    }
}
