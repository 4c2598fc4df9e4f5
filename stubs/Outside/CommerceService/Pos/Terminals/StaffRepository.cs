// Stands in for the LS Commerce Service client's staff logon.
using System.Threading.Tasks;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using LSRetail.Omni.Infrastructure.Data.OmniService.Pos.Services;

namespace LSRetail.Omni.Infrastructure.Data.Omniservice.Pos.Terminals
{
    public class StaffRepository
    {
        // The staff member with permissions; a wrong id or password throws LSOmniException(Sec1ity_LogonFailed).
        public Task<Staff> StaffLogonAsync(string storeId, string staffId, string password)
        {
            return Task.Run(() => BackOffice.StaffLogon(storeId, staffId, password));
        }
    }
}
