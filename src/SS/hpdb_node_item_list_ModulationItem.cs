/*
 * List item titled "Modulation" with four rows, defaulting to row 0. String matching in FromFile,
 * FromRmt and the first FromGui pass is exact, so case matters.
 */
namespace Calvelin.Scaner.SS {
    /// <summary>
    /// Modulationの取る値のリストです。
    /// </summary>
    public class ModulationItem : ListItem {
        public ModulationItem(ParamDb_Node owner) : base(owner) {
            this.TitleName = "Modulation";
            this.DefaultIndex = 0;
            this.table = ModulationList.GetParameterTable();
        }
    }
    internal static class ModulationList {
        static ParameterTable[] table = {
            new ParameterTable("Auto", "Auto", "AUTO"),
            new ParameterTable("AM",   "AM",   "AM"),
            new ParameterTable("NFM",  "NFM",  "NFM"),
            new ParameterTable("FM",   "FM",   "FM"),
        };
        public static ParameterTable[] GetParameterTable() { return table; }
    }
}
