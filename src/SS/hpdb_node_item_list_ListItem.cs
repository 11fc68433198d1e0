/*
 * Stores a selection as a row index into a table of ParameterTable rows, and converts it to and
 * from that row's display, file and remote strings. Reads match a string against one column and
 * store the index of the match, leaving the index unchanged when nothing matches. Writes fall back
 * to DefaultIndex when the index is not a valid row. Subclasses supply the table and the default
 * row.
 */
using System;
using System.Collections.Generic;

namespace Calvelin.Scaner.SS {
    /// <summary>
    /// ListItemはリストボックスで構成されています。
    /// </summary>
    public class ListItem : ItemClass {
        /// <summary>
        /// Stays -1 until a default, a file value, a GUI choice or a remote reply sets it.
        /// </summary>
        protected int value = -1;     // 読み取り時のエラー検出用に初期値を-1にしておく

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="owner"></param>
        public ListItem(ParamDb_Node owner) : base(owner) {
            this.ItemType = ItemType.List;
        }

        /// <summary>
        /// デフォルト値
        /// </summary>
        protected override int DefaultIndex {
            get { return base.DefaultIndex; }
            set {
                // Setting the default also selects it, so a subclass constructor starts on its
                // default row.
                this.value = value;
                base.DefaultIndex = value;
            }
        }

        /// <summary>
        /// インデックスをGUI様に文字列で返します。
        /// </summary>
        /// <returns></returns>
        public override string ToString() {
            int index = this.DefaultIndex;
            // A negative index, such as the initial -1, shows the default row instead.
            if (0 <= value && value <= this.table.Length) {
                index = this.value;
            }
            return this.table[index].szDisp;
        }

        // HPファイル書式用の文字列を返します
        public override string ToFileString() {
            int index = this.DefaultIndex;
            if (0 <= value && value < this.table.Length) index = this.value;
            return this.table[index].szHpdb;
        }

        // HPファイルから、文字列を返します
        public override void FromFile(string sz) {
            // An unknown file string is ignored and keeps the current index.
            for (int I = 0; I < this.table.Length; I++) {
                if (this.table[I].szHpdb == sz) {
                    this.value = I;
                    return;
                }
            }
        }

        // GUI画面から文字列を登録します
        public override bool FromGui(string a) {
            // An exact display match is tried first. The owner is marked Modified only when the
            // index actually changes.
            for (int I = 0; I < this.table.Length; I++) {
                if (this.table[I].szDisp == a) {
                    if (this.value != I) {
                        this.owner.Modified = true;
                        this.value = I;
                    }
                    return true;
                }
            }
            decimal num;
            // Numeric input is then compared with numeric display strings to within 0.00001, so
            // input "2.0" matches a display string "2". Input that matches nothing returns false
            // and changes nothing.
            if (decimal.TryParse(a, out num)) {
                for (int I = 0; I < this.table.Length; I++) {
                    decimal tnum;
                    if (decimal.TryParse(this.table[I].szDisp, out tnum) && Math.Abs(num-tnum)<0.00001M) {
                        if (this.value != I) {
                            this.owner.Modified = true;
                            this.value = I;
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// リモートコマンド用の数字文字列を返します。
        /// </summary>
        /// <returns></returns>
        public override string ToRmtString() {
            int index = this.DefaultIndex;
            if (0 <= this.value && this.value < table.Length) index = this.value;
            return this.table[index].szRemote;
        }

        /// <summary>
        /// リモート応答から文字列を登録します。
        /// </summary>
        /// <param name="a"></param>
        public override void FromRmt(string a) {
            for (int I = 0; I < this.table.Length; I++) {
                if (this.table[I].szRemote == a) {
                    this.value = I;
                    return;
                }
            }
        }

        /// <summary>
        /// 出力可能文字の数を求める
        /// </summary>
        /// <returns></returns>
        public override int GetWidth() {
            // Width is the length of the longest of the title and the display strings, with a
            // minimum of 5. For ModulationItem the title gives 10.
            int width = this.TitleName.Length;
            foreach (ParameterTable p in this.table) {
                string sz = p.szDisp;
                if (sz.Length > width) width = sz.Length;
            }
            if (width < 5) width = 5;
            return width;
        }

        /// <summary>
        /// 文字列として妥当かを返します
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public override bool IsValidated(string data) {return true;}

        public override List<string> GetGuiChoices() {
            List<string> items = new List<string>();
            foreach (ParameterTable p in this.table) {
                items.Add(p.szDisp);
            }
            return items;
        }
        public override int Compare(ItemClass item) {
            ListItem tmp = item as ListItem;
            if (tmp == null) return 1;

            // Inactive items sort before active ones, and two inactive items compare equal.
            // Otherwise the row indices are subtracted. A non-ListItem argument compares as
            // greater.
            bool b1 = this.IsActive();
            bool b2 = tmp.IsActive();
            if (!b1 && !b2) return 0;
            if (!b1) return -1;
            if (!b2) return 1;

            return this.value - tmp.value;
        }
    }
}
