/*
 * Creates and updates packages, templates and template versions for the session's tenant and user.
 * CreateNewPackage rejects a blank name and then picks a creator by the request's runtime type.
 * The template and version creators either start from an empty entity or copy a pattern: a stored
 * version, or pattern source from TemplatePatternAction that is deserialized into a PackageMessage
 * and transformed. Each creator then stamps the current user, writes through the tenant's data
 * adapters inside one DataAccessContext, reloads the user references and creates forms per
 * version. UpdatePackage rebuilds an entity of the matching kind, then writes it and reloads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Fennorix.BackEnd.BusinessActions.Validators;
using Fennorix.BusinessLayer.Analytics;
using Fennorix.BusinessLayer.Calendar;
using Fennorix.BusinessLayer.Helpers;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.BusinessLayer.Templates.Items.Sections;
using Fennorix.Common;
using Fennorix.DataLayer;
using Fennorix.DataLayer.Templates.PackageDataAdapters;
using Fennorix.Export;
using Fennorix.Export.Messages.Templates;
using Qframework.BackEnd.BusinessActions;
using Qframework.BackEnd.Session;
using Qframework.BusinessLayer.Messages;
using Qframework.BusinessLayer.Organization;
using Qframework.Common;
using Qframework.Common.Exceptions;
using Qframework.Common.DataLayer;
using Fennorix.BackEnd.BusinessActions.Properties;
using Fennorix.Steps.Configuration;

namespace Fennorix.BackEnd.BusinessActions.Templates
{
    public partial class PackageAction : BaseActionWithSession
    {
        /// <summary>
        /// Validation operation types read from the action's Parameters at construction, then
        /// replaced by Initialize with those read from the pipeline variables stored under the
        /// action guid.
        /// </summary>
        private PackageOperation[] _validations;
        /// <summary>
        /// Computed once in the constructor by GetCurrentValidations(true, true); Initialize does
        /// not recompute it after it replaces _validations.
        /// </summary>
        private List<PackageOperation> _currentValidations;

        public PackageAction(Guid actionId)
            : base(actionId)
        {
            _validations = PackageValidatorHelper.ExtractValidationTypes(Parameters);
            _currentValidations = GetCurrentValidations(true, true);
        }

        #region Initialization

        /// <summary>
        /// Called to do any initialization based on the values sent in the xml
        /// </summary>
        public override void Initialize(Guid actionId)
        {
            base.Initialize(actionId);

            // Looked up by ActionGuid only after base.Initialize has run for this action id.
            var vars = BusinessActionPipelineVariables.GetItem(ActionGuid);
            this._validations = PackageValidatorHelper.ExtractValidationTypes(vars);
        }

        #endregion

        #region Methods

        /// <summary>
        /// A blank or whitespace name throws FunctionalException before any data access. One
        /// GuidCopyManager is shared by the template and version creators; the plain package
        /// creator does not take it.
        /// </summary>
        public PackageRequestResponse CreateNewPackage(NewPackageRequest packageBaseRequest)
        {
            if (string.IsNullOrWhiteSpace(packageBaseRequest.Name))
                throw new FunctionalException(Resources.PackageNameRequired);


            var copyManager = new GuidCopyManager();

            // The type tests run in this order, so a request that matches more than one test goes
            // to the first creator that matches.
            if (packageBaseRequest is NewTemplateVersionRequest)
                return this.CreateNewTemplateVersionPackage((NewTemplateVersionRequest)packageBaseRequest, copyManager);

            if (packageBaseRequest is NewTemplateRequest)
                return this.CreateNewTemplatePackage((NewTemplateRequest)packageBaseRequest, copyManager);

            return this.CreateNewDirectPackage(packageBaseRequest);
        }

        /// <summary>
        /// Creates the new package type
        /// </summary>
        /// <param name="packageBaseRequest">The base request</param>
        /// <returns>The response with what was created</returns>
        private PackageRequestResponse CreateNewDirectPackage(NewPackageRequest packageBaseRequest)
        {
            // The container is a stub Package holding only the request's ContainerId, the
            // request's Id is used as is, and the current user fills all three user roles.
            var package = new Package(new Package(packageBaseRequest.ContainerId), packageBaseRequest.Id, packageBaseRequest.Name, packageBaseRequest.Description)
            {
                Owner = new User(this.UserId),
                CreatedBy = new User(this.UserId),
                ModifiedBy = new User(this.UserId),
            };

            var adapter = DataAdapterFactory.Instance.GetPackageDataAdapter(this.TenantId);
            var userAdapter = DataAdapterFactory.Instance.GetUserDataAdapter(this.TenantId);
            // The write and every reload below share this one context.
            using (var context = new DataAccessContext())
            {
                // Update writes the package, and Fill then reloads the stored state into the same
                // object.
                adapter.Update(package, context);
                adapter.Fill(package, context);

                // Each user reference still set after the fill is loaded through the user adapter
                // in the same context.
                if (package.Owner != null)
                    userAdapter.Fill(package.Owner, context);

                if (package.CreatedBy != null)
                    userAdapter.Fill(package.CreatedBy, context);

                if (package.ModifiedBy != null)
                    userAdapter.Fill(package.ModifiedBy, context);

                if (package.CheckoutBy != null)
                    userAdapter.Fill(package.CheckoutBy, context);
            }

            // The response is built only after the context is disposed, from the object loaded in
            // memory.
            var response = new PackageRequestResponse();
            this.FillSimplePackageRequestResponse(response, package);
            return response;
        }

        /// <summary>
        /// Creates the new template type.  Can be from an existing pattern
        /// </summary>
        /// <param name="templateRequest">The request</param>
        /// <returns>The response with what was created</returns>
        private PackageRequestResponse CreateNewTemplatePackage(NewTemplateRequest templateRequest, GuidCopyManager copyManager)
        {
            Template template = null;
            using (var context = new DataAccessContext())
            {
                // A non-empty pattern id copies that template pattern. Otherwise an empty template
                // is made with the request's Id and IsBpmn flag.
                if (templateRequest.TemplatePatternId != Guid.Empty)
                {
                    var patternAction = new TemplatePatternAction(this.ActionGuid);
                    // The pattern source is fetched with false here, while the version path passes
                    // true with a version pattern id; the XML is deserialized and transformed into
                    // a model before it is built.
                    var nextStageResponse = patternAction.GetTemplatePatternSource(templateRequest.TemplatePatternId, false);
                    var message = SerializationUtility.XmlToObject<PackageMessage>(nextStageResponse);
                    var response = ExportHelper.Transform(message);

                    // The model is built with its own GuidCopyManager. The shared copyManager is
                    // used only for the Copy calls, and the copy returned by the second call is
                    // the one kept.
                    var newTemplate = this.CreateNewTemplateVersionPackage(response, false, new GuidCopyManager()) as Template;
                    newTemplate.Copy(copyManager);

                    template = newTemplate.Copy(copyManager);
                }
                else
                {
                    template = new Template(new Package(templateRequest.ContainerId), templateRequest.Id)
                    {
                        IsBpmn = templateRequest.IsBpmn,
                    };
                }

                // With CreateParentPackage the template goes into a new package that is written in
                // this context first. Otherwise its container is a stub of ContainerId.
                if (templateRequest.CreateParentPackage)
                    this.CreateParentPackage(templateRequest, template, context);
                else
                    template.Container = new Package(templateRequest.ContainerId);

                this.CreateTemplateWithVersionsAndSetContainerToParent(template, templateRequest, context);
            }

            // The response is built after the context closes, from the template as it stands in
            // memory.
            var responseTemplate = this.CreateTemplateRequestResponse(template);
            this.FillSimplePackageRequestResponse(responseTemplate, template);
            return responseTemplate;
        }

        /// <summary>
        /// Callers must set template.Container first; this method never changes it. It overwrites
        /// the name and description with the request's values, makes the current user owner,
        /// creator and modifier, and marks every version as a draft checked out to that user with
        /// IsCheckoutCompatible false.
        /// </summary>
        private void CreateTemplateWithVersionsAndSetContainerToParent(Template template, NewPackageRequest request, DataAccessContext context)
        {
            var adapter = DataAdapterFactory.Instance.GetTemplateDataAdapter(this.TenantId);
            var versionAdapter = DataAdapterFactory.Instance.GetTemplateVersionDataAdapter(this.TenantId);
            var userAdapter = DataAdapterFactory.Instance.GetUserDataAdapter(this.TenantId);

            var packageAdapter = DataAdapterFactory.Instance.GetPackageDataAdapter(this.TenantId);

            template.Name = request.Name;
            template.Description = request.Description;
            template.Owner = new User(this.UserId);
            template.CreatedBy = new User(this.UserId);
            template.ModifiedBy = new User(this.UserId);

            foreach (var usedVersions in template.Versions)
            {
                usedVersions.IsDraft = true;
                usedVersions.Owner = new User(this.UserId);
                usedVersions.CreatedBy = new User(this.UserId);
                usedVersions.ModifiedBy = new User(this.UserId);
                usedVersions.CheckoutBy = new User(this.UserId);
                usedVersions.IsCheckoutCompatible = false;
            }

            // The template is written before its versions, which are written in the loop further
            // down.
            adapter.UpdateAll(template, context);

            // The package adapter reloads the template's package-level fields.
            packageAdapter.Fill(template, context);

            if (template.Owner != null)
                userAdapter.Fill(template.Owner, context);

            if (template.CreatedBy != null)
                userAdapter.Fill(template.CreatedBy, context);

            if (template.ModifiedBy != null)
                userAdapter.Fill(template.ModifiedBy, context);

            if (template.CheckoutBy != null)
                userAdapter.Fill(template.CheckoutBy, context);


            // Each version takes the template's IsAIGenerated flag, is written with UpdateAll and
            // then gets its forms, all in the caller's context.
            foreach (var templateVersion in template.Versions)
            {
                templateVersion.IsAIGenerated = template.IsAIGenerated;
                versionAdapter.UpdateAll(templateVersion, context);
                this.CreateForms(templateVersion, context);
            }
        }

        /// <summary>
        /// Copies template-level settings and adds one sub-item per version, in Versions order. An
        /// empty Versions gives an empty SubItems list.
        /// </summary>
        private TemplateRequestResponse CreateTemplateRequestResponse(Template template)
        {
            var responseTemplate = new TemplateRequestResponse()
            {
                ProductionVersionId = template.ProductionVersionId,
                NotifyErrorFlows = template.NotifyErrorFlows,
                IsBpmn = template.IsBpmn,
                StageCalendarId = template.StageCalendarId,

                SubItems = new System.Collections.Generic.List<PackageRequestResponse>()
            };

            foreach (var version in template.Versions)
            {
                responseTemplate.SubItems.Add(this.CreateVersionRequestResponse(version));
            }

            return responseTemplate;
        }

        /// <summary>
        /// Creates a package with an empty id, the request's name and an empty description, placed
        /// under a stub of ContainerId. The template then sits one level down: ContainerId, then
        /// the new package, then the template. The package is written in the caller's context.
        /// </summary>
        private void CreateParentPackage(NewPackageRequest request, Template template, DataAccessContext context)
        {

            var adapter = DataAdapterFactory.Instance.GetPackageDataAdapter(this.TenantId);

            var packageParent = new Package(new Package(request.ContainerId), Guid.Empty, request.Name, string.Empty)
            {
                Owner = new User(this.UserId),
                CreatedBy = new User(this.UserId),
                ModifiedBy = new User(this.UserId),
            };

            template.Container = packageParent;

            adapter.Update(packageParent, context);
            return;
        }

        private PackageRequestResponse CreateNewTemplateVersionPackage(NewTemplateVersionRequest versionRequest, GuidCopyManager copyManager)
        {
            var versionAdapter = DataAdapterFactory.Instance.GetTemplateVersionDataAdapter(this.TenantId);

            var user = DataAdapterFactory.Instance.GetUserDataAdapter(this.TenantId);

            TemplateVersion version = null;
            using (var context = new DataAccessContext())
            {

                // Both pattern ids must be non-empty to copy a pattern; if either is empty, an
                // empty version is made with the request's Id and IsBpmn flag.
                if (versionRequest.TemplatePatternId != Guid.Empty && versionRequest.TemplateVersionPatternId != Guid.Empty)
                {
                    TemplateVersion toReturn = null;
                    // When ContainerId equals TemplatePatternId, the version is loaded straight
                    // from the store by its two pattern ids. Example: ContainerId and
                    // TemplatePatternId both X with TemplateVersionPatternId Y loads version X/Y.
                    // Any other container goes through the exported pattern source.
                    if (versionRequest.ContainerId == versionRequest.TemplatePatternId)
                    {
                        toReturn = new TemplateVersion(versionRequest.TemplatePatternId, versionRequest.TemplateVersionPatternId);
                        versionAdapter.FillAll(toReturn, context);
                    }
                    else
                    {
                        var patternAction = new TemplatePatternAction(this.ActionGuid);
                        var nextStageResponse = patternAction.GetTemplatePatternSource(versionRequest.TemplateVersionPatternId, true);
                        var message = SerializationUtility.XmlToObject<PackageMessage>(nextStageResponse);
                        var response = ExportHelper.Transform(message);
                        toReturn = this.CreateNewTemplateVersionPackage(response, false, new GuidCopyManager()) as TemplateVersion;
                    }

                    // Before copying, the source is pointed at a stub of the target ContainerId,
                    // so the copy belongs to the requested template.
                    toReturn.Template = new Template(versionRequest.ContainerId);
                    toReturn.Copy(copyManager);

                    version = toReturn.Copy(copyManager);
                }
                else
                {
                    version = new TemplateVersion(versionRequest.ContainerId, versionRequest.Id) { IsBpmn = versionRequest.IsBpmn };
                }

                // These settings apply to both branches: draft state, the request's name and
                // description, the current user in every role, and a checkout held by that user.
                version.IsDraft = true;
                version.Name = versionRequest.Name;
                version.Description = versionRequest.Description;
                version.Owner = new User(this.UserId);
                version.CreatedBy = new User(this.UserId);
                version.ModifiedBy = new User(this.UserId);

                version.CheckoutBy = new User(this.UserId);
                version.IsCheckoutCompatible = false;

                versionAdapter.UpdateAll(version, context);

                // The package adapter reloads package-level fields into the version after the
                // version adapter has written it.
                DataAdapterFactory.Instance.GetPackageDataAdapter(this.TenantId).Fill(version, context);

                if (version.Owner != null)
                    user.Fill(version.Owner, context);

                if (version.CreatedBy != null)
                    user.Fill(version.CreatedBy, context);

                if (version.ModifiedBy != null)
                    user.Fill(version.ModifiedBy, context);

                if (version.CheckoutBy != null)
                    user.Fill(version.CheckoutBy, context);

                // Forms are created only after the version and its users are loaded, in the same
                // context.
                this.CreateForms(version, context);
            }

            return this.CreateVersionRequestResponse(version);
        }

        /// <summary>
        /// Builds the template from request.TemplateModel, marks it AI-generated and saves it the
        /// same way as CreateNewTemplatePackage. It fills the response with
        /// FillPackageRequestResponse rather than the simple variant the other creators use.
        /// </summary>
        public PackageRequestResponse CreateAIGeneratedTemplate(NewAIGeneratedTemplateRequest request)
        {
            Template template = null;
            PackageRequestResponse responseTemplate;
            using (var context = new DataAccessContext())
            {
                var newTemplate = this.CreateNewTemplateVersionPackage(request.TemplateModel, false, new GuidCopyManager()) as Template;
                template = newTemplate;
                template.Name = request.TemplateModel.Name;
                // CreateTemplateWithVersionsAndSetContainerToParent later copies this flag onto
                // every version.
                template.IsAIGenerated = true;
                if (request.CreateParentPackage)
                    this.CreateParentPackage(request, template, context);
                else
                    template.Container = new Package(request.ContainerId);

                this.CreateTemplateWithVersionsAndSetContainerToParent(template, request, context);
            }

            responseTemplate = this.CreateTemplateRequestResponse(template);
            FillPackageRequestResponse(responseTemplate, template);
            return responseTemplate;
        }

        #endregion

        #region Update

        /// <summary>
        /// A blank name throws FunctionalException. The request's runtime type picks the entity:
        /// version requests carry IsDraft and AllowStartAsGuest, template requests carry
        /// ProductionVersionId, and any other request becomes a plain Package. TimeLastModified is
        /// taken from the request and passed to the adapter's Update.
        /// </summary>
        public SimplePackageRequestResponse UpdatePackage(SimplePackageRequestResponse req)
        {
            if ((string.IsNullOrWhiteSpace(req.Name)))
                throw new FunctionalException(Resources.PackageNameRequired);

            PackageBase package;
            var userAdapter = DataAdapterFactory.Instance.GetUserDataAdapter(this.TenantId);
            if (req is SimpleTemplateVersionRequestResponse)
            {
                package = new TemplateVersion(req.ContainerId, req.PackageId, req.Name);
                ((TemplateVersion)package).IsDraft = ((SimpleTemplateVersionRequestResponse)req).IsDraft;
                ((TemplateVersion)package).AllowStartAsGuest = ((SimpleTemplateVersionRequestResponse)req).AllowStartAsGuest;
            }
            else if (req is SimpleTemplateRequestResponse)
            {
                package = new Template(req.PackageId)
                {
                    Container = new Package(req.ContainerId),
                };

                ((Template)package).ProductionVersionId = ((SimpleTemplateRequestResponse)req).ProductionVersionId;
            }
            else
            {
                package = new Package(req.PackageId)
                {
                    Container = new Package(req.ContainerId)
                };
            }

            package.Name = req.Name;
            package.Description = req.Description;
            package.ModifiedBy = new User(this.UserId);
            package.TimeLastModified = req.TimeLastModified;

            // The adapter is chosen by the same runtime type, and in each branch Fill reloads the
            // entity right after Update.
            using (var context = new DataAccessContext())
            {
                if (package is TemplateVersion)
                {
                    var adapter = DataAdapterFactory.Instance.GetTemplateVersionDataAdapter(this.TenantId);
                    adapter.Update((TemplateVersion)package, context);
                    adapter.Fill((TemplateVersion)package, context);
                }
                else if (package is Template)
                {
                    var adapter = DataAdapterFactory.Instance.GetTemplateDataAdapter(this.TenantId);
                    adapter.Update((Template)package, context);
                    adapter.Fill((Template)package, context);
                }
                else
                {
                    var adapter = DataAdapterFactory.Instance.GetPackageDataAdapter(this.TenantId);
                    adapter.Update(package, context);
                    adapter.Fill(package, context);
                }

                // ModifiedBy is always set above, so that reference is always reloaded; the other
                // references are loaded only if the fill left them set.
                if (package.Owner != null)
                    userAdapter.Fill(package.Owner, context);

                if (package.CreatedBy != null)
                    userAdapter.Fill(package.CreatedBy, context);

                if (package.ModifiedBy != null)
                    userAdapter.Fill(package.ModifiedBy, context);

                if (package.CheckoutBy != null)
                    userAdapter.Fill(package.CheckoutBy, context);

            }

            // This overload builds the response from the updated package and returns it.
            return this.FillSimplePackageRequestResponse(package);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Turns a form configuration message into a FormConfiguration; a null message gives null.
        /// An empty CustomFormId leaves CustomForm null. The scope goes through
        /// ConvertCustomEntityList.
        /// </summary>
        private FormConfiguration ConvertToFormConfiguration(FormConfigurationMessage fc)
        {
            if (fc == null)
                return null;

            var formConfiguration = new FormConfiguration();

            CustomForm customForm = null;

            if (fc.CustomFormId != Guid.Empty)
                customForm = new CustomForm(fc.CustomFormId);

            formConfiguration.CustomForm = customForm;
            formConfiguration.Scope = this.ConvertCustomEntityList(fc.Scope);
            // The list is cleared first so it holds only the mappings from the message, one
            // ValidationMapping for each, in message order.
            formConfiguration.ValidationMappings.Clear();

            foreach (var mapping in fc.ValidationMappings)
            {
                formConfiguration.ValidationMappings.Add(new ValidationMapping(mapping));
            }

            return formConfiguration;
        }
        #endregion
    }
}
