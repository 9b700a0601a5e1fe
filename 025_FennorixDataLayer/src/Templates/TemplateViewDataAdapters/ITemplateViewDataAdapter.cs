/*
 * Declares template view data access. It lists a package's views under constraints, optionally
 * filtered by a user's permissions and the members that user substitutes for, and lists views a
 * role has permission on. It also checks per-view existence and access, and reads custom actions
 * by view type.
 */
using Qframework.Common.DataLayer;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Security;
using Fennorix.BusinessLayer.Templates.Views;
using System;
using System.Collections.Generic;
using Fennorix.Common;

namespace Fennorix.DataLayer.Templates.TemplateViewDataAdapters
{
    public interface ITemplateViewDataAdapter : IDataAdapter<TemplateView>
    {
        List<TemplateView> GetViews(PackageBase packageBase, TemplateViewConstraints constraints, DataAccessContext context);

        List<TemplateView> GetViewsWithPermissionsForRole(SecurityRole role, DataAccessContext context);

        List<TemplateView> GetViewsRestrictedByPermissions(PackageBase packageBase, TemplateViewConstraints constraints, User user, IEnumerable<Guid> userSubstitutedMembers, DataAccessContext context);

        bool Exists(TemplateView view, DataAccessContext context);

        /// <summary>
        /// Takes the same substituted-member ids as GetViewsRestrictedByPermissions, but answers
        /// for one view.
        /// </summary>
        bool IsUserAllowedToAccessView(User user, TemplateView view, IEnumerable<Guid> userSubstitutedMembers, DataAccessContext context);

        List<TemplateViewCustomAction> GetViewCustomActions(ViewType type, DataAccessContext context);
    }
}
