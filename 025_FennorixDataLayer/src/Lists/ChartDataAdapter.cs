using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Fennorix.BusinessLayer.Lists;
using Qframework.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Lists
{
    /// <summary>
    /// The series of charts over the lists of flows, tasks, actions and notifications.
    /// </summary>
    public class ChartDataAdapter
    {
        public Guid TenantId { get; set; }

        /// <summary>
        /// One item per combination of the dimensions: the measure aggregated over its rows, and
        /// the value of each dimension.
        /// </summary>
        public virtual List<ChartData> GetChartData(PackageListSource source, PackageListConstraints constraints, string measure, AggregateFunction aggregation, List<string> dimensions, DataAccessContext context)
        {
            var lists = new PackageListDataAdapter { TenantId = TenantId };
            return lists.GetSeries(source, constraints, measure, aggregation, dimensions, context).Select(values => new ChartData
            {
                Measure = Item(measure, values[0]),
                Dimensions = dimensions.Select((d, i) => Item(d, values[i + 1])).ToList()
            }).ToList();
        }

        private static ChartDataItem Item(string column, object value)
        {
            string text = value == null || value == DBNull.Value ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
            return new ChartDataItem { Key = text, Text = text, DataType = value == null || value == DBNull.Value ? typeof(string) : value.GetType() };
        }
    }
}
