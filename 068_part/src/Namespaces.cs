// Namespaces the first commit's files import and that hold no type they use.
namespace Qframework.Common.ExtensionMethods
{
}

namespace Fennorix.Common.ExtensionMethods
{
}
