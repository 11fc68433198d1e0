/*
 * Runs the main editor window: a tree on the left selects one settings screen, and that screen is
 * shown on the right, bound to the objects held in Database. BuildScreens creates one panel per
 * tree node and stores it in the node's Tag, and ShowScreen swaps the selected node's panel into
 * the right-hand pane. Edits on the visible panel are copied back into Database before anything
 * reads or replaces it: on tree selection change, save, close and scanner access. File and scanner
 * commands change or replace Database and then rebuild every panel, so no screen keeps pointing at
 * old objects.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Calvelin.Scaner.SS;
using BC125AT_SS.Properties;

namespace BC125AT_SS
{
    /// <summary>
    /// メインウィンドウです. 左のツリーで選んだ項目の画面を右に表示します.
    /// </summary>
    public class MainForm : Form
    {
        private const string FileFilter = "SS data file (*.txt)|*.txt|All files (*.*)|*.*";

        /// <summary>
        /// Full path of the current data file, or null while untitled; Save falls through to SaveAs
        /// while it is null or empty.
        /// </summary>
        private string FileName = null;
        /// <summary>
        /// Panel currently hosted in splitContainer.Panel2, or null; ShowScreen is the only place
        /// that adds or removes it.
        /// </summary>
        private GuiGridPanelBase screen = null;     // 表示中の画面

        private MenuStrip menuStrip;
        private ToolStripMenuItem fileMenu;
        private ToolStripMenuItem newMenuItem;
        private ToolStripMenuItem openMenuItem;
        private ToolStripMenuItem saveMenuItem;
        private ToolStripMenuItem saveAsMenuItem;
        private ToolStripMenuItem exitMenuItem;
        private ToolStripMenuItem scannerMenu;
        private ToolStripMenuItem readMenuItem;
        private ToolStripMenuItem writeMenuItem;
        private ToolStripMenuItem detectMenuItem;
        private SplitContainer splitContainer;
        private TreeView treeView;

        public MainForm()
        {
            InitializeComponent();
            // Database is reset before BuildScreens so the first panels bind to fresh objects.
            Database.Clear();

            // The node order set up here is relied on by index in BuildScreens: node 0 is channel
            // storage with one child per scan bank, and nodes 1 to 6 follow the order of the name
            // array below.
            TreeNode channels = treeView.Nodes.Add("Channel Storage");
            for (int i = 1; i <= DEFINE.NumberOfScanBanks; i++)
            {
                channels.Nodes.Add("Bank " + i.ToString());
            }
            foreach (string name in new string[] { "Global Settings", "Service Search", "Custom Search", "Close Call", "Search Settings", "Search Lockouts" })
            {
                treeView.Nodes.Add(name);
            }
            channels.Expand();
            BuildScreens();
            UpdateTitle();
        }

        /// <summary>
        /// 各ツリーノードの画面を、現在のDatabaseのオブジェクトで作り直します.
        /// </summary>
        private void BuildScreens()
        {
            // Detaches the visible panel first, because the SetScreen calls below dispose the old
            // panels stored in the tree nodes.
            ShowScreen(null);
            TreeNodeCollection nodes = treeView.Nodes;

            ChannelDb channels = Database.ChannelDatabase;
            SettingsPanel storage = new SettingsPanel(null);
            storage.AddCheckedList("Bank Lockout", channels.BankLockoutArray.bands);
            SetScreen(nodes[0], storage);
            for (int i = 0; i < DEFINE.NumberOfScanBanks; i++)
            {
                // Expects each of the first NumberOfScanBanks system entries to be an
                // hpdbConventional; the bank's grid is then given up to NumberOfChannelsPerBank
                // rows.
                hpdbConventional bank = channels.SystemList[i] as hpdbConventional;
                SetScreen(nodes[0].Nodes[i], new GuiGridPanel<hpdbConventional, hpdbCFrequency>(bank, bank.ChannelList, DEFINE.NumberOfChannelsPerBank, true));
            }

            DbGlobalOption global = Database.GlobalOption;
            SettingsPanel globalPanel = new SettingsPanel(null);
            globalPanel.AddCombobox(global.KeyLock);
            globalPanel.AddCombobox(global.Volume);
            globalPanel.AddCombobox(global.Squelch);
            globalPanel.AddCombobox(global.BandPlan);
            globalPanel.AddCombobox(global.PriorityScan);
            SetScreen(nodes[1], globalPanel);

            DbServiceSearch service = Database.ServiceSearch;
            SetScreen(nodes[2], new GuiGridPanel<DbServiceSearch, ss_ServiceBank>(service, service.BankList, DEFINE.NumberOfServiceRanges, false));

            DbCustomSearch custom = Database.CustomSearch;
            // Custom search combines a range grid with settings controls, so the grid is passed in
            // and the SettingsPanel lays it out together with its own controls.
            SettingsPanel customPanel = new SettingsPanel(new GuiGridPanel<DbCustomSearch, ss_CustomBank>(custom, custom.BankList, DEFINE.NumberOfCustomRanges, false));
            customPanel.AddCheckedList("Search", custom.SrchBanksAvoid.bands);
            customPanel.AddCombobox(custom.Delay);
            customPanel.AddCombobox(custom.Direction);
            SetScreen(nodes[3], customPanel);

            DbCloseCall closeCall = Database.CloseCall;
            SettingsPanel closeCallPanel = new SettingsPanel(null);
            closeCallPanel.AddCombobox(closeCall.Mode);
            closeCallPanel.AddCombobox(closeCall.AlertTone);
            closeCallPanel.AddCombobox(closeCall.AlertLight);
            closeCallPanel.AddCheckedList("Bands", closeCall.Bands.bands);
            SetScreen(nodes[4], closeCallPanel);

            SettingsPanel searchPanel = new SettingsPanel(null);
            searchPanel.AddCombobox(Database.GeneralSearch.Delay);
            searchPanel.AddCombobox(Database.GeneralSearch.Direction);
            SetScreen(nodes[5], searchPanel);

            SetScreen(nodes[6], new SearchLockoutsPanel(Database.SearchLockouts));

            // Shows the rebuilt panel of whichever node is still selected, or nothing if no node
            // is selected yet.
            ShowScreen(treeView.SelectedNode);
        }

        /// <summary>
        /// Replaces the panel in a node's Tag, disposing the previous one so rebuilding does not
        /// pile up undisposed controls.
        /// </summary>
        private void SetScreen(TreeNode node, GuiGridPanelBase panel)
        {
            if (node.Tag != null)
            {
                ((Control)node.Tag).Dispose();
            }
            node.Tag = panel;
        }

        private void ShowScreen(TreeNode node)
        {
            if (screen != null)
            {
                splitContainer.Panel2.Controls.Remove(screen);
            }
            // Nodes without a panel in Tag leave the right pane empty.
            screen = (node == null) ? null : node.Tag as GuiGridPanelBase;
            if (screen != null)
            {
                splitContainer.Panel2.Controls.Add(screen);
                // Loads the panel's controls from Database each time it is shown, so it reflects
                // changes made while it was hidden.
                screen.SetToControl();
            }
        }

        /// <summary>
        /// 表示中の画面の値をDatabaseへ取り込みます.
        /// </summary>
        private void GetFromControl()
        {
            // EndEdit runs first so a value still being edited is finished before GetFromControl
            // reads the controls.
            if (screen != null)
            {
                screen.EndEdit();
                screen.GetFromControl();
            }
        }

        private void UpdateTitle()
        {
            // For example a FileName of C:\data\bank.txt gives "<ApplicationName> - bank.txt";
            // with no file only the application name is shown.
            this.Text = string.IsNullOrEmpty(FileName) ? DEFINE.ApplicationName : DEFINE.ApplicationName + " - " + Path.GetFileName(FileName);
        }

        #region File

        /// <summary>
        /// 変更があれば保存するか確認します. 続けてよいときにtrueを返します.
        /// </summary>
        private bool ConfirmSave()
        {
            // Pending edits on the visible screen are copied into Database before the prompt, so
            // saving from it writes them too.
            GetFromControl();
            DialogResult result = SentinelMessage.ShowSaveConfirmDialog(FileName);
            if (result == DialogResult.Cancel)
            {
                return false;
            }
            if (result == DialogResult.Yes)
            {
                // Yes continues only if the save actually succeeds; a failed save or a cancelled
                // Save As dialog returns false and stops the caller.
                return Save();
            }
            return true;
        }

        internal void OpenFile(string name)
        {
            // Cleared before loading so that a failed load leaves the window untitled rather than
            // pointing at the old file.
            FileName = null;
            try
            {
                Database.Load(name);
                FileName = name;
            }
            catch (Exception ex)
            {
                SentinelMessage.Show(SntlMsgId.FailureLoadFile, ex.Message);
            }
            // Panels are rebuilt and the modified flag cleared whether or not the load succeeded,
            // so the screens always match what Database now holds.
            BuildScreens();
            Database.ClearModified();
            UpdateTitle();
        }

        internal bool SaveFile(string name)
        {
            GetFromControl();
            try
            {
                Database.Save(name);
            }
            catch (Exception ex)
            {
                SentinelMessage.Show(SntlMsgId.FailureSaveFile, ex.Message);
                // On failure FileName, the title and the modified state are left unchanged.
                return false;
            }
            FileName = name;
            Database.ClearModified();
            UpdateTitle();
            return true;
        }

        private bool Save()
        {
            if (string.IsNullOrEmpty(FileName))
            {
                return SaveAs();
            }
            return SaveFile(FileName);
        }

        private bool SaveAs()
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = FileFilter;
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return false;
                }
                return SaveFile(dialog.FileName);
            }
        }

        private void newMenuItem_Click(object sender, EventArgs e)
        {
            if (ConfirmSave())
            {
                Database.Clear();
                FileName = null;
                BuildScreens();
                Database.ClearModified();
                UpdateTitle();
            }
        }

        private void openMenuItem_Click(object sender, EventArgs e)
        {
            if (ConfirmSave())
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    dialog.Filter = FileFilter;
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        OpenFile(dialog.FileName);
                    }
                }
            }
        }

        private void saveMenuItem_Click(object sender, EventArgs e)
        {
            Save();
        }

        private void saveAsMenuItem_Click(object sender, EventArgs e)
        {
            SaveAs();
        }

        private void exitMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // The prompt is skipped when something else already cancelled the close; choosing
            // Cancel in the prompt, or a failed save, keeps the window open.
            if (!e.Cancel && !ConfirmSave())
            {
                e.Cancel = true;
            }
        }

        #endregion

        #region Scanner

        private void readMenuItem_Click(object sender, EventArgs e)
        {
            GetFromControl();
            using (AccessHomePatrolForm form = new AccessHomePatrolForm(false, Settings.Default.ComPort))
            {
                form.ShowDialog(this);
                // 読込みはDatabaseのオブジェクトを作り直すので、画面も作り直す
                BuildScreens();
                // When the form's bInitialRequest flag is set after a read, Database is marked
                // modified so the data read counts as unsaved.
                if (form.bInitialRequest)
                {
                    Database.SetModified();
                }
            }
        }

        private void writeMenuItem_Click(object sender, EventArgs e)
        {
            // Edits on the visible screen are committed first so the write sends what is on
            // screen.
            GetFromControl();
            using (AccessHomePatrolForm form = new AccessHomePatrolForm(true, Settings.Default.ComPort))
            {
                form.ShowDialog(this);
            }
        }

        private void detectMenuItem_Click(object sender, EventArgs e)
        {
            using (SearchSerialPortForm form = new SearchSerialPortForm(Remote.GetPortNames()))
            {
                form.ShowDialog(this);
                // The chosen port is kept only when one was picked, and is saved to the user
                // settings so later read and write commands pass it to AccessHomePatrolForm.
                if (!string.IsNullOrEmpty(form.PortName))
                {
                    Settings.Default.ComPort = form.PortName;
                    Settings.Default.Save();
                }
            }
        }

        #endregion

        private void treeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // Copies the outgoing screen's values into Database before the selection moves and
            // AfterSelect swaps in the next panel.
            GetFromControl();
        }

        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            ShowScreen(e.Node);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.newMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scannerMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.readMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.writeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.detectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.treeView = new System.Windows.Forms.TreeView();
            this.menuStrip.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenu,
            this.scannerMenu});
            this.menuStrip.Name = "menuStrip";
            // 
            // fileMenu
            // 
            this.fileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newMenuItem,
            this.openMenuItem,
            this.saveMenuItem,
            this.saveAsMenuItem,
            this.exitMenuItem});
            this.fileMenu.Name = "fileMenu";
            this.fileMenu.Text = "&File";
            this.newMenuItem.Name = "newMenuItem";
            this.newMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.newMenuItem.Text = "&New";
            this.newMenuItem.Click += new System.EventHandler(this.newMenuItem_Click);
            this.openMenuItem.Name = "openMenuItem";
            this.openMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.openMenuItem.Text = "&Open...";
            this.openMenuItem.Click += new System.EventHandler(this.openMenuItem_Click);
            this.saveMenuItem.Name = "saveMenuItem";
            this.saveMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveMenuItem.Text = "&Save";
            this.saveMenuItem.Click += new System.EventHandler(this.saveMenuItem_Click);
            this.saveAsMenuItem.Name = "saveAsMenuItem";
            this.saveAsMenuItem.Text = "Save &As...";
            this.saveAsMenuItem.Click += new System.EventHandler(this.saveAsMenuItem_Click);
            this.exitMenuItem.Name = "exitMenuItem";
            this.exitMenuItem.Text = "E&xit";
            this.exitMenuItem.Click += new System.EventHandler(this.exitMenuItem_Click);
            // 
            // scannerMenu
            // 
            this.scannerMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.readMenuItem,
            this.writeMenuItem,
            this.detectMenuItem});
            this.scannerMenu.Name = "scannerMenu";
            this.scannerMenu.Text = "S&canner";
            this.readMenuItem.Name = "readMenuItem";
            this.readMenuItem.Text = "&Read from Scanner";
            this.readMenuItem.Click += new System.EventHandler(this.readMenuItem_Click);
            this.writeMenuItem.Name = "writeMenuItem";
            this.writeMenuItem.Text = "&Write to Scanner";
            this.writeMenuItem.Click += new System.EventHandler(this.writeMenuItem_Click);
            this.detectMenuItem.Name = "detectMenuItem";
            this.detectMenuItem.Text = "&Detect COM Port";
            this.detectMenuItem.Click += new System.EventHandler(this.detectMenuItem_Click);
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer.Panel1.Controls.Add(this.treeView);
            // 
            // treeView
            // 
            this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView.HideSelection = false;
            this.treeView.Name = "treeView";
            this.treeView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView_BeforeSelect);
            this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(900, 600);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.menuStrip);
            this.splitContainer.SplitterDistance = 180;
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
