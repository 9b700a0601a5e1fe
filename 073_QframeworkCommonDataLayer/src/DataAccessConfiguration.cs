/*
 * Reads database settings from an XML element into private fields once, in the constructor, and
 * builds a provider-specific connection string from them on demand. The root element supplies
 * DataProvider as an attribute, and the optional child elements Database, Authentication,
 * ConnectionPool and Options supply the rest; a missing child leaves its fields at their initial
 * values. GetConnectionString switches on the parsed provider, adds a key only when its value is
 * set or differs from its default, and stores the result in _connString, so the first successful
 * call fixes the string for the object's lifetime.
 */
using System;
using System.Data.Common;
using System.Xml;
using Qframework.Common.Exceptions;
using Qframework.Common.Security.Cryptography;

namespace Qframework.Common.DataLayer
{
    /// <summary>
    /// No property has a setter and fields are assigned only in the constructor, so the connection
    /// string cached by GetConnectionString matches the settings it was built from.
    /// </summary>
    public class DataAccessConfiguration
    {
        private bool _integratedAuthentication;
        private int _connectionTimeout;
        private bool _validateConnection;
        private int _connectionLifeTime;
        private bool _statementCachePurge;
        /// <summary>
        /// -1 marks the statement cache size as unset; GetConnectionString writes Statement Cache
        /// Size only when the value is above -1, so a configured 0 is still written.
        /// </summary>
        private int _statementCacheSize = -1;
        private int _decrPoolSize;
        private int _incrPoolSize;
        private int _minPoolSize;
        private int _maxPoolSize;
        /// <summary>
        /// Null until GetConnectionString first succeeds; it then holds the built string, including
        /// string.Empty for provider None.
        /// </summary>
        private string _connString;

        /// <summary>
        /// String settings start as string.Empty rather than null, so the IsNullOrWhiteSpace checks
        /// in GetConnectionString treat an absent attribute the same as a blank one.
        /// </summary>
        private string _serverName = string.Empty;
        private string _database = string.Empty;
        private string _attachDBFileName = string.Empty;
        private string _failoverPartner = string.Empty;
        private string _dataProvider = string.Empty;
        private string _userName = string.Empty;
        private string _password = string.Empty;
        private string _pooling = string.Empty;
        private string _persistSecurityInfo = string.Empty;
        private string _proxyUserId = string.Empty;
        private string _proxyPassword = string.Empty;
        private string _dbaPrivilege = string.Empty;
        /// <summary>
        /// Defaults to true, unlike the other flags, so Metadata Pooling is written only when
        /// Options explicitly sets it to something other than true.
        /// </summary>
        private bool _metadataPooling = true;
        private string _enlist = string.Empty;

