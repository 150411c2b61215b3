using System.Xml.Serialization;
using Valreren.Framework.Utilities;

namespace Valreren.Framework.TelraVik
{
    /// <summary>
    /// OK is 0, so a default-initialised status reads as OK.
    /// </summary>
    public enum SequenceStatus : byte
    {
        OK = 0,
        Abort = 1,

        // The controller handlers name the outcome that lets the sequence go on in their own ways.
        Executing = OK,
        InProgress = OK,
        SequenceInProgress = OK,
        Busy = OK,
        Ok1 = OK,
        Idle = OK,
        Continuing = OK,
        NotCompleted = OK,
        EndProcessingFinished = OK,
        TranssmisionFailureOrReplyOk = OK,
        // ...and the one that ends it.
        Completed = Abort,
        Success = Abort,

        // Outcomes of a single reply that the handlers keep apart; the PLS goes on as with OK.
        Undefined = 2,
        DidNotReceiveReply = 3,
        SlaveReplyInvalid = 4,
        Fail = 5
    }

    public enum SequenceType : byte
    {
        Standard = 0,
        Login = 1,
        LogRetrieve = 2,
        Command = 3,
        UnRenameContainer = 4,
        Polling = Standard
    }
}
