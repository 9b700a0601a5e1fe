using System;
using System.Linq;
using System.Threading.Tasks;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BusinessLayer.Messages.Templates;

namespace Fennorix.BPM.Mvc.Actions
{
    /// <summary>
    /// A version's graph and its start and edit forms, as the flow form panels read them.
    /// </summary>
    public partial class PackageActions
    {
        public async Task<TemplateVersionModel> GetTemplateVersionGraphInfo(Guid templateId, Guid versionId)
        {
            // The template id travels as ContainerId and the version id as PackageId.
            return ToVersionModel(await SessionManager.Connector.PutAsync<TemplateVersionRequestResponse>("GetTemplateVersionGraphInfo",
                new SimpleTemplateVersionRequestResponse { ContainerId = templateId, PackageId = versionId }));
        }

        private static TemplateFormConfigModel ToFormConfigModel(FormConfigurationMessage config)
        {
            // A version with no form configuration gets no form model.
            if (config == null)
                return null;
            var scope = config.Scope;
            return new TemplateFormConfigModel
            {
                CustomForm = config.CustomFormId == Guid.Empty ? null : new TemplateCustomFormModel { Id = config.CustomFormId },
                Scope = scope == null ? null : new TemplateInteractionScopeModel
                {
                    AttachmentScope = scope.AttachmentsConfiguration, DataScope = scope.DataScope, RolesScope = scope.RoleScope,
                    CommentsScope = scope.CommentsScope, OrderedGroups = scope.OrderedGroups
                },
                ValidationMappings = (config.ValidationMappings ?? Enumerable.Empty<string>()).Select(Guid.Parse).ToList()
            };
        }
    }
}
