/*
 * Shows the search lockout frequencies as a sorted list with add, remove and remove-all buttons,
 * each of which changes the DbSearchLockoutList directly and then redraws the list. Because
 * nothing is held only in the controls, GetFromControl and EndEdit have nothing to do.
 */
using System;
using System.Windows.Forms;
using Calvelin.Scaner.SS;

namespace BC125AT_SS
{
    /// <summary>
    /// サーチロックアウト周波数の一覧画面です. 変更はすぐにDatabaseへ反映されます.
    /// </summary>
    public class SearchLockoutsPanel : GuiGridPanelBase
    {
        private DbSearchLockoutList lockouts;
        private ListBox frequencyList;
        private TextBox frequencyBox;
        private Button addButton;
        private Button removeButton;
        private Button removeAllButton;

        public SearchLockoutsPanel(DbSearchLockoutList lockouts)
        {
            InitializeComponent();
            this.lockouts = lockouts;
        }

        public override void SetToControl()
        {
            // Sorting the list before filling keeps the display in order after every add or
            // remove, since each of them ends by calling this method.
            lockouts.Sort();
            frequencyList.BeginUpdate();
            frequencyList.Items.Clear();
            foreach (FrequencyItem item in lockouts.FrequenciesList)
            {
                frequencyList.Items.Add(item);
            }
            frequencyList.EndUpdate();
        }

        public override void GetFromControl()
        {
        }

        public override void EndEdit()
        {
        }

        /// <summary>
        /// 周波数を追加します. 追加できないときは、その理由のメッセージIDを返します.
        /// </summary>
        internal SntlMsgId? AddFrequency(string text)
        {
            // Checks run in order: format, then duplicate, then capacity; so a duplicate entered
            // into a full list reports the duplicate, not the limit.
            if (FrequencyLib.IsValidated(text, false) == false)
            {
                return SntlMsgId.InvalidFrequency;
            }
            uint freq = FrequencyLib.ToUInt32(text);
            foreach (FrequencyItem item in lockouts.FrequenciesList)
            {
                if (item.Value == freq)
                {
                    return SntlMsgId.Duplicated_GlobalAvoids;
                }
            }
            // For example, with MaxGlobalLockout entries already stored, any new valid and
            // distinct frequency is refused.
            if (lockouts.FrequenciesList.Count >= DEFINE.MaxGlobalLockout)
            {
                return SntlMsgId.OverLimit_Gll_Frequency;
            }
            FrequencyItem added = new FrequencyItem(lockouts);
            added.FromGui(text);
            lockouts.FrequenciesList.Add(added);
            SetToControl();
            return null;
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            // Surrounding spaces are trimmed before validation; the text box is cleared only on
            // success, so a refused entry stays there to be corrected.
            SntlMsgId? refusal = AddFrequency(frequencyBox.Text.Trim());
            if (refusal.HasValue)
            {
                SentinelMessage.Show(refusal.Value);
                return;
            }
            frequencyBox.Clear();
        }

        private void removeButton_Click(object sender, EventArgs e)
        {
            if (frequencyList.SelectedItems.Count == 0)
            {
                SentinelMessage.Show(SntlMsgId.ErrorNonSelectedFrequency);
                return;
            }
            foreach (FrequencyItem item in frequencyList.SelectedItems)
            {
                // Removal is by frequency value; the list box items are not refreshed until
                // SetToControl below, so the selection being iterated stays unchanged during the
                // loop.
                lockouts.Remove(item.Value);
            }
            lockouts.Modified = true;
            SetToControl();
        }

        private void removeAllButton_Click(object sender, EventArgs e)
        {
            if (SentinelMessage.Show(SntlMsgId.ConfirmAllGll, SntlMsgLevel.Confirm) == DialogResult.OK)
            {
                lockouts.FrequenciesList.Clear();
                lockouts.Modified = true;
                SetToControl();
            }
        }

        #region Component designer generated code

        private void InitializeComponent()
        {
            this.frequencyList = new System.Windows.Forms.ListBox();
            this.frequencyBox = new System.Windows.Forms.TextBox();
            this.addButton = new System.Windows.Forms.Button();
            this.removeButton = new System.Windows.Forms.Button();
            this.removeAllButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // frequencyList
            // 
            this.frequencyList.Location = new System.Drawing.Point(8, 8);
            this.frequencyList.Name = "frequencyList";
            this.frequencyList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.frequencyList.Size = new System.Drawing.Size(160, 340);
            // 
            // frequencyBox
            // 
            this.frequencyBox.Location = new System.Drawing.Point(180, 8);
            this.frequencyBox.Name = "frequencyBox";
            this.frequencyBox.Size = new System.Drawing.Size(100, 20);
            // 
            // addButton
            // 
            this.addButton.Location = new System.Drawing.Point(290, 6);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(90, 23);
            this.addButton.Text = "Add";
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // removeButton
            // 
            this.removeButton.Location = new System.Drawing.Point(180, 40);
            this.removeButton.Name = "removeButton";
            this.removeButton.Size = new System.Drawing.Size(90, 23);
            this.removeButton.Text = "Remove";
            this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
            // 
            // removeAllButton
            // 
            this.removeAllButton.Location = new System.Drawing.Point(180, 70);
            this.removeAllButton.Name = "removeAllButton";
            this.removeAllButton.Size = new System.Drawing.Size(90, 23);
            this.removeAllButton.Text = "Remove All";
            this.removeAllButton.Click += new System.EventHandler(this.removeAllButton_Click);
            // 
            // SearchLockoutsPanel
            // 
            this.Controls.Add(this.frequencyList);
            this.Controls.Add(this.frequencyBox);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.removeButton);
            this.Controls.Add(this.removeAllButton);
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Name = "SearchLockoutsPanel";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
