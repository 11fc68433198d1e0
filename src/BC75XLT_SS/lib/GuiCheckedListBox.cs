/*
 * Binds a WinForms CheckedListBox to an array of CheckBoxItem values. SetToControl rebuilds the
 * list from the items, and every selection change copies each checked state back by index, marking
 * the owning node Modified only for entries that changed; leaving the control clears its selection
 * highlight.
 */
using System;
using System.Windows.Forms;

namespace Calvelin.Scaner.SS
{
    internal class GuiCheckedListBox
    {
        private CheckedListBox control;
        private CheckBoxItem[]  items;

        public GuiCheckedListBox(CheckedListBox control, CheckBoxItem[] items )
        {
            this.control = control;
            this.items = items;

            // Handlers are attached once in the constructor; each change of selected value
            // triggers a full copy back into the items.
            this.control.SelectedValueChanged += Event_SelectedValueChanged;
            this.control.Leave += Event_Leave;
        }

        public void SetToControl()
        {
                control.BeginUpdate();
                control.CheckOnClick = true;
                control.Items.Clear();

                foreach( CheckBoxItem cbi in items ){
                    // Rows are added in array order, and GetFromControl relies on row i matching
                    // items[i].
                    control.Items.Add( cbi.Title, cbi.Value );
                }
                control.EndUpdate();
        }

        private void Event_SelectedValueChanged( object sender, System.EventArgs e )
        {
            GetFromControl();
        }

        public void GetFromControl()
        {
            // The loop runs over the control's rows, so the control must hold exactly the rows
            // added by SetToControl for items[i] to stay in range.
            for( int i = 0 ; i < control.Items.Count ; i++ ){
                bool sel = control.GetItemChecked( i );
                if( items[i].Value != sel ){
                    items[i].Value = sel;
                    items[i].owner.Modified = true;
                }
            }
        }

        /// <summary>
        /// フォーカスがなくなったときに、選択された色が変わって見えづらいとの諌言により、修正。
        /// 選択箇所をクリアするように変更。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Event_Leave( object sender, System.EventArgs e )
        {
            control.SelectedIndex = -1;
        }
    }
}
