/*
 * Raised by the Wait helpers when their handles are not signalled within the timeout; when an
 * inner exception is given, it holds errors already gathered from the futures.
 */
using System;
using System.Runtime.Serialization;

namespace BelneLin.Extensions.ThreadingExtensions
{
    [Serializable]
    public class WaitTimeoutException : Exception
    {
        public WaitTimeoutException()
        {
        }

        public WaitTimeoutException(string message)
            : base(message)
        {
        }

        public WaitTimeoutException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected WaitTimeoutException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
