/*
 * Declares lookups of a tray's views for a member with a default flag; the restricted variant also
 * takes the user's role ids and nested lists of substituted role ids.
 */
using System;
using Qframework.Common.DataLayer;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Templates.Views;

namespace Fennorix.DataLayer.Templates.TemplateTrayViewDataAdapters
{
    public interface ITemplateTrayViewDataAdapter : IDataAdapter<TemplateTrayView>
    {
        List<TemplateView> GetTemplateTrayViews(Guid trayId, Guid memberId, bool isDefault, DataAccessContext context);

        List<TemplateView> GetTemplateTrayViewsRestrictedByPermission(Guid trayId, Guid memberId, bool isDefault, List<Guid> userRoles, List<List<Guid>> substitutedRoles, DataAccessContext context);
    }
}
