using System;
using Fennorix.BusinessLayer.Messages.Templates;

namespace Fennorix.Export.Messages.Templates
{
    /// <summary>
    /// A chart as a charts export file holds it: the chart's definition.
    /// </summary>
    [Serializable]
    public class ChartMessage : TemplateChartMessage
    {
    }
}
