// Namespaces that first-commit using lines name and whose types those files do not use.
namespace Welsato.BusinessLayer.Messages.Upload { }
namespace Qframework.Common.Utilities { }
