using Fennorix.BusinessLayer.Models.Organization;
using Fennorix.Export.Messages.Organization;

namespace Fennorix.Export
{
    /// <summary>
    /// Converts the back end's organization models into the export messages of the public services.
    /// </summary>
    public static class OrganizationExportHelper
    {
        public static CalendarMessage Transform(CalendarModel calendar)
        {
            return new CalendarMessage { Id = calendar.CalendarId, Name = calendar.Name, Description = calendar.Description };
        }
    }
}
