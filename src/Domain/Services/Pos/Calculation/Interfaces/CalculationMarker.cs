namespace LSRetail.Omni.Domain.Services.Pos.Calculation.Interfaces
{
    // Namespace imported by the app; nothing from it is used.
    internal static class CalculationMarker
    {
    }
}
