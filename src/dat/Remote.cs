using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;

namespace Calvelin.Scaner.SS
{
    /// <summary>
    /// Line-based serial link. Each request is one line ending in "\r", and each reply is one line
    /// split on commas, with the second field as the status or value.
    /// </summary>
    public class Remote
    {
        private SerialPort ComPort;

        /// <summary>
        /// 第一段階の初期化を行う
        /// </summary>
        internal Remote()
        {
            ComPort = new SerialPort();
        }

        /// <summary>
        /// シリアルポートのオープン
        /// </summary>
        /// <param name="PortName"></param>
        internal void Open( string PortName )
        {
            // An empty name is rejected before any port setting changes.
            if( string.IsNullOrEmpty( PortName )){
            throw new ApplicationException( SentinelMessage.GetMessage( SntlMsgId.RemoteNotSelectedCom ) );
            }
            ComPort.PortName = PortName;
            ComPort.BaudRate = 57600;
            // WriteLine and ReadLine both use "\r" as the line terminator.
            ComPort.NewLine = "\r";
            // These are the 5000 ms defaults. The probing calls below lower them to 500 ms and
            // then restore them.
            ComPort.ReadTimeout = 5000;
            ComPort.WriteTimeout = 5000;
            ComPort.ReadBufferSize = 32768;
            ComPort.WriteBufferSize = 8*1024;
            ComPort.Parity      = Parity.None;
            ComPort.Handshake   = Handshake.None;
            ComPort.RtsEnable   = false;
            ComPort.DtrEnable   = false;
            ComPort.DataBits    = 8;
            ComPort.StopBits    = StopBits.One;

            // Close on a SerialPort that is not open does nothing, so this also works on first
            // use.
            ComPort.Close();
            ComPort.Open();
        }

        /// <summary>
        /// ポートのクローズ 
        /// </summary>
        internal void Close()
        {
            // Errors are swallowed, so Close can run from finally blocks and can be called twice
            // in a row.
            try{
                ComPort.Close();
            }
            catch( Exception ){
            }
        }

        internal static string[] GetPortNames()
        {
            List<string> PortNames = new List<string>();

            PortNames.AddRange(SerialPort.GetPortNames());

            // COM1 is never offered. Remove does nothing when COM1 is absent.
            PortNames.Remove("COM1");
            return PortNames.ToArray();
        }


        /// <summary>
        /// スキャナと通信を行う
        /// </summary>
        /// <param name="Request">送るコマンド</param>
        /// <param name="bCheckResponse">OK ERRチェックを行うかどうか</param>
        internal void Command( string Request, bool bCheckResponse, bool bRetry, int Timeout )
        {
            // The timeout applies to this call only. The previous value is restored in finally,
            // even when the command throws.
            int r = ComPort.ReadTimeout;
            ComPort.ReadTimeout = Timeout;

            try{
                List<string> Responses = new List<string>();
                Command( Request, Responses, bCheckResponse, bRetry );
            }
            catch(System.Exception e){
                throw e;
            }
            finally{
                ComPort.ReadTimeout = r;
            }
        }

        internal void Command( string Request, bool bCheckResponse )
        {
            List<string> Responses = new List<string>();
            Command( Request, Responses, bCheckResponse );
        }

        internal void Command( string Request, List<string> Response, bool bCheckResponse )
        {
            Command( Request, Response, bCheckResponse, true );
        }

        internal void Command( string Request, List<string> Response, bool bCheckResponse,  bool bRetry )
        {
            // At most two attempts. With bRetry false, the first exception is thrown at once. The
            // message thrown is always the first failure's.
            int  LoopCnt   = 2;                 // リトライ回数
            bool bResult   = false;
            string szMessage = null;

            for (int i = 0; i < LoopCnt; i++)
            {
                try
                {

                    TransferPacket(Request);
                    bResult = ReceivePacket(Response, bCheckResponse);
                }
                catch (Exception e)
                {
                    if( string.IsNullOrEmpty(szMessage) ){
                        szMessage = e.Message;
                    }
                    if( bRetry == false || i >= LoopCnt-1 ){
                        throw new ApplicationException( szMessage );
                    }
                }
                // Without response checking, the first attempt that does not throw ends the call.
                // With checking, a non-OK reply is sent again.
                if( bResult || bCheckResponse == false) 
                {
                    return;
                }
            }

            // Reached only when every attempt got a reply that was not OK. ErrorMessage always
            // throws.
            if( bCheckResponse && !bResult ){
                this.ErrorMessage(Request, Response);
            }
        }

