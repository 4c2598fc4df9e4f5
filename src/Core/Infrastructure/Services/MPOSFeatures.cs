namespace Infrastructure.Services
{
    /// <summary>
    /// Features of this build of the app.
    /// </summary>
    public static class MPOSFeatures
    {
        // true: after posting, the cashier is asked whether to print the receipt; false: it is always printed.
        public static bool ReceiptPrintingOptional { get; set; } = true;
    }
}
