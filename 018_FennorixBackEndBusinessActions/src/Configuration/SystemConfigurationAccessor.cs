using System;
using System.Collections.Generic;
using System.IO;
using Fennorix.Common.Configuration;
using Qframework.Common.Configuration;

namespace Fennorix.BackEnd.BusinessActions.Configuration
{
    /// <summary>
    /// The back-end's system configuration: SystemConfiguration.config in the system folder. A
    /// tenant's parameters are the installation's parameters.
    /// </summary>
    public class SystemConfigurationAccessor : SystemConfigurationFileAccessor, IFennorixSystemConfigurationAccessor
    {
        public const string FileName = "SystemConfiguration.config";

        /// <summary>
        /// The file is always SystemConfiguration.config directly under the given system folder.
        /// </summary>
        public SystemConfigurationAccessor(string systemPath) : base(Path.Combine(systemPath, FileName))
        {
        }

        /// <summary>
        /// The tenant id is ignored here and in every tenant overload below, because all tenants
        /// share the one file.
        /// </summary>
        public void Initialize(Guid tenantId)
        {
            Initialize();
        }

        public void InitializeAllTenants()
        {
            Initialize();
        }

        public string GetPublicSystemParameter(string name, Guid tenantId)
        {
            // The cast picks the string overload, so null is passed as the default.
            return GetSystemParameter(name, (string)null);
        }

        public bool GetSystemParameterBool(string name, Guid tenantId, bool defaultValue = false)
        {
            return GetSystemParameter(name, defaultValue);
        }

        public int GetSystemParameterInt(string name, Guid tenantId, int defaultValue = 0)
        {
            return GetSystemParameter(name, defaultValue);
        }

        public string GetSystemParameterString(string name, Guid tenantId, string defaultValue = "")
        {
            return GetSystemParameter(name, defaultValue);
        }

        public string GetCustomParameter(string name, Guid tenantId, string defaultValue = "")
        {
            // A null from the file lookup gives defaultValue.
            return GetCustomParameter(name) ?? defaultValue;
        }

        public string GetFileSystemParameter(string name, string defaultValue)
        {
            return GetSystemParameter(name, defaultValue);
        }

        public string GetFileCustomParameter(string name)
        {
            return GetCustomParameter(name);
        }

        public SystemParameterMessage GetSystemParameterMessage(string name, Guid tenantId)
        {
            return GetSystemParameterMessage(name);
        }

        public Dictionary<string, SystemParameterMessage> GetAllSystemParametersDictionary(Guid tenantId)
        {
            return GetAllSystemParametersDictionary();
        }

        public void Refresh(string name, Guid tenantId)
        {
            // Refreshes the name in the shared file, whatever the tenant.
            Refresh(name);
        }
    }
}
