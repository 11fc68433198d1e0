/*
 * Identifiers for the fixed user messages looked up in SentinelMessage's dictionary, and the
 * levels that choose a dialog's buttons and icon.
 */
namespace Calvelin.Scaner.SS
{
    /// <summary>
    /// Each value needs a dictionary entry, since lookups use the indexer and fail on a missing
    /// key.
    /// </summary>
    public enum SntlMsgId
    {
        ConfirmRestoreSetting,
        FailureExecSS,
        ConfirmAllGll,
        CompleteWritingToTarget,
        CompleteReadingFormTarget,
        OverLimit,
        OverLength,
        FailureWriteToTarget,
        FailureReadingFormTarget,

        ErrorPasteFormat,
        ErrorNonSelectedCell,
        ErrorNonSelectedFrequency,
        InvalidFrequency,
        FailureCopy,
        FailurePaste,
        FailureOperation,
        InvalidAscii,
        ReservedName,
        Duplicated_GlobalAvoids,

        FailureLoadFile,
        FailureSaveFile,
        OverLimit_Gll_Frequency,

        ExistsFrequency,
        // remote
        DetectedComPort,
        DidntDetectComPort,
        RemoteInvalidModel,
        RemoteNotSelectedCom,
        RemoteNoResponse,
        RemoteErrorResponse,
        RemoteNgResponse,
        RemoteInvalidResponse,

        }
     /// <summary>
     /// Only Confirm yields OK and Cancel buttons; Error is also the fallback for any value outside
     /// these four.
     /// </summary>
     public enum SntlMsgLevel
    {
        Information,
        Confirm,
        Warning,
        Error
    }

} // namespace Calvelin.Scaner.SS
