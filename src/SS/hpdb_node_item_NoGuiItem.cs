/*
 * Base for items that stay Fixed in the editor. Any GUI input is ignored but reported as accepted,
 * and every string passes validation.
 */
namespace Calvelin.Scaner.SS {
    /// <summary>
    /// GUIで編集しないアイテムの基底クラスです。
    /// </summary>
    public abstract class NoGuiItem : ItemClass {
        public NoGuiItem(ParamDb_Node owner) : base(owner) {
            this.ItemType = ItemType.Fixed;
        }
        public override bool FromGui(string a) { return true; }
        public override bool IsValidated(string data) { return true; }
    }
}
