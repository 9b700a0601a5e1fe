// Namespaces that using directives of the task, form and guest-task files name but whose types
// none of them uses; the declarations only let those directives resolve.
namespace Fennorix.Common.Exceptions { }
namespace Fennorix.BusinessLayer.Messages.Forms.ListClasses { }
namespace Fennorix.BackEnd.BusinessActions.Messages.Forms { }
namespace Qframework.BackEnd.Messages.Tasks { }
