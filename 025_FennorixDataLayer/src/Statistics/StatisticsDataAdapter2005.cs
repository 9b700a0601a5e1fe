using System.Data.Common;
using System.Data.SqlTypes;
using Qframework.Common.DataLayer;
using Fennorix.BusinessLayer.Statistics;
using Fennorix.DataLayer.Mapper;
using Fennorix.BusinessLayer;

namespace Fennorix.DataLayer.Statistics
{
    public class StatisticsDataAdapter2005 : StatisticsDataAdapter
    {
        protected override string GetDateDifferenceAggregationInMinutes(string aggregationType, string lowerDate, string greaterDate)
        {
            // The gap is taken in seconds, added to a fixed base date, then measured in minutes
            // back from that same base; the date expressions are used as given.
            return aggregationType + "(DATEDIFF(mi,'2000-1-1',dateadd(s,DATEDIFF(s," + lowerDate + "," + greaterDate + "),'2000-1-1')))";
        }
    }
}
