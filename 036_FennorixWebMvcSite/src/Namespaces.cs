// Lets a first-commit using line resolve whose namespace holds no type those files use.
namespace Fennorix.Web.Mvc.Controllers { }
