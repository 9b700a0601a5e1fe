/*
 * Holds the saved settings of a chart template: column appearances, sort, filter and parameter
 * conditions, chart dimensions and a measure, paging and aggregation choices, plus permissions.
 * Every member is a plain field behind a get/set property with no checks. Values are kept exactly
 * as assigned, and the lists stay null until set. XmlSerializer attributes decide what persists.
 * Container, identity, name, description, owner, permissions, chart type and the highlight and
 * restriction flags are skipped. The condition lists, series, graphic type, aggregation and
 * recursion flag become elements, and the two paging numbers become attributes.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Fennorix.BusinessLayer.Packages;
using Fennorix.Common;
using Fennorix.BusinessLayer.Lists;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Templates.Views
{
	public class TemplateChart
	{
		#region Private Fields

		/// <summary>
		/// Back-reference to the owning package. Its property is marked XmlIgnore, so a
		/// deserialized instance has it null until code assigns it.
		/// </summary>
		private Package container;
		private Guid id;
		private string name;
		private string description;
		private Guid owner;

		private List<ListColumnAppearance> columns;

		private List<ListSortCondition> sortConditions;

		private List<ListFilterCondition> filterConditions;
		private ListFilterExpression filterExpression;
		private List<ListParameterCondition> parameterConditions;

		/// <summary>
		/// Dimensions can list several series, while Measure holds a single one. Both are written
		/// as XML elements.
		/// </summary>
		private List<ChartSeriesAppearance> dimensions;
		private ChartSeriesAppearance measure;

		private List<PackageItemPermission> permissions;

		private int pageSize;
		private int pageButtonCount;
		private ChartType chartType;
		private GraphicChartType graphicType;
		private AggregateFunction aggregation;
		private bool performRecursiveQuery;
		private bool isHighlightChart;
		private bool restrictPermissions;

		#endregion

		#region Public Properties

		[XmlIgnore]
		public Package Container
		{
			get { return this.container; }
			set { this.container = value; }
		}

		[XmlIgnore]
		public Guid Id
		{
			get { return this.id; }
			set { this.id = value; }
		}

		[XmlIgnore]
		public string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}

		[XmlIgnore]
		public string Description
		{
			get { return this.description; }
			set { this.description = value; }
		}

		[XmlIgnore]
		public Guid Owner
		{
			get { return this.owner; }
			set { this.owner = value; }
		}

		public List<ListColumnAppearance> Columns
		{
			get { return this.columns; }
			set { this.columns = value; }
		}

		public List<ListSortCondition> SortConditions
		{
			get { return this.sortConditions; }
			set { this.sortConditions = value; }
		}

		public List<ListFilterCondition> FilterConditions
		{
			get { return this.filterConditions; }
			set { this.filterConditions = value; }
		}

		public ListFilterExpression FilterExpression
		{
			get { return this.filterExpression; }
			set { this.filterExpression = value; }
		}

		public List<ListParameterCondition> ParameterConditions
		{
			get { return this.parameterConditions; }
			set { this.parameterConditions = value; }
		}

		public List<ChartSeriesAppearance> Dimensions
		{
			get { return this.dimensions; }
			set { this.dimensions = value; }
		}

		public ChartSeriesAppearance Measure
		{
			get { return this.measure; }
			set { this.measure = value; }
		}

		[XmlIgnore]
		public List<PackageItemPermission> Permissions
		{
			get { return this.permissions; }
			set { this.permissions = value; }
		}

		/// <summary>
		/// Written as an XML attribute rather than an element. When a template lacks the attribute,
		/// the field keeps the int default of 0 after deserialization.
		/// </summary>
		[XmlAttribute]
		public int PageSize
		{
			get { return this.pageSize; }
			set { this.pageSize = value; }
		}

		[XmlAttribute]
		public int PageButtonCount
		{
			get { return this.pageButtonCount; }
			set { this.pageButtonCount = value; }
		}

		/// <summary>
		/// Excluded from XML, while GraphicType below is included. So the serialized form carries
		/// only the graphic chart choice.
		/// </summary>
		[XmlIgnore]
		public ChartType ChartType
		{
			get { return this.chartType; }
			set { this.chartType = value; }
		}

		public GraphicChartType GraphicType
		{
			get { return this.graphicType; }
			set { this.graphicType = value; }
		}

		public AggregateFunction Aggregation
		{
			get { return this.aggregation; }
			set { this.aggregation = value; }
		}

		public bool PerformRecursiveQuery
		{
			get { return this.performRecursiveQuery; }
			set { this.performRecursiveQuery = value; }
		}

		[XmlIgnore]
		public bool IsHighlightChart
		{
			get { return this.isHighlightChart; }
			set { this.isHighlightChart = value; }
		}

		[XmlIgnore]
		public bool RestrictPermissions
		{
			get { return this.restrictPermissions; }
			set { this.restrictPermissions = value; }
		}

		#endregion
	}
}
