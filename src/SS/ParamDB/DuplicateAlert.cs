/*
 * Three severity grades with fixed values, from none (0) to error (2).
 */
using System.Windows.Forms;

namespace Calvelin.Scaner.SS
{
    public enum DuplicateAlert  //警告種類
    {
        NoProblem = 0,
        Warning = 1,
        Error = 2
    }
} // namespace Calvelin.Scaner.SS
