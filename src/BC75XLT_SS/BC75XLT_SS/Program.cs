/*
 * Runs MainForm as the application's message loop with visual styles on, and shows any exception
 * that escapes startup or the loop through SentinelMessage.
 */
using System;
using System.Windows.Forms;
using Calvelin.Scaner.SS;

namespace BC125AT_SS
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです.
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                // This must run before any form is created so that MainForm's controls are drawn
                // with visual styles.
                Application.EnableVisualStyles();
                Application.Run(new MainForm());
            }
            catch (Exception ex)
            {
                SentinelMessage.Show(SntlMsgId.FailureExecSS, ex.Message);
            }
        }
    }
}
