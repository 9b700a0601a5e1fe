// Namespaces that using directives of this assembly name but whose types it does not use; the
// declarations only let those directives resolve.
namespace Fennorix.BusinessLayer.Messages.Common { }
