using System;
using System.Collections.Generic;
using System.Data;
using Fennorix.BusinessLayer.Templates;
using Qframework.Common.DataLayer;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.DataLayer.Templates.PackageDataAdapters;

namespace Fennorix.DataLayer.Templates.TemplateVersionDataAdapters
{
    /// <summary>
    /// Reads what the flow run time needs of a template version, as the packages area checks it in:
    /// the version and the steps and connections of its graph (TemplateVersionDataAdapter), the data
    /// items of the version and of the packages above it typed by their data domains
    /// (PackageDataAdapter), and each step's run-time class from template_step_class.
    /// </summary>
    public class TemplateRunTimeDataAdapter
    {
        public Guid TenantId { get; set; }

        public virtual TemplateVersion GetTemplateVersion(Guid templateVersionId, DataAccessContext context)
        {
            var version = new TemplateVersion { Id = templateVersionId };
            var versions = new TemplateVersionDataAdapter { TenantId = TenantId };
            versions.Fill(version, context);
            versions.FillSteps(version, context);

            var packages = new PackageDataAdapter { TenantId = TenantId };
            var domains = new Dictionary<Guid, DataDomain>();
            // Walks the version's package chain and gathers each package's domains and data. A
            // domain id met twice keeps the last one read.
            foreach (Guid packageId in packages.GetPackageParents(templateVersionId, context))
            {
                foreach (DataDomain domain in packages.GetDataDomains(packageId, context))
                    domains[domain.Id] = domain;
                version.Data.AddRange(packages.GetData(packageId, context));
            }
            foreach (TemplateData data in version.Data)
            {
                DataDomain domain;
                domains.TryGetValue(data.DomainId, out domain);
                // With no domain, or no type name, the data is typed as string. Type.GetType with
                // true throws when the name does not resolve, so an unknown type stops the whole
                // read.
                data.DataType = domain == null || string.IsNullOrEmpty(domain.DataTypeName) ? typeof(string) : Type.GetType(domain.DataTypeName, true);
                data.Multiple = data.IsArray;
                Qframework.Common.ControlType controlType;
                // A domain type that is not a ControlType name leaves the data's control type as
                // it was.
                if (domain != null && Enum.TryParse(domain.DomainType, out controlType))
                    data.ControlType = controlType;
            }

            var classes = new Dictionary<Guid, string>();
            // Only classes with a run-time type are read; a step of any other class keeps its
            // StepClass unset.
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT id, runtime_type_name FROM template_step_class WHERE (tenant_id IS NULL OR tenant_id = @tenant) AND runtime_type_name IS NOT NULL", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId)))
            {
                while (reader.Read())
                    classes[reader.GetGuid(0)] = reader.GetString(1);
            }
            foreach (TemplateStep step in version.Steps)
            {
                string stepClass;
                if (classes.TryGetValue(step.TemplateStepClassId, out stepClass))
                    step.StepClass = stepClass;
                if (step.ParentStepId != Guid.Empty)
                    step.ParentStep = version.FindStep(step.ParentStepId) ?? new TemplateStep { Id = step.ParentStepId };
            }
            return version;
        }
    }
}
