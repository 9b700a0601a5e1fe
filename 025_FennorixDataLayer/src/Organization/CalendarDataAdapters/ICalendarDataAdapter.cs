/*
 * Declares storage access for Calendar objects: the generic IDataAdapter members, an existence
 * check and a listing.
 */
using Qframework.Common.DataLayer;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Organization;

namespace Fennorix.DataLayer.Organization.CalendarDataAdapters
{
    public interface ICalendarDataAdapter : IDataAdapter<Calendar>
    {
        /// <summary>
        /// Checks existence by passing the whole Calendar, not an id.
        /// </summary>
        bool Exists(Calendar calendar, DataAccessContext context);
        List<Calendar> GetCalendars(DataAccessContext context);
    }
}