        /// <summary>
        /// Always throws. The message depends on the second reply field, and fewer than two fields
        /// counts as an invalid response.
        /// </summary>
        private void ErrorMessage( string Request, List<string> Responses )
        {
            // 呼出し元に応じて上位のメッセージを出すためには、ここを変えてください。
            string    Message = "Transfer = " + Request + "\n" +  "Receive =";
            foreach (string r in Responses)
            {
                Message += " " + r;
            }

            // Responseの内容により、エラーを分類する。
            if( Responses.Count < 2 ){
                throw new ApplicationException( SentinelMessage.GetMessage(SntlMsgId.RemoteInvalidResponse));
            }

            switch( Responses[1] ){
                case "ERR":
                    throw new ApplicationException( SentinelMessage.GetMessage(SntlMsgId.RemoteErrorResponse ) + "\n" +Message);
                // Unlike the other cases, the NG message omits the request and reply text.
                case "NG":
                    throw new ApplicationException( SentinelMessage.GetMessage(SntlMsgId.RemoteNgResponse));
                default:
                    throw new ApplicationException( SentinelMessage.GetMessage(SntlMsgId.RemoteInvalidResponse) + "\n" + Message);
            }
        }

        /// <summary>
        /// Sends a bare "\r" with 500 ms timeouts. No reply is required, and every error is
        /// ignored. Both timeouts are restored afterwards.
        /// </summary>
        internal void SendEmptyCommand()
        {
            int r = ComPort.ReadTimeout;
            int w = ComPort.WriteTimeout;
            ComPort.ReadTimeout  = 500;
            ComPort.WriteTimeout = 500;
            try{
                List<string> Responses = new List<string>();
                Command("", Responses, false, false );
            }
            catch( System.Exception ){  // 戻りはありえないので無視する
            }finally{
                ComPort.ReadTimeout  = r;
                ComPort.WriteTimeout = w;
            }
        }

        /// <summary>
        /// Returns "" on any failure or on a reply with fewer than two fields. Callers treat "" as
        /// no response.
        /// </summary>
        internal string GetModelName()
        {
            int r = ComPort.ReadTimeout;
            int w = ComPort.WriteTimeout;

            string a = "";
            try{
                ComPort.ReadTimeout  = 500;
                ComPort.WriteTimeout = 500;

                List<string> Responses = new List<string>();

                Command("MDL", Responses, false, false );

                if( Responses.Count >= 2 ){
                    a = Responses[1];
                }
            }
            catch( System.Exception ){
                // 戻りはありえないので無視する
            }
            finally{
                ComPort.ReadTimeout  = r;
                ComPort.WriteTimeout = w;
            }
            return a;
        }

        /// <summary>
        /// Uses the default 5000 ms timeouts and lets exceptions propagate. With bRetry false, a
        /// single timeout throws.
        /// </summary>
        internal string GetVersion()
        {
            List<string> Responses = new List<string>();
            Command("VER", Responses, false, false );

            if( Responses.Count >= 2 ){
                return Responses[1];
            }

            return "";
        }

        private void TransferPacket(string Packet)
        {
            ComPort.WriteLine( Packet );
        }

        private bool ReceivePacket(List<string> Response, bool bCheckResponse )
        {
            bool ret = true;
            // ReadLine waits for "\r" up to ReadTimeout and throws on timeout. A reply
            // "MDL,BC75XLT" splits into ["MDL", "BC75XLT"].
            string[] responses = ComPort.ReadLine( ).Split(',');
            if( bCheckResponse ){
                // The assignment inside the condition sets ret to false for fewer than two fields.
                // Otherwise ret is whether the second field is "OK".
                if( ret = (responses.Length >= 2 )){
                    ret = ( responses[1] == "OK" );
                }
            }
            // Response is filled even on failure, so ErrorMessage can include the reply text.
            Response.Clear();
            Response.AddRange( responses );
            return ret;
        }
    }
}
