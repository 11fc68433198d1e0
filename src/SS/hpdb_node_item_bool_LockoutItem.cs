/*
 * Lockout check item titled "Lockout" that starts off. It replaces the on/off table with
 * LockoutList, where row 0 is the unlocked state and row 1 the locked one, matching CheckBoxItem's
 * false/true order.
 */
namespace Calvelin.Scaner.SS {
    /// <summary>
    /// Lockoutのアイテムクラスです。
    /// ロックアウトの値と表示文字列をリストにしてあります。
    /// </summary>
    public class LockoutItem : CheckBoxItem {
        internal LockoutItem(ParamDb_Node owner) : base(owner, "Lockout", false) {
            this.table = LockoutList.GetParameterTable();
            this.RefreshEditorRequest = true;
        }
    }
    internal static class LockoutList {
        static ParameterTable[] table = {
            new ParameterTable("Off",  "-",   "0"),
            new ParameterTable("On",   "L/O", "1"),
        };
        public static ParameterTable[] GetParameterTable() { return table; }
    }
}
