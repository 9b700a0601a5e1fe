// Empty namespace declarations: they only let first-commit `using` lines resolve whose namespaces
// hold no type those files use.
namespace Fennorix.BPM.Mvc.Api.Mobile.ExtensionMethods { }
namespace Fennorix.Common.Integrations.Entities { }
namespace Qframework.Web.Mvc.Entities { }
namespace Qframework.Web.Mvc.Security { }
namespace Qframework.BackEnd.Security { }