        /// <summary>
        /// Optional attributes are read through GetNamedItem with a null check before Value.
        /// DataProvider, Server and IntegratedSecurity are read directly, so each must be present
        /// once its element exists. Numeric values use Convert.ToInt32 and throw on non-numeric or
        /// out-of-range text.
        /// </summary>
        public DataAccessConfiguration(XmlNode xmlConfig)
        {
            if (xmlConfig == null)
                throw new TechnicalException(Qframework.Common.DataLayer.Properties.Resources.DataAccessConfigurationCannotBeNull);

            // DataProvider is a required attribute of the root element; its raw text is kept and
            // parsed to the enum only when DataProviderType is read.
            _dataProvider = xmlConfig.Attributes.GetNamedItem("DataProvider").Value;

            XmlNode tempNode;
            // SelectSingleNode with a bare name matches the first direct child element of that
            // name, so each section must sit immediately under xmlConfig.
            XmlNode databaseNode = xmlConfig.SelectSingleNode("Database");
            if (databaseNode != null)
            {
                // Server is required within a Database element; the Database, AttachDBFileName and
                // FailoverPartner attributes are optional and stay string.Empty when absent.
                _serverName = databaseNode.Attributes.GetNamedItem("Server").Value;
                tempNode = databaseNode.Attributes.GetNamedItem("Database");
                if (tempNode != null)
                    _database = tempNode.Value;
                tempNode = databaseNode.Attributes.GetNamedItem("AttachDBFileName");
                if (tempNode != null)
                    _attachDBFileName = tempNode.Value;
                tempNode = databaseNode.Attributes.GetNamedItem("FailoverPartner");
                if (tempNode != null)
                    _failoverPartner = tempNode.Value;
            }

            XmlNode authenticationNode = xmlConfig.SelectSingleNode("Authentication");
            if (authenticationNode != null)
            {
                // Only a case-insensitive "true" turns on integrated security; any other value,
                // such as "yes" or "1", leads to reading SQL credentials below.
                _integratedAuthentication = authenticationNode.Attributes.GetNamedItem("IntegratedSecurity").Value.ToLower() == "true";
                if (!_integratedAuthentication)
                {
                    // Credentials come in one of two forms, checked in this order: UserName and
                    // Password child elements, or attributes of the same names on the
                    // Authentication element. With child elements, Password must exist and carry
                    // an Encrypted attribute, and the comparison with "true" here is
                    // case-sensitive, so "True" leaves the text as read.
                    if (authenticationNode["UserName"] != null)
                    {
                        _userName = authenticationNode["UserName"].InnerText;
                        if (authenticationNode["Password"].Attributes["Encrypted"].Value == "true")
                        {
                            try
                            {
                                // The stored text is passed to DataProtectionHelper.UnprotectData;
                                // a CryptographicException from it is rethrown as a
                                // TechnicalException with the original kept as the inner
                                // exception.
                                _password = DataProtectionHelper.UnprotectData(authenticationNode["Password"].InnerText);
                            }
                            catch (System.Security.Cryptography.CryptographicException ex)
                            {
                                throw new TechnicalException(Qframework.Common.DataLayer.Properties.Resources.CannotUnencryptPassword, ex);
                            }
                        }
                        else
                            _password = authenticationNode["Password"].InnerText;
                    }
                    else
                    {
                        // Attribute form: each value is optional and stays string.Empty when
                        // missing, which keeps it out of the connection string.
                        tempNode = authenticationNode.Attributes.GetNamedItem("UserName");
                        if (tempNode != null)
                            _userName = tempNode.Value;
                        tempNode = authenticationNode.Attributes.GetNamedItem("Password");
                        if (tempNode != null)
                            _password = tempNode.Value;
                    }
                }

                // These attributes are read whether or not integrated security is on;
                // GetConnectionString uses them only in its Oracle branch.
                tempNode = authenticationNode.Attributes.GetNamedItem("PersistSecurityInfo");
                if (tempNode != null)
                    _persistSecurityInfo = tempNode.Value;

                tempNode = authenticationNode.Attributes.GetNamedItem("ProxyUserId");
                if (tempNode != null)
                    _proxyUserId = tempNode.Value;
                tempNode = authenticationNode.Attributes.GetNamedItem("ProxyPassword");
                if (tempNode != null)
                    _proxyPassword = tempNode.Value;
                tempNode = authenticationNode.Attributes.GetNamedItem("DbaPrivilege");
                if (tempNode != null)
                    _dbaPrivilege = tempNode.Value;
            }


            // Pool sizes and times left at 0, the default when an attribute is absent, are treated
            // as unset and omitted from the Oracle string. The exception is ConnectionTimeout,
            // which falls back to 20 there.
            XmlNode connectionPoolNode = xmlConfig.SelectSingleNode("ConnectionPool");
            if (connectionPoolNode != null)
            {
                tempNode = connectionPoolNode.Attributes.GetNamedItem("ConnectionTimeout");
                if (tempNode != null)
                    _connectionTimeout = Convert.ToInt32(tempNode.Value);
                tempNode = connectionPoolNode.Attributes.GetNamedItem("ValidateConnection");
                if (tempNode != null)
                    _validateConnection = tempNode.Value.ToLower() == "true";
                tempNode = connectionPoolNode.Attributes.GetNamedItem("ConnectionLifetime");
                if (tempNode != null)
                    _connectionLifeTime = Convert.ToInt32(tempNode.Value);
                // Pooling stays a string so the configured text is passed through as written; when
                // it is blank, the Oracle string gets an explicit false.
                tempNode = connectionPoolNode.Attributes.GetNamedItem("Pooling");
                if (tempNode != null)
                    _pooling = tempNode.Value;
                tempNode = connectionPoolNode.Attributes.GetNamedItem("StatementCachePurge");
                if (tempNode != null)
                    _statementCachePurge = tempNode.Value.ToLower() == "true";
                tempNode = connectionPoolNode.Attributes.GetNamedItem("StatementCacheSize");
                if (tempNode != null)
                    _statementCacheSize = Convert.ToInt32(tempNode.Value);
                tempNode = connectionPoolNode.Attributes.GetNamedItem("DecrPoolSize");
                if (tempNode != null)
                    _decrPoolSize = Convert.ToInt32(tempNode.Value);
                tempNode = connectionPoolNode.Attributes.GetNamedItem("IncrPoolSize");
                if (tempNode != null)
                    _incrPoolSize = Convert.ToInt32(tempNode.Value);
                tempNode = connectionPoolNode.Attributes.GetNamedItem("MinPoolSize");
                if (tempNode != null)
                    _minPoolSize = Convert.ToInt32(tempNode.Value);
                tempNode = connectionPoolNode.Attributes.GetNamedItem("MaxPoolSize");
                if (tempNode != null)
                    _maxPoolSize = Convert.ToInt32(tempNode.Value);
            }

            // Enlist is passed through verbatim when non-blank; MetadataPooling changes the output
            // only when it is set to something other than a case-insensitive "true".
            XmlNode optionsNode = xmlConfig.SelectSingleNode("Options");
            if (optionsNode != null)
            {
                tempNode = optionsNode.Attributes.GetNamedItem("Enlist");
                if (tempNode != null)
                    _enlist = tempNode.Value;
                tempNode = optionsNode.Attributes.GetNamedItem("MetadataPooling");
                if (tempNode != null)
                    _metadataPooling = tempNode.Value.ToLower() == "true";
            }
        }

