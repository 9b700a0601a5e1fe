// FormUtilities names this namespace of Qframework.Common in a using line; none of its types is used here.
namespace Qframework.Common.DataUtilities
{
}
