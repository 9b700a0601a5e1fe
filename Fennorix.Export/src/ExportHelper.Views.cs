using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Export.Messages.Templates;

namespace Fennorix.Export
{
    public static partial class ExportHelper
    {
        /// <summary>
        /// A view of the back end as its export message: every property of the view.
        /// </summary>
        public static ViewMessage Transform(TemplateViewMessage view)
        {
            return Copy(view, new ViewMessage());
        }

        /// <summary>
        /// A chart of the back end as its export message: every property of the chart.
        /// </summary>
        public static ChartMessage Transform(TemplateChartMessage chart)
        {
            return Copy(chart, new ChartMessage());
        }

        /// <summary>
        /// A KPI of the back end as its export message: every property of the KPI.
        /// </summary>
        public static KpiMessage Transform(TemplateKpiMessage kpi)
        {
            return Copy(kpi, new KpiMessage());
        }

        /// <summary>
        /// A dashboard of the back end as its export message: the dashboard, with its items when
        /// the message holds them.
        /// </summary>
        public static DashboardMessage Transform(CustomDashboardMessage dashboard)
        {
            var message = Copy(dashboard, new DashboardMessage());
            message.Items = (dashboard as CustomDashboardWithItemsMessage)?.Items;
            return message;
        }

        private static TMessage Copy<T, TMessage>(T item, TMessage message) where TMessage : T
        {
            foreach (var property in typeof(T).GetProperties())
                if (property.CanWrite && property.GetIndexParameters().Length == 0)
                    property.SetValue(message, property.GetValue(item));
            return message;
        }
    }
}
