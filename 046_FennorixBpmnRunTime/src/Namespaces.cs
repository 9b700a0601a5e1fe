// Namespaces that using directives of this assembly's files name but whose types none of them
// uses; the declarations only let those directives resolve.
namespace Fennorix.DataLayer.Utils { }
namespace Fennorix.BusinessLayer.Messages.Exceptions { }