        public int ConnectionTimeout
        {
            get
            {
                return _connectionTimeout;
            }
        }

        public string DataProvider
        {
            get
            {
                return _dataProvider;
            }
        }

        /// <summary>
        /// Parses the raw DataProvider text with GlobalizationHelper.ParseEnum on every read;
        /// nothing is stored, so each access parses again.
        /// </summary>
        public DataProvider DataProviderType
        {
            get
            {
                return GlobalizationHelper.ParseEnum<DataProvider>(this.DataProvider);
            }
        }


        public string ServerName
        {
            get
            {
                return _serverName;
            }
        }

        public string Database
        {
            get
            {
                return _database;
            }
        }

        public string AttachDBFileName
        {
            get
            {
                return _attachDBFileName;
            }
        }

        public string FailoverPartner
        {
            get
            {
                return _failoverPartner;
            }
        }

        public string UserName
        {
            get
            {
                return _userName;
            }
        }

        /// <summary>
        /// Holds the output of UnprotectData when the Password element was marked Encrypted="true",
        /// otherwise the text exactly as configured.
        /// </summary>
        public string Password
        {
            get
            {
                return _password;
            }
        }


        public bool IntegratedAuthentication
        {
            get
            {
                return _integratedAuthentication;
            }
        }


        public bool ValidateConnection
        {
            get
            {
                return _validateConnection;
            }
        }

        public int ConnectionLifetime
        {
            get
            {
                return _connectionLifeTime;
            }
        }


        public string Pooling
        {
            get
            {
                return _pooling;
            }
        }

        public bool StatementCachePurge
        {
            get
            {
                return _statementCachePurge;
            }
        }

        public int StatementCacheSize
        {
            get
            {
                return _statementCacheSize;
            }
        }

        public int DecrPoolSize
        {
            get
            {
                return _decrPoolSize;
            }
        }

        public int IncrPoolSize
        {
            get
            {
                return _incrPoolSize;
            }
        }

        public int MinPoolSize
        {
            get
            {
                return _minPoolSize;
            }
        }

        public int MaxPoolSize
        {
            get
            {
                return _maxPoolSize;
            }
        }


        public string PersistSecurityInfo
        {
            get
            {
                return _persistSecurityInfo;
            }
        }

        public string ProxyUserId
        {
            get
            {
                return _proxyUserId;
            }
        }

        public string ProxyPassword
        {
            get
            {
                return _proxyPassword;
            }
        }

        public string DbaPrivilege
        {
            get
            {
                return _dbaPrivilege;
            }
        }


        public string Enlist
        {
            get
            {
                return _enlist;
            }
        }

        public bool MetadataPooling
        {
            get
            {
                return _metadataPooling;
            }
        }

