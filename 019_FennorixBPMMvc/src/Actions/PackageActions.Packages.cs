using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Fennorix.BPM.Mvc.Models;
using Fennorix.BPM.Mvc.Models.Request;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.Bpmn.Utils;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;
using Fennorix.Export.Messages.Templates;
using Newtonsoft.Json.Linq;
using Qframework.Web.Mvc;

namespace Fennorix.BPM.Mvc.Actions
{
    /// <summary>
    /// The package tree's items: their working copies, check-out and check-in, history, search,
    /// export and import, each a back-end operation of the same name.
    /// </summary>
    public partial class PackageActions
    {
        public async Task<PackageBaseModel> GetPackageTree(Guid packageId, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The tree is read as a JObject first, so Typed can see fields the typed message does
            // not keep.
            var tree = await SessionManager.Connector.GetAsync<JObject>("GetPackageTree", new { packageId });
            return Typed(ToModel(tree.ToObject<PackageRequestResponse>()), tree);
        }

        /// <summary>
        /// The tree's items as the back end's messages tell them apart: a version's carries its
        /// VersionId, a template's its ProductionVersionId.
        /// </summary>
        private static PackageModel Typed(PackageModel model, JToken item)
        {
            // VersionId is checked before ProductionVersionId. An item with neither keeps the type
            // ToModel gave it.
            model.PackageType = item["VersionId"] != null ? PackageType.Version : item["ProductionVersionId"] != null ? PackageType.Template : model.PackageType;
            // This walk relies on ToModel building SubPackages from SubItems in the same order and
            // number. When SubItems is null there are no sub packages, so SubItems is never
            // indexed. The cast holds because ToModel adds only PackageModel items.
            for (var i = 0; i < model.SubPackages.Count; i++)
                Typed((PackageModel)model.SubPackages[i], item["SubItems"][i]);
            return model;
        }

        public async Task<PackageBaseModel> GetPackageBasicInfo(Guid packageId)
        {
            return ToModel(await SessionManager.Connector.GetAsync<PackageRequestResponse>("GetPackageBasicInfo", new { packageId }));
        }

