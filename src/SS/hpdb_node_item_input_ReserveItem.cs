/*
 * Placeholder that keeps a column in the file layout. It always writes an empty string, ignores
 * what the file holds, and accepts any GUI input.
 */
namespace Calvelin.Scaner.SS {
    /// <summary>
    /// Reserveのアイテムクラスです。今後の拡張に備えますが、現状ではファイル入出力にのみ使用されます。
    /// </summary>
    public class ReserveItem : TextboxItem {
        public ReserveItem(ParamDb_Node owner) : base(owner) {
            this.ItemType = ItemType.Input;
        }
        public override string ToString() { return ""; }
        public override string ToFileString() { return ""; }
        public override void FromFile(string sz) { }
        public override bool FromGui(string sz) { return true; }
        public override bool IsValidated(string data) { return true; }
    }
}
