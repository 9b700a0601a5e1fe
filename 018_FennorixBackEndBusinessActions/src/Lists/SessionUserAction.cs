using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Security;
using Fennorix.DataLayer;
using Qframework.BackEnd.BusinessActions;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.Lists
{
    /// <summary>
    /// An action of the lists area, run for the user of the session its request carries: the
    /// pipeline hands on only the session, so its user and tenant are read from it here (and kept
    /// in the operation's variables for the actions it calls).
    /// </summary>
    public abstract class SessionUserAction : BaseActionWithSession
    {
        protected SessionUserAction(Guid actionId) : base(actionId)
        {
        }

        public override void Initialize(Guid actionId)
        {
            base.Initialize(actionId);
            if (UserId != Guid.Empty || SessionId == Guid.Empty)
                return;
            var session = new SessionInfo { Id = SessionId };
            using (var context = new DataAccessContext())
            {
                DataAdapterFactory.Instance.GetSessionDataAdapter(Guid.Empty).Fill(session, context);
            }
            if (session.UserId == Guid.Empty)
                throw new SessionExpiredException(Qframework.Common.Properties.Resources.SessionExpired);
            UserId = session.UserId;
            TenantId = session.TenantId;
            Parameters["UserId"] = UserId.ToString();
            Parameters["TenantId"] = TenantId.ToString();
        }

        /// <summary>
        /// The user of the session.
        /// </summary>
        protected User CurrentUser
        {
            get { return new User(UserId) { TenantId = TenantId }; }
        }

        /// <summary>
        /// The users whose work the current user does as their substitute; none are kept yet.
        /// </summary>
        protected IEnumerable<Guid> SubstitutedMembers
        {
            get { return Enumerable.Empty<Guid>(); }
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
