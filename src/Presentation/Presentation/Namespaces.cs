// Namespaces that app files import but take nothing from.
namespace Presentation.Activities.Popups
{
}

namespace Presentation.Activities.StaffCreditCustomer
{
}

namespace Presentation.Extensions
{
}

namespace Presentation.Adapters.Base
{
}

namespace Presentation.Keyboard
{
}

namespace Presentation.Views.Barcode
{
}

namespace Presentation.Views.Camera
{
}

namespace Presentation.Views.Interfaces
{
}
