// Stands in for the LS Commerce Service client's terminal calls (activation of a device for a terminal).
using LSRetail.Omni.Infrastructure.Data.OmniService.Pos.Services;

namespace LSRetail.Omni.Infrastructure.Data.Omniservice.Pos.Terminals
{
    public class TerminalRepository
    {
        public enum AppType
        {
            POS,
            MobilePOS,
            Inventory
        }

        // Records the device against the terminal; unknown terminal ids are refused.
        public bool Registration(string terminalId, string uniqueDeviceId, AppType appType)
        {
            BackOffice.Register(terminalId, uniqueDeviceId);
            return true;
        }
    }
}
