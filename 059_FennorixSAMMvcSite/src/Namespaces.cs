// Namespaces the site's files import that hold no type those files use; declared here so the
// first commit's using lines resolve.
namespace Fennorix.EntityModel.Common { }
namespace Fennorix.SAM.Mvc.MappingProfiles { }
namespace Fennorix.SAM.Mvc.ModelFactories { }
namespace Fennorix.SAM.Mvc.ReportContexts { }
namespace Fennorix.SAM.Mvc.SystemCallers { }
namespace Fennorix.SAM.Mvc.ViewModels.Common { }
namespace Fennorix.SAM.Mvc.ViewModels.PasswordChange { }
namespace Fennorix.SAM.Mvc.ViewModels.ReactivateUser { }
namespace Fennorix.SAM.Mvc.ViewModels.TenantSelection { }
namespace Fennorix.SAM.Mvc.ViewModels.UserDelete { }
namespace Fennorix.SAM.Mvc.Site.Views.Controls.ViewModels.ResumeLayout { }
namespace Fennorix.Shared.Mvc.Site.Helpers.Handlers { }
namespace Qframework.BusinessLayer.Security.Resources { }
namespace Fennorix.BusinessLayer.Models.Authentication { }
namespace Fennorix.Mvc.Controllers { }
namespace Fennorix.Mvc.Mvc.UX.Combos { }
namespace Fennorix.Mvc.Mvc.UX.Buttons { }
namespace Fennorix.Mvc.Mvc.Layout.Panels { }
namespace Fennorix.Mvc.Mvc.Layout.Forms { }
namespace Fennorix.SAM.Mvc.Site.ViewModels.Popups.Licenses { }
namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels.Manage { }
namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels.Licenses { }
namespace Fennorix.SAM.Mvc.Site.ViewModels.Layout { }
namespace Qframework.Common.ExGlobalization { }
namespace Qframework.Web.Shared.Resources.Script { }
namespace Qframework.Common.Extensions { }
