using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Configuration;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Configuration.SystemParameterDataAdapters
{
    /// <summary>
    /// Defines the Data Adapter methods for System Parameters
    /// </summary>
    public interface ISystemParameterDataAdapter : IDataAdapter<SystemParameter>
    {
        /// <summary>
        /// Gets all system parameters
        /// </summary>
        /// <param name="context">The data access context</param>
        /// <param name="filterByTenant">Indicates if the results should be filtered by tenant or not</param>
        /// <returns>The list of system parameters in the context query path</returns>
        List<SystemParameter> GetAll(DataAccessContext context, bool filterByTenant = true);

        /// <summary>
        /// Gets the a system parameter by its name
        /// </summary>
        /// <param name="name">The name of the system parameter</param>
        /// <param name="context">The data access context</param>
        /// <returns>The system parameter found</returns>
        SystemParameter GetByName(string name, DataAccessContext context);

        /// <summary>
        /// Writes a new system parameter log entry 
        /// </summary>
        /// <param name="systemParameterLogEntry">The system parameter log entry to Write</param>
        /// <param name="context">The data access context</param>
        void WriteLogEntry(SystemParameterLogEntry systemParameterLogEntry, DataAccessContext context);

        /// <summary>
        /// Gets all system parameters log entries
        /// </summary>
        /// <param name="context">The data access context</param>
        /// <returns>The system parameters log entries list</returns>
        List<SystemParameterLogEntry> GetAllLogEntries(DataAccessContext context);

        /// <summary>
        /// Gets the log entries of a specific system parameter
        /// </summary>
        /// <param name="systemParameterName">The system parameter name key</param>
        /// <param name="context">The data access context</param>
        /// <returns>The specific system parameter log entries list</returns>
        List<SystemParameterLogEntry> GetLogEntries(string systemParameterName, DataAccessContext context);

        /// <summary>
        /// Determines whether a calculated number representing the log entries to be cleaned for a specific system parameter is valid (0, 1 or 2) 
        /// </summary>
        /// <param name="systemParameterName">The system parameter name</param>
        /// <param name="entriesCount">The calculated number representing the number of log entries to be cleaned</param>
        /// <param name="context">The context</param>
        /// <returns>true if the number is valid; otherwise, false</returns>
        bool IsValidSystemParameterLogEntriesCount(string systemParameterName, int entriesCount, DataAccessContext context);

        /// <summary>
        /// Determines whether a calculated number representing the log entries to be cleaned for all system parameters is valid (0, 1 or 2) 
        /// </summary>
        /// <param name="entriesCount">The calculated number representing the number of log entries to be cleaned</param>
        /// <param name="context">The context</param>
        /// <returns>true if the number is valid; otherwise, false</returns>
        bool IsValidAllSystemParametersLogEntriesCount(int entriesCount, DataAccessContext context);

        /// <summary>
        /// Gets the log value for a system parameter until a specific log date
        /// </summary>
        /// <param name="systemParameterName">The system parameter name</param>
        /// <param name="logDate">The log date</param>
        /// <param name="context">Data context</param>
        string GetSystemParameterLogValue(string systemParameterName, DateTime logDate, DataAccessContext context);

        /// <summary>
        /// Determines whether a specified system parameter can be updated
        /// </summary>
        /// <param name="systemParameterName">The system parameter name</param>
        /// <param name="context">The context</param>
        /// <returns>true if the system parameter can be updated; otherwise, false</returns>
        bool CanUpdateSystemParameter(string systemParameterName, DataAccessContext context);

        /// <summary>
        /// Determines whether a specified system parameter is a common one across the product ecosystem
        /// </summary>
        /// <param name="systemParameterName">The system parameter name</param>
        /// <param name="context">The context</param>
        /// <returns>true if the system parameter is common; otherwise, false</returns>
        bool IsCommonSystemParameter(string systemParameterName, DataAccessContext context);
    }
}
