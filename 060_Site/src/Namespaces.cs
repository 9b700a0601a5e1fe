// Namespaces that this assembly's files name in using directives but whose types they do not
// use; the declarations only let those directives resolve.
namespace Fennorix.BusinessLayer.Models.Users { }
