using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Packages;
using Fennorix.DataLayer;
using Qframework.BackEnd.BusinessActions;
using Qframework.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Lists
{
    /// <summary>
    /// An action of the lists area, run for the user of the session its request carries (the
    /// Session pipeline puts the user and tenant in the operation's variables).
    /// </summary>
    public abstract class SessionUserAction : BaseActionWithSession
    {
        protected SessionUserAction(Guid actionId) : base(actionId)
        {
        }

        /// <summary>
        /// The user of the session.
        /// </summary>
        protected User CurrentUser
        {
            get { return new User(UserId) { TenantId = TenantId }; }
        }

        /// <summary>
        /// The users whose work the current user does now, as their substitute.
        /// </summary>
        protected IEnumerable<Guid> SubstitutedMembers
        {
            get
            {
                DateTime now = TimestampFactory.Instance.UTCNow;
                using (var context = new DataAccessContext())
                {
                    return DataAdapterFactory.Instance.GetUserDataAdapter(TenantId).GetSubstitutions(UserId, true, context)
                        .Where(s => s.From <= now && now <= s.To).Select(s => s.UserId).Distinct().ToList();
                }
            }
        }

        /// <summary>
        /// The package a request names, as the data adapters take it.
        /// </summary>
        protected static PackageBase PackageOf(Guid packageId)
        {
            return new Package(packageId);
        }

        /// <summary>
        /// The package of a request as a list of packages to read; empty (all packages) for none.
        /// </summary>
        protected static List<Guid> PackageList(Guid packageId)
        {
            return packageId == Guid.Empty ? new List<Guid>() : new List<Guid> { packageId };
        }
    }
}