        /// <summary>
        /// A package of the back end and the items under it as the tree shows them; an item that
        /// someone holds checked out is checked out.
        /// </summary>
        private static PackageModel ToModel(PackageRequestResponse response)
        {
            // CheckoutStatus here is only NotCheckedOut or CheckedOut. Callers that know the
            // session user raise it to Locked or CheckedOutByMe.
            var model = new PackageModel
            {
                Id = response.PackageId,
                ContainerId = response.ContainerId,
                ContainerName = response.ContainerName,
                Container = new PackageModel { Id = response.ContainerId, Name = response.ContainerName },
                Name = response.Name,
                Description = response.Description,
                Comment = response.Comment,
                TimeCreated = response.TimeCreated,
                CreatedBy = new SimpleUserModel(response.CreatedBy, response.CreatedByName),
                TimeLastModified = response.TimeLastModified,
                ModifiedBy = new SimpleUserModel(response.ModifiedBy, response.ModifiedByName),
                Owner = response.OwnerName,
                NotifyChanges = response.NotifyChanges,
                CheckoutDate = response.CheckOutDate,
                CheckoutBy = response.CheckOutBy == Guid.Empty ? null : new SimpleUserModel(response.CheckOutBy, response.CheckOutByName),
                CheckoutStatus = response.CheckOutBy == Guid.Empty ? CheckoutStatus.NotCheckedOut : CheckoutStatus.CheckedOut
            };
            // Sub items are converted recursively. Null SubItems gives none.
            model.SubPackages.AddRange((response.SubItems ?? new List<PackageRequestResponse>()).Select(ToModel));
            // A null Name becomes an empty string, and a null or empty Rule becomes All. Any other
            // Rule is read with Enum.Parse, which is case-sensitive and throws on a name the enum
            // does not have.
            model.Roles = (response.TemplateRoles?.TemplateRole ?? Enumerable.Empty<TemplateRoleMessage.TemplateRoleRow>())
                .Select(row => new TemplateRoleModel { Id = new Guid(row.Id), ContainerId = model.Id, Name = row.IsNull("Name") ? string.Empty : row.Name, IsMultiUser = row.IsMultiUser, IsSystem = row.IsSystem,
                    RestrictsMemberSelection = row.RestrictsMemberSelection, Rule = row.IsNull("Rule") || row.Rule.Length == 0 ? Qframework.Common.TemplateRoleRule.All : (Qframework.Common.TemplateRoleRule)Enum.Parse(typeof(Qframework.Common.TemplateRoleRule), row.Rule),
                    Description = row.IsNull("Description") ? null : row.Description, Label = row.IsNull("Label") ? null : row.Label, TabOrder = row.TabOrder, ToolTip = row.IsNull("ToolTip") ? null : row.ToolTip }).ToList();
            // A DomainType or DataSourceType that will not parse becomes the enum's default. A
            // DataType that is null or that Type.GetType cannot resolve becomes string.
            model.DataDomains = (response.DataDomains?.DataDomain ?? Enumerable.Empty<DataDomainMessage.DataDomainRow>())
                .Select(row => new DataDomainModel { Id = new Guid(row.Id), ContainerId = model.Id, Name = row.Name, Description = row.IsNull("Description") ? null : row.Description, MaxLength = row.MaxLength, MinValue = row.MinValue, MaxValue = row.MaxValue,
                    ControlType = Enum.TryParse(row.IsNull("DomainType") ? null : row.DomainType, out Qframework.Common.ControlType control) ? control : default(Qframework.Common.ControlType), DataType = (row.IsNull("DataType") ? null : Type.GetType(row.DataType)) ?? typeof(string),
                    DataSourceType = Enum.TryParse(row.IsNull("DataSourceType") ? null : row.DataSourceType, out Qframework.Common.DataSourceType source) ? source : default(Qframework.Common.DataSourceType), RequiresDataDescription = row.RequiresDataDescription }).ToList();
            // A data item's domain is named as the domain of the working copy it stands for.
            model.Data = (response.TemplateData?.TemplateData ?? Enumerable.Empty<TemplateDataMessage.TemplateDataRow>())
                .Select(row =>
                {
                    Guid domainId = DomainIdOf(row);
                    // DefaultValue and DefaultValueForNewInstance both take the row's
                    // DefaultValue. A null IsArray counts as false, and a null TabOrder counts as
                    // 0.
                    return new TemplateDataModel { Id = new Guid(row.Id), ContainerId = model.Id, Name = row.IsNull("Name") ? string.Empty : row.Name, Description = row.IsNull("Description") ? null : row.Description,
                    IsArray = !row.IsNull("IsArray") && row.IsArray, DefaultValue = row.IsNull("DefaultValue") ? null : row.DefaultValue, DefaultValueForNewInstance = row.IsNull("DefaultValue") ? null : row.DefaultValue,
                    DataDomainId = domainId, DataDomainName = model.DataDomains.FirstOrDefault(d => d.Id == domainId)?.Name ?? (row.IsNull("DomainName") ? null : row.DomainName),
                    GroupName = row.IsNull("GroupName") ? null : row.GroupName, LineBlock = row.IsNull("LineBlock") ? null : row.LineBlock, Label = row.IsNull("Label") ? null : row.Label,
                    TabOrder = row.IsNull("TabOrder") ? (short)0 : row.TabOrder, ToolTip = row.IsNull("ToolTip") ? null : row.ToolTip };
                }).ToList();
            model.CustomForms = (response.CustomForms?.CustomForm ?? Enumerable.Empty<CustomFormMessage.CustomFormRow>())
                .Select(row => new TemplateCustomFormModel { Id = new Guid(row.Id), ContainerId = model.Id, Name = row.Name }).ToList();
            model.TemplateParameters = (response.TemplateParameters ?? new List<TemplateParameterMessage>())
                .Select(parameter => new TemplateParameterModel { Id = parameter.Id, ContainerId = model.Id, Name = parameter.Name, ParameterType = parameter.ParameterType }).ToList();
            return model;
        }

