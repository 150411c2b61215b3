namespace GALDALOR.Interface.Valreren.Client.DataObjects
{
    /// <summary>
    /// Object send in the out queue in valreren
    /// </summary>
    public class QueueObject
    {
        /// <summary>
        /// Whether to handle this object fast (send without sleep / wait)
        /// </summary>
        public bool HandleFast { get; private set; }

        /// <summary>
        /// The data type of the object
        /// </summary>
        public QueueDataType DataType { get; private set; }

        /// <summary>
        /// The actual data of the object
        /// </summary>
        public object Data { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="handleFast">Whether to handle this object fast</param>
        /// <param name="dataType">The data type of the object</param>
        /// <param name="data">The data to send</param>
        public QueueObject(bool handleFast, QueueDataType dataType, object data)
        {
            // All three values are set only here; the private setters make a queued object
            // immutable once enqueued.
            HandleFast = handleFast;
            DataType = dataType;
            // Nothing checks that Data matches DataType, so the consumer must cast Data according
            // to DataType.
            Data = data;
        }
    }
}
