// Empty namespace declarations for the `using` lines of the QControls, Steps and
// ComponentIntegration controllers whose namespaces hold no type those files use.
namespace Fennorix.BPM.Mvc.MsLogicalTree { }
namespace Fennorix.BPM.Mvc.Site.ViewModels.SolutionTree { }
namespace Fennorix.BPM.Mvc.Site.Wizards { }
namespace Fennorix.BusinessLayer.Messages.Base { }
namespace Fennorix.BusinessLayer.Messages.DataModels { }
namespace Fennorix.BusinessLayer.Messages.DataSourceDesign { }
namespace Fennorix.BusinessLayer.Messages.DataSources { }
namespace Fennorix.BusinessLayer.Messages.DomainModels { }
namespace Fennorix.BusinessLayer.Messages.ReportServices { }
namespace Fennorix.BusinessLayer.Messages.Solution { }
namespace Fennorix.BusinessLayer.Messages.SolutionTree { }
namespace Fennorix.BusinessLayer.Messages.TemplateParameters { }
namespace Fennorix.DataSource.Configuration.Models { }
namespace Fennorix.Mvc.MsLogicalTree.SolutionTree.SolutionTreeItem { }
namespace Qframework.Common.Messages.ExecuteAction { }
namespace Qframework.Security.Models { }
