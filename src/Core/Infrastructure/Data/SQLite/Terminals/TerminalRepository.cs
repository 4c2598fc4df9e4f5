using System.Collections.Generic;
using System.Linq;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.DB;
using LSRetail.Omni.Domain.DataModel.Base;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using LSRetail.Omni.Domain.DataModel.Base.Setup.SpecialCase;
using LSRetail.Omni.Domain.Services.Pos.Terminals;

namespace LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Terminals
{
    /// <summary>
    /// The replicated terminal, stores and staff, and which staff member is logged in on the terminal.
    /// </summary>
    public class TerminalRepository : ILocalTerminalRepository
    {
        /// <summary>
        /// The terminal with its store (and the store's currency), feature flags and logged-in staff
        /// (UnknownStaff when nobody is logged in); UnknownTerminal when it was not replicated.
        /// </summary>
        public Terminal GetTerminal(string terminalId)
        {
            TerminalRow row = SqliteHelper.Find<TerminalRow>(terminalId ?? string.Empty);
            if (row == null)
            {
                return new UnknownTerminal(terminalId);
            }
            StoreRow store = SqliteHelper.Find<StoreRow>(row.StoreId ?? string.Empty);
            string staffId = SqliteHelper.Find<TerminalStaffRow>(row.Id)?.StaffId;
            StaffRow staff = staffId == null ? null : SqliteHelper.Find<StaffRow>(staffId);
            Terminal terminal = new Terminal(row.Id)
            {
                TerminalType = RowConvert.ToEnum(row.TerminalType, TerminalType.Standard),
                Store = store == null ? new UnknownStore() : RowConvert.ToStore(store),
                Staff = staff == null ? new UnknownStaff() : RowConvert.ToStaff(staff)
            };
            List<FeatureFlagRow> flags = SqliteHelper.Run(db => db.Table<FeatureFlagRow>().Where(x => x.TerminalId == row.Id).ToList());
            foreach (FeatureFlagRow flag in flags)
            {
                FeatureFlagName name;
                if (System.Enum.TryParse(flag.Name, out name))
                {
                    terminal.Features.Flags.Add(new FeatureFlag(name, flag.Value));
                }
            }
            return terminal;
        }

        public List<Store> GetStores()
        {
            return SqliteHelper.All<StoreRow>().OrderBy(x => x.Id).Select(RowConvert.ToStore).ToList();
        }

        /// <summary>
        /// The replicated staff member, null when unknown.
        /// </summary>
        public Staff StaffGetById(string staffId)
        {
            StaffRow row = SqliteHelper.Find<StaffRow>(staffId ?? string.Empty);
            return row == null ? null : RowConvert.ToStaff(row);
        }

        /// <summary>
        /// Checks the password against the replicated staff and records the staff member as logged in on the
        /// terminal (GetTerminal returns it from then on). Throws LSOmniException(Sec1ity_LogonFailed) otherwise.
        /// </summary>
        public Staff StaffLogin(string terminalId, string staffId, string password)
        {
            StaffRow row = SqliteHelper.Find<StaffRow>(staffId ?? string.Empty);
            if (row == null || row.Password != (password ?? string.Empty))
            {
                throw new LSOmniException(StatusCode.Sec1ity_LogonFailed, "Invalid staff id or password");
            }
            SqliteHelper.Save(new TerminalStaffRow { Key = terminalId ?? string.Empty, StaffId = row.Id });
            return RowConvert.ToStaff(row);
        }

        public void StaffLogoff(string terminalId)
        {
            SqliteHelper.Delete<TerminalStaffRow>(terminalId ?? string.Empty);
        }
    }
}
