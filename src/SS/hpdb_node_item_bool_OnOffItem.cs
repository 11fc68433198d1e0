/*
 * Plain check item that keeps the OnOffList rows. Every CheckBoxItem starts with OnOffList, and
 * subclasses that need other strings replace it.
 */
namespace Calvelin.Scaner.SS {
    /// <summary>
    /// OnOffのアイテムクラスです。
    /// 同クラスはコマンドに"0"または"1"を使用します。
    /// </summary>
    public class OnOffItem : CheckBoxItem{
        public OnOffItem(ParamDb_Node owner, string title, bool initial) : base(owner, title, initial) {}
    }
    internal static class OnOffList {
        static ParameterTable[] table = {
            new ParameterTable("Off",  "Off",  "0"),
            new ParameterTable("On",   "On",   "1"),
        };
        public static ParameterTable[] GetParameterTable() { return table; }
    }
}
