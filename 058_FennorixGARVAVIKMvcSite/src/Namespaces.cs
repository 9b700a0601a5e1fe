// Namespaces the site's files import that hold no type those files use; declared here so the
// first commit's using lines resolve.
namespace Fennorix.Shared.BusinessLayer.Models.Filtering { }
namespace Fennorix.Shared.BusinessLayer.Models.Common { }
namespace Qframework.Web.Mvc.Routing { }
namespace Fennorix.GARVAVIK.BusinessLayer.Models { }
namespace Qframework.Web.Mvc.Grid { }
namespace Fennorix.GARVAVIK.Mvc.Models.OrganizationTree { }
namespace Fennorix.GARVAVIK.Models { }
namespace Fennorix.Security { }
namespace Qframework.Mvc.Configuration { }
namespace Qframework.Web.Mvc.Security { }
namespace Qframework.Web.Mvc.Models.CustomProperties.External { }
namespace Qframework.Web.Mvc.Models.CustomProperties.Grid { }
namespace Fennorix.GARVAVIK.Mvc.Site.BusinessLayer.Actions.References { }
namespace Fennorix.GARVAVIK.Mvc.Site.Client.Actions { }
namespace Qframework.Web.Mvc.Models.Menu { }
namespace Fennorix.BusinessLayer.Models.NLP { }
namespace Fennorix.GARVAVIK.Mvc.ViewModels { }
namespace Qframework.Web.Mvc.Generators { }
namespace Qframework.Web.Mvc.Generators.CustomProperties { }