        private static Guid DomainIdOf(TemplateDataMessage.TemplateDataRow row)
        {
            // A null or empty DomainId means no domain. Any other value must parse as a Guid.
            return row.IsNull("DomainId") || row.DomainId.Length == 0 ? Guid.Empty : new Guid(row.DomainId);
        }

        public async Task<PackageModel> GetPackageTemp(Guid packageId, CancellationToken cancellationToken = default(CancellationToken))
        {
            return ToModel(await SessionManager.Connector.GetAsync<PackageRequestResponse>("GetPackageTemp", new { packageId }));
        }

        /// <summary>
        /// The template's working copy: its name, check-out, data items and roles.
        /// </summary>
        public async Task<TemplateModel> GetTemplateTemp(Guid templateId, CancellationToken cancellationToken = default(CancellationToken))
        {
            var response = await SessionManager.Connector.GetAsync<TemplateRequestResponse>("GetTemplateTemp", new { templateId });
            var package = ToModel(response);
            // A working copy is checked out to the holder of its check-out; to anyone else it is locked.
            if (package.CheckoutBy != null && package.CheckoutBy.Id != SessionManager.SessionUserId) package.CheckoutStatus = CheckoutStatus.Locked;
            return new TemplateModel
            {
                Id = package.Id, ContainerId = package.ContainerId, Name = package.Name, Description = package.Description,
                CheckoutBy = package.CheckoutBy, CheckoutStatus = package.CheckoutStatus, ProductionVersionId = response.ProductionVersionId, StageCalendarId = response.StageCalendarId,
                Data = package.Data, Roles = package.Roles, DataDomains = package.DataDomains, Stages = ToStageModels(response, package.Id)
            };
        }

        public async Task<TemplateVersionModel> GetTemplateVersionTemp(Guid templateId, Guid versionId, CancellationToken cancellationToken = default(CancellationToken))
        {
            var version = ToVersionModel(await SessionManager.Connector.GetAsync<TemplateVersionRequestResponse>("GetTemplateVersionTemp", new { templateId, versionId }));
            // The back end answers CheckedOut to every user; the holder's own check-out is told here.
            if (version.CheckoutBy != null && version.CheckoutBy.Id == SessionManager.SessionUserId)
                version.CheckoutStatus = CheckoutStatus.CheckedOutByMe;
            return version;
        }

        public async Task<PackageBaseModel> GetPackageTempModel(SimplePackageRequest item, CancellationToken cancellationToken = default(CancellationToken))
        {
            var response = await SessionManager.Connector.GetAsync<PackageRequestResponse>("GetPackageTempModel", new { packageId = item.Id });
            var model = ToModel(response);
            // The same rule as GetTemplateTemp: a check-out held by another user shows as Locked.
            if (model.CheckoutBy != null && model.CheckoutBy.Id != SessionManager.SessionUserId) model.CheckoutStatus = CheckoutStatus.Locked;
            model.Bots = response.Bots.ConvertAll(bot => new BotModel { Id = bot.Id, ContainerId = model.Id, Name = bot.Name, Description = bot.Description, ExecutableBy = bot.ExecutableBy });
            // Id must be a string holding a Guid, and Name is cast, so it must be a string.
            // Description becomes null when it is not a string.
            model.Integrations = response.Integrations.Integration.Rows.Cast<DataRow>()
                .Select(row => new TemplateIntegrationModel { Id = new Guid((string)row["Id"]), ContainerId = model.Id, Name = (string)row["Name"], Description = row["Description"] as string }).ToList();
            return model;
        }

