/*
 * Carries the details of one event raised while the module works online with slave devices. Each
 * of the four constructors fixes EventKind and fills only the fields that kind uses: a message
 * only, a debug-mode flag, a slave address with a message, or a full poll result. Fields a
 * constructor does not set keep their defaults (null, zero or false). A handler should therefore
 * read EventKind first to know which properties hold data.
 */
using System;

namespace Valreren.Framework.Business.Interfaces
{
    /// <summary>Klasa sluzaca do przekazania informacji o zdarzeniu (np. pojedynczym zapytaniu slave'owi), ktore zachodzi do modulu w trybie online</summary>
    [Serializable]
    public class OnlineWithSlaveEventArgs : EventArgs
    {
        /// <summary>
        /// The only field that every constructor sets, so its value tells a reader which other
        /// fields carry meaning.
        /// </summary>
        private DebugEventEnum eventKindField;
        private string containerIDField;
        /// <summary>
        /// Network and node numbers are bytes, so each address part is limited to 0–255.
        /// </summary>
        private byte networkNoField;
        private byte nodeNoField;
        private CommResultEnum commResultField;
        private bool highPowerField;
        private bool tuningField;
        private bool noRespNotGivenUpField;
        /// <summary>
        /// Both fragment counts are stored as given. Nothing checks that the repeated count stays
        /// within the total or is non-negative.
        /// </summary>
        private short fragmentsTotalField;
        private short fragmentsRepeatedField;
        private string errorMessageField;

        /// <summary>Rodzaj zdarzenia</summary>
        public DebugEventEnum EventKind
        {
            get { return this.eventKindField; }
            // Every setter in the class is private, so the values a constructor writes cannot be
            // changed by handlers afterwards.
            private set { this.eventKindField = value; }
        }

        /// <summary>ID pojemnika, do ktorego podlaczony jest slave, np. "R31-P189"</summary>
        public string ContainerID
        {
            get { return this.containerIDField; }
            private set { this.containerIDField = value; }
        }

        /// <summary>Numer sieci refconowej slave'a</summary>
        public byte NetworkNo
        {
            get { return this.networkNoField; }
            private set { this.networkNoField = value; }
        }

        /// <summary>Numer wezla refconowego slave'a, do ktorego nalezy wyslac zapytanie</summary>
        public byte NodeNo
        {
            get { return this.nodeNoField; }
            private set { this.nodeNoField = value; }
        }

        /// <summary>Wynik poszczegolnego zapytania do pojedynczego modulu slave</summary>
        public CommResultEnum CommResult
        {
            get { return this.commResultField; }
            private set { this.commResultField = value; }
        }

        /// <summary>Flaga profile'a High Power</summary>
        public bool HighPower
        {
            get { return this.highPowerField; }
            private set { this.highPowerField = value; }
        }

        /// <summary>Flaga profile'a Tuning</summary>
        public bool Tuning
        {
            get { return this.tuningField; }
            private set { this.tuningField = value; }
        }

        /// <summary>Flaga profile'a No Response Not Given Up</summary>
        public bool NoResponseNotGivenUp
        {
            get { return this.noRespNotGivenUpField; }
            private set { this.noRespNotGivenUpField = value; }
        }

        /// <summary>Liczba fragmentow, z ktorych sklada sie telegram refconowy</summary>
        public short FragmentsTotal
        {
            get { return this.fragmentsTotalField; }
            private set { this.fragmentsTotalField = value; }
        }

        /// <summary>Ilosc fragmentow powtorzonych (wykonanych jeszcze raz) w ostatnim odpytywaniu</summary>
        public short FragmentsRepeated
        {
            get { return this.fragmentsRepeatedField; }
            private set { this.fragmentsRepeatedField = value; }
        }

        /// <summary>Komunikat bledu</summary>
        public string ErrorMessage
        {
            get { return this.errorMessageField; }
            private set { this.errorMessageField = value; }
        }

        #region Constructors

        /// <summary>Konstruktor zdarzenia DebugEventEnum.NoChange</summary>
        public OnlineWithSlaveEventArgs(String errorMessage)
        {
            // Only EventKind and the message are set here. The container ID stays null and the
            // network and node numbers stay 0.
            this.EventKind = DebugEventEnum.NoChange;
            this.ErrorMessage = errorMessage;
        }

        /// <summary>Konstruktor zdarzenia DebugEventEnum.EnteredDebugMode albo DebugEventEnum.ExitedDebugMode</summary>
        public OnlineWithSlaveEventArgs(bool inDebugMode)
        {
            // True gives EnteredDebugMode and false gives ExitedDebugMode. No message is stored,
            // so ErrorMessage stays null for both kinds.
            if (inDebugMode)
                this.EventKind = DebugEventEnum.EnteredDebugMode;
            else
                this.EventKind = DebugEventEnum.ExitedDebugMode;
        }

        /// <summary>Konstruktor zdarzenia DebugEventEnum.DeletedSlaveFromMaster</summary>
        public OnlineWithSlaveEventArgs(String containerID, byte networkNo, byte nodeNo, String errorMessage)
        {
            // Identifies the removed slave by container and network/node address. CommResult keeps
            // its default value, the three profile flags stay false and both fragment counts stay
            // 0.
            this.EventKind = DebugEventEnum.DeletedSlaveFromMaster;
            this.ContainerID = containerID;
            this.NetworkNo = networkNo;
            this.NodeNo = nodeNo;
            this.ErrorMessage = errorMessage;
        }

        /// <summary>Konstruktor zdarzenia DebugEventEnum.PollResult</summary>
        public OnlineWithSlaveEventArgs(String containerID, byte networkNo, byte nodeNo, CommResultEnum commResult, bool highPower, bool tuning, bool noResponseNotGivenUp, short fragmentsTotal, short fragmentsRepeated, string errorMessage)
        {
            // The only constructor that sets every field. For example, a poll of network 3, node
            // 17 that needed 2 of 8 fragments resent passes fragmentsTotal 8 and fragmentsRepeated
            // 2.
            this.EventKind = DebugEventEnum.PollResult;
            this.ContainerID = containerID;
            this.NetworkNo = networkNo;
            this.NodeNo = nodeNo;
            this.CommResult = commResult;
            this.HighPower = highPower;
            this.Tuning = tuning;
            this.NoResponseNotGivenUp = noResponseNotGivenUp;
            this.FragmentsTotal = fragmentsTotal;
            this.FragmentsRepeated = fragmentsRepeated;
            this.ErrorMessage = errorMessage;
        }
        #endregion // Constructors
    }
}
