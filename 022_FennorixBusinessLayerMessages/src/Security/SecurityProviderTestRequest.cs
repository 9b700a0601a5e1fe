/*
 * Serializable request that bundles the values for testing a security provider. These are
 * directory names in NetBIOS and fully qualified form, a service type, extra provider info,
 * optional client and directory IDs, an audience string, a user name and password bytes. Each
 * property only reads or writes its own field.
 */
using Qframework.BackEnd.Messages;
using System;

namespace Fennorix.BusinessLayer.Messages.Security
{
    /// <summary>
    /// Contains the credentials and connection information that is used to test a security provider.
    /// </summary>
    [Serializable]
    public class SecurityProviderTestRequest : BaseRequestWithSession
    {
        string _netBiosName;
        public string NetBiosName
        {
            get { return _netBiosName; }
            set { _netBiosName = value; }
        }
        string _fqdn;
        public string Fqdn
        {
            get { return _fqdn; }
            set { _fqdn = value; }
        }
        /// <summary>
        /// This is an enum value type, so it holds the enum's zero value when unset rather than
        /// null.
        /// </summary>
        Qframework.Common.DirectoryServicesType _serviceType;
        public Qframework.Common.DirectoryServicesType ServiceType
        {
            get { return _serviceType; }
            set { _serviceType = value; }
        }
        string _providerAdditionalInfo;
        public string ProviderAdditionalInfo
        {
            get { return _providerAdditionalInfo; }
            set { _providerAdditionalInfo = value; }
        }
        /// <summary>
        /// Nullable, so an absent client ID stays null and is distinct from Guid.Empty.
        /// </summary>
        Guid? _clientId;
        public Guid? ClientId
        {
            get { return _clientId; }
            set { _clientId = value; }
        }
        string _userName;
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        Guid? _directoryId;
        public Guid? DirectoryId
        {
            get { return _directoryId; }
            set { _directoryId = value; }
        }
        string _authorityAudience;
        public string AuthorityAudience
        {
            get { return _authorityAudience; }
            set { _authorityAudience = value; }
        }
        /// <summary>
        /// The getter hands back the same array reference it stores, so a caller's later changes to
        /// that array show up in this request.
        /// </summary>
        byte[] _password;
        public byte[] Password
        {
            get { return _password; }
            set { _password = value; }
        }
    }
}
