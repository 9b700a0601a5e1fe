using System.Collections.Generic;
using System;
using Fennorix.Common;
using Qframework.Web.Mvc;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// A package tree item (package, template or template version) as the designer shows it.
    /// </summary>
    public partial class PackageBaseModel
    {
        public Guid Id { get; set; }

        public Guid ContainerId { get; set; }

        /// <summary>
        /// Container, ContainerId and ContainerName are set separately; nothing here keeps them in
        /// step.
        /// </summary>
        public PackageBaseModel Container { get; set; }

        public string ContainerName { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Comment { get; set; }

        public PackageType PackageType { get; set; }

        public DateTime TimeCreated { get; set; }

        public SimpleUserModel CreatedBy { get; set; }

        public DateTime TimeLastModified { get; set; }

        public SimpleUserModel ModifiedBy { get; set; }

        public string Owner { get; set; }

        public bool NotifyChanges { get; set; }

        public CheckoutStatus CheckoutStatus { get; set; }

        /// <summary>
        /// Unlike the other dates here, CheckoutDate is nullable.
        /// </summary>
        public DateTime? CheckoutDate { get; set; }

        public SimpleUserModel CheckoutBy { get; set; }

        /// <summary>
        /// Every item list starts empty, never null unless it is replaced.
        /// </summary>
        public List<TemplateEventHandlerModel> EventHandlers { get; set; } = new List<TemplateEventHandlerModel>();

        public List<TemplateValidationModel> Validations { get; set; } = new List<TemplateValidationModel>();

        public List<TemplateRoleModel> Roles { get; set; } = new List<TemplateRoleModel>();

        public List<TemplateDataModel> Data { get; set; } = new List<TemplateDataModel>();

        public List<DataDomainModel> DataDomains { get; set; } = new List<DataDomainModel>();
    }
}
