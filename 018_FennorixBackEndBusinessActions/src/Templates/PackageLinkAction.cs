using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BackEnd.BusinessActions.Lists;
using Fennorix.BackEnd.BusinessActions.Properties;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.DataLayer;
using Fennorix.DataLayer.Templates.PackageLinkDataAdapters;
using Qframework.BackEnd.Messages;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.Templates
{
    /// <summary>
    /// The link trees of packages and the session user's own links (the "My" links). A link that
    /// restricts its permissions is seen only by the roles allowed on it.
    /// </summary>
    public class PackageLinkAction : SessionUserAction
    {
        public PackageLinkAction(Guid actionId) : base(actionId)
        {
        }

        private PackageLinkDataAdapter Adapter
        {
            get { return DataAdapterFactory.Instance.GetPackageLinkDataAdapter(TenantId); }
        }

        public List<PackageLinkMessage> GetMyPackageLinks(VoidRequest req)
        {
            using (var context = new DataAccessContext())
            {
                return Adapter.GetPackageLinks(null, CurrentUser, context).Select(l => ToMessage(l, false)).ToList();
            }
        }

        public PackageLinkMessage UpdateMyPackageLink(PackageLinkMessage req)
        {
            req.Owner = UserId;
            return Save(req, true);
        }

        public PackageLinkMessage MoveMyPackageLink(PackageLinkMoveRequest req)
        {
            return Move(req, true);
        }

        public VoidResponse UpdateMyPackageLinkParent(PackageLinkMessage req)
        {
            return UpdateParent(req, true);
        }

        /// <summary>
        /// Replaces the user's link tree with the one of the request.
        /// </summary>
        public void UpdateMyPackageLinks(PackageLinkMessageList req)
        {
            ReplaceTree(req, CurrentUser);
        }

        public void DeleteMyPackageLinkById(Guid linkId)
        {
            using (var context = new DataAccessContext())
            {
                Adapter.Drop(GetLink(linkId, true, context), context);
            }
        }

        public PackageLinkMessage GetMyPackageLinkById(Guid linkId)
        {
            using (var context = new DataAccessContext())
            {
                return ToMessage(GetLink(linkId, true, context), true);
            }
        }

        public bool HasUserPermissionsToSeeLinkById(Guid linkId)
        {
            using (var context = new DataAccessContext())
            {
                var link = new PackageLink { Id = linkId };
                Adapter.Fill(link, context);
                return Adapter.HasUserPermissionsToSeeLink(CurrentUser, link, context);
            }
        }

        /// <summary>
        /// False when the URL is the URL of package links and the user may see none of them.
        /// </summary>
        public bool HasUserPermissionsToSeeLinkByUrl(string url)
        {
            using (var context = new DataAccessContext())
            {
                List<PackageLink> links = Adapter.GetPublicPackageLinksByUrl(url, context);
                return links.Count == 0 || links.Any(l => Adapter.HasUserPermissionsToSeeLink(CurrentUser, l, context));
            }
        }

        public PackageLinkMessage UpdatePackageLink(PackageLinkMessage req)
        {
            req.Owner = Guid.Empty;
            return Save(req, false);
        }

        public PackageLinkMessage MovePackageLink(PackageLinkMoveRequest req)
        {
            return Move(req, false);
        }

        public VoidResponse UpdatePackageLinkParent(PackageLinkMessage req)
        {
            return UpdateParent(req, false);
        }

        public void DeletePackageLinkById(Guid linkId, Guid packageId)
        {
            using (var context = new DataAccessContext())
            {
                Adapter.Drop(GetPackageLink(linkId, packageId, context), context);
            }
        }

        public List<PackageLinkMessage> GetPackageLinksByPackageId(Guid packageId)
        {
            using (var context = new DataAccessContext())
            {
                return Adapter.GetPackageLinks(new Package(packageId), null, context).Select(l => ToMessage(l, false)).ToList();
            }
        }

        public List<PackageLinkMessage> GetPackageLinksWithRestrictionsByPackageId(Guid packageId)
        {
            using (var context = new DataAccessContext())
            {
                return Adapter.GetPackageLinksWithRestrictions(new Package(packageId), null, context).Select(l => ToMessage(l, true)).ToList();
            }
        }

        /// <summary>
        /// Replaces the package's link tree with the one of the request.
        /// </summary>
        public void UpdatePackageLinks(PackageLinkMessageList req)
        {
            ReplaceTree(req, null);
        }

        public List<PackageLinkMessage> GetPackageLinksRestrictedByPermissionsByPackageId(Guid packageId)
        {
            using (var context = new DataAccessContext())
            {
                return Adapter.GetPackageLinksRestrictedByPermissions(new Package(packageId), CurrentUser, context).Select(l => ToMessage(l, false)).ToList();
            }
        }

        public PackageLinkMessage GetPackageLinkById(Guid linkId, Guid packageId)
        {
            using (var context = new DataAccessContext())
            {
                return ToMessage(GetPackageLink(linkId, packageId, context), true);
            }
        }

        /// <summary>
        /// Stores a link exported from another installation, with its children, after the links
        /// of its package.
        /// </summary>
        public VoidResponse ImportTemplateLink(PackageLinkMessage req)
        {
            using (var context = new DataAccessContext())
            {
                int index = Adapter.GetPackageLinks(new Package(req.PackageId), null, context).Count;
                Adapter.CreatePackageLinkTree(ToEntity(req), null, index, context);
            }
            return new VoidResponse();
        }

        private PackageLink GetLink(Guid linkId, bool mine, DataAccessContext context)
        {
            var link = new PackageLink { Id = linkId };
            Adapter.Fill(link, context);
            if (mine && link.Owner != UserId)
                throw new FunctionalException(Resources.InsufficientPermissions);
            return link;
        }

        private PackageLink GetPackageLink(Guid linkId, Guid packageId, DataAccessContext context)
        {
            PackageLink link = GetLink(linkId, false, context);
            if (link.PackageId != packageId || link.Owner != Guid.Empty)
                throw new ObjectNotFoundException(linkId.ToString());
            return link;
        }

        private PackageLinkMessage Save(PackageLinkMessage req, bool mine)
        {
            using (var context = new DataAccessContext())
            {
                if (req.Id == Guid.Empty)
                    req.Id = Guid.NewGuid();
                else if (Adapter.Exists(req.Id, context))
                    GetLink(req.Id, mine, context);
                PackageLink link = ToEntity(req);
                Adapter.Update(link, context);
                return ToMessage(GetLink(link.Id, mine, context), true);
            }
        }

        private PackageLinkMessage Move(PackageLinkMoveRequest req, bool mine)
        {
            using (var context = new DataAccessContext())
            {
                PackageLink link = GetLink(req.Id, mine, context);
                Adapter.MoveLink(link, req.Direction, context);
                return ToMessage(GetLink(req.Id, mine, context), true);
            }
        }

        private VoidResponse UpdateParent(PackageLinkMessage req, bool mine)
        {
            using (var context = new DataAccessContext())
            {
                PackageLink link = GetLink(req.Id, mine, context);
                PackageLink parent = req.ParentLinkId == Guid.Empty ? null : GetLink(req.ParentLinkId, mine, context);
                Adapter.UpdateParent(link, parent, context);
            }
            return new VoidResponse();
        }

        private void ReplaceTree(PackageLinkMessageList req, Fennorix.BusinessLayer.Organization.User owner)
        {
            using (var context = new DataAccessContext())
            {
                Adapter.DropPackageLinks(req.PackageId, owner, context);
                int index = 0;
                foreach (PackageLinkMessage node in req.Nodes ?? new List<PackageLinkMessage>())
                {
                    PackageLink link = ToEntity(node);
                    link.PackageId = req.PackageId;
                    link.ParentLinkId = Guid.Empty;
                    Adapter.CreatePackageLinkTree(link, owner, index++, context);
                }
            }
        }

        private static PackageLink ToEntity(PackageLinkMessage message)
        {
            return new PackageLink
            {
                Id = message.Id,
                PackageId = message.PackageId,
                Owner = message.Owner,
                ParentLinkId = message.ParentLinkId,
                Index = message.Index,
                Name = message.Name,
                Description = message.Description,
                Url = message.Url,
                Target = message.Target,
                Type = message.Type,
                IconName = message.IconName,
                RestrictPermissions = message.RestrictPermissions,
                Permissions = ListMessageConverter.ToEntities(message.Permissions),
                ChildNodes = (message.ChildNodes ?? new List<PackageLinkMessage>()).Select(ToEntity).ToList()
            };
        }

        private static PackageLinkMessage ToMessage(PackageLink link, bool withPermissions)
        {
            return new PackageLinkMessage
            {
                Id = link.Id,
                PackageId = link.PackageId,
                Owner = link.Owner,
                ParentLinkId = link.ParentLinkId,
                Index = link.Index,
                Name = link.Name,
                Description = link.Description,
                Url = link.Url,
                Target = link.Target,
                Type = link.Type,
                IconName = link.IconName,
                RestrictPermissions = link.RestrictPermissions,
                Permissions = withPermissions ? ListMessageConverter.ToMessages(link.Permissions) : null,
                ChildNodes = (link.ChildNodes ?? new List<PackageLink>()).Select(l => ToMessage(l, withPermissions)).ToList()
            };
        }
    }
}