        public Task<bool> IsPackageCheckedOutByUser(Guid packageId)
        {
            return SessionManager.Connector.GetAsync<bool>("IsPackageCheckedOutByUser", new { packageId });
        }

        public Task UpdatePackageTemp(PackageModel package)
        {
            return SessionManager.Connector.PostAsync("UpdatePackageTemp", package);
        }

        /// <summary>
        /// Stores the template's name, description, data, roles and data domains as its working copy, and its event handlers and
        /// validations, which the working copy's message does not hold, as the template's items.
        /// </summary>
        public async Task UpdateTemplateTemp(TemplateModel template)
        {
            // The working copy is written first, and the handlers and validations only after that
            // call returns.
            await SessionManager.Connector.PostAsync("UpdateTemplateTemp", ToMessage(template));
            // Only EventHandlers and Validations are set on this package message.
            await SessionManager.Connector.PostAsync("UpdatePackageItems", new Fennorix.BusinessLayer.Messages.Templates.Export.ImportPackageRequest { PackageId = template.Id, Package = new PackageMessage
            {
                EventHandlers = template.EventHandlers.ConvertAll(e => new EventHandlerMessage { Id = e.Id, Name = e.Name, Description = e.Description, Configuration = HandlerConfiguration(e) }),
                Validations = template.Validations.ConvertAll(v => new ValidationMessage { Id = v.Id, Name = v.Name, Description = v.Description, Configuration = Newtonsoft.Json.JsonConvert.SerializeObject(v.Info) })
            } });
        }

        /// <summary>
        /// The handler's information with its type and order on its root; a handler the panel gave none is a script handler
        /// of no code, as the panel reads it.
        /// </summary>
        private static string HandlerConfiguration(TemplateEventHandlerModel handler)
        {
            // A null HandlerInfo starts as a new document. A document with no root gets
            // <HandlerInfo UseIntegration="false"><Code/></HandlerInfo>.
            var info = handler.HandlerInfo ?? new XmlDocument();
            if (info.DocumentElement == null)
            {
                info.AppendChild(info.CreateElement("HandlerInfo")).AppendChild(info.CreateElement("Code"));
                info.DocumentElement.SetAttribute("UseIntegration", "false");
            }
            // HandlerType and Order are written on every call and replace any value already there.
            // When the handler has a document, that same document is changed.
            info.DocumentElement.SetAttribute("HandlerType", handler.HandlerType.ToString());
            // The invariant culture keeps the number's text independent of the server's culture.
            info.DocumentElement.SetAttribute("Order", handler.Order.ToString(System.Globalization.CultureInfo.InvariantCulture));
            return info.OuterXml;
        }

        /// <summary>
        /// The template's name, description, data, roles and data domains as the back end's message.
        /// </summary>
        private static TemplateRequestResponse ToMessage(TemplateModel template)
        {
            var data = new TemplateDataMessage();
            foreach (var item in template.Data)
                data.TemplateData.Rows.Add(item.Id.ToString(), item.IsArray, item.Name, item.Description, item.DefaultValueForNewInstance,
                    item.DataDomainId == Guid.Empty ? null : item.DataDomainId.ToString(), item.GroupName, item.LineBlock, item.Label, item.TabOrder, item.ToolTip, null, item.DataDomainName);
            var roles = new TemplateRoleMessage();
            foreach (var item in template.Roles)
                roles.TemplateRole.Rows.Add(item.Id.ToString(), item.IsSystem, item.IsMultiUser, item.RestrictsMemberSelection, item.Rule.ToString(), item.Name, item.Description, item.Label, item.TabOrder, item.ToolTip);
            var domains = new DataDomainMessage();
            foreach (var item in template.DataDomains)
                domains.DataDomain.AddDataDomainRow(item.Id.ToString(), item.DataType.FullName, item.ControlType.ToString(), item.MinValue, item.MaxValue, item.DataSourceType.ToString(), item.MaxLength, item.RequiresDataDescription,
                    item.ConfigurationXml?.OuterXml ?? string.Empty, item.DataSourceConfiguration != null ? Qframework.Common.SerializationUtility.ObjectToXmlString(item.DataSourceConfiguration) : string.Empty, item.Name, item.Description ?? string.Empty);
            return new TemplateRequestResponse { PackageId = template.Id, Name = template.Name, Description = template.Description, TemplateData = data, TemplateRoles = roles, DataDomains = domains,
                Stages = template.Stages.Select(ToStageMessage).ToList() };
        }

