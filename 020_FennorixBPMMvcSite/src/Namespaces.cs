// Empty namespace declarations: they only let first-commit `using` lines resolve whose namespaces
// hold no type those files use.
namespace Fennorix.BusinessLayer.Messages.AIAssistant { }
namespace Fennorix.BusinessLayer.Messages.Common { }
namespace Fennorix.BPM.Mvc.Site.ViewModels.Translation { }
namespace Qframework.Common.Extensions { }
