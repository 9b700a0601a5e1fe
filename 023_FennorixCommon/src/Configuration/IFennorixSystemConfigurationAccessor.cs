/*
 * Declares per-tenant access to system configuration: parameters are looked up by a name plus a
 * tenant Guid, typed getters take a fallback value, a whole tenant can be read as one dictionary,
 * and file-based parameters are read with no tenant at all.
 */
using System;
using System.Collections.Generic;
using Qframework.Common.Configuration;

namespace Fennorix.Common.Configuration
{
    public interface IFennorixSystemConfigurationAccessor : ISystemConfigurationAccessorBase
    {
        void Initialize(Guid tenantId);

        void InitializeAllTenants();

        string GetPublicSystemParameter(string name, Guid tenantId);

        bool GetSystemParameterBool(string name, Guid tenantId, bool defaultValue = false);

        int GetSystemParameterInt(string name, Guid tenantId, int defaultValue = 0);

        string GetSystemParameterString(string name, Guid tenantId, string defaultValue = "");

        string GetCustomParameter(string name, Guid tenantId, string defaultValue = "");

        /// <summary>
        /// Unlike the tenant getters, this file read has no optional fallback, so every caller must
        /// supply one.
        /// </summary>
        string GetFileSystemParameter(string name, string defaultValue);

        string GetFileCustomParameter(string name);

        SystemParameterMessage GetSystemParameterMessage(string name, Guid tenantId);

        List<SystemParameterMessage> GetFileSystemParameters();

        Dictionary<string, SystemParameterMessage> GetAllSystemParametersDictionary(Guid tenantId);

        void Refresh(string name, Guid tenantId);
    }
}
