/*
 * Chooses the directory implementation for a configured security provider. The row-based
 * GetService parses the provider's service type text into DirectoryServicesType. When
 * AdditionalInfo is not empty, it loads that text as XML and passes on the root element as extra
 * configuration. The typed overload then creates the matching class, and any type it does not list
 * falls back to NTDomain. GetTreeBrowser repeats the same parsing but supports only the
 * ActiveDirectory and Ldap types.
 */
using System;
using Fennorix.BusinessLayer.DirectoryServices.Interfaces;
using Fennorix.BusinessLayer.Messages.Security;
using Qframework.Common;
using System.Xml;

namespace Fennorix.BusinessLayer.DirectoryServices
{
    public class DirectoryServiceFactory
    {
        /// <summary>
        /// Obtiene un objeto para realizar acciones sobre un modelo de autenticación de un proveedor de seguridad activo del sistema.
        /// </summary>
        /// <param name="provider">Objeto que contiene los datos del perfil de acceso</param>
        /// <returns>El objeto que sabe hacer acciones sobre el perfil de acceso indicado</returns>
        public static IDirectoryService GetService(SecurityProviderMessage.SecurityProviderRow provider)
        {
            DirectoryServicesType serviceType = GlobalizationHelper.ParseEnum<DirectoryServicesType>(provider.ServiceType);
            XmlNode dirConfigInfo = null;
            if (!string.IsNullOrEmpty(provider.AdditionalInfo))
            {
                XmlDocument doc = new XmlDocument();
                // LoadXml throws on malformed text, so an invalid AdditionalInfo makes the whole
                // call fail instead of producing a service without configuration.
                doc.LoadXml(provider.AdditionalInfo);
                dirConfigInfo = doc.DocumentElement;
            }

            // The cloud settings are forwarded for every provider, but only the
            // AzureActiveDirectory branch reads them.
            return GetService(serviceType, provider.FQDN, provider.NetBiosName, dirConfigInfo, provider.ClientId, provider.AuthorityAudience, provider.DirectoryId);
        }

        public static IDirectoryService GetService(DirectoryServicesType serviceType, string fqdn, string netBiosName,
            XmlNode dirConfigInfo, Guid? clientId = null, string authorityAudience = null, Guid? directoryId = null)
        {
            switch (serviceType)
            {
                case DirectoryServicesType.ActiveDirectory:
                    return new ActiveDirectory(fqdn, dirConfigInfo);
                case DirectoryServicesType.Ldap:
                    return new Ldap(fqdn, netBiosName, dirConfigInfo);
                case DirectoryServicesType.AzureActiveDirectory:
                    // clientId.Value throws InvalidOperationException when no client id was
                    // supplied, so this type requires one.
                    return new AzureActiveDirectory(clientId.Value, authorityAudience, directoryId);
                case DirectoryServicesType.FennorixAuth:
                    return new FennorixAuth();
                default:
                    // Any type not listed above, including an enum value with no case, gets an
                    // NTDomain built from the NetBIOS name alone.
                    return new NTDomain(netBiosName);
            }
        }

        public static IDirectoryTreeBrowser GetTreeBrowser(SecurityProviderMessage.SecurityProviderRow provider)
        {
            DirectoryServicesType serviceType = GlobalizationHelper.ParseEnum<DirectoryServicesType>(provider.ServiceType);
            XmlNode dirConfigInfo = null;
            if (!string.IsNullOrEmpty(provider.AdditionalInfo))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(provider.AdditionalInfo);
                dirConfigInfo = doc.DocumentElement;
            }

            switch (serviceType)
            {
                case DirectoryServicesType.ActiveDirectory:
                    return new ActiveDirectory(provider.FQDN, dirConfigInfo);
                case DirectoryServicesType.Ldap:
                    return new Ldap(provider.FQDN, provider.NetBiosName, dirConfigInfo);
                // Every other type, including AzureActiveDirectory and FennorixAuth, has no tree
                // browser here.
                default:
                    throw new NotSupportedException();
            }
        }

    }
}
