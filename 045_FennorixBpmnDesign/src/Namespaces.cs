// Namespaces that using directives of this part's files name but whose types none of them uses; the declarations
// only let those directives resolve.
namespace Fennorix.Bpmn.Design.Common.EditorForms { }
namespace Fennorix.BusinessLayer.Messages.Core { }
namespace Fennorix.Common.Messages { }
namespace Fennorix.Common.Messages.Core { }
namespace Fennorix.Windows.Controls.GraphDesign.Forms.PropertyGridUtilities { }
