/*
 * Numeric ID item bounded by the channel index range. FromFile does nothing, so IDs assigned in
 * node constructors survive loading a file.
 */
namespace Calvelin.Scaner.SS {
    /// <summary>
    /// IDアイテムクラスです。
    /// </summary>
    public class IdItem : NumericalItem {
        public IdItem(ParamDb_Node owner) : base(owner) {
            this.MinValue = DEFINE.MinChannelIndex;
            this.MaxValue = DEFINE.MaxChannelIndex;
        }
        public override void FromFile(string sz) {}
    }
}
