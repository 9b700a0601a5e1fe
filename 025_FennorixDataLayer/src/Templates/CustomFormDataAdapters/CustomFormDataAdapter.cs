using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.Common;
using Fennorix.DataLayer.Templates.PackageDataAdapters;
using Fennorix.DataLayer.Templates.TemplateVersionDataAdapters;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates.CustomFormDataAdapters
{
    /// <summary>
    /// The custom forms packages declare (custom_form), and the forms a version starts its flows
    /// with, shows and edits them with, and a step is responded with: each looked up among the
    /// forms of the version and the packages above it.
    /// </summary>
    public class CustomFormDataAdapter : GenericDataAdapter<CustomForm>, ICustomFormDataAdapter
    {
        /// <summary>
        /// Built anew on every use, so the package adapter always carries this adapter's current
        /// TenantId.
        /// </summary>
        private PackageDataAdapter Packages
        {
            get { return new PackageDataAdapter { TenantId = TenantId }; }
        }

        public bool Exists(CustomForm customForm, DataAccessContext context)
        {
            // A form exists when the tenant has a custom_form row of its id, whatever package
            // holds it.
            return this.PackageOf(customForm.Id, context) != null;
        }

        public CustomForm GetCustomForm(TemplateVersion templateVersion, DataAccessContext context)
        {
            return this.GetVersionForm(templateVersion.Id, FormType.FlowForm, context);
        }

        public CustomForm GetCustomForm(FlowStep step, DataAccessContext context)
        {
            // The step's form is the one its template step names; a step with no match is looked
            // up with Guid.Empty.
            object formId = DataAccessHelper.ExecuteScalar("SELECT s.custom_form_id FROM flow_step f JOIN template_step s ON s.id = f.template_step_id " +
                                                           "WHERE s.tenant_id = @tenant AND f.id = @id", context, P(context, "tenant", TenantId), P(context, "id", step.Id));
            // The version is itself a package, so the search starts there and goes up through the
            // template and the packages above it.
            return this.GetBranchForm(this.VersionOf(step.FlowId, context), formId == null ? Guid.Empty : (Guid)formId, context);
        }

        public CustomForm GetCustomForm(Flow flow, FormType formType, DataAccessContext context)
        {
            return this.GetVersionForm(this.VersionOf(flow.Id, context), formType, context);
        }

        public List<CustomForm> GetCustomForms(PackageBase packageBase, DataAccessContext context)
        {
            return Packages.GetCustomForms(packageBase.Id, context);
        }

        /// <summary>
        /// The forms of the packages above the given one.
        /// </summary>
        public virtual List<CustomForm> GetParentsCustomForms(PackageBase packageBase, DataAccessContext context)
        {
            // GetPackageParents lists the package itself first; Skip(1) leaves only the packages
            // above it, nearest first.
            return Packages.GetPackageParents(packageBase.Id, context).Skip(1).SelectMany(id => Packages.GetCustomForms(id, context)).ToList();
        }

        public List<CustomForm> SearchByName(string name, List<Guid> packagesToSearch, DataAccessContext context)
        {
            var found = Packages.SearchItems("custom_form", name, packagesToSearch, context);
            // Each package found is read once, then only the forms the search hit are kept. The
            // order follows the packages, by name within each, not the search.
            return found.Select(f => f.Item3).Distinct().SelectMany(id => Packages.GetCustomForms(id, context)).Where(c => found.Any(f => f.Item1 == c.Id)).ToList();
        }

        protected override void FillImplementation(CustomForm persistibleObject, DataAccessContext context)
        {
            object packageId = this.PackageOf(persistibleObject.Id, context);
            if (packageId == null)
                throw new Qframework.Common.Exceptions.ObjectNotFoundException("CustomForm " + persistibleObject.Id);
            // Only name, description and designer configuration are copied; the object's other
            // members keep their values.
            var stored = Packages.GetCustomForms((Guid)packageId, context).First(f => f.Id == persistibleObject.Id);
            persistibleObject.Name = stored.Name;
            persistibleObject.Description = stored.Description;
            persistibleObject.FromDesignerConfiguration = stored.FromDesignerConfiguration;
        }

        protected override void DropImplementation(CustomForm persistibleObject, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("DELETE FROM custom_form WHERE tenant_id = @tenant AND id = @id", context, P(context, "tenant", TenantId), P(context, "id", persistibleObject.Id));
        }

        /// <summary>
        /// The forms the query selects from a table of the Oracle schema's columns (CustomFormType holds the types joined with "|").
        /// </summary>
        protected List<CustomForm> GetCustomForms(string sql, DataAccessContext context)
        {
            var forms = new List<CustomForm>();
            using (System.Data.IDataReader reader = DataAccessHelper.ExecuteReaderQuery(sql, context))
            {
                while (reader.Read())
                    forms.Add(new CustomForm(new Guid(Convert.ToString(reader["Id"])))
                    {
                        Name = Convert.ToString(reader["Name"]),
                        Description = Convert.ToString(reader["Description"]),
                        ContainerId = new Guid(Convert.ToString(reader["ContainerId"])),
                        FromDesignerConfiguration = reader["UriConfigurationXml"] is string xml ? Qframework.Common.SerializationUtility.XmlToObject<FromDesignerConfiguration>(xml) : null,
                        CustomFormTypes = Convert.ToString(reader["CustomFormType"]).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries)
                            .Select(t => (CustomFormType)Enum.Parse(typeof(CustomFormType), t)).ToList(),
                    });
            }
            return forms;
        }

        protected static string GetUriConfigurationXml(CustomForm customForm)
        {
            // Null stays null, matching the reader, which leaves a NULL column without
            // configuration.
            return customForm.FromDesignerConfiguration == null ? null : Qframework.Common.SerializationUtility.ObjectToXmlString(customForm.FromDesignerConfiguration);
        }

        private CustomForm GetVersionForm(Guid versionId, FormType formType, DataAccessContext context)
        {
            var version = new TemplateVersion { Id = versionId };
            // Only the configuration of the asked type is filled. FlowEditForm reads the edit
            // configuration; every other type reads the flow-form one.
            new TemplateVersionDataAdapter { TenantId = TenantId }.FillFormConfiguration(version, formType, context);
            var configuration = formType == FormType.FlowEditForm ? version.FlowEditFormConfiguration : version.FlowFormConfiguration;
            // No configuration, or one without a form, searches for Guid.Empty.
            return this.GetBranchForm(versionId, configuration == null || configuration.CustomForm == null ? Guid.Empty : configuration.CustomForm.Id, context);
        }

        /// <summary>
        /// The form of that id among those of the package and the packages above it; null for none.
        /// </summary>
        private CustomForm GetBranchForm(Guid packageId, Guid formId, DataAccessContext context)
        {
            // The nearest package is searched first, so among equal ids the version's own form
            // wins over one higher up.
            return Packages.GetPackageParents(packageId, context).SelectMany(id => Packages.GetCustomForms(id, context)).FirstOrDefault(f => f.Id == formId);
        }

        private Guid VersionOf(Guid flowId, DataAccessContext context)
        {
            object versionId = DataAccessHelper.ExecuteScalar("SELECT template_version_id FROM flow WHERE tenant_id = @tenant AND id = @id", context,
                P(context, "tenant", TenantId), P(context, "id", flowId));
            return versionId == null ? Guid.Empty : (Guid)versionId;
        }

        private object PackageOf(Guid formId, DataAccessContext context)
        {
            // Kept as object so callers can test for null, meaning no row, before casting to Guid.
            return DataAccessHelper.ExecuteScalar("SELECT package_id FROM custom_form WHERE tenant_id = @tenant AND id = @id", context, P(context, "tenant", TenantId), P(context, "id", formId));
        }

        private static System.Data.IDataParameter P(DataAccessContext context, string name, object value)
        {
            return DataAccessHelper.CreateParameter(context, name, value);
        }
    }
}
