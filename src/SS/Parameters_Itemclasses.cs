/*
 * Defines the editor items that back each grid cell. Each item belongs to an owner node, converts
 * its value to and from file, grid and remote text, and tells the grid its column kind, width,
 * title and active state. ItemClass holds the shared settings: duplicate checking, editor title,
 * maximum length and the refresh request. TextboxItem keeps a raw string, AlphaTagItem limits that
 * string to 16 name characters, NumericalItem keeps a bounded integer with a default, and
 * ButtonCellItem turns a cell into a button with a dialog hook. Writes from the grid set the
 * owner's Modified flag only when the value changes, while file and remote reads set the value
 * without touching it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Calvelin.Scaner.SS
{
  //-------------------------------------------------------------------
  // 
  public class ParameterTable
  {
    /// <summary>
    /// Groups three strings per entry; ItemClass keeps an array of these in its protected table
    /// field for subclasses.
    /// </summary>
    public string szHpdb;
    public string szDisp;
    public string szRemote;
    public ParameterTable(string szHpdb, string szDisp, string szRemote)
    {
      this.szHpdb = szHpdb;
      this.szDisp = szDisp;
      this.szRemote = szRemote;
    }
  }
  //-------------------------------------------------------------------
  //-------------------------------------------------------------------
  //-------------------------------------------------------------------
  // 
  public abstract class ItemClass
  {

    //-----------------------------------------------------------------
    // 
    protected string TitleName = "";
    //-----------------------------------------------------------------
    public ParamDb_Node owner;
    /// <summary>
    /// The grid reads this to choose the column kind: Input and Output give text columns, Button
    /// gives a button column, and anything else gives a list column.
    /// </summary>
    public ItemType ItemType;
    public virtual string Title
    {
      get {
        return TitleName;
      }
      set {
        TitleName = value;
      }
    }
    //-----------------------------------------------------------------
    // 
    private int defaultIndex;
    //-----------------------------------------------------------------
    // 初期化
    public ItemClass(ParamDb_Node owner)
    {
      // Duplicate checking starts off and case-sensitive; the grid's duplicate checks only run
      // when a subclass or caller raises DuplicationLevel.
      this.owner = owner;
		  DuplicationLevel = DuplicateAlert.NoProblem;
		  DuplicateIgnoreCase = false;
    }

    //-----------------------------------------------------------------
    // ファイルオーバーロードメソッド
    protected ParameterTable[] table;

    public abstract string ToFileString();
    public abstract void FromFile(string sz);

    //-----------------------------------------------------------------
    // Grid オーバーロードメソッド
    public virtual string ToGuiString()
    {
      // By default, the grid text is the same as ToString.
      return ToString ();
    }

    //-----------------------------------------------------------------
    // Grid オーバーロードメソッド
    protected virtual int DefaultIndex
    {
      get {
        return defaultIndex;
      }
      set {
        defaultIndex = value;
      }
    }

    //-----------------------------------------------------------------
    // Grid オーバーロードメソッド
    public virtual int GetWidth()
    {
      return 0;
    }


    //-----------------------------------------------------------------
    // Grid オーバーロードメソッド
    public virtual List<String> GetGuiChoices()
    {
      return null;
    }

    //-----------------------------------------------------------------
    // Grid オーバーロードメソッド
    public abstract bool FromGui(string a);

    //-----------------------------------------------------------------
    // Grid オーバーロードメソッド
    public virtual bool IsActive()
    {
      return true;
    }

    //-----------------------------------------------------------------
    // Rmt オーバーロードメソッド
    public abstract string ToRmtString();
    public abstract void FromRmt(string a);

    //-----------------------------------------------------------------
    // 
    public abstract bool IsValidated(string data);

    //-----------------------------------------------------------------
    // 重複選別するか選別するか
    public DuplicateAlert DuplicationLevel
    {
      get;
      set;
    }

    //-----------------------------------------------------------------
    // 重複選別検査に大文字小文字を無視するか無視しないか
    public bool DuplicateIgnoreCase
    {
      get;
      set;
    }

    //-----------------------------------------------------------------
    // 
    protected int maxLength
    = 0;
    //--------------------------------------------------------------
    //
    protected string editorTitleName
    = null;
    //-----------------------------------------------------------------
    // Grid オーバーロードメソッド
    public virtual int MaxLength {
      get {
        // A maxLength of 0 means no explicit limit, so the display width from GetWidth is used
        // instead. The grid uses this for both column width and maximum input length.
        if (maxLength == 0) {
          return GetWidth ();
        }
        return maxLength;
      }
    }
    //-----------------------------------------------------------------
    // Grid オーバーロードメソッド
    public virtual string GetEditorTitle ()
    {
      // Without an editor title the column header falls back to the plain title field.
      if (editorTitleName == null ) {
        return TitleName;
      }
      return editorTitleName;
    }
    //-----------------------------------------------------------------
    // Grid オーバーロードメソッド
    public virtual void SetEditorTitle (string sz)
    {
      if (editorTitleName != sz) {
        editorTitleName = sz;
      }

    }

    //-----------------------------------------------------------------
    // グリッド表示でRefreshが必要ならtrueをセットする
    public bool RefreshEditorRequest
    {
      // Set by items whose change affects other cells; after a successful FromGui or paste, the
      // grid repaints every row when this is true.
      get;
      set;
    }

    public virtual int Compare (ItemClass y)
    {
      return Compare (this, y);
    }

    //-----------------------------------------------------------------
    // 
    static public int Compare(ItemClass x, ItemClass y)
    {
      // Orders two items: a null y puts x after it, and inactive items sort before active ones,
      // with two inactive items counted equal. Otherwise the ToString texts are compared with the
      // culture-sensitive string comparison.
      if (y == null) {
        return 1;
      }
      bool xActive = x.IsActive ();
      bool yActive = y.IsActive ();
      if ((xActive == false) && (yActive == false))    return 0;
      if (xActive == false)                            return -1;
      if (yActive == false)                            return 1;
      return string.Compare (x.ToString (), y.ToString ());
    }
  }
  
  //-------------------------------------------------------------------
  // 
  public class TextboxItem : ItemClass
  {
    protected string szBuff = "";
    public TextboxItem(ParamDb_Node owner)  : base (owner)
    {
      this.ItemType = ItemType.Input;
    }
    public TextboxItem(ParamDb_Node owner, string Title) : base (owner)
    { 
      this.ItemType = ItemType.Input;
      this.TitleName = Title;
    }
    //-----------------------------------------------------------------
    // 
    public override string ToString()
    {
      return szBuff;
    }
    //-----------------------------------------------------------------
    // 
    public override string ToFileString()
    {
      return szBuff;
    }
    //-----------------------------------------------------------------
    // 
    public override void FromFile(string sz)
    {
      szBuff = sz;
    }
    //-----------------------------------------------------------------
    // 
    public override string ToRmtString()
    {
      return szBuff;
    }
    //-----------------------------------------------------------------
    // 
    public override void FromRmt(string a)
    {
      szBuff = a;
    }
    //-----------------------------------------------------------------
    // 
    public override bool FromGui(string sz)
    {
      // Accepts any text. Modified is set only when the text differs, so retyping the same value
      // leaves the owner unchanged.
      if (szBuff != sz) {
        owner.Modified = true;
        szBuff = sz;
      }
      return true;
    }
    //-----------------------------------------------------------------
    // 
    public override int GetWidth()
    {
      // A 24-character width, which is also the grid's column width cap.
      return 24;
    }
    public override bool IsValidated (string data)
    {
      // Grid edits must be ASCII; the message is shown here, so callers only check the result.
      if (SntlLib.IsAsciiString (data) == false) {
        SentinelMessage.Show (SntlMsgId.InvalidAscii);
        return false;
      }
      return true;
    }
  }
  
  //-------------------------------------------------------------------
  // 
  public class AlphaTagItem : TextboxItem
  {

    //-----------------------------------------------------------------
    // 初期化
    public AlphaTagItem(ParamDb_Node owner)  : base (owner)
    {
      // Names are limited to 16 characters, both through maxLength for the grid column and through
      // GetWidth for FromGui.
      this.TitleName = "Name";
      this.maxLength = 16;
    }

    //-----------------------------------------------------------------
    // 
    public override int GetWidth()
    {
      return 16;
    }

    //-----------------------------------------------------------------
    // 
    public override bool FromGui(string sz)
    {
      // FromGui rejects overlong or invalid text without a message, so a bad paste is reported
      // through the paste error list, while typed edits get messages from IsValidated.
      if (sz.Length > GetWidth ()) {
        return false;
      }
      if (SntlLib.IsAlphaTagChar (sz) == false) {
        return false;
      }
      return base.FromGui (sz);
    }

    //-----------------------------------------------------------------
    // 
    public override string ToRmtString()
    {
      // Commas are replaced with spaces and the text is cut to 16 characters. For example, "Fire,
      // Dept North 1" (18 characters) becomes "Fire  Dept North".
      string sz = szBuff.Replace (',', ' ');
      if (sz.Length > 16) {
        sz = sz.Remove (16);
      }
      return sz;
    }
    //-----------------------------------------------------------------
    // 
    public override bool IsValidated (string data)
    {
      if (data.Length > this.maxLength) {
        SentinelMessage.Show (SntlMsgId.OverLength);
        return false;
      }
      if (SntlLib.IsAlphaTagChar (data) == false) {
        SentinelMessage.Show (SntlMsgId.InvalidAscii);
        return false;
      }
      return true;
    }
  }
  
  //-------------------------------------------------------------------
  // 
  public class NumericalItem : TextboxItem
  {
    //-----------------------------------------------------------------
    // Itemclass整数変数
    protected int MinValue;
    /// <summary>
    /// The range defaults to 0 to 255, and -1 is the default shown for stored values outside it.
    /// </summary>
    protected int MaxValue = 255;
    protected int value;
    protected int Default = -1;
    //-----------------------------------------------------------------
    // 初期化
    public NumericalItem(ParamDb_Node owner) : base (owner)
    {
      this.ItemType = ItemType.Input;
    }
  
    //-----------------------------------------------------------------
    // 
    public int Maximum
    { 
      get { return MaxValue; }
    }
  
    //-----------------------------------------------------------------
    // 
    public int Minimum
    { 
      get { return MinValue; }
    }
  
    //-----------------------------------------------------------------
    // 
    public int GetItemValue()
    {
      return value;  // NumericalItem の数値を返す。
    }
  
    //-----------------------------------------------------------------
    // 
    public int Value 
    {
      set {
        // Values outside the range are ignored, and the old value is kept.
        if ((MinValue <= value) && (value <= MaxValue)) {
          this.value = value;
        }
      }
      get {
        return this.value;
      }
    }
  
    //-----------------------------------------------------------------
    // ファイルオーバーロードメソッド
    public override string ToString()
    {
      // Values out of range are shown as the Default text. For example, after FromFile reads "300"
      // with the range 0 to 255, the item displays "-1".
      string sz = Default.ToString();
      if ((MinValue <= value) && (value <= MaxValue)) {
        sz = value.ToString();
      }
      if(sz == null) {
        sz = Default.ToString();
      }
      return sz;
    }
    //-----------------------------------------------------------------
    // ファイルオーバーロードメソッド
    public override string ToFileString()
    {
      return this.ToString ();
    }
    //-----------------------------------------------------------------
    // ファイルオーバーロードメソッド
    public override void FromFile(string sz)
    {
      // The value is reset to Default first, so unparsable text loads as Default; parsed numbers
      // are stored without a range check.
      value = Default;
      int n;
      if (int.TryParse (sz, out n) == true) {
        value = n;
      }
    }
    //-----------------------------------------------------------------
    // ファイルオーバーロードメソッド
    public override bool FromGui(string sz)
    {
      // Grid input must parse and lie within the range. The value is stored and Modified is set
      // only when it differs, and a false result tells the caller to reject the input.
      int n;
      if ((int.TryParse (sz, out n) == true) && (MinValue <= n) && (n <= Maximum)) {
        if (value != n) {
          owner.Modified = true;
          value = n;
        }
        return true;
      }
      return false;
    }
    //-----------------------------------------------------------------
    // ファイルオーバーロードメソッド
    public override string ToRmtString()
    {
      return ToFileString();
    }
    //-----------------------------------------------------------------
    // ファイルオーバーロードメソッド
    public override void FromRmt(string a)
    {
      FromFile (a);
    }
    //-------------------------------------------------------------------
    // 
    public override bool IsValidated(string sz)
    {
      bool ret = false;
      int n;
      if ((int.TryParse (sz, out n) == true) && (MinValue <= n) && (n <= MaxValue)) {
        ret = true;
      }
      if (ret == false) {
        // The limit message shows the title and the range. For example, a title "Level" with the
        // range 0 to 255 gives "(Level = 0 - 255)".
        string szLimit = "(" + Title + " = " + Minimum.ToString () + " - " + Maximum.ToString () + ")";
        SentinelMessage.Show (SntlMsgId.OverLimit, szLimit);
      }
      return ret;
    }

    //-----------------------------------------------------------------
    // 
    public override int GetWidth()
    {
      // Width is the longest of the maximum, the minimum and the title, with at least 5. For
      // example, the range 0 to 255 with the title "Level" gives max(3, 1, 5, 5) = 5.
      string szMax = MaxValue.ToString ();
      string szMin = MinValue.ToString ();
      int width = Math.Max (szMax.Length, szMin.Length);
      width = Math.Max (width, Title.Length);
      width = Math.Max (width, 5);
      return width;
    }
    //-----------------------------------------------------------------
    // 
    public override int Compare (ItemClass item)
    {
      // Non-numeric items sort before this one, and inactive items sort first. Otherwise the
      // difference of the values is returned, so 10 against 3 gives 7.
      NumericalItem ni = item as NumericalItem;
      if (ni == null) {
        return 1;
      }
      bool xActive = this.IsActive ();
      bool yActive = ni.IsActive ();
      if ((xActive == false) && (yActive == false)) {
        return 0;
      }
      if (xActive == false) {
        return -1;
      }
      if (yActive == false) {
        return 1;
      }
      return this.Value - ni.Value;
    }
  }
  
  //-------------------------------------------------------------------
  // 
  public class ButtonCellItem : TextboxItem
  {
    //-----------------------------------------------------------------
    // 初期化
    public ButtonCellItem(ParamDb_Node owner) : base (owner)
    {
      // The Button item type makes the grid build a button column for this item.
      this.ItemType = ItemType.Button;
    }
    //-----------------------------------------------------------------
    // 
    public virtual string dialogbox(string sz)
    {
      // Returning null tells the grid that nothing changed; types that offer a dialog return the
      // new text instead.
      return null;
    }
  }
}
