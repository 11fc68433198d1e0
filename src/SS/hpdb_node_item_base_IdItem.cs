namespace Calvelin.Scaner.SS {
    /// <summary>
    /// IDアイテムクラスです。
    /// </summary>
    public class IdItem : NumericalItem {
        public IdItem(ParamDb_Node owner) : base(owner) {
            this.MinValue = 1;
            this.MaxValue = 300;
        }
        public override void FromFile(string sz) {}
    }
}
