using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Templates.Items;

namespace Fennorix.BusinessLayer.Packages
{
    /// <summary>
    /// A node of the solution tree (a folder, a template or a version) inside its container: who
    /// owns, created, changed and checked it out, the items it declares, and the nodes under it.
    /// </summary>
    public abstract class PackageBase
    {
        private List<TemplateData> data = new List<TemplateData>();
        private List<TemplateRole> roles = new List<TemplateRole>();
        private List<DataDomain> dataDomains = new List<DataDomain>();
        private List<CustomForm> customForms = new List<CustomForm>();
        private List<TemplateParameter> parameters = new List<TemplateParameter>();
        private List<PackageBase> children = new List<PackageBase>();

        public Guid Id { get; set; }

        public long CorrelativeId { get; set; }

        public Package Container { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public User Owner { get; set; }

        public User CreatedBy { get; set; }

        public User ModifiedBy { get; set; }

        public User CheckoutBy { get; set; }

        public DateTime? CheckoutDate { get; set; }

        public DateTime TimeCreated { get; set; }

        public DateTime TimeLastModified { get; set; }

        public DateTime? TempLastModified { get; set; }

        public bool IsCheckoutCompatible { get; set; }

        public abstract Fennorix.Common.PackageType PackageType { get; }

        public List<TemplateData> Data { get { return data; } set { data = value; } }

        public List<TemplateRole> Roles { get { return roles; } set { roles = value; } }

        public List<DataDomain> DataDomains { get { return dataDomains; } set { dataDomains = value; } }

        public List<CustomForm> CustomForms { get { return customForms; } set { customForms = value; } }

        public List<TemplateParameter> Parameters { get { return parameters; } set { parameters = value; } }

        /// <summary>
        /// The packages, templates and versions right under this one, as a tree read fills them.
        /// </summary>
        public List<PackageBase> Children { get { return children; } set { children = value; } }

        /// <summary>
        /// Copies the name, description and items of this package into target with the ids copyManager gives them.
        /// </summary>
        protected void CopyItemsTo(PackageBase target, Qframework.Common.GuidCopyManager copyManager)
        {
            target.Name = Name;
            target.Description = Description;
            target.IsCheckoutCompatible = IsCheckoutCompatible;
            target.DataDomains = dataDomains.ConvertAll(d => d.Copy(copyManager));
            target.Data = data.ConvertAll(d => d.Copy(copyManager));
            target.Roles = roles.ConvertAll(r => r.Copy(copyManager));
            target.CustomForms = customForms.ConvertAll(f => f.Copy(copyManager));
            target.Parameters = parameters.ConvertAll(p => p.Copy(copyManager));
        }
    }
}
