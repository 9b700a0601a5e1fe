// Lets a first-commit using line resolve whose namespace holds no type those files use.
namespace Fennorix.Web.Mvc.Controllers { }
namespace Fennorix.Common.Constants { }
namespace Fennorix.Common.Enums { }
namespace Fennorix.Web.Mvc.Business.Actions { }
namespace Qframework.WebStandard.Authentication.Attributes { }
namespace Fennorix.BusinessLayer.Messages.Views { }
namespace Fennorix.BusinessLayer.Models.Flows { }
namespace Fennorix.Web.Mvc.Site.Filters { }
namespace Fennorix.Web.Mvc.Client.GraphicalObjects { }
namespace Fennorix.Web.Mvc.Site.MessagesToModel { }
namespace Fennorix.BusinessLayer.SecurityActions { }
namespace Fennorix.Web.Mvc.Models.GraphicalObjects { }
namespace Fennorix.Web.Mvc.Activities { }
namespace Qframework.Web.Mvc.Models.Json { }
namespace Fennorix.Web.Mvc.Site.Extensions { }
namespace Qframework.Web.Mvc.Extensions { }
namespace Qframework.Mvc { }
