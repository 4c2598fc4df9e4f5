using System;
using LSRetail.Omni.Domain.DataModel.Pos.Hints;

namespace LSRetail.Omni.Domain.Services.Pos.Hints
{
    public interface IHintRepository
    {
        // null when the staff member has no record of that hint yet.
        Hint HintGet(string staffId, Hint.HintTypes type);
        void HintSave(Hint hint);
        void HintDelete(string staffId, Hint.HintTypes type);
    }

    // Hints per staff member and type: each is shown its replicated setup count (else Hint.DefaultShowCount) times unless cleared.
    public class HintService
    {
        private readonly IHintRepository repository;

        public HintService(IHintRepository repository)
        {
            this.repository = repository;
        }

        public Hint GetHint(string staffId, Hint.HintTypes type)
        {
            return repository.HintGet(staffId, type) ?? new Hint { StaffId = staffId, Type = type, ShowCountLeft = Hint.DefaultShowCount };
        }

        // Records one showing of the hint.
        public void SaveHint(Hint hint, bool shown)
        {
            if (shown && hint.ShowCountLeft > 0)
            {
                hint.ShowCountLeft--;
            }
            repository.HintSave(hint);
        }

        public void ClearHints(string staffId)
        {
            SetAll(staffId, 0);
        }

        // Each hint starts again from the count it started from: the replicated setup.
        public void ResetHints(string staffId)
        {
            foreach (Hint.HintTypes type in Enum.GetValues(typeof(Hint.HintTypes)))
            {
                repository.HintDelete(staffId, type);
            }
        }

        private void SetAll(string staffId, int showCount)
        {
            foreach (Hint.HintTypes type in Enum.GetValues(typeof(Hint.HintTypes)))
            {
                repository.HintSave(new Hint { StaffId = staffId, Type = type, ShowCountLeft = showCount });
            }
        }
    }
}
