using System;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.DB;
using LSRetail.Omni.Domain.DataModel.Pos.Hints;
using LSRetail.Omni.Domain.Services.Pos.Hints;

namespace LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Hints
{
    /// <summary>
    /// How many more times each hint is shown to each staff member; a hint not saved yet starts
    /// from the count the back office replicated for its type.
    /// </summary>
    public class HintRepository : IHintRepository
    {
        public Hint HintGet(string staffId, Hint.HintTypes type)
        {
            HintRow row = SqliteHelper.Find<HintRow>(Tables.Key(staffId, type));
            if (row != null)
            {
                return new Hint { StaffId = row.StaffId, Type = (Hint.HintTypes)row.HintType, ShowCountLeft = row.ShowCountLeft };
            }
            HintSetupRow setup = SqliteHelper.Find<HintSetupRow>(type.ToString());
            return setup == null ? null : new Hint { StaffId = staffId, Type = type, ShowCountLeft = setup.ShowCount };
        }

        public void HintSave(Hint hint)
        {
            SqliteHelper.Save(new HintRow
            {
                Key = Tables.Key(hint.StaffId, hint.Type),
                StaffId = hint.StaffId,
                HintType = (int)hint.Type,
                ShowCountLeft = hint.ShowCountLeft
            });
        }

        public void HintDelete(string staffId, Hint.HintTypes type)
        {
            SqliteHelper.Delete<HintRow>(Tables.Key(staffId, type));
        }
    }
}
