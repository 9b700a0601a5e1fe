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
