/*
 * Builds a settings screen from parts: each added option becomes a labelled combo box and each
 * checkbox array a labelled checked list in a two-column table, optionally combined with a grid
 * panel. The Gui wrappers created for each control carry the values, so SetToControl and
 * GetFromControl just forward to the grid first and then to every wrapper in the order they were
 * added.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Calvelin.Scaner.SS;

namespace BC125AT_SS
{
    /// <summary>
    /// 設定画面です. ListItemごとのコンボボックスと、CheckBoxItemの一覧ごとのチェックリストを並べ、
    /// その下にグリッドがあれば表示します.
    /// </summary>
    public class SettingsPanel : GuiGridPanelBase
    {
        /// <summary>
        /// Optional grid shown with the table; null when the screen has settings only.
        /// </summary>
        private GuiGridPanelBase grid;
        private TableLayoutPanel table = new TableLayoutPanel();
        private List<GuiCombobox> comboboxes = new List<GuiCombobox>();
        private List<GuiCheckedListBox> checkedLists = new List<GuiCheckedListBox>();

        public SettingsPanel(GuiGridPanelBase grid)
        {
            this.grid = grid;
            this.Dock = DockStyle.Fill;
            this.table.ColumnCount = 2;
            this.table.AutoSize = true;
            this.table.Dock = DockStyle.Top;
            this.table.Padding = new Padding(8);
            if (grid != null)
            {
                this.Controls.Add(grid);
            }
            this.Controls.Add(this.table);
        }

        public void AddCombobox(ListItem item)
        {
            ComboBox control = new ComboBox();
            control.Width = 160;
            Add(item.Title, control);
            comboboxes.Add(new GuiCombobox(control, item));
        }

        public void AddCheckedList(string title, CheckBoxItem[] items)
        {
            CheckedListBox control = new CheckedListBox();
            control.Width = 220;
            // Sized to show every item, for example 8 items give 8 * 18 + 8 = 152 pixels.
            control.Height = items.Length * 18 + 8;
            Add(title, control);
            checkedLists.Add(new GuiCheckedListBox(control, items));
        }

        /// <summary>
        /// Adds the label and then the control, so with two columns each entry fills one row with
        /// its title on the left.
        /// </summary>
        private void Add(string title, Control control)
        {
            Label label = new Label();
            label.Text = title;
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Left;
            this.table.Controls.Add(label);
            this.table.Controls.Add(control);
        }

        public override void SetToControl()
        {
            if (grid != null) grid.SetToControl();
            foreach (GuiCombobox combobox in comboboxes) combobox.SetToControl();
            foreach (GuiCheckedListBox checkedList in checkedLists) checkedList.SetToControl();
        }

        public override void GetFromControl()
        {
            if (grid != null) grid.GetFromControl();
            foreach (GuiCombobox combobox in comboboxes) combobox.GetFromControl();
            foreach (GuiCheckedListBox checkedList in checkedLists) checkedList.GetFromControl();
        }

        public override void EndEdit()
        {
            // Only the grid has an edit mode to finish; the combo boxes and checked lists are read
            // directly by GetFromControl.
            if (grid != null) grid.EndEdit();
        }
    }
}
