using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Fennorix.BackEnd.BusinessActions.Properties;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.BusinessLayer.Configuration;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.Common.Configuration;
using Fennorix.DataLayer;
using Qframework.BackEnd.BusinessActions;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.Configuration
{
    /// <summary>
    /// The system parameters as the system administrator sees them: those of the system configuration
    /// file, each replaced by the one stored for the tenant (or common to all) in system_parameter, and
    /// the log of their changes. A change is stored for the session's tenant and logged.
    /// </summary>
    public class SystemParameterAction : BaseActionWithSession
    {
        public SystemParameterAction(Guid actionId) : base(actionId)
        {
        }

        public override void Initialize(Guid actionId)
        {
            SessionParameters.Load(actionId);
            base.Initialize(actionId);
        }

        /// <summary>
        /// The file's parameters come first, minus any whose name is stored in system_parameter.
        /// The stored ones are added after, and the list is sorted by name. For example, file A and
        /// B with stored B gives A from the file and B from the store.
        /// </summary>
        public List<SystemParameterModel> GetSystemParameters()
        {
            using (var context = new DataAccessContext())
            {
                List<SystemParameter> stored = DataAdapterFactory.Instance.GetSystemParameterDataAdapter(TenantId).GetAll(context);
                // Without a SystemParameters section, only the stored parameters are listed.
                XmlNode section = FennorixSystemConfiguration.Instance.GetSectionSingleNode("SystemParameters");
                // Only child elements named Parameter count. Names are compared with ordinal,
                // case-sensitive equality.
                List<SystemParameterModel> parameters = (section == null ? Enumerable.Empty<XmlElement>() : section.ChildNodes.OfType<XmlElement>().Where(node => node.Name == "Parameter"))
                    .Where(node => stored.All(p => p.Name != node.GetAttribute("name")))
                    .Select(node => new SystemParameterModel
                    {
                        Name = node.GetAttribute("name"), ParameterValue = node.GetAttribute("value"), DefaultValue = node.GetAttribute("defaultValue"),
                        UseDefaultValue = XmlHelper.GetAttributeValue(node, "useDefaultValue", false), IsFromFile = true, IsEditable = true
                    }).ToList();
                // Stored parameters keep IsFromFile false and their editability follows CanUpdate.
                // File parameters are always editable.
                parameters.AddRange(stored.Select(p => new SystemParameterModel
                {
                    Name = p.Name, ParameterValue = p.Value, DefaultValue = p.DefaultValue, UseDefaultValue = p.UseDefaultValue, Configuration = p.Configuration, IsEditable = p.CanUpdate
                }));
                return parameters.OrderBy(p => p.Name).ToList();
            }
        }

        /// <summary>
        /// The parameter of the name; an unknown name is refused.
        /// </summary>
        public SystemParameterModel GetSystemParameter(string name)
        {
            // Builds the whole merged list to find one name; the first match after sorting wins.
            return GetSystemParameters().Find(p => p.Name == name) ?? throw new FunctionalException(Resources.SystemParameterWithGivenKeyDoesNotExist);
        }

        /// <summary>
        /// Stores the parameter's new value for the tenant and logs the change. An unknown parameter,
        /// or one that may not be updated, is refused.
        /// </summary>
        public void UpdateSystemParameter(UpdateSystemParameterRequestModel request)
        {
            SystemParameterModel parameter = GetSystemParameter(request.Name);
            // The refusal's message is the parameter name alone.
            if (!parameter.IsEditable)
                throw new FunctionalException(request.Name);
            using (var context = new DataAccessContext())
            {
                context.BeginTransaction();
                // Delete then insert, in one transaction, replaces only the row of the session's
                // tenant. Rows under other tenant ids are untouched, and the write works whether
                // or not a row existed.
                DataAccessHelper.ExecuteNonQuery("DELETE FROM system_parameter WHERE tenant_id = @tenant AND name = @name", context,
                    DataAccessHelper.CreateParameter(context, "tenant", TenantId), DataAccessHelper.CreateParameter(context, "name", request.Name));
                // Default value and configuration are copied from the current parameter, so the
                // new row keeps them. Nulls go as DBNull because a null parameter value is not
                // sent to the database.
                DataAccessHelper.ExecuteNonQuery("INSERT INTO system_parameter (tenant_id, name, value, default_value, use_default_value, configuration) VALUES (@tenant, @name, @value, @default, @useDefault, @configuration)", context,
                    DataAccessHelper.CreateParameter(context, "tenant", TenantId), DataAccessHelper.CreateParameter(context, "name", request.Name),
                    DataAccessHelper.CreateParameter(context, "value", (object)request.ParameterValue ?? DBNull.Value), DataAccessHelper.CreateParameter(context, "default", (object)parameter.DefaultValue ?? DBNull.Value),
                    DataAccessHelper.CreateParameter(context, "useDefault", request.UseDefaultValue), DataAccessHelper.CreateParameter(context, "configuration", (object)parameter.Configuration ?? DBNull.Value));
                // The log keeps the name and value only, not UseDefaultValue.
                DataAdapterFactory.Instance.GetSystemParameterDataAdapter(TenantId).WriteLogEntry(new SystemParameterLogEntry
                {
                    ActionName = "UpdateSystemParameter", MemberId = UserId, TimeStamp = DateTime.Now, Name = request.Name, Value = request.ParameterValue
                }, context);
                context.Commit();
            }
        }

        /// <summary>
        /// The log of one parameter (name), or of all of them (null).
        /// </summary>
        public SystemParameterLogEntriesModel GetSystemParameterLog(string name)
        {
            using (var context = new DataAccessContext())
            {
                var adapter = DataAdapterFactory.Instance.GetSystemParameterDataAdapter(TenantId);
                List<SystemParameterLogEntry> entries = name == null ? adapter.GetAllLogEntries(context) : adapter.GetLogEntries(name, context);
                // Unlike the extended properties' log, the count is not checked here and is always
                // reported valid.
                return new SystemParameterLogEntriesModel
                {
                    IsValidLogEntriesCount = true,
                    LogEntries = entries.Select(e => new SystemParameterLogEntryModel
                    {
                        TimeStamp = e.TimeStamp, MemberID = e.MemberId, MemberName = e.MemberName, ActionName = e.ActionName, SystemParameterName = e.Name,
                        IpAddress = e.IpAddress, MacAddress = e.MacAddress, SystemParameterValue = e.Value, IsValidEntry = true
                    }).ToList()
                };
            }
        }

        /// <summary>
        /// The value the parameter had at the log date.
        /// </summary>
        public string GetSystemParameterLogValue(string name, DateTime logDate)
        {
            using (var context = new DataAccessContext())
            {
                return DataAdapterFactory.Instance.GetSystemParameterDataAdapter(TenantId).GetSystemParameterLogValue(name, logDate, context);
            }
        }
    }
}
