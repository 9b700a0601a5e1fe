using Fennorix.BusinessLayer.DirectoryServices.Interfaces;
using Fennorix.BusinessLayer.Organization;
using Fennorix.DataLayer;
using Qframework.Common.DataLayer;
using Qframework.Common.Security.Cryptography;
using System;
using System.Linq;

namespace Fennorix.BusinessLayer.DirectoryServices
{
    /// <summary>
    /// Validates the platform's own users: the users of the default tenant, found by login name,
    /// whose stored password hash matches. A disabled user cannot sign in.
    /// </summary>
    public class FennorixAuth : IDirectoryService
    {
        #region IDirectoryService
        public bool LogOnUser(string userName, string password, out string localLogon)
        {
            // On any failure, localLogon stays the name as given. Only a successful sign-in sets
            // the stored login name.
            localLogon = userName;
            if (string.IsNullOrEmpty(password))
            {
                return false;
            }

            User user = FindUser(userName);
            if (user == null || !user.Enabled || !PasswordHasher.Verify(password, user.PasswordHash))
            {
                return false;
            }

            localLogon = user.LoginName;
            return true;
        }

        public bool ExistsUser(string userName)
        {
            return FindUser(userName) != null;
        }
        #endregion

        private static User FindUser(string loginName)
        {
            if (string.IsNullOrEmpty(loginName))
            {
                return null;
            }

            using (var context = new DataAccessContext())
            {
                // Users are looked up only in the default tenant. Single throws when no tenant, or
                // more than one, is marked default.
                Guid tenantId = DataAdapterFactory.Instance.GetTenantDataAdapter().GetTenants(context).Single(t => t.IsDefault).Id;
                var user = new User { LoginName = loginName };
                // The user is returned only when the adapter reports that it found and filled it.
                return DataAdapterFactory.Instance.GetUserDataAdapter(tenantId).FillForLogon(user, context) ? user : null;
            }
        }
    }
}
