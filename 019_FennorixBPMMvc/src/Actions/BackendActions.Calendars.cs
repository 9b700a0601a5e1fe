using System.Collections.Generic;
using Fennorix.BusinessLayer.Models.Organization;

namespace Fennorix.BPM.Mvc.Actions
{
    public partial class BackendActions
    {
        /// <summary>
        /// The tenant's calendars, which a template's stages may follow.
        /// </summary>
        public List<SimpleCalendarModel> GetCalendars()
        {
            return SessionManager.Connector.Get<List<SimpleCalendarModel>>("GetCalendars");
        }
    }
}
