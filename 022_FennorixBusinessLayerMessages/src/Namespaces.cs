// Namespaces that using directives of this assembly's files name but whose types none of them
// uses; the declarations only let those directives resolve.
namespace Fennorix.BusinessLayer.Messages.Administration { }
namespace Fennorix.BusinessLayer.Messages.Attachments { }
namespace Fennorix.BusinessLayer.Messages.Collections { }
namespace Fennorix.BusinessLayer.Messages.Shared { }
namespace Fennorix.Common.Settings { }
namespace Qframework.Common.Extensions { }
