namespace LSRetail.Omni.Domain.DataModel.Pos.SystemSettings
{
    // System setting ids are the member names.
    public enum ConfigKey
    {
        StoreReceiptTemplate
    }
}
