using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Fennorix.BusinessLayer.Templates.Views
{
    #region Kpi
    /// <summary>
    /// Representerar en kpi i en mall.
    /// </summary>
    public class TemplateKpi
    {
        /// <summary>
        /// Container, Id, Name, Description, Owner, Permissions, KpiType, IsHighlightKpi and
        /// RestrictPermissions carry XmlIgnore, so they are lost when a KPI goes through XML and
        /// must be set by the caller after loading.
        /// </summary>
        private Packages.Package container;
        private Guid id;
        private string name;
        private string description;
        private Guid owner;
        /// <summary>
        /// Lists start as null, not empty. After loading from XML a list stays null when its
        /// element is absent, so readers must handle both null and empty.
        /// </summary>
        private List<Lists.ListFilterCondition> filterConditions;
        private Lists.ListFilterExpression filterExpression;
        private List<Lists.ListParameterCondition> parameterConditions;
        /// <summary>
        /// Formula and Ranges are written as child elements, while Decimals is written as an
        /// attribute of the KPI element.
        /// </summary>
        private TemplateKpiFormula formula;
        private List<TemplateKpiRange> ranges;
        private List<PackageItemPermission> permissions;
        /// <summary>
        /// An int attribute keeps its default of 0 when absent from the XML, so a KPI loaded
        /// without this attribute shows values with no decimals.
        /// </summary>
        private Int32 decimals;
        /// <summary>
        /// KpiType is ignored in XML while GraphicType is written, so a loaded KPI keeps its
        /// graphic type but not its KPI type.
        /// </summary>
        private Fennorix.Common.KpiType kpiType;
        private Fennorix.Common.GraphicKpiType graphicType;
        /// <summary>
        /// Unlike the flags below it, this flag is stored in the XML together with the filter
        /// settings.
        /// </summary>
        private bool performRecursiveQuery;
        private bool isHighlightKpi;
        private bool restrictPermissions;
        /// <summary>
        /// Hämtar eller sätter containern för kpin.
        /// </summary>
        [XmlIgnore()]
        public Packages.Package Container { get { return this.container; } set { this.container = value; } }

        /// <summary>
        /// Hämtar eller sätter kpins unika id.
        /// </summary>
        [XmlIgnore()]
        public Guid Id { get { return this.id; } set { this.id = value; } }

        /// <summary>
        /// Hämtar eller sätter namnet på kpin.
        /// </summary>
        [XmlIgnore()]
        public string Name { get { return this.name; } set { this.name = value; } }

        /// <summary>
        /// Hämtar eller sätter beskrivningen för kpin.
        /// </summary>
        [XmlIgnore()]
        public string Description { get { return this.description; } set { this.description = value; } }

        /// <summary>
        /// Hämtar eller sätter kpins ägare.
        /// </summary>
        [XmlIgnore()]
        public Guid Owner { get { return this.owner; } set { this.owner = value; } }

        /// <summary>
        /// Hämtar eller sätter kpins filtreringsvillkor.
        /// </summary>
        public List<Lists.ListFilterCondition> FilterConditions { get { return this.filterConditions; } set { this.filterConditions = value; } }

        /// <summary>
        /// Hämtar eller sätter kpins filtreringsexpression (anger hur villkoren ska relateras till varandra).
        /// </summary>
        public Lists.ListFilterExpression FilterExpression { get { return this.filterExpression; } set { this.filterExpression = value; } }

        /// <summary>
        /// Hämtar eller sätter variabler som används i filtervillkor.
        /// </summary>
        public List<Lists.ListParameterCondition> ParameterConditions { get { return this.parameterConditions; } set { this.parameterConditions = value; } }

        /// <summary>
        /// Beskriver x-axelns värden.
        /// </summary>
        public TemplateKpiFormula Formula { get { return this.formula; } set { this.formula = value; } }

        /// <summary>
        /// Beskriver y-axelns värden.
        /// </summary>
        public List<TemplateKpiRange> Ranges { get { return this.ranges; } set { this.ranges = value; } }

        /// <summary>
        /// Behörigheter för användaren som för närvarande är autentiserad mot systemet.
        /// </summary>
        [XmlIgnore()]
        public List<PackageItemPermission> Permissions { get { return this.permissions; } set { this.permissions = value; } }

        /// <summary>
        /// Hämtar eller sätter kpins antal decimaler som används när värden visas upp.
        /// </summary>
        [XmlAttribute()]
        public Int32 Decimals { get { return this.decimals; } set { this.decimals = value; } }

        /// <summary>
        /// Hämtar eller sätter kpins typ.
        /// </summary>
        [XmlIgnore()]
        public Fennorix.Common.KpiType KpiType { get { return this.kpiType; } set { this.kpiType = value; } }

        /// <summary>
        /// Hämtar eller sätter grafens typ, vilket anger hur grafen ska visas upp.
        /// </summary>
        public Fennorix.Common.GraphicKpiType GraphicType { get { return this.graphicType; } set { this.graphicType = value; } }

        /// <summary>
        /// Anger om rekursiv behörighet ska tillämpas på kpin.
        /// </summary>
        public bool PerformRecursiveQuery { get { return this.performRecursiveQuery; } set { this.performRecursiveQuery = value; } }

        /// <summary>
        /// Hämtar eller sätter om kpin agerar högdagrad eller inte.
        /// </summary>
        [XmlIgnore()]
        public Boolean IsHighlightKpi { get { return this.isHighlightKpi; } set { this.isHighlightKpi = value; } }

        /// <summary>
        /// Hämtar eller sätter om kpin ska begränsa permissions som den sätter eller inte.
        /// </summary>
        [XmlIgnore()]
        public Boolean RestrictPermissions { get { return this.restrictPermissions; } set { this.restrictPermissions = value; } }
    }

    /// <summary>
    /// Representerar begränsningsvillkoren för kpis.
    /// </summary>
    public class TemplateKpiConstraints 
    {
        /// <summary>
        /// This class has no XML attributes; it only carries the lookup criteria for KPIs and is
        /// not part of the stored template.
        /// </summary>
        private Boolean includeInherited;
        private List<Guid> packageList;
        private Guid kpiOwner;
        private Boolean highlightOnly;
        /// <summary>
        /// The array is null until set, which must be told apart from an empty array of allowed
        /// types.
        /// </summary>
        private Fennorix.Common.KpiType[] kpiTypeRestrictions;
        private Qframework.Common.ViewScope kpiScopeRestriction;

        /// <summary>
        /// Hämta eller sätt om kpins lagras i givna packages och deras underpackage.
        /// </summary>
        public Boolean IncludeInherited { get { return this.includeInherited; } set{ this.includeInherited = value; } }

        /// <summary>
        /// Hämta eller sätt Id för de packages i vilka kpis ska lagras.
        /// </summary>
        public List<Guid> PackageList { get { return this.packageList; } set { this.packageList = value; } }

        /// <summary>
        /// Hämta eller sätt id för de användare som äger de kpis att ska returneras.
        /// </summary>
        public Guid KpiOwner { get { return this.kpiOwner; } set { this.kpiOwner = value; } }

        /// <summary>
        /// Hämta eller sätt om endast de högdagrade kpins ska returneras.
        /// </summary>
        public Boolean HighlightOnly { get { return this.highlightOnly; } set { this.highlightOnly = value; } }

        /// <summary>
        /// Hämta eller sätt de kpi-typer som kpins ska begränsas till.
        /// </summary>
        public Fennorix.Common.KpiType[] KpiTypeRestrictions { get { return this.kpiTypeRestrictions; } set { this.kpiTypeRestrictions = value; } }

        /// <summary>
        /// Hämta eller sätt omfattningen som kpis ska begränsas till.
        /// </summary>
        public Qframework.Common.ViewScope KpiScopeRestriction { get { return this.kpiScopeRestriction ; } set { this.kpiScopeRestriction = value; } }
    }

    /// <summary>
    /// Representerar en kpis formula.
    /// </summary>
    public class TemplateKpiFormula 
    {
        private String name;
        private String value;
        /// <summary>
        /// DataType itself is never written to XML; it travels only as DataTypeName, which stores
        /// Type.FullName and turns it back through Type.GetType when read, so a null DataType
        /// writes no attribute and stays null on load.
        /// </summary>
        private Type dataType;
        private Fennorix.Common.KpiOperation operation;
        /// <summary>
        /// Each sub-formula is itself a TemplateKpiFormula, so a formula is a tree of any depth,
        /// and Operation says how the values of the direct children are combined.
        /// </summary>
        private List<TemplateKpiFormula> subFormulas;

        /// <summary>
        /// Hämtar eller sätter ett namn för kpins formula.
        /// </summary>
        [XmlAttribute()]
        public string Name { get { return this.name; } set { this.name = value; } }

        /// <summary>
        /// Hämtar eller sätter formulans värde.
        /// </summary>
        [XmlAttribute()]
        public string Value { get { return this.value; } set { this.value = value; } }

        /// <summary>
        /// Hämtar eller sätter formulans datatyp.
        /// </summary>
        [XmlIgnore()]
        public Type DataType { get { return this.dataType; } set { this.dataType = value; } }

        /// <summary>
        /// Hämtar eller sätter namnet på formulans datatyp.
        /// </summary>
        [XmlAttribute()]
        public string DataTypeName { get { return this.DataType == null ? null : this.DataType.FullName ; } set { this.DataType = Type.GetType(value) ; } }

        /// <summary>
        /// Hämtar eller sätter typen på operation som ska göras på värden i formulans subformulas.
        /// </summary>
        [XmlAttribute()]
        public Fennorix.Common.KpiOperation Operation { get { return this.operation; } set { this.operation = value; } }

        /// <summary>
        /// Hämtar eller sätter formulans subformulas.
        /// </summary>
        public List<TemplateKpiFormula> SubFormulas { get { return this.subFormulas; } set { this.subFormulas = value; } }
    }

    /// <summary>
    /// Representerar ett kpi y-axel intervall.
    /// </summary>
    public class TemplateKpiRange 
    {
        private String name;
        /// <summary>
        /// Bottom and Top are nullable, so a missing bound is kept distinct from a bound of zero.
        /// </summary>
        private Nullable<Decimal> bottom;
        private Nullable<Decimal> top;
        /// <summary>
        /// Color is kept as a plain string, with no checking of its format.
        /// </summary>
        private String color;

        /// <summary>
        /// Hämtar eller sätter namnet på intervallet.
        /// </summary>
        public string Name { get { return this.name; } set { this.name = value; } }

        /// <summary>
        /// Hämtar eller sätter intervallets nedre gräns.
        /// </summary>
        public Nullable<Decimal> Bottom { get { return this.bottom; } set { this.bottom = value; } }

        /// <summary>
        /// Hämtar eller sätter intervallets övre gräns.
        /// </summary>
        public Nullable<Decimal> Top { get { return this.top; } set { this.top = value; } }

        /// <summary>
        /// Hämtar eller sätter den färg som intervallets värden ska visas i.
        /// </summary>
        public string Color { get { return this.color; } set { this.color = value; } }
    }
    #endregion

    #region List
    /// <summary>
    /// Representerar en listvy i en mall.
    /// </summary>
    public class TemplateView
    {
        /// <summary>
        /// Container, Id, Name, Description, Owner, Permissions, ListType, IsHighlightView,
        /// IsSystemView and RestrictPermissions carry XmlIgnore, so only the layout, sorting,
        /// filtering, actions and paging of a list survive a trip through XML.
        /// </summary>
        private Packages.Package container;
        private Guid id;
        private string name;
        private string description;
        private Guid owner;
        private List<Lists.ListColumnAppearance> columns;
        private List<Lists.ListSortCondition> sortConditions;
        private List<Lists.ListFilterCondition> filterConditions;
        private Lists.ListFilterExpression filterExpression;
        private List<Lists.ListParameterCondition> parameterConditions;
        /// <summary>
        /// Custom actions are held only as Guid references, so the actions they point to must be
        /// resolved somewhere else.
        /// </summary>
        private List<Guid> customActions;
        private List<PackageItemPermission> permissions;
        /// <summary>
        /// PageSize and PageButtonCount are written as attributes, and both default to 0 when
        /// absent from the XML.
        /// </summary>
        private Int32 pageSize;
        private Int32 pageButtonCount;
        /// <summary>
        /// The list type is not written to XML, so a list loaded from a template has the enum
        /// default until it is set again.
        /// </summary>
        private Fennorix.Common.ViewType listType;
        private Boolean performRecursiveQuery;
        private Boolean isHighlightView;
        private Boolean isSystemView;
        private Boolean restrictPermissions;

        /// <summary>
        /// Hämtar eller sätter containern för listmallen.
        /// </summary>
        [XmlIgnore()]
        public Packages.Package Container { get { return this.container; } set { this.container = value; } }

        /// <summary>
        /// Hämtar eller sätter listans unika id.
        /// </summary>
        [XmlIgnore()]
        public Guid Id { get { return this.id; } set { this.id = value; } }

        /// <summary>
        /// Hämtar eller sätter namnet på listan.
        /// </summary>
        [XmlIgnore()]
        public string Name { get { return this.name; } set { this.name = value; } }

        /// <summary>
        /// Hämtar eller sätter listans beskrivning.
        /// </summary>
        [XmlIgnore()]
        public string Description { get { return this.description; } set { this.description = value; } }

        /// <summary>
        /// Hämtar eller sätter listans ägare.
        /// </summary>
        [XmlIgnore()]
        public Guid Owner { get { return this.owner; } set { this.owner = value; } }

        /// <summary>
        /// Hämtar eller sätter listans kolumner.
        /// </summary>
        public List<Lists.ListColumnAppearance> Columns { get { return this.columns; } set { this.columns = value; } }

        /// <summary>
        /// Hämtar eller sätter listans sorteringsvillkor.
        /// </summary>
        public List<Lists.ListSortCondition> SortConditions { get { return this.sortConditions; } set { this.sortConditions = value; } }

        /// <summary>
        /// Hämtar eller sätter listans filtreringsvillkor.
        /// </summary>
        public List<Lists.ListFilterCondition> FilterConditions { get { return this.filterConditions; } set { this.filterConditions = value; } }

        /// <summary>
        /// Hämtar eller sätter listans filtreringsexpression (anger hur villkoren ska relateras till varandra).
        /// </summary>
        public Lists.ListFilterExpression FilterExpression { get { return this.filterExpression; } set { this.filterExpression = value; } }

        /// <summary>
        /// Hämtar eller sätter variabler som används i filtervillkor.
        /// </summary>
        public List<Lists.ListParameterCondition> ParameterConditions { get { return this.parameterConditions; } set { this.parameterConditions = value; } }

        /// <summary>
        /// Hämtar eller sätter listans actions.
        /// </summary>
        public List<Guid> CustomActions { get { return this.customActions; } set { this.customActions = value; } }

        /// <summary>
        /// Behörigheter för användaren som för närvarande är autentiserad mot systemet.
        /// </summary>
        [XmlIgnore()]
        public List<PackageItemPermission> Permissions { get { return this.permissions; } set { this.permissions = value; } }

        /// <summary>
        /// Hämtar eller sätter listans sidstorlek.
        /// </summary>
        [XmlAttribute()]
        public Int32 PageSize { get { return this.pageSize; } set { this.pageSize = value; } }

        /// <summary>
        /// Hämtar eller sätter antalet knappar som visas i sid-navigeringssektionen.
        /// </summary>
        [XmlAttribute()]
        public Int32 PageButtonCount { get { return this.pageButtonCount; } set { this.pageButtonCount = value; } }

        /// <summary>
        /// Hämtar eller sätter listans typ.
        /// </summary>
        [XmlIgnore()]
        public Fennorix.Common.ViewType ListType { get { return this.listType; } set { this.listType = value; } }

        /// <summary>
        /// Anger om rekursiv behörighet ska tillämpas på listan.
        /// </summary>
        public Boolean PerformRecursiveQuery { get { return this.performRecursiveQuery; } set { this.performRecursiveQuery = value; } }

        /// <summary>
        /// Anger om listan agerar högdagrad eller inte
        /// </summary>
        [XmlIgnore()]
        public Boolean IsHighlightView { get { return this.isHighlightView ; } set { this.isHighlightView = value ; } }

        /// <summary>
        /// Anger om listan är en systemlista eller inte
        /// </summary>
        [XmlIgnore()]
        public Boolean IsSystemView { get { return this.isSystemView; } set { this.isSystemView = value; } }

        /// <summary>
        /// Hämtar eller sätter om listan ska begränsa permissions som den sätter eller inte.
        /// </summary>
        [XmlIgnore()]
        public Boolean RestrictPermissions { get { return this.restrictPermissions; } set { this.restrictPermissions = value; } }
    }

    /// <summary>
    /// Representerar begränsningsvillkoren för en lista.
    /// </summary>
    public class TemplateViewConstraints
    {
        /// <summary>
        /// Like the KPI constraints, this class only describes a lookup and has no XML attributes.
        /// </summary>
        private Boolean includeInherited;
        private List<Guid> packageList;
        private Guid listOwner;
        private Boolean highlightOnly;
        private Boolean systemView;
        private Fennorix.Common.ViewType[] viewTypeRestrictions;
        private Qframework.Common.ViewScope viewScopeRestriction;
        /// <summary>
        /// This flag sits beside SystemView, which asks for system lists only.
        /// </summary>
        private Boolean ignoreIsSystemView;

        /// <summary>
        /// Hämta eller sätt om listans lagras i givna packages och deras underpackage.
        /// </summary>
        public Boolean IncludeInherited { get { return this.includeInherited; } set { this.includeInherited = value; } }

        /// <summary>
        /// Hämta eller sätt id för de packages i vilka listan ska lagras.
        /// </summary>
        public List<Guid> PackageList { get { return this.packageList; } set { this.packageList = value; } }

        /// <summary>
        /// Hämta eller sätt id för den användare som äger de listor som ska returneras.
        /// </summary>
        public Guid ListOwner { get { return this.listOwner; } set { this.listOwner = value; } }

        /// <summary>
        /// Hämta eller sätt om endast de högdagrade listorna ska returneras.
        /// </summary>
        public Boolean HighlightOnly { get { return this.highlightOnly; } set { this.highlightOnly = value; } }

        /// <summary>
        /// Hämta eller sätt om endast systemlistorna ska returneras.
        /// </summary>
        public Boolean SystemView { get { return this.systemView; } set { this.systemView = value; } }

        /// <summary>
        /// Hämta eller sätt de listtyper som views ska begränsas till.
        /// </summary>
        public Fennorix.Common.ViewType[] ViewTypeRestrictions { get { return this.viewTypeRestrictions; } set { this.viewTypeRestrictions = value; } }

        /// <summary>
        /// Hämta eller sätt omfattningen som listor ska begränsas till.
        /// </summary>
        public Qframework.Common.ViewScope ViewScopeRestriction { get { return this.viewScopeRestriction; } set { this.viewScopeRestriction = value; } }

        /// <summary>
        /// Hämta eller sätt om vylistans is system-status ska begränsas eller ej.
        /// </summary>
        public Boolean IgnoreIsSystemView { get { return this.ignoreIsSystemView; } set { this.ignoreIsSystemView = value; } }
    }
    #endregion

    #region TrayView
    /// <summary>
    /// Represents a definition for a trayview in a template.
    /// </summary>
    public class TemplateTrayView
    {
        /// <summary>
        /// A tray view definition ties one tray to one member package.
        /// </summary>
        private Guid trayId;
        private Guid memberId;
        private Boolean isCustom;
        /// <summary>
        /// The views here are TemplateView objects, so their Id, Name and the other XmlIgnore
        /// members are not kept when a tray view is stored as XML.
        /// </summary>
        private List<TemplateView> trayViews;

        /// <summary>
        /// Gets or sets the id of the tray the grid is displayed in.
        /// </summary>
        public Guid TrayId { get { return this.trayId; } set { this.trayId = value; } }

        /// <summary>
        /// Gets or sets the MemberId property, which specifies the package id 
        /// of the end-user/channel for whom this trayview definition is valid.
        /// </summary>
        public Guid MemberId { get { return this.memberId; } set { this.memberId = value; } }

        /// <summary>
        /// Gets or sets the IsCustom property, which determines whether the <see cref="TrayViews"/>
        /// property should be used or the default views of the tray.
        /// </summary>
        public Boolean IsCustom { get { return this.isCustom; } set { this.isCustom = value; } }

        /// <summary>
        /// Gets or sets the TrayViews property, i.e columns and ordering for the tray.
        /// This property should only be used when <see cref="IsCustom"/> is true, otherwise
        /// the default views specified by the tray should be used.
        /// </summary>
        public List<TemplateView> TrayViews { get { return this.trayViews; } set { this.trayViews = value; } }
    }
    #endregion
}
