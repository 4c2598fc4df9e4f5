// Stands in for the LS Commerce Service client's utility calls (ping of the back office).
using System;
using LSRetail.Omni.Infrastructure.Data.OmniService.Pos.Services;

namespace LSRetail.Omni.Infrastructure.Data.Omniservice.Base
{
    public class UtilityRepository
    {
        public string Ping(int timeoutSeconds)
        {
            BackOffice.CheckOnline();
            return "PONG OK> LS Commerce Service stand-in at '" + Utils.Utils.Url + "', " + BackOffice.Data.Stores.Count + " stores, " + BackOffice.Data.Items.Count + " items";
        }
    }
}
