/*
 * Answers a package's event handlers as a TemplateEventHandlerMessage: each call reads them
 * through the session tenant's event handler adapter in its own data-access context, then writes
 * them into the message's TemplateEventHandler table with PackageItemMessages.Fill, one row per
 * handler.
 */
using System;
using System.Linq;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Packages;
using Fennorix.DataLayer;
using Qframework.BackEnd.BusinessActions;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Templates
{
    /// <summary>
    /// The event handlers a package declares, and those of the packages above it.
    /// </summary>
    public class TemplateEventAction : BaseActionWithSession
    {
        public TemplateEventAction(Guid actionId)
            : base(actionId)
        {
        }

        public TemplateEventHandlerMessage GetTemplateEventHandlers(SimplePackageRequestResponse req)
        {
            var message = new TemplateEventHandlerMessage();
            using (var context = new DataAccessContext())
            {
                // Fill adds the rows to the table it is given and returns that same message, so a
                // package with no handlers yields an empty table.
                return PackageItemMessages.Fill(message, message.TemplateEventHandler, DataAdapterFactory.Instance.GetTemplateEventHandlerDataAdapter(TenantId).GetEvents(new Package(req.PackageId), context));
            }
        }

        /// <summary>
        /// The handlers of the package and of every package above it, the package's own first.
        /// </summary>
        public TemplateEventHandlerMessage GetInheritedTemplateEventHandlers(SimplePackageRequestResponse req)
        {
            var message = new TemplateEventHandlerMessage();
            var events = DataAdapterFactory.Instance.GetTemplateEventHandlerDataAdapter(TenantId);
            using (var context = new DataAccessContext())
            {
                var package = new Package(req.PackageId);
                // Fill's foreach enumerates the concatenation inside the using, so both queries
                // run before the context is disposed.
                return PackageItemMessages.Fill(message, message.TemplateEventHandler, events.GetEvents(package, context).Concat(events.GetParentsEvents(package, context)));
            }
        }
    }
}