        public Task UpdateTemplateVersionTemp(TemplateVersionModel version)
        {
            return SessionManager.Connector.PostAsync("UpdateTemplateVersionTemp", version);
        }

        public async Task<PackageModel> CreateNewPackage(Guid containerId, string name, string description)
        {
            return ToModel(await SessionManager.Connector.PostAsync<PackageRequestResponse>("CreateNewPackage", new { containerId, name, description }));
        }

        public async Task<TemplateModel> CreateNewTemplate(Guid containerId, string name, string description, Guid templatePatternId, bool isBpmn, bool createParentPackage)
        {
            var template = await SessionManager.Connector.PostAsync<PackageRequestResponse>("CreateNewTemplate", new { containerId, name, description, templatePatternId, isBpmn, createParentPackage });
            // Only the ids, name, description and type are filled in. Data, roles and check-out
            // are not read here.
            return new TemplateModel { Id = template.PackageId, ContainerId = template.ContainerId, Name = template.Name, Description = template.Description, PackageType = PackageType.Template };
        }

        public async Task<TemplateModel> CreateAIGeneratedTemplate(TemplateModel template, bool createParentPackage, Guid containerId, CancellationToken cancellationToken = default(CancellationToken))
        {
            var message = ToMessage(template);
            // The chained assignment sets both IsBpmn and IsAIGenerated to true.
            message.IsBpmn = message.IsAIGenerated = true;
            var created = ToModel(await SessionManager.Connector.PostAsync<PackageRequestResponse>("CreateAIGeneratedTemplate", new NewAIGeneratedTemplateRequest { ContainerId = containerId, Name = template.Name, Description = template.Description, CreateParentPackage = createParentPackage, TemplateModel = message }));
            // The check-out comes from the created package as ToModel reads it: CheckedOut or
            // NotCheckedOut.
            return new TemplateModel { Id = created.Id, ContainerId = created.ContainerId, Name = created.Name, Description = created.Description, PackageType = PackageType.Template, CheckoutBy = created.CheckoutBy, CheckoutStatus = created.CheckoutStatus };
        }

        public async Task<TemplateVersionModel> CreateNewTemplateVersion(Guid containerId, string name, string description, Guid templatePatternId, Guid templateVersionPatternId, bool isBpmn)
        {
            return ToVersionModel(await SessionManager.Connector.PostAsync<TemplateVersionRequestResponse>("CreateNewTemplateVersion", new { containerId, name, description, templatePatternId, templateVersionPatternId, isBpmn }));
        }

        private static TemplateVersionModel ToVersionModel(TemplateVersionRequestResponse response)
        {
            var package = ToModel(response);
            // Null Steps give an empty list. Each step is tied to the template id from the
            // response and to this version's id.
            return new TemplateVersionModel { Id = package.Id, ContainerId = package.ContainerId, Name = package.Name, Description = package.Description, PackageType = PackageType.Version, CheckoutBy = package.CheckoutBy, CheckoutStatus = package.CheckoutStatus, IsBpmn = response.IsBpmn, IsDraft = response.IsDraft,
                TemplateId = response.TemplateId, FlowFormConfig = ToFormConfigModel(response.FlowFormConfig), FlowEditFormConfig = ToFormConfigModel(response.FlowEditFormConfig),
                Steps = (response.Steps ?? new List<Fennorix.BusinessLayer.Messages.Templates.TemplateStepMessage>()).ConvertAll(s => new TemplateStepModel(response.TemplateId, package.Id, s.Id, s.TemplateStepClassId)
                    { Name = s.Name, Description = s.Description, SendsNotifications = s.SendsNotifications, ConfigurationXml = s.ConfigurationXml }) };
        }

