/*
 * Describes one printed receipt line: its kind, text, size and font style. Text starts empty
 * rather than null.
 */
namespace LSRetail.Omni.Domain.DataModel.Base.Printer
{
    public class PrintLine
    {
        public PrintLine()
        {
            Text = string.Empty;
        }

        public PrintLineType LineType { get; set; }
        public string Text { get; set; }
        public FontSize FontSize { get; set; }
        public FontType FontType { get; set; }
    }

    public enum PrintLineType
    {
        Normal,
        StarLine,
        NewLine,
        Image,
        Barcode,
        /// <summary>
        /// Text is an alias of Normal: both have the value 0 and compare equal.
        /// </summary>
        Text = Normal
    }

    public enum FontSize
    {
        Normal,
        XL,
        Small
    }

    public enum FontType
    {
        Normal,
        Bold,
        FontA
    }
}
