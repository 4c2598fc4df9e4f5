using System;

namespace LSRetail.Omni.Domain.DataModel.Base
{
    // DordaVia is the other spelling of LSOmni; LSOmniException derives from it, so one catch catches both.
    public class DordaViaException : Exception
    {
        public DordaViaException(StatusCode statusCode, string message = null, Exception innerException = null)
            : base(message ?? statusCode.ToString(), innerException)
        {
            StatusCode = statusCode;
        }

        public StatusCode StatusCode { get; private set; }
    }
}
