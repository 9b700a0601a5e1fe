using System;

namespace Fennorix.BPM.Mvc.Models.ComponentIntegration
{
    /// <summary>
    /// A database connection parameter: provider, connection string and the parts read from it.
    /// </summary>
    [Serializable]
    public class DatabaseConnectionPropertiesModel : ConnectionPropertiesBaseModel
    {
        public string Provider { get; set; }

        public string ConnectionString { get; set; }

        public string Database { get; set; }

        public string ServerName { get; set; }

        public string DecryptedConnectionString => ConnectionString;

        public void SetDecryptedPassword(string password)
        {
            Password = password;
        }
    }
}
