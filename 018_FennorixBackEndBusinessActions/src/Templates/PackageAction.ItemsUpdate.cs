using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Messages.Templates.Export;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.DataLayer;
using Fennorix.Export.Messages.Templates;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Templates
{
    public partial class PackageAction
    {
        /// <summary>
        /// Stores the bots and worklets of a checked-out package as the process designer's items editor saves them,
        /// and its event handlers and validations as the designer site's panels save them, each under its own id.
        /// </summary>
        public SimplePackageRequestResponse UpdatePackageItems(ImportPackageRequest req)
        {
            var factory = DataAdapterFactory.Instance;
            using (var context = new DataAccessContext())
            {
                // All four kinds of items are written in one transaction, after the check-out
                // check below has passed.
                context.BeginTransaction();
                // Only the user who has the package checked out gets past this line.
                var package = this.LoadCheckedOutPackage(req.PackageId, context);
                // Items keep the ids sent and are written under req.PackageId. A kind whose list
                // is null is skipped. Items not in the request are not removed here.
                foreach (BotMessage b in req.Package.Bots ?? new List<BotMessage>())
                    factory.GetBotDataAdapter(this.TenantId).Update(new Bot { Id = b.Id, PackageId = req.PackageId, Name = b.Name, Description = b.Description, ExecutableBy = b.ExecutableBy }, context);
                foreach (WorkletMessage w in req.Package.Worklets ?? new List<WorkletMessage>())
                    factory.GetTemplateWorkletDataAdapter(this.TenantId).Update(new TemplateWorklet { Id = w.Id, PackageId = req.PackageId, Name = w.Name, Description = w.Description, Configuration = w.Configuration }, context);
                foreach (EventHandlerMessage e in req.Package.EventHandlers ?? new List<EventHandlerMessage>())
                    factory.GetTemplateEventHandlerDataAdapter(this.TenantId).Update(new TemplateEventHandler { Id = e.Id, PackageId = req.PackageId, Name = e.Name, Description = e.Description, Configuration = e.Configuration }, context);
                foreach (ValidationMessage v in req.Package.Validations ?? new List<ValidationMessage>())
                    factory.GetValidationDataAdapter(this.TenantId).Update(new Validation { Id = v.Id, PackageId = req.PackageId, Name = v.Name, Description = v.Description, Configuration = v.Configuration }, context);
                // The response is built from the package loaded before the items were written.
                context.Commit();
                return this.FillSimplePackageRequestResponse(package);
            }
        }
    }
}
