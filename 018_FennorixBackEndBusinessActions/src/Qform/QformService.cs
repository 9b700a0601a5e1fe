/*
 * Connects template versions to a remote form designer service. Each call builds a client carrying
 * the tenant and user given at construction, signed as a JWT, and sends check-in, undo-checkout,
 * clone, import or content requests. Check-in marks the elements the service reports missing as
 * optional in the matching step scopes. Clone and import send old-to-new role and data id pairs
 * from a copy manager, then replace each designer form's configuration id with the new id the
 * service returns. Most client calls are blocked on through Task.Run, so those methods return only
 * after the remote call finishes.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common.Security;
using Fennorix.Form.Connection;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Qform
{
    public class QformService
    {
        /// <summary>
        /// Static, so one connection serves every instance; it is created on the first GetJwtClient
        /// call from the QformServerUrl app setting.
        /// </summary>
        private static IQformConnection _connection;
        private readonly Guid _tenantId;
        private readonly Guid _userId;

        public QformService(Guid tenantId, Guid userId)
        {
            _tenantId = tenantId;
            _userId = userId;
        }

        /// <summary>
        /// The connection is shared, but the token is built per call, so each client acts for this
        /// instance's tenant and user.
        /// </summary>
        private IQformJwtClient GetJwtClient()
        {
            if (_connection == null)
                _connection = new QformConnection(ConfigurationManager.AppSettings["QformServerUrl"]);

            var token = new QformToken
            {
                TenantId = _tenantId,
                UserId = _userId
            };

            return _connection.GetJwtClient(token.GetJwt());
        }

        public void UndoCheckOutQformIfNecessary(TemplateVersionTempRequestResponse tempVersion)
        {
            if (tempVersion.CustomForms.CustomForm.FirstOrDefault(x => x.IsFromDesigner) != null)
            {
                 // Wait blocks until the undo finishes; a failure surfaces as an
                 // AggregateException.
                 Task.Run(async () => await GetJwtClient().UndoCheckOut(_tenantId, tempVersion.PackageId)).Wait();
            }
        }

        public bool CheckInQformIfNecessary(TemplateVersionRequestResponse tempVersion, DataAccessContext context)
        {
            if (tempVersion == null)
                return false;

            // Forms whose row state is Deleted are left out, so removed forms are not checked in.
            var forms = tempVersion.CustomForms?.CustomForm?.Where(x => x.IsFromDesigner && x.RowState != DataRowState.Deleted);
            if (forms?.Any() == true)
            {
                // Steps are matched to forms by comparing ids as lower-case strings, because the
                // form id is a string and the step id is not. Each step sends only its Editable
                // data ids as required: a step with data A editable and B read-only sends [A].
                var steps =
                    tempVersion.Steps.Where(x => forms.FirstOrDefault(y => y.CustomFormId.ToLowerInvariant() == x.CustomFormId.ToString().ToLowerInvariant()) != null)
                        .Select(x => new StepRequirementsDto
                        {
                            Id = x.Id,
                            RequiredDataIds = x.Scope.DataScope.Where(y=>y.Scope == ScopeDataTypes.Editable.ToString()).Select(y => y.DataId).ToList()
                        }).ToList();

                // Result blocks until the service replies with a list of missing elements, each
                // given as a step id and an element id.
                var res = Task.Run(async () => await GetJwtClient().CheckIn(_tenantId, tempVersion.PackageId, steps)).Result;

                // One element id may name either data or a role, so both scope lists of the step
                // are searched and any match is set to Optional.
                foreach (var missingElementDto in res)
                {
                    var step = tempVersion.Steps.FirstOrDefault(x => x.Id == missingElementDto.StepId);
                    if (step != null)
                    {
                        var itemDto = step.Scope.DataScope.FirstOrDefault(x => x.DataId == missingElementDto.ElementId);
                        if (itemDto != null)
                        {
                            itemDto.Scope = ScopeMessage.Optional;
                        }

                        var roleDto = step.Scope.RoleScope.FirstOrDefault(x => x.RoleId == missingElementDto.ElementId);
                        if (roleDto != null)
                        {
                            roleDto.Scope = ScopeMessage.Optional;
                        }
                    }
                }

                // True whenever the service reported anything missing, even if no step or scope
                // matched it.
                return res.Any();
            }

            return false;
        }

        public async Task<List<GuidItemMapping>> CloneCustomFormAsync(CloneFennorixFormDto cloneFennorixFormDto)
        {
            return await GetJwtClient().CloneCustomForm(cloneFennorixFormDto);
        }

        public async Task CloneCustomFormIfNecessaryAsync(BusinessLayer.Templates.TemplateVersion newTemplateVersion, BusinessLayer.Templates.TemplateVersion pattern, Qframework.Common.GuidCopyManager guidCopyManager)
        {
            if (newTemplateVersion.HasCustomFormFromDesigner)
            {
                // Only copy-manager pairs for the pattern's roles and data are sent.
                List<GuidItemMapping> itemMapping = GetMapping(pattern, guidCopyManager);

                var mapping = await CloneCustomFormAsync(new CloneFennorixFormDto
                {
                    BaseTemplateVersionId = pattern.Id,
                    NewTemplateVersionId = newTemplateVersion.Id,
                    TenantId = _tenantId,
                    ItemsIdMapping = itemMapping
                });

                // Ids are compared as strings; a form with no returned pair keeps its old id.
                foreach (var form in newTemplateVersion.CustomFormsFromDesigner)
                {
                    var cloned = mapping.FirstOrDefault(x => x.OldId.ToString() == form.FromDesignerConfiguration.Id.ToString());
                    if (cloned != null)
                        form.FromDesignerConfiguration.Id = cloned.NewId;
                }
            }

        }

        public string GetCustomFormContent(Guid formId)
        {
            var jwtClient = GetJwtClient();
            // Blocks the caller until the content arrives.
            return Task.Run(() => jwtClient.GetCustomFormContentAsync(formId)).Result;
        }

        /// <summary>
        /// With no copy manager, the import sends an empty id mapping.
        /// </summary>
        public void ImportCustomFormsIfNecessary(BusinessLayer.Templates.TemplateVersion version, Qframework.Common.GuidCopyManager guidCopyManager = null)
        {
            if (!version.HasCustomFormFromDesigner)
                return;

            List<ImportFennorixFormDto> forms = version.CustomFormsFromDesigner
                .Select(x => new ImportFennorixFormDto
                {
                    Id = x.FromDesignerConfiguration.Id,
                    Name = x.Name,
                    Description = x.Description,
                    Content = x.FromDesignerConfiguration.Content,
                }).ToList();

            var versionDto = new ImportVersionDto
            {
                VersionId = version.Id,
                TenantId = _tenantId,
                ItemsIdMapping = GetMapping(guidCopyManager),
                Forms = forms
            };


            // The returned pairs are applied below in the same way as after a clone.
            var mapping= Task.Run(() => GetJwtClient().ImportCustomForms(versionDto)).Result;

            foreach (var form in version.CustomFormsFromDesigner)
            {
                var cloned = mapping.FirstOrDefault(x => x.OldId.ToString() == form.FromDesignerConfiguration.Id.ToString());
                if (cloned != null)
                    form.FromDesignerConfiguration.Id = cloned.NewId;
            }
        }

        private List<GuidItemMapping> GetMapping(BusinessLayer.Templates.TemplateVersion pattern, Qframework.Common.GuidCopyManager guidCopyManager)
        {
            // Example: pattern role R1 and data D1, copy manager holding R1→R2, D1→D2 and S1→S2,
            // gives R1→R2 and D1→D2; S1 is dropped.
            var tempMapping = pattern.Roles.Select(x => x.Id).Concat(pattern.Data.Select(x => x.Id)).ToList();
            return guidCopyManager
                .GetMappings(x => tempMapping.Contains(x.Key))
                .ConvertAll(x => new GuidItemMapping(x.Key, x.Value));
        }

        private List<GuidItemMapping> GetMapping(Qframework.Common.GuidCopyManager guidCopyManager)
        {
            List<GuidItemMapping> mapping = new List<GuidItemMapping>();
            if (guidCopyManager == null)
                return mapping;
          
            // Filters by the kind of copied element, data or role, rather than by the ids of a
            // pattern.
            return guidCopyManager
            .GetMappings(x => x.Value.Element is BusinessLayer.Templates.Items.TemplateData || x.Value.Element is BusinessLayer.Templates.Items.TemplateRole)
            .ConvertAll(x => new GuidItemMapping(x.Key, x.Value));
        }
    }
}
