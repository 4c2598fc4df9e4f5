// Stand-in for the LS Omni printer library (Infrastructure.Devices.Printer.Base): the printer types the
// app can choose and the base of the printer stand-ins. There is no printer here: each printed line
// goes to PrinterOutput, which the device shows as its printer output; so do e-mailed receipts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LSRetail.Omni.Domain.DataModel.Base.Printer;

namespace Infrastructure.Devices.Printer.Base
{
    // Settings list names and PrintModel names for the same printers share a value.
    public enum PrinterTypes
    {
        None = 0,
        Demo = 1,
        Display = 1,
        PrinterManagement = 2,
        ExineaPed = 2,
        Bixolon = 3,
        BixolonSDK = 3,
        LinkOsBluetooth = 4,
        LinkOsNetwork = 5,
        LinkOsWifi = 5,
        IWL100 = 6,
        ZQ110 = 7,
        EpsonEpos = 8,
        EpsonEposInternet = 9
    }

    public enum PrinterConnectionTypes
    {
        None,
        Bluetooth,
        IP,
        Network = IP,
        WiFi
    }

    public enum PrinterModels
    {
        None,
        TM_M10,
        TM_M30,
        TM_P20,
        TM_P60II,
        TM_P80,
        TM_T20,
        TM_T82,
        TM_T88
    }

    public enum PrinterLanguages
    {
        None,
        Ank,
        Japanese,
        Chinese,
        Taiwan,
        Korean,
        Thai,
        Southasia
    }

    public static class PrinterOutput
    {
        private static readonly List<string> lines = new List<string>();

        // Raised for each printed line, on the thread that prints.
        public static event Action<string> LinePrinted;

        // Every line printed in this process, oldest first.
        public static List<string> Lines
        {
            get
            {
                lock (lines)
                {
                    return lines.ToList();
                }
            }
        }

        public static void Clear()
        {
            lock (lines)
            {
                lines.Clear();
            }
        }

        internal static void Print(string line)
        {
            lock (lines)
            {
                lines.Add(line);
            }
            LinePrinted?.Invoke(line);
        }

        // Raised for each line of an e-mailed receipt, the address first, on the thread that sends it.
        public static event Action<string> LineEmailed;

        // An e-mailed receipt: the address, then the receipt's lines as a printer of that width prints them.
        internal static void Email(string address, List<PrintLine> receipt, int width)
        {
            LineEmailed?.Invoke(address);
            foreach (PrintLine line in receipt)
            {
                foreach (string text in BasePrinter.Render(line, width))
                {
                    LineEmailed?.Invoke(text);
                }
            }
        }
    }

    public abstract class BasePrinter
    {
        private bool connected;

        protected BasePrinter(PrinterConnectionTypes connectionType, int printWidth)
        {
            ConnectionType = connectionType;
            PrintWidth = printWidth > 0 ? printWidth : 48;
        }

        public PrinterConnectionTypes ConnectionType { get; }

        public int PrintWidth { get; }

        public virtual bool UsesPrinterWidth => false;

        public virtual List<PrinterModels> PrinterModels => null;

        public virtual List<PrinterLanguages> PrinterLanguages => null;

        public virtual Task<bool> Connect(string arg)
        {
            connected = true;
            return Task.FromResult(true);
        }

        public void Disconnect()
        {
            connected = false;
        }

        public Task<bool> IsConnected()
        {
            return Task.FromResult(connected);
        }

        public Task<bool> PrintReceipt(List<PrintLine> lines)
        {
            if (!connected || lines == null)
            {
                return Task.FromResult(false);
            }

            foreach (PrintLine line in lines)
            {
                foreach (string text in Render(line, PrintWidth))
                {
                    PrinterOutput.Print(text);
                }
            }
            return Task.FromResult(true);
        }

        internal static IEnumerable<string> Render(PrintLine line, int printWidth)
        {
            if (line.LineType == PrintLineType.StarLine)
            {
                return new[] { new string('*', printWidth) };
            }
            if (line.LineType == PrintLineType.NewLine)
            {
                return new[] { string.Empty };
            }
            if (line.LineType == PrintLineType.Image)
            {
                return new[] { "[image]" };
            }
            if (line.LineType == PrintLineType.Barcode)
            {
                return new[] { "[barcode " + line.Text + "]" };
            }

            var result = new List<string>();
            foreach (string part in (line.Text ?? string.Empty).Replace("\r\n", "\n").Split('\n'))
            {
                string text = part.TrimEnd();
                int width = line.FontSize == FontSize.XL ? Math.Max(1, printWidth / 2) : printWidth;
                if (text.Length == 0)
                {
                    result.Add(string.Empty);
                }
                for (int i = 0; i < text.Length; i += width)
                {
                    result.Add(text.Substring(i, Math.Min(width, text.Length - i)));
                }
            }
            return result;
        }
    }
}
