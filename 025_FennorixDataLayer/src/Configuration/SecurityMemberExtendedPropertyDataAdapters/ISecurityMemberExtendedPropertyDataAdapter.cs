using System.Collections.Generic;
using Fennorix.BusinessLayer.Configuration;
using Qframework.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Configuration.SecurityMemberExtendedPropertyDataAdapters
{
    /// <summary>
    /// Data Adapter for Extended Properties
    /// </summary>
    public interface ISecurityMemberExtendedPropertyDataAdapter : IDataAdapter<SecurityMemberExtendedProperty>
    {
        /// <summary>
        /// Gets the extended properties by security member type.
        /// </summary>
        /// <param name="memberType">Type of the member.</param>
        /// <param name="context">The context.</param>
        /// <returns>The list of extended properties</returns>
        List<SecurityMemberExtendedProperty> GetExtendedPropertiesBySecurityMemberType(SecurityMemberType memberType,
            DataAccessContext context);

        /// <summary>
        /// Gets all Security Member Extended Properties.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>The list of extended properties</returns>
        List<SecurityMemberExtendedProperty> GetAll(DataAccessContext context);

        /// <summary>
        /// Gets the extended property.
        /// </summary>
        /// <param name="key">The Key.</param>
        /// <param name="memberType">Type of the member.</param>
        /// <param name="context">The context.</param>
        /// <returns>The Extended Property</returns>
        SecurityMemberExtendedProperty GetExtendedProperty(string key, SecurityMemberType memberType,
            DataAccessContext context);

        /// <summary>
        /// Writes the log entry.
        /// </summary>
        /// <param name="extendedPropertyLogEntry">The extended property log entry.</param>
        /// <param name="context">The context.</param>
        void WriteLogEntry(ExtendedPropertyLogEntry extendedPropertyLogEntry, DataAccessContext context);

        /// <summary>
        /// Writes the log entries.
        /// </summary>
        /// <param name="extendedPropertyLogEntries">The extended property log entries.</param>
        /// <param name="context">The context.</param>
        void WriteLogEntries(List<ExtendedPropertyLogEntry> extendedPropertyLogEntries, DataAccessContext context);

        /// <summary>
        /// Gets all log entries
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>The extended property log entries</returns>
        List<ExtendedPropertyLogEntry> GetAllLogEntries(DataAccessContext context);

        /// <summary>
        /// Gets the log entries
        /// </summary>
        /// <param name="key">The security member extended property's key</param>
        /// <param name="type">The security member extended property's type</param>
        /// <param name="context">Data context</param>
        /// <returns>The extended property log entries</returns>
        List<ExtendedPropertyLogEntry> GetLogEntries(string key, SecurityMemberType type, DataAccessContext context);

        /// <summary>
        /// Determines whether a calculated number representing the log entries to be cleaned for a specific property is valid (0, 1 or 2) 
        /// </summary>
        /// <param name="key">The security member extended property's key</param>
        /// <param name="type">The security member extended property's type</param>
        /// <param name="entriesCount">The calculated number representing the number of log entries to be cleaned</param>
        /// <param name="context">The context</param>
        /// <returns>true if the number is valid; otherwise, false</returns>
        bool IsValidExtendedPropertyLogEntriesCount(string key, SecurityMemberType type, int entriesCount, DataAccessContext context);

        /// <summary>
        /// Determines whether a calculated number representing the log entries to be cleaned for all extended properties is valid (0, 1 or 2) 
        /// </summary>
        /// <param name="entriesCount">The calculated number representing the number of log entries to be cleaned</param>
        /// <param name="context">The context</param>
        /// <returns>true if the number is valid; otherwise, false</returns>
        bool IsValidAllExtendedPropertiesLogEntriesCount(int entriesCount, DataAccessContext context);
    }
}