        /// <summary>
        /// Builds the string with DbConnectionStringBuilder, which quotes values as needed and
        /// joins key=value pairs with semicolons. The first successful result is stored and
        /// returned unchanged by later calls. An unsupported provider throws on every call because
        /// nothing is stored before the throw.
        /// </summary>
        public string GetConnectionString()
        {
            if (_connString != null)
                return _connString;

            switch (this.DataProviderType)
            {
                // Provider None yields an empty string, which is stored like any other result, so
                // later calls return it without switching again.
                case Qframework.Common.DataLayer.DataProvider.None:
                    _connString = string.Empty;
                    break;

                // Example: Server=db1, Database=app, IntegratedSecurity=true and no ConnectionPool
                // element give Integrated Security=SSPI, Initial Catalog=app, Data Source=db1 and
                // MultipleActiveResultSets set to true, with no credentials and no timeout key.
                case Qframework.Common.DataLayer.DataProvider.SqlServer:
                    {
                        // Common attributes between integrated security or normal authentiation
                        DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
                        // Integrated Security is always written, as SSPI or False; User ID and
                        // Password are added only when integrated security is off and the value is
                        // not blank.
                        builder.Add("Integrated Security", IntegratedAuthentication ? "SSPI" : "False");
                        if (!IntegratedAuthentication)
                        {

                            if (!string.IsNullOrWhiteSpace(UserName))
                                builder.Add("User ID", UserName);
                            if (!string.IsNullOrWhiteSpace(Password))
                                builder.Add("Password", Password);
                        }
                        if (!string.IsNullOrWhiteSpace(Database))
                            builder.Add("Initial Catalog", Database);
                        if (!string.IsNullOrWhiteSpace(AttachDBFileName))
                            builder.Add("AttachDBFileName", AttachDBFileName);
                        if (!string.IsNullOrWhiteSpace(FailoverPartner))
                            builder.Add("Failover Partner", FailoverPartner);
                        // Data Source is added even when ServerName is empty, which happens when
                        // there is no Database element. MARS is always enabled, and Connect
                        // Timeout appears only for a positive configured value.
                        builder.Add("Data Source", ServerName);
                        builder.Add("MultipleActiveResultSets", true);
                        if (ConnectionTimeout > 0)
                            builder.Add("Connect Timeout", ConnectionTimeout);
                        _connString = builder.ToString();
                    }
                    break;
                case Qframework.Common.DataLayer.DataProvider.Oracle:
                    {
                        // For Oracle the Database attribute, not Server, becomes the Data Source.
                        // Integrated authentication only suppresses the credentials here; no
                        // Integrated Security key is written.
                        DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
                        builder.Add("Data Source", Database);
                        if (!IntegratedAuthentication)
                        {
                            if (!string.IsNullOrWhiteSpace(UserName))
                                builder.Add("User ID", UserName);
                            if (!string.IsNullOrWhiteSpace(Password))
                                builder.Add("Password", Password);
                        }
                        if (!string.IsNullOrWhiteSpace(Pooling))
                            builder.Add("Pooling", Pooling);
                        else
                            builder.Add("Pooling", false);
                        if (!string.IsNullOrWhiteSpace(PersistSecurityInfo))
                            builder.Add("Persist Security Info", PersistSecurityInfo);
                        if (!string.IsNullOrWhiteSpace(ProxyUserId))
                            builder.Add("Proxy User Id", ProxyUserId);
                        if (!string.IsNullOrWhiteSpace(ProxyPassword))
                            builder.Add("Proxy Password", ProxyPassword);
                        if (!string.IsNullOrWhiteSpace(DbaPrivilege))
                            builder.Add("DBA Privilege", DbaPrivilege);
                        // Connection Timeout is always written and falls back to 20 when the
                        // configured value is zero or negative, so 0 gives 20 and 45 gives 45.
                        // Validate Connection is written as true.
                        builder.Add("Connection Timeout", ConnectionTimeout > 0 ? ConnectionTimeout : 20);
                        builder.Add("Validate Connection", true);
                        if (ConnectionLifetime > 0)
                            builder.Add("Connection Lifetime", ConnectionLifetime);
                        // Each remaining key is added only when it differs from its unset value.
                        // StatementCachePurge appears only when true, the pool sizes and
                        // Connection Lifetime only when positive, Statement Cache Size from 0
                        // upward, and Metadata Pooling only when false.
                        if (StatementCachePurge)
                            builder.Add("Statement Cache Purge", StatementCachePurge);
                        if (StatementCacheSize > -1)
                            builder.Add("Statement Cache Size", StatementCacheSize);
                        if (DecrPoolSize > 0)
                            builder.Add("Decr Pool Size", DecrPoolSize);
                        if (IncrPoolSize > 0)
                            builder.Add("Incr Pool Size", IncrPoolSize);
                        if (MinPoolSize > 0)
                            builder.Add("Min Pool Size", MinPoolSize);
                        if (MaxPoolSize > 0)
                            builder.Add("Max Pool Size", MaxPoolSize);
                        if (!string.IsNullOrWhiteSpace(Enlist))
                            builder.Add("Enlist", Enlist);
                        if (!MetadataPooling)
                            builder.Add("Metadata Pooling", MetadataPooling);
                        _connString = builder.ToString();
                    }
                    break;
                // Odbc shares the default branch, so it is rejected like any unknown value; the
                // message is looked up for the current thread's CurrentCulture.
                case Qframework.Common.DataLayer.DataProvider.Odbc:
                default:
                    throw new TechnicalException(CommonDataResources.ResourceManager.GetString("UnsupportedDataProvider", System.Threading.Thread.CurrentThread.CurrentCulture));
            }

            return _connString;
        }
    }
}
