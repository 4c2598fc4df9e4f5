// Stand-ins for the printer drivers of the LS Omni printer library, one per printer the app can choose
// (Bixolon SDK, Bixolon ZQ110, the payment terminal's printer, Zebra Link-OS over Bluetooth and Wi-Fi,
// Epson ePOS over Bluetooth and network). None talks to hardware: they connect to the address the app
// gives and hand every printed line to PrinterOutput.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Infrastructure.Devices.Printer.Base;
using LSPay.Domain.ExternalAccessoryManagement;

namespace Infrastructure.Devices.Printer.Bixolon
{
    public class Printer : BasePrinter
    {
        public Printer() : base(PrinterConnectionTypes.Bluetooth, 48)
        {
        }
    }
}

namespace Infrastructure.Devices.Printer.ZQ110
{
    public class Printer : BasePrinter
    {
        public Printer() : base(PrinterConnectionTypes.Bluetooth, 32)
        {
        }
    }
}

namespace Infrastructure.Devices.Printer.PedPrinter
{
    // Prints on the payment terminal; there is nothing to print on when the terminal can't print.
    public class Printer : BasePrinter
    {
        private readonly IEAManagement eaManagement;

        public Printer(IEAManagement eaManagement) : base(PrinterConnectionTypes.None, 40)
        {
            this.eaManagement = eaManagement;
        }

        public override Task<bool> Connect(string arg)
        {
            return eaManagement is IPrinter ? base.Connect(arg) : Task.FromResult(false);
        }
    }
}

namespace Infrastructure.Devices.Printer.LinkOS.Bluetooth
{
    public class Printer : BasePrinter
    {
        public Printer(int printWidth) : base(PrinterConnectionTypes.Bluetooth, printWidth)
        {
        }

        public override bool UsesPrinterWidth => true;
    }
}

namespace Infrastructure.Devices.Printer.LinkOS.Wifi
{
    public class Printer : BasePrinter
    {
        public Printer(int printWidth) : base(PrinterConnectionTypes.IP, printWidth)
        {
        }

        public override bool UsesPrinterWidth => true;
    }
}

namespace Infrastructure.Devices.Printer.EpsonEpos
{
    public abstract class EpsonPrinter : BasePrinter
    {
        protected EpsonPrinter(PrinterConnectionTypes connectionType, PrinterModels model) :
            base(connectionType, model == Base.PrinterModels.TM_P20 || model == Base.PrinterModels.TM_M10 ? 32 : 48)
        {
        }

        public override List<PrinterModels> PrinterModels =>
            System.Enum.GetValues<PrinterModels>().Where(x => x != Base.PrinterModels.None).ToList();

        public override List<PrinterLanguages> PrinterLanguages =>
            System.Enum.GetValues<PrinterLanguages>().Where(x => x != Base.PrinterLanguages.None).ToList();
    }
}

namespace Infrastructure.Devices.Printer.EpsonEpos.Bluetooth
{
    public class Printer : EpsonPrinter
    {
        public Printer(Android.Content.Context appContext, PrinterModels model, PrinterLanguages lang) :
            base(PrinterConnectionTypes.Bluetooth, model)
        {
        }
    }
}

namespace Infrastructure.Devices.Printer.EpsonEpos.Internet
{
    public class Printer : EpsonPrinter
    {
        public Printer(Android.Content.Context appContext, PrinterModels model, PrinterLanguages lang) :
            base(PrinterConnectionTypes.IP, model)
        {
        }
    }
}
