/*
 * Bank lockout item whose rows are in the reverse order of LockoutList. Value false selects row 0
 * ("On", "L/O", "1") and Value true selects row 1 ("Off", "-", "0"). Row 1 is the default.
 */
namespace Calvelin.Scaner.SS {
    /// <summary>
    /// Lockoutと同じだが、LCDの文字がLockoutと反転している
    /// </summary>
    public class BankStatusItem : LockoutItem {
        internal BankStatusItem(ParamDb_Node owner) : base(owner) {
            this.table = BankStatusList.GetParameterTable();
            this.DefaultIndex = 1;
        }
    }
    internal static class BankStatusList {
        static ParameterTable[] table = {
            new ParameterTable("On",   "L/O", "1"),
            new ParameterTable("Off",  "-",   "0"),
        };
        public static ParameterTable[] GetParameterTable() { return table; }
    }
}
