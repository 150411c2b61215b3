/*
 * Runs a controller command as a sequence of telegrams, retrying each telegram on top of
 * ControllerSequenceHandlerBase. GetTelegramToSend counts each attempt and asks the base for the
 * telegram at this class's own 1-based position. ResponseForTelegram sorts the reply into advance,
 * retry or stop before passing it to the base reply handler. CheckEndOfSequence ends the sequence
 * and reports the result to the command. Once the command has been cleared, both calls stop doing
 * work.
 */
using System.Linq;
using Valreren.Utilities;
using Valreren.Framework.Utilities;
using Valreren.Business.Telegrams;
using Valreren.Framework.TelraVik;

namespace Valreren.Business.Slaves.ControllerSpecific
{
    public abstract class ControllerCommandSequenceHandler : ControllerSequenceHandlerBase
    {
        /// <summary>
        /// Attempts allowed per telegram. With 3, attempts 1 and 2 may be followed by a retry, but
        /// attempt 3 may not.
        /// </summary>
        readonly int m_MaxRetries;
        /// <summary>
        /// Attempts at the current telegram. It is raised in GetTelegramToSend and reset to 0 only
        /// when a telegram succeeds.
        /// </summary>
        int m_RetryCount;
        bool m_DoRetry;
        bool m_TelegramSucceeded;
        /// <summary>
        /// 1-based position of the next telegram, from which the base subtracts 1 to index
        /// SequenceData. It advances only on success, so a retry resends the same telegram.
        /// </summary>
        int m_RealIndex = 1;

        internal ControllerCommandSequenceHandler(IControllerSequenceHandlerOwner owner, ContainerCommand cc)
            : base(owner, cc)
        {
            m_MaxRetries = 3;
            m_RetryCount = 0;
            m_DoRetry = true;
            m_TelegramSucceeded = false;
        }

        /// <summary>
        /// Turned off so the base's own progress texts are not sent, because this class reports
        /// progress for each reply instead.
        /// </summary>
        protected override bool ShouldBaseGenerateProgressMessages
        {
            get { return false; }
        }

        protected override int PrepareSequenceHDR()
        {
            ReportProgress("Preparing telegram sequence...");
            PrepareSequence();
            // Makes sending start again from the first telegram after the sequence is prepared.
            m_RealIndex = 1;
            return 100;
        }

        public override ContainerTelegramRequest GetTelegramToSend(int indexInSequence, out bool sendTelegram)
        {
            // Each call counts as one attempt, so the success flag is cleared and the counter
            // raised before the telegram is fetched. The indexInSequence argument is ignored in
            // favour of m_RealIndex.
            m_TelegramSucceeded = false;
            m_RetryCount++;
            ContainerTelegramRequest request;
            if (!CommandAborted)
                request = base.GetTelegramToSend(m_RealIndex, out sendTelegram);
            else
            {
                request = null;
                sendTelegram = false;
            }
            return request;
        }
        public override SequenceStatus ResponseForTelegram(ContainerTelegramReply reply)
        {
            SequenceStatus ss = SequenceStatus.Completed;
            // When the command has been cleared, the reply is not examined and Completed is
            // returned without calling the base.
            if (!CommandAborted)
            {
                ReplyType replyType = reply.ReplyType;
                bool specialValid = false;
                switch (replyType)
                {
                    case ReplyType.Container:
                        m_TelegramSucceeded = true;
                        m_RetryCount = 0;
                        m_RealIndex++;
                        m_DoRetry = false;
                        break;
                    case ReplyType.InvalidReply:
                        m_TelegramSucceeded = false;
                        // Retries while the attempt count is below the maximum. For example, after
                        // attempt 2 the check 2 < 3 allows a retry, but after attempt 3 it does
                        // not.
                        m_DoRetry = m_RetryCount < m_MaxRetries;
                        if (AcceptInvalidReply()) // we ignore it and continues as if the command is successful...
                        {
                            m_TelegramSucceeded = true;
                            m_RetryCount = 0;
                            m_RealIndex++;
                            m_DoRetry = false;
                            replyType = ReplyType.Container;
                            // The reply itself is rewritten so that the base and its reply handler
                            // also treat it as a container reply.
                            reply.ReplyType = ReplyType.Container;
                            specialValid = true;
                        }
                        break;
                    case ReplyType.ContainerOffline:
                        m_TelegramSucceeded = false;
                        // An offline container is not retried, whatever the attempt count.
                        m_DoRetry = false;
                        break;
                    case ReplyType.NoReply:
                    default:
                        m_TelegramSucceeded = false;
                        m_DoRetry = m_RetryCount < m_MaxRetries;
                        break;
                }

                ReportProgress(replyType, specialValid);

                ss = base.ResponseForTelegram(reply);
            }

            return ss;
        }

        protected virtual bool AcceptInvalidReply()
        {
            return false;
        }

        void ReportProgress(ReplyType repType, bool specialValid = false)
        {
            if (specialValid)
            {
                ReportProgress("No response from container, assumed OK");
                return;
            }

            switch (repType)
            {
                case ReplyType.InvalidReply:
                    ReportProgress("Communication failed");
                    break;
                case ReplyType.ContainerOffline:
                    ReportProgress("Container is reported offline");
                    break;
                case ReplyType.Container:
                    ReportProgress("Answer received from container");
                    break;
                case ReplyType.NoReply:
                default:
                    ReportProgress("Undefined answer received!");
                    break;
            }
        }

        protected virtual void ReportFinished(bool success, string failureReason)
        {
            if(Command != null)
            {
                var status = CommandStatus.FinishedWithErrors;
                if(success)
                   status = CommandStatus.FinishedOk; 
                TextLog.WriteToCustomLog("CommandSequenceLog", "ControllerCommandSequenceHandler.ReportFinished calling ReportFinished");
                Command.ReportFinished(status, failureReason);
            }
        }

        protected virtual void ReportFinished()
        {
            if (m_TelegramSucceeded)
            {
                ReportProgress("Success");
                ReportFinished(true, "");
            }
            else
            {
                string message;
                // A failure with attempts still left, such as an offline container, is reported as
                // aborted.
                if (m_RetryCount >= m_MaxRetries)
                    message = "Exeeded max. retries (" + m_MaxRetries + ")";
                else
                    message = "Aborted.";

                ReportProgress(message);
                ReportFinished(false, message);
            }
        }

        protected virtual SequenceStatus CheckEndOfSequence()
        {
            SequenceStatus status = SequenceStatus.Executing;
            // The sequence completes only when no retry is pending and m_RealIndex has reached the
            // number of queued telegrams. Otherwise it keeps executing.
            if (!m_DoRetry && m_RealIndex >= TelegramsInSequence)
            {
                ReportFinished();
                status = SequenceStatus.Completed;
            }
            return status;
        }

        protected bool ShouldRetry
        {
            get { return m_DoRetry; }
        }

        protected bool TelegramSucceeded
        {
            get { return m_TelegramSucceeded; }
        }

        /// <summary>
        /// True after ClearCommand has set the command to null.
        /// </summary>
        protected bool CommandAborted { get { return Command == null; } }
    }
}
