using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BackEnd.BusinessActions.Lists;
using Fennorix.BackEnd.BusinessActions.Properties;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates.Views;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;
using Fennorix.DataLayer;
using Fennorix.DataLayer.Lists;
using Fennorix.DataLayer.Templates.TemplateViewDataAdapters;
using Qframework.BackEnd.Messages;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Templates
{
    /// <summary>
    /// The list views of packages and of the session user (the "My" views), the views of trays,
    /// and the actions views offer.
    /// </summary>
    public class TemplateViewAction : ListItemAction<TemplateView, TemplateViewDataAdapter>
    {
        public TemplateViewAction(Guid actionId) : base(actionId, Resources.NotAuthorizedToAccessView)
        {
        }

        protected override TemplateViewDataAdapter Adapter
        {
            get { return DataAdapterFactory.Instance.GetTemplateViewDataAdapter(TenantId); }
        }

        public List<ViewCustomActionMessage> GetTemplateViewCustomActionsByViewType(ViewType viewType)
        {
            using (var context = new DataAccessContext())
            {
                // Only the actions for the given view type are returned, mapped field by field.
                return Adapter.GetViewCustomActions(viewType, context)
                    .Select(a => new ViewCustomActionMessage { Id = a.Id, Name = a.Name, Description = a.Description, ViewType = a.ViewType }).ToList();
            }
        }

        /// <summary>
        /// Replaces the member's views of the tray with those of the request, in its order.
        /// </summary>
        public void UpdateTemplateTrayViews(UpdateTemplateTrayViewRequest req)
        {
            var tray = new TemplateTrayView
            {
                TrayId = req.TrayId,
                MemberId = req.MemberId,
                TrayViews = (req.ViewIds ?? new List<Guid>()).Select(id => new TemplateView { Id = id }).ToList()
            };
            using (var context = new DataAccessContext())
            {
                DataAdapterFactory.Instance.GetTemplateTrayViewDataAdapter(TenantId).Update(tray, context);
            }
        }

        public TemplateTrayViewResponse GetTemplateTrayViews(TemplateTrayViewRequest req)
        {
            // TrayViews starts empty, so the response has an empty list when Fill adds nothing.
            var tray = new TemplateTrayView { TrayId = req.TrayId, MemberId = req.MemberId, TrayViews = new List<TemplateView>() };
            using (var context = new DataAccessContext())
            {
                DataAdapterFactory.Instance.GetTemplateTrayViewDataAdapter(TenantId).Fill(tray, context);
            }
            return new TemplateTrayViewResponse
            {
                TrayId = tray.TrayId,
                MemberId = tray.MemberId,
                IsCustom = tray.IsCustom,
                TrayViews = tray.TrayViews.Select(v => ToMessage(v, false)).ToList()
            };
        }

        /// <summary>
        /// The member's views of the tray (else the shared ones) that the session user's roles may
        /// see.
        /// </summary>
        public List<TemplateViewMessage> GetTemplateTrayViewsRestrictedByPermission(TemplateTrayViewRequest req)
        {
            using (var context = new DataAccessContext())
            {
                var trays = DataAdapterFactory.Instance.GetTemplateTrayViewDataAdapter(TenantId);
                // The session user's roles are loaded once and shared by both lookups below.
                List<Guid> roles = ListItemPermissions.GetUserRoles(TenantId, UserId, context);
                // This is one role list per substituted member, in the same order as
                // SubstitutedMembers.
                var substituted = SubstitutedMembers.Select(m => ListItemPermissions.GetUserRoles(TenantId, m, context)).ToList();
                List<TemplateView> views = trays.GetTemplateTrayViewsRestrictedByPermission(req.TrayId, req.MemberId, false, roles, substituted, context);
                // The check is on the count after the permission filter. A member whose own views
                // are all hidden gets the shared views, the ones stored under Guid.Empty.
                if (views.Count == 0 && req.MemberId != Guid.Empty)
                    views = trays.GetTemplateTrayViewsRestrictedByPermission(req.TrayId, Guid.Empty, false, roles, substituted, context);
                return views.Select(v => ToMessage(v, false)).ToList();
            }
        }

        public List<TemplateViewMessage> GetMyTemplateViews(TemplateViewRequestResponse req)
        {
            // Passing the session user as owner limits the list to that user's views.
            return GetViews(req, UserId, false);
        }

        public TemplateViewRequestResponse UpdateMyTemplateView(TemplateViewMessage req)
        {
            // The check runs against the id the client sent, before the owner is overwritten on
            // the next line.
            CheckMine(req.ListId);
            // Any owner the client sends is ignored, so a user can only store views under their
            // own id.
            req.ListOwner = UserId;
            return Save(req);
        }

        public void DeleteMyTemplateViewById(Guid viewId)
        {
            Drop(viewId, true);
        }

        public TemplateViewMessage GetMyTemplateViewById(Guid viewId)
        {
            return ToMessage(GetMine(viewId), false);
        }

        public TemplateViewRequestResponse UpdateTemplateView(TemplateViewMessage req)
        {
            // Clearing the owner makes this a package view, whatever owner the client sent.
            req.ListOwner = Guid.Empty;
            return Save(req);
        }

        public void DeleteTemplateViewById(Guid viewId)
        {
            Drop(viewId, false);
        }

        public bool ExistsTemplateViewById(Guid viewId)
        {
            return Exists(viewId);
        }

        public List<TemplateViewMessage> GetTemplateViews(TemplateViewRequestResponse req)
        {
            return GetViews(req, Guid.Empty, false);
        }

        public List<TemplateViewMessage> GetTemplateViewsRestrictedByPermissions(TemplateViewRequestResponse req)
        {
            return GetViews(req, Guid.Empty, true);
        }

        public TemplateViewMessage GetTemplateViewById(Guid viewId)
        {
            return ToMessage(GetAllowed(viewId), false);
        }

        public TemplateViewMessage GetTemplateViewWithPermissionsById(Guid viewId)
        {
            // Only this lookup returns the permissions; every other path leaves them null.
            return ToMessage(GetAllowed(viewId), true);
        }

        /// <summary>
        /// Stores a view exported from another installation under its own id.
        /// </summary>
        public VoidResponse ImportTemplateView(TemplateViewMessage req)
        {
            // Save keeps a non-empty ListId, so the imported view keeps its exported id and
            // overwrites a view stored under that id. The response Save builds is dropped.
            req.ListOwner = Guid.Empty;
            Save(req);
            return new VoidResponse();
        }

        private List<TemplateViewMessage> GetViews(TemplateViewRequestResponse req, Guid owner, bool restricted)
        {
            var constraints = new TemplateViewConstraints
            {
                IncludeInherited = req.IncludeInherited,
                PackageList = new List<Guid>(),
                ListOwner = owner,
                HighlightOnly = req.HighLightView,
                SystemView = req.SystemView,
                IgnoreIsSystemView = owner != Guid.Empty,
                ViewTypeRestrictions = req.ViewTypeRestrictions,
                ViewScopeRestriction = req.ViewScopeRestrictions
            };
            using (var context = new DataAccessContext())
            {
                var package = PackageOf(req.PackageId);
                List<TemplateView> views = restricted
                    ? Adapter.GetViewsRestrictedByPermissions(package, constraints, CurrentUser, SubstitutedMembers, context)
                    : Adapter.GetViews(package, constraints, context);
                // Lists never carry permissions.
                return views.Select(v => ToMessage(v, false)).ToList();
            }
        }

        private TemplateViewRequestResponse Save(TemplateViewMessage req)
        {
            // A new id is generated only when the message has none. A non-empty id updates the
            // view stored under it.
            if (req.ListId == Guid.Empty)
                req.ListId = Guid.NewGuid();
            using (var context = new DataAccessContext())
            {
                Adapter.Update(ToEntity(req), context);
            }
            // The id is echoed back so the caller learns the id generated for a new view.
            return new TemplateViewRequestResponse { ListId = req.ListId, PackageId = req.PackageId, ListOwner = req.ListOwner };
        }

        private static TemplateView ToEntity(TemplateViewMessage message)
        {
            return new TemplateView
            {
                Id = message.ListId,
                Container = message.PackageId == Guid.Empty ? null : new Package(message.PackageId),
                Owner = message.ListOwner,
                Name = message.Name,
                Description = message.Description,
                Columns = ListMessageConverter.ToEntities(message.Columns),
                SortConditions = ListMessageConverter.ToEntities(message.SortConditions),
                FilterConditions = ListMessageConverter.ToEntities(message.FilterConditions),
                FilterExpression = ListMessageConverter.ToEntity(message.FilterExpression),
                ParameterConditions = ListMessageConverter.ToEntities(message.ParameterConditions),
                CustomActions = message.CustomActions,
                Permissions = ListMessageConverter.ToEntities(message.Permissions),
                PageSize = message.PageSize,
                PageButtonCount = message.PageButtonCount,
                ListType = message.ListType,
                PerformRecursiveQuery = message.PerformRecursiveQuery,
                IsHighlightView = message.IsHighlightView,
                IsSystemView = message.IsSystemView,
                RestrictPermissions = message.RestrictPermissions
            };
        }

        private static TemplateViewMessage ToMessage(TemplateView view, bool withPermissions)
        {
            return new TemplateViewMessage
            {
                ListId = view.Id,
                PackageId = view.Container == null ? Guid.Empty : view.Container.Id,
                ListOwner = view.Owner,
                Name = view.Name,
                Description = view.Description,
                Columns = ListMessageConverter.ToMessages(view.Columns),
                SortConditions = ListMessageConverter.ToMessages(view.SortConditions),
                FilterConditions = ListMessageConverter.ToMessages(view.FilterConditions),
                FilterExpression = ListMessageConverter.ToMessage(view.FilterExpression),
                ParameterConditions = ListMessageConverter.ToMessages(view.ParameterConditions),
                CustomActions = view.CustomActions,
                Permissions = withPermissions ? ListMessageConverter.ToMessages(view.Permissions) : null,
                PageSize = view.PageSize,
                PageButtonCount = view.PageButtonCount,
                ListType = view.ListType,
                PerformRecursiveQuery = view.PerformRecursiveQuery,
                IsHighlightView = view.IsHighlightView,
                IsSystemView = view.IsSystemView,
                RestrictPermissions = view.RestrictPermissions
            };
        }
    }
}
