// Namespaces that files name in using directives only; no type of them is used.
namespace Zenlelio.WELVIREL.CMMOS.CommandUtility.ServerEvents.ServerEventsJob
{
}

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility.WrappedDelegates
{
}

namespace Zenlelio.WELVIREL.CMMOS.DMEInterface.MeasurementPlans
{
}

namespace Zenlelio.WELVIREL.CMMOS.DMEInterface.CommandParameters
{
}
