// Stand-in for the LS Omni offline print library (LSRetail.Omni.OfflinePrintManager): turns the store's
// receipt template (system setting StoreReceiptTemplate) into text lines when the receipt is printed
// without the back office. Template: <Template><Receipt width="40"><Line>text [TAG]</Line>
// <Line type="Separator"/><Line type="Item"><Column1>[TLD]</Column1><Column2/><Column3>[TLP]</Column3></Line>
// ...</Receipt></Template>; Column3 is right-aligned, an Item line repeats for each sale line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace LSRetail.Omni.OfflinePrintManager
{
    public enum LineType
    {
        Text,
        Item,
        Separator
    }

    public class OfflinePrintColumn
    {
        public string Text { get; set; } = string.Empty;
        public bool InUse { get; set; }
    }

    public class OfflinePrintLine
    {
        public LineType LineType { get; set; }
        public string Text { get; set; } = string.Empty;
        public int Width { get; set; } = 40;
        public OfflinePrintColumn Column1 { get; set; } = new OfflinePrintColumn();
        public OfflinePrintColumn Column2 { get; set; } = new OfflinePrintColumn();
        public OfflinePrintColumn Column3 { get; set; } = new OfflinePrintColumn();
        public string LineText { get; set; }
    }

    public class OfflinePrintXml
    {
        private int width = 40;

        public List<OfflinePrintLine> FormatPrintTemplateXml(string templateXml, string section)
        {
            var lines = new List<OfflinePrintLine>();
            if (string.IsNullOrWhiteSpace(templateXml))
            {
                return lines;
            }

            XElement root = XDocument.Parse(templateXml).Root;
            XElement part = root.Name.LocalName == section ? root : root.Descendants().FirstOrDefault(x => x.Name.LocalName == section);
            if (part == null)
            {
                return lines;
            }
            if (int.TryParse((string)part.Attribute("width"), NumberStyles.None, CultureInfo.InvariantCulture, out int w) && w > 0)
            {
                width = w;
            }

            foreach (XElement element in part.Elements().Where(x => x.Name.LocalName == "Line"))
            {
                Enum.TryParse((string)element.Attribute("type") ?? "Text", true, out LineType type);
                var line = new OfflinePrintLine { LineType = type, Width = width };
                line.Column1 = Column(element, "Column1");
                line.Column2 = Column(element, "Column2");
                line.Column3 = Column(element, "Column3");
                if (!element.HasElements)
                {
                    line.Text = element.Value.Trim();
                }
                lines.Add(line);
            }
            return lines;
        }

        public void ReplaceText(List<OfflinePrintLine> lines, string tag, string value)
        {
            value = value ?? string.Empty;
            foreach (OfflinePrintLine line in lines)
            {
                line.Text = line.Text.Replace(tag, value);
                line.Column1.Text = line.Column1.Text.Replace(tag, value);
                line.Column2.Text = line.Column2.Text.Replace(tag, value);
                line.Column3.Text = line.Column3.Text.Replace(tag, value);
            }
        }

        public string FormatTextColumns(OfflinePrintColumn column1, OfflinePrintColumn column2, OfflinePrintColumn column3)
        {
            string right = column3.Text.Trim();
            string left = (column1.Text.Trim() + " " + column2.Text.Trim()).Trim();
            int room = Math.Max(0, width - right.Length - (right.Length > 0 ? 1 : 0));
            if (left.Length > room)
            {
                left = left.Substring(0, room);
            }
            return left.PadRight(Math.Max(0, width - right.Length)) + right;
        }

        public string FormatTextLine(OfflinePrintLine line)
        {
            if (line.LineType == LineType.Separator)
            {
                return new string('-', line.Width);
            }
            return line.Text;
        }

        private static OfflinePrintColumn Column(XElement line, string name)
        {
            XElement element = line.Elements().FirstOrDefault(x => x.Name.LocalName == name);
            return new OfflinePrintColumn { InUse = element != null, Text = element?.Value.Trim() ?? string.Empty };
        }
    }
}
