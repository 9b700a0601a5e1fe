using System.Collections.Generic;
using System.Linq;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.BusinessLayer.Organization;
using Fennorix.DataLayer;
using Qframework.BusinessLayer.Messages.Security;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Organization
{
    /// <summary>
    /// The portal's reads and changes of the current user's own: the work queues the user belongs
    /// to (enabled work-queue nodes whose users, those of the nodes below included, hold the user),
    /// and the user's push subscriptions deleted or one of them deactivated.
    /// </summary>
    public partial class UserAction
    {
        public List<SimpleSecurityMemberMessage> GetMyWorkQueues()
        {
            using (var context = new DataAccessContext())
            {
                var nodes = DataAdapterFactory.Instance.GetOrganizationNodeDataAdapter(TenantId);
                return nodes.GetMembers(context).OfType<OrganizationNode>().Where(node => node.IsWorkQueue && node.Enabled && nodes.GetNodeUsers(node.Id, context).Contains(UserId))
                    .Select(SecurityMemberAction.ToSimpleMessage).ToList();
            }
        }

        public void DeleteNotificationSubscriptions()
        {
            using (var context = new DataAccessContext())
            {
                DataAdapterFactory.Instance.GetNotificationSubscriptionDataAdapter(TenantId).DeleteUserNotificationSubscriptions(UserId, context);
            }
        }

        public void DeactivateNotificationSubscription(string subscriptionToken)
        {
            using (var context = new DataAccessContext())
            {
                DataAdapterFactory.Instance.GetNotificationSubscriptionDataAdapter(TenantId).SetIsActive(subscriptionToken, false, context);
            }
        }
    }
}
