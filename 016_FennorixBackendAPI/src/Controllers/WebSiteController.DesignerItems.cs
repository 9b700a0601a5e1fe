using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using System.Web.Http;
using Fennorix.Backend.API.Filters;
using Fennorix.BackEnd.BusinessActions.Templates;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Messages.Templates.Export;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.Common;
using Newtonsoft.Json.Linq;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The process designer's item lists and panels: the bots, event handlers, integrations,
    /// validations and worklets a template (else its package) declares, and an item by its id, as
    /// the designer's item models read them (ContainerId the package that declares the item).
    /// </summary>
    public partial class WebSiteController
    {
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.View)]
        public List<object> GetPackageTemplateBots(Guid packageId, Guid templateId, Guid versionId)
        {
            // The list belongs to the template when one is given, otherwise to the package.
            // ContainerId in every model is that owner.
            var owner = ItemsOwner(packageId, templateId);
            return new BotAction(ActionId).GetBots(new SimplePackageRequestResponse(owner))
                .ConvertAll(bot => (object)new { bot.Id, ContainerId = owner, bot.Name, bot.Description, bot.ExecutableBy });
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.View)]
        public List<object> GetPackageTemplateEventHandlers(Guid packageId, Guid templateId, Guid versionId)
        {
            var owner = ItemsOwner(packageId, templateId);
            // Event handlers arrive as a DataTable and go through Rows with the event-handler
            // model.
            return Rows(new TemplateEventAction(ActionId).GetTemplateEventHandlers(new SimplePackageRequestResponse(owner)).TemplateEventHandler, owner, EventHandlerModel);
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.View)]
        public List<object> GetPackageTemplateIntegrations(Guid packageId, Guid templateId, Guid versionId)
        {
            var owner = ItemsOwner(packageId, templateId);
            return Rows(new TemplateIntegrationAction(ActionId).GetTemplateIntegrations(new SimplePackageRequestResponse(owner)).Integration, owner, ItemModel);
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.View)]
        public List<object> GetPackageTemplateValidations(Guid packageId, Guid templateId, Guid versionId)
        {
            var owner = ItemsOwner(packageId, templateId);
            return new ValidationAction(ActionId).GetValidations(new SimplePackageRequestResponse(owner))
                .ConvertAll(validation => ValidationModel(validation.Id, owner, validation.Name, validation.Description, validation.Configuration));
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.View)]
        public List<object> GetPackageTemplateWorklets(Guid packageId, Guid templateId, Guid versionId)
        {
            var owner = ItemsOwner(packageId, templateId);
            // Worklets are fetched by the owner's id, so a template id stands here for its
            // package.
            return TemplateWorkletAction.GetTemplateWorkletsByPackageId(owner)
                .ConvertAll(worklet => ItemModel(worklet.Id, owner, worklet.Name, worklet.Description, worklet.Configuration));
        }

        /// <summary>
        /// The event handlers and validations a template's panels save, stored as its items (the working copy
        /// holds no items of theirs).
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.Update)]
        public SimplePackageRequestResponse UpdatePackageItems(ImportPackageRequest req)
        {
            return PackageAction.UpdatePackageItems(req);
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public object FindBotById(Guid id)
        {
            var bot = new TemplateItemAction(ActionId).GetBot(id);
            // The lookups by id take ContainerId from the item's own PackageId rather than from a
            // posted package. An unknown id leaves the item null and the property read throws.
            return new { bot.Id, ContainerId = bot.PackageId, bot.Name, bot.Description, bot.ExecutableBy };
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public object FindTemplateCustomFormById(Guid id)
        {
            var form = new TemplateItemAction(ActionId).GetCustomForm(id);
            return new { form.Id, form.ContainerId, form.Name, form.Description, form.CustomFormTypes };
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public object FindTemplateDataDomainById(Guid id)
        {
            var domain = new TemplateItemAction(ActionId).GetDataDomain(id);
            return new
            {
                domain.Id, domain.ContainerId, domain.Name, domain.Description, domain.ControlType, domain.RequiresDataDescription,
                MaxLength = domain.MaxLength ?? 0, MinValue = domain.MinValue ?? 0, MaxValue = domain.MaxValue ?? 0, ConfigurationXml = Xml(domain.Configuration)
            };
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public object FindTemplateEventHandlerById(Guid id)
        {
            var handler = new TemplateItemAction(ActionId).GetTemplateEventHandler(id);
            return EventHandlerModel(handler.Id, handler.PackageId, handler.Name, handler.Description, handler.Configuration);
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public object FindTemplateIntegrationById(Guid id)
        {
            var integration = new TemplateItemAction(ActionId).GetTemplateIntegration(id);
            return ItemModel(integration.Id, integration.PackageId, integration.Name, integration.Description, integration.Configuration);
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public object FindTemplateValidationById(Guid id)
        {
            var validation = new TemplateItemAction(ActionId).GetValidation(id);
            return ValidationModel(validation.Id, validation.PackageId, validation.Name, validation.Description, validation.Configuration);
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public object FindTemplateWorkletById(Guid id)
        {
            var worklet = new TemplateItemAction(ActionId).GetTemplateWorklet(id);
            return ItemModel(worklet.Id, worklet.PackageId, worklet.Name, worklet.Description, worklet.Configuration);
        }

        /// <summary>
        /// The package whose items a list shows: the template's, else the package's.
        /// </summary>
        private static Guid ItemsOwner(Guid packageId, Guid templateId)
        {
            // Guid.Empty as templateId selects the package. For example, template empty with
            // package P gives P, and template T with package P gives T.
            return templateId == Guid.Empty ? packageId : templateId;
        }

        private static List<object> Rows(DataTable items, Guid owner, Func<Guid, Guid, string, string, string, object> model)
        {
            // Id must be a string column. A DBNull Name throws on the cast, while DBNull
            // Description and Configuration become null.
            return items.Rows.Cast<DataRow>().Select(row => model(new Guid((string)row["Id"]), owner, (string)row["Name"], row["Description"] as string, row["Configuration"] as string)).ToList();
        }

        private static object ItemModel(Guid id, Guid containerId, string name, string description, string configuration)
        {
            return new { Id = id, ContainerId = containerId, Name = name, Description = description };
        }

        /// <summary>
        /// An event handler, its configuration (an XML document) as its handler information.
        /// </summary>
        private static object EventHandlerModel(Guid id, Guid containerId, string name, string description, string configuration)
        {
            // the handler's type and order stand on its information's root
            var info = Xml(configuration);
            // A blank or non-XML configuration has no document and so no root.
            var root = info == null ? null : info.DocumentElement;
            int order;
            // An absent or empty HandlerType falls back to the name of default(HandlerType). An
            // Order that is absent or not an integer gives 0, so Order="3" gives 3 and Order="x"
            // gives 0.
            return new { Id = id, ContainerId = containerId, Name = name, Description = description, HandlerInfo = info,
                HandlerType = root == null || root.GetAttribute("HandlerType").Length == 0 ? default(HandlerType).ToString() : root.GetAttribute("HandlerType"),
                Order = root != null && int.TryParse(root.GetAttribute("Order"), out order) ? order : 0 };
        }

        /// <summary>
        /// A validation, its configuration (the JSON of its expression, message, language and code) as its information.
        /// </summary>
        private static object ValidationModel(Guid id, Guid containerId, string name, string description, string configuration)
        {
            JToken info;
            try
            {
                // A blank configuration gives an empty object. Any JSON token is accepted, so an
                // array or a scalar passes through as parsed.
                info = string.IsNullOrWhiteSpace(configuration) ? new JObject() : JToken.Parse(configuration);
            }
            catch (Newtonsoft.Json.JsonReaderException)
            {
                // Malformed JSON becomes an empty object, so a single validation cannot fail the
                // whole list.
                info = new JObject();
            }
            return new { Id = id, ContainerId = containerId, Name = name, Description = description, Info = info };
        }

        private static XmlDocument Xml(string text)
        {
            // Leading whitespace is allowed. Text that does not start with '<' gives null, while
            // text that does start with '<' but is malformed makes LoadXml throw.
            if (string.IsNullOrWhiteSpace(text) || !text.TrimStart().StartsWith("<"))
                return null;
            var document = new XmlDocument();
            document.LoadXml(text);
            return document;
        }
    }
}
