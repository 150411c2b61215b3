/*
 * Holds the ordered list of request generators that make up a telegram sequence. It also holds the
 * generator, reply handler and zero-based index of the telegram being sent. The base handler sets
 * these when it fetches a telegram and reads the reply handler when the reply arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Business.Slaves.ControllerSpecific
{
    public class SequenceData
    {
        /// <summary>
        /// Generators in send order. AddStandardTelegram lets the same generator appear more than
        /// once.
        /// </summary>
        readonly List<SlaveRequestGenerator> m_stardardTelegrams = new List<SlaveRequestGenerator>();

        private SlaveReplyHandler m_replyHandler;
        private SlaveRequestGenerator m_requestGenerator;
        /// <summary>
        /// Stays -1 until the first telegram is fetched.
        /// </summary>
        private int m_currentIndex = -1;

        public void AddStandardTelegram(SlaveRequestGenerator generator, QueuePlacement placement = QueuePlacement.DontCare)
        {
            // Front inserts at position 0, while DontCare and Back append. Any other value adds
            // nothing.
            switch (placement)
            {
                case QueuePlacement.Front: m_stardardTelegrams.Insert(0, generator);  break;
                case QueuePlacement.DontCare:
                case QueuePlacement.Back: m_stardardTelegrams.Add(generator);  break;
            }
        }

        public void AddStandardTelegramIfNotPresent(SlaveRequestGenerator generator, QueuePlacement placement = QueuePlacement.DontCare)
        {
            // Presence is decided by delegate equality, so the same method on the same object
            // counts as already queued.
            if (!ContainsStandardTelegram(generator))
                AddStandardTelegram(generator, placement);
        }

        public SlaveReplyHandler ReplyHandler
        {
            get { return m_replyHandler; }
            internal set { m_replyHandler = value; }
        }

        public SlaveRequestGenerator RequestGenerator
        {
            get { return m_requestGenerator; }
            internal set { m_requestGenerator = value; }
        }

        public int CurrentIndex
        {
            get { return m_currentIndex; }
            set { m_currentIndex = value; }
        }

        public int TelegrmsInSequence { get { return m_stardardTelegrams.Count; } }
        public bool ContainsStandardTelegram(SlaveRequestGenerator generator) { return m_stardardTelegrams.Contains(generator); }
        public int StandardTelegramsCount { get { return m_stardardTelegrams.Count; } }
        public SlaveRequestGenerator GetStandardTelegram(int index) { return m_stardardTelegrams[index]; }
    }
}
