using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.DB;
using LSRetail.Omni.Domain.Services.Pos.SystemSettings;

namespace LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.SystemSettings
{
    /// <summary>
    /// The back office's system settings (e.g. "StoreReceiptTemplate", the offline receipt template).
    /// </summary>
    public class SystemSettingsRepository : ISystemSettingsRepository
    {
        public string SystemSettingGetById(string id)
        {
            return SqliteHelper.Find<SystemSettingRow>(id)?.Value;
        }
    }
}
