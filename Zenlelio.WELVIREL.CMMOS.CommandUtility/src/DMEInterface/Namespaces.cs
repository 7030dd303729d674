// Namespaces that files of this project import but take no type from.
namespace Zenlelio.WELVIREL.CMMOS.DMEInterface.MeasurementPlans
{
}

namespace Zenlelio.WELVIREL.CMMOS.DMEInterface.CommandParameters
{
}
