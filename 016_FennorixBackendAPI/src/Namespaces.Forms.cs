// Namespaces that FormsController's using directives name but whose types it does not use; the
// declarations only let those directives resolve.
namespace Fennorix.BackEnd.BusinessActions.Messages.Forms { }
namespace Fennorix.BusinessLayer.Messages.Forms.ListClasses { }
