/*
 * Performs one full read from or write to the scanner over a named serial port, shown through the
 * ProgressBox base form. Setup fills the base lists of stage messages and progress shares and
 * picks the complete, failure and cancel message ids from the mode given to the constructor.
 * AsynchronizeMain then runs on the BackgroundWorker, opens the port, checks that the device
 * answers with the expected model name, sends the command sequence that precedes a transfer, and
 * hands the open Remote to Database for the actual write or read. Any exception becomes the
 * worker's result text, and the port is closed in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO.Ports;

namespace Calvelin.Scaner.SS
{
    /// <summary>
    /// 読み書き用のフォーム。
    /// コンストラクタへの引数で読み書きの別を指定している。
    /// 基本的な実装は、ProgressBoxで行い、Setup関数とAsynchronizeMain関数をオーバーライドしている。
    /// </summary>
    public class AccessHomePatrolForm : ProgressBox
    {
        private bool  bWriteMode;    // True:Write  False:Read
        private string PortName;    // COM Port name

        /// <summary>
        /// Only stores the mode and port name; nothing is opened until AsynchronizeMain runs.
        /// </summary>
        public AccessHomePatrolForm( bool bWriteMode, string PortName )
        {
            this.bWriteMode = bWriteMode;
            this.PortName = PortName;
        }

        protected override void Setup()
        {
            this.Text = DEFINE.ApplicationName;

            int[] NewPercentages;
            string[] NewMessages;

            // メッセージの設定
            if( bWriteMode ){
                // Each message pairs with the share at the same index below, so both arrays keep
                // the same length: ten entries here and nine in read mode.
                NewMessages = new string[] {
                    "Connecting  to Scanner",
                    "Erasing Memory", 
                    "Writing to Scanner",
                    "Writing to Scanner",
                    "Writing to Scanner",
                    "Writing to Scanner",
                    "Writing to Scanner",
                    "Writing to Scanner",       
                    "Writing to Scanner",     
                    "Complete",
              };

                // The write shares add up to 100 (3 + 20 + 9 + 1 + 4 + 1 + 1 + 16 + 45), the final
                // Complete entry taking 0; the read shares below also total 100 (3 + 1 + 1 + 2 + 1
                // + 1 + 5 + 86).
                NewPercentages = new int[] {
                    3,      // "Connecting  to Scanner"
                    20,     // Erasing the memory
                    9,      // "Writing to Scanner"
                    1,      // "Writing to Scanner"
                    4,      // "Writing to Scanner"
                    1,      // "Writing to Scanner"
                    1,      // "Writing to Scanner"
                    16,     // "Writing to Scanner"
                    45,     // "Writing to Scanner"
                    0
              };

                msgId_Complete  = SntlMsgId.CompleteWritingToTarget;
                msgId_Failure   = SntlMsgId.FailureWriteToTarget;
                // Cancel uses the same message id in both modes.
                msgId_Cancel    = SntlMsgId.ConfirmRestoreSetting;
            }
            else{
                NewMessages = new string[] {
                    "Connecting  to Scanner",
                    "Reading from Scanner",
                    "Reading from Scanner",
                    "Reading from Scanner",
                    "Reading from Scanner",
                    "Reading from Scanner",
                    "Reading from Scanner",       
                    "Reading from Scanner",     
                    "Complete",
                };

                NewPercentages = new int[] {
                    3,      // "Connecting  to Scanner"
                    1,      // "Reading from Scanner"
                    1,      // "Reading from Scanner"
                    2,      // "Reading from Scanner"
                    1,      // "Reading from Scanner"
                    1,      // "Reading from Scanner"
                    5,      // "Reading from Scanner"
                    86,     // "Reading from Scanner"
                    0
                };

                msgId_Complete  = SntlMsgId.CompleteReadingFormTarget;
                msgId_Failure   = SntlMsgId.FailureReadingFormTarget;
                msgId_Cancel    = SntlMsgId.ConfirmRestoreSetting;
            }
            // Clearing first keeps a second Setup call from appending to lists already filled.
            ProgressMessages.Clear();
            ProgressMessages.AddRange( NewMessages );

            ProgressPercentages.Clear();
            ProgressPercentages.AddRange( NewPercentages );
        }

        /// <summary>
        /// 実際に読み(書き)込みを行う
        /// </summary>
        /// <param name="Worker"></param>
        /// <param name="Event"></param>
        public override void AsynchronizeMain( BackgroundWorker Worker, DoWorkEventArgs Event )
        {
            Remote Rmt = null;
            try{
                {
                    int Stage = 0;

                    // スキャナとの接続
                    Worker.ReportProgress( 0, new Report(Stage++) );
                    Rmt = new Remote();
                    Rmt.Open(PortName);

                    // An empty model name is treated as no response and any other unexpected name
                    // as the wrong device; both throw, which sends the message to Event.Result
                    // through the catch below.
                    Rmt.SendEmptyCommand();
                    string ModelName = Rmt.GetModelName();
                    if( string.IsNullOrEmpty( ModelName ) ){
                        throw new ApplicationException( SentinelMessage.GetMessage(SntlMsgId.RemoteNoResponse));
                    }
                    if( ModelName != "BC75XLT" ){
                        throw new ApplicationException( SentinelMessage.GetMessage( SntlMsgId.RemoteInvalidModel ) + "(" + ModelName + ")" );
                    }

                    // スキャナのバージョン取得
                    Rmt.GetVersion();

                    // These three commands are sent in this fixed order after the model check and
                    // before any data transfer.
                    Rmt.Command( "EPG", true );
                    Rmt.Command( "EPG", true );
                    Rmt.Command( "PRG", true );

                    Worker.ReportProgress( 0, new Report(0) );

                    // read from/write to device
                    if( bWriteMode ){
                        // Database の値をスキャナへ書込む
                        Database.WriteToTarget(Worker, Event, Rmt);
                    }
                    else{
                        // Database の値をスキャナから読込む
                        Database.ReadFromTarget(Worker,Event,Rmt);
                        // Set only after a read, never after a write.
                        bInitialRequest = true;
                    }
                    // The same command is sent once more after the transfer, before the port is
                    // closed.
                    Rmt.Command( "EPG", true );
                    Rmt.Close();
                }
            }
            catch( Exception e ){
                // The exception message is returned through Event.Result, so no exception leaves
                // the worker thread.
                Event.Result = e.Message;
            }
            finally{
                // Also runs after the Close on the success path, so the port is closed whether or
                // not the transfer threw.
                if( Rmt != null ){
                    Rmt.Close();
                }
            }
        }
    }
}
