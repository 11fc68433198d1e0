/*
 * Binds a WinForms ComboBox to a ListItem. The constructor fills the drop-down once from the
 * item's GUI choices and then attaches handlers, so the item is updated whenever the selection
 * changes and after a passing Validating check; SetToControl pushes the item's text back into the
 * box.
 */
using System;
using System.Windows.Forms;

namespace Calvelin.Scaner.SS
{
    internal class GuiCombobox
    {
        protected ComboBox    control;
        protected ListItem      item;

        /// <param name="control"></param>
        /// <param name="item"></param>
        public GuiCombobox(ComboBox control, ListItem item)
        {
            this.control = control;
            this.item = item;

            // The item is also kept in the control's Tag.
            this.control.Tag = item;
            this.control.Items.Clear();
            // Handlers are detached while the list is filled and attached only afterwards, so
            // filling the list does not call FromGui.
            this.control.Validating -= EventValidating;
            this.control.SelectedIndexChanged -= EventSelectedIndexChanged;
            AppendItemList( this.control, new System.EventArgs());
            this.control.Validating += EventValidating;
            this.control.SelectedIndexChanged += EventSelectedIndexChanged;

        }

        public void SetToControl()
        {
            control.Text = item.ToString();
        }

        protected void AppendItemList(object sender, System.EventArgs e )
        {
            ComboBox cmb = sender as ComboBox;
            // Fills only an empty list, so a second call leaves existing choices alone.
            if( cmb.Items.Count == 0 ){
                cmb.BeginUpdate();

                // The current text is saved before the choices are added and the style is
                // switched, then written back; under DropDownList it takes effect only if it
                // matches one of the choices.
                string a = cmb.Text;

                cmb.Items.AddRange( item.GetGuiChoices().ToArray() );
                // DropDownList stops free typing, so the box only ever holds one of the item's
                // choices.
                cmb.DropDownStyle = ComboBoxStyle.DropDownList;
                cmb.Text = a;

                cmb.EndUpdate();
            }
        }

        public void GetFromControl()
        {
            item.FromGui(control.Text);
        }

        private void EventValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (item.IsValidated(control.Text))
            {
                GetFromControl();
            }
            else
            {
                // Cancelling keeps focus in the box and leaves the item unchanged.
                e.Cancel = true;
            }
        }

        private void EventSelectedIndexChanged(object sender, System.EventArgs e)
        {
            GetFromControl();
        }

        public void Refresh()
        {
        }
    }
}
