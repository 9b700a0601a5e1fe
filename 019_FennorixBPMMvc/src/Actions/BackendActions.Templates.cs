using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;

namespace Fennorix.BPM.Mvc.Actions
{
    /// <summary>
    /// The items of a template the designer's lists and panels read: those its working copy holds
    /// (data, roles, data domains, custom forms, parameters) from it; the others by the back end's
    /// operation of their name.
    /// </summary>
    public partial class BackendActions
    {
        /// <summary>
        /// Every template of the package tree, each as its working copy (data and roles).
        /// </summary>
        public async Task<List<TemplateModel>> GetTemplatesAsync()
        {
            var packages = new PackageActions(SessionManager);
            var templates = new List<TemplateModel>();
            // Only template packages of the whole tree are kept. Their working copies are fetched
            // one at a time, in tree order.
            foreach (var template in Flatten(await packages.GetPackageTree(NewPackageRequest.RootPackageId)).Where(p => p.PackageType == PackageType.Template))
                templates.Add(await packages.GetTemplateTemp(template.Id));
            return templates;
        }

        private static IEnumerable<PackageBaseModel> Flatten(PackageBaseModel package)
        {
            // The order is depth-first, each package before the packages under it. An item that is
            // not a PackageModel, or has null SubPackages, ends its branch.
            return new[] { package }.Concat(((package as PackageModel)?.SubPackages ?? new List<PackageBaseModel>()).SelectMany(Flatten));
        }

        /// <summary>
        /// The working copy of the template (else of the package) the ids name.
        /// </summary>
        private Task<PackageRequestResponse> GetWorkingCopy(Guid packageId, Guid templateId)
        {
            // An empty templateId falls back to packageId. With templateId 00000000-… and
            // packageId P, the working copy of P is read.
            return SessionManager.Connector.GetAsync<PackageRequestResponse>("GetPackageTempModel", new { packageId = templateId == Guid.Empty ? packageId : templateId });
        }

        public async Task<List<TemplateRoleModel>> GetPackageTemplateGroupsAsync(Guid packageId, Guid templateId, Guid versionId)
        {
            // The same fallback as GetWorkingCopy: an empty templateId reads the package's own
            // working copy.
            return (await new PackageActions(SessionManager).GetTemplateTemp(templateId == Guid.Empty ? packageId : templateId)).Roles;
        }

        public async Task<List<DataDomainModel>> GetPackageTemplateDataDomainsAsync(Guid packageId, Guid templateId, Guid versionId)
        {
            var copy = await GetWorkingCopy(packageId, templateId);
            // A working copy with no domain table gives an empty list. Each row's Id must parse as
            // a Guid, or FormatException is thrown. ContainerId is the working copy's PackageId,
            // not the id the caller passed.
            return (copy.DataDomains?.DataDomain ?? Enumerable.Empty<DataDomainMessage.DataDomainRow>())
                .Select(row => new DataDomainModel { Id = new Guid(row.Id), ContainerId = copy.PackageId, Name = row.Name }).ToList();
        }

        public async Task<List<TemplateCustomFormModel>> GetPackageTemplateCustomFormsAsync(Guid packageId, Guid templateId, Guid versionId)
        {
            var copy = await GetWorkingCopy(packageId, templateId);
            // The same rules as for data domains: no table gives an empty list, and an Id that is
            // not a Guid throws.
            return (copy.CustomForms?.CustomForm ?? Enumerable.Empty<CustomFormMessage.CustomFormRow>())
                .Select(row => new TemplateCustomFormModel { Id = new Guid(row.Id), ContainerId = copy.PackageId, Name = row.Name }).ToList();
        }

        public async Task<List<TemplateParameterModel>> GetPackageTemplateParametersAsync(Guid packageId, Guid templateId, Guid versionId)
        {
            var copy = await GetWorkingCopy(packageId, templateId);
            // Null parameters give an empty list, and ContainerId is the working copy's own id.
            return (copy.TemplateParameters ?? new List<TemplateParameterMessage>())
                .Select(parameter => new TemplateParameterModel { Id = parameter.Id, ContainerId = copy.PackageId, Name = parameter.Name, ParameterType = parameter.ParameterType }).ToList();
        }

