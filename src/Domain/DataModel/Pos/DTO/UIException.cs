/*
 * An exception that carries a UIErrorMsgCode; when no message is passed, the code's member name
 * becomes the message, e.g. UIErrorMsgCode.NoQuantity gives Message "NoQuantity".
 */
using System;

namespace LSRetail.Omni.Domain.DataModel.Pos.DTO
{
    public class UIException : Exception
    {
        public UIException(UIErrorMsgCode errorMsgCode, string message = null)
            : base(message ?? errorMsgCode.ToString())
        {
            ErrorMsgCode = errorMsgCode;
        }

        public UIErrorMsgCode ErrorMsgCode { get; private set; }
    }

    public enum UIErrorMsgCode
    {
        NullError,
        MaximumLoginAttempt,
        NoMatchFoundforSearchItem,
        EmptyUsername,
        OpenSales,
        EmptyPassword,
        NoQuantity,
        InvalidQuantity,
        InvalidSearchString,
        InvalidInput,
        ShortcutNotAssigned,
        InvalidShortcut,
        ProfileNotSet,
        ItemAdditionError
    }
}
