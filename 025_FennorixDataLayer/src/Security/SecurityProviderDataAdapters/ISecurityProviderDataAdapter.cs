/*
 * Declares data access for SecurityProvider records. It covers existence and duplicate checks,
 * finding the default provider id, filling by FQDN or NetBIOS name, testing for OAuth or a given
 * DirectoryServicesType, listing all providers and switching the default flag.
 */
using System;
using System.Collections.Generic;
using Qframework.Common;
using Fennorix.BusinessLayer.Security;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Security.SecurityProviderDataAdapters
{
    public interface ISecurityProviderDataAdapter:IDataAdapter<SecurityProvider>
    {
        [ConnectionHandling(ConnectionState.Close)]
        bool Exists(SecurityProvider provider, DataAccessContext context);

        /// <summary>
        /// Returns only the Guid of the default provider, not the SecurityProvider itself.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        Guid GetDefaultSecurityProviderId(DataAccessContext context);

        /// <summary>
        /// The passed provider is both input and output, and the bool is the only other result.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        bool FillForFqdnOrNetBiosName(SecurityProvider provider, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<SecurityProvider> GetProviders(DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        bool ExistsOAuthProvider(Guid providerId, DataAccessContext context);

        /// <summary>
        /// Separate from Exists above: it takes the whole provider so its FQDN and NetBIOS name can
        /// be compared.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        bool ExistsProviderWithSameFQDNAndNetbiosName(SecurityProvider provider, DataAccessContext context);

        /// <summary>
        /// toggle sets the value and securityProviderId picks the provider, so this one call can
        /// set or clear the default flag.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        void ToggleIsDefault(bool toggle, Guid securityProviderId, DataAccessContext context);
        
        [ConnectionHandling(ConnectionState.Close)]
        bool ProviderIsOfServiceType(Guid providerId, DirectoryServicesType serviceType, DataAccessContext context);
    }
}
