namespace LSRetail.Omni.Domain.DataModel.Pos.Hints
{
    // A hint for one staff member, shown while ShowCountLeft > 0.
    public class Hint
    {
        public const int DefaultShowCount = 1;

        public enum HintTypes
        {
            ReplicationInformation,
            Priority_1,
            Priority_2
        }

        public string StaffId { get; set; }
        public HintTypes Type { get; set; }
        public int ShowCountLeft { get; set; }
    }
}
