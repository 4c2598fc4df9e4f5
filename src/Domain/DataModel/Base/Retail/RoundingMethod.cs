/*
 * Lists the rounding directions used by Money.RoundToUnit, with their values fixed explicitly.
 */
namespace LSRetail.Omni.Domain.DataModel.Base.Retail
{
    public enum RoundingMethod
    {
        Nearest = 0,
        Up = 1,
        Down = 2
    }
}