        public Task<List<TemplateIntegrationModel>> GetPackageTemplateIntegrationsAsync(Guid packageId, Guid templateId, Guid versionId)
        {
            // The three ids go to the back end as given, empty ones included.
            return SessionManager.Connector.GetAsync<List<TemplateIntegrationModel>>("GetPackageTemplateIntegrations", new { packageId, templateId, versionId });
        }

        public Task<List<TemplateEventHandlerModel>> GetPackageTemplateEventHandlersAsync(Guid packageId, Guid templateId, Guid versionId)
        {
            return SessionManager.Connector.GetAsync<List<TemplateEventHandlerModel>>("GetPackageTemplateEventHandlers", new { packageId, templateId, versionId });
        }

        public Task<List<TemplateWorkletModel>> GetPackageTemplateWorkletsAsync(Guid packageId, Guid templateId, Guid versionId)
        {
            return SessionManager.Connector.GetAsync<List<TemplateWorkletModel>>("GetPackageTemplateWorklets", new { packageId, templateId, versionId });
        }

        public Task<List<TemplateValidationModel>> GetPackageTemplateValidationsAsync(Guid packageId, Guid templateId, Guid versionId)
        {
            return SessionManager.Connector.GetAsync<List<TemplateValidationModel>>("GetPackageTemplateValidations", new { packageId, templateId, versionId });
        }

        public Task<List<BotModel>> GetPackageTemplateBotsAsync(Guid packageId, Guid templateId, Guid versionId)
        {
            return SessionManager.Connector.GetAsync<List<BotModel>>("GetPackageTemplateBots", new { packageId, templateId, versionId });
        }

        /// <summary>
        /// The stored role with its members.
        /// </summary>
        public async Task<TemplateRoleModel> FindTemplateRoleByIdAsync(Guid id)
        {
            var role = await SessionManager.Connector.GetAsync<RoleMessage>("GetTemplateRoleFull", new { roleId = id });
            // A role with null Members counts zero participants.
            return new TemplateRoleModel { Id = role.RoleId, Name = role.Name, ParticipantAssignmentCount = role.Members?.Count ?? 0 };
        }

        public Task<DataDomainModel> FindTemplateDataDomainByIdAsync(Guid id)
        {
            return SessionManager.Connector.GetAsync<DataDomainModel>("FindTemplateDataDomainById", new { id });
        }

        public Task<TemplateCustomFormModel> FindTemplateCustomFormByIdAsync(Guid id)
        {
            return SessionManager.Connector.GetAsync<TemplateCustomFormModel>("FindTemplateCustomFormById", new { id });
        }

        public Task<TemplateIntegrationModel> FindTemplateIntegrationByIdAsync(Guid id)
        {
            return SessionManager.Connector.GetAsync<TemplateIntegrationModel>("FindTemplateIntegrationById", new { id });
        }

        public Task<TemplateEventHandlerModel> FindTemplateEventHandlerByIdAsync(Guid id)
        {
            return SessionManager.Connector.GetAsync<TemplateEventHandlerModel>("FindTemplateEventHandlerById", new { id });
        }

        public Task<TemplateWorkletModel> FindTemplateWorkletByIdAsync(Guid id)
        {
            return SessionManager.Connector.GetAsync<TemplateWorkletModel>("FindTemplateWorkletById", new { id });
        }

        public Task<TemplateValidationModel> FindTemplateValidationByIdAsync(Guid id)
        {
            return SessionManager.Connector.GetAsync<TemplateValidationModel>("FindTemplateValidationById", new { id });
        }

        public Task<BotModel> FindBotByIdAsync(Guid id)
        {
            return SessionManager.Connector.GetAsync<BotModel>("FindBotById", new { id });
        }
    }
}
