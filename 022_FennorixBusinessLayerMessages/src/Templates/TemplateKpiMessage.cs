using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Qframework.BackEnd.Messages;
using Qframework.BusinessLayer.Messages.Lists;
using Fennorix.BusinessLayer.Messages.Interfaces;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// Template Kpi Message
    /// </summary>
    [Serializable]
    public class TemplateKpiMessage : BaseRequestWithSession, IComparable<TemplateKpiMessage>, IPackageRequest
    {
        #region Properties

        /// <summary>
        /// This is the Kpi Name Created
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// This is the Kpi Description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// This is the list of filter conditions to apply in the query
        /// </summary>
        public List<FilterCondition> FilterConditions { get; set; }

        /// <summary>
        /// This is a string representation of the filter conditions in the list
        /// </summary>
        public FilterExpression FilterExpression { get; set; }

        /// <summary>
        /// List of permissions for the current Kpi
        /// </summary>
        public List<PackageItemPermissionMessage> Permissions { get; set; }

        /// <summary>
        /// This is the amount of decimal that this Kpi will show in format [3,4]
        /// </summary>
        public int Decimals { get; set; }

        /// <summary>
        /// This determines the Owner of the Kpi
        /// </summary>
        public Guid KpiOwner { get; set; }

        /// <summary>
        /// This is the type of KPI with which to match
        /// </summary>
        public KpiType KpiType { get; set; }

        /// <summary>
        /// Id of the package
        /// </summary>
        public Guid PackageId { get; set; }

        /// <summary>
        /// Package correlative id
        /// </summary>
        public long PackageCorrelativeId { get; set; }

        /// <summary>
        /// Id Of the Kpi
        /// </summary>
        public Guid KpiId { get; set; }

        /// <summary>
        /// Indicates whether this is a highlighted Kpi
        /// </summary>
        public bool IsHighlightKpi { get; set; }

        /// <summary>
        /// Determines whether the Kpi has been restricted based on the permissions
        /// </summary>
        public bool RestrictPermissions { get; set; }

        /// <summary>
        /// Defines if the graphic type is aggregation and it is not required when
        /// it is a database Kpi
        /// </summary>
        public bool PerformRecursiveQuery { get; set; }

        /// <summary>
        /// This are the parameters conditions to apply in the query
        /// </summary>
        public List<ParameterCondition> ParameterConditions { get; set; }

        /// <summary>
        /// Defines the representation of the graphic type of the KPI, if the type
        /// is graphic
        /// </summary>
        public GraphicKpiType GraphicType { get; set; }

        /// <summary>
        /// This is the formula in the case that the kpi type is DataBase
        /// </summary>
        public FormulaMessage Formula { get; set; }

        /// <summary>
        /// This are the ranges of the KPI in the case that the kpi type is DataBase
        /// </summary>
        public List<RangeMessage> Ranges { get; set; }

        #endregion

        #region IComparable<TemplateKpiMessage> Members

        /// <summary>
        /// Compares the current message to the other in order to sort the list
        /// </summary>
        public int CompareTo(TemplateKpiMessage other)
        {
            // Sorting is by Name using the current culture's string comparison, so order can
            // differ between cultures. A null Name on this instance throws NullReferenceException;
            // a null other.Name sorts before any non-null name. A null other also throws here,
            // because other.Name is read before the call.
            return this.Name.CompareTo(other.Name);
        }

        #endregion
    }

    /// <summary>
    /// Template Kpi Request
    /// </summary>
    [Serializable]
    public class TemplateKpiRequestResponse : BaseRequestWithSession, IPackageRequest
    {
        /// <summary>
        /// Determines whether inherited Kpis are included
        /// </summary>
        [XmlAttribute]
        public bool IncludeInherited { get; set; }

        /// <summary>
        /// Define if you already have the kpi scope in the configuration
        /// </summary>
        [XmlAttribute]
        public Qframework.Common.ViewScope KpiScopeRestrictions { get; set; }

        /// <summary>
        /// Id of the package
        /// </summary>
        [XmlAttribute]
        public Guid PackageId { get; set; }

        /// <summary>
        /// Package correlative id
        /// </summary>
        [XmlAttribute]
        public long PackageCorrelativeId { get; set; }

        /// <summary>
        /// Represents the kpi id to have report options behavior going back
        /// If you are in the report viewer
        /// </summary>
        [XmlAttribute]
        public Guid KpiId { get; set; }

        /// <summary>
        /// At which level you are in the package tree
        /// </summary>
        [XmlAttribute]
        public Guid KpiOwner { get; set; }

        /// <summary>
        /// Define if the kpi is a highlighted kpi
        /// </summary>
        [XmlAttribute]
        public bool HighLightKpi { get; set; }

        /// <summary>
        /// Element that allow us to filter which kpis we want to deliver
        /// </summary>
        [XmlAttribute]
        public Fennorix.Common.KpiType[] KpiTypeRestrictions { get; set; }
    }
}
