// Namespaces that first-commit using lines name and whose types those files do not use.
namespace Qframework.Common.Json { }
namespace Qframework.Common.ExpandedConfiguration { }
