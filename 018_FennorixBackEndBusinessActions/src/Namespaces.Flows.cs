// Namespaces that using directives of the flows area's files name but whose types none of them
// uses; the declarations only let those directives resolve.
namespace Fennorix.Export.Models.Organization { }
namespace Fennorix.BusinessLayer.Export { }
namespace Fennorix.DataAccessLayer.Export { }
namespace Fennorix.BackEnd.Mappers.Flows { }
namespace Fennorix.BackEnd.Mappers.Export { }
namespace Fennorix.BackEnd.Mappers.Organization { }
namespace Fennorix.BackEnd.Mappers.Organizations { }
namespace Fennorix.BackEnd.Mappers.Cache { }
namespace Fennorix.Bpmn.RunTime.Steps { }
namespace Fennorix.Cache { }
namespace Fennorix.DataLayer.Flows { }
namespace Fennorix.DataLayer.Configuration { }
namespace Fennorix.DataLayer.Organization { }
namespace Fennorix.BackEnd.BusinessActions.Forms { }
namespace Qframework.Cache { }
namespace Qframework.BackEnd.BusinessActions.Integration { }
namespace Qframework.Client.ApiCore { }
