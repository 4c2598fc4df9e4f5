/*
 * Reads system settings by id from a repository and maps an absent setting to an empty string, so
 * callers need no null check; a setting stored as empty looks the same as an absent one.
 */
namespace LSRetail.Omni.Domain.Services.Pos.SystemSettings
{
    public interface ISystemSettingsRepository
    {
        // null when the setting is absent.
        string SystemSettingGetById(string id);
    }

    public class SystemSettingsService
    {
        private readonly ISystemSettingsRepository repository;

        public SystemSettingsService(ISystemSettingsRepository repository)
        {
            this.repository = repository;
        }

        // "" when the setting is absent.
        public string GetSystemSettingValueById(string id)
        {
            return repository.SystemSettingGetById(id) ?? string.Empty;
        }
    }
}
