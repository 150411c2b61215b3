/*
 * Declares a serializable exception type that adds no state beyond Exception's message and inner
 * exception, with the usual four constructors.
 */
using System;
using System.Runtime.Serialization;

namespace Valreren.Framework.Utilities
{
    [Serializable]
    public class MaxThreadsExceededException : Exception
    {
        public MaxThreadsExceededException()
        {
        }

        public MaxThreadsExceededException(string message)
            : base(message)
        {
        }

        public MaxThreadsExceededException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Deserialization constructor; the Exception base restores message and inner exception,
        /// since this type defines no extra fields to read.
        /// </summary>
        protected MaxThreadsExceededException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
