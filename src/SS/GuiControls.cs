/*
 * Hosts a data grid in a docked panel and binds it, through a GuiGridView helper, to a parent node
 * and its list of child nodes. The abstract base lets callers push data into the grid
 * (SetToControl), pull edits back (GetFromControl) and commit a pending cell edit (EndEdit)
 * without knowing the generic types. A context menu on the grid offers select all, copy, paste and
 * clear. Each handler catches failures and shows them through SentinelMessage instead of letting
 * them escape. Paste also trims the grid back to the child limit given at construction.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Calvelin.Scaner.SS
{
    /// <summary>
    /// Non-generic base, so a container can hold panels for any parent and child node types and
    /// call the three sync operations the same way.
    /// </summary>
    public abstract class GuiGridPanelBase : Panel
    {
        public abstract void SetToControl();
        public abstract void GetFromControl();
        public abstract void EndEdit();
    }

    public class GuiGridPanel<TParent, TChildren> : GuiGridPanelBase
        where TChildren : ParamDb_Node, new()
        where TParent : ParamDb_Node, new()
    {
        private DataGridView dataGrid;
        GuiGridView<TParent, TChildren> guiDataGrid;
        private TParent ParentNode;
        private ContextMenuStrip contextMenu;
        private System.ComponentModel.IContainer components;
        private ToolStripMenuItem selectAllToolStripMenuItem;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private List<TChildren> Items;
        /// <summary>
        /// Upper bound on grid rows after a paste; rows past it are deleted from the end.
        /// </summary>
        private int MaxSubItems;
        private ToolStripMenuItem clearToolStripMenuItem;

        public GuiGridPanel(TParent Parent, List<TChildren> items, int MaxSubItems, bool bEnableClearChannelMenu)
        {
            // Must run first, because it creates dataGrid and the menu items that the helper and
            // the loop below use.
            InitializeComponent();
            ParentNode = Parent;
            Items = items;
            this.MaxSubItems = MaxSubItems;
            guiDataGrid = new GuiGridView<TParent, TChildren>(this.dataGrid, null, ParentNode, Items, false);   
            // Finds the clear item by its Name and enables it only when the caller asked for the
            // clear-channel menu; the other items stay enabled.
            for (int i = 0; i < this.contextMenu.Items.Count; i++)
            {
                if (this.contextMenu.Items[i].Name == this.clearToolStripMenuItem.Name)
                {
                    this.contextMenu.Items[i].Enabled = bEnableClearChannelMenu;
                }
            }
        }

        public override void SetToControl()
        {
            guiDataGrid.SetToControl();
        }

        public override void GetFromControl()
        {
            guiDataGrid.GetFromControl();
        }

        public override void EndEdit()
        {
            dataGrid.EndEdit();
        }

        #region Eventos

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            guiDataGrid.SelectAll();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Commits any cell still being edited, so the copied content includes the value
                // just typed.
                this.dataGrid.EndEdit();

                // With no selection the clipboard content is null; that becomes an error whose
                // text the catch shows under the copy-failure message.
                if (dataGrid.GetClipboardContent() == null)
                {
                    throw new ApplicationException(SentinelMessage.GetMessage(SntlMsgId.ErrorNonSelectedCell));
                }
                Clipboard.SetDataObject(dataGrid.GetClipboardContent());
            }
            catch (Exception ex)
            {
                SentinelMessage.Show(SntlMsgId.FailureCopy, ex.Message);
            }
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                guiDataGrid.Paste(Clipboard.GetText());
            }
            catch (Exception ex)
            {
                SentinelMessage.Show(SntlMsgId.FailurePaste, ex.Message);
            }

            // A separate try, so the row limit is still enforced when the paste itself threw part
            // way.
            try
            {
                if (dataGrid.Rows.Count > MaxSubItems)
                {
                    // Instance created only to read its Title for the limit message.
                    TChildren children = new TChildren();
                    string str = "( Max " + children.Title + " are " + MaxSubItems.ToString() + ". )";
                    SentinelMessage.Show(SntlMsgId.OverLimit, str);
                    // Deletes from the last row backwards; with a limit of 10 and 13 rows, indexes
                    // 12, 11 and 10 are removed, leaving 10.
                    for (int i = dataGrid.Rows.Count; i > MaxSubItems; i--)
                    {
                        guiDataGrid.Delete(i - 1);
                    }
                }
            }
            catch (Exception ex)
            {
                SentinelMessage.Show(SntlMsgId.FailurePaste, ex.Message);
            }
        }

        private void clearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                guiDataGrid.Clear();
            }
            catch (Exception ex)
            {
                SentinelMessage.Show(SntlMsgId.FailureOperation, ex.Message);
            }
        }

        #endregion

        #region Component designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dataGrid = new System.Windows.Forms.DataGridView();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGrid
            // 
            this.dataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGrid.ContextMenuStrip = this.contextMenu;
            this.dataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid.Location = new System.Drawing.Point(0, 0);
            this.dataGrid.Name = "dataGrid";
            this.dataGrid.RowTemplate.Height = 21;
            this.dataGrid.Size = new System.Drawing.Size(331, 349);
            this.dataGrid.TabIndex = 2;
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectAllToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.clearToolStripMenuItem});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(178, 92);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.selectAllToolStripMenuItem.Text = "Select All";
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // clearToolStripMenuItem
            // 
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            this.clearToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.clearToolStripMenuItem.Text = "Clear Channel";
            this.clearToolStripMenuItem.Click += new System.EventHandler(this.clearToolStripMenuItem_Click);
            // 
            // Grid_Panel
            // 
            this.Controls.Add(this.dataGrid);
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "Grid_Panel";
            this.Size = new System.Drawing.Size(331, 349);
            this.TabIndex = 1;
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
    
} // namespace Calvelin.Scaner.SS
