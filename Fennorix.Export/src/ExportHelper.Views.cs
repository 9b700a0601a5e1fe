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

        private static TMessage Copy<T, TMessage>(T item, TMessage message) where TMessage : T
        {
            foreach (var property in typeof(T).GetProperties())
                if (property.CanWrite && property.GetIndexParameters().Length == 0)
                    property.SetValue(message, property.GetValue(item));
            return message;
        }
    }
}
