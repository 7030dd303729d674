// Namespaces that files of this project import but take no type from.
namespace Zenlelio.WELVIREL.CMMOS.DMEInterface.MeasurementPlans
{
}

namespace Zenlelio.WELVIREL.CMMOS.DMEInterface.CommandParameters
{
}

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility.ServerEvents.ServerEventsJob
{
}

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility.WrappedDelegates
{
}

namespace Zenlelio.WELVIREL.Core.NumericalConstants
{
}

namespace Zenlelio.WELVIREL.Numerics.Managed
{
}
