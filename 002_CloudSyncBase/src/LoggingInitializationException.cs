/*
 * Exception type carrying a message and, optionally, the exception that caused it.
 */
using System;

namespace CloudSyncBase
{
    public class LoggingInitializationException : Exception
    {
        public LoggingInitializationException(string message, Exception innerException) : base(message, innerException)
        {

        }

        /// <summary>
        /// Chains to the two-argument constructor with a null inner exception.
        /// </summary>
        public LoggingInitializationException(string message) : this(message, null)
        {
            
        }
    }
}
