using System;
using System.Text;
using System.Xml;
using Fennorix.BackEnd.BusinessActions.Properties;
using Fennorix.BusinessLayer.DirectoryServices;
using Fennorix.BusinessLayer.DirectoryServices.Interfaces;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.BusinessLayer.Security;
using Fennorix.DataLayer;
using Qframework.BackEnd.BusinessActions;
using Qframework.BackEnd.Messages;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.Security
{
    /// <summary>
    /// The directories the session's tenant's users log on against, reached through the directory
    /// services.
    /// </summary>
    public class SecurityProviderAction : BaseActionWithSession
    {
        public SecurityProviderAction(Guid actionId) : base(actionId)
        {
        }

        public override void Initialize(Guid actionId)
        {
            SessionParameters.Load(actionId);
            base.Initialize(actionId);
        }

        public SecurityProviderMessage GetSecurityProviders(VoidRequest req)
        {
            var message = new SecurityProviderMessage();
            using (var context = new DataAccessContext())
            {
                foreach (SecurityProvider provider in DataAdapterFactory.Instance.GetSecurityProviderDataAdapter(TenantId).GetProviders(context))
                {
                    SecurityProviderMessage.SecurityProviderRow row = message.SecurityProvider.NewSecurityProviderRow();
                    row.SecurityProviderId = provider.Id.ToString();
                    row.Name = provider.Name;
                    row.IsEnabled = provider.Enabled;
                    row.ServiceType = provider.DirectoryType;
                    row.FQDN = provider.Fqdn;
                    row.NetBiosName = provider.NetBiosName;
                    row.AdditionalInfo = provider.AdditionalInfo;
                    message.SecurityProvider.AddSecurityProviderRow(row);
                }
            }
            return message;
        }

        /// <summary>
        /// Logs the request's user on to the directory it describes (the password is UTF-8); a
        /// refused logon is refused with the product's message.
        /// </summary>
        public void TestSecurityProvider(SecurityProviderTestRequest req)
        {
            XmlNode additionalInfo = null;
            if (!string.IsNullOrEmpty(req.ProviderAdditionalInfo))
            {
                var document = new XmlDocument();
                document.LoadXml(req.ProviderAdditionalInfo);
                additionalInfo = document.DocumentElement;
            }
            IDirectoryService directory = DirectoryServiceFactory.GetService(req.ServiceType, req.Fqdn, req.NetBiosName, additionalInfo,
                req.ClientId, req.AuthorityAudience, req.DirectoryId);
            string localLogon;
            if (!directory.LogOnUser(req.UserName, req.Password == null ? null : Encoding.UTF8.GetString(req.Password), out localLogon))
                throw new FunctionalException(Resources.InvalidCredentials);
        }
    }
}
