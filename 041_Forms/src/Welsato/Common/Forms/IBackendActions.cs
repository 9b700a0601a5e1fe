/*
 * Declares the backend call that returns security members for a list request as a typed data
 * table.
 */
using System.Windows.Forms;
using Fennorix.BusinessLayer.Messages.Security;

namespace Welsato.Common.Forms
{
   public interface IBackendActions
   {
      SecurityMemberMessage.SecurityMemberDataTable GetSecurityMembers(SecurityMembersListRequest req);
   }
}
