using Fennorix.BusinessLayer.Statistics;
using Qframework.Common.Exceptions;

namespace Fennorix.DataLayer.Statistics
{
    public class StatisticsDataAdapterOra : StatisticsDataAdapter
    {

        #region Protected Classes
        /// <summary>
        /// Returns in minutes the difference between greater date and lower date
        /// </summary>
        /// <param name="aggregationType">The type of aggregation sum or avg </param>
        /// <param name="lowerDate">The lower time (e.g. 19:00)</param>
        /// <param name="greaterDate">The greater time (e.g. 24:00)</param>
        /// <returns>The number of minutes between two dates</returns>
        protected override string GetDateDifferenceAggregationInMinutes(string aggregationType, string lowerDate, string greaterDate)
        {
            // Oracle date subtraction yields days, so times 60 times 24 gives minutes, e.g. 19:00
            // to 24:00 is 0.2083 days, which is 300 minutes.
            return aggregationType + " ((CAST(" + greaterDate + " AS DATE) - CAST(" + lowerDate + @" AS DATE)) * 60 * 24)";
        }
        #endregion
    }
}
