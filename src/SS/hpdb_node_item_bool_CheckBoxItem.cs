/*
 * Two-state list item: Value reads true for any row index other than 0, and setting it stores
 * index 1 or 0.
 */
namespace Calvelin.Scaner.SS {
    /// <summary>
    /// チェックボックスで構成されるアイテムクラスです。
    /// </summary>
    public class CheckBoxItem : ListItem {
        public CheckBoxItem(ParamDb_Node owner, string title, bool initial) : base(owner) {
            this.ItemType = ItemType.Checked;
            this.table = OnOffList.GetParameterTable();
            this.TitleName = title;
            // DefaultIndex and the current index both start at 1 when initial is true and at 0
            // otherwise.
            if (initial) {
                this.DefaultIndex = 1;
                this.value = 1;
                return;
            }
            this.DefaultIndex = 0;
            this.value = 0;
        }
        public bool Value {
            get { return this.value != 0; }
            // Unlike ListItem.FromGui, this setter does not mark the owner Modified.
            set {
                if (value) {
                    this.value = 1;
                    return;
                }
                this.value = 0;
            }
        }
    }
}
