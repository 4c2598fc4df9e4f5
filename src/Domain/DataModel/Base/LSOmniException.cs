/*
 * An exception that carries a StatusCode; when no message is given, the status code's ToString
 * text becomes the message.
 */
using System;

namespace LSRetail.Omni.Domain.DataModel.Base
{
    public class LSOmniException : Exception
    {
        public LSOmniException(StatusCode statusCode, string message = null, Exception innerException = null)
            : base(message ?? statusCode.ToString(), innerException)
        {
            StatusCode = statusCode;
        }

        public StatusCode StatusCode { get; private set; }
    }
}
