// Namespaces that first-commit using lines name and whose types those files do not use.
namespace Fennorix.DataLayer.DataAdapters.Engine { }
namespace Fennorix.Common.Managers { }
namespace Fennorix.BusinessLayer.BaseManagers { }
namespace Fennorix.BusinessLayer.ParentBusinessClasses { }
namespace Fennorix.BusinessLayer.Managers.Engine { }
