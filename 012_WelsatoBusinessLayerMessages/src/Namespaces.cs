// Namespaces that using directives of this assembly's files name. The types they held are absent from
// the first commit and nothing here uses them; the declarations only let those directives resolve.
namespace Welsato.BusinessLayer.Messages.CompoundAttributes { }
namespace Welsato.BusinessLayer.Messages.Utils { }
namespace Welsato.BusinessLayer.Messages.Interaction { }
namespace Welsato.BusinessLayer.Messages.Formalization { }
namespace Welsato.BusinessLayer.Messages.ProcedureTemplates { }
namespace Welsato.Common.Models { }
namespace Welsato.Common.Models.CompoundAttributes { }
