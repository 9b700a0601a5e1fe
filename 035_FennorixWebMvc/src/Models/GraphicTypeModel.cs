namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// The formats supported by Plotly.
    /// </summary>
    /// <remarks>
    ///cspell:ignore stackedarea, Doughnut
    /// </remarks>
    public enum GraphicTypeModel
    {
        /// <summary>
        /// Bubble chart type.
        /// </summary>
        Bubble,

        /// <summary>
        /// Doughnut chart type.
        /// </summary>
        Doughnut,

        /// <summary>
        /// Area chart type.
        /// </summary>
        OverlaidArea,

        /// <summary>
        /// Bar Chart horizontal type.
        /// </summary>
        ClusteredBar,

        /// <summary>
        /// Bar chart vertical type.
        /// </summary>
        ClusteredColumn,

        /// <summary>
        /// Line chart type.
        /// </summary>
        Line,

        /// <summary>
        /// Pie chart type.
        /// </summary>
        Pie,

        /// <summary>
        /// Scatter chart type.
        /// </summary>
        Scatter,

        /// <summary>
        /// Stacked area chart type.
        /// </summary>
        StackedArea,

        /// <summary>
        /// Stacked bar chart type.
        /// </summary>
        StackedBar,

        /// <summary>
        /// Stacked column chart type.
        /// </summary>
        StackedColumn,

        /// <summary>
        /// Funnel chart type.
        /// </summary>
        Funnel
    }
}
