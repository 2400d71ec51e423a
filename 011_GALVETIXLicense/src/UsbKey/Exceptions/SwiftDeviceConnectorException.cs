/*
 * Exception hierarchy for device connector failures. The base class stores the text form of
 * whatever source object is passed and starts its ToString output with a line naming that source.
 * Each subclass adds the request, reply or operation object involved and appends their text after
 * the base output. Every constructor calls exceptionSource.ToString(), so a null source throws
 * NullReferenceException during construction.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using GALVETIX.License.UsbKey.Client.Messages;

namespace GALVETIX.License.UsbKey.Exceptions
{
    [Serializable]
    public class SwiftDeviceConnectorException : Exception
    {
        /// <summary>
        /// Typed as object, but each constructor sets it to the string form of the argument rather
        /// than the object itself.
        /// </summary>
        public object ExceptionSource { get; }

        public SwiftDeviceConnectorException(object exceptionSource) : base()
        {
            // Calls the parameterless base constructor, so Message is the framework's default
            // text.
            ExceptionSource = exceptionSource.ToString();
        }


        public SwiftDeviceConnectorException(string message, object exceptionSource) : base(message)
        {
            ExceptionSource = exceptionSource.ToString();
        }


        public SwiftDeviceConnectorException(string message, Exception inner, object exceptionSource) : base(message, inner)
        {
            ExceptionSource = exceptionSource.ToString();
        }


        /// <summary>
        /// Besides the serialization pair, this constructor needs a source argument, which each
        /// subclass's matching constructor passes on.
        /// </summary>
        public SwiftDeviceConnectorException(SerializationInfo info, StreamingContext context, object exceptionSource) : base(info, context)
        {
            ExceptionSource = exceptionSource.ToString();
        }

        public override string ToString()
        {
            // The source line comes first, followed by the standard exception text with the
            // message, any inner exception and the stack trace.
            var er = new StringBuilder($"Exception ocurred on \"{ExceptionSource}\".{Environment.NewLine}");
            er.AppendLine(base.ToString());

            return er.ToString();
        }
    }


    /// <summary>
    /// Adds no data of its own; it differs from the base only by its type, so callers can catch it
    /// separately.
    /// </summary>
    [Serializable]
    public sealed class SwiftDeviceConnectorNotOpenedException : SwiftDeviceConnectorException
    {
        public SwiftDeviceConnectorNotOpenedException(object exceptionSource) : base(exceptionSource)
        {
        }

        public SwiftDeviceConnectorNotOpenedException(string message, object exceptionSource) : base(message, exceptionSource)
        {
        }

        public SwiftDeviceConnectorNotOpenedException(string message, Exception inner, object exceptionSource) : base(message, inner, exceptionSource)
        {
        }

        /// <summary>
        /// Private, so only code inside this class can call it.
        /// </summary>
        private SwiftDeviceConnectorNotOpenedException(SerializationInfo info, StreamingContext context, object exceptionSource) : base(info, context, exceptionSource)
        {
        }
    }

    /// <summary>
    /// Carries a request and its reply, either of which may be null, and appends their Dump output
    /// after the base text.
    /// </summary>
    [Serializable]
    public class SwiftDeviceErrorReplyException : SwiftDeviceConnectorException
    {
        public SwiftDeviceOperationRequest Request { get; }
        public SwiftDeviceOperationReply Reply { get; }

        public SwiftDeviceErrorReplyException(SwiftDeviceOperationRequest request, SwiftDeviceOperationReply reply, object exceptionSource)
            : base(exceptionSource)
        {
            Request = request;
            Reply = reply;
        }

        public SwiftDeviceErrorReplyException(string message, SwiftDeviceOperationRequest request, SwiftDeviceOperationReply reply, object exceptionSource)
            : base(message, exceptionSource)
        {
            Request = request;
            Reply = reply;
        }

        public SwiftDeviceErrorReplyException(string message, Exception inner, SwiftDeviceOperationRequest request, SwiftDeviceOperationReply reply, object exceptionSource)
            : base(message, inner, exceptionSource)
        {
            Request = request;
            Reply = reply;
        }

        public SwiftDeviceErrorReplyException(SerializationInfo info, StreamingContext context, SwiftDeviceOperationRequest request, SwiftDeviceOperationReply reply, object exceptionSource)
            : base(info, context, exceptionSource)
        {
            Request = request;
            Reply = reply;
        }

        public override string ToString()
        {
            var er = new StringBuilder(base.ToString());

            // Each of the request and the reply is dumped only when present, so a missing one adds
            // no line.
            if (Request != null)
            {
                er.AppendLine("Request Message: " + $"{Request.Dump()}");
            }

            if (Reply != null)
            {
                er.AppendLine("Reply Message: " + $"{Reply.Dump()}");
            }

            return er.ToString();
        }
    }

    /// <summary>
    /// Holds the rejected item as a plain object, so any type can be recorded; ToString appends
    /// that object's own ToString output.
    /// </summary>
    [Serializable]
    public class SwiftDeviceOperationRejectedException : SwiftDeviceConnectorException
    {
        public object Request { get; }

        public SwiftDeviceOperationRejectedException(object request, object exceptionSource)
            : base(exceptionSource)
        {
            Request = request;
        }

        /// <summary>
        /// The object parameter here is named operationObject instead of request, but it still ends
        /// up in Request.
        /// </summary>
        public SwiftDeviceOperationRejectedException(string message, object operationObject, object exceptionSource)
            : base(message, exceptionSource)
        {
            Request = operationObject;
        }

        public SwiftDeviceOperationRejectedException(string message, Exception inner, object request, object exceptionSource)
            : base(message, inner, exceptionSource)
        {
            Request = request;
        }

        public SwiftDeviceOperationRejectedException(SerializationInfo info, StreamingContext context, object request, object exceptionSource)
            : base(info, context, exceptionSource)
        {
            Request = request;
        }

        public override string ToString()
        {
            var er = new StringBuilder(base.ToString());

            if (Request != null)
            {
                er.AppendLine("Request Object: " + Request?.ToString());
            }

            return er.ToString();
        }
    }

    /// <summary>
    /// Keeps the request in a private property, so callers see it only through the ToString text.
    /// </summary>
    [Serializable]
    public class SwiftDeviceRequestTimeOutException : SwiftDeviceConnectorException
    {
        private SwiftDeviceOperationRequest Request { get; }

        public SwiftDeviceRequestTimeOutException(SwiftDeviceOperationRequest request, object exceptionSource)
            : base(exceptionSource)
        {
            Request = request;
        }

        public SwiftDeviceRequestTimeOutException(string message, SwiftDeviceOperationRequest request, object exceptionSource)
            : base(message, exceptionSource)
        {
            Request = request;
        }


        public SwiftDeviceRequestTimeOutException(string message, Exception inner, SwiftDeviceOperationRequest request, object exceptionSource)
            : base(message, inner, exceptionSource)
        {
            Request = request;
        }

        public SwiftDeviceRequestTimeOutException(SerializationInfo info, StreamingContext context, SwiftDeviceOperationRequest request, object exceptionSource)
            : base(info, context, exceptionSource)
        {
            Request = request;
        }

        public override string ToString()
        {
            var er = new StringBuilder(base.ToString());

            if (Request != null)
            {
                er.AppendLine("Request Message: " + $"{Request.Dump()}");
            }

            return er.ToString();
        }
    }
}
