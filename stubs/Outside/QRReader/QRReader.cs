// Stand-in for the LS Omni QR code reader library (QRReader): tells what a scanned QR code holds.
// A loyalty contact's card is the XML the app's LoyaltyContactModel reads (an element CardId, e.g.
// <QRCodeObject><CardId>10021</CardId></QRCodeObject>); several item barcodes are either XML elements
// named Barcode or plain codes separated by new lines, ';', ',' or '|' (one plain code is one barcode).
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using QRReader.Enum;
using QRReader.Objects.ParseResult;

namespace QRReader.Enum
{
    public enum QRCodeFunctions
    {
        Unknown,
        MultipleBarcodes,
        LoyaltyContact
    }
}

namespace QRReader.Objects.ParseResult
{
    public class QRCodeParseResult
    {
        public QRCodeFunctions Function { get; set; }
    }

    public class MultipleBarcodesParseResult : QRCodeParseResult
    {
        public List<string> barcodes { get; set; } = new List<string>();
    }

    public class LoyaltyContactParseResult : QRCodeParseResult
    {
        public string CardId { get; set; }
    }
}

namespace QRReader
{
    public static class Reader
    {
        private static readonly char[] separators = { '\r', '\n', ';', ',', '|' };

        public static QRCodeParseResult ParseQRCode(string qrCode)
        {
            string text = qrCode?.Trim() ?? string.Empty;
            if (text.StartsWith("<"))
            {
                return ParseXml(text);
            }

            List<string> codes = text.Split(separators).Select(x => x.Trim()).Where(x => x.Length > 0).ToList();
            if (codes.Count == 0 || codes.Any(x => x.Contains(' ') || x.Contains("://")))
            {
                return new QRCodeParseResult { Function = QRCodeFunctions.Unknown };
            }
            return new MultipleBarcodesParseResult { Function = QRCodeFunctions.MultipleBarcodes, barcodes = codes };
        }

        private static QRCodeParseResult ParseXml(string text)
        {
            XDocument document;
            try
            {
                document = XDocument.Parse(text);
            }
            catch (XmlException)
            {
                return new QRCodeParseResult { Function = QRCodeFunctions.Unknown };
            }

            XElement cardId = document.Descendants().FirstOrDefault(x => x.Name.LocalName == "CardId");
            if (cardId != null && !string.IsNullOrWhiteSpace(cardId.Value))
            {
                return new LoyaltyContactParseResult { Function = QRCodeFunctions.LoyaltyContact, CardId = cardId.Value.Trim() };
            }

            List<string> codes = document.Descendants().Where(x => x.Name.LocalName == "Barcode" && !x.HasElements)
                .Select(x => x.Value.Trim()).Where(x => x.Length > 0).ToList();
            if (codes.Count > 0)
            {
                return new MultipleBarcodesParseResult { Function = QRCodeFunctions.MultipleBarcodes, barcodes = codes };
            }
            return new QRCodeParseResult { Function = QRCodeFunctions.Unknown };
        }
    }
}