        public async Task<List<SimpleTemplatePatternModel>> GetSimpleTemplatePatternsAsync()
        {
            return (await SessionManager.Connector.GetAsync<List<TemplateRequestResponse>>("GetSimpleTemplatePatterns"))
                .Select(pattern => new SimpleTemplatePatternModel { Id = pattern.PackageId, Name = pattern.Name, Description = pattern.Description, IsBpmn = pattern.IsBpmn }).ToList();
        }

        public Task<SimpleTemplatePatternModel> GetSimpleTemplatePatternById(Guid templatePatternId)
        {
            return SessionManager.Connector.GetAsync<SimpleTemplatePatternModel>("GetSimpleTemplatePatternById", new { templatePatternId });
        }

        public Task<List<TemplateVersionModel>> GetTemplateVersionPatterns()
        {
            return SessionManager.Connector.GetAsync<List<TemplateVersionModel>>("GetTemplateVersionPatterns");
        }

        public Task DeletePackage(PackageBaseModel package)
        {
            // Only the package's id is sent.
            return SessionManager.Connector.PostAsync("DeletePackage", new { packageId = package.Id });
        }

        public async Task<PackageBaseModel> CheckoutPackage(Guid packageId, bool compatibleMode)
        {
            return ToModel(await SessionManager.Connector.PostAsync<PackageRequestResponse>("CheckOutPackage", new { packageId, compatibleMode }));
        }

        public async Task<PackageBaseModel> UndoCheckoutPackage(Guid packageId)
        {
            return ToModel(await SessionManager.Connector.PostAsync<PackageRequestResponse>("UndoCheckOutPackage", new { packageId }));
        }

        public Task<PackageBaseModel> UndoCheckoutTemplate(Guid packageId)
        {
            // The back end's answer is returned as it comes, without the ToModel mapping the
            // package calls use.
            return SessionManager.Connector.PostAsync<PackageBaseModel>("UndoCheckOutTemplate", new { packageId });
        }

        public Task<PackageBaseModel> UndoCheckoutTemplateVersion(Guid packageId, Guid containerId)
        {
            return SessionManager.Connector.PostAsync<PackageBaseModel>("UndoCheckOutTemplateVersion", new { packageId, containerId });
        }

        public Task<TemplateGraphInfoModel> GetFennorixGraphTemplateVersion(TemplateVersionModel version)
        {
            // This is the same operation as GetTemplateVersionGraphInfo, with the ids sent as
            // packageId and containerId.
            return SessionManager.Connector.PutAsync<TemplateGraphInfoModel>("GetTemplateVersionGraphInfo", new { packageId = version.Id, containerId = version.ContainerId });
        }

        /// <summary>
        /// The faults of a BPMN version: each one its BPMN XML cannot be read for.
        /// </summary>
        public List<ValidationResultModel> ValidateBPMNTemplateVersion(TemplateVersionModel version)
        {
            return SessionManager.Connector.Post<List<ValidationResultModel>>("ValidateBPMNTemplateVersion", version);
        }

        /// <summary>
        /// Checks the version in with the working copy the designer has stored (its steps, connections and graph).
        /// </summary>
        public async Task<PackageBaseModel> CheckInTemplateVersion(TemplateVersionModel version, List<TemplateStepModel> steps, List<TemplateConnectionModel> connections, XmlDocument graphicConfiguration)
        {
            // The request carries only the version's id, name, description and comment. What is
            // checked in is what the working copy holds.
            return ToModel(await SessionManager.Connector.PostAsync<PackageRequestResponse>("CheckInTemplateVersion", new { packageId = version.Id, version.Name, version.Description, version.Comment }));
        }

