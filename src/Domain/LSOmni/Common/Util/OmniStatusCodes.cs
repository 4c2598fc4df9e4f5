using LSRetail.Omni.Domain.DataModel.Base;

namespace LSOmni.Common.Util
{
    public static class OmniStatusCodes
    {
        public const StatusCode PermissionMaxDiscountPercent = StatusCode.PermissionMaxDiscountPercent;
    }
}
