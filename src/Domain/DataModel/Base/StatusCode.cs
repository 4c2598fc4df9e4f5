/*
 * Lists result codes with explicit numbers, so a stored number keeps its meaning if members are
 * reordered; Success is 0 and so is default(StatusCode).
 */
namespace LSRetail.Omni.Domain.DataModel.Base
{
    public enum StatusCode
    {
        Success = 0,
        Error = 1,
        ErrorConnectionFailed = 2,
        POSTerminalMaxnumberReachedException = 3,
        Sec1ity_LogonFailed = 4,
        POSTerminalProductTypeInvalid = 5,
        POSTerminalNotExistRetailException = 6,
        POSTableNotExist = 7,
        POSTerminalReplicationNotAvailable = 8,
        POSTerminalingroupNotDefinedException = 9,
        TotalDiscountMaximumAmount = 10,
        PermissionMaxDiscountPercent = 11,
        Timeout = 200
    }
}