        /// <summary>
        /// A BPMN version is checked in as any version: its graph stands in its working copy.
        /// </summary>
        public Task<PackageBaseModel> CheckInTemplateBPMVersion(TemplateVersionModel version)
        {
            // The null steps, connections and graph leave the check-in to what the working copy
            // holds.
            return CheckInTemplateVersion(version, null, null, null);
        }

        public async Task<PackageBaseModel> CheckInTemplate(TemplateModel template)
        {
            // Only the template's id, name, description and comment are sent.
            return ToModel(await SessionManager.Connector.PostAsync<PackageRequestResponse>("CheckInTemplate", new { packageId = template.Id, template.Name, template.Description, template.Comment }));
        }

        /// <summary>
        /// Checks the package in with the working copy the panels have stored.
        /// </summary>
        public async Task<PackageBaseModel> CheckInPackage(PackageModel package)
        {
            return ToModel(await SessionManager.Connector.PostAsync<PackageRequestResponse>("CheckInPackage", new { packageId = package.Id, package.Name, package.Description, package.Comment }));
        }

        public Task<PackageBaseModel> UpdatePackage(SimplePackageRequest package)
        {
            return SessionManager.Connector.PostAsync<PackageBaseModel>("UpdatePackage", package);
        }

        public Task UpdatePackageOwnerInfo(SimplePackageRequest package)
        {
            return SessionManager.Connector.PostAsync("UpdatePackageOwnerInfo", package);
        }

        public Task<PackageLogModel> GetPackageHistory(Guid packageId)
        {
            return SessionManager.Connector.GetAsync<PackageLogModel>("GetPackageLog", new { packageId });
        }

        public Task<List<SearchPackageItemResponse>> SearchPackageItem(string name, List<TemplateItemType> itemTypes, SearchPackageItemLocation itemLocation, Guid packageId)
        {
            return SessionManager.Connector.PostAsync<List<SearchPackageItemResponse>>("SearchPackageItem", new { name, itemTypes, location = itemLocation, packageId });
        }

        public Task<List<PackageBaseModel>> GetMyRecentTemplateVersions()
        {
            return SessionManager.Connector.GetAsync<List<PackageBaseModel>>("GetMyRecentTemplateVersions");
        }

        public Task<byte[]> ExportPackageFile(Guid packageId, bool isRecursive, bool gZipCompress, bool useBpmn)
        {
            return SessionManager.Connector.GetAsync<byte[]>("ExportPackageFile", new { packageId, isRecursive, gZipCompress, useBpmn });
        }

        /// <summary>
        /// createCopy stays null when the caller gives no choice, and it is sent that way.
        /// </summary>
        public Task<List<string>> ImportPackage(PackageMessage package, Guid packageId, bool fixMissingReferences, bool updateParameters, bool? createCopy)
        {
            return SessionManager.Connector.PostAsync<List<string>>("ImportPackage", new { package, packageId, fixMissingReferences, updateParameters, createCopy });
        }

        /// <summary>
        /// A package export file (XML) as its message.
        /// </summary>
        public PackageMessage ReadFromFile(Stream stream, string fileName)
        {
            // XML that does not match PackageMessage makes Deserialize throw
            // InvalidOperationException.
            return (PackageMessage)new XmlSerializer(typeof(PackageMessage)).Deserialize(stream);
        }

        /// <summary>
        /// A BPMN 2.0 file as the template version message it describes.
        /// </summary>
        public PackageMessage ParseBpmnXmlToTemplateVersion(HttpPostedFileBase file)
        {
            // The whole upload is loaded before parsing. XML that is not well formed throws
            // XmlException.
            return BpmnXmlHelper.BpmnXmlToTemplate(XDocument.Load(file.InputStream));
        }
    }
}
