using System;

namespace LSRetail.Omni.Domain.DataModel.Base
{
    public class LSOmniException : DordaViaException
    {
        public LSOmniException(StatusCode statusCode, string message = null, Exception innerException = null)
            : base(statusCode, message, innerException)
        {
        }
    }
}
