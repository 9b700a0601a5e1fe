using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BackEnd.BusinessActions.Properties;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.BusinessLayer.Configuration;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.DataLayer;
using Fennorix.DataLayer.Configuration.SecurityMemberExtendedPropertyDataAdapters;
using Qframework.BackEnd.BusinessActions;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.Configuration
{
    /// <summary>
    /// The definitions of the extended properties of the tenant's users, groups and nodes as the system
    /// administrator keeps them: read, added, updated and deleted, each change logged.
    /// </summary>
    public class ExtendedPropertyAction : BaseActionWithSession
    {
        public ExtendedPropertyAction(Guid actionId) : base(actionId)
        {
        }

        public override void Initialize(Guid actionId)
        {
            SessionParameters.Load(actionId);
            base.Initialize(actionId);
        }

        public List<ExtendedPropertyModel> GetExtendedProperties(SecurityMemberType memberType)
        {
            using (var context = new DataAccessContext())
            {
                // ToList runs inside the using, so every row is mapped before the context is
                // disposed.
                return Adapter.GetExtendedPropertiesBySecurityMemberType(memberType, context).Select(ToModel).ToList();
            }
        }

        /// <summary>
        /// The property of the key; an unknown key is refused.
        /// </summary>
        public ExtendedPropertyModel GetExtendedProperty(string key, SecurityMemberType memberType)
        {
            using (var context = new DataAccessContext())
            {
                // A null from the adapter means the key is not defined for this member type.
                return ToModel(Adapter.GetExtendedProperty(key, memberType, context) ?? throw new FunctionalException(Resources.ExtendedPropertyWithGivenKeyDoesNotExist));
            }
        }

        /// <summary>
        /// Adds the property; a key already defined for the member type is refused.
        /// </summary>
        public void AddExtendedProperty(ExtendedPropertyRequestModel request)
        {
            Store(request, true, Resources.ExtendedPropertyWithGivenKeyAlreadyExists, "AddExtendedProperty");
        }

        /// <summary>
        /// Updates the property's text and data type; an unknown key is refused.
        /// </summary>
        public void UpdateExtendedProperty(ExtendedPropertyRequestModel request)
        {
            Store(request, false, Resources.ExtendedPropertyWithGivenKeyDoesNotExist, "UpdateExtendedProperty");
        }

        /// <summary>
        /// The whole list is one transaction. Keys that are not found are skipped rather than
        /// refused, and every dropped property gets its own log entry. A null list throws at the
        /// loop.
        /// </summary>
        public void DeleteExtendedProperties(List<ExtendedPropertyRequestModel> requests)
        {
            using (var context = new DataAccessContext())
            {
                context.BeginTransaction();
                var adapter = Adapter;
                foreach (ExtendedPropertyRequestModel request in requests)
                {
                    SecurityMemberExtendedProperty property = adapter.GetExtendedProperty(request.ExtendedProperty.Key, request.MemberType, context);
                    if (property == null)
                        continue;
                    adapter.Drop(property, context);
                    // The entry is built from the stored property, so it records the text and data
                    // type that were deleted, not those of the request.
                    adapter.WriteLogEntry(LogEntry("DeleteExtendedProperty", property), context);
                }
                context.Commit();
            }
        }

        /// <summary>
        /// The log of one property (key), or of all of them (null).
        /// </summary>
        public ExtendedPropertiesLogEntriesModel GetExtendedPropertyLog(string key, SecurityMemberType memberType)
        {
            using (var context = new DataAccessContext())
            {
                var adapter = Adapter;
                // With a null key the log of every property is read, and memberType is not used.
                List<ExtendedPropertyLogEntry> entries = key == null ? adapter.GetAllLogEntries(context) : adapter.GetLogEntries(key, memberType, context);
                return new ExtendedPropertiesLogEntriesModel
                {
                    IsValidLogEntriesCount = key == null ? adapter.IsValidAllExtendedPropertiesLogEntriesCount(entries.Count, context)
                        : adapter.IsValidExtendedPropertyLogEntriesCount(key, memberType, entries.Count, context),
                    LogEntries = entries.Select(e => new ExtendedPropertyLogEntryModel
                    {
                        ActionName = e.ActionName, MemberID = e.MemberId, MemberName = e.MemberName, TimeStamp = e.TimeStamp, IpAddress = e.IpAddress, MacAddress = e.MacAddress,
                        Key = e.Key, Text = e.Text, DataType = e.DataType, SecurityMemberType = e.SecurityMemberType, ListValues = new List<ListItemModel>(), IsValidEntry = true
                    }).ToList()
                };
            }
        }

        /// <summary>
        /// Each read asks the factory for an adapter of the session's tenant. The methods keep it
        /// in a local, so one adapter serves the whole transaction.
        /// </summary>
        private SecurityMemberExtendedPropertyDataAdapter Adapter => DataAdapterFactory.Instance.GetSecurityMemberExtendedPropertyDataAdapter(TenantId);

        /// <summary>
        /// Adding and updating differ only in the existence check: isNew demands that the key be
        /// absent, otherwise present. Both then write with Update.
        /// </summary>
        private void Store(ExtendedPropertyRequestModel request, bool isNew, string refusal, string actionName)
        {
            var property = new SecurityMemberExtendedProperty
            {
                Key = request.ExtendedProperty.Key, Text = request.ExtendedProperty.Text, MemberType = request.MemberType, DataType = request.ExtendedProperty.Type
            };
            using (var context = new DataAccessContext())
            {
                context.BeginTransaction();
                var adapter = Adapter;
                // The check runs inside the transaction that writes. For example, adding a key
                // that exists gives (false) != true, so the refusal is thrown and nothing is
                // written.
                if ((adapter.GetExtendedProperty(property.Key, property.MemberType, context) == null) != isNew)
                    throw new FunctionalException(refusal);
                adapter.Update(property, context);
                adapter.WriteLogEntry(LogEntry(actionName, property), context);
                context.Commit();
            }
        }

        /// <summary>
        /// MemberId is the session's user. The time stamp is local server time, not UTC.
        /// </summary>
        private ExtendedPropertyLogEntry LogEntry(string actionName, SecurityMemberExtendedProperty property)
        {
            return new ExtendedPropertyLogEntry
            {
                ActionName = actionName, MemberId = UserId, TimeStamp = DateTime.Now, Key = property.Key, Text = property.Text, DataType = property.DataType,
                SecurityMemberType = property.MemberType
            };
        }

        private static ExtendedPropertyModel ToModel(SecurityMemberExtendedProperty property)
        {
            return new ExtendedPropertyModel { Key = property.Key, Text = property.Text, Type = property.DataType };
        }
    }
}
