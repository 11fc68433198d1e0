/*
 * Turns message ids or plain text into modal message boxes. Each id-based overload looks its text
 * up in MessageDictionary, may append extra detail after a blank line, and ends in Show(string,
 * SntlMsgLevel), which picks buttons and icon from the level and uses one fixed caption. Two
 * helpers build confirmation prompts for saving and clearing, and they skip the dialog when there
 * is nothing to ask.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Calvelin.Scaner.SS
{
    /// <summary>
    /// SS用のメッセージダイアログ表示ユーティリティクラスです.
    /// </summary>
    public static class SentinelMessage
    {
        /// <summary>
        /// メッセージを取得します.
        /// </summary>
        /// <param name="code">メッセージID</param>
        internal static string GetMessage(SntlMsgId code)
        {
            // Uses the indexer, so an id with no entry throws KeyNotFoundException instead of
            // returning null.
            return MessageDictionary[code];
        }
        
        /// <summary>
        /// エラーダイアログを表示します.
        /// </summary>
        /// <param name="MsgID">メッセージID</param>
        internal static void Show(SntlMsgId MsgID)
        {
            string message = SentinelMessage.MessageDictionary[MsgID];
            // Shown as an error; the dialog result is dropped since only OK is offered.
            Show(message, SntlMsgLevel.Error);
        }

        /// <summary>
        /// エラーダイアログを表示します.
        /// </summary>
        /// <param name="MsgID">メッセージID</param>
        /// <param name="AdditionalInformation">追加メッセージ</param>
        internal static DialogResult Show(SntlMsgId MsgID, string AdditionalInformation)
        {
            // The two newlines put a blank line between the stock text and the detail, e.g. "Paste
            // operation failed." followed by the exception message.
            string message = SentinelMessage.MessageDictionary[MsgID] + "\n\n" + AdditionalInformation;
            return Show(message, SntlMsgLevel.Error);
        }

        /// <summary>
        /// メッセージダイアログを表示します.
        /// </summary>
        /// <param name="MsgID">メッセージID</param>
        /// <param name="Level">メッセージレベル</param>
        /// <param name="AdditionalInformation">追加メッセージ</param>
        internal static DialogResult Show(SntlMsgId MsgID, SntlMsgLevel Level, string AdditionalInformation)
        {
            string message = SentinelMessage.MessageDictionary[MsgID] + "\n\n" + AdditionalInformation;
            // Level chooses the buttons, so with Confirm the caller gets OK or Cancel back.
            return Show(message, Level);
        }

        /// <summary>
        /// メッセージダイアログを表示します.
        /// </summary>
        /// <param name="MsgID">メッセージID</param>
        /// <param name="Level">メッセージレベル</param>
        internal static DialogResult Show(SntlMsgId MsgID, SntlMsgLevel Level)
        {
            string message = SentinelMessage.MessageDictionary[MsgID];
            return Show(message, Level);
        }

        /// <summary>
        /// エラーダイアログを表示します.
        /// </summary>
        /// <param name="Message">メッセージ</param>
        internal static DialogResult Show(string Message)
        {
            return Show(Message, SntlMsgLevel.Error);
        }

        /// <summary>
        /// メッセージダイアログを表示します.
        /// </summary>
        /// <param name="Message">メッセージ</param>
        /// <param name="Level">メッセージレベル</param>
        internal static DialogResult Show(string Message, SntlMsgLevel Level)
        {
            // One caption is shared by every dialog from this class, including the two confirm
            // helpers below, which repeat it as a literal.
            string caption = "BC75XLT SS";

            MessageBoxButtons buttons;
            MessageBoxIcon icon;
            // Confirm is the only level that offers Cancel, so only its result needs checking;
            // Information, Warning and Error show OK alone. The default branch makes any undefined
            // level value behave as Error.
            switch (Level)
            {
                case SntlMsgLevel.Information:
                    buttons = MessageBoxButtons.OK;
                    icon = MessageBoxIcon.Asterisk;
                    break;
                case SntlMsgLevel.Confirm:
                    buttons = MessageBoxButtons.OKCancel;
                    icon = MessageBoxIcon.Exclamation;
                    break;
                case SntlMsgLevel.Warning:
                    buttons = MessageBoxButtons.OK;
                    icon = MessageBoxIcon.Exclamation;
                    break;
                case SntlMsgLevel.Error:
                default:
                    buttons = MessageBoxButtons.OK;
                    icon = MessageBoxIcon.Hand;
                    break;
            }
            // Blocks until the user closes the box and returns the button pressed.
            return MessageBox.Show(Message, caption, buttons, icon);
        }

        internal static DialogResult ShowSaveConfirmDialog(string Filename)
        {
            // With nothing unsaved this returns No without a dialog, the same result as a user
            // declining to save.
            if (Database.IsModified())
            {
                string message;
                // Without a name the prompt omits it; with one the name is quoted, e.g. Save
                // changes to "a.txt"?
                if (String.IsNullOrEmpty(Filename))
                {
                    message = "Save changes to File?";
                }
                else
                {
                    message = "Save changes to \"" + Filename + "\"?";
                }
                // Yes, No and Cancel give the caller three distinct results: save, do not save, or
                // stop.
                return MessageBox.Show(message, "BC75XLT SS",
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
            }
            return DialogResult.No;
        }

        /// <summary>
        /// クリアダイアログを表示します.
        /// </summary>
        /// <param name="delete">クリア対象</param>
        /// <param name="count">アイテム数</param>
        internal static DialogResult ShowClearConfirmDialog(ParamDb_Node delete, int count)
        {
            // A node with no Title is answered No without a dialog.
            if (String.IsNullOrEmpty(delete.Title))
            {
                return DialogResult.No;
            }
            else
            {
                // With count 3 and Title Channel the text reads: Selected 3 Channel(s) will be
                // cleared. OK? Only Yes and No are offered.
                string message = "Selected " + count.ToString() + " " + delete.Title + "(s) will be cleared. OK?";
               
               return MessageBox.Show(
                    message,
                    "BC75XLT SS",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Holds one entry for each of the 31 SntlMsgId values. It is public and static, so the
        /// text can be read or replaced from elsewhere, and a removed entry makes every lookup of
        /// that id throw.
        /// </summary>
        public static Dictionary<SntlMsgId, string> MessageDictionary = new Dictionary<SntlMsgId, string>()
        {
         {SntlMsgId.ConfirmRestoreSetting,"All information in your scanner will be erased if you proceed." },
         {SntlMsgId.FailureExecSS,"Start up operation failed."},
         {SntlMsgId.ConfirmAllGll,"All Lockout Frequencies will be removed. OK?"  },
         {SntlMsgId.CompleteWritingToTarget,"Finished writing to Scanner."  },
         {SntlMsgId.CompleteReadingFormTarget,"Finished reading from Scanner."  },
         {SntlMsgId.FailureWriteToTarget,"Writing to scanner failed."  },
         {SntlMsgId.FailureReadingFormTarget,"Reading from scanner failed."  },
         {SntlMsgId.ErrorPasteFormat,"The clipboard contents cannot be pasted here.\nMake sure the destination area is as large as \nthe information you want to paste, or select \nonly a single cell where you want to paste."  },
         {SntlMsgId.ErrorNonSelectedCell,"Please select cell." },
         {SntlMsgId.ErrorNonSelectedFrequency,"Please select frequency." },
         {SntlMsgId.InvalidFrequency,"Frequency out of range."},
         {SntlMsgId.FailureCopy,"Copy operation failed."  },
         {SntlMsgId.FailurePaste,"Paste operation failed." },
         {SntlMsgId.FailureOperation,"Operation failed."},
         {SntlMsgId.OverLimit,"Over Limit." },
         {SntlMsgId.InvalidAscii,"Illegal character."},
         {SntlMsgId.OverLength,"Over Length."},
         {SntlMsgId.ReservedName,"Reserved word is not allowed."},
         {SntlMsgId.Duplicated_GlobalAvoids,"Frequency already locked out."},
         {SntlMsgId.FailureLoadFile,"Loading SS data file failed."  },
         {SntlMsgId.FailureSaveFile,"Saving SS data file failed."  },
         {SntlMsgId.OverLimit_Gll_Frequency,"Over lockout frequencies limit. (Max 100 frequencies)." },
         {SntlMsgId.ExistsFrequency,"Frequency already exists."  },
         {SntlMsgId.DetectedComPort,"COM port is detected."  },
         {SntlMsgId.DidntDetectComPort,"COM port couldn't be detected."  },
         {SntlMsgId.RemoteNotSelectedCom,"COM port is not selected" },
         {SntlMsgId.RemoteInvalidModel,"This scanner model is not supported."  },
         {SntlMsgId.RemoteNoResponse,"No response from scanner."  },
         {SntlMsgId.RemoteErrorResponse,"Received \"ERR\" response from scanner."  },
         {SntlMsgId.RemoteNgResponse,"Received \"NG\" response from scanner."  },
         {SntlMsgId.RemoteInvalidResponse,"Received invalid response from scanner."  },
        };
    }

} // namespace Calvelin.Scaner.SS
