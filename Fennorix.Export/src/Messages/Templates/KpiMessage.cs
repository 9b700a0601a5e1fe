using System;
using Fennorix.BusinessLayer.Messages.Templates;

namespace Fennorix.Export.Messages.Templates
{
    /// <summary>
    /// A KPI as a KPIs export file holds it: the KPI's definition.
    /// </summary>
    [Serializable]
    public class KpiMessage : TemplateKpiMessage
    {
    }
}
