using System.Collections.Generic;
using Fennorix.BusinessLayer.Organization;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.DataLayer.Organization.CalendarDataAdapters
{
    /// <summary>
    /// A tenant's calendars in portable SQL.
    /// </summary>
    public class CalendarDataAdapter : GenericDataAdapter<Calendar>, ICalendarDataAdapter
    {
        /// <summary>
        /// Every query starts with the tenant filter, so appended text must begin with AND or ORDER
        /// BY. The column order is the one ReadCalendar reads by ordinal.
        /// </summary>
        private const string CalendarColumns = "SELECT id, name, description, is_default, working_days FROM calendar WHERE tenant_id = @tenant";

        protected override void FillImplementation(Calendar persistibleObject, DataAccessContext context)
        {
            // Find(c => true) yields the first row, or null when the tenant has no calendar of
            // this id.
            Calendar calendar = OrganizationSql.Read(CalendarColumns + " AND id = @id", ReadCalendar, context, "tenant", TenantId, "id", persistibleObject.Id).Find(c => true);
            if (calendar == null)
                throw new ObjectNotFoundException(persistibleObject.Id.ToString());
            persistibleObject.Name = calendar.Name;
            persistibleObject.Description = calendar.Description;
            persistibleObject.IsDefault = calendar.IsDefault;
            persistibleObject.WorkingDays = calendar.WorkingDays;
        }

        protected override void DropImplementation(Calendar persistibleObject, DataAccessContext context)
        {
            OrganizationSql.Execute("DELETE FROM calendar WHERE tenant_id = @tenant AND id = @id", context, "tenant", TenantId, "id", persistibleObject.Id);
        }

        public virtual bool Exists(Calendar calendar, DataAccessContext context)
        {
            return OrganizationSql.Scalar("SELECT 1 FROM calendar WHERE tenant_id = @tenant AND id = @id", context, "tenant", TenantId, "id", calendar.Id) != null;
        }

        public virtual List<Calendar> GetCalendars(DataAccessContext context)
        {
            return OrganizationSql.Read(CalendarColumns + " ORDER BY name", ReadCalendar, context, "tenant", TenantId);
        }

        /// <summary>
        /// Stores the calendar, creating it when the tenant has none of its id.
        /// </summary>
        public virtual void Save(Calendar calendar, DataAccessContext context)
        {
            // One parameter array serves both statements. A null WorkingDays is stored as an empty
            // string, which ReadCalendar's GetString(4) then reads back.
            object[] values = { "tenant", TenantId, "id", calendar.Id, "name", calendar.Name, "description", calendar.Description, "default", calendar.IsDefault, "days", calendar.WorkingDays ?? string.Empty };
            // The update goes first. When it touches no row, the calendar is new and is inserted
            // with the same parameters.
            if (OrganizationSql.Execute("UPDATE calendar SET name = @name, description = @description, is_default = @default, working_days = @days WHERE tenant_id = @tenant AND id = @id", context, values) == 0)
                OrganizationSql.Execute("INSERT INTO calendar (id, tenant_id, name, description, is_default, working_days) VALUES (@id, @tenant, @name, @description, @default, @days)", context, values);
        }

        /// <summary>
        /// Ordinals follow CalendarColumns, so change both together.
        /// </summary>
        private static Calendar ReadCalendar(System.Data.IDataReader reader)
        {
            return new Calendar
            {
                Id = reader.GetGuid(0),
                Name = reader.GetString(1),
                Description = OrganizationSql.String(reader, 2),
                IsDefault = reader.GetBoolean(3),
                WorkingDays = reader.GetString(4)
            };
        }
    }
}
