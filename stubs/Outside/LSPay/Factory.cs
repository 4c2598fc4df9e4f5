// Stand-in for the LS Pay plug-in factory (LSPay.Factory.Droid; its parent LSPay.Factory is imported too): picks the external
// accessory for the provider chosen in the app's settings. Here every provider gets the Demo terminal.
using LSPay.Domain.ExternalAccessoryManagement;

namespace LSPay.Factory.Droid
{
    public enum ExternalAccessoryType
    {
        UNDEFINED = 0,
        None = 0,
        Demo = 1,
        Unknown = 2,
        AdyenCloud = 3,
        AdyenLocal = 4,
        NetsSmartPos = 5,
        PayEx = 6,
        Valitor = 7,
        VerifonePoint = 8,
        AltaPay = 51
    }

    public class PluginFactory
    {
        private static readonly PluginFactory instance = new PluginFactory();

        public static PluginFactory GetPluginFactory()
        {
            return instance;
        }

        public IEAManagement GetEAM(ExternalAccessoryType type, string platform)
        {
            if (type == ExternalAccessoryType.UNDEFINED)
            {
                return null;
            }
            return new LSPay.Demo.DemoTerminal();
        }
    }
}
