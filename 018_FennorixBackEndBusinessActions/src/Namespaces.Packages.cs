// Namespaces that using directives of the packages area's files name but whose types none of them
// uses; the declarations only let those directives resolve.
namespace Fennorix.BusinessLayer.Analytics { }
namespace Fennorix.BusinessLayer.Calendar { }
namespace Fennorix.BusinessLayer.Helpers { }
namespace Fennorix.BusinessLayer.Templates.Items.Sections { }
namespace Qframework.BackEnd.Session { }
namespace Qframework.BusinessLayer.Messages { }
namespace Qframework.BusinessLayer.Organization { }
namespace Fennorix.Steps.Configuration { }
namespace Fennorix.Common.Constants { }
namespace Fennorix.EventHub.Dtos.Interface { }
namespace Fennorix.EventHub.Dtos.Package.Operations.Flows { }
namespace Fennorix.EventHub.Dtos.Package.Operations.Groups { }
namespace Fennorix.EventHub.Dtos.Package.Operations.Tasks { }
namespace Fennorix.EventHub.Storage { }
