/*
 * Searches a list of serial ports for the scanner while a ProgressBox shows progress. Setup builds
 * one Checking message and an equal progress share per port plus a final Complete stage;
 * AsynchronizeMain then opens each port in turn, sends an empty command, asks for the model name,
 * and stops at the first port that answers with the expected name. The matching port is left in
 * PortName for the caller, which stays null when no port matched.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO.Ports;

namespace Calvelin.Scaner.SS
{
    public class SearchSerialPortForm : ProgressBox
    {
        /// <summary>
        /// Null until a port is found; set only on the worker thread.
        /// </summary>
        public string   PortName{get;set;}     // target port name
        private string[] PortNames;
        public SearchSerialPortForm( string[] PortNames )
        {
            PortName = null;
            this.PortNames = PortNames;
        }

        protected override void Setup()
        {
            this.Text = DEFINE.ApplicationName;

            // メッセージの設定
            string[] NewMessages = new string[ PortNames.Length + 1];
            int[] NewPercentages = new int[ PortNames.Length + 1];
            for( int i = 0 ; i < PortNames.Length ; i++ ){
                NewMessages[i] = "Checking " + PortNames[i];
                // Each share is 100 divided by the port count, rounded: with 3 ports, (1000 / 3 +
                // 5) / 10 = (333 + 5) / 10 = 33, so the shares total 99 rather than 100.
                NewPercentages[i] = (1000/(PortNames.Length)+5)/10;
            }
            NewMessages[PortNames.Length]  = "Complete";
            NewPercentages[PortNames.Length]  = 0;

            msgId_Complete  = SntlMsgId.DetectedComPort;
            msgId_Failure   = SntlMsgId.DidntDetectComPort;
            msgId_Cancel    = SntlMsgId.ConfirmRestoreSetting;

            ProgressMessages.Clear();
            ProgressMessages.AddRange( NewMessages );

            ProgressPercentages.Clear();
            ProgressPercentages.AddRange( NewPercentages );
        }

        /// <param name="Worker"></param>
        /// <param name="Event"></param>
        public override void AsynchronizeMain( BackgroundWorker Worker, DoWorkEventArgs Event )
        {
            // One Remote is reused for every port and closed after each attempt.
            Remote Rmt = new Remote();

            int Stage = 0;

            string detectedModelName = null;

            foreach( string port in PortNames ){
                Worker.ReportProgress( 0, new Report(Stage++) );

                try{
                    detectedModelName = null;

                    // Cancellation is checked once per port, before that port is opened.
                    if( Worker.CancellationPending == true ){
                        Event.Cancel = true;
                        return;
                    }
                    Rmt.Open( port );

                    // COMポート　調査開始
                    Rmt.SendEmptyCommand();
                    detectedModelName = Rmt.GetModelName();
                }
                catch( Exception ){

                }
                finally{
                    Rmt.Close();
                }

                if( detectedModelName == "BC75XLT" ){
                    // Jumps straight to the Complete stage, whose index equals the port count.
                    Worker.ReportProgress( 0, new Report(PortNames.Length) );
                    PortName = port;
                    break;
                }

                Worker.ReportProgress( 0, new Report(Stage++) );
            }

            if( string.IsNullOrEmpty( PortName )){
                // A non-empty Result is left only when no port matched; a found port leaves Result
                // unset.
                Event.Result = " ";
            }
        }

    }
}
