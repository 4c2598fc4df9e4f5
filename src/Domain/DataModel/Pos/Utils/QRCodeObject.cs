namespace LSRetail.Omni.Domain.DataModel.Pos.Utils
{
    // A member card QR code (XML).
    public class QRCodeObject
    {
        public string CardId { get; set; }
    }
}
