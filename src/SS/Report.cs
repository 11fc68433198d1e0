/*
 * Wraps one public, mutable stage number, set at construction, so that processing progress can be
 * passed along as an object.
 */
namespace Calvelin.Scaner.SS
{
    /// <summary>
    /// ProgressBoxへ処理段階を通知するクラスです.
    /// </summary>
    public class Report
    {
        public int Stage;

        public Report(int Stage)
        {
            this.Stage = Stage;
        }
    }
} // namespace Calvelin.Scaner.SS
