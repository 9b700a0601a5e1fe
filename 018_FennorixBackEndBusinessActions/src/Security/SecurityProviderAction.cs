using System;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.BusinessLayer.Security;
using Fennorix.DataLayer;
using Qframework.BackEnd.BusinessActions;
using Qframework.BackEnd.Messages;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Security
{
    /// <summary>
    /// The directories the session's tenant's users log on against.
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
    }
}
