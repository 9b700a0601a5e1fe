// Empty namespace declarations: they only let the component integrations' first-commit `using` lines resolve
// whose namespaces hold no type those files use.
namespace Fennorix.BPM.Mvc.Interfaces { }
namespace Fennorix.BPM.Mvc.Models.ComponentIntegration.Parameters { }
