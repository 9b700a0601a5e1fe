using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.DataLayer;
using Fennorix.DataLayer.Templates;
using Fennorix.Export.Messages.Templates;
using Qframework.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Templates
{
    /// <summary>
    /// The event handlers, integrations, validations, bots and worklets of the packages of an
    /// export file, read when a package is exported and stored again when it is imported.
    /// </summary>
    public partial class PackageAction
    {
        /// <summary>
        /// The same package id is used for every adapter. The items of each sub-package are read
        /// through the recursion at the end.
        /// </summary>
        private void ExportItems(PackageMessage message, DataAccessContext context)
        {
            var package = new Package(message.Id);
            var factory = DataAdapterFactory.Instance;
            message.EventHandlers = factory.GetTemplateEventHandlerDataAdapter(this.TenantId).GetEvents(package, context)
                .ConvertAll(e => new EventHandlerMessage { Id = e.Id, Name = e.Name, Description = e.Description, Configuration = e.Configuration });
            // All integrations of the package travel as the rows of a single message's table, not
            // as one message each.
            var integrations = new IntegrationMessage();
            message.Integrations = new List<IntegrationMessage> { PackageItemMessages.Fill(integrations, integrations.Integration, factory.GetTemplateIntegrationDataAdapter(this.TenantId).GetIntegrations(package, true, context)) };
            message.Validations = factory.GetValidationDataAdapter(this.TenantId).GetValidations(package, context)
                .ConvertAll(v => new ValidationMessage { Id = v.Id, Name = v.Name, Description = v.Description, Configuration = v.Configuration });
            message.Bots = factory.GetBotDataAdapter(this.TenantId).GetBots(package, context)
                .ConvertAll(b => new BotMessage { Id = b.Id, Name = b.Name, Description = b.Description, ExecutableBy = b.ExecutableBy });
            message.Worklets = factory.GetTemplateWorkletDataAdapter(this.TenantId).GetWorklets(package, context)
                .ConvertAll(w => new WorkletMessage { Id = w.Id, Name = w.Name, Description = w.Description, Configuration = w.Configuration });
            (message.SubPackages ?? new List<PackageMessage>()).ForEach(child => this.ExportItems(child, context));
        }

        /// <summary>
        /// Stores the items of each package of the file under the package's copy, with new ids.
        /// </summary>
        private void ImportItems(PackageMessage message, GuidCopyManager copyManager, DataAccessContext context)
        {
            // The package id must be looked up in the copy manager that copied the package tree,
            // or the items would land on the exported package's id instead of its copy.
            Guid packageId = copyManager.GetCopiedId(message.Id);
            var factory = DataAdapterFactory.Instance;
            Store(factory.GetTemplateEventHandlerDataAdapter(this.TenantId), (message.EventHandlers ?? new List<EventHandlerMessage>())
                .Select(e => new TemplateEventHandler { Id = e.Id, Name = e.Name, Description = e.Description, Configuration = e.Configuration }), packageId, copyManager, context);
            // Integrations are rebuilt from the table rows. Id must be the text of a Guid and Name
            // must be a string, or the cast throws. A DBNull Description or Configuration becomes
            // null.
            Store(factory.GetTemplateIntegrationDataAdapter(this.TenantId), (message.Integrations ?? new List<IntegrationMessage>()).SelectMany(m => m.Integration.Rows.Cast<DataRow>())
                .Select(r => new TemplateIntegration { Id = new Guid((string)r["Id"]), Name = (string)r["Name"], Description = r["Description"] as string, Configuration = r["Configuration"] as string }), packageId, copyManager, context);
            Store(factory.GetValidationDataAdapter(this.TenantId), (message.Validations ?? new List<ValidationMessage>())
                .Select(v => new Validation { Id = v.Id, Name = v.Name, Description = v.Description, Configuration = v.Configuration }), packageId, copyManager, context);
            Store(factory.GetBotDataAdapter(this.TenantId), (message.Bots ?? new List<BotMessage>())
                .Select(b => new Bot { Id = b.Id, Name = b.Name, Description = b.Description, ExecutableBy = b.ExecutableBy }), packageId, copyManager, context);
            Store(factory.GetTemplateWorkletDataAdapter(this.TenantId), (message.Worklets ?? new List<WorkletMessage>())
                .Select(w => new TemplateWorklet { Id = w.Id, Name = w.Name, Description = w.Description, Configuration = w.Configuration }), packageId, copyManager, context);
            (message.SubPackages ?? new List<PackageMessage>()).ForEach(child => this.ImportItems(child, copyManager, context));
        }

        /// <summary>
        /// Every item gets the copied id and the copied package. A null list in the message was
        /// turned into an empty sequence, so nothing is stored for it.
        /// </summary>
        private static void Store<T>(PackageItemDataAdapter<T> adapter, IEnumerable<T> items, Guid packageId, GuidCopyManager copyManager, DataAccessContext context) where T : PackageItem, new()
        {
            foreach (var item in items)
            {
                item.Id = copyManager.GetCopiedId(item.Id);
                item.PackageId = packageId;
                adapter.Update(item, context);
            }
        }
    }
}
