/*
 * Binds a Windows Forms DataGridView to a list of child parameter nodes, with one row per node and
 * one column per editor item, and each cell's Tag holding the ItemClass that reads and writes that
 * cell's text. SetToControl builds the columns from a template child and tags every row and cell.
 * Refresh repaints values and colours from those tags, and GetFromControl writes the cell text
 * back through the items and rebuilds the list in grid order. Cell edits are checked in
 * CellValidating and button cells open a dialog in CellContentClick. Paste, Append, SlideUp,
 * SlideDown and Clear change rows in place, so SetToControl must run before them because they
 * depend on the Tags it sets.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Windows.Forms;
using System.Drawing;
using System.Media;

namespace Calvelin.Scaner.SS
{
  /// <summary>
  /// Both node types need a parameterless constructor because the view creates template children to
  /// read the column layout and the default values.
  /// </summary>
  public class GuiGridView<TParent, TChildren> where TParent : ParamDb_Node, new() where TChildren : ParamDb_Node, new() 
  {
    //-------------------------------------------------------------------
    // メンバ変数
    ItemClass[] GuiItems;
    /// <summary>
    /// The caller's list; SetToControl reads it, and GetFromControl clears and refills it, so grid
    /// row operations reach it only through GetFromControl.
    /// </summary>
    List<TChildren> items;
    DataGridView control;
    /// <summary>
    /// Gets Modified set by Append and both slide operations, and is given to every template child.
    /// </summary>
    private ParamDb_Node Parent;
    TreeView guiTreeView;
    /// <summary>
    /// When true, Paste computes how many extra rows a single-cell paste would need below the grid.
    /// </summary>
    bool bVariableRows;
    //-------------------------------------------------------------------
    // 初期化
    public GuiGridView(DataGridView control, TreeView TreeView, TParent Parent, List<TChildren> items, bool bVariableRows)
    {
      //-----------------------------------------------------------------
      // 引数の抽出
      this.control = control;
      this.guiTreeView = TreeView;
      this.Parent = Parent;
      this.items = items;
      this.bVariableRows = bVariableRows;
      //-----------------------------------------------------------------
      // 選択中の項目に基づいて、stringGrid設定
      TChildren channel = new TChildren ();
      // Parent is set before EditorItems is read so the template's items can depend on it. Every
      // row's EditorItems is then indexed by column number, so each child must list its items in
      // the same order as this template.
      channel.Parent = Parent;
      GuiItems = channel.EditorItems;
      // Row header width comes from the node type, because row headers show the text returned by
      // RowHeader.
      control.RowHeadersWidth = channel.RowHeadersWidth;

      //-----------------------------------------------------------------
      // doubleGridのイベント処理
      control.CellContentClick += new DataGridViewCellEventHandler(CellContentClick);
      // The handlers are attached once, when the view is built.
      control.CellValidating += new DataGridViewCellValidatingEventHandler(CellValidating);
		}
    //-------------------------------------------------------------------
    // イベント処理
    private void CellContentClick(object sender, DataGridViewCellEventArgs e) 
    {
      // Only clicks on a data cell whose Tag is an active ButtonCellItem do anything; header
      // clicks (negative column) and all other cells return early.
      DataGridView grid = (DataGridView)sender;
      if (e.ColumnIndex < 0) return;
      if (grid.CurrentCell == null) return;
      if (grid.CurrentCell.Tag == null) return;
      ButtonCellItem btn = grid.CurrentCell.Tag as ButtonCellItem;
      if (btn == null) return;
      if (btn.IsActive() == false) return;
      if (grid.CurrentCell.Tag is ButtonCellItem) {
        // The dialog gets the current text and returns null to mean "no change". Otherwise both
        // the cell text and the item are updated, so the grid and the node stay in step.
        string currentvalue = grid.CurrentCell.Value.ToString ();
        string value = btn.dialogbox (currentvalue);
        if (value != null) {
          grid.CurrentCell.Value = value;
          btn.FromGui (value);
        }
      }
    }
    //-------------------------------------------------------------------
    // イベント処理
    private void CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
    {
      // The grid calls this whenever a cell loses focus. Unchanged cells pass through, and changed
      // text goes through the item's own validation before it is stored.
      DataGridView grid = (DataGridView)sender;
      try {
        DataGridViewCell cell = grid[e.ColumnIndex, e.RowIndex];
        if (cell.EditedFormattedValue != cell.FormattedValue) {
          ItemClass itemclass = grid[e.ColumnIndex, e.RowIndex].Tag as ItemClass;
          // Trailing spaces are trimmed so padded grid text is validated and stored in the same
          // form as GetFromControl and Paste use.
          string szCheck = cell.EditedFormattedValue.ToString ();
          szCheck = szCheck.TrimEnd (' ');
          // IsValidated shows its own message on failure, so this handler adds none.
          bool ret = itemclass.IsValidated (szCheck);
          if (ret == true) {
            // Frequency items that have duplicate checking on get one more test. The text is
            // parsed as a decimal and converted to an unsigned value, and IsExist asks the user to
            // confirm a frequency already used elsewhere; declining rejects the edit.
            if (itemclass is FrequencyItem) {
              if (itemclass.DuplicationLevel != DuplicateAlert.NoProblem) {
                FrequencyItem freqItem = itemclass as FrequencyItem;
                decimal dFreq = decimal.Parse (szCheck);
                uint uFreq = FrequencyLib.ToUInt32 (dFreq);
                if (IsExist (freqItem, uFreq) == true) {
                  ret = false;
                }
              }
            }
          }
          if (ret == true) {
            itemclass.FromGui (szCheck);
          // An item that changes other items sets RefreshEditorRequest, so every row is repainted
          // to show, for example, cells that became active or inactive.
          if (itemclass.RefreshEditorRequest == true) {
            Refresh ();
          }
        }
        else {
          // Cancelling keeps the cell's old value pending, puts the focus back on the same cell
          // and reopens the editor, so the user must correct the entry or press Escape.
          e.Cancel = true;
          grid.CurrentCell = grid [e.ColumnIndex, e.RowIndex];
          grid.BeginEdit (true);
        }
      }
      }
      catch (Exception) {
      }
    }
    //-------------------------------------------------------------------
    // 
    public void SetToControl()
    {
      //-----------------------------------------------------------------
      // データグリッドのクリアー
      control.Rows.Clear ();
      // Rows are cleared before columns, and the view rebuilds everything from the items on each
      // call, so old Tags do not survive.
      control.Columns.Clear ();
      control.AllowUserToResizeColumns = true;
      control.AllowUserToResizeRows = false;
      control.AllowUserToAddRows = false;
      control.AllowUserToDeleteRows = false;
			control.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
			control.DefaultCellStyle.ForeColor = Color.Black;
      //-----------------------------------------------------------------
      // 列の行作成
      control.ColumnCount = 0;
      for (int x = 0; x < GuiItems.Length; x++) {
        // Width is nine pixels per character of MaxLength, capped at 24 characters. For example,
        // MaxLength 16 gives 144 pixels, and MaxLength 30 gives 270, which is capped to 216.
        int ColumnLength = GuiItems[x].MaxLength * 9;
        if (ColumnLength > 9 * 24) {
          ColumnLength = 9 * 24;
        }
        ItemClass itemclass = GuiItems[x];
        // The item type picks the column kind: Input and Output become text columns (Output is
        // read-only), Button becomes a button column, and any other type is treated as a list.
        if (itemclass.ItemType == ItemType.Output || itemclass.ItemType == ItemType.Input) {
          DataGridViewTextBoxColumn textColumn = new DataGridViewTextBoxColumn();
          textColumn.Name = GuiItems[x].GetEditorTitle ();
          textColumn.HeaderText = GuiItems[x].GetEditorTitle ();
          textColumn.MaxInputLength = itemclass.MaxLength;
          textColumn.Width = ColumnLength;
          textColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
          if (itemclass.ItemType == ItemType.Output) {
            textColumn.ReadOnly = true;
          }
          control.Columns.Add (textColumn);
        }
        else if (itemclass.ItemType == ItemType.Button) {
          DataGridViewButtonColumn buttonColumn = new DataGridViewButtonColumn();
          buttonColumn.Name = GuiItems[x].GetEditorTitle ();
          buttonColumn.HeaderText = GuiItems[x].GetEditorTitle ();
          buttonColumn.Width = ColumnLength;
          buttonColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
          control.Columns.Add (buttonColumn);
        }
        else {
          // Items of any other type are used as ListItem, and their GUI choices become the only
          // entries the combo box accepts.
          ListItem listitem = itemclass as ListItem;
          DataGridViewComboBoxColumn listColumn = new DataGridViewComboBoxColumn();
          List<String> list = listitem.GetGuiChoices ();
          foreach (string item in list) {
            listColumn.Items.Add (item);
          }
          listColumn.Name = GuiItems[x].GetEditorTitle ();
          listColumn.HeaderText = GuiItems[x].GetEditorTitle ();
          listColumn.Width = ColumnLength + 3;
          // With display style Nothing, the drop-down arrow is hidden until the cell is edited, so
          // list cells look like text cells. The extra 3 pixels widen the column beyond the
          // computed text width.
          listColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
          control.Columns.Add (listColumn);
        }
      }
      //-----------------------------------------------------------------
      // 行数の作成
      control.RowCount = items.Count;
      //-----------------------------------------------------------------
      // フィールドの設定
      for (int r = 0; r < control.RowCount; r++) {
        // Each row's Tag is its child node and each cell's Tag is that child's item at the same
        // index. Column c therefore always maps to EditorItems[c].
        TChildren children = items [r];
        ItemClass[] gui = children.EditorItems;
        control.Rows[r].Tag = items [r];
        for (int c = 0; c < control.ColumnCount; c++) {
          control[c, r].Tag = gui [c];
        }
      }
      // Refresh fills in the cell text and colours, and clearing CurrentCell leaves the freshly
      // built grid with no cell selected.
      Refresh ();
      control.CurrentCell = null;
    }
    //-------------------------------------------------------------------
    // 
    public void GetFromControl()
    {
      // EndEdit commits any open edit first, which runs CellValidating, so the last typed value is
      // included.
      control.EndEdit ();
      // The list is rebuilt from the row Tags in their current order, so moves, deletions and
      // appended rows in the grid reach the caller's list only here.
      items.Clear ();
      for (int row = 0; row < control.RowCount; row++) {
        TChildren children = control.Rows[row].Tag as TChildren;
        if (children != null) {
          ItemClass[] gui = children.EditorItems;
          for (int col = 0; col < control.ColumnCount; col++) {
            // Cells with no value are skipped, and the result of FromGui is not checked, so a
            // rejected value leaves the item unchanged.
            if (control[col, row].Value != null) {
              string value = control[col, row].Value.ToString ();
              gui [col].FromGui (value.TrimEnd (' '));
            }
          }
          items.Add (control.Rows[row].Tag as TChildren);
        }
      }
    }
    //-------------------------------------------------------------------
    // 
    public void Refresh()
    {
      // Each row's cells are repainted and its header is recomputed from its current position, so
      // numbering follows rows after a move or delete.
      for (int row = 0; row < control.RowCount; row++) {
        Refresh (row);
        TChildren children = control.Rows[row].Tag as TChildren;
        control.Rows[row].HeaderCell.Value = children.RowHeader (row);
      }
    }
    //-------------------------------------------------------------------
    // 
    void Refresh(int row)
    {
      // A locked-out node colours every cell of its row.
      ParamDb_Node node = control.Rows[row].Tag as ParamDb_Node;
      bool bLockout = node.IsLockout ();

      for (int column = 0; column < control.ColumnCount; column++) {
        ItemClass itemclass = control [column, row].Tag as ItemClass;
        // The cell text comes from the item's ToString, not ToGuiString.
        control [column, row].Value = itemclass.ToString ();
        DataGridViewCell cell = control.Rows[row].Cells[column];
        DataGridViewCellStyle style = cell.Style;

        // -------------------------------------------------------------
        // デフォルト値の設定
        if (! style.BackColor.Equals (Color.White))                 style.BackColor = Color.White;
        if (! style.ForeColor.Equals (Color.Black))                 style.ForeColor = Color.Black;
        if (! style.SelectionBackColor.Equals (Color.DodgerBlue))   style.SelectionBackColor = Color.DodgerBlue;
        if (! style.SelectionForeColor.Equals (Color.White))        style.SelectionForeColor = Color.White;
        // -------------------------------------------------------------
        // ロックアウトチャンネルの設定
        if (bLockout == true) {
          style.BackColor = Color.Pink;
          style.SelectionBackColor = Color.Red;
        }
        // -------------------------------------------------------------
        // Output アイテムの設定
        if (itemclass.ItemType == ItemType.Output) {
          cell.ReadOnly = true;
          style.ForeColor = Color.DimGray;
          style.SelectionForeColor = Color.DarkGray;
          if (! cell.Style.Equals (style)) {
            cell.Style = style;
          }
        }
        // -------------------------------------------------------------
        // アクティブ状態の設定
        if (itemclass.IsActive () == false) {
          cell.ReadOnly = true;
          style.BackColor = Color.LightGray;
          style.ForeColor = Color.LightGray;
          style.SelectionBackColor = Color.LightGray;
          style.SelectionForeColor = Color.LightGray;
          if (! cell.Style.Equals (style)) {
            cell.Style = style;
          }
          // Inactive buttons are drawn flat and show the column's Text instead of the cell value.
          if (itemclass.ItemType == ItemType.Button) {
            DataGridViewButtonCell buttonCell = control.Rows[row].Cells[column] as DataGridViewButtonCell;
            buttonCell.FlatStyle = FlatStyle.Flat;
            buttonCell.UseColumnTextForButtonValue = true;
          }
        }
      }
    }

    //-------------------------------------------------------------------
    // 
    public List<string> GetNamesList()
    {
      // The name list is taken from column 0 of each row, trimmed of trailing spaces, so the first
      // column is expected to hold the name.
      List<string> list = new List<string>();
      for (int row = 0; row < control.RowCount; row++) {
        string alphaTag = control[0, row].Value.ToString();
        list.Add (alphaTag.TrimEnd (' '));
      }
      return list;
    }
    //--------------------------------------------------------------
    // 
    private void FeedbackNameOfTreeView (TChildren Node)
    {
    }
    //--------------------------------------------------------------
    // 
    public void Append (TChildren NewChannel, bool withDefaultName)
    {
      if (withDefaultName == true) {
        //-----------------------------------------------------------
        // 現在のノードリストを取得
        List<TChildren> list = new List<TChildren>();
        // Every current row's node is collected, including rows added since the last
        // GetFromControl, so CreateDefaultName can pick a name against everything shown.
        foreach (DataGridViewRow item in control.Rows) {
          list.Add (item.Tag as TChildren);
        }
        NewChannel.CreateDefaultName<TChildren> (list);
      }
      //-------------------------------------------------------------
      // ノードの追加
      Append (NewChannel);
    }
    //--------------------------------------------------------------
    // 
    public void Append(TChildren NewChannel)
    {
      // -------------------------------------------------------------
      // 行の挿入
      control.RowCount++;
      // -------------------------------------------------------------
      // 番号
      int rowno = control.RowCount - 1;
      // The new row is tagged exactly as SetToControl tags rows. Only that row is repainted, and
      // its first cell becomes current so the user can start typing there.
      ItemClass[] gui = NewChannel.EditorItems;
      control.Rows[rowno].HeaderCell.Value = NewChannel.RowHeader (rowno);
      control.Rows[rowno].Tag = NewChannel;
      for (int column = 0; column < control.ColumnCount; column++) {
        control [column, rowno].Tag = gui [column];
      }
      Refresh (rowno);
      // Selecting the new row's first cell scrolls the grid to it.
      control.CurrentCell = control [0, rowno];
      // -------------------------------------------------------------
      Parent.Modified = true;
    }

    //-------------------------------------------------------------------
    // 
    private bool IsExist(int ColumnIndex, int RowIndex, string a)
    {
      // Looks for another row whose first-column text equals the given name, ignoring case when
      // the item's DuplicateIgnoreCase is set. It applies only when the given cell holds an
      // AlphaTagItem with duplicate checking on.
      if ((RowIndex >= 0) && (ColumnIndex >= 0)) {
        AlphaTagItem Item = control [ColumnIndex, RowIndex].Tag as AlphaTagItem;
        if (Item != null) {
          if (Item.DuplicationLevel != DuplicateAlert.NoProblem) {
            for (int r = 0; r < control.RowCount; r++) {
              if (r != RowIndex) {
                string A = control [0, r].Value.ToString ();
                A = A.TrimEnd (' ');
                if (string.Compare (a, A, Item.DuplicateIgnoreCase) == 0) {
                  return true;
                }
              }
            }
          }
        }
      }
      return false;
    }
    //-------------------------------------------------------------------
    // 
    private bool IsExist(FrequencyItem Item, uint Frequency)
    {
      //-----------------------------------------------------------------
      // 重複状態に基づき、振る舞いの変更
      if (Frequency == 0) {
        // No check is made for a zero frequency, a missing item, an item without duplicate
        // checking, or a value equal to the item's current one, which is an unchanged edit.
        return false;
      }
      if (Item == null) {
        return false;
      }
      if (Item.DuplicationLevel == DuplicateAlert.NoProblem) {
        return false;
      }
      if (Item.Value == Frequency) {
        return false;
      }
      //-----------------------------------------------------------------
      // 重複している周波数の検索
      List<int> CHLIST = new List<int>();
      // Scans every conventional system's channels in the channel database. The item itself is
      // skipped by reference, so only other channels count as duplicates.
      foreach (hpdbConventional system in Database.ChannelDatabase.SystemList) {
        foreach (hpdbCFrequency channel in system.ChannelList) {
          if ((Item != channel.Frequency) && (channel.Frequency.Value == Frequency)) {
            CHLIST.Add (channel.MyId.Value);
          }
        }
      }
      //-----------------------------------------------------------------
      // 重複がありそうなら、警告表示
      if (CHLIST.Count > 0) {
        // Builds a list of the clashing channel ids as three-digit numbers. For example, ids 5 and
        // 12 give "Current Channel :  CH005 / CH012 /", and the trailing slash is then trimmed.
        StringBuilder sz = new StringBuilder("Current Channel : ");
        foreach (int ch in CHLIST) {
          sz.Append (" CH" + ch.ToString("d3") + " /");
        }
        string msg = sz.ToString ().TrimEnd('/');
        // Only an OK answer lets the duplicate through; any other answer reports it as existing,
        // and the caller then rejects the edit.
        if (SentinelMessage.Show (SntlMsgId.ExistsFrequency, SntlMsgLevel.Confirm, msg) != DialogResult.OK) {
          return true;
        }
      }
      return false;
    }
    //-------------------------------------------------------------------
    // 
    public void Paste(string pasteText)
    {
      // Pending edits are committed first so the paste starts from stored values.
      control.EndEdit ();
      // -------------------------------------------------------------
      // パラメータのチェック
      if (control.CurrentCell == null) {
        return;
      }
      int startRow = control.CurrentCell.RowIndex;
      int startCol = control.CurrentCell.ColumnIndex;
      if (String.IsNullOrEmpty (pasteText)) {
        return;
      }
      // -------------------------------------------------------------
      // 貼り付けテキストの加工
      string CRLF = "\r\n";
      // Line endings are normalised to LF, and trailing LFs are dropped so that a copied block
      // ending in a newline adds no empty line. For example, "a\tb\r\nc\td\r\n" becomes two lines,
      // "a\tb" and "c\td".
      pasteText = pasteText.Replace (CRLF, "\n");
      pasteText = pasteText.Replace ('\r', '\n');
      pasteText = pasteText.TrimEnd ('\n');
      string[] lines = pasteText.Split ('\n');

      // -------------------------------------------------------------
      // エラーメッセージの初期化
      StringBuilder PasteError = new StringBuilder();

      // -------------------------------------------------------------
      // 現在の構成選択状態の判定
      if (control.SelectedCells.Count == 1) {
        // -----------------------------------------------------------
        // 一つの貼付け位置が選択されている時、
        int difference = startRow + lines.Length - control.RowCount;
        if (bVariableRows == true) {
          for (int i = 0; i < difference; i++) {
            TChildren children = new TChildren ();
          }
        }
        // With one cell selected, each line goes into a following row and its tab-separated fields
        // go into columns from the current column rightwards. A line that is too wide, or a row
        // past the end, throws, and rows already pasted before that keep their new values.
        foreach (string splitLine in lines) {
          string[] columns = splitLine.Split ('\t');
          if (columns.Length + startCol > control.ColumnCount) {
            throw new ApplicationException (SentinelMessage.GetMessage (SntlMsgId.ErrorPasteFormat));
          }
          if (startRow >= control.Rows.Count) {
            throw new ApplicationException (SentinelMessage.GetMessage (SntlMsgId.ErrorPasteFormat));
          }
          DataGridViewRow row = control.Rows[startRow];
          // The field count is also capped at the row's cell count.
          int iEnd = Math.Min (row.Cells.Count, columns.Length);
          for (int i = 0; i < iEnd; i++) {
            int column = startCol + i;
            CellPaste (column, startRow, columns [i].TrimEnd (' '), PasteError);
          }
          FeedbackNameOfTreeView (row.Tag as TChildren);
          startRow++;
        }
      }
      else {
        // -----------------------------------------------------------
        // 複数の貼付け位置が連続的に選択されている時、
        List<string> clipboardCells = new List<string>();
        // -----------------------------------------------------------
        // クリップボードデータの収納
        foreach (string splitLine in lines) {
          // With several cells selected, all fields are flattened into one list, line by line and
          // field by field.
          clipboardCells.AddRange (splitLine.Split ('\t'));
        }
        // -----------------------------------------------------------
        // クリップボードのカーソルの初期化
        int clipboardCells_cur = 0;
        // -----------------------------------------------------------
        // カレントグリッドの範囲取得
        int selectedCellCount = control.SelectedCells.Count;
        int grid_cs = control.SelectedCells[0].ColumnIndex;
        int grid_rs = control.SelectedCells[0].RowIndex;
        int grid_ce = control.SelectedCells[0].ColumnIndex;
        int grid_re = control.SelectedCells[0].RowIndex;
        // The target is the bounding rectangle of the selection. The multiple-of-fields check
        // below uses the selected cell count, while filling covers the whole rectangle.
        foreach (DataGridViewCell cell in control.SelectedCells) {
          grid_cs = Math.Min (grid_cs, cell.ColumnIndex);
          grid_rs = Math.Min (grid_rs, cell.RowIndex);
          grid_ce = Math.Max (grid_ce, cell.ColumnIndex);
          grid_re = Math.Max (grid_re, cell.RowIndex);
        }
        // -----------------------------------------------------------
        // クリップボードセルがあまるなら、例外
        if ((selectedCellCount % clipboardCells.Count) != 0) {
          // The number of selected cells must be a whole multiple of the field count. For example,
          // 4 cells and 2 fields pass, but 3 cells and 2 fields throw before anything is pasted.
          throw new ApplicationException (SentinelMessage.GetMessage (SntlMsgId.ErrorPasteFormat));
        }
        // -----------------------------------------------------------
        // 
        for (int row = grid_rs; row <= grid_re; row++) {
          // The rectangle is filled row by row, and the field cursor wraps to the start. For
          // example, fields a and b over a 2x2 selection give a b / a b, and a single field fills
          // every cell.
          for (int col = grid_cs; col <= grid_ce; col++) {
            CellPaste (col, row, clipboardCells [clipboardCells_cur].TrimEnd (' '), PasteError);
            clipboardCells_cur++;
            if (clipboardCells_cur >= clipboardCells.Count) {
              clipboardCells_cur = 0;
            }
          }
          FeedbackNameOfTreeView (control.Rows[row].Tag as TChildren);
        }
      }
      // -------------------------------------------------------------
      // エラーの発生したセルの通知
      if (PasteError.Length > 0) {
        // Errors from all cells are gathered and thrown once at the end, after every acceptable
        // value has been stored.
        throw new ApplicationException (PasteError.ToString ());
      }
    }
    //-------------------------------------------------------------------
    // 貼り付け、一桁の要求
    private void CellPaste (int column, int row, string value, StringBuilder PasteError)
    {
      // Pastes one value through the item so its own checks apply. Output cells add an error,
      // inactive cells are skipped silently, and a rejected value adds an error with 1-based
      // column and row numbers.
      bool bRefresh = false;
      //-----------------------------------------------------------------
      // グリッドの状態確認
      ItemClass itemClass = control [column, row].Tag as ItemClass;
      if (itemClass.ItemType != ItemType.Output) {
        if (itemClass.IsActive () == true ){
          if (itemClass.FromGui (value) == true) {
            control [column, row].Value = itemClass.ToString ();
            bRefresh |= itemClass.RefreshEditorRequest;
          }
          else {
            PasteError.Append ("You can not paste \"" + value + "\" to " + itemClass.Title + ". " + "(Column=" + (column+1).ToString() + " , " + "Row=" + (row+1).ToString() + ")\n");
          }
        }
      }
      else {
        // 貼り付け先がOutputItemClass の値を拒否するためのエラーの作成
        PasteError.Append ("You can not paste to " + itemClass.Title + ". " + "(Column=" + (column+1).ToString() + " , " + "Row=" + (row+1).ToString() + ")\n");
      }
      // -------------------------------------------------------------
      // 
      if (bRefresh == true) {
        // The refresh flag is local to this call, so a full repaint can run once for each pasted
        // cell that requests it.
        Refresh ();
      }
    }
    //-------------------------------------------------------------------
    // 
    public void Delete(int row)
    {
      // Only the grid row is removed. The caller's list changes on the next GetFromControl, and
      // Parent is not marked modified here.
      control.Rows.RemoveAt (row);
    }
    //-------------------------------------------------------------------
    // 
    public void EndEdit()
    {
      control.EndEdit ();
    }
    //-------------------------------------------------------------------
    // 
    public void SelectAll()
    {
      control.EndEdit ();
      control.SelectAll ();
    }
    //-------------------------------------------------------------------
    // 
    public void SlideUp()
    {
      // The distinct row indexes of all selected cells, in ascending order, form the block to
      // move.
      control.EndEdit ();
      //-----------------------------------------------------------------
      // 選択中の行が含まれる処理対象の行情報を抽出
      List<int> rowindex = new List<int>();
      foreach (DataGridViewCell cell in control.SelectedCells) {
        if (rowindex.IndexOf (cell.RowIndex) < 0) {
          rowindex.Add (cell.RowIndex);
        }
      }
      // 選択されているセルを探す
      rowindex.Sort ();
      if (rowindex.Count <= 0) {
        throw new ApplicationException (SentinelMessage.GetMessage (SntlMsgId.ErrorNonSelectedCell));
      }
      // 先頭の項目が選択されている場合、SlideUpを無視する。
      if (rowindex [0] == 0) {
        // If the first row is selected, the block cannot move up, so the view only beeps and
        // changes nothing.
        SystemSounds.Hand.Play ();
        return;
      }

      // 行に対し、Upを処理する。
      foreach (int rowidx in rowindex) {
        // Rows are moved in ascending order so each one goes into the slot just above it. For
        // example, with rows 2 and 3 selected, row 2 moves to 1, then row 3 moves to 2, and the
        // old row 1 ends at 3.
        DataGridViewRow tmp = control.Rows[rowidx];
        control.Rows.Remove (tmp);
        control.Rows.Insert (rowidx - 1, tmp);
      }

      // 選択状態を除去する。
      control.CurrentCell = null;
      foreach (int row in rowindex) {
        // The moved rows are selected at their new positions, and Refresh renumbers every row
        // header.
        control.Rows[row - 1].Selected = true;
      }
      Refresh ();
      Parent.Modified = true;
    }
    //-------------------------------------------------------------------
    // 
    public void SlideDown()
    {
      control.EndEdit ();
      //-----------------------------------------------------------------
      // 選択中の行が含まれる処理対象の行情報を抽出
      List<int> rowindex = new List<int>();
      foreach (DataGridViewCell cell in control.SelectedCells) {
        if (rowindex.IndexOf (cell.RowIndex) < 0) {
          rowindex.Add (cell.RowIndex);
        }
      }

      // 選択されているセルを探す
      rowindex.Sort ();
      if (rowindex.Count <= 0) {
        throw new ApplicationException (SentinelMessage.GetMessage (SntlMsgId.ErrorNonSelectedCell));
      }
      // 末尾の項目が選択されている場合、SlideDownを無視する。
      if (rowindex [rowindex.Count - 1] >= control.Rows.Count - 1) {
        // If the last row is selected, the block cannot move down, so the view beeps and does
        // nothing.
        SystemSounds.Hand.Play ();
        return;
      }

      // 行に対し、Downを処理する。
      for (int i = rowindex.Count - 1; i >= 0; i--) {
        // Rows are moved from the highest index down, for the same reason SlideUp goes upwards:
        // each row moves into a slot its neighbour has already left.
        int rowidx = rowindex [i];
        DataGridViewRow r = control.Rows[rowidx];
        control.Rows.Remove (r);
        control.Rows.Insert (rowidx + 1, r);
      }

      // 選択状態を除去する。
      control.CurrentCell = null;
      foreach (int row in rowindex) {
        control.Rows[row + 1].Selected = true;
      }

      Refresh ();
      Parent.Modified = true;
    }
    //-------------------------------------------------------------------
    // 
    public void Clear()
    {
      control.EndEdit ();
      //-----------------------------------------------------------------
      // 選択中のセルを抽出
      List<int> rowindex = new List<int>();
      // Clears whole rows: any selected cell selects its entire row.
      foreach (DataGridViewCell cell in control.SelectedCells) {
        if (rowindex.IndexOf (cell.RowIndex) < 0) {
          rowindex.Add (cell.RowIndex);
        }
      }
      if (rowindex.Count <= 0) {
        throw new ApplicationException (SentinelMessage.GetMessage (SntlMsgId.ErrorNonSelectedCell));
      }

      // -------------------------------------------------------------
      // クリアーするか確認
      if (SentinelMessage.ShowClearConfirmDialog (control.Rows[rowindex [0]].Tag as ParamDb_Node, rowindex.Count) != DialogResult.Yes) {
        // The confirmation gets the first selected row's node and the row count, and only Yes
        // continues.
        return;
      }

      //-----------------------------------------------------------------
      // 行に対し、Clearを処理する。
      rowindex.Sort ();
      for (int i = 0; i < rowindex.Count; i++) {
        int rowidx = rowindex [i];
        ParamDb_Node node = control.Rows[rowidx].Tag as ParamDb_Node;
        // -------------------------------------------------------------
        // デフォルト値で埋める。
        ItemClass[] gui = node.EditorItems;
        // A fresh child with the same Parent supplies the default values. These are copied index
        // by index through the file string form, and the copy stops at the shorter of the two item
        // arrays.
        TChildren def = new TChildren ();
        def.Parent = Parent;
        ItemClass[] guidef = def.EditorItems;
        for (int j = 0; j < guidef.Length; j++) {
          if (gui.Length > j) {
            gui [j].FromFile (guidef [j].ToFileString());
          }
        }
        // -------------------------------------------------------------
        node.Modified = true;
      }

      // One full repaint follows, after every cleared node has been marked modified.
      Refresh ();
    }
  }

}
