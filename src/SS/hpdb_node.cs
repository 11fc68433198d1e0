/*
 * Base node of a tree of scanner settings: each node holds item objects and links to its parent,
 * and the same items drive three formats. ReadFile and WriteFile map FileItems onto one
 * tab-separated text line led by CommandTag. WriteToTarget and ReceiveFromTarget map SioItems onto
 * a comma-separated remote command led by SioCommand, and GuiItems feeds the editor. Subclasses
 * set CommandTag, SioCommand and the item arrays, or override their getters, before these methods
 * run. The Modified flag is stored once, on the nearest Root-level node, and is shared by the
 * whole subtree.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.IO;

namespace Calvelin.Scaner.SS {
    /// <summary>
    /// SDBファイルのオブジェクト階層構造の最上位クラスです。
    /// SDBファイルをテキスト行として読み書きするメソッドを持ちます。
    /// また、スキャナとUartで通信するメソッドをもちます。
    /// </summary>
    public class ParamDb_Node {
        private ParamDb_Node     parent;
        private string           szTitle;

        internal IdItem          MyId;
        internal AlphaTagItem    NameTag;
        internal LockoutItem     Lockout;
        internal ReserveItem     Reserve;
        /// <summary>
        /// Level tag compared by the ParentRoot, ParentSystem and ParentDepartment walks. It
        /// defaults to Channel, and subclasses raise it.
        /// </summary>
        internal SDBN_LEVEL      Sdbn_Level;

        protected string          CommandTag;
        protected string          SioCommand;
        protected ItemClass[]    mFileItems;
        protected ItemClass[]    mGuiItems;
        protected ItemClass[]    mSioItems;

        /// <summary>
        /// Only the copy on the Root-level node is read or written through Modified.
        /// </summary>
        public Boolean bModified;

        internal virtual ItemClass[] FileItems {
            get { return this.mFileItems; }
            set { this.mFileItems = value; }
        }
        internal virtual ItemClass[] GuiItems {
            get { return this.mGuiItems; }
            set { this.mGuiItems = value; }
        }
        internal virtual ItemClass[] SioItems {
            get { return this.mSioItems; }
            set { this.mSioItems = value; }
        }
        internal virtual ItemClass[] EditorItems {
            get { return this.GuiItems; }
        }

        public ParamDb_Node() : this(null) { }
        public ParamDb_Node(ParamDb_Node Parent) {
            MyId        = new IdItem(Parent);
            NameTag     = new AlphaTagItem(this);
            Lockout     = new LockoutItem(this);
            Reserve     = new ReserveItem(this);

            this.parent       = Parent;
            this.FileItems    = null;
            this.GuiItems     = null;
            this.CommandTag   = "";
            this.Sdbn_Level   = SDBN_LEVEL.Channel;
            this.bModified    = false;
            this.szTitle      = "";
        }
        public virtual ParamDb_Node Parent {
            get { return this.parent; }
            set { this.parent = value; }
        }
        public ParamDb_Node ParentRoot {
            get {
                // The walk starts at this node, so a Root node returns itself. Null means no
                // Root-level node is on the chain.
                for (ParamDb_Node node = this; node != null; node = node.parent) {
                    if (node.Sdbn_Level == SDBN_LEVEL.Root) return node;
                }
                return null;
            }
        }
        public ParamDb_Node ParentSystem {
            get {
                for (ParamDb_Node node = this; node != null; node = node.parent) {
                    if (node.Sdbn_Level == SDBN_LEVEL.System) return node;
                }
                return null;
            }
        }
        public ParamDb_Node ParentDepartment {
            get {
                for (ParamDb_Node node = this; node != null; node = node.parent) {
                    if (node.Sdbn_Level == SDBN_LEVEL.Department) return node;
                }
                return null;
            }
        }
        public Boolean Modified {
            // Requires a Root-level node on the parent chain. Without one, ParentRoot is null and
            // this access throws NullReferenceException.
            get { return this.ParentRoot.bModified; }
            set { this.ParentRoot.bModified = value; }
        }
        public virtual String Title {
            get { return this.szTitle; }
            set { this.szTitle = value; }
        }
        public virtual void ReadFile(string CmdTag, string[] Parameter) {
            if (CmdTag == this.CommandTag) {
                for (int I = 0; I < this.FileItems.Length; I++) {
                    if (I < Parameter.Length - 1) {
                        this.FileItems[I].FromFile(Parameter[1 + I]);
                    }
                }
            }
        }
        public virtual void WriteFile(StreamWriter hFile) {
            // A node without FileItems writes no line. Otherwise each item follows CommandTag in
            // array order after a tab, matching the positions ReadFile expects.
            if (this.FileItems != null) {
                StringBuilder sb = new StringBuilder(this.CommandTag);
                foreach (ItemClass item in this.FileItems) {
                    sb.Append("\t" + item.ToFileString());
                }
                hFile.WriteLine(sb.ToString());
            }
        }
        public virtual List<string> GetFileItemTags() {
            List<string> Tags = new List<string>();
            Tags.Add(this.CommandTag);
            return Tags;
        }
        public virtual string GetCommandTag() { return this.CommandTag; }
        public override string ToString() {
            return this.NameTag.ToString();
        }
        public virtual bool IsLockout() {
            return this.Lockout.Value;
        }
        public virtual void WriteToTarget(BackgroundWorker worker, DoWorkEventArgs e, Remote rmt) {
            // Builds "SioCommand,item1,item2,..." from SioItems in array order and sends it in a
            // single Command call.
            StringBuilder sb = new StringBuilder(this.SioCommand);
            foreach (ItemClass item in this.SioItems) {
                sb.Append("," + item.ToRmtString());
            }
            rmt.Command(sb.ToString(), true);
        }
        public virtual void ReadFromTarget(BackgroundWorker worker, DoWorkEventArgs e, Remote rmt) {
            this.ReceiveFromTarget(rmt, this.SioCommand, this.SioItems);
        }
        public virtual void ReceiveFromTarget(Remote rmt, string cmd, ItemClass[] Items) {
            List<string> rp = new List<string>();
            rmt.Command(cmd, rp, false);
            for (int I = 0; I < Items.Length; I++) {
                if (I < rp.Count - 1) {
                    Items[I].FromRmt(rp[1 + I]);
                }
            }
        }
        public virtual string RowHeader(int row) {
            return (row + 1).ToString();
        }
        public virtual int RowHeadersWidth { get { return 88; } }

        public virtual string CreateDefaultName<T>(List<T> ExistNames) {
            int newNameIndex;
            string newName;
            string[] slist;
            string name;
            int namelen;
            string[] nslist;
            List<int> indexes;
            int nslen;

            // An existing name counts only when it has exactly one more space-separated word than
            // Title, begins with Title and ends in an integer. Example: Title "Bank" with "Bank
            // 0003" and "Bank 0010" gives "Bank 0011"; with no match the result is "Bank 0001".
            name = this.Title;
            slist = name.Split(' ');            // スペースで分割
            namelen = slist.Length;

            indexes = new List<int>();          // 最大値を求める為にリストを使う
            foreach (T ch in ExistNames) {
                newName = ch.ToString();
                if (!string.IsNullOrEmpty(newName)) {
                    nslist = newName.Split(' ');
                    nslen = nslist.Length;
                    if (nslen == (namelen+1) && (newName.IndexOf(name) == 0) && int.TryParse(nslist[nslen - 1], out newNameIndex)) {
                        indexes.Add(newNameIndex);
                    }
                }
            }
            // Sorting and taking the last element yields the highest number found.
            // ToString("0000") pads to four digits but does not shorten longer numbers.
            indexes.Sort();
            newNameIndex = 0;
            if (indexes.Count > 0) {
                newNameIndex = indexes[indexes.Count-1];
            }
            newNameIndex++;
            newName = this.Title + " " + newNameIndex.ToString("0000");
            indexes.Clear();
            return newName;
        }
        public virtual bool CheckDuplicationNameTag(string name, bool bExceptMe) {
            // The base node reports no duplicate for any name.
            return false;
        }
    }
}
